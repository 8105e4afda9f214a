/*
 * Shows the detail box for one trophy and reports a claim click back to the caller. Apply stores
 * the UID and callback, then fills the title, icon, rank, stack, own rank, total count and
 * description. The table row is re-read from trophyUID on every access, so it reflects whichever
 * UID Apply set last.
 */
using UnityEngine;

public class TrophyRoomBoxDetailUI : UIBase
{
    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private UILabel label_TrophyTitle;

    [SerializeField] private UITexture texture_Trophy;

    [SerializeField] private GameObject go_TopRank;
    [SerializeField] private UILabel label_TopRank;
    [SerializeField] private UILabel label_StackCount;
    [SerializeField] private UILabel label_TrophyDesc;

    [SerializeField] private UILabel label_myRank;
    [SerializeField] private UILabel label_totalCount;

    /// <summary>
    /// Stays -1 until Apply runs, and every table lookup goes through this value.
    /// </summary>
    public int trophyUID = -1;
    private TrophyTBLData tblData
    {
        get
        {
            return TrophyTBL.GetData(trophyUID);
        }
    }

    public delegate void dgOnClickGetTrophy(TrophyTBLData data);
    public dgOnClickGetTrophy onClickGetTrophy;

    #region // Base Func //
    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    private void SetStaticUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 961048);
        Unit.StringUIs.SetLabel(stringUIs, 1, 961049);
        Unit.StringUIs.SetLabel(stringUIs, 2, 961050);
    }
    #endregion

    public void Apply(int UID, dgOnClickGetTrophy dgGetTrophy)
    {
        // The UID must be stored before ApplyInfo, because tblData reads trophyUID rather than the
        // UID argument.
        trophyUID = UID;
        onClickGetTrophy = dgGetTrophy;
        ApplyInfo(trophyUID);
    }

    private void ApplyInfo(int UID)
    {
        Trophy.TrophyRoomData trophyData = Singleton<TrophyRoomManager>.Inst.GetTrophyData(UID);
        UIUtil.SetLabel(label_TrophyTitle, Manage.Utility.GetString(tblData.name));
        UIUtil.SetTexture(texture_Trophy, Manage.Utility.GetTrophyIcon(tblData.iconName), false);
        if (trophyData != null)
        {
            UIUtil.SetLabel(label_TopRank, trophyData.rank);
            UIUtil.SetLabel(label_StackCount, "x" + trophyData.stackCount);
            UIUtil.SetLabel(label_myRank, trophyData.rank);
            UIUtil.SetLabel(label_totalCount, trophyData.totalCount);
        }
        else
        {
            // Without room data every number reads 0 and the stack shows x0.
            UIUtil.SetLabel(label_TopRank, 0);
            UIUtil.SetLabel(label_StackCount, "x" + 0);
            UIUtil.SetLabel(label_myRank, 0);
            UIUtil.SetLabel(label_totalCount, 0);
        }
        // The description text is formatted with the trophy's condition value as its argument.
        UIUtil.SetLabel(label_TrophyDesc, Manage.Utility.GetStringFormat(tblData.desc, tblData.condition));

        if (trophyData != null && 0 != trophyData.rank && trophyData.rank <= 20)
        {
            SetRankActive(true);
        }
        else
        {
            SetRankActive(false);
        }

    }

    private void SetRankActive(bool isActive)
    {
        go_TopRank.SetActive(isActive);
    }

    public void OnClickGetTrophy()
    {
        // Nothing happens until a callback is set, and the row passed is the one for the UID
        // applied last.
        if (null != onClickGetTrophy)
            onClickGetTrophy(tblData);
    }

}
