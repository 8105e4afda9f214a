/*
 * Fills the team section of the versus-history screen with record and team summaries and a
 * scrolling list of recent match results. Init must run before Apply, since it creates the row
 * pool the list draws from.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusHistoryRecordTeamInfoUI : UIBase {
    [SerializeField] private VersusHistoryRecordInfo recordInfo;
    [SerializeField] private VersusHistoryTeamInfo teamInfo;

    [SerializeField] private UIGrid grid;
    [SerializeField] private UIScrollView svList;

    public override void Init() {
        base.Init();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("ui_versushistory_lastestListItem.prefab")), 30, 30);
    }

    public override void Clear() {
        base.Clear();
    }

    private void ClearListItem() {
        // The grid is laid out again only when Remove reports a removal.
        if(goPool.Remove(grid.gameObject) == true) {
            grid.Reposition();
        }
    }

    public void Apply(VersusInfo info) {
        recordInfo.Apply(info);
        teamInfo.Apply(info);
        SetRecentGamesList(info.vsHistory);
    }

    public GameObjectPool goPool { get; private set; }

    private void SetRecentGamesList(Versus.History history) {
        // The previous rows go first, so an empty result list shows none.
        ClearListItem();
        if (0 < history.matchResultPoints.Count) {
            int count = 0;
            // A missing row or component is skipped, but count still advances so each result point
            // is visited once.
            while (count < history.matchResultPoints.Count) {
                var go = goPool.AddChild(grid.gameObject);
                if (null != go) {
                    VersusLatesMatchListItemUI component = go.GetComponent<VersusLatesMatchListItemUI>();
                    if (null != component) {
                        component.Apply(history.matchResultPoints[count]);
                    }
                }
                ++count;
            }

            // Layout and scroll reset run once, after all rows are added.
            grid.Reposition();
            svList.ResetPosition();
        }
    }
}
