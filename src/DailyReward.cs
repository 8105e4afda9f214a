/// <summary>
/// One reward entry: an item ID and how many are given.
/// </summary>
public class DailyReward {
	public int rewardItemID;		// 보상 아이템 ID
	public int rewardCnt;			// 보상 수량

	/// <summary>
	/// Leaves the item ID and count at zero.
	/// </summary>
	public DailyReward() { }

	public DailyReward(int rewardItemID, int rewardCnt) { 
		this.rewardItemID = rewardItemID;
		this.rewardCnt = rewardCnt;
	}
};
