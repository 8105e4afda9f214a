using UnityEngine;

/// <summary>
/// Base of the season pitcher and batter record pages: a pooled grid of SeasonPlayerRecordListItem
/// rows under eight sortable column tags. isNextRecord picks which of the page's two column sets
/// is shown.
/// </summary>
public class SeasonPlayerRecordListGroupUI : UIBase
{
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

    [SerializeField]
    private UIBase prefab_ListItem;

    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private UILabel[] label_Title = new UILabel[(int)(TitleType.Max)];

    [SerializeField]
    private Unit.SortRecordTagUI[] uiSortTag = new Unit.SortRecordTagUI[8];

    /// <summary>
    /// Pages set in the prefab read the ranking kept from the last refresh instead of rebuilding it.
    /// </summary>
    [SerializeField]
    protected bool isUsePrevRankRecord = false;

    protected GameObjectPool goPool;
    protected UnitEnum.PlayerRecord sortType;
    protected bool sortLesser;

    /// <summary>
    /// False shows the first column set, true the second.
    /// </summary>
    protected bool isNextRecord { get; private set; }

    public override void Init()
    {
        base.Init();

        if (goPool == null)
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 30, 30);

        for (int i = 0; i < uiSortTag.Length; ++i)
        {
            Unit.SortRecordTagUI item = uiSortTag[i];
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
        UIUtil.SetLabel(label_Title[(int)TitleType.Name], nameStringID);
        UIUtil.SetLabel(label_Title[(int)TitleType.Enchant], 929208);
        UIUtil.SetLabel(label_Title[(int)TitleType.Pos], 929209);
    }

    protected void SetDescLabel(int stringID)
    {
        UIUtil.SetLabel(label_Desc, stringID);
    }

    /// <summary>
    /// Switches to the other column set; the chosen sort stays.
    /// </summary>
    public void OnClickNextRecord()
    {
        isNextRecord = !isNextRecord;
        RefreshRecordTitle();
    }

    /// <summary>
    /// Clicking the active column flips the direction. A different column starts descending.
    /// </summary>
    public void OnClickSortTag(UnitEnum.PlayerRecord type, Unit.SortRecordTagUI uiTag)
    {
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
            if (!item)
                continue;
            if (item.recType == type)
                item.Apply(true, bSortLesser);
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
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }

    protected void ApplyRecord(int index, IRecord record, bool isPitcher, bool isUserTeam)
    {
        GameObject trObj = goPool.AddChild(grid.gameObject);
        if (trObj)
        {
            SeasonPlayerRecordListItem listItem = trObj.GetComponent<SeasonPlayerRecordListItem>();
            if (listItem)
            {
                // Each row takes its column types from the tags, so cells line up under them.
                for (int i = 0; i < uiSortTag.Length; i++)
                    if (uiSortTag[i])
                        listItem.SetRecordType(i, uiSortTag[i].recType);

                trObj.name = string.Format("idx_{0}", grid.transform.childCount);
                listItem.Apply(index, record, isPitcher, isUserTeam);
            }
        }
    }

    protected void RefreshUI()
    {
        if (grid)
        {
            grid.sorting = UIGrid.Sorting.None;
            grid.repositionNow = true;
        }

        if (svList)
            svList.ResetPosition();
    }

    protected virtual void RefreshRecordTitle() { }
    protected virtual void RefreshRecordList() { }
}
