/*
 * Holds one mission step of a shop direct package, with its clear conditions and reward item.
 */
using UnityEngine;

public class ShopDirectListData
{
	public int	packageUID;
	public byte	missionStep;
	public int	missionType;
	public byte	missionTypeValue;
	public int	missionNameStringID;
	public int	missionClearCondition;
	public int	missionRewardItemID;
	public int	missionRewardItemCount;
	public int	missionAddClearCondition;
}
