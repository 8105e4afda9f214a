/*
 * Keeps the sort and filter choice for a trade roster list, for either players or staff as set by
 * Init. Each press moves one step forward, wraps at the end, relabels both buttons and hands the
 * new index to the owner. The indexes are cast to that kind's enums, so they must follow the same
 * order as the enum values.
 */
using UnityEngine;

/// <summary>
/// Sort and filter buttons above a trade roster list. Each press moves to the next sort or filter
/// value of the list's kind (players or staff) and hands its int to the owner.
/// </summary>
public class PlayerTradeSortUI : UIBase
{
	public dgOnUIEventArg1 onClickSort;
	public dgOnUIEventArg1 onClickFilter;

	[SerializeField] UIButton button_Sort;
	[SerializeField] UIButton button_Filter;
	[SerializeField] UILabel label_Sort;
	[SerializeField] UILabel label_Filter;

	public Trade.StateType stateType { get; private set; }
	public int sortIndex { get; private set; }
	public int filterIndex { get; private set; }

	/// <summary>
	/// Players cycle through every PlayerSortType value. Staff cycle from 0 up to one below
	/// StaffSortType.None, so None and anything after it are never chosen.
	/// </summary>
	int sortCount
	{
		get
		{
			return (Trade.StateType.Player == stateType) ?
				System.Enum.GetValues(typeof(TeamManage.PlayerEnchant.PlayerSortType)).Length :
				(int)TeamManage.StaffSortType.None;
		}
	}

	int filterCount
	{
		get
		{
			return (Trade.StateType.Player == stateType) ?
				System.Enum.GetValues(typeof(TeamManage.PlayerEnchant.PositionFilterType)).Length :
				System.Enum.GetValues(typeof(TeamManage.StyleFilterType)).Length;
		}
	}

	/// <summary>
	/// Without a type, the bar starts in player mode.
	/// </summary>
	public override void Init()
	{
		Init(Trade.StateType.Player);
	}

	/// <summary>
	/// A new type always restarts both indexes at 0, so an index from the other kind is never cast
	/// to the wrong enum.
	/// </summary>
	public void Init(Trade.StateType type)
	{
		base.Init();
		stateType = type;
		sortIndex = 0;
		filterIndex = 0;
		ApplyLabel();
	}

	/// <summary>
	/// Clear resets the indexes but keeps the current kind.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		sortIndex = 0;
		filterIndex = 0;
		ApplyLabel();
	}

	public void SetEnable(bool enable)
	{
		UIUtil.SetButtonEnable(button_Sort, enable);
		UIUtil.SetButtonEnable(button_Filter, enable);
	}

	/// <summary>
	/// A cast index that matches an enum member shows that member's name; any other index would
	/// show as its number.
	/// </summary>
	void ApplyLabel()
	{
		if (Trade.StateType.Player == stateType)
		{
			UIUtil.SetLabel(label_Sort, ((TeamManage.PlayerEnchant.PlayerSortType)sortIndex).ToString());
			UIUtil.SetLabel(label_Filter, ((TeamManage.PlayerEnchant.PositionFilterType)filterIndex).ToString());
		}
		else
		{
			UIUtil.SetLabel(label_Sort, ((TeamManage.StaffSortType)sortIndex).ToString());
			UIUtil.SetLabel(label_Filter, ((TeamManage.StyleFilterType)filterIndex).ToString());
		}
	}

	public void OnClick_Sort()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// For example, with four sorts, index 3 wraps to 0.
		sortIndex = (sortIndex + 1) % sortCount;
		ApplyLabel();
		if (onClickSort != null)
			onClickSort(sortIndex);
	}

	public void OnClick_Filter()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		filterIndex = (filterIndex + 1) % filterCount;
		ApplyLabel();
		if (onClickFilter != null)
			onClickFilter(filterIndex);
	}
}
