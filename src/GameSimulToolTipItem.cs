/*
 * Fills a pop-up panel with a match team's uniform, team abilities and staff, and shows the panel
 * only while its tip is held down. Init must run first: it builds the ability rows and sets the
 * fixed label text. Apply then fills each section from the team, and without Init the ability
 * section is skipped because its row array is still null. Staff cards are made on the first Apply
 * rather than in Init. Visibility and the isActive flag go through SetActiveInfo, which press,
 * release and OnDisable all call.
 */
using UnityEngine;

public class GameSimulToolTipItem : UIBase
{
    [SerializeField]
    GameObject      object_MainGroup;

    [SerializeField]
    UniformInfoItemUI  item_Uniform;

    [SerializeField]
    UIGrid          grid;

    [SerializeField]
    UILabel         label_Title;

    [SerializeField]
    GameObject[]    go_Staffs;

    [SerializeField]
    UILabel         label_TitleManager;

    [SerializeField]
    UILabel         label_TitleCoachPitcher;

    [SerializeField]
    UILabel         label_TitleCoachBatter;

    [SerializeField]
    UILabel[]       label_Empty;


    Unit.TeamAbilityUnitUI[]    abilityInfos;
    StaffSmallCardUI[]          staffs;

    bool            isActive;

    public override void Init()
    {
        base.Init();

        if(item_Uniform != null)
            item_Uniform.Init();

        InitTeamAbility();

        SetString();
    }

    private void InitTeamAbility()
    {
        // Holds five slots, but the loop below creates only four rows, at indexes 0 to 3.
        abilityInfos = new Unit.TeamAbilityUnitUI[5];

        if(grid != null)
        {
            for(int i = 0; i < 4; i++)
            {
                GameObject obj = UIManager.MakeOBJ(new UIResc(AppResc.Simul_TeamAbilityItem));

                if(obj != null)
                {
                    GameObjectUtil.AttachObjectEx(grid.gameObject, obj, true);

                    Unit.TeamAbilityUnitUI  unit = obj.GetComponent<Unit.TeamAbilityUnitUI>();

                    if(unit != null)
                    {
                        unit.Apply(null);
                        // Each row starts with background category i + 1, so row 0 gets 1 and row
                        // 3 gets 4.
                        unit.SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));

                        abilityInfos[i] = unit;                        
                    }
                }
            }

