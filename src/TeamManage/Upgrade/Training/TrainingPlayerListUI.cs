/*
 * Shows a scrolling list of player cards for training, with sort and category drop-down menus
 * whose current choices decide which players the scene supplies. Initialize builds the reusable
 * row containers and both menus, then asks the scene for players and applies them. As rows wrap,
 * the scroll view calls OnInitializeItem, which fills one container from the stored list. Menu
 * clicks go through OnSelectMenuItem, which fetches the list again. Highlighting compares each
 * card's unique ID with the scene's target player UID. After Clear, the scene reference is null
 * and ApplyPlayer fills nothing until Initialize runs again.
 */
using Garlania.Helper;
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

namespace TeamManage.Upgrade.Training
{
    public class TrainingPlayerListUI : MonoBehaviour
    {
        /// <summary>
        /// Reads the selection index kept by PlayerListMenuItem rather than any field here.
        /// Category items are created with indices starting at 1, and this property casts that
        /// index directly.
        /// </summary>
        public Category category
        {
            get { return (Category)PlayerListMenuItem.GetSelectedTypeIdx( PlayerListMenuItem.Type.Category) ; }
        }

        public Sort sort
        {
            get { return (Sort)PlayerListMenuItem.GetSelectedTypeIdx(PlayerListMenuItem.Type.Sort); }
        }

        [SerializeField]
        ScrollViewUI scrollViewUI;

        [SerializeField]
        TrainingCardItem prefabCardItem;

        /// <summary>
        /// Four containers are reused while scrolling. The index math in ApplyPlayer treats each
        /// one as a row of four cards.
        /// </summary>
        ContainerItem[] arrContainerItem = new ContainerItem[4];


        [SerializeField, Header("Sort")]
        MenuListUI menuSort;

        [SerializeField]
        UILabel sortTitle;


        [SerializeField, Header("Category")]
        MenuListUI menuCategory;

        [SerializeField]
        UILabel categoryTitle;


        List<PlayerBase> lstPlayer;
        PlayerTrainingUI sceneUI;
        PlayerListMenuItem curItem;

        /// <summary>
        /// sceneUI must be set before InitContainer, because the card click handlers are bound to
        /// its method. Any exception is logged and turned into a false result.
        /// </summary>
        public bool Initialize(PlayerTrainingUI sceneUI)
        {
            try
            {
                this.sceneUI = sceneUI;

                InitContainer();
                InitMenu();

                ApplyPlayerList(this.sceneUI.GetPlayer(category, sort));

                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e);

                return false;
            }
        }

        void InitContainer()
        {
            // The pool is made only once. On a later Initialize, the existing containers are just
            // hidden and keep their handlers.
            if (scrollViewUI.goPool == null)
                scrollViewUI.MakeGameObjectPool(4, 1);

            for (var i = 0; i < arrContainerItem.Length; i++)
            {
                if (arrContainerItem[i] != null)
                {
                    arrContainerItem[i].SetActive(false);

                    continue;
                }

                // Only newly created containers get a name and click handlers. If Initialize fails
                // on one, it stays in the array without them.
                arrContainerItem[i] = scrollViewUI.AddItem<ContainerItem>();

                if (arrContainerItem[i].Initialize(prefabCardItem))
                {
                    arrContainerItem[i].gameObject.name = StringHelper.Append(new string[] { "", i.ToString(), "" });
                    arrContainerItem[i].SetActive(false);

                    for (var j = 0; j < arrContainerItem[i].count; j++)
                    {
                        arrContainerItem[i][j].SetOnClickUID(sceneUI.OnClickCardItem);
                        arrContainerItem[i][j].SetOnLongPress(PlayerUpgradeSceneUI.OnClickPlayerDetail);
                    }
                }
            }

            // Set after the containers exist, so wrap updates always find a container at each
            // index.
            scrollViewUI.onWrapUpdate = OnInitializeItem;
        }

