/*
 * Builds one detail entry for each set listed in the player's equipment, taking entry objects from
 * a pool and placing them under a grid. Init must run first so the pool exists. Apply returns
 * every pooled entry, adds and fills one entry per set, repositions the grid after each, and then
 * leaves the whole view hidden.
 */
using UnityEngine;

/// <summary>
/// 장비조각들 간략 정보 보기
/// </summary>
public class EquipSetActiveDetailViewUI : UIBase
{
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private GameObject goPrefab;

    public GameObjectPool goPool;

    public override void Init()
    {
        base.Init();

        // The pool is created once here, and both Apply and ClearPool depend on it being set.
        goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 2, 2);
    }

    public void Apply(PlayerBase player)
    {
        ClearPool();

        if (player.equipment.setEquips != null)
        {
            for (int i = 0; i < player.equipment.setEquips.Count; ++i)
            {
                var go = goPool.AddChild(uiGrid.gameObject);
                if (go != null)
                {
                    var setInfo = go.GetComponent<EquipSetDetailInfoItemUI>();
                    if (setInfo != null)
                    {
                        setInfo.Apply(player, EquipSetTBL.GetData(player.equipment.setEquips[i].setID));
                    }
                }

                uiGrid.Reposition();
            }
        }

        SetActive(false);
    }

    /// <summary>
    /// 풀링 오브젝트 제거
    /// </summary>
    private void ClearPool()
    {
        if (goPool != null)
        {
            // The empty loop body repeats Remove until it returns false, which empties the grid of
            // pooled children.
            while (goPool.Remove(uiGrid.gameObject)) { }
            uiGrid.repositionNow = true;
        }
    }
}
