/*
 * Shows one club mission row: title, reward text and icons, a description with progress, a
 * percentage, and a button chosen by the mission state. Init sets up the icon tooltips and the
 * fixed labels. Either Apply overload fills the row through the same private setters; weekly data
 * is read from its defaultData. The uID and target scene pair stored by Apply are what the receive
 * and move handlers pass to the callbacks set by the owner, so Apply must run before a click.
 */
using UnityEngine;
using Club;

using Unit;

/// <summary>
/// 클럽 미션 항목
/// </summary>
[RequireComponent(typeof(UIDragScrollView))]
public class ClubMissionItem : UIBase
{
	public System.Action<int> onClickRecieve { get; set; }
	public System.Action<int, int> onClickMove { get; set; }


	#region Inspector
	
	[SerializeField] private UILabel	label_Receive;
	[SerializeField] private UILabel	label_Move;
	[SerializeField] private UILabel	label_Complete;
	[SerializeField] private UILabel	label_Percent;
	[SerializeField] private UILabel	label_PercentSymbol;
	[SerializeField] private UILabel	label_Title;
	[SerializeField] private UILabel	label_Reward;
	[SerializeField] private UILabel	label_Desc;
	
	[SerializeField] private ItemUnitUI	itemUI_Item;
	[SerializeField] private ItemUnitUI	itemUI_Exp;
	
	[SerializeField] private UIButton	button_Receive;
	[SerializeField] private UIButton	button_Move;
	[SerializeField] private UIButton	button_Complete;
	
	#endregion

	/// <summary>
	/// Set only by SetData, and left at 0 until Apply runs.
	/// </summary>
	private int uID;
	private int scene;
	private int subScene;


	#region Logic

	public override void	Init()
	{
		base.Init();
		
		if (this.itemUI_Item != null)
		{
			// Each present icon widget gets the shared tooltip singleton and an icon prefab; an
			// unassigned widget is skipped here and in both Apply overloads.
			this.itemUI_Item.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			this.itemUI_Item.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
		}
		if (this.itemUI_Exp != null)
		{
			this.itemUI_Exp.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			this.itemUI_Exp.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
		}
		
		SetStatic();
	}
	
	public override void	Clear()
	{
		base.Clear();
	}

	public void				Apply(Club.MissionDailyData daily)
	{
		// item
		if (this.itemUI_Item != null)
		{
			this.itemUI_Item.Apply(new ItemUnit(daily.data.rewardUID, daily.data.rewardCount));
		}
		if (this.itemUI_Exp != null)
		{
			this.itemUI_Exp.Apply(new ItemUnit(daily.data.expUID, daily.data.expCount));
		}

		SetData(daily.uID, daily.data.scene, daily.data.subScene);
		SetTitle(daily.data.name);
		SetReward(daily.data.expUID, daily.data.expCount,
		          daily.data.rewardUID, daily.data.rewardCount);
		// Progress is capped at the goal, so a count of 7 against a goal of 5 shows (5/5) and 100.
		SetDesc(daily.data.text,
		        Mathf.Min(daily.condition, daily.data.condition), daily.data.condition);
		SetPercent(Mathf.Min(daily.condition, daily.data.condition), daily.data.condition);
		SetButton(daily.state);
	}

	public void				Apply(MissionWeeklyData weekly)
	{
		// item
		if (this.itemUI_Item != null)
		{
			this.itemUI_Item.Apply(new ItemUnit(weekly.data.defaultData.rewardUID, weekly.data.defaultData.rewardCount));
		}
		if (this.itemUI_Exp != null)
		{
			this.itemUI_Exp.Apply(new ItemUnit(weekly.data.defaultData.expUID, weekly.data.defaultData.expCount));
		}

		SetData(weekly.uID, weekly.data.defaultData.scene, weekly.data.defaultData.subScene);
		SetTitle(weekly.data.defaultData.name);
		SetReward(weekly.data.defaultData.expUID, weekly.data.defaultData.expCount,
		          weekly.data.defaultData.rewardUID, weekly.data.defaultData.rewardCount);
		SetDesc(weekly.data.defaultData.text,
		        Mathf.Min(weekly.condition, weekly.data.defaultData.condition), weekly.data.defaultData.condition);
		SetPercent(Mathf.Min(weekly.condition, weekly.data.defaultData.condition), weekly.data.defaultData.condition);
		SetButton(weekly.state);
	}

	private void			SetStatic()
	{
		UIUtil.SetLabel(label_Receive, 951005);
		UIUtil.SetLabel(label_Move, 951006);
		UIUtil.SetLabel(label_Complete, 951007);
		UIUtil.SetLabel(label_PercentSymbol, "%");
	}

	private void			SetData(int uID, int scene, int subScene)
	{
		this.uID = uID;
		this.scene = scene;
		this.subScene = subScene;
	}

	private void			SetPercent(int curCount, int maxCount)
	{
		// Integer division truncates, so 2 of 3 gives 200 / 3 = 66.
		int value = (curCount * 100) / maxCount;
		UIUtil.SetLabel(this.label_Percent, value.ToString());
	}
	
	private void			SetTitle(string name)
	{
		UIUtil.SetLabel(this.label_Title, name);
	}

	private void			SetTitle(int stringID)
	{
		UIUtil.SetLabel(this.label_Title, stringID);
	}
	
	private void			SetReward(int expUID, int expCount, int rewardUID, int rewardCount)
	{
		ItemTBLData expData = ItemTBL.GetData(expUID);
		ItemTBLData rewardData = ItemTBL.GetData(rewardUID);
		
		// Fields are the experience name and count, then the reward name and count, separated by
		// spaces. Both item IDs are looked up in ItemTBL and their names are read directly.
		string value = "{0} {1} {2} {3}";
		value = string.Format(value,
		                      Manage.Utility.GetString(expData.itemName), expCount.ToString(),
		                      Manage.Utility.GetString(rewardData.itemName), rewardCount.ToString());
		
		UIUtil.SetLabel(this.label_Reward, value);
	}

	private void			SetDesc(int textStringID, int curCount, int maxCount)
	{
		// The goal is passed to the localized text as its argument and is also appended with the
		// current count, so 2 of 5 gives the text followed by "(2/5)".
		UIUtil.SetLabel(this.label_Desc, string.Format("{0}({1}/{2})",
		                Manage.Utility.GetStringFormat(textStringID, maxCount), curCount, maxCount));
	}

	private void			SetButton(MissionState stat)
	{
		// Exactly one button shows for the Doing, Complete or Reward state, and any other state
		// hides all three.
		UIUtil.SetActive(this.button_Move, stat == MissionState.Doing);
		UIUtil.SetActive(this.button_Complete, stat == MissionState.Complete);
		UIUtil.SetActive(this.button_Receive, stat == MissionState.Reward);

		// Receive is enabled only while it is shown.
		UIUtil.SetButtonEnable(this.button_Receive, stat == MissionState.Reward);
	}

	#region UI Event
	
	public void				OnClickReceive()
	{
		// A click does nothing while the owner has not assigned this callback.
		if (this.onClickRecieve != null)
		{
			this.onClickRecieve(uID);
		}
	}
	
	public void				OnClickMove()
	{
		if (this.onClickMove != null)
		{
			this.onClickMove(this.scene, this.subScene);
		}
	}

	public void				OnOkSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	
	#endregion
	
	#endregion
}
