/*
 * Drives an NGUI player list for the rank-up screen, plus its sort and category dropdown menus. A
 * wrap-content pool of four row containers is recycled as the list scrolls. Each time a row comes
 * into view, the caller's init callback fills that row's cards with data indices. Initialize must
 * run before the other calls, since it creates the rows and both menus and registers the wrap
 * callback. Menu picks set a static selection inside PlayerListMenuItem. Both the category and
 * sort properties read that selection back, and it is passed to the caller's menu callback.
 */
using System;
using Garlania.Helper;
using UnityEngine;

namespace TeamManage.Upgrade.RankUp
{
    public class RankUpPlayerListUI : MonoBehaviour
    {
        public delegate void OnInitListItem(RankUpPlayerListCardItem item, int realIdx);
        public delegate void OnSelectMenu(Category category, Sort sort, bool isRefresh = false);

        [Header("Prefab")] [SerializeField] private ContainerItem prefab_ContainerItem;
        [SerializeField] private RankUpPlayerListCardItem prefab_CardItem;

        [Header("NGUI")] [SerializeField] private UILabel label_CategoryInven;
        [SerializeField] private UIScrollView uiScrollView;
        [SerializeField] private UIWrapContent uiWrapContent;
        [SerializeField] private UIGrid uiGrid;

        [Header("UnitUI")] [SerializeField] private Unit.MenuListUI menuSort;
        [SerializeField] private UILabel sortTitle;
        [SerializeField] private Unit.MenuListUI menuCategory;
        [SerializeField] private UILabel categoryTitle;

        /// <summary>
        /// Pool of four rows recycled by the wrap content; the wrapIndex passed to OnInitializeItem
        /// picks the slot here.
        /// </summary>
        private readonly ContainerItem[] arrContainerItem = new ContainerItem[4];

        private OnSelectMenu onSelectMenuItem;
        /// <summary>
        /// Last accepted category item, restored when a category pick is refused in
        /// OnSelectMenuItem.
        /// </summary>
        private PlayerListMenuItem curItem;
        private OnInitListItem onInitPlayer;

        /// <summary>
        /// Both properties read the static selected typeIdx for their menu type, not a field of
        /// this instance.
        /// </summary>
        public Category category => (Category) PlayerListMenuItem.GetSelectedTypeIdx(PlayerListMenuItem.Type.Category);
        public Sort sort => (Sort) PlayerListMenuItem.GetSelectedTypeIdx(PlayerListMenuItem.Type.Sort);

        /// <summary>
        /// Builds the containers first and the menus second; any exception is logged and turned
        /// into a false result.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                UIUtil.SetLabel(label_CategoryInven, 925581);
                InitContainer();
                InitMenu();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// Fills only empty slots, so a second call adds no duplicate rows. Each new row is
        /// reparented under the grid with an identity local transform and this object's layer, so
        /// the grid can lay it out.
        /// </summary>
        private void InitContainer()
        {
            for (int i = 0; i < arrContainerItem.Length; i++)
            {
                if (arrContainerItem[i] != null)
                    continue;

                arrContainerItem[i] = Instantiate(prefab_ContainerItem);
                if (arrContainerItem[i] == null)
                    continue;

                // If the row fails to initialize, it is left in its slot without being named or
                // reparented.
                if (!arrContainerItem[i].Initialize(prefab_CardItem))
                    continue;

                arrContainerItem[i].gameObject.name = Module1.ki<string>(1329686506u) + i + Module1.kh<string>(4193792969u);
                Transform rowTransform = arrContainerItem[i].transform;
                rowTransform.parent = uiGrid.transform;
                rowTransform.localPosition = Vector3.zero;
                rowTransform.localRotation = Quaternion.identity;
                rowTransform.localScale = Vector3.one;
                arrContainerItem[i].gameObject.layer = gameObject.layer;
            }

            // Registered after the rows exist, because OnInitializeItem indexes into
            // arrContainerItem.
            uiWrapContent.onInitializeItem = OnInitializeItem;
        }

