/*
 * Base class for the versus history record panels: it owns a pool of row objects under a grid,
 * eight sort tag headers and three title labels. Init creates the pool and routes tag clicks to
 * OnClickSortTag, which updates sortType and sortLesser and then calls SortList. SortList marks
 * the active tag and calls the virtual RefreshRecordList. Subclasses override it to clear rows
 * with ClearRecords, add them with ApplyRecord and lay them out with RefreshUI. Init must run
 * before those helpers, because they use goPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class VersusHistoryRecordGroupUI : UIBase
{
    /// <summary>
    /// These values index label_Title, and Max gives the array length.
    /// </summary>
    public enum TitleType
    {
        Name    = 0,
        Enchant = 1,
        Pos     = 2,

        Max,
    }

    [SerializeField]
    private UIScrollView svList;

    [SerializeField]
    private UIGrid grid;

    /// <summary>
    /// Object pool of record list items, created in Init
    /// </summary>
    protected GameObjectPool goPool;
    /// <summary>
    /// These hold the current sort column and direction; sortLesser true means the rows are shown
    /// in the reverse of the comparer's order.
    /// </summary>
    protected UnitEnum.PlayerRecord sortType;
    protected bool sortLesser;

    [SerializeField]
    private UILabel[] label_Title = new UILabel[(int)(TitleType.Max)];

    /// <summary>
    /// There is one slot per sort column, and ApplyRecord uses the same index as the row's column
    /// index.
    /// </summary>
    [SerializeField]
    private Unit.SortRecordTagUI[] uiSortTag = new Unit.SortRecordTagUI[8];


    public override void Init()
    {
        base.Init();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(UIPath.GetObj_2(UIObjName._VersusHistoryRecordGroup, UIObjName._PlayrRecordListItem))), 30, 30);

        Unit.SortRecordTagUI[] uiSortTags = uiSortTag;
        for (int i = 0; i < uiSortTags.Length; ++i)
        {
            Unit.SortRecordTagUI item = uiSortTags[i];
            // Empty slots are skipped, so they never get a click handler.
            if (item)
            {
                item.Init();
                item.onClickSortTag = new Unit.SortRecordTagUI.dgOnClickSortTag(OnClickSortTag);
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    protected void SetTitle(int nameStringID)
    {
        // Only the name label's text comes from the caller; the other two labels always get fixed
        // string IDs.
        UIUtil.SetLabel(label_Title[(int)TitleType.Name], nameStringID);
        UIUtil.SetLabel(label_Title[(int)TitleType.Enchant], 929208);
        UIUtil.SetLabel(label_Title[(int)TitleType.Pos], 929209);
    }
    public void OnClickSortTag(UnitEnum.PlayerRecord type, Unit.SortRecordTagUI uiTag)
    {
        // Clicking the active tag again flips the direction, while clicking another tag selects it
        // with sortLesser false; for example, B_HIT, then B_HIT, then B_RBI gives false, true,
        // false.
        if (sortType == type)
            sortLesser = !sortLesser;
        else
        {
            sortType = type;
            sortLesser = false;
        }
        SortList(sortType, sortLesser);
    }
    protected void SortList(UnitEnum.PlayerRecord type, bool bSortLesser)
    {
        foreach (Unit.SortRecordTagUI item in uiSortTag)
        {
            // Only the tag whose recType matches is shown as active, with the current sortLesser
            // field as its direction.
            if (item.recType == type)
                item.Apply(true, sortLesser);
            else
                item.Apply(false, false);
        }       
        RefreshRecordList();
    }

    protected void SetSortTag(int index, UnitEnum.PlayerRecord type, string strName)
    {
        if (uiSortTag[index])
            uiSortTag[index].Apply(type, strName, false, false);
    }

    protected void ClearRecords()
    {
        // Reposition runs only when the pool reports that it removed something.
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }

    protected void ApplyRecord(int index, IRecord record, bool isPitcher = false)
    {
        GameObject trObj = goPool.AddChild(grid.gameObject);
        if (trObj)
        {
            //< Put in list item
            PlayerRecordListItemUI recordListItemUI = trObj.GetComponent<PlayerRecordListItemUI>();
            if (recordListItemUI)
            {
                // Row column i gets the record type of sort tag i, so the row's columns line up
                // with the header tags.
                for (int i = 0; i < uiSortTag.Length; i++)
                    if (uiSortTag[i])
                        recordListItemUI.SetRecordType(i, uiSortTag[i].recType);

                trObj.name = string.Format("idx_{0}", index);
                recordListItemUI.Apply(index, record, isPitcher);
            }
        }
    }

    protected void RefreshUI()
    {
        //< @ Grid update
        if (grid)
        {
            // With sorting set to None, the grid does not reorder rows by name; alphabetic sorting
            // would put idx_10 before idx_2.
            grid.sorting = UIGrid.Sorting.None;
            // This asks the grid to lay out the rows on its next update rather than at once.
            grid.repositionNow = true;
        }

        //< @ SV reset
        if (svList)
        {
            svList.ResetPosition();
        }
    }

    /// <summary>
    /// These are empty hooks; SortList calls RefreshRecordList, so a subclass that does not
    /// override it rebuilds nothing.
    /// </summary>
    protected virtual void RefreshRecordTitle() { }
    protected virtual void RefreshRecordList() { }
}
