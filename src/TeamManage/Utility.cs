/*
 * Static helpers for the team-management screens. They turn lineup slots, player positions,
 * sub-scene types and trainer grades into display text. They filter and sort player and equipment
 * lists, and open the skill-change and roster-B purchase message boxes. The skill-change flow
 * shares the static fields dcn and skillChangePlayer across three steps: PlayerSkillChange checks
 * the card and cost and opens an OK/Cancel box, OnMsgSkillChange receives the button, and
 * OnSend_PLAYER_SKILL checks again and sends the request. The deck checks count players that meet
 * a team ability's team-number or enchant threshold and compare that count with the ability's
 * required player count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Manage;
using Manage.App;

namespace TeamManage
{
	public static partial class Utility
	{
		/// <summary>
		/// Shortcut to the CardManager singleton; the skill-change methods look cards up through
		/// it.
		/// </summary>
		public static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

		public static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
		/// <summary>
		/// 라인업 아이템이 투수 포지션일 경우 해당 이름을 찾음
		/// </summary>
		/// <param name="slotIndex"></param>
		/// <returns></returns>
		public static string GetLineupItemPitcherName(int slotIndex)
		{
			// Slots 0 to 4 share one label, and slots 5 to 10 each have their own string-table
			// entry. Any other index, including a negative one, yields an empty string.
			switch (slotIndex)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
					return Manage.Utility.GetString(900026); // 선발
				case 5:
					return Manage.Utility.GetString(900034); // 마무리
				case 6:
					return Manage.Utility.GetString(900035); // 클로저
				case 7:
					return Manage.Utility.GetString(900036); // 셋업
				case 8:
					return Manage.Utility.GetString(900037); // 트레이너
				case 9:
					return Manage.Utility.GetString(900038); // 롱
				case 10:
					return Manage.Utility.GetString(900028); // 중계
			}
			return "";
		}
		/// <summary>
		/// 이 부분은 아이템의 타순으로 리턴한다.
		/// </summary>
		/// <param name="batterPos"></param>
		/// <returns></returns>
		public static string GetLineupItemBatterName(PlayerPosition batterPos)
		{
			// Positions not listed here, such as SP, RP, CP, None or Max, all fall through to one
			// shared fallback string.
			switch (batterPos)
			{
				case PlayerPosition.DH:
					return Manage.Utility.GetString(900042);
				case PlayerPosition.SB:
					return Manage.Utility.GetString(900045);
				case PlayerPosition.TB:
					return Manage.Utility.GetString(900046);
				case PlayerPosition.FB:
					return Manage.Utility.GetString(900044);
				case PlayerPosition.C:
					return Manage.Utility.GetString(900043);
				case PlayerPosition.SS:
					return Manage.Utility.GetString(900047);
				case PlayerPosition.LF:
					return Manage.Utility.GetString(900048);
				case PlayerPosition.CF:
					return Manage.Utility.GetString(900049);
				case PlayerPosition.RF:
					return Manage.Utility.GetString(900050);
			}
			return Manage.Utility.GetString(900061);
		}
		/// <summary>
		/// 라인업 아이템 포지션
		/// </summary>
		/// <param name="batterpos"></param>
		/// <returns></returns>
		public static string GetLineupItemBatterPositionName(PlayerPosition batterpos)
		{
			// None gives an empty label. Every other value except Max takes the English position
			// name, so the GetPositionName call below is reached only for Max.
			if (batterpos == PlayerPosition.None)
				return "";

			if (batterpos != PlayerPosition.None && batterpos != PlayerPosition.Max)
				return Manage.Utility.GetPositionNameENG(batterpos);

			return Manage.Utility.GetPositionName(batterpos);
		}

		/// <summary>
		/// The batter and pitcher filters split players on isPitcher. Every other listed filter
		/// needs an exact mainPosition match, so a player appears only under his main position. An
		/// unlisted filter type returns null rather than an empty list, so callers must check for
		/// null.
		/// </summary>
		public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, Roster.PositionFilterType type)
		{
			switch (type)
			{
				case Roster.PositionFilterType.PosBatter:
					return GetFilterPlayers(players, false);
				case Roster.PositionFilterType.PosC:
					return GetFilterPlayers(players, PlayerPosition.C);
				case Roster.PositionFilterType.Pos1B:
					return GetFilterPlayers(players, PlayerPosition.FB);
				case Roster.PositionFilterType.Pos2B:
					return GetFilterPlayers(players, PlayerPosition.SB);
				case Roster.PositionFilterType.Pos3B:
					return GetFilterPlayers(players, PlayerPosition.TB);
				case Roster.PositionFilterType.PosSS:
					return GetFilterPlayers(players, PlayerPosition.SS);
				case Roster.PositionFilterType.PosLF:
					return GetFilterPlayers(players, PlayerPosition.LF);
				case Roster.PositionFilterType.PosCF:
					return GetFilterPlayers(players, PlayerPosition.CF);
				case Roster.PositionFilterType.PosRF:
					return GetFilterPlayers(players, PlayerPosition.RF);
				case Roster.PositionFilterType.PosDH:
					return GetFilterPlayers(players, PlayerPosition.DH);
				case Roster.PositionFilterType.PosPitcher:
					return GetFilterPlayers(players, true);
				case Roster.PositionFilterType.PosSP:
					return GetFilterPlayers(players, PlayerPosition.SP);
				case Roster.PositionFilterType.PosRP:
					return GetFilterPlayers(players, PlayerPosition.RP);
				case Roster.PositionFilterType.PosCP:
					return GetFilterPlayers(players, PlayerPosition.CP);
			}
			return null;
		}

		public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, PlayerPosition pos)
		{
			// A null input list yields an empty list, not null, and matching players keep their
			// input order.
			var retList = new List<PlayerBase>();
			if (players != null)
			{
				foreach (var player in players)
				{
					if (player.mainPosition == pos)
						retList.Add(player);
				}
			}
			return retList;
		}

		/// <summary>
		/// Passing false keeps batters and true keeps pitchers; as with the position overload, a
		/// null input gives an empty list.
		/// </summary>
		public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, bool bPitcher)
		{
			var retList = new List<PlayerBase>();
			if (players != null)
			{
				foreach (var player in players)
				{
					if (player.isPitcher == bPitcher)
						retList.Add(player);
				}
			}
			return retList;
		}

		/// <summary>
		/// Comparison for sorting: players are ordered by CompareByOverRall first. On a tie, unique
		/// IDs are compared with the arguments swapped, which reverses the direction of that
		/// secondary comparison.
		/// </summary>
		public static int GetRosterInvenCompare(PlayerBase left, PlayerBase right)
		{
			int order = Manage.Utility.CompareByOverRall(left, right);
			if (order == 0)
			{
				order = Manage.Utility.CompareByUniqueID(right, left);
			}
			return order;
		}

		/// <summary>
		/// Several sub-scenes share one title: the three player enchant, training and rank-up
		/// screens share one string, and the four equipment and uniform screens share another.
		/// Unlisted types get an empty string.
		/// </summary>
		public static string GetCurrSceneName(TeamManageSubScene.Type type)
		{
			switch (type)
			{
				case TeamManageSubScene.Type.Lobby:
					return Manage.Utility.GetString(925002);
				case TeamManageSubScene.Type.Roster_A:
					return Manage.Utility.GetString(925003);
				case TeamManageSubScene.Type.Roster_B:
					return Manage.Utility.GetString(925004);
				case TeamManageSubScene.Type.PlayerInven:
					return Manage.Utility.GetString(925005);
				case TeamManageSubScene.Type.PlayerTrade:
					return Manage.Utility.GetString(925006);
				case TeamManageSubScene.Type.PlayerEnchant:
				case TeamManageSubScene.Type.PlayerTraining:
				case TeamManageSubScene.Type.PlayerRankUp:
					return Manage.Utility.GetString(925007);
				case TeamManageSubScene.Type.EquipManage:
				case TeamManageSubScene.Type.PlayerEquip:
				case TeamManageSubScene.Type.EquipUpgrade:
				case TeamManageSubScene.Type.TeamUniform:
					return Manage.Utility.GetString(925008);
				case TeamManageSubScene.Type.Badge:
					return Manage.Utility.GetString(925017);
			}
			return string.Empty;
		}

		/// <summary>
		/// An ID of zero or less is dropped, so the list passed on holds either one ID or none.
		/// </summary>
		public static void OnClickRecharter(int nUniqueId)
		{
			List<int> uIDs = new List<int>();
			if (0 < nUniqueId)
				uIDs.Add(nUniqueId);

			OnClickPlayerRecharter(uIDs);
		}

		public static void OnClickPlayerRecharter(List<int> uIDs)
		{
			// CheckRecharterAble shows its own message box before returning false, so nothing more
			// is shown here.
			if (!CheckRecharterAble(uIDs))
				return;
		}

		static bool CheckRecharterAble(List<int> uIDs)
		{
			// Cards that cannot be found are skipped, not treated as errors. The first rental card
			// stops the scan and returns false, with a different message when more than one ID was
			// given. An empty list passes.
			foreach (var cardUID in uIDs)
			{
				var card = Manage.Utility.FindPlayerCard(cardUID);
				if (card == null)
					continue;
				
				if(card.isRentalCard)
				{
					if (1 < uIDs.Count)
						MessageBoxUI.Open(MsgType.Ok, 995005);
					else
						MessageBoxUI.Open(MsgType.Ok, 995004);
					return false;
				}
			}

			return true;
		}
		
		public static void PlayerSkillChange(int uID)
		{
			// IDs of zero or less count as no card and skip the lookup. A missing card and a
			// missing cost row for its cardKind show the same message and stop.
			PlayerBase card = 0 < uID ? cardMgr.FindCard(uID) : null;
			if (card == null)
			{
				MessageUI.Active(933118);
				return;
			}

			SkillChangeCostData cost = SkillChangeCostTBL.GetData(card.cardKind);
			if (cost == null)
			{
				MessageUI.Active(933118);
				return;
			}
			
			// Kept because the message-box callback receives only the button ID; OnMsgSkillChange
			// reads this field when OK is pressed.
			skillChangePlayer = uID;
			
			int msgtype = (int)MsgType.OkCancel;
			// The delegate is created once and reused, so every box opened here passes the same
			// callback instance.
			if (dcn == null)
			{
				dcn = new dgMsgInvoke(OnMsgSkillChange);
			}
			// The box shows both the cash and the money cost from the cost row for the card's
			// cardKind.
			MessageBoxUI.Open((MsgType)msgtype, dcn, NotiType.Notification, 0, 925009, 0, 0, cost.skillChangeCash, cost.skillChangeMoney, -1);
		}

		/// <summary>
		/// Shared state for the skill-change flow. Calling PlayerSkillChange again before the
		/// earlier box is answered overwrites skillChangePlayer, so that OK acts on the newer card.
		/// </summary>
		private static dgMsgInvoke dcn;
		static int skillChangePlayer = 0;

		private static void OnMsgSkillChange(MsgID id)
		{
			// Only OK goes on to the send; any other button ID does nothing.
			switch (id)
			{
				case MsgID.Ok:
					OnSend_PLAYER_SKILL(skillChangePlayer);
					break;
			}
		}

		private static void OnSend_PLAYER_SKILL(int uID)
		{
			// The card and cost are looked up again at send time, so a card removed while the box
			// was open is caught here.
			PlayerBase card = 0 < uID ? cardMgr.FindCard(uID) : null;
			if (card == null)
			{
				MessageUI.Active(933118);
				return;
			}

			SkillChangeCostData cost = SkillChangeCostTBL.GetData(card.cardKind);
			if (cost == null)
			{
				MessageUI.Active(933118);
				return;
			}

			// Both currencies must pass IsValidByMoney before the request goes out. If either
			// fails, the method returns without showing a message of its own.
			if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, cost.skillChangeCash) == false)
				return;

			if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, cost.skillChangeMoney) == false)
				return;

			Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
		}

		public static void OnSendPlayerRecharter(List<int> uIDs)
		{
			// An empty selection shows an alert and returns before any card lookup.
			if (uIDs.Count == 0)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 995006, 0, 0, -1, -1, -1);
				return;
			}
	
			// Missing cards are skipped, and the first card with isMaxRecharter set shows an alert
			// and ends the method.
			foreach (var cardUID in uIDs)
			{
				var player = Manage.Utility.FindPlayerCard(cardUID);
				if (player == null)
					continue;
				
				if(player.isMaxRecharter)
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 995005, 0, 0, -1, -1, -1);
					return;
				}
			}
		}

		/// <summary>
		/// Each of these four methods passes straight through to the matching Manage.Utility
		/// comparison.
		/// </summary>
		public static int GetEquipmentCompareLatest(ItemData left, ItemData right)
		{
			return Manage.Utility.CompareEquipmentLatest(left, right);
		}

		public static int GetEquipmentCompareHigh(ItemData left, ItemData right)
		{
			return Manage.Utility.CompareEquipmentHigh(left, right);
		}

		public static int GetPlayerCompareLatest(PlayerBase left, PlayerBase right)
		{
			return Manage.Utility.ComparePlayerLatest(left, right);
		}

		public static int GetPlayerCompareHighOverall(PlayerBase left, PlayerBase right)
		{
			return Manage.Utility.ComparePlayerHighOverall(left, right);
		}

		public static string GetTrainerGradeName(byte trainerGrade)
		{
			// Grades 1 to 4 map to fixed strings kept here rather than in the string table; any
			// other value gives an empty string.
			switch (trainerGrade)
			{
				case 1:
					return "1급";
				case 2:
					return "준1급";
				case 3:
					return "2급";
				case 4:
					return "3급";
			}

			return string.Empty;
		}

		public static void Open_Buy_RosterB(dgMsgInvoke onAction)
		{
			var data = ManageRosterAddTBL.GetData(2);			// 2는 B로스터
			// A missing row or a zero price turns each currency into -1 on its own. For example,
			// cash 0 and money 500 pass -1 and 500 to the box.
			long cash = data == null ? -1 : data.rosterAddCash;
			if (data == null || data.rosterAddCash == 0)
			{
				cash = -1; ;			   
			}
			long money = data == null ? -1 : data.rosterAddMoney;
			if (data == null || data.rosterAddMoney == 0)
			{
				money = -1;
			}

			// onAction receives the button that was pressed; this method does nothing with the
			// result itself.
			MessageBoxUI.Open(MsgType.OkCancel, onAction, NotiType.Question, 925001, 925249, 0, 0, cash, money);
		}

		public static bool GetAutoLineupDeckCheck(int[] teamAbilityIDs, List<OptimizerData> lstOptimizerData, out List<TeamAbilityData> lstAbilityData)
		{
			// Null entries and entries without a playerBase are dropped, and each remaining player
			// is cloned before the check.
			lstAbilityData = new List<TeamAbilityData>();
			var lstPlayer = new List<PlayerBase>();
			foreach (OptimizerData optiDatum in lstOptimizerData)
			{
				if (optiDatum == null || optiDatum.playerBase == null)
					continue;

				lstPlayer.Add(optiDatum.playerBase.Clone());
			}
			return GetAutoLineupDeckCheck(teamAbilityIDs, lstPlayer, out lstAbilityData);
		}

		public static bool GetAutoLineupDeckCheck(int[] teamAbilityIDs, List<PlayerBase> lstPlayer, out List<TeamAbilityData> lstAbilityData)
		{
			lstAbilityData = new List<TeamAbilityData>();
			
			// Only entries 3 and 4 of teamAbilityIDs are read, so the array must hold at least
			// five IDs. Each ability the list satisfies goes into the out list. For example, if
			// ability 3 is met and ability 4 is not, the list holds one entry and the method
			// returns true.
			var teamAbility1 = TeamAbilityTBL.GetData(teamAbilityIDs[3]);
			var teamAbility2 = TeamAbilityTBL.GetData(teamAbilityIDs[4]);
			
			if (GetTeamAbilityDeckCheck(lstPlayer, teamAbility1) != TeamAbilityType.None)
				lstAbilityData.Add(teamAbility1);

			if (GetTeamAbilityDeckCheck(lstPlayer, teamAbility2) != TeamAbilityType.None)
				lstAbilityData.Add(teamAbility2);

			if (0 >= lstAbilityData.Count)
				return false;
		
			return true;
		}

		public static TeamAbilityType GetTeamAbilityDeckCheck(List<PlayerBase> lstPlayer, TeamAbilityData abilityData)
		{
			// A null ability counts as not met and returns None.
			if (abilityData == null)
				return TeamAbilityType.None;

			var type = abilityData.abilityType;
			int nCount = 0;

			// Team, Pitching, Hit and Defense count the players whose teamNo equals deckTeamNo.
			// The ability type is returned once the count reaches deckPlayerCount. For example,
			// with deckPlayerCount 5, four matches give None and five give the type.
			if (type == TeamAbilityType.Team || type == TeamAbilityType.Pitching || type == TeamAbilityType.Hit || type == TeamAbilityType.Defense)
			{
				nCount = 0;
				foreach (var player in lstPlayer)
				{
					if (player == null)
						continue;

					if (abilityData.deckTeamNo == player.teamNo)
						nCount += 1;
				}
			
				if (nCount < abilityData.deckPlayerCount)
					return TeamAbilityType.None;				

				return abilityData.abilityType;
			}

			// Enchant counts the players whose playerEnchant is at or above deckEnchant, against
			// the same deckPlayerCount. Any other ability type returns None.
			if (type == TeamAbilityType.Enchant)
			{				
				nCount = 0;
				foreach (var player in lstPlayer)
				{
					if (player == null)
						continue;					

					if (abilityData.deckEnchant <= player.playerEnchant)
						nCount += 1;
				}

				if (nCount < abilityData.deckPlayerCount)
					return TeamAbilityType.None;

				return abilityData.abilityType;
			}

			return TeamAbilityType.None;
		}

		/// <summary>
		/// Predicts whether the ability still holds after the move in setInfo. It starts from the
		/// count over lstPlayer and adjusts it for the players leaving and entering.
		/// </summary>
		public static bool GetLineupDeckCheck(List<PlayerBase> lstPlayer, SetInfo setInfo, TeamAbilityData abilityData)
		{
			// With no ability, any move is allowed except one that starts in the lineup and ends
			// in a different selection type.
			if (abilityData == null)
			{
				if (setInfo.srcSelType != setInfo.destSelType)
				{
					if (setInfo.srcSelType == Roster.SelectCardType.Lineup)
					{
						return false;
					}
				}
				return true;
			}

			var type = abilityData.abilityType;
			int nCount = 0;
			nCount = 0;
			foreach (var player in lstPlayer)
			{
				if (player == null)
					continue;

				if (abilityData.deckTeamNo == player.teamNo)
					nCount += 1;
			}

			if (type == TeamAbilityType.Team || type == TeamAbilityType.Pitching || type == TeamAbilityType.Hit || type == TeamAbilityType.Defense)
			{
				// When the source is the lineup, a matching source player is subtracted and a
				// matching destination player added. Inventory-to-lineup moves adjust the other
				// way round. For example, with a count of 5 and deckPlayerCount 5, a matching
				// lineup source and a non-matching destination give 4 and false.
				if (setInfo.srcSelType == Roster.SelectCardType.Lineup)
				{
					if (abilityData.deckTeamNo == setInfo.srcPlayer.teamNo)
						nCount -= 1;

					if (abilityData.deckTeamNo == setInfo.destPlayer.teamNo)
						nCount += 1;
				}
				else if (setInfo.srcSelType == Roster.SelectCardType.Inven && setInfo.destSelType == Roster.SelectCardType.Lineup)
				{
					if (abilityData.deckTeamNo == setInfo.srcPlayer.teamNo)
						nCount += 1;

					if (abilityData.deckTeamNo == setInfo.destPlayer.teamNo)
						nCount -= 1;
				}

				if (nCount < abilityData.deckPlayerCount)
					return false;

				return true;
			}

			if (type == TeamAbilityType.Enchant)
			{
				// The team-number count is discarded and the enchant count starts again from zero.
				nCount = 0;
				foreach (var player in lstPlayer)
				{
					if (player == null)
						continue;

					if (abilityData.deckEnchant <= player.playerEnchant)
						nCount += 1;
				}

				bool blESrc = false;
				bool blEDst = false;
				// blESrc marks a one-player decrease and blEDst an increase. The lineup branch
				// sets them when a player is at or above deckEnchant; the inventory-to-lineup
				// branch sets them when a player is below it.
				if (setInfo.srcSelType == Roster.SelectCardType.Lineup)
				{
					if (abilityData.deckEnchant <= setInfo.srcPlayer.playerEnchant)
						blESrc = true;

					if (abilityData.deckEnchant <= setInfo.destPlayer.playerEnchant)
						blEDst = true;
				}
				else if (setInfo.srcSelType == Roster.SelectCardType.Inven && setInfo.destSelType == Roster.SelectCardType.Lineup)
				{
					if (abilityData.deckEnchant > setInfo.srcPlayer.playerEnchant)
						blESrc = true;

					if (abilityData.deckEnchant > setInfo.destPlayer.playerEnchant)
						blEDst = true;
				}

				if (blESrc)
					nCount -= 1;

				if (blEDst)
					nCount += 1;

				if (nCount < abilityData.deckPlayerCount)
					return false;

				return true;
			}

			// Ability types other than the five handled above reject the move.
			return false;
		}

		public static List<PlayerBase> GetAutoLineupDeckPlayers(List<OptimizerData> lstOpti, List<PlayerBase> lstRosterPlayer)
		{
			// Null entries and entries without a playerBase are skipped, and each kept player is
			// cloned.
			var lstPlayer = new List<PlayerBase>();
			if (lstOpti != null)
			{
				foreach (var opti in lstOpti)
				{
					if (opti == null)
						continue;

					if (opti.playerBase == null)
						continue;

					lstPlayer.Add(opti.playerBase.Clone());
				}
			}

			// A null roster list makes the whole result null.
			if (lstRosterPlayer == null || lstPlayer == null)
				return null;

			// Optimizer players come first, then roster players, each cloned again, so no instance
			// in the result is shared with the inputs.
			var lstDeckPlayer = new List<PlayerBase>();
			foreach (var player in lstPlayer)
			{
				if (player == null)
					continue;

				lstDeckPlayer.Add(player.Clone());
			}

			foreach (var player in lstRosterPlayer)
			{
				if (player == null)
					continue;

				lstDeckPlayer.Add(player.Clone());
			}

			// A total under 25 returns null instead of a short list. For example, 9 optimizer
			// players and 15 roster players give 24, so the result is null.
			if (lstDeckPlayer.Count < 25)
				return null;

			return lstDeckPlayer;
		}
	}
}