        private void InitMenu()
        {
            menuSort.count = 4;
            menuSort.Apply();

            for (int i = 0; i < menuSort.count; i++)
            {
                PlayerListMenuItem sortItem = menuSort.Get<PlayerListMenuItem>(i);
                // Sort items get typeIdx 0 to 3, and only the first starts selected, so SelectSort
                // can use the Sort value directly as the list position.
                sortItem.Initialize(PlayerListMenuItem.Type.Sort, i, i == 0);
                sortItem.onClick = OnSelectMenuItem;
            }

            PlayerListMenuItem firstSortItem = menuSort.Get<PlayerListMenuItem>(0);
            firstSortItem.SetLabel(925601);
            UIUtil.SetLabel(sortTitle, firstSortItem.text);

            menuSort.Get<PlayerListMenuItem>(1).SetLabel(925602);
            menuSort.Get<PlayerListMenuItem>(2).SetLabel(925518);
            menuSort.Get<PlayerListMenuItem>(3).SetLabel(925519);
            menuSort.OnCloseMenu();

            menuCategory.count = 3;
            menuCategory.Apply();

            for (int j = 0; j < menuCategory.count; j++)
            {
                PlayerListMenuItem categoryItem = menuCategory.Get<PlayerListMenuItem>(j);
                // Category items get typeIdx 1 to 3, not 0 to 2; only j == 0 starts selected.
                categoryItem.Initialize(PlayerListMenuItem.Type.Category, 1 + j, j + 1 == 1);
                categoryItem.onClick = OnSelectMenuItem;
            }

            PlayerListMenuItem firstCategoryItem = menuCategory.Get<PlayerListMenuItem>(0);
            // The initial category becomes the fallback for a refused category pick.
            curItem = firstCategoryItem;
            firstCategoryItem.SetLabel(925801);
            UIUtil.SetLabel(categoryTitle, firstCategoryItem.text);

            menuCategory.Get<PlayerListMenuItem>(1).SetLabel(925802);
            menuCategory.Get<PlayerListMenuItem>(2).SetLabel(925803);
            menuCategory.OnCloseMenu();
        }

