/*
 * Holds club war season numbers, contribution points and a reward-received flag, all reset to zero
 * or false by Clear.
 */
using UnityEngine;

namespace Club
{
	public class ClubWarRewardInfo
	{
		public int latestSeasonNo;
		public int lastSeasonNo;
		public long contributionPoint;
		public bool isAlreadyRecievedReward;
	
		public ClubWarRewardInfo()
		{
			Clear();
		}

		public void Clear()
		{
			latestSeasonNo 			= 0;
			lastSeasonNo 			= 0;
			contributionPoint 		= 0;
			isAlreadyRecievedReward = false;
		}
	}
}
