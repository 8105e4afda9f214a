using UnityEngine;

namespace Match
{
	/// <summary>
	/// Play over the network: the state flow of local play, which the modes built on it run on
	/// the host (gameInfo.mainClient) only, while the other client follows the states that
	/// MatchProtocol receives.
	/// </summary>
	public class NetPlayModule : SinglePlayModule
	{
		public override PlayModuleType GetModuleType() { return PlayModuleType.Network; }
	}
}
