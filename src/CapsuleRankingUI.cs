/*
 * Rebuilds the ranking grid. Pooled rows are returned, the list is sorted by ascending rank, one
 * pooled row is filled per entry, and then the grid is laid out again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The teams that drew the capsule machine's best prizes, best rank first.
/// </summary>
public class CapsuleRankingUI : UIBase
{
    [SerializeField] GameObjectPool pool;
    [SerializeField] UIGrid uiGrid;

    public void Apply(List<Capsule.CapsuleRanking> lstRanking)
    {
        // Rows are cleared before the null check, so a null list leaves an empty grid.
        pool.Remove(uiGrid.gameObject);
        if (lstRanking == null)
            return;

        // This sorts the caller's own list in place, so the scene's lstRanking is reordered too.
        lstRanking.Sort((a, b) => a.rank.CompareTo(b.rank));
        for (int i = 0; i < lstRanking.Count; i++)
        {
            GameObject go = pool.AddChild(uiGrid.gameObject);
            CapsuleRankingItem item = go.GetComponent<CapsuleRankingItem>();
            if (item != null)
                item.Apply(lstRanking[i]);
        }
        uiGrid.Reposition();
    }
}