        void InitMenu()
        {
            //Sort
            menuSort.count = 5;
            menuSort.Apply();

            PlayerListMenuItem item0 = menuSort.Get<PlayerListMenuItem>(0),
                item1 = menuSort.Get<PlayerListMenuItem>(1),
                item2 = menuSort.Get<PlayerListMenuItem>(2),
                item3 = menuSort.Get<PlayerListMenuItem>(3),
                item4 = menuSort.Get<PlayerListMenuItem>(4);

            for (var i = 0; i < menuSort.count; i++)
            {
                PlayerListMenuItem item = menuSort.Get<PlayerListMenuItem>(i);

                // A sort item's index equals its menu position (0 to 4), and item 0 starts
                // selected. SelectSort relies on this by casting Sort straight to a menu position.
                item.Initialize(PlayerListMenuItem.Type.Sort, i, i == 0);
                item.onClick = OnSelectMenuItem;
            }

            item0.SetLabel(925600);
            UIUtil.SetLabel(sortTitle, item0.text);

            item1.SetLabel(925518);
            item2.SetLabel(925519);
            item3.SetLabel(925650);
            item4.SetLabel(925651);

            menuSort.OnCloseMenu();

            //Category
            menuCategory.count = 3;
            menuCategory.Apply();

            PlayerListMenuItem itemCategory0 = menuCategory.Get<PlayerListMenuItem>(0),
                itemCategory1 = menuCategory.Get<PlayerListMenuItem>(1),
                itemCategory2 = menuCategory.Get<PlayerListMenuItem>(2);

            for (int i = 0, max = menuCategory.count; i < max; i++)
            {
                PlayerListMenuItem itemCategory = menuCategory.Get<PlayerListMenuItem>(i);

                // Category indices are offset by one. Menu item 1 therefore carries index 2, which
                // is the value OnSelectMenuItem checks for Roster B.
                itemCategory.Initialize(PlayerListMenuItem.Type.Category, 1 + i, i == 0);
                itemCategory.onClick = OnSelectMenuItem;
            }

            // Remembers the accepted item, so a refused Roster B click can restore the earlier
            // selection.
            curItem = itemCategory0;

            itemCategory0.SetLabel(925801);
            UIUtil.SetLabel(categoryTitle, itemCategory0.text);

            itemCategory1.SetLabel(925802);
            itemCategory2.SetLabel(925803);

            menuCategory.OnCloseMenu();
        }

        public void Clear()
        {
            scrollViewUI.Clear();
            menuSort.count = 0;
            menuCategory.count = 0;

            sceneUI = null;
        }

        void OnInitializeItem(GameObject go, int containerIdx, int realIdx)
        {
            ApplyPlayer(containerIdx, realIdx);
        }

