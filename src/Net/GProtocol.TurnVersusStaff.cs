using Match;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// The turn match's staff block, read like the season match's: away info, home info, then
		/// away stats, home stats. The stat reads fill the staffs lists that the info reads created.
		/// </summary>
		static void OnRead_A_TURNVERSUS_STAFF(PacketRead reader, ref DataLoader xLoader)
		{
			OnRead_A_STAFF_INFO(reader, out xLoader.awayTeamData.staffs);
			OnRead_A_STAFF_INFO(reader, out xLoader.homeTeamData.staffs);

			OnRead_A_STAFF_STAT(reader, ref xLoader.awayTeamData.staffs);
			OnRead_A_STAFF_STAT(reader, ref xLoader.homeTeamData.staffs);
		}
	}
}
