/*
 * Fills one trophy tile for a given UID from its table row and the player's trophy room data. It
 * shows the rank, stack count, icon and title, and shows the top-rank marker only for a nonzero
 * rank of at most 20.
 */
using UnityEngine;

public class TrophyInfoItemUI : UIBase
{
    [SerializeField] private UITexture texture_Trophy;
    [SerializeField] private GameObject go_TopRank;
    [SerializeField] private UILabel label_TopRank;
    [SerializeField] private UILabel label_StackCount;
    [SerializeField] private UILabel label_TrophyTitle;

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(int UID)
    {
        TrophyTBLData tblData = TrophyTBL.GetData(UID);
        Trophy.TrophyRoomData trophyData = Singleton<TrophyRoomManager>.Inst.GetTrophyData(UID);
        if (trophyData != null)
        {
            UIUtil.SetLabel(label_TopRank, trophyData.rank);
            UIUtil.SetLabel(label_StackCount, "x" + trophyData.stackCount);
        }
        else
        {
            // With no room data the trophy shows as unearned: rank 0 and a stack of x0.
            UIUtil.SetLabel(label_TopRank, 0);
            UIUtil.SetLabel(label_StackCount, "x" + 0);
        }
        UIUtil.SetTexture(texture_Trophy, Manage.Utility.GetTrophyIcon(tblData.iconName), false);
        UIUtil.SetLabel(label_TrophyTitle, Manage.Utility.GetString(tblData.name));
        // Rank 20 shows the marker, while rank 0, rank 21 or missing data hides it.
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
}
