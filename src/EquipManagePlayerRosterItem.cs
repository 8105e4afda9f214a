/*
 * One selectable row in the roster popup, tied to the roster it stands for through the serialized
 * rosterType. A click plays the menu-select sound, runs the base click handling, then passes
 * rosterType to onClickRoster. Apply highlights the row when the given type matches and rewrites
 * its label from a string id picked by rosterType.
 */
using UnityEngine;

public class EquipManagePlayerRosterItem : FrameFilterSortItem
{
	public delegate void dgOnClickRoster(TeamManage.Equip.RosterType type);
	public dgOnClickRoster onClickRoster = null;

	[SerializeField]
	TeamManage.Equip.RosterType rosterType = TeamManage.Equip.RosterType.RosterA;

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

		if (onClickRoster != null)
		{
			onClickRoster(rosterType);
		}
	}

	public override void Clear()
	{
		base.Clear();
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
	/// Example: with rosterType RosterB, Apply(RosterB) sets Select and Apply(All) sets Default,
	/// and the label color follows currSelType.
	/// </summary>
	public void Apply(TeamManage.Equip.RosterType type)
	{
		if (type == rosterType)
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

		switch (rosterType)
		{
			case TeamManage.Equip.RosterType.RosterA:
				result = 929081;
				break;
			case TeamManage.Equip.RosterType.RosterB:
				result = 929082;
				break;
			case TeamManage.Equip.RosterType.All:
				result = 929038;
				break;
			// Any other roster value leaves the label empty instead of looking up a string.
			default:
				return string.Empty;
		}

		return Manage.Utility.GetString(result);
	}
}
