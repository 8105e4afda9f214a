/*
 * Shows the swing timing result after a pitch in the match's game-state flow. OnEnter decides
 * visibility from the state and the current swing info. Only when the panel ends up visible does
 * it refresh the timing label and miss indicator from the shared GameInfo. The two fixed captions
 * are set once, in Init.
 */
using UnityEngine;


public class GameSwingTimingUI : UIBase, Match.IGameStateUI
{
	[SerializeField]
	private UILabel		label_Timing		= null;
	[SerializeField]
	private GameObject	object_MissGroup	= null;
	[SerializeField]
	private Unit.StringUIs	unit_Strings		= null;


	/// <summary>
	/// Resolved on every access through Match.Instance, so a live game manager must exist whenever
	/// Apply or SetActive runs.
	/// </summary>
	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	private bool isZoneBatting { get { return gameMgr.isAutoTracking; } }


	//===================================================================
	// Initialize / Finalize
	//===================================================================
	public override void Init()
	{
		base.Init();
		ApplyStrings();
	}
	/// <summary>
	/// References are dropped before base cleanup; a later Apply skips the label and miss group
	/// because both are null-checked.
	/// </summary>
	public override void Clear ()
	{
		label_Timing		= null;
		object_MissGroup	= null;
		unit_Strings		= null;
		
		base.Clear ();
	}


	//===================================================================
	// Common Methods
	//===================================================================
	public void Apply()
	{
		ApplyTiming();
		// The miss group shows only on a contact miss while auto-tracking is off.
		if( object_MissGroup != null )
			UIUtil.SetActive( object_MissGroup, gameInfo.isContactMiss && !isZoneBatting );
	}

	void ApplyTiming()
	{
		if( label_Timing == null )	return;

		// Colors are symmetric: the two extreme timings share one color and the two near timings
		// share another. Any unlisted timing leaves the label unchanged.
		switch( gameInfo.swingTiming )
		{
		case Match.SwingTiming.VeryFast:
			UIUtil.SetLabel( label_Timing, 910115 );
			UIUtil.SetColor( label_Timing, CustomColor.Color_15 );
			break;
		case Match.SwingTiming.Fast:
			UIUtil.SetLabel( label_Timing, 910116 );
			UIUtil.SetColor( label_Timing, CustomColor.Color_12 );
			break;
		case Match.SwingTiming.Normal:
			UIUtil.SetLabel( label_Timing, 910117 );
			UIUtil.SetColor( label_Timing, CustomColor.Color_08 );
			break;
		case Match.SwingTiming.Slow:
			UIUtil.SetLabel( label_Timing, 910118 );
			UIUtil.SetColor( label_Timing, CustomColor.Color_12 );
			break;
		case Match.SwingTiming.VerySlow:
			UIUtil.SetLabel( label_Timing, 910119 );
			UIUtil.SetColor( label_Timing, CustomColor.Color_15 );
			break;
		}
	}

	void ApplyStrings()
	{
		Unit.StringUIs.SetLabel( unit_Strings, 0, 910120 );
		Unit.StringUIs.SetLabel( unit_Strings, 1, 910121 );
	}


	public void OnEnter( Match.StateType state )
	{
		SetActive( state );
		// isActive reflects the SetActive call just made, so hidden states skip the refresh.
		if( isActive )
			Apply();
	}
	public void OnUpdate( Match.StateType state )	{}
	public void OnExit( Match.StateType state )		{}

	/// <summary>
	/// Visible only at ThrowEnd or TurnEnd, for one of the listed hit swing types, when a swing was
	/// made, no home run occurred and no bunt is readied.
	/// </summary>
	public void SetActive( Match.StateType state )
	{
		SwingType swingType = gameInfo.swingType;

		SetActive(
			(	state == Match.StateType.ThrowEnd ||
				state == Match.StateType.TurnEnd
			) &&

			(	swingType == SwingType.Hut_HR_1 ||
				swingType == SwingType.Hut_HR_2 ||

				swingType == SwingType.Hut_Left ||
				swingType == SwingType.Hut_Right ||
				swingType == SwingType.Hut_Top ||
				swingType == SwingType.Hut_Bottom ||

				swingType == SwingType.Hut_Center_1 ||
				swingType == SwingType.Hut_Center_2 ||
				swingType == SwingType.Hut_Center_3 ||

				swingType == SwingType.BuntHut
			) &&

			gameMgr.gameInfo.isSwing &&
			!gameMgr.isHomerun &&
			!gameMgr.gameInfo.isBuntReady );
	}
}
