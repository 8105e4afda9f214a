/*
 * Runs an unattended season sequence as a step state machine whose steps are paced by a shared
 * timer. Play stores the config and control callbacks, resets the play count, shows the progress
 * UI through the control and enters the Entry step. Update then advances the current step each
 * frame, but steps outside the non-delay set only advance once the timer expires, after which the
 * timer is re-armed. Next switches steps and restarts the delay, while Stop and Break clear the
 * global auto-play flag and return to None. delayTimer is never created here, so it must be
 * assigned before Play, Next or a delayed Update runs.
 */
using UnityEngine;
using System;
using Manage;
using App;

namespace Season
{
	public class AutoPlayer : Singleton<AutoPlayer> 
	{
		public ExpireTimer delayTimer = null;
		public int curPlayCount { get; private set; }
		public TStateManager<Season.Auto.Step> stepMgr { get; private set; }
		public Season.Auto.Config autoCfg { get; private set; }
		public Season.Auto.IControl  autoCtrl { get; private set; }
		
		public Season.Auto.Step autoStep{
			get{
				return stepMgr.currentState;
			}
		}

		/// <summary>
		/// Any step other than None counts as playing, including the delayed steps that are only
		/// waiting on the timer.
		/// </summary>
		public bool isPlaying{
			get{
				return autoStep != Season.Auto.Step.None ? true : false;
			}
		}

		public int maxPlayCount
		{
			get{
				return autoCfg.maxPlayCount;
			}
		}

		/// <summary>
		/// delayTicks is read as milliseconds: the default 500 becomes 500 × 10000 ticks, which is
		/// 0.5 seconds.
		/// </summary>
		public TimeSpan delayTick
		{
			get{
				return new TimeSpan(autoCfg.delayTicks * TimeSpan.TicksPerMillisecond);
			}
		}
		
		public void Play(Season.Auto.Config cfg, Season.Auto.IControl ctrl)
		{

			GameSetting.IsAutoPlaying = true;

			// The timer is armed before cfg is stored, so this first delay uses the config held
			// before this call.
			delayTimer.Active (delayTick.TotalSeconds);

			autoCfg = cfg;
			autoCtrl = ctrl;
			curPlayCount = 0;
			// Break is passed as the UI's break callback, so cancelling in the UI logs the break
			// and stops the player.
			if(autoCtrl != null)
				autoCtrl.OnActiveUI (curPlayCount, maxPlayCount, Break);

			stepMgr.ChangeState (Season.Auto.Step.Entry);
		}

		/// <summary>
		/// curPlayCount is 0 right after Play, so the first call shows 1 of maxPlayCount (2 with
		/// the default config).
		/// </summary>
		public void Start()
		{
			curPlayCount ++;
			if(autoCtrl != null)
				autoCtrl.OnRefreshUI (curPlayCount, maxPlayCount);
		}

		public void Break()
		{
			LOG (autoStep, Manage.Utility.GetString(911210));
			Stop ();
		}

		public void Stop()
		{
			GameSetting.IsAutoPlaying = false;

			if(autoCtrl != null)
				autoCtrl.OnBreakUI ();
			stepMgr.ChangeState (Season.Auto.Step.None);
		}
		
		public void Next(Season.Auto.Step step)
		{
			// The delay restarts only when ChangeState returns true.
			if(stepMgr.ChangeState (step) == true)
			{
				delayTimer.Active (delayTick.TotalSeconds);
			}
		}

		public void LOG(Season.Auto.Step step, string logInfo)
		{
			if(autoCtrl != null)
				autoCtrl.OnLOG (step, logInfo);
		}

		public void Update ()
		{
			if(autoStep != Season.Auto.Step.None)
			{
				// A delayed step updates once per delay period: it returns early until the timer
				// expires, then re-arms the timer and falls through to a single stepMgr update.
				if(IsNonDelay(autoStep) == false)
				{
					if(delayTimer.isExpire == false)
						return; //지연 상태 입니다.
					else
						delayTimer.Active(delayTick.TotalSeconds);
				}

				stepMgr.Update ();
			}
		}

		/// <summary>
		/// Entry, RoundCheck, MatchCheck, MatchDoing and MatchResult update every frame, while
		/// MatchStart, MatchResultEx and NextRound wait for the timer.
		/// </summary>
		bool IsNonDelay(Season.Auto.Step step)
		{
			switch(step)
			{
			case Season.Auto.Step.Entry:
			case Season.Auto.Step.RoundCheck:
			case Season.Auto.Step.MatchCheck:
			case Season.Auto.Step.MatchDoing:
			case Season.Auto.Step.MatchResult:
				return true;
			}
			return false;
		}

		public AutoPlayer()
		{
			// Eight step handlers are registered, and None has no handler, so Update skips the
			// state manager while stopped.
			stepMgr = new TStateManager<Season.Auto.Step> (null);

			stepMgr.Add (Season.Auto.Step.Entry, new Season.Auto._Entry ());
			stepMgr.Add (Season.Auto.Step.RoundCheck, new Season.Auto._RoundCheck ());
			stepMgr.Add (Season.Auto.Step.MatchCheck, new Season.Auto._MatchCheck ());
			stepMgr.Add (Season.Auto.Step.MatchStart, new Season.Auto._MatchStart ());
			stepMgr.Add (Season.Auto.Step.MatchDoing, new Season.Auto._MatchDoing ());
			stepMgr.Add (Season.Auto.Step.MatchResult, new Season.Auto._MatchResult ());
			stepMgr.Add (Season.Auto.Step.MatchResultEx, new Season.Auto._MatchResultEx ());
			stepMgr.Add (Season.Auto.Step.NextRound, new Season.Auto._NextRound ());

			autoCfg = new Season.Auto.Config ();
		}
		
	}
}

namespace Season.Auto
{
	/// <summary>
	/// Default settings for one auto-play run; delayTicks is in milliseconds as read by delayTick,
	/// and maxPlayCount sets the total shown in the progress UI.
	/// </summary>
	[Serializable]
	public class Config
	{
		public SeasonSeries seriesType;
		public bool matchResult = false;
		public bool playQuick = false;
		public int maxPlayCount = 2;
		public Match.PlayType playType = Match.PlayType.Relay;
		public int playRoster = Roster.defRosterNo;
		public long delayTicks = 500;
		public float timeScale = 3;
		public float resultViewTime = 2;
		public bool isNextRound = true;

		public bool isPlayHRDerby = true;
		public bool isPlayAllStar = true;
	}
}
