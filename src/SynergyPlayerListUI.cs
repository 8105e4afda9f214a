/*
 * Shows the players of a SynergyData as pooled card items in a grid. Init builds a pool of card
 * objects from the prefab, so it must run before Apply uses that pool. Each Apply returns the
 * grid's current children to the pool, takes one card per player, and lays the grid out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynergyPlayerListUI : UIBase
{
    [SerializeField]
    UIGrid uiGrid;

    public SynergyPlayerCardItemUI prefab_SynergyCardItem;

    public GameObjectPool goPool { get; private set; }

    public override void Init()
    {
        base.Init();

        Initialize();
    }

    void Initialize()
    {
        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(this.prefab_SynergyCardItem)), 8, 8);
    }

    void ClearPool()
    {
        // The grid is marked for repositioning only when Remove returns true.
        if (goPool.Remove(this.uiGrid.gameObject))
            uiGrid.repositionNow = true;
    }

    public void Apply(SynergyData data)
    {
        ClearPool();

        if (data == null)
            return;

        if (0 >= data.lstCount)
            return;

        foreach (var playerInfo in data.lstPlayers)
        {
            var go = this.goPool.AddChild(this.uiGrid.gameObject);
            if (null == go)
                continue;

            var playerCardItem = go.GetComponent<SynergyPlayerCardItemUI>();
            if (null == playerCardItem)
                continue;

            playerCardItem.Apply(playerInfo);
        }

        this.uiGrid.Reposition();
    }
}
