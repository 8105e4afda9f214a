/*
 * Lists daily missions in a horizontally scrolled grid of pooled items. Init creates the item list
 * and pool once and loads the table rows for the user's term and case. Apply then builds one item
 * per row and scrolls to the first unclaimed reward. Adjust updates the items and the scroll after
 * rewards arrive, and item clicks navigate through OnClickMove.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewDailyMissionUI : UIBase
{
	private List<NewDailyMissionListItemUI> missionObjList;
	private GameObjectPool goPool_NewDailyMission;

	[SerializeField]
	private UIGrid grid_List;

	[SerializeField]
	private UIScrollView sv;

	[SerializeField]
	private GameObject element_NewDailyMission;

	[SerializeField]
	private UILabel label_Guide;

	[SerializeField]
	private UILabel label_OKTitle;

	private List<NewDailyMissionTBLData> missionList { get; set; }

	public int missionClearCount { get; private set; }

	public List<NewDailyMissionTBLData> lstData;

	/// <summary>
	/// These read UserBase's daily mission data on every access, so each use sees the current
	/// values.
	/// </summary>
	public int currMission => Singleton<UserBase>.Inst.newDailyData.mission_Current;

	public int missionMaxCount => Singleton<UserBase>.Inst.newDailyData.missionMaxCnt;

	public int term => Singleton<UserBase>.Inst.newDailyData.term;

	public int userCase => Singleton<UserBase>.Inst.newDailyData.userCase;

	public int rewardCount => Singleton<UserBase>.Inst.newDailyData.mission_RecvCount;

	public int clearCount => Singleton<UserBase>.Inst.newDailyData.mission_ClearCount;

	public override void Init()
	{
		base.Init();

		if (missionObjList == null)
		{
			missionObjList = new List<NewDailyMissionListItemUI>();
		}

		if (goPool_NewDailyMission == null)
		{
			// The pool survives Clear, but missionObjList is set to null there, so Init must run
			// again before Apply or Adjust.
			goPool_NewDailyMission = GameObjectPool.MakeComponent(gameObject, element_NewDailyMission, 30, 30);
		}

		lstData = Singleton<NewDailyMissionTBL>.Inst.GetListData(term, userCase);
		UIUtil.SetLabel(label_OKTitle, 900081);
	}

	public override void Clear()
	{
		missionObjList.Clear();
		missionObjList = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		return true;
	}

	public void Apply()
	{
		Apply_GuideText(userCase);

		if (goPool_NewDailyMission != null)
		{
			goPool_NewDailyMission.Remove(grid_List.gameObject);
		}

		for (int i = 0; i < lstData.Count; i++)
		{
			NewDailyMissionTBLData newDailyMissionTBLData = lstData[i];
			NewDailyMissionListItemUI newDailyMissionListItemUI = MakePoolElement(grid_List.gameObject, newDailyMissionTBLData, currMission, rewardCount, missionMaxCount, clearCount);

			if (newDailyMissionListItemUI != null)
			{
				missionObjList.Add(newDailyMissionListItemUI);
			}
		}

		grid_List.repositionNow = true;

		if (sv != null)
		{
			sv.ResetPosition();

			// Scrolls one cell per claimed reward. For example, cellWidth 200 with 2 of 5 claimed
			// moves by -400. When all 5 are claimed it moves one cell less (-800), so it stops at
			// the last mission.
			if (missionMaxCount != rewardCount)
			{
				sv.MoveRelative(new Vector3(grid_List.cellWidth * -rewardCount, 0f, 0f));
			}
			else
			{
				sv.MoveRelative(new Vector3(grid_List.cellWidth * -(rewardCount - 1), 0f, 0f));
			}
		}
	}

	private void Apply_GuideText(int userCase)
	{
		// Only cases 1 and 2 set the guide text, and any other value leaves the label unchanged.
		if (userCase == 1)
		{
			UIUtil.SetLabel(label_Guide, 936016, CustomColor.Color_10);
		}
		else if (userCase == 2)
		{
			UIUtil.SetLabel(label_Guide, 936033, CustomColor.Color_10);
		}
	}

	private NewDailyMissionListItemUI MakePoolElement(GameObject grid, NewDailyMissionTBLData data, int currMission, int rewardCount, int maxCount, int clearCount)
	{
		// Returns null when the pool yields no object or the object lacks the item component, and
		// Apply skips those nulls.
		GameObject gameObject = goPool_NewDailyMission.AddChild(grid);

		if (gameObject != null)
		{
			NewDailyMissionListItemUI component = gameObject.GetComponent<NewDailyMissionListItemUI>();

			if (component != null)
			{
				component.Apply(data, currMission, rewardCount, maxCount, clearCount);
				component.onClickMove = OnClickMove;
				return component;
			}
		}

		return null;
	}

	public void Adjust(int missionStep, int recvRewardCnt)
	{
		foreach (var current in missionObjList)
		{
			current.Adjust(recvRewardCnt);
		}

		if (sv != null)
		{
			sv.ResetPosition();

			// Follows the same offset rule as Apply, using the count just received instead of the
			// stored one.
			if (missionMaxCount == recvRewardCnt)
			{
				sv.MoveRelative(new Vector3(grid_List.cellWidth * -(recvRewardCnt - 1), 0f, 0f));
			}
			else
			{
				sv.MoveRelative(new Vector3(grid_List.cellWidth * -recvRewardCnt, 0f, 0f));
			}
		}
	}

	public void OnClickGetRewardBtn()
	{
		Net.GProtocol.OnSend_R_COMEBACK_MISSION_REWARD();
	}

	public void OnClickMove(object mission)
	{
		// Arguments that are not mission table rows are ignored.
		NewDailyMissionTBLData newDailyMissionTBLData = mission as NewDailyMissionTBLData;

		if (newDailyMissionTBLData != null)
		{
			AppMove.Action(newDailyMissionTBLData.link_Type, newDailyMissionTBLData.link_SubType);
		}
	}
}
