/*
 * Shows the player's season action points against the reward ladder for their season level. Apply
 * writes the point total and places each reward step marker along the slider, marking steps
 * already reached. It also fills the reward item slots from the reward data and lists the
 * point-earning actions from a table. Awake sets the fixed labels and initialises every step slot
 * and item view. When no reward data exists for the level, the items are emptied, the markers
 * hidden, the slider zeroed and label[5] shown.
 */
using UnityEngine;

using Unit;
using Season;
using Season.App;

public class SeasonActionPointInfoUI : MonoBehaviour
{
	[System.Serializable]
	public class RewardStepSlotUI
	{
		[SerializeField]
		private GameObject slot_root;
		
		[SerializeField]
		private UILabel label_point;

		[SerializeField]
		private UISprite sprite_point;
		
		[SerializeField]
		private ItemUnitUX uxRewardItem = new ItemUnitUX();	
		
		
		public void Init()
		{
			uxRewardItem.Init( new UIResc( AppResc.uiItemUnit64R ), Singleton< ItemToolTip >.Inst );
		}


		/// <summary>
		/// isGoal chooses one colour for both the point label and its sprite. Calling Apply also
		/// re-shows a slot that Break hid.
		/// </summary>
		public void Apply( int aPoint, ItemUnit rewardItem, bool isGoal )
		{
			UIColor ptColor;
			
			if( isGoal )
			{
				ptColor = CustomColor.Color_20;
			}
			else
			{
				ptColor = CustomColor.Color_12;
			}
			UIUtil.SetActive( slot_root, true );
			UIUtil.SetLabel(label_point, Manage.Utility.GetMoneyText( aPoint ), ptColor );
			UIUtil.SetColor( sprite_point, ptColor );
			uxRewardItem.Apply( rewardItem, true, false );
		}

		public void Break()
		{
			UIUtil.SetActive( slot_root, false );
		}
		
		/// <summary>
		/// Places the marker at the slider's x plus the step's share of the bar width. For example,
		/// step 300 of max 1000 on a 400-wide bar at x -200 gives 400 * 0.3 = 120, so the marker
		/// lands at -80.
		/// </summary>
		public void SetPosition( int stepPoint, int maxPoint, int initPos, int maxWidth )
		{
			int roundIndex = Season.Utility.GetSeasonHomerunDerbyRoundIndex();
			
			float stepPos = maxWidth * ((float)stepPoint / (float)maxPoint);

			slot_root.transform.localPosition = new Vector3( (initPos + stepPos), slot_root.transform.localPosition.y );
		}
		
	}

	[System.Serializable]
	public class PointInfoSlotUI
	{
		[SerializeField]
		private GameObject slot_root;

		[SerializeField]
		private UILabel label_type;
	
		[SerializeField]
		private UILabel label_value;

			
		public void Apply( SeasonActionPointData data )
		{
			// Actions worth zero or fewer points hide their row instead of showing an empty entry.
			if( data.actionPoint > 0 )
			{
				UIUtil.SetLabel( label_type, data.actionStringID );
				UIUtil.SetLabel( label_value, data.actionPoint );
				UIUtil.SetActive( slot_root, true );
			}
			else
			{
				UIUtil.SetActive( slot_root, false );
			}
		}
		
	}
	
	#region UI PARAMS.
	
//========	UI	====================================

	[SerializeField]
	private UILabel[] label = new UILabel[6];

	[SerializeField]
	private UILabel label_point;

	[SerializeField]
	private ItemUnitUX[] uxRewardItems;

	[SerializeField]
	private UISlider slider_point;

	[SerializeField]
	private UILabel label_zero_point;

	[SerializeField]
	private RewardStepSlotUI[] uxRewardStepSlots;

	[SerializeField]
	private PointInfoSlotUI[] uxActionPointInfo;
	