        /// <summary>
        /// Zeroes both menu counts without calling Apply. It then hides and clears every card in
        /// every row, and re-sorts and rewinds the list.
        /// </summary>
        public void Clear()
        {
            menuSort.count = 0;
            menuCategory.count = 0;

            foreach (ContainerItem containerItem in arrContainerItem)
            {
                if (containerItem == null)
                    continue;

                for (int j = 0; j < containerItem.count; j++)
                {
                    var cardItem = containerItem[j] as RankUpPlayerListCardItem;
                    if (cardItem != null)
                    {
                        cardItem.SetActive(false);
                        cardItem.Clear();
                    }
                }
            }

            uiWrapContent.SortAlphabetically();
            uiScrollView.ResetPosition();
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        public void SetOnInitPlayer(OnInitListItem onInitPlayer)
        {
            this.onInitPlayer = onInitPlayer;
        }

        /// <summary>
        /// Maps a visible row to data indices with a stride of four per row. For example, realIdx
        /// -2 with i = 1 gives 2 * 4 + 1 = 9. Abs makes the negative indices of vertical layouts
        /// count the same as positive ones.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int realIdx)
        {
            ContainerItem containerItem = arrContainerItem[wrapIndex];
            if (containerItem == null)
                return;

            for (int i = 0; i < containerItem.count; i++)
            {
                onInitPlayer(containerItem[i] as RankUpPlayerListCardItem, Mathf.Abs(realIdx) * 4 + i);
            }
        }

        /// <summary>
        /// Sets the tap handler and the long-press detail handler on each card. The method stops
        /// entirely at the first null row or card.
        /// </summary>
        public void SetOnClickCard(CardUI.dgOnClickCard onClick)
        {
            foreach (ContainerItem containerItem in arrContainerItem)
            {
                if (containerItem == null)
                    return;

                for (int i = 0; i < containerItem.count; i++)
                {
                    if (containerItem[i] == null)
                        return;

                    containerItem[i].SetOnClickUID(onClick);
                    Unit.CardItem cardItem = containerItem[i];
                    cardItem.SetOnLongPress(PlayerUpgradeSceneUI.OnClickPlayerDetail);
                }
            }
        }

        /// <summary>
        /// count is the number of rows. With count = 5 and a horizontal grid, indices run from 0 to
        /// 4. With count of 0 or less, the range collapses to a single row at 0.
        /// </summary>
        public void SetWrapContent(int count)
        {
            if (uiWrapContent != null)
            {
                int lastRow = Mathf.Max(0, count - 1);

                if (uiGrid.arrangement == UIGrid.Arrangement.Horizontal)
                {
                    uiWrapContent.minIndex = 0;
                    uiWrapContent.maxIndex = lastRow;
                }
                else if (uiGrid.arrangement == UIGrid.Arrangement.Vertical)
                {
                    // Vertical wrap content counts rows downward, so the range runs from -lastRow to
                    // 0. With count = 5, the indices run from -4 to 0.
                    uiWrapContent.minIndex = -lastRow;
                    uiWrapContent.maxIndex = 0;
                }

                uiWrapContent.SortAlphabetically();

                if (uiScrollView != null)
                {
                    uiScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Applies the select type only to the first card whose uniqueID matches, then stops
        /// searching.
        /// </summary>
        public void SetSelect(int uid, Card.SelectType type)
        {
            foreach (ContainerItem containerItem in arrContainerItem)
            {
                if (containerItem == null)
                    return;

                for (int i = 0; i < containerItem.count; i++)
                {
                    if (containerItem[i] == null)
                        return;

                    int unique_id = containerItem[i].uniqueID;
                    if (unique_id.Equals(uid))
                    {
                        containerItem[i].SetSelect(type);
                        return;
                    }
                }
            }
        }

        public void SelectCategory(Category category)
        {
            // Categories are located through GetCategoryIdx, because their typeIdx values are
            // offset by one from their list positions.
            PlayerListMenuItem playerListMenuItem = menuCategory.Get<PlayerListMenuItem>(GetCategoryIdx(category));
            playerListMenuItem.SetSelect(true);
            SetMenuTitle(playerListMenuItem);
        }

        private int GetCategoryIdx(Category category)
        {
            switch (category)
            {
                case Category.RosterA:
                    return 0;
                case Category.RosterB:
                    return 1;
                case Category.NonRoster:
                    return 2;
                default:
                    return 3;
            }
        }

        public void SelectSort(Sort sort)
        {
            PlayerListMenuItem playerListMenuItem = menuSort.Get<PlayerListMenuItem>((int) sort);
            playerListMenuItem.SetSelect(true);
            SetMenuTitle(playerListMenuItem);
        }

        private void SetMenuTitle(PlayerListMenuItem item)
        {
            // Any item not of the Category type writes to the sort title.
            UIUtil.SetLabel(item.type != PlayerListMenuItem.Type.Category ? sortTitle : categoryTitle, item.text);
        }

        public void SetOnSelectMenuItem(OnSelectMenu onSelectMenuItem)
        {
            this.onSelectMenuItem = onSelectMenuItem;
        }

        /// <summary>
        /// Closes both menus on every pick, whichever menu it came from.
        /// </summary>
        public void OnSelectMenuItem(PlayerListMenuItem item)
        {
            menuCategory.OnCloseMenu();
            menuSort.OnCloseMenu();

            if (item.type == PlayerListMenuItem.Type.Category)
            {
                int typeIdx = item.typeIdx;
                // The second category item (typeIdx 2) needs roster 2 to be valid. Otherwise the
                // purchase dialog opens and the previous category is reselected. The method then
                // returns without updating curItem or notifying the caller.
                if (typeIdx.Equals(2) && !Singleton<RosterManager>.Inst.IsValidRoster(2))
                {
                    TeamManage.Utility.Open_Buy_RosterB(PlayerUpgradeScene.OnMsgRosterAdd);

                    if (curItem != null)
                    {
                        curItem.SetSelect(true);
                    }
                    return;
                }
            }

            curItem = item;
            SetMenuTitle(item);

            if (onSelectMenuItem != null)
            {
                // Passes the current static selections rather than the clicked item; isRefresh
                // keeps its default of false.
                onSelectMenuItem(category, sort);
            }
        }
    }
}
