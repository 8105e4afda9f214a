/*
 * Shows the result of the user's season match. Apply reads the user's match play from the season
 * manager, fills the result, score, pitcher and user-team record groups, and stores the MVP player
 * and round number when the MVP record belongs to the user's team. OnClickNext uses that stored
 * MVP state: it opens the MVP box first, and the box's confirm callback then raises onClickNext.
 * The owner assigns the three click callbacks, and Clear removes them.
 */
using System;
using UnityEngine;

using Match;

public class SeasonMatchResultViewUI : MatchResultGroupUI
{
	[SerializeField] Unit.StringUIs stringUIs;
	/// <summary>
	/// Only Apply sets this; when it is null, OnClickNext skips the MVP box.
	/// </summary>
	PlayerBase	mvp;
	int	roundNo;
	bool isAllStar;

	public dgOnUIEvent onClickOtherMatchRecord { get; set; }
	public dgOnUIEvent onClickGameRecord { get; set; }
	public dgOnUIEvent onClickNext { get; set; }

	bool isMVPUser
	{
		get { return mvp != null; }
	}

	#region UIBase

	public override void Init()
	{
		base.Init();

		Unit.StringUIs.SetLabel( stringUIs, 0, UIString.ID.SEASON_MANAGE_LABEL_33		);
		Unit.StringUIs.SetLabel( stringUIs, 1, UIString.ID.SEASON_MATCHRESULT_LABEL_1	);
		Unit.StringUIs.SetLabel( stringUIs, 2, UIString.ID.SEASON_LOCAL_SCHEDULE		);
	}
	
	public override void Clear()
	{
		onClickOtherMatchRecord	= null;
		onClickGameRecord		= null;
		onClickNext				= null;
		
		base.Clear();
	}

	#endregion

	#region Apply

	public bool Apply( SeasonManager seasonMgr )
	{
		//----------------------------------------
		// materialize
		//----------------------------------------
		var				matchPlay	= seasonMgr.GetUserMatchPlay();
		// Each failed check logs an error, pauses the editor through Debug.Break and returns
		// false, so the caller knows the view was left unfilled.
		if ( matchPlay == null ||
			 matchPlay.matchResult == null )
		{
			Debug.LogError( "SeasonMatchResultView Apply. matchPlay or matchResult is null" );
			Debug.Break();
			return false;
		}

		TeamInfo		awayTeam	= matchPlay.awayTeam;
		TeamInfo		homeTeam	= matchPlay.homeTeam;

		if ( awayTeam == null ||
			 homeTeam == null )
		{
			Debug.LogError( "SeasonMatchResultView Apply. homeTeam or awayTeam is null" );
			Debug.Break();
			return false;
		}

		GameResult		matchResult	= matchPlay.matchResult;

		//----------------------------------------------
		// view
		//----------------------------------------------
		if ( groupResultBoard.isValid )
		{
			groupResultBoard.uiObject.Apply( awayTeam, homeTeam, matchResult.gameScore );
		}

		if ( groupScoreBoard.isValid )
		{
			groupScoreBoard.uiObject.Apply( awayTeam, homeTeam, matchResult.gameScore );
		}

		if ( groupPitcherRec.isValid )
		{
			groupPitcherRec.uiObject.Apply( matchPlay.matchResult, homeTeam.isUserTeam );
		}

		if ( groupMyTeamRec.isValid )
		{
			// If the home team is not flagged as the user's, the away record is shown, even when
			// neither team is flagged.
			groupMyTeamRec.uiObject.Apply( UIString.ID.MATCH_RESULT_MY_TEAM_REC, !homeTeam.isUserTeam ? matchResult.awayTeamRecord : matchResult.homeTeamRecord );
		}

		Season.MatchPlaying		matchPlaying = seasonMgr.GetMatchPlaying();
		// These are reset on every Apply so that an MVP from an earlier result does not carry into
		// this one.
		mvp			= null;
		roundNo		= 0;
		isAllStar	= matchPlay.isAllStar;

		if ( matchPlaying != null && matchPlaying.mvpRecord != null )
		{
			// The away team is checked first, so if both teams were flagged as the user's, the MVP
			// is looked up in the away team. roundNo stays 0 when no user team is found.
			if ( matchPlay.awayTeam != null && matchPlay.awayTeam.isUserTeam )
			{
				mvp 		= matchPlay.awayTeam.FindPlayer( matchPlaying.mvpRecord.subID );
				roundNo		= matchPlaying.roundNumber;
			}
			else if ( matchPlay.homeTeam != null && matchPlay.homeTeam.isUserTeam )
			{
				mvp 		= matchPlay.homeTeam.FindPlayer( matchPlaying.mvpRecord.subID );
				roundNo		= matchPlaying.roundNumber;
			}
		}

		// All-star games hide the next-game button area.
		UIUtil.SetActive( gameObject.FindChildByName( "Area_Button_NextGame" ), !matchPlay.isAllStar );
		return true;
	}

	#endregion

	//------------------------------

	#region View Action

	public void OnClickOtherMatchRecord()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if ( onClickOtherMatchRecord != null )
		{
			onClickOtherMatchRecord.Invoke();
		}
	}

	public void OnClickGameRecord()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if ( onClickGameRecord != null )
		{
			onClickGameRecord.Invoke();
		}
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		//----------------------------------------
		// next
		//----------------------------------------
		if ( isMVPUser )
		{
			OpenBoxMVP();
		}
		else if ( onClickNext != null )
		{
			onClickNext.Invoke();
		}
	}

	#endregion


	#region MVP

	void OpenBoxMVP()
	{
		if ( mvp != null )
		{
			SeasonMatchResultMVPBoxUI.Open( mvp, roundNo, isAllStar, OnClickMVPOk );
		}
		else
		{
			OnClickMVPOk();
		}
	}

	/// <summary>
	/// Passed to the MVP box as its confirm callback, so it continues the same Next flow.
	/// </summary>
	void OnClickMVPOk()
	{
		if ( onClickNext != null )
		{
			onClickNext.Invoke();
		}
	}

	#endregion
}
