/*
 * Log codes for whether a value was obtained or spent, what caused the change, and in which game
 * mode.
 */
using UnityEngine;

namespace Log
{
	public enum ChangeStatus
	{
		None	= 0,
		Obtain,
		Spend,
		Max,
	}
	
	public enum ChangeType
	{
		None	= 0,
		Mail,
		AuctionReg,
		AuctionBuy,
		TeamManage,
		DiaToGold,
		Max,
	}

	public enum GameMode
	{
		None	= 0,
		Season,
		Versus,
	}
}