	#endregion
	
	
	private void Awake()
	{
		UIUtil.SetLabel( label[0], 911016 );
		UIUtil.SetLabel( label[1], 911640 );
		UIUtil.SetLabel( label[2], 915047 );
		UIUtil.SetLabel( label[3], 915048 );
		UIUtil.SetLabel( label[4], 915049 );
		UIUtil.SetLabel( label[5], 911163 );

		UIUtil.SetLabel( label_zero_point, string.Empty, CustomColor.Color_20 );
		
		for( int i = 0; i < uxRewardStepSlots.Length; ++i )
		{
			uxRewardStepSlots[i].Init();
		}

		for( int i = 0; i < uxRewardItems.Length; ++i )
		{
			uxRewardItems[i].Init( new UIResc( AppResc.uiItemUnit64R ), Singleton<ItemToolTip>.Inst );
		}
	}
	
	public void Apply ( SeasonInfo sInfo )
	{
		UIUtil.SetLabel( label_point, Manage.Utility.GetMoneyText( sInfo.actionPoint ) );
	
		SetActionPointStep( sInfo.seasonLevel, sInfo.actionPoint );
	
		
		SetActionPointDesc();
	}

	private void SetActionPointStep( int level, int userActionPiont )
	{
		SeasonActionPointRewardData seasonActionPointData = SeasonActionPointRewardTBL.GetData( level );
		
		if( seasonActionPointData != null )
		{
			for( int i = 0; i < uxRewardStepSlots.Length; ++i )
			{
				SeasonActionPointRewardData.Step step = seasonActionPointData.GetRewardStep( i );
				
				// A step counts as reached once the user's points are at least its threshold: 500
				// points reaches the 300 and 500 steps but not 800.
				uxRewardStepSlots[i].Apply( step.actionPoint, step.rewardItem, (step.actionPoint <= userActionPiont) ? true : false );
				uxRewardStepSlots[i].SetPosition( step.actionPoint, seasonActionPointData.GetMaxActionPoint(), (int)slider_point.transform.localPosition.x, slider_point.backgroundWidget.width );
			}
			
			int itemValidCount = 0;
			
			for( int i = 0; i < uxRewardItems.Length; ++i )
			{
				// This overload also receives the user's points. Every item slot gets Apply even
				// when its item is invalid, and only valid items add to the count that controls
				// label[5].
				SeasonActionPointRewardData.Step step = seasonActionPointData.GetRewardStep( i, userActionPiont );
				
				if( step.rewardItem.isValid )
				{
					++itemValidCount;
				}

				uxRewardItems[i].Apply( step.rewardItem, true, false );
			}

			// Slider fill is points over the level's maximum: 250 of 1000 gives 0.25.
			slider_point.value = (float)userActionPiont / (float)seasonActionPointData.GetMaxActionPoint();

			// label[5] shows only when none of the item slots received a valid reward.
			UIUtil.SetActive( label[5], (itemValidCount == 0 ) ? true : false );
		}
		else
		{
			for( int i = 0; i < uxRewardItems.Length; ++i )
			{
				uxRewardItems[i].Apply( default( ItemUnit ), true, false );
			}

			for( int i = 0; i < uxRewardStepSlots.Length; ++i )
			{
				uxRewardStepSlots[i].Break();
			}

			slider_point.value = 0.0f;

			UIUtil.SetActive( label[5], true );
		}
	
	}
	
	private void SetActionPointDesc()
	{
		System.Collections.Generic.List<SeasonActionPointData> actionPointList = SeasonActionPointTBL.GetDataList();
		
		// Each row takes the table entry at its own index. Rows past the table's length get a
		// fresh record, and unassigned rows are skipped.
		for( int i = 0; i < uxActionPointInfo.Length; ++i )
		{
			if( uxActionPointInfo[i] != null )
			{
				uxActionPointInfo[i].Apply( ( i < actionPointList.Count )? actionPointList[i] : new SeasonActionPointData() );
			}
		}
	}
}
