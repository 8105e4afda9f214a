/*
 * Shows one season mission's reward item and the players who have achieved it, as pooled rows
 * under a grid. Init must run first, because it creates the row pool once and sets up the item
 * slot, and Apply uses both. Each Apply rewrites the reward slot and the empty-list text, hides
 * both notice groups and empties the grid. It then shows the empty notice, or adds one row per
 * player and resets the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMainMissionRewardUI : UIBase
{
    [SerializeField] private Unit.ItemUnitUX   uxItemSlot;
    [SerializeField] private UIScrollView      uiScrollView;
    [SerializeField] private UIGrid            uiGrid;
    [SerializeField] private UIBase            prefab_ListItem;
    [SerializeField] private GameObject        achievePlayerEmptyGroup;
    [SerializeField] private UILabel           label_PlayerEmptyDesc;
    [SerializeField] private GameObject        achieveTeamNotiGroup;
    [SerializeField] private UILabel           label_TeamNotiDesc;

    /// <summary>
    /// Created only on the first Init, so later Init calls keep the same pool and its rows.
    /// </summary>
    private GameObjectPool pool_ListItem;

    //===============================================================
    //
    //  UIBase overriding
    //
    //===============================================================

    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
            pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ( new UIResc(this.prefab_ListItem) ), 10, 10);
        }

        this.uxItemSlot.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    //===============================================================
    //
    //  Internal func
    //
    //===============================================================

    void SetDefaultUI()
    {
        UIUtil.SetLabel(this.label_TeamNotiDesc, 911207);

        UIUtil.SetActive(achieveTeamNotiGroup, false);
        UIUtil.SetActive(achievePlayerEmptyGroup, false);
    }

    void ClearListItem()
    {
        // The grid is repositioned only when Remove returns true.
        if (pool_ListItem.Remove(this.uiGrid.gameObject) == true)
        {
            this.uiGrid.Reposition();
        }
    }

    //===============================================================
    //
    //  External func
    //
    //===============================================================

    public void Apply(Season.MissionInfo info)
    {
        SetMissionRewardInfo(info.data.reward);

        SetMissionAchievePlayerEmptyDesc(info.data.group);

        // Both groups are hidden before anything else is decided, so a panel reused for another
        // mission never keeps a notice from the previous one.
        UIUtil.SetActive(achievePlayerEmptyGroup, false);
        UIUtil.SetActive(achieveTeamNotiGroup, false);

        ClearListItem();

        int playerCount = info.players.Count;

        // With no players the rows were already cleared above, so the method returns before the
        // group 3 notice and before the scroll reset.
        if (playerCount == 0)
        {
            UIUtil.SetActive(achievePlayerEmptyGroup, true);
            return;
        }

        if (info.data.group == 3)
        {
            UIUtil.SetActive(achieveTeamNotiGroup, true);
        }

        for(int i = 0; i < playerCount; ++i)
        {
            AddItem(info.players[i]);
        }

        RefreshScrollUI();
    }

    void AddItem(PlayerBase player)
    {
        GameObject obj = this.pool_ListItem.AddChild(this.uiGrid.gameObject);
        if (obj != null)
        {
            SeasonMissionAchievePlayerListItem item = obj.GetComponent<SeasonMissionAchievePlayerListItem>();
            if (item != null)
            {
                item.Apply(player);
            }
        }
    }

    void RefreshScrollUI()
    {
        if (this.uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }

        if (this.uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }

        // Scrolling is turned on only past four rows: three players leave it disabled, five enable
        // it.
        this.uiScrollView.enabled = (this.uiGrid.transform.childCount > 4);
    }

    void SetMissionRewardInfo(ItemUnit itemInfo)
    {
        uxItemSlot.Apply(itemInfo);
    }

    void SetMissionAchievePlayerEmptyDesc(int missionGroup)
    {
        // The empty-list text depends only on the mission group: group 3 gets one string ID and
        // every other group gets the other.
        int strID = 911083;
        if (missionGroup == 3)
        {
            strID = 911082;
        }

        UIUtil.SetLabel(this.label_PlayerEmptyDesc, strID);
    }
}
