/*
 * Builds the trophy ranking list. Init creates a pool of row objects from the row prefab. Apply
 * sorts the entries by rank, clears the old rows and adds a pooled row for each entry that has a
 * team, wiring each row's click through to this list's own callback. The grid is repositioned and
 * the scroll view reset once all rows exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyRoomBoxRankUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UIScrollView uiScrollView;
    [SerializeField] UIGrid uiGrid;
    public System.Action<Trophy.TrophyRoomRankData> onClickLineUpView;

    public GameObjectPool goPool { get; private set; }
    [SerializeField] List<TrophyRoomBoxRankItem> lstRankItemUI = new List<TrophyRoomBoxRankItem>();

    #region // Base Func //
    public override void Init()
    {
        base.Init();
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("UI/Mission/TrophyRoomItemUI")), 20, 10);
        SetStaticUI();
    }

    private void SetStaticUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 961051);
        Unit.StringUIs.SetLabel(stringUIs, 1, 961052);
        Unit.StringUIs.SetLabel(stringUIs, 2, 961053);
    }

    #endregion

    public void Apply(List<Trophy.TrophyRoomRankData> lstRankData)
    {
        ApplyItemUI(lstRankData);
    }

    private void ApplyItemUI(List<Trophy.TrophyRoomRankData> lstRankData)
    {
        // Sorts the caller's list in place, ascending by rank, so rank 1 comes before rank 3.
        lstRankData.Sort(SortByRank);
        lstRankItemUI.Clear();
        goPool.Remove(uiGrid.gameObject);
        for (int i = 0; (lstRankData.Count) > i; ++i)
        {
            // Entries with a team ID of 0 or below get no row.
            if (lstRankData[i].teamID <= 0)
                continue;
            GameObject itemObj = goPool.AddChild(uiGrid.gameObject);
            if (null != itemObj)
            {
                TrophyRoomBoxRankItem rankItem = itemObj.GetComponent<TrophyRoomBoxRankItem>();
                rankItem.onClickLineUpView = new System.Action<Trophy.TrophyRoomRankData>(OnClickLineView);
                rankItem.Apply(lstRankData[i]);
                lstRankItemUI.Add(rankItem);
            }
        }
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
    }


    public void OnClickLineView(Trophy.TrophyRoomRankData data)
    {
        if (null != onClickLineUpView)
            onClickLineUpView(data);
    }

    private int SortByRank(Trophy.TrophyRoomRankData a, Trophy.TrophyRoomRankData b)
    {
        if (a.rank < b.rank)
            return -1;
        else if (a.rank > b.rank)
            return 1;
        // Equal ranks compare as 0, and List.Sort is not stable, so their order among themselves
        // is not fixed.
        return 0;
    }
}
