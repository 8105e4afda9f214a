/*
 * Builds a scrolling list of growth rows from EXP entries, reusing pooled row objects placed under
 * a grid. Init must run first so that goPool exists. Apply stores the caller's callback and
 * rebuilds the list only when it is given entries. Each row routes its clicks through this class's
 * OnClickGrow, which passes the uID on to the stored callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MatchPlayerGrowthListUI : UIBase
{
    [SerializeField]
    UIScrollView            sv;
    [SerializeField]
    UIGrid                  grid;
    [SerializeField]
    GameObjectPool          goPool;
    [SerializeField]
    MatchPlayerGrowthListItemUI  goPrefab;

    dgOnUIEventArg1         onClickGrow;

    public override void Init()
    {
        base.Init();

        // When no pool was assigned in the inspector, one is created on this object from the
        // MATCH_GROWTH_PLAYER resource built around goPrefab.
        if (goPool == null)
        {
            goPool = GameObjectPool.MakeComponent( this.gameObject, UIManager.LoadOBJ( new UIResc( "MATCH_GROWTH_PLAYER", goPrefab ) ), 12, 4 );
        }
    }

    public void Apply(List<Match.GameReward.EXP> lst, dgOnUIEventArg1 onClick)
    {
        // A null or empty list leaves the previous rows and the previous callback in place.
        if (lst != null && 0 < lst.Count)
        {
            onClickGrow = onClick;

            SetList(lst);
        }
    }

    void SetList(List<Match.GameReward.EXP> lst)
    {
        ClearList();

        // The sort works in place, so the caller's list is reordered as well.
        lst.Sort(Match.GameReward.EXP.CompareByIndex);

        for (int i = 0; i < lst.Count; i++)
        {
            var go      = goPool.AddChild(grid.gameObject);
            // A spawned object without the item component stays in the grid but is never filled.
            var script  = (go != null) ? go.GetComponent<MatchPlayerGrowthListItemUI>() : null;

            if (script != null)
            {
                script.Apply(lst[i], OnClickGrow);
            }
        }

        // The grid is repositioned after every child has been added, and only then is the scroll
        // view reset, so it scrolls over the final layout.
        grid.Reposition();
        sv.ResetPosition();
    }

    void ClearList()
    {
        // The grid is repositioned only when the pool reports that it removed something.
        if (goPool.Remove(grid.gameObject))
        {
            grid.Reposition();
        }
    }

    void OnClickGrow(int uID)
    {
        if (onClickGrow != null)
        {
            onClickGrow(uID);
        }
    }
}
