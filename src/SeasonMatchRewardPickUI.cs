/*
 * Runs the reward-pick step after a match. Init builds the pick control from a prefab under
 * root_rewardPick. Apply hides the Next button and passes the pick item, decoration items,
 * onPickItem callback and auto-play flag to that control; during season auto-play it also triggers
 * the pick itself. Next stays blocked until an item has been picked.
 */
using System;

using UnityEngine;


public class SeasonMatchRewardPickUI : UIBase 
{
	[SerializeField] UILabel					label_Next;
	[SerializeField] UIButton					button_Next;

	[SerializeField] GameObject					root_rewardPick;
	[SerializeField] MatchRewardPickUI			prefab_rewardPick;

	public MatchRewardPickUI					uiRewardPick	{ get; set; }
	public dgOnUIEvent							onPickItem		{ get; set; }
	public dgOnUIEvent							onClickNext		{ get; set; }

	#region UIBase

	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel( label_Next, UIString.ID.CMN_NEXT );
		uiRewardPick = MakeUI<MatchRewardPickUI>( root_rewardPick, new UIResc(prefab_rewardPick.name, prefab_rewardPick), true );
	}

	public override void Clear()
	{
		uiRewardPick	= null;

		onPickItem		= null;
		onClickNext		= null;

		base.Clear();
	}

	public bool Apply( Match.GameReward gReward )
	{
		if ( uiRewardPick == null ) 
		{
			return false;
		}

		// Next starts hidden for each new pick; SetActiveButtonNext is public so it can be shown
		// again.
		SetActiveButtonNext( false );

		var isAutoPlaying =	Singleton<Season.AutoPlayer>.Inst.isPlaying;

		if ( !uiRewardPick.Apply( gReward.pickItem, gReward.decoItems, onPickItem, isAutoPlaying ) )
		{
			Debug.LogError( "SeasonMatchRewardPickUI.Apply. uiRewardPick Apply false" );
			return false;
		}

		if ( isAutoPlaying )
		{
			OnAutoPicking();
		}

		return true;
	}

	void OnAutoPicking()
	{
		// Skips an auto pick when an item has already been picked.
		if ( uiRewardPick != null && !uiRewardPick.isPicked )
		{
			uiRewardPick.OnPickAuto();
		}
	}
	
	#endregion


	#region View Action

	public void OnClickNext()
	{
		// A press before any pick is ignored silently, with no sound.
		if ( uiRewardPick != null && !uiRewardPick.isPicked )
		{
			return;
		}

		AppSound.PlayUISound( UIEffectSound.Ok );


		if ( onClickNext != null )
		{
			onClickNext.Invoke();
		}
	}

	public void SetActiveButtonNext( bool isActive )
	{
		UIUtil.SetActive( button_Next, isActive );
	}
	
	#endregion
}
