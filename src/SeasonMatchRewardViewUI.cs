/*
 * Fills the post-match reward summary from the user's match play. Apply requires all eight reward
 * frames to be assigned, then fills the gold frames for result, activity and MVP points (passing
 * the buff and event gold rates), the item frame for the picked reward, and the point frames for
 * action and training points. The match-mission frame shows either all-star gold or the combo
 * reward list, and the season-mission frame lists the rewards of cleared missions. Clicks on the
 * two mission frames are forwarded to the owner's callbacks.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class SeasonMatchRewardViewUI : UIBase 
{
	[SerializeField] Unit.StringUIs					stringUIs;

	[SerializeField] MatchRewardViewFrameUI			uiRewardResult;
	[SerializeField] MatchRewardViewFrameUI			uiRewardMatch;
	[SerializeField] MatchRewardViewFrameUI			uiRewardPick;
	[SerializeField] MatchRewardViewFrameUI			uiRewardMVP;
	[SerializeField] MatchRewardViewFrameUI			uiRewardActionPoint;
	[SerializeField] MatchRewardViewFrameUI			uiRewardMatchMission;
	[SerializeField] MatchRewardViewFrameUI			uiRewardSeasonMission;
	[SerializeField] MatchRewardViewFrameUI			uiRewardTrainingPoint;

	public dgOnUIEvent								onClickNext				{ get; set; }
	public dgOnUIEvent								onClickMatchMission		{ get; set; }
	public dgOnUIEvent								onClickSeasonMission	{ get; set; }

	#region UIBase

	public override void Init()
	{
		base.Init();

		StaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	public void StaticUIs()
	{
		Unit.StringUIs.SetLabel( stringUIs, 0, UIString.ID.RESULT_REWARD_MATCH_RESULT );
		Unit.StringUIs.SetLabel( stringUIs, 1, UIString.ID.COM_REPORT_MATCH_AWARD );
		Unit.StringUIs.SetLabel( stringUIs, 2, UIString.ID.CMN_NEXT ); 
	}

	#region Apply

	public void Apply( SeasonManager seasonMgr )
	{
		var				matchPlay		= seasonMgr.GetUserMatchPlay();
		Season.MissionManager missionMgr = seasonMgr.missionMgr;

		// If any frame is missing, the view is left unfilled and nothing reports it, because this
		// method returns void.
		if ( uiRewardResult == null ||
			 uiRewardMatch == null ||
			 uiRewardPick == null ||
			 uiRewardMVP == null ||
			 uiRewardActionPoint == null ||
			 uiRewardMatchMission == null ||
			 uiRewardSeasonMission == null ||
			 uiRewardTrainingPoint == null )
		{
			return;
		}

		SetRewardInfo( matchPlay.matchReward );

		// All-star games have no combo reward here, so the mission frame gets a single gold item
		// instead.
		if ( matchPlay.isAllStar )
		{
			SetAllStarGameRewardInfo( seasonMgr.seasonLevel, matchPlay.matchReward );
		}
		else
		{
			SetMatchMissionRewardInfo( seasonMgr.matchMission, matchPlay.matchReward );
		}

		SetSeasonMissionRewardInfo( missionMgr );
	}

	void SetRewardInfo( Match.GameReward reward )
	{
		uiRewardResult.ApplyGold( UIString.ID.CMN_REWARD_R2_RESULT, reward.matchPoint, null, false, reward.buffEffectValue, reward.eventGoldRate );
		uiRewardMatch.ApplyGold( UIString.ID.RESULT_REWARD_ACTIVE_POINT, reward.activePoint, null, false, reward.buffEffectValue, reward.eventGoldRate ); 
		uiRewardPick.ApplyItem( UIString.ID.COM_REPORT_REWARD_ITEM, reward.pickItem.itemID, reward.pickItem.itemCount, null );
		uiRewardMVP.ApplyGold( UIString.ID.RESULT_REWARD_MVP, reward.mvpPoint, null, false, reward.buffEffectValue, reward.eventGoldRate );
		uiRewardActionPoint.ApplyPoint( UIString.ID.SEASON_MAIN_ACTIONPOINT, reward.actionPoint );
		uiRewardTrainingPoint.ApplyPoint( UIString.ID.SEASON_LABEL_TRAININGPOINT, reward.trainingPoint );
	}

	void SetAllStarGameRewardInfo( int seasonLevel, Match.GameReward reward )
	{
		// With missionPoint 0, item ID 0 and count 0 are passed; with missionPoint 500, the
		// default gold item is passed with count 500.
		uiRewardMatchMission.ApplyItem( UIString.ID.SEASON_MATCHRESULT_REWARD, reward.missionPoint > 0 ? Manage.App.Utility.GetDefaultGoldItemID() : 0, reward.missionPoint );
	}

	void SetMatchMissionRewardInfo( Season.MatchMission matchMission, Match.GameReward reward )
	{
		List<ItemUnit> lstItem = new List<ItemUnit>();
		// Gold is added first, then the combo item. For example, missionPoint 300 and combo item
		// ID 0 give one gold entry, while both positive give two entries.
		if( 0 < reward.missionPoint ) {
			lstItem.Add( new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), reward.missionPoint) );
		}
		if( 0 < reward.comboItem.itemID ) {
			lstItem.Add( reward.comboItem );
		}

		uiRewardMatchMission.ApplyItem( UIString.ID.COM_COMBO, lstItem, OnClickMatchMission, true );
	}

	void SetSeasonMissionRewardInfo( Season.MissionManager missionMgr )
	{
		// A null clear list still sets up the frame with its label and click handler, passing a
		// null item list.
		if ( missionMgr.lstClear == null ) {
			uiRewardSeasonMission.ApplyItem( UIString.ID.COM_REWARD_LIST, null, OnClickSeasonMission, true );
			return;
		}

		List<ItemUnit> lstItem = new List<ItemUnit>();

		// Adds one reward per cleared mission in lstClear order; identical rewards stay as
		// separate entries.
		for( int i = 0; i < missionMgr.lstClear.Count; i++ ) {
			lstItem.Add( missionMgr.lstClear[i].data.reward );
		}

		// SetDefault sets the label and click handler before the item list is applied.
		uiRewardSeasonMission.SetDefault( UIString.ID.COM_REWARD_LIST, OnClickSeasonMission, true );
		uiRewardSeasonMission.SetItemValueAndCount( UIString.ID.COM_EXTRA_PICK_ITEM, 1, lstItem ); 
	}
	#endregion

	#region View Action

	/// <summary>
	/// Unlike OnClickNext, the mission handlers play no sound and only forward the click.
	/// </summary>
	public void OnClickMatchMission()
	{
		if ( onClickMatchMission != null )
		{
			onClickMatchMission.Invoke();
		}
	}

	public void OnClickSeasonMission()
	{
		if ( onClickSeasonMission != null )
		{
			onClickSeasonMission.Invoke();
		}
	}


	public void OnClickNext()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if ( onClickNext != null )
		{
			onClickNext.Invoke();
		}
	}
	#endregion
}
