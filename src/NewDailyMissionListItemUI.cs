using UnityEngine;

/// <summary>
/// One step of the daily mission list: its name and text, its reward, and whether it is cleared,
/// received or the current one; the move button goes to the mission's screen.
/// </summary>
public class NewDailyMissionListItemUI : MonoBehaviour
{
	[SerializeField]	UILabel		label_Name;
	[SerializeField]	UILabel		label_Text;
	[SerializeField]	UILabel		label_Reward;
	[SerializeField]	GameObject	goClear;
	[SerializeField]	GameObject	goReceived;
	[SerializeField]	GameObject	goCurrent;

	public System.Action<object> onClickMove;

	NewDailyMissionTBLData data;

	public void Apply(NewDailyMissionTBLData data, int currMission, int rewardCount, int maxCount, int clearCount)
	{
		this.data = data;
		UIUtil.SetLabel(label_Name, data.szMission_Name);
		UIUtil.SetLabel(label_Text, data.szMission_Text);
		UIUtil.SetLabel(label_Reward, string.Format("{0} x{1}", Manage.Utility.GetItemName(data.nReward_Item), data.nReward_Count));
		UIUtil.SetActive(goCurrent, data.nMission_Stage == currMission);
		UIUtil.SetActive(goClear, data.nMission_Stage <= clearCount);
		Adjust(rewardCount);
	}

	/// <summary>
	/// The first recvRewardCnt steps show as received.
	/// </summary>
	public void Adjust(int recvRewardCnt)
	{
		if (data == null)
			return;
		UIUtil.SetActive(goReceived, data.nMission_Stage <= recvRewardCnt);
	}

	public void OnClickMove()
	{
		if (onClickMove != null)
			onClickMove(data);
	}
}
