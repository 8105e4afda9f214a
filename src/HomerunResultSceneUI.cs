/*
 * Hosts the three result panels and forwards the OK click. Init reserves three slots and loads one
 * prefab into each, in the order of the UI enum. Refresh then pushes current data into each panel
 * that loaded, in that same order.
 */
using UnityEngine;


public class HomerunResultSceneUI : UIManager
{
	/// <summary>
	/// 하부 UI 분류 및 출력 순서
	/// </summary>
	public enum UI
	{
		/// <summary>
		/// Init fills slots 0, 1 and 2 with literal indices that match these values, so the two
		/// must change together.
		/// </summary>
		BaseInfo,

		ResultInfo,

		RewardInfo,

		Max
	}

	/*************************************************************/
	/* Public Member Variable
	/*************************************************************/
	#region Public Variable
		
		public dgOnUIEvent onClickResultOK;

	#endregion

	/*************************************************************/
	/* Public Method
	/*************************************************************/
	#region Public Method

		public HomerunResultBaseInfoUI uiBaseInfo { get; private set; }
		public HomerunResultGameInfoUI uiGameInfo { get; private set; }
		public HomerunResultRewardInfoUI uiRewardInfo { get; private set; }
		
		public override void Init()
		{
			// Reserves the three slots that the Active calls below index into.
			this.NewBases(3);
			base.Init();
			this.uiBaseInfo = this.Active<HomerunResultBaseInfoUI>(0, new UIResc("UI/Homerun/HomerunResult/homerun_result_base_info"), null, true, false);
			this.uiGameInfo = this.Active<HomerunResultGameInfoUI>(1, new UIResc("UI/Homerun/HomerunResult/homerun_result_game_info"), null, true, false);
			this.uiRewardInfo = this.Active<HomerunResultRewardInfoUI>(2, new UIResc("UI/Homerun/HomerunResult/homerun_result_reward_info"), null, true, false);
		}

		public override void Clear()
		{
			base.Clear();
		}

		public void Refresh()
		{
			if (this.uiBaseInfo != null)
			{
				this.uiBaseInfo.ApplyBaseInfo();
			}

			if (this.uiGameInfo != null)
			{
				this.uiGameInfo.ApplyGameInfo();
			}

			if (this.uiRewardInfo != null)
			{
				this.uiRewardInfo.ApplyRewardInfo();
			}
		}
		#endregion

	/*************************************************************/
	/* Event Method
	/*************************************************************/
	#region Event Method

		public void OnClickResultOK()
		{
			// With no handler wired, the click is ignored.
			if (this.onClickResultOK != null)
			{
				this.onClickResultOK();
			}
		}

	#endregion
}
