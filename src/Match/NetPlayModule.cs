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
		/// <summary> Time the home run direction plays before the host moves play on. </summary>
		protected float homerunTime = 4f;

		/// <summary> Set when a pitch ends in the third strike: the strikeout direction plays once. </summary>
		protected bool throwEndDirection;

		public override PlayModuleType GetModuleType() { return PlayModuleType.Network; }

		protected override void OnEnterThrowEnd()
		{
			throwEndDirection = gameInfo.strikeCount >= 3;
		}
	}
}
