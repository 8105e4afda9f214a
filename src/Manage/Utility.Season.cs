namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// The roster's team power as the lobby shows it, with the DH counted.
		/// </summary>
		public static int GetTeamPower(int rosterNo)
		{
			return GetTeamPower(rosterNo, true);
		}
	}
}
