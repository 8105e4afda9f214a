/*
 * Fills a grid of per-inning score cells inside a scroll view, reusing cells it already built and
 * taking new ones from a GameObjectPool. Apply walks inning indexes from zero. RefreshChild
 * reapplies the score to an existing cell in lstItems, and only when that fails does AddChild take
 * a pooled object under the grid, apply the score and append it. Scrolling is turned on only after
 * the game passes the twelfth inning.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchInningScoreUI : UIBase
{
    [SerializeField]
    private UIScrollView sv;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObjectPool goPool;
    [SerializeField]
    private GameObject goPrefab;
    private List<MatchScoreBoardItemUI> lstItems = new List<MatchScoreBoardItemUI>();
    /// <summary>
    /// When true, each newly added cell triggers a grid Reposition.
    /// </summary>
    public bool isGridRepos = true;

    /// <summary>
    /// When true, Apply ends by resetting the scroll view position.
    /// </summary>
    public bool isViewRepos = true;

    public void Apply(Match.GameScore score)
    {
        if (goPool == null)
        {
            // The pool is built lazily from goPrefab on the first Apply when none was assigned.
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 10);
        }

        // At least 12 cells are shown: inning 3 gives 12 cells, with later innings showing dashes,
        // while inning 14 gives 14.
        var maxCnt = Mathf.Max(12, score.inning);
        for (var i = 0; i < maxCnt; i++)
        {
            // The index i is zero-based, but items take one-based inning numbers, hence i + 1.
            if (RefreshChild(score, i) == false)
            {
                if (AddChild(score, i + 1) == false)
                {
                    Debug.LogErrorFormat("MatchInningScoreUI Apply AddChild() fail {0}", i + 1);

                    // Stops at the first failed add, so cells after that inning are not built in
                    // this pass.
                    return;
                }
            }
        }

        if (sv != null)
            UIUtil.SetEnable(sv, 12 < score.inning);

        if (isViewRepos == true)
            ResetPosition();
    }

    public void Reposition()
    {
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public void ResetPosition()
    {
        if (sv != null)
            sv.ResetPosition();
    }

    public void SetDrag(float x = 0.0f, float y = 0.0f)
    {
        if (sv != null)
            sv.SetDragAmount(x, y, false);
    }

    bool AddChild(Match.GameScore score, int inning)
    {
        var childGo = goPool.AddChild(grid.gameObject);
        if (childGo != null)
        {
            var item = childGo.GetComponent<MatchScoreBoardItemUI>();
            if (item != null)
            {
                item.Apply(score, inning);

                lstItems.Add(item);

                // This runs once per added cell, so a first Apply that adds 12 cells repositions
                // 12 times.
                if (isGridRepos == true)
                    Reposition();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false when lstItems has no non-null item at idx, which tells Apply to add a cell
    /// instead.
    /// </summary>
    bool RefreshChild(Match.GameScore score, int idx)
    {
        if (lstItems != null)
        {
            if (lstItems.Count > idx)
            {
                if (lstItems[idx] != null)
                {
                    lstItems[idx].Apply(score, idx + 1);

                    return true;
                }
            }
        }
        return false;
    }
}
