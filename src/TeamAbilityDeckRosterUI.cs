/*
 * Shows one roster slot of the team ability deck: its name, the team ability and enchant from two
 * of the roster's ability slots, their combined stat text, enchant tier effects and a lock overlay
 * when the roster number is not valid. A parent calls Init once to set the starting selection and
 * then calls Apply whenever the data changes. RefeshDepth flips the selection and the panel depth
 * together, so the two stay in step. A click becomes one of two callbacks, chosen by lock and
 * selection state, and RefreshEffect briefly flashes an equip effect.
 */
using Unit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamAbilityDeckRosterUI : UIBase
{
    public System.Action<int> onClickRoster;
    public System.Action onClickRosterAdd;

    [SerializeField]
    StringUIs stringUIs;

    [SerializeField]
    UILabel label_RosterName;

    [SerializeField]
    UILabel label_Stat;

    [SerializeField]
    UIPanel panel_Roster;

    [SerializeField]
    UISprite sprite_HideBG;

    [SerializeField]
    GameObject go_LockGroup;

    [SerializeField]
    GameObject go_IconGroup;

    [SerializeField]
    TeamAbilityUnitUI unitUI;

    [SerializeField]
    GameObject efx_Equip;

    [SerializeField]
    GameObject[] efx_Enchant;

    bool isLock;

    /// <summary>
    /// 로스터 정보
    /// </summary>
    public Roster roster { get; private set; }

    /// <summary>
    /// 로스터 번호
    /// </summary>
    public int rosterNo { get; private set; }

    /// <summary>
    /// 선택 여부
    /// </summary>
    public bool isSelect { get; private set; }

    
    long rosterAddCash => ManageRosterAddTBL.GetData(Roster.maxRosterNo).rosterAddCash;
    long rosterAddMoney => ManageRosterAddTBL.GetData(Roster.maxRosterNo).rosterAddMoney;
    
    public void Init(bool isSelect)
    {
        this.isSelect = isSelect;

        stringUIs.SetLabel(0, 929069);
    }

    public void Apply(int rosterNo, Roster roster, int stringID)
    {
        this.rosterNo = rosterNo;
        this.roster = roster;

        // RosterManager decides whether this roster number is valid; an invalid one is shown as
        // locked, and the lock flag also decides what a click does.
        isLock = !Singleton<RosterManager>.Inst.IsValidRoster(rosterNo);

        if (roster != null)
        {
            // Slot 3 of teamAbilityIDs feeds the ability lookup and slot 4 the enchant lookup;
            // either lookup may return null, hence the null-conditional reads below.
            int tid = roster.teamAbilityIDs[3];
            int eid = roster.teamAbilityIDs[4];
            var teamAbilityInfo = Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(tid);
            var enchantInfo = Singleton<TeamAbilityManager>.Inst.GetTeamAbilityInfo(eid);

            if (unitUI != null)
            {
                unitUI.Apply(teamAbilityInfo?.data, enchantInfo?.data);

                unitUI.abilityInfo.sprite_Icon.transform.localScale = new Vector3(0.8f, 0.8f);
            }

            ApplyEnchant(enchantInfo);

            ApplyStat(teamAbilityInfo?.data.addStat, enchantInfo?.data.addStat);
        }
        else
            unitUI.ApplyRankData(null);

        UIUtil.SetLabel(label_RosterName, stringID, null);

        // Depth 2 is one of the two values RefeshDepth toggles between, so the hide background
        // follows the panel's current depth and not isSelect.
        UIUtil.SetActive(sprite_HideBG, panel_Roster.depth == 2);
        UIUtil.SetActive(go_LockGroup, isLock);
        UIUtil.SetActive(go_IconGroup, !isLock);
    }

    /// <summary>
    /// Lights enchant tiers by deckEnchant: the first effect for any enchant, then thresholds 4, 7
    /// and 10, so deckEnchant 8 lights effects 0, 1 and 2. With fewer than three effects assigned,
    /// nothing is changed; a fourth tier is lit only if a fourth effect exists.
    /// </summary>
    void ApplyEnchant(TeamAbilityInfo info)
    {
        if (efx_Enchant.Length < 3)
            return;

        // Everything is switched off first, so a lower enchant or a null info does not leave
        // effects on from an earlier Apply.
        for (int i = 0; i < efx_Enchant.Length; i++)
            UIUtil.SetActive(efx_Enchant[i], false);

        if (info == null || info.data == null)
            return;

        UIUtil.SetActive(efx_Enchant[0], true);

        if (info.data.deckEnchant >= 4)
            UIUtil.SetActive(efx_Enchant[1], true);

        if (info.data.deckEnchant >= 7)
            UIUtil.SetActive(efx_Enchant[2], true);

        if (info.data.deckEnchant >= 10 && efx_Enchant.Length > 3)
            UIUtil.SetActive(efx_Enchant[3], true);
    }

    /// <summary>
    /// Both lists null, or a merged result with no entries, falls back to the same string 940268;
    /// otherwise the merged stats are formatted by GetStatDescByRow with argument 2.
    /// </summary>
    void ApplyStat(List<AddStatData> lstTeamData, List<AddStatData> lstEnchantData)
    {
        if (lstTeamData == null && lstEnchantData == null)
        {
            UIUtil.SetLabel(label_Stat, Manage.Utility.GetString(940268), null);

            return;
        }

        var lst = TeamAbility.Utility.GetResultAddStat(lstTeamData, lstEnchantData);

        string str = string.Empty;

        if (0 < lst.Count)
            str = Manage.Utility.GetStatDescByRow(lst, 2);
        else
            str = Manage.Utility.GetString(940268);

        UIUtil.SetLabel(label_Stat, str, null);
    }

    public void RefreshEffect()
    {
        UIUtil.SetActive(efx_Equip.gameObject, true);

        StartCoroutine(OffEffect());
    }

    /// <summary>
    /// Hides the equip effect one second after RefreshEffect showed it.
    /// </summary>
    IEnumerator OffEffect()
    {
        yield return new WaitForSeconds(1f);

        UIUtil.SetActive(efx_Equip.gameObject, false);
    }

    /// <summary>
    /// 선택에 따른 오더 변경
    /// </summary>
    public void RefeshDepth()
    {
        isSelect = !isSelect;

        // Depth 3 becomes 2 and any other depth becomes 3, so two slots that start at different
        // depths swap on each call.
        panel_Roster.depth = (panel_Roster.depth == 3) ? 2 : 3;

        UIUtil.SetActive(sprite_HideBG, 2 == panel_Roster.depth);
    }

    /// <summary>
    /// A locked, selected slot acts as the add-roster button, a selected unlocked slot ignores the
    /// click, and only an unselected slot reports its rosterNo.
    /// </summary>
    public void OnClickRoster()
    {
        // 로스터 추가 버튼 클릭
        if (isLock && isSelect)
        {
            if (onClickRosterAdd != null)
                onClickRosterAdd();

            return;
        }

        if (isSelect)
            return;

        if (onClickRoster != null)
            onClickRoster(rosterNo);
    }
}
