/*
 * Shows another club's card and its members. Open activates the box through MainUI and applies the
 * data, and setInfo keeps the last data applied for later reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 다른 클럽의 멤버 보기 박스: the club's card and its members.
/// </summary>
public class ClubMemberBoxUI : UIBase
{
	/// <summary>
	/// Carries the club's card data and its member list together into Open and Apply.
	/// </summary>
	public class SetInfo
	{
		public Club.ClubBase		clubBase;
		public List<Club.User>		clubUsers;
	}

	[SerializeField] private ClubCardUI			unit_ClubCard;
	[SerializeField] private Unit.ScrollViewUI	unit_ScrollView;

	public SetInfo setInfo { get; private set; }

	public static ClubMemberBoxUI Open(SetInfo setInfo)
	{
		ClubMemberBoxUI ui = MainUI.ActiveUI<ClubMemberBoxUI>(UI.ClubMemberBoxUI, new UIResc("Prefabs/UI/Club/ClubMemberBoxUI"), true, false);
		if (ui != null)
			ui.Apply(setInfo);
		return ui;
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubMemberBoxUI>(UI.ClubMemberBoxUI);
	}

	public override void Init()
	{
		base.Init();
		if (unit_ScrollView != null)
			unit_ScrollView.Init();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public void Apply(SetInfo setInfo)
	{
		// A null setInfo is ignored, so the previous display and setInfo stay.
		if (setInfo == null)
			return;

		this.setInfo = setInfo;

		// A null clubBase leaves the card as it was last drawn.
		if (unit_ClubCard != null && setInfo.clubBase != null)
			unit_ClubCard.Apply(setInfo.clubBase);

		if (unit_ScrollView != null)
		{
			// The rows are cleared first, so a null user list leaves the view empty.
			unit_ScrollView.RemoveAll();
			for (int i = 0; setInfo.clubUsers != null && i < setInfo.clubUsers.Count; ++i)
			{
				Unit.ClubMemberUI item = unit_ScrollView.AddItem<Unit.ClubMemberUI>();
				if (item != null)
					item.Apply(setInfo.clubUsers[i]);
			}
		}
	}
}
