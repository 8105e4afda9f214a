using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// A team as a match packet sends it before play: who it is, its cards and its staff.
	/// DataLoader turns it into the match's TeamInfo.
	/// </summary>
	public class xTeamLoadData
	{
		public int userID;
		public int teamID;
		public string teamName = string.Empty;
		public bool isUserTeam;
		public int countryCode;

		public int teamUniformID;
		public int homeUniformID;
		public int awayUniformID;

		/// <summary> The rotation slot of the starting pitcher. </summary>
		public int starter;
		public int pitcherPower;
		public int batterPower;

		public int[] teamAbilityIDs;
		public List<xPlayerData> players = new List<xPlayerData>();
		public List<xStaffData> staffs = new List<xStaffData>();
	}
}
