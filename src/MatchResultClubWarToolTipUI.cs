using UnityEngine;

public class MatchResultClubWarToolTipUI : UIBase
{
    [System.Serializable]
    public class ClubWarToolTipRecord
    {
        [SerializeField]
        private UILabel label_RecordType;

        [SerializeField]
        private UILabel label_PointValue;

        /// <summary>
        /// Writes fixed text keys into both labels, the state a row shows before Apply gives it
        /// point data.
        /// </summary>
        public void Init()
        {
            UIUtil.SetLabel(label_RecordType, "SystemODT", null);
            UIUtil.SetLabel(label_PointValue, "ClubScore00", null);
        }

        public void Apply(ClubBattleClassPointInfo info)
        {
            UIUtil.SetLabel(label_RecordType, info.stringID, null);
            UIUtil.SetLabel(label_PointValue, info.pointValue, null);
        }
    }

    [SerializeField]
    private Unit.StringUIs uiStrings;

    [SerializeField]
    private GameObject object_MainGroup;

    [SerializeField]
    private ClubWarToolTipRecord[] lstClubWarRecord;

    private bool isActive;

    public override void Init()
    {
        base.Init();
        SetString();
    }

    private void SetString()
    {
        uiStrings.SetLabel(0, 970585);
        uiStrings.SetLabel(1, 970586);
        uiStrings.SetLabel(2, 970587);
    }

    /// <summary>
    /// Hiding on disable resets isActive, so the tooltip is closed when the object is next enabled.
    /// </summary>
    public void OnDisable()
    {
        SetActiveInfo(false);
    }

    /// <summary>
    /// Looks up the point rows for the player's class and then reapplies the stored isActive
    /// visibility; if there is no versus action or rank data, it returns before touching rows or
    /// visibility.
    /// </summary>
    public void Apply(bool bActive = false)
    {
        VersusInfo vsAction = Singleton<VersusManager>.Inst.vsAction;
        if (vsAction == null)
        {
            return;
        }

        // The class comes from the mode and the current rank point; that class ID then selects the
        // point list.
        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsAction.modeType, vsAction.nowRankPoint);
        if (data == null)
        {
            return;
        }

        ClubBattlePointData pointList = ClubBattlePointTBL.GetPointList((byte)data.classID);
        if (pointList == null)
        {
            SetActiveInfo(isActive);
            return;
        }

        int row = 0;
        // row advances even for null entries, so entries [a, null, c] fill rows 0 and 2 and row 1
        // keeps its earlier text.
        foreach (ClubBattleClassPointInfo pointInfo in pointList.lstData)
        {
            ApplyInfo(row++, pointInfo);
        }

        SetActiveInfo(isActive);
    }

    private void ApplyInfo(int index, ClubBattleClassPointInfo info)
    {
        if (info != null)
        {
            lstClubWarRecord[index].Apply(info);
        }
    }

    public void SetActiveInfo(bool bActive)
    {
        if (object_MainGroup != null)
        {
            UIUtil.SetActive(object_MainGroup, bActive);
        }

        // The flag is stored even when the main group is missing, so later calls to Apply still
        // reapply it.
        isActive = bActive;
    }

    /// <summary>
    /// Press and release together keep the tooltip shown only while it is held.
    /// </summary>
    public void OnPressTips()
    {
        SetActiveInfo(true);
    }

    public void OnReleaseTips()
    {
        SetActiveInfo(false);
    }
}