            grid.Reposition();
        }
    }

    private void InitStaff()
    {
        // 코치, 매니저
        if(go_Staffs != null)
        {
            if(go_Staffs.Length > 0)
            {
                // Needs at least three entries in go_Staffs once the array is not empty, since
                // slots 0 to 2 are read.
                staffs = new StaffSmallCardUI[3];

                for(int i = 0; i < 3; i++)
                {
                    staffs[i] = UIUtil.GetPrefab<StaffSmallCardUI>(go_Staffs[i], AppResc.staffSmallCardPrefab);

                    // Cards stay hidden until ApplyStaff finds a staff member for their slot.
                    UIUtil.SetActive(go_Staffs[i], false);
                }
            }
        }
    }

    void SetString()
    {
        UIUtil.SetLabel(label_Title, 910134);
        UIUtil.SetLabel(this.label_TitleManager, 941109);

        for(int i = 0; i < label_Empty.Length; i++)
            UIUtil.SetLabel(this.label_Empty[i], 941106);

        UIUtil.SetLabel(this.label_TitleCoachPitcher, 941110);
        UIUtil.SetLabel(this.label_TitleCoachBatter, 941111);
    }

    public void OnDisable()
    {
        SetActiveInfo(false);
    }

    public void Apply(Match.Team team, bool bActive = false)
    {
        ApplyUniform(team);
        ApplyTeamAbility(team);
        ApplyStaff(team);

        SetActiveInfo(false);

        if(isActive == true)
            SetActiveInfo(true);
    }

    private void ApplyUniform(Match.Team team)
    {
        if(item_Uniform != null)
        {
            UniformBuffData buff = null;
            // An ID of zero or less skips the buff lookup, so the uniform item gets item ID 0. The
            // team ID is passed either way.
            if(0 < team.teamInfo.teamUniformID)
            {
                buff = ManageUniformSpecTBL.GetBuffInfo(team.teamInfo.teamUniformID);
            }
            

            item_Uniform.Apply(wsTeamID:team.teamInfo.teamID, wsItemID: buff == null ? 0 : buff.ItemID);
        }
    }

    private void ApplyTeamAbility(Match.Team team)
    {
        if(abilityInfos != null)
        {
            // Row 0 merges ability IDs 3 and 4 into one entry and takes the Pentagon_Team
            // background in place of category 1 from Init.
            if(team.teamInfo.teamAbilityIDs.Length >= 5 && abilityInfos[0] != null)
            {
                TeamAbilityData     skill, ai;

                skill = TeamAbilityTBL.GetData(team.teamInfo.teamAbilityIDs[3]);
                ai = TeamAbilityTBL.GetData(team.teamInfo.teamAbilityIDs[4]);

                abilityInfos[0].Apply(skill, ai);

                if(skill != null && TeamAbilityTBL.IsInAIList(skill.teamAbilityID))
                    abilityInfos[0].SetTeamIcon(team.teamInfo.teamNo);

                abilityInfos[0].SetTeamAbilityBG(TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team);
            }

            // The last two IDs are left out here because row 0 shows them. With five IDs, i runs 0
            // to 2, and ID i goes to row i + 1.
            for(int i = 0; i < team.teamInfo.teamAbilityIDs.Length - 2; i++)
            {
                if(i >= abilityInfos.Length)
                    break;

                TeamAbilityData     data = TeamAbilityTBL.GetData(team.teamInfo.teamAbilityIDs[i]);

                // Skips any row that Init did not create.
                if(abilityInfos[i + 1] != null)
                {
                    abilityInfos[i + 1].Apply(data);
                    abilityInfos[i + 1].SetTeamAbilityBG((TEAM_ABILITY_EFFECT_CATEGORY)(i + 1));
                }
            }
        }
    }

    private void ApplyStaff(Match.Team team)
    {
        // Creates the staff cards on the first call, so later calls reuse them.
        if(staffs == null)
            InitStaff();

        // 코치, 매니저
        if(go_Staffs != null)
        {
            if(team.staffs != null)
            {
                for(int i = 0; i < go_Staffs.Length; i++)
                {
                    StaffBase b = null;

                    StaffBase[] tm_staff = team.staffs;

                    for(int k = 0; k < tm_staff.Length; k++)
                    {
                        StaffBase tman = tm_staff[k];

                        // Slot i takes staff whose staffPosition is i + 1. For example, position 2
                        // fills slot 1. If several staff match, the last one in the array wins.
                        if(tman == null || (int)tman.staffPosition != (i + 1))
                            continue;
                        b = tman;
                        
                    }

                    // With no match, the slot's card is hidden and its empty label is shown in its
                    // place.
                    if(b == null || team.staffs.Length < i)
                    {
                        UIUtil.SetActive(go_Staffs[i], false);
                        UIUtil.SetActive(this.label_Empty[i], true);
                        continue;
                    }

                    UIUtil.SetActive(go_Staffs[i], true);
                    UIUtil.SetActive(this.label_Empty[i], false);
                    staffs[i].Apply(b);
                    
                }
            }
        }
    }

    public void SetActiveInfo(bool bActive)
    {
        if(object_MainGroup != null)
        {
            UIUtil.SetActive(object_MainGroup, bActive);
        }
        // The flag is recorded even when object_MainGroup is not assigned.
        isActive = bActive;
    }

    public void OnPressTips()
    {
        // The panel stays visible only between press and release.
        SetActiveInfo(true);
    }

    public void OnReleaseTips()
    {
        SetActiveInfo(false);
    }
}
