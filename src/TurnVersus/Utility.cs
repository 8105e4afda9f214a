using Match;

namespace TurnVersus
{
	public static class Utility
	{
		/// <summary>
		/// Checks that every player of the side's team stands as a real card, so its records can
		/// be kept against it. A side not set up yet has nothing to build and passes.
		/// </summary>
		public static bool BuildRealPlayerRecords(DataManager mgr, FieldType fieldType)
		{
			if (mgr == null)
				return false;

			TeamInfo team = mgr.teamMgr.GetTeam(fieldType);
			if (team == null || team.players == null)
				return true;

			foreach (PlayerBase player in team.players)
			{
				if (player == null)
					return false;
			}
			return true;
		}
	}
}
