using System;
using UnityEngine;

/// <summary>
/// 클럽 메뉴 버튼: a label and what a tap does, set per screen.
/// </summary>
public class ClubMenuButtonUI : UIBase
{
	/// <summary>
	/// The search screen's button: create a club, or go to one's own club house.
	/// </summary>
	public class SearchScene
	{
		public int		nameID	{ get; private set; }
		public Action	action	{ get; private set; }

		public SearchScene(int nameID, Action action)
		{
			this.nameID = nameID;
			this.action = action;
		}
	}

	/// <summary>
	/// The club house's buttons: each opens one of the club's screens.
	/// </summary>
	public class MainScene
	{
		public int		nameID	{ get; private set; }
		public Action	action	{ get; private set; }

		public MainScene(int nameID, Action action)
		{
			this.nameID = nameID;
			this.action = action;
		}
	}

	[SerializeField] private UILabel	label_Name;

	private Action onClick;

	public void Apply(SearchScene info)
	{
		if (info == null)
			return;

		Apply(info.nameID, info.action);
	}

	public void Apply(MainScene info)
	{
		if (info == null)
			return;

		Apply(info.nameID, info.action);
	}

	private void Apply(int nameID, Action action)
	{
		onClick = action;
		if (label_Name != null)
			UIUtil.SetLabel(label_Name, Manage.Utility.GetString(nameID), null);
	}

	public void OnClick()
	{
		if (onClick != null)
			onClick();
	}
}
