/*
 * Hosts the team ability deck screen, with slot A for Roster.defRosterNo, slot B for
 * Roster.maxRosterNo, an info panel and a description label. selectRosterNo tracks the chosen
 * roster, and the roster property looks it up through RosterManager on every read. Init must run
 * before Apply so that the slot callbacks and the starting selection are in place. Slot clicks
 * change the selection and refresh the info panel, while add and register events go up to the
 * owner through its actions.
 */
using Unit;
using UnityEngine;

public class TeamAbilityDeckUI : UIBase
{
    /// <summary>
    /// 로스터 추가 처리
    /// </summary>
    public System.Action onClickRosterAdd;

    /// <summary>
    /// 설정 처리
    /// </summary>
    public System.Action<Roster> onClickTeamAbilityRegist;

    /// <summary>
    /// 로스터 A
    /// </summary>
    [SerializeField]
    TeamAbilityDeckRosterUI ARosterUI;

    /// <summary>
    /// 로스터 B
    /// </summary>
    [SerializeField]
    TeamAbilityDeckRosterUI BRosterUI;

    /// <summary>
    /// 정보
    /// </summary>
    [SerializeField]
    TeamAbilityDeckInfoUI infoUI;


    /// <summary>
    /// 로스터 설명 UI
    /// </summary>
    [SerializeField]
    DescUI descUI;

    /// <summary>
    /// 선택한 로스터 번호
    /// </summary>
    int selectRosterNo = Roster.defRosterNo;

    /// <summary>
    /// 선택한 로스터
    /// </summary>
    public Roster roster => Singleton<RosterManager>.Inst.FindRoster(selectRosterNo);

    [System.Serializable]
    public class DescUI
    {
        [SerializeField]
        UILabel label_Desc;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(940267));
        }
    }
    
    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        // A starts selected and B does not, matching selectRosterNo's starting value of
        // Roster.defRosterNo.
        ARosterUI.Init(true);
        ARosterUI.onClickRoster = OnClickRoster;
        ARosterUI.onClickRosterAdd = OnClickRosterAdd;

        BRosterUI.Init(false);
        BRosterUI.onClickRoster = OnClickRoster;
        BRosterUI.onClickRosterAdd = OnClickRosterAdd;

        infoUI.Init();
        infoUI.onRegisterInfo = OnRegistInfo;

        descUI.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        ARosterUI.Apply(Roster.defRosterNo, Singleton<RosterManager>.Inst.FindRoster(Roster.defRosterNo), 925003);
        BRosterUI.Apply(Roster.maxRosterNo, Singleton<RosterManager>.Inst.FindRoster(Roster.maxRosterNo), 925004);

        infoUI.Apply(roster);
    }

    /// <summary>
    /// Plays the equip flash only on the slot whose roster number matches the selected roster;
    /// nothing happens when no roster is found.
    /// </summary>
    public void RefreshEffect()
    {
        if (roster == null)
            return;

        if (Roster.defRosterNo == roster.rosterNo)
            ARosterUI.RefreshEffect();
        
        if(Roster.maxRosterNo == roster.rosterNo)
            BRosterUI.RefreshEffect();
    }

    /// <summary>
    /// A slot raises this only when it is unselected, so toggling both slots swaps which one is
    /// selected and keeps one chosen.
    /// </summary>
    public void OnClickRoster(int rosterNo)
    {
        selectRosterNo = rosterNo;

        ARosterUI.RefeshDepth();
        BRosterUI.RefeshDepth();
        infoUI.Apply(roster);
    }

    public void OnClickRosterAdd()
    {
        if (onClickRosterAdd != null)
            onClickRosterAdd();
    }
    
    public void OnClickTeamAbilityRegist(Roster roster)
    {
        if (onClickTeamAbilityRegist != null)
            onClickTeamAbilityRegist(roster);
    }

    /// <summary>
    /// Writes the chosen ability into the selected roster under the ability's effect category, then
    /// notifies the owner with that same roster.
    /// </summary>
    public void OnRegistInfo(TeamAbilityInfo info)
    {
        roster.ApplyTeamAbility(info.data.effCategory, info.teamAbilityID);

        if (onClickTeamAbilityRegist != null)
            onClickTeamAbilityRegist(roster);
    }
}
