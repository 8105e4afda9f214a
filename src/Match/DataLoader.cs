/*
 * Holds a match's set-up as plain fields, and ApplyMatchData copies it into a DataManager. For
 * each side, BuildTeamInfo turns the loaded team data into a TeamInfo: it builds the staff cards
 * and player cards and leaves out any card that fails to build. BuildPlayer makes each card
 * through PlayerFactory and then sets its match state, positions, equipment and training stats.
 * ApplyStarter then reorders the starting pitchers. The LOG methods only write the loaded values
 * to the Unity log.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The set-up of a match as its start packet sends it: the rules, the place and both teams.
	/// ApplyMatchData hands it to the match's DataManager.
	/// </summary>
	public class DataLoader
	{
		public int gameNo;
		public GameRule gameRule = GameRule.Normal;
		public GameLevel gameLevel;
		/// <summary>
		/// Defaults to the data manager's inning limit; ApplyMatchData also uses that limit for any
		/// value of 0 or less.
		/// </summary>
		public int gameInning = DataManager.DEFAULT_INNING_LIMIT;
		public int stadiumID;
		public PlayPart playStyle = PlayPart.All;
		public int passInning;
		public bool isAllStar;
		public bool isWithDH;

		public xTeamLoadData awayTeamData = new xTeamLoadData();
		public xTeamLoadData homeTeamData = new xTeamLoadData();

		/// <summary>
		/// Sets the rules and both teams on the data manager. False when a side has no team.
		/// </summary>
		public bool ApplyMatchData(DataManager dataMgr)
		{
			// A teamID of 0 marks a side as not loaded; in that case nothing at all is written to
			// dataMgr.
			if (dataMgr == null || awayTeamData.teamID == 0 || homeTeamData.teamID == 0)
				return false;

			dataMgr.gameNo = gameNo;
			dataMgr.gameRule = gameRule;
			// Example: gameInning 7 gives 7, and 0 or -1 gives DEFAULT_INNING_LIMIT.
			dataMgr.inningLimit = (0 < gameInning) ? gameInning : DataManager.DEFAULT_INNING_LIMIT;
			dataMgr.setInfo.gameLevel = gameLevel;
			dataMgr.setInfo.stadiumID = stadiumID;
			dataMgr.SetPlayStyle(playStyle);
			dataMgr.SetPassInning(passInning);
			dataMgr.isAllStar = isAllStar;

			// Away is set before home, and each TeamInfo carries its own FieldType.
			dataMgr.teamMgr.SetTeam(BuildTeamInfo(awayTeamData, FieldType.Away));
			dataMgr.teamMgr.SetTeam(BuildTeamInfo(homeTeamData, FieldType.Home));
			return true;
		}

		static TeamInfo BuildTeamInfo(xTeamLoadData data, FieldType fieldType)
		{
			TeamInfo info = new TeamInfo();
			info.teamID = data.teamID;
			// teamNo comes from the team list table; if the id is not found there, teamNo keeps
			// its default.
			TeamListData listData = Manage.Utility.GetTeamListData(data.teamID);
			if (listData != null)
				info.teamNo = listData.teamNo;
			info.teamName = data.teamName;
			info.countryCode = data.countryCode;
			info.fieldType = fieldType;
			info.isUserTeam = data.isUserTeam;
			info.teamUniformID = data.teamUniformID;
			info.homeUniformID = data.homeUniformID;
			info.awayUniformID = data.awayUniformID;
			// A null ability list keeps TeamInfo's default instead of replacing it.
			if (data.teamAbilityIDs != null)
				info.teamAbilityIDs = data.teamAbilityIDs;

			List<StaffBase> staffs = new List<StaffBase>();
			if (data.staffs != null)
			{
				foreach (xStaffData staff in data.staffs)
				{
					StaffBase card = staff.BuildStaff();
					if (card != null)
						staffs.Add(card);
				}
			}
			info.staffs = staffs.ToArray();

			List<PlayerBase> players = new List<PlayerBase>();
			if (data.players != null)
			{
				foreach (xPlayerData player in data.players)
				{
					// Every player gets the team's uniform id; a card that cannot be built is
					// logged in BuildPlayer and left out of the list.
					PlayerBase card = BuildPlayer(player, data.teamUniformID);
					if (card != null)
						players.Add(card);
				}
			}
			// Runs on the built cards before the array is made, so TeamInfo holds the swapped
			// pitcherIndex values.
			ApplyStarter(players, data.starter);
			info.players = players.ToArray();
			return info;
		}

		static PlayerBase BuildPlayer(xPlayerData data, int uniformID)
		{
			PlayerBase card = PlayerFactory.BuildNewCard(data.playerID, data.enchant, data.rank);
			if (card == null)
			{
				Debug.LogErrorFormat("Invalid match player: playerID={0}", data.playerID);
				return null;
			}

			card.uniqueID = data.uniqueID;
			card.playStyle = (PlayStyle)data.playStyle;
			card.condition = (ConditionState)data.condition;
			card.skillUID = data.skillID;
			card.staminaScaling = data.staminaScaling;
			// The rental flag is passed on as the byte 1 or 0.
			card.SetRentalState((byte)(data.isRental ? 1 : 0));
			card.SetUniformState(uniformID);

			card.batterPosition = (PlayerPosition)data.batter_pos;
			card.batterIndex = data.batter_idx;
			card.pitcherPosition = (PlayerPosition)data.pitcher_pos;
			card.pitcherIndex = data.pitcher_idx;

			if (data.equipItemIDs != null)
			{
				foreach (int itemID in data.equipItemIDs)
				{
					// Item ids of 0 or less, and ids with no equip data, are skipped.
					PlayerEquipData equip = (0 < itemID) ? Manage.Utility.GetEquipData(itemID) : null;
					if (equip != null)
						card.OnEquip(equip.enum_EquipType, itemID);
				}
			}

			// The bonus stats sent with the player are his training stats.
			if (data.addStat != null)
			{
				// The position in addStat is the PlayerAddStat value: addStat[2] sets the stat
				// whose enum value is 2.
				for (int i = 0; i < data.addStat.Length; i++)
					card.trainingStatus.Set((PlayerAddStat)i, data.addStat[i]);
			}
			return card;
		}

		/// <summary>
		/// The starting pitcher of the rotation slot 'starter' takes the first slot of the staff,
		/// so he is the one who starts (TeamInfo.startPitcherID).
		/// </summary>
		static void ApplyStarter(List<PlayerBase> players, int starter)
		{
			// first ends as the SP with the lowest pitcherIndex, and chosen as the SP whose
			// pitcherIndex equals starter. Example: SPs at 1, 2 and 3 with starter 3 swap indices,
			// so the former 3 now holds 1 and the former 1 holds 3.
			PlayerBase first = null;
			PlayerBase chosen = null;
			foreach (PlayerBase player in players)
			{
				if (player.pitcherPosition != PlayerPosition.SP)
					continue;
				if (first == null || player.pitcherIndex < first.pitcherIndex)
					first = player;
				if (player.pitcherIndex == starter)
					chosen = player;
			}

			// Nothing changes when there is no SP, when no SP has the starter index, or when that
			// SP already has the lowest index.
			if (first == null || chosen == null || first == chosen)
				return;

			int index = first.pitcherIndex;
			first.pitcherIndex = chosen.pitcherIndex;
			chosen.pitcherIndex = index;
		}

		public void LOG_GameInfo()
		{
			Debug.LogFormat("[DataLoader] gameNo={0} rule={1} level={2} inning={3} stadium={4} style={5} pass={6} allStar={7} DH={8}",
				gameNo, gameRule, gameLevel, gameInning, stadiumID, playStyle, passInning, isAllStar, isWithDH);
		}

		public void LOG_TeamInfo()
		{
			LOG_Team("away", awayTeamData);
			LOG_Team("home", homeTeamData);
		}

		static void LOG_Team(string side, xTeamLoadData data)
		{
			Debug.LogFormat("[DataLoader] {0}: user={1} team={2} name={3} isUser={4} starter={5} players={6} staffs={7}",
				side, data.userID, data.teamID, data.teamName, data.isUserTeam, data.starter,
				data.players != null ? data.players.Count : 0, data.staffs != null ? data.staffs.Count : 0);
		}
	}
}
