/*
 * Runs a two-step skill regrant for a player card. The first call checks the card and shows an
 * Ok/Cancel box with the table's cash and money costs. The box's Ok callback then checks again and
 * sends the regrant request.
 */
namespace Manage.App
{
	internal static class PlayerSkill
	{
		private static int selectUID;

		public static void OnPlayerSkillChange(int uID)
		{
			PlayerBase playerBase = (0 < uID) ? Singleton<CardManager>.Inst.FindCard(uID) : null;
			if (playerBase == null)
			{
				MessageUI.Active(933118, -1f, true);
				return;
			}
			// Stored statically because the message box callback receives only the button ID, not
			// the card.
			selectUID = uID;
			SkillChangeCostData data = SkillChangeCostTBL.GetData(playerBase.cardKind);
			if (data == null)
			{
				return;
			}
			MessageBoxUI.Open(MsgType.OkCancel, OnMsgSkillChange, NotiType.Notification, 0, 925009, 0, 0, (long)data.skillChangeCash, (long)data.skillChangeMoney, -1L);
		}

		private static void OnMsgSkillChange(MsgID id)
		{
			if (id == MsgID.Ok)
			{
				OnSend_PLAYER_SKILL(selectUID);
			}
		}

		private static void OnSend_PLAYER_SKILL(int uID)
		{
			// The card and both balances are checked again here, since they may change while the
			// box is open.
			PlayerBase playerBase = (0 < uID) ? Singleton<CardManager>.Inst.FindCard(uID) : null;
			if (playerBase == null)
			{
				MessageUI.Active(933118, -1f, true);
				return;
			}
			SkillChangeCostData data = SkillChangeCostTBL.GetData(playerBase.cardKind);
			if (data != null && Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, data.skillChangeCash) && Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, data.skillChangeMoney))
			{
				Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
			}
		}
	}
}
