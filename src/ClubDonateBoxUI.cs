/*
 * Opens, refreshes and closes the club donation box through MainUI under UI.ClubDonateBoxUI.
 * Refresh works only on a box that is already open. Apply rewrites the funds label and rebuilds
 * the member list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 기부 박스: the club's funds and what each member has given.
/// </summary>
public class ClubDonateBoxUI : UIBase
{
	[SerializeField] private UILabel			label_ClubMoney;
	[SerializeField] private Unit.ScrollViewUI	unit_MemberList;

	public static ClubDonateBoxUI Open()
	{
		return MainUI.ActiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI, new UIResc("Prefabs/UI/Club/ClubDonateBoxUI"), true, false);
	}

	public static void Refresh(List<Club.User> clubmemberList, Net.GProtocol.ClubDonateInfo rewardInfo)
	{
		// GetUI gives null when the box is not open, and the data is then dropped.
		ClubDonateBoxUI ui = MainUI.GetUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI);
		if (ui != null)
			ui.Apply(clubmemberList, rewardInfo);
	}

	public static void Close()
	{
		MainUI.InactiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI);
	}

	public override void Init()
	{
		base.Init();
		if (unit_MemberList != null)
			unit_MemberList.Init();
	}

	public override bool Shuts()
	{
		// Back closes the box and returns true to mark the back press as handled.
		Close();
		return true;
	}

	public void Apply(List<Club.User> clubmemberList, Net.GProtocol.ClubDonateInfo rewardInfo)
	{
		if (label_ClubMoney != null && rewardInfo != null)
			UIUtil.SetLabel(label_ClubMoney, Manage.Utility.GetMoneyText(rewardInfo.clubMoney), null);

		if (unit_MemberList != null)
		{
			unit_MemberList.RemoveAll();
			// The list is emptied first, so a null member list leaves it empty.
			for (int i = 0; clubmemberList != null && i < clubmemberList.Count; ++i)
			{
				Unit.ClubMemberUI item = unit_MemberList.AddItem<Unit.ClubMemberUI>();
				if (item != null)
					item.Apply(clubmemberList[i]);
			}
		}
	}
}
