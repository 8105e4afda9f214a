using System.Collections.Generic;

namespace Match
{
	/// <summary> The two teams of a match, by side and by team ID. </summary>
	public class TeamManager
	{
		public TeamInfo homeTeam { get; private set; }
		public TeamInfo awayTeam { get; private set; }

		/// <summary> Sets a team on the side its fieldType names. </summary>
		public void SetTeam(TeamInfo info)
		{
			if (info.fieldType == FieldType.Home)
				homeTeam = info;
			else
				awayTeam = info;
		}

		public TeamInfo GetTeam(FieldType fieldType)
		{
			return fieldType == FieldType.Home ? homeTeam : awayTeam;
		}

		public TeamInfo GetTeam(int teamID)
		{
			if (homeTeam != null && homeTeam.teamID == teamID)
				return homeTeam;
			if (awayTeam != null && awayTeam.teamID == teamID)
				return awayTeam;
			return null;
		}

		/// <summary> The user's own team, or null when the user plays neither side. </summary>
		public TeamInfo GetUserTeam()
		{
			if (homeTeam != null && homeTeam.isUserTeam)
				return homeTeam;
			if (awayTeam != null && awayTeam.isUserTeam)
				return awayTeam;
			return null;
		}
	}
}
