/*
 * Shows the away and home team info and scores when the game enters the TurnEnd state, and hides
 * the panel in any other state. As a relay effect, OnPlay refreshes the scores, shows the panel,
 * starts the timer and plays the score sound. The caller then drives OnUpdate each frame. Once
 * delayTime has passed, OnUpdate hides the panel and reports playIndex through onComplete.
 */
using UnityEngine;
using Match;
using Unit;

// 中継ゲーム点数取得UI
public class GameRelayGetScoreUI : UIBase, RelayEffect, Match.IGameStateUI
{
	[System.Serializable]
	public struct RelayTeamScoreInfo
	{
		public TeamInfoUI	unit_TeamInfo;	//!< チーム情報
		public UILabel		label_Score;	//!< スコア

		public void Apply( Team team, int score )
		{
			if( unit_TeamInfo != null )
			{
				unit_TeamInfo.Apply( team.teamInfo );
				unit_TeamInfo.SetTeamSubColorFromTeamID( team.teamInfo.teamID, 0.4f );
			}

			if( label_Score != null )
			{
				UIUtil.SetLabel( label_Score, score.ToString() );
			}
		}
	};

	[SerializeField]
	private GameObject go;

	[SerializeField]
	private RelayTeamScoreInfo		awayTeam;
	[SerializeField]
	private RelayTeamScoreInfo		homeTeam;

	CustomTimer timer = new CustomTimer();			//!< タイマー
	float delayTime = 1.0f;							//!< 遅延時間

	GameManager gameMgr{ get{ return Match.Instance.gameMgr; } }
	GameSound gameSound{ get{ return gameMgr.gameSound; } }

	public void Apply()
	{
		awayTeam.Apply( gameMgr.awayTeam, gameMgr.gameInfo.gameScore.awayScore );
		homeTeam.Apply( gameMgr.homeTeam, gameMgr.gameInfo.gameScore.homeScore );
	}

	public void OnEnter( StateType state )
	{
		SetActive( state );

		// Scores are refreshed only in TurnEnd; in any other state the panel stays hidden.
		if( isActive == false ) return;
		Apply();
	}

	public void OnUpdate( StateType state )
	{
	}

	public void OnExit( StateType state )
	{
	}

	public void SetActive( StateType state )
	{
		bool active = false;

		if( state == StateType.TurnEnd ) active = true;

		SetActive( active );

		// Leaving TurnEnd stops the timer and hides the panel.
		if( active == false )
		{
			timer.Active = false;
			UIUtil.SetActive( go, false );
		}
	}


	#region RelayEffect プロパティ

	public bool isComplete { get{ return !isPlaying; } }

	public int playIndex { get; set; }

	public bool isPlaying { get; set; }

	public System.Action< int > onComplete { get; set; }
	#endregion


	
	#region RelayEffect 演出メソッド

	public void OnPlay()
	{
		isPlaying = true;

		Apply();
		UIUtil.SetActive( go, true );
		timer.Active = true;

		gameSound.PlaySound( EffectSoundType.Score );
	}

	public void OnUpdate()
	{
		if( timer.Active ) timer.AddDeltaTime();

		// Timer-based check: the effect lasts until the timer reaches delayTime.
		if( IsPlaying() ) return;
		// This flag guard makes onComplete fire only once per OnPlay.
		if( isPlaying == false ) return;

		isPlaying = false;
		timer.Active = false;
		UIUtil.SetActive( go, false );

		if( onComplete != null ) onComplete( playIndex );
	}

	bool IsPlaying()
	{
		// With the default delay, a timer at 0.7 keeps the effect playing, and a timer at 1.0 ends
		// it.
		if( timer.Time < delayTime ) return true;

		return false;
	}


	#endregion
}