        public void ApplyPlayerList(List<PlayerBase> lstPlayer)
        {
            try
            {
                this.lstPlayer = lstPlayer;

                if (lstPlayer == null)
                    return;

                // An empty list still runs on. It gives zero rows, and every card ends up hidden
                // by ApplyPlayer. A null list is stored but leaves the display unchanged.
                if (lstPlayer.Count == 0)
                    MessageUI.Active(925624);

                // This is a ceiling division by four. For example, 9 players give 2 + 1 = 3 rows,
                // and 8 players give exactly 2.
                int column = lstPlayer.Count / arrContainerItem.Length + (lstPlayer.Count % arrContainerItem.Length == 0 ? 0 : 1);

                scrollViewUI.SetWrapContents(column);
                scrollViewUI.SortAlphabetically();
                scrollViewUI.ResetPosition();

                // Containers 0 to 3 are filled directly as rows 0 to 3. Later rows come from the
                // wrap callback.
                for (var i = 0; i < arrContainerItem.Length; i++)
                {
                    arrContainerItem[i].SetActive(true);

                    ApplyPlayer(i, i);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        void ApplyPlayer(int containerIdx, int realIdx)
        {
            try
            {
                if (sceneUI == null)
                    return;

                ContainerItem container = arrContainerItem[containerIdx];
                int idx,
                    target = sceneUI.targetPlayerUid;
                PlayerBase p;
                TrainingCardItem item;
                Card.SelectType select;

                for (var i = 0; i < container.count; i++)
                {
                    // Each row index covers a block of four players. For example, row 2, slot 1
                    // gives player index 9. Slots past the end of the list are hidden.
                    idx = realIdx * 4 + i;

                    if (idx >= lstPlayer.Count)
                    {
                        container[i].SetActive(false);

                        continue;
                    }

                    p = lstPlayer[idx];
                    // Cards that are not TrainingCardItem are left as they are.
                    item = container[i] as TrainingCardItem;

                    if (item != null)
                    {
                        select = Card.SelectType.None;

                        // Only the scene's current target player is drawn as Dest. Every other
                        // card is reset to None, so reused cards lose stale highlights.
                        if (target.Equals(p.uniqueID))
                        {
                            select = Card.SelectType.Dest;
                        }

                        item.ApplyPlayer(p, select);
                        item.SetActive(true);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Walks every slot of all four containers, so each array entry must already have been
        /// created.
        /// </summary>
        public void DeselectAll()
        {
            ContainerItem container;

            foreach (ContainerItem cont in arrContainerItem)
            {
                container = cont;

                for (var i = 0; i < container.count; i++)
                {
                    container[i].SetSelect(Card.SelectType.None);
                }
            }
        }

        /// <summary>
        /// Marks the single card whose unique ID matches targetUid as Dest and clears the rest.
        /// Null slots are skipped.
        /// </summary>
        public void UpdateSelect(int targetUid)
        {
            ContainerItem container;
            Unit.CardItem card;

            foreach (ContainerItem cont in arrContainerItem)
            {
                container = cont;

                for (var i = 0; i < container.count; i++)
                {
                    card = container[i];

                    if (card != null)
                        card.SetSelect(card.uniqueID.Equals(targetUid) ? Card.SelectType.Dest : Card.SelectType.None);
                }
            }
        }

        /// <summary>
        /// Converts the category to a menu position through GetCategoryIdx, marks that item
        /// selected and copies its text into the category title.
        /// </summary>
        public void SelectCategory(Category category)
        {
            PlayerListMenuItem item = menuCategory.Get<PlayerListMenuItem>(GetCategoryIdx(category));

            item.SetSelect(true);
            SetMenuTitle(item);
        }

        /// <summary>
        /// These positions follow the creation order of the three category items in InitMenu.
        /// </summary>
        int GetCategoryIdx(Category category)
        {
            switch (category)
            {
                case Category.RosterA: return 0;
                case Category.RosterB: return 1;
                case Category.NonRoster: return 2;
            }

            return 3;
        }

        public void SelectSort(Sort sort)
        {
            PlayerListMenuItem item = menuSort.Get<PlayerListMenuItem>((int)sort);

            item.SetSelect(true);
            SetMenuTitle(item);
        }

        void SetMenuTitle(PlayerListMenuItem item)
        {
            // The item's type decides which of the two title labels receives its text.
            UIUtil.SetLabel(item.type == PlayerListMenuItem.Type.Category ? categoryTitle : sortTitle, item.text);
        }

        public void OnSelectMenuItem(PlayerListMenuItem item)
        {
            // Both menus are closed whichever one was clicked.
            menuCategory.OnCloseMenu();
            menuSort.OnCloseMenu();

            if (item.type == PlayerListMenuItem.Type.Category)
            {
                // Category index 2 is menu item 1, which GetCategoryIdx also maps to RosterB.
                if (item.typeIdx.Equals(2))//Roster B
                {
                    if (!RosterManager.Inst.IsValidRoster(2))
                    {
                        // If roster 2 is not valid, the purchase flow opens instead. The last
                        // accepted item is reselected and the list is not fetched again.
                        TeamManage.Utility.Open_Buy_RosterB(PlayerUpgradeScene.OnMsgRosterAdd);

                        if (curItem != null)
                            curItem.SetSelect(true);

                        return;
                    }
                }
            }

            curItem = item;

            SetMenuTitle(item);
            // category and sort read the shared selection state, so the new choice is already
            // reflected in this fetch.
            ApplyPlayerList(sceneUI.GetPlayer(category, sort));
        }
    }
}
