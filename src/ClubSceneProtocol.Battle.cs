/*
 * Handles server replies for a club buff change and for the club battle info and reward requests.
 * Each receive method parses the packet through Net.GProtocol and switches on the result.server
 * code. On success, the battle info reply opens or refreshes the war box, and when the returned
 * state is 1 it chains a reward request. The reward reply only logs or shows messages.
 */
using System.Linq;
using UnityEngine;

public partial class ClubSceneProtocol : IProtocol
{
	private void OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(reader);
		ushort cs = result.server;
		switch (cs)
		{
		// On success it shows a message, refreshes the buff box, and refreshes the main scene only
		// when one is present.
		case 0:
			MessageUI.Active(970207, -1f, true, false, null, true);
			ClubBuffBoxUI.Refresh();
			if (mainScene != null)
			{
				mainScene.Refresh();
			}
			break;
		case 1:
			MessageUI.Active(970206, -1f, true, false, null, true);
			break;
		case 2:
			MessageUI.Active(970200, -1f, true, false, null, true);
			break;
		case 3:
			MessageUI.Active(970201, -1f, true, false, null, true);
			break;
		case 4:
			MessageUI.Active(970202, -1f, true, false, null, true);
			break;
		case 5:
			MessageUI.Active(970203, -1f, true, false, null, true);
			break;
		case 6:
			MessageUI.Active(970204, -1f, true, false, null, true);
			break;
		case 7:
			MessageUI.Active(970205, -1f, true, false, null, true);
			break;
		// Code 8 shows a message and also requests a member sync.
		case 8:
			MessageUI.Active(970197, -1f, true, false, null, true);
			OnSend_R_CLUB_MEMBER_SYNC();
			break;
		// These system codes are cast to int as case labels, and each one maps to its own message.
		case (int)SYS_PROTOCOL.CLUBSERVER_FULLUSER:
			MessageUI.Active(970265, -1f, true, false, null, true);
			break;
		case (int)SYS_PROTOCOL.CLUBSERVER_CLOSED:
			MessageUI.Active(970266, -1f, true, false, null, true);
			break;
		case (int)SYS_PROTOCOL.CSERVER_ERROR_USER_KEY:
			MessageUI.Active(970267, -1f, true, false, null, true);
			break;
		case (int)SYS_PROTOCOL.SERVER_ERROR:
			MessageUI.Active(970268, -1f, true, false, null, true);
			break;
		case (int)SYS_PROTOCOL.CLUBSERVER_CLOSETTING:
			MessageUI.Active(970269, -1f, true, false, null, true);
			break;
		default:
			// Any code not listed is shown with the raw code formatted into the message.
			MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
			break;
		}
	}

	public void OnSend_R_CLUB_BATTLE_INFO(int clubKey)
	{
		Net.GProtocol.OnSend_R_CLUB_BATTLE_INFO(clubKey);
	}

	private void OnRecv_A_CLUB_BATTLE_INFO(PacketRead reader)
	{
		byte state = 0;
		Net.Result result = Net.GProtocol.OnRecv_A_CLUB_BATTLE_INFO(reader, out state);
		ushort cs = result.server;
		switch (cs)
		{
		case 0:
			// Refreshes the war box if it is already open, so a second one is not opened.
			if (!MainUI.IsActiveUI(UI.ClubWarBoxUI))
			{
				ClubWarBoxUI.Open();
			}
			else
			{
				ClubWarBoxUI.Refresh(1);
			}
			// A state of 1 leads straight into a reward request, whose reply is handled by
			// OnRecv_A_CLUB_BATTLE_REWARD.
			if (state == 1)
			{
				OnSend_R_CLUB_BATTLE_REWARD();
			}
			break;
		// Code 1 is ignored with no message.
		case 1:
			break;
		// The code 255 shows a fixed message.
		case byte.MaxValue:
			MessageUI.Active(999001, -1f, true, false, null, true);
			break;
		default:
			MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1f, true, false, null, true);
			break;
		}
	}

	public void OnSend_R_CLUB_BATTLE_REWARD()
	{
		Net.GProtocol.OnSend_R_CLUB_BATTLE_REWARD();
	}

	private void OnRecv_A_CLUB_BATTLE_REWARD(PacketRead reader)
	{
		Club.ClubWarResultInfo info = null;
		Net.Result result = Net.GProtocol.OnRecv_A_CLUB_BATTLE_REWARD(reader, out info);
		ushort cs = result.server;
		switch (cs)
		{
		case 0:
			break;
		case 1:
		case 2:
			// Codes 1 and 2 are only logged, so the user sees nothing.
			Debug.LogErrorFormat("Failed to claim from club battle reward. {0}", result.server);
			break;
		case byte.MaxValue:
			MessageUI.Active(999001, -1f, true, false, null, true);
			break;
		default:
			MessageUI.Active(Manage.Utility.GetStringFormat(970555, result.server), -1f, true, false, null, true);
			break;
		}
	}
}
