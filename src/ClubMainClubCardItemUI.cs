using System;
using UnityEngine;

/// <summary>
/// 클럽 정보 목록의 클럽 카드 메뉴: the player's club card and the settings button.
/// </summary>
public class ClubMainClubCardItemUI : UIBase, ClubMyInfoListUI.IMenu
{
	[SerializeField] private ClubCardUI unit_ClubCard;

	public Action onClickSetup { get; set; }

	private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

	public void Apply()
	{
		Refresh();
	}

	public void Refresh()
	{
		if (unit_ClubCard != null && clubMgr.clubBase != null)
			unit_ClubCard.Apply(clubMgr.clubBase);
	}

	/// <summary>
	/// Shown while the player is in a club.
	/// </summary>
	public bool IsShow()
	{
		return clubMgr.isJoin;
	}

	public void OnClickSetup()
	{
		if (onClickSetup != null)
			onClickSetup();
	}
}
