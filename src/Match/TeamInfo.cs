using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// A team as it comes to the match: who it is, which side it plays, and its cards with
	/// their line-up slots.
	/// </summary>
	public class TeamInfo
	{
		public int teamID { get; set; }
		public int teamNo { get; set; }
		public int userCode { get; set; }
		public UserInfo userInfo { get; set; }
		public string teamName { get; set; }
		public int countryCode { get; set; }
		public FieldType fieldType { get; set; }
		public bool isUserTeam { get; set; }
		public int teamUniformID { get; set; }
		public int homeUniformID { get; set; }
		public int awayUniformID { get; set; }
		public int[] teamAbilityIDs { get; set; }
		public StaffBase[] staffs { get; set; }
		public PlayerBase[] players { get; set; }

		/// <summary> The starting pitcher: the staff's first slot. </summary>
		public int startPitcherID
		{
			get
			{
				PlayerBase[] staff = GetLineupPitchers();
				return staff.Length > 0 ? staff[0].playerID : 0;
			}
		}

		public int batterPower { get { return GetLineupTotalOverall(false); } }
		public int pitcherPower { get { return GetLineupTotalOverall(true); } }

		public TeamInfo()
		{
			teamName = string.Empty;
			// The packet always carries five ability slots (0 = none); the match reads all but the last two.
			teamAbilityIDs = new int[5];
			players = new PlayerBase[0];
		}

		/// <summary> The batting order, first slot first. </summary>
		public PlayerBase[] GetLineupBatters()
		{
			var list = new List<PlayerBase>();
			foreach (PlayerBase player in players)
			{
				if (player != null && player.batterIndex < Team.BATTER_COUNT && player.batterPosition != PlayerPosition.Max && player.batterPosition != PlayerPosition.None)
					list.Add(player);
			}
			list.Sort((a, b) => a.batterIndex.CompareTo(b.batterIndex));
			return list.ToArray();
		}

		/// <summary> The pitching staff (starters, relievers, closer) in slot order. </summary>
		public PlayerBase[] GetLineupPitchers()
		{
			var list = new List<PlayerBase>();
			foreach (PlayerBase player in players)
			{
				if (player != null && (player.pitcherPosition == PlayerPosition.SP || player.pitcherPosition == PlayerPosition.RP || player.pitcherPosition == PlayerPosition.CP))
					list.Add(player);
			}
			list.Sort((a, b) => a.pitcherIndex.CompareTo(b.pitcherIndex));
			return list.ToArray();
		}

		/// <summary> The team's player of that player ID, or null. </summary>
		public PlayerBase FindPlayer(int playerID)
		{
			foreach (PlayerBase player in players)
			{
				if (player != null && player.playerID == playerID)
					return player;
			}
			return null;
		}

		/// <summary> The team's staff card in that position (StaffBaseList's tests), or null. </summary>
		public StaffBase GetStaffManager() { return FindStaff(StaffBaseList.IsManager); }
		public StaffBase GetStaffPitcherCoach() { return FindStaff(StaffBaseList.IsPitcher); }
		public StaffBase GetStaffBatterCoach() { return FindStaff(StaffBaseList.IsBatter); }

		StaffBase FindStaff(StaffBaseList.dgIsEqualCard isEqualCard)
		{
			if (staffs == null)
				return null;
			foreach (StaffBase staff in staffs)
			{
				if (staff != null && isEqualCard(staff))
					return staff;
			}
			return null;
		}

		/// <summary> Sum of the overalls of the batting order, or of the pitching staff. </summary>
		public int GetLineupTotalOverall(bool isPitcher)
		{
			int total = 0;
			foreach (PlayerBase player in isPitcher ? GetLineupPitchers() : GetLineupBatters())
				total += player.GetPower(isPitcher);
			return total;
		}
	}
}
