/*
 * A button in a staff-roster sort menu that shows the localized name of its own sort type and
 * colors that label by whether it is idle, pressed or the applied sort. The owner calls Apply with
 * the active sort type to mark selection, and a click plays a menu sound and reports this item's
 * sort type through onClickItem. OnPressItem and OnReleaseItem recolor the item for the touch, and
 * release restores the state Apply last set.
 */
using System;
using Manage;
using UnityEngine;

public class RosterStaffSortItem : UIBase
{
	private enum SelectType
	{
		Default = 0,
		Press = 1,
		Select = 2
	}

	[SerializeField]
	private TeamManage.StaffSortType sortType = TeamManage.StaffSortType.OldStaff;

	[SerializeField]
	private UILabel label_Name;

	[SerializeField]
	private UISprite sprite_BG;

	public Action<TeamManage.StaffSortType> onClickItem;

	/// <summary>
	/// Set only by Apply, so it is either Default or Select and never Press.
	/// </summary>
	private RosterStaffSortItem.SelectType currSelType;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(this.label_Name, this.GetFilterName(), this.GetLabelColor(RosterStaffSortItem.SelectType.Default));
		UIUtil.SetColor(this.sprite_BG, CustomColor.Color_08);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Selects only on an exact match: applying NewStaff gives Select on the NewStaff item and
	/// Default on the OldStaff item.
	/// </summary>
	public void Apply(TeamManage.StaffSortType sortType)
	{
		if (this.sortType == sortType)
		{
			this.currSelType = RosterStaffSortItem.SelectType.Select;
			this.SetLabel(this.currSelType);
		}
		else
		{
			this.currSelType = RosterStaffSortItem.SelectType.Default;
			this.SetLabel(this.currSelType);
		}
	}

	private void SetLabel(RosterStaffSortItem.SelectType selType)
	{
		UIUtil.SetLabel(this.label_Name, this.GetFilterName(), this.GetLabelColor(selType));
	}

	private string GetFilterName()
	{
		TeamManage.StaffSortType staffSortType = this.sortType;
		switch (staffSortType)
		{
		case TeamManage.StaffSortType.OldStaff:
			return Utility.GetString(941013);
		case TeamManage.StaffSortType.NewStaff:
			return Utility.GetString(941012);
		case TeamManage.StaffSortType.LowGrade:
			return Utility.GetString(941011);
		case TeamManage.StaffSortType.HighGrade:
			return Utility.GetString(941010);
		}
		// Reached for any sort type without a case above, returning a fixed text instead of a
		// localized one.
		return "错误类型";
	}

	private UIColor GetLabelColor(RosterStaffSortItem.SelectType selType)
	{
		if (selType != RosterStaffSortItem.SelectType.Default)
		{
			if (selType == RosterStaffSortItem.SelectType.Press)
			{
				return CustomColor.Color_07;
			}
			if (selType == RosterStaffSortItem.SelectType.Select)
			{
				return CustomColor.Color_12;
			}
		}
		// Default falls through to here.
		return CustomColor.Color_10;
	}

	private void SetSpriteBG(bool isSelect)
	{
	}

	public void OnClickItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (this.onClickItem != null)
		{
			this.onClickItem(this.sortType);
		}
	}

	public void OnPressItem()
	{
		// A selected item keeps its Select label color while pressed, and only its background
		// changes.
		if (this.currSelType == RosterStaffSortItem.SelectType.Default)
		{
			UIUtil.SetLabel(this.label_Name, this.GetFilterName(), this.GetLabelColor(RosterStaffSortItem.SelectType.Press));
		}
		UIUtil.SetColor(this.sprite_BG, CustomColor.Color_20);
	}

	public void OnReleaseItem()
	{
		UIUtil.SetLabel(this.label_Name, this.GetFilterName(), this.GetLabelColor(this.currSelType));
		UIUtil.SetColor(this.sprite_BG, CustomColor.Color_08);
	}
}
