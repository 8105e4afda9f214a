/*
 * Shows the shared header of the versus history box: a rank tab, a record tab and a minimum-play
 * counter. Apply looks up the mode's VersusInfo and the define table. When the total match count
 * is above playCountForDefaultReward, a fixed text in Color_12 replaces the counter; otherwise it
 * shows count/required in Color_07. A tab click plays a sound, turns its toggle on and notifies
 * onTabChange.
 */
using UnityEngine;

public class HistoryCommonInfoUI : UIBase
{
    public dgOnTabChange onTabChange;

    /// <summary>
    /// Indexed by the eTabType value cast to int, so each tab value must fall within these two
    /// slots.
    /// </summary>
    [SerializeField] private UIToggle[] uiToggleTab = new UIToggle[2];
    [SerializeField] private UILabel    label_RankTab;
    [SerializeField] private UILabel    label_RecordTab;
													
    [SerializeField] private UILabel    label_MinTitle;
    [SerializeField] private UILabel    label_MinCount;

	public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_RankTab, 912022);
        UIUtil.SetLabel(label_RecordTab, 912023);
        UIUtil.SetLabel(label_MinTitle, 912024);
    }

    public override void Clear()
    {
        base.Clear();
    }

    private bool Initialize()
    {
        return true;
    }

    public void Apply(Versus.eModeType eType)
    {
        VersusInfo          vsInfo      = Singleton<VersusManager>.Inst.GetVersusInfo(eType);

        VersusDefineData    vsDefine    = VersusDefineTBL.GetData();
        // If either lookup fails, the counter label keeps its previous text.
        if (vsInfo == null || vsDefine == null)
            return;

        string              minCount    = string.Empty;
        UIColor             minColor    = new UIColor();

        // The test is strictly greater. With a requirement of 10, a count of 10 still shows
        // "10/10"; only 11 switches to the fixed text.
        if (vsInfo.matchTotalCount > vsDefine.playCountForDefaultReward)
        {
            minCount        = Manage.Utility.GetString(912025);
            minColor        = CustomColor.Color_12;
        }
        else
        {
            minCount        = string.Format("{0}/{1}", vsInfo.matchTotalCount, vsDefine.playCountForDefaultReward);
            minColor        = CustomColor.Color_07;
        }

        UIUtil.SetLabel(label_MinCount, minCount, minColor);
    }

    //. PageChange ... 
    public void OnClickRankTab()
    {
        OnSelectToggle(VersusHistoryBoxUI.eTabType.RankTab);
    }

    public void OnClickRecordTab()
    {
        OnSelectToggle(VersusHistoryBoxUI.eTabType.RecordTab);
    }

    public void OnSelectToggle(VersusHistoryBoxUI.eTabType eTab)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetToggleUI(eTab);

        if (onTabChange != null)
            onTabChange(eTab);
    }

    public void SetToggleUI(VersusHistoryBoxUI.eTabType eTab)
    {
        uiToggleTab[(int)eTab].value    = true;
    }
}
