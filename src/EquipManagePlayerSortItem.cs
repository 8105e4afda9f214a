/*
 * A row in the sort popup that stands for one PlayerSortType, set in the inspector and defaulting
 * to HighOverall. Clicking plays the menu-select sound, runs the base click handling and reports
 * sortType through onClickSort. Apply marks the row Select or Default by comparing its type with
 * the active sort, then relabels it with a looked-up string.
 */
using UnityEngine;

public class EquipManagePlayerSortItem : FrameFilterSortItem
{
	public delegate void dgOnClickSort(TeamManage.Equip.PlayerSortType type);
	public dgOnClickSort onClickSort = null;

	[SerializeField]
	TeamManage.Equip.PlayerSortType sortType = TeamManage.Equip.PlayerSortType.HighOverall;

	public override void Init()
	{
		base.Init();
	}

	public override void OnPressItem()
	{
		base.OnPressItem();
	}

	public override void OnReleaseItem()
	{
		base.OnReleaseItem();
	}

	public override void OnClickItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		base.OnClickItem();

		if (onClickSort != null)
		{
			onClickSort(sortType);
		}
	}

	protected override void SetColors()
	{
		base.SetColors();
	}

	protected override UIColor GetColorByLabel(SelectType selType)
	{
		return base.GetColorByLabel(selType);
	}

	protected override UIColor GetColorBySpriteBG(SelectType selType)
	{
		return base.GetColorBySpriteBG(selType);
	}

	/// <summary>
	/// Example: a row holding LowOverall shows Default when Apply(HighOverall) runs and Select for
	/// Apply(LowOverall).
	/// </summary>
	public void Apply(TeamManage.Equip.PlayerSortType selSort)
	{
		if (selSort == sortType)
		{
			currSelType = SelectType.Select;
		}
		else
		{
			currSelType = SelectType.Default;
		}

		UIUtil.SetColor(base.label_Name, GetColorByLabel(currSelType));
		UIUtil.SetLabel(base.label_Name, GetString());
	}

	string GetString()
	{
		int result = 0;

		switch (sortType)
		{
			case TeamManage.Equip.PlayerSortType.HighOverall:
				result = 929083;
				break;
			case TeamManage.Equip.PlayerSortType.LowOverall:
				result = 929084;
				break;
			case TeamManage.Equip.PlayerSortType.Ascending:
				result = 929026;
				break;
			// Unlisted sort values yield an empty label.
			default:
				return string.Empty;
		}

		return Manage.Utility.GetString(result);
	}
}
