/*
 * Draws the friendly match room and hands every button to the delegate the owner assigns. A button
 * whose delegate is unset does nothing.
 */
using UnityEngine;

/// <summary>
/// The friendly match room: both teams, and the invite, accept, start and leave buttons.
/// </summary>
public class FriendShipMatchMainUI : UIManager
{
	[SerializeField] UILabel label_AwayTeam;
	[SerializeField] UILabel label_HomeTeam;
	[SerializeField] UILabel label_Invitation;

	public dgOnUIEventArg1	onClickInvite;
	public dgOnUIEvent		onClickAccept;
	public dgOnUIEvent		onClickStart;
	public dgOnUIEvent		onClickExit;

	public void Apply(VersusInfo vsInfo, VersusInvitation invitation)
	{
		if (vsInfo != null)
		{
			// With no versus info, the team labels keep their previous text.
			UIUtil.SetLabel(label_AwayTeam, vsInfo.vsMatchInfo.awayTeam.teamName);
			UIUtil.SetLabel(label_HomeTeam, vsInfo.vsMatchInfo.homeTeam.teamName);
		}
		// The invitation line is blank unless an active invitation exists.
		UIUtil.SetLabel(label_Invitation, invitation != null && invitation.isActive ? invitation.friendName : string.Empty);
	}

	public void OnClickInvite(int friendKey)
	{
		// The friend key chosen in the UI is passed on unchanged.
		if (onClickInvite != null)
			onClickInvite(friendKey);
	}

	public void OnClickAccept()
	{
		if (onClickAccept != null)
			onClickAccept();
	}

	public void OnClickStart()
	{
		if (onClickStart != null)
			onClickStart();
	}

	public void OnClickExit()
	{
		if (onClickExit != null)
			onClickExit();
	}
}
