using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 클럽 가입 신청자 항목: the applicant, and a menu with introduce, lineup, accept and refuse.
/// </summary>
public class ClubJoinRecvListItemUI : UIBase
{
	[SerializeField] private Unit.ClubMemberUI	unit_MemberUI;
	[SerializeField] private GameObject			go_ButtonGroup;

	public Club.User						user		{ get; private set; }

	public Action<Club.User>				onIntroduce	{ get; set; }
	public Action<Club.User>				onLineup	{ get; set; }
	public Action<int, ClubJoinRecvListItemUI>	onMenu	{ get; set; }
	public Action<int>						onConfirm	{ get; set; }
	public Action<List<int>>				onReject	{ get; set; }

	/// <summary>
	/// False for a null applicant, so the box can drop the row.
	/// </summary>
	public bool Apply(Club.User user, bool isOpened)
	{
		if (user == null)
			return false;

		this.user = user;

		if (unit_MemberUI != null)
			unit_MemberUI.Apply(user);

		ActiveButtonGroup(isOpened);
		return true;
	}

	public void ActiveButtonGroup(bool isActive)
	{
		if (go_ButtonGroup != null)
			UIUtil.SetActive(go_ButtonGroup, isActive);
	}

	public void OnClickMenu()
	{
		if (user != null && onMenu != null)
			onMenu(user.userKey, this);
	}

	public void OnClickIntroduce()
	{
		if (user != null && onIntroduce != null)
			onIntroduce(user);
	}

	public void OnClickLineup()
	{
		if (user != null && onLineup != null)
			onLineup(user);
	}

	public void OnClickConfirm()
	{
		if (user != null && onConfirm != null)
			onConfirm(user.userKey);
	}

	public void OnClickReject()
	{
		if (user != null && onReject != null)
			onReject(new List<int> { user.userKey });
	}
}
