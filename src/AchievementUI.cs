/*
 * Shows achievements in three scroll grids, one per achievement type, plus a detail panel for the
 * selected entry. Apply stores the reward callbacks and builds the grids starting from the first
 * entry of the manager's achievement list. Selecting an item marks it in its grid, rebuilds the
 * grids of the later types from it and passes it to the detail panel. Refresh re-reads every item
 * and the count labels, and hides the detail panel once it reports all complete.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementUI : UIBase
{
	public enum ScrollType
	{
		ultimatetheme,
		theme,
		article,
	}

	[SerializeField] private UILabel[] label = new UILabel[2];
	[SerializeField] private UILabel label_rewardablecount;
	[SerializeField] private UILabel label_totalcount;
	[SerializeField] private UIScrollView[] Scroll = new UIScrollView[3];
	[SerializeField] private UIGrid[] Grid = new UIGrid[3];
	[SerializeField] private GameObjectPool[] pool = new GameObjectPool[3];
	[SerializeField] private AchievementDetailInfo detailInfo;
	

	private System.Action AllRewardAction;


	public override void Init()
	{
		UIUtil.SetLabel(label[0], 952001);	
		UIUtil.SetLabel(label[1], 951004);	

		base.Init();
	}

	public override bool Shuts()
	{
		// Back closes an open detail panel first and returns true as handled, so the screen itself
		// only shuts on a later back.
		if(detailInfo != null)
		{
			if(detailInfo.gameObject.activeSelf)
			{
				UIUtil.SetActive(detailInfo.gameObject, false);
				return true;
			}
		}

		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(System.Action<int, int> rewardAction,
		              System.Action allRewardAction)
	{
		detailInfo.rewardAction = rewardAction;
		this.AllRewardAction = allRewardAction;

		// Only the first entry is used as the starting selection, since the loop breaks after one
		// call; an empty list builds no grids.
		foreach(KeyValuePair<int, AchievementData> pair in Singleton<AchievementManager>.Inst.m_achieveList)
		{
			Apply(ELEMENT_ACHIEVEMENT_TYPE.Large, pair.Value);
			break;
		}
		
	}

	public void Refresh()
	{
		for(int i = 0; i < Grid.Length; i++)
		{
			for(int j = 0; j < Grid[i].transform.childCount; j++)
			{
				Grid[i].transform.GetChild(j).GetComponent<AchievementItem>().Refresh();
			}
		}


		UIUtil.SetLabel(label_rewardablecount, Singleton<AchievementManager>.Inst.RewardableCount.ToString());

		// The two counts are joined into one argument, so 3 complete of 10 passes "3/10" to string
		// 952008.
		UIUtil.SetLabel(label_totalcount, Manage.Utility.GetStringFormat(952008,
			new object[] { Singleton<AchievementManager>.Inst.CompelteCount.ToString() + "/" + Singleton<AchievementManager>.Inst.TotalCount.ToString()}));


		detailInfo.Refresh();

		if(detailInfo.IsAllComplete())
		{
			detailInfo.Hide();
		}
	}

	public void AllReceive()
	{
		// Invokes the callback stored by the public Apply, so that Apply must run first.
		this.AllRewardAction();
	}

	void Apply(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		List<AchievementData> ary = null;

		Singleton<AchievementManager>.Inst.GetAchievementDataByGroup(type,
			data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_GROUP.No_MISSION_GROUP1],
			data.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_GROUP.No_MISSION_GROUP2], out ary);
		
		pool[(int)type].Remove(Grid[(int)type].gameObject);
		
		for(int i = 0; i < ary.Count; i++)
		{
			GameObject obj = pool[(int)type].AddChild(Grid[(int)type].gameObject);
			
			obj.GetComponent<AchievementItem>().Apply(type, ary[i], this.onSelect);

			obj.GetComponent<AchievementItem>().Select(data);
		}

		
		Scroll[(int)type].ResetPosition();

		Grid[(int)type].Reposition();

		// Recurses with the next enum value below Max, so a call for Large also fills each later
		// type's grid from the same data.
		if (++type < ELEMENT_ACHIEVEMENT_TYPE.Max)
		{
			Apply(type, data);
		}

		UIUtil.SetActive(detailInfo.gameObject, false);
	}


	private void onSelect(ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data)
	{
		for(int i = 0; i < Grid[(int)type].transform.childCount; i++)
		{
			Grid[(int)type].transform.GetChild(i).GetComponent<AchievementItem>().Select(data);
		}


		if (++type < ELEMENT_ACHIEVEMENT_TYPE.Max)
		{
			Apply (type, data);
		}

		// Called after the rebuild because Apply deactivates the detail panel at its end.
		detailInfo.Apply(data, true);
	}
}
