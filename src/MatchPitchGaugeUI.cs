/*
 * Shows the pitching gauge for a pitch: a thumb sweeps once around a ring of coloured bands, and
 * where it stops picks the pitch release and a strength within that band. OnEnter sizes the bands
 * from the pitcher's stamina, control and spirit through Refresh. OnStart runs a TweenValue from 0
 * to 1 over the charging time, and each tween step calls OnUpdate. OnStop, OnFinish or reaching
 * the Fail band stores the judgement in pitchRelease and pitchValue and shows the matching result
 * object.
 */
using UnityEngine;
using System;
using Unit;
using Match;

public class MatchPitchGaugeUI : UIBase, IGameStateUI
{
	[System.Serializable]
	public class GaugeGroup
	{
		public GameObject gameObject;
		public UISprite[] sprite_Gauge = new UISprite[4];

		/// <summary>
		/// Band width per release, kept beside the cumulative fillAmounts so CalcPitchValue can
		/// scale a position within one band.
		/// </summary>
		private float[]	widths = new float[ 4 ];

		//==========================================================================
		// 인터페이스
		//==========================================================================
		public void Refresh( float fail, float power, float best )
		{
			if( null == sprite_Gauge )
				return;

			// Fill amounts are cumulative, so the Fail, Power and Best bands stack from one end
			// and Normal takes the rest; fail 0.2, power 0.1 and best 0.05 give fills 0.2, 0.3 and
			// 0.35 and a Normal width of 0.65.
			SetWidth( PitchRelease.Fail,	fail,					fail );
			SetWidth( PitchRelease.Power,	( fail + power ),		power );
			SetWidth( PitchRelease.Best,	( fail + power + best ),best);
			SetWidth( PitchRelease.Normal,	0.0f,					1.0f - fail - power - best ); 
		}
		public PitchRelease JudgeRelease( float value )
		{
			// Bands are measured back from the end of the sweep, since a fill f starts at 1 - f;
			// if sprite_Gauge[0].fillAmount is 0.2, any value of 0.8 or more is Fail.
			if( value == 0 )
				return PitchRelease.Fail;

			if( ( 1.0f - sprite_Gauge[ 0 ].fillAmount ) <= value )
				return PitchRelease.Fail;

			if( ( 1.0f - sprite_Gauge[ 2 ].fillAmount ) <= value )
				return PitchRelease.Power;

			if( ( 1.0f - sprite_Gauge[ 3 ].fillAmount ) > value )
				return PitchRelease.Normal;

			return PitchRelease.Best;
		}

		public float CalcPitchValue( PitchRelease release, float value )
		{
			// Gives the position inside the release's band as a fraction of its width: with fill
			// 0.3, width 0.1 and value 0.75, (0.75 + 0.3 - 1) / 0.1 = 0.5. A missing sprite counts
			// as fill 1 and a zero width as 1, which avoids dividing by zero.
			float		fillAmount		= ( null != sprite_Gauge[ ( int )release ] ? sprite_Gauge[ ( int )release ].fillAmount : 1.0f );
			float		width			= ( 0.0f < widths[ ( int )release ] ? widths[ ( int )release ] : 1.0f );

			return Mathf.Max( 0.0f, ( value + fillAmount - 1.0f ) / width );
		}
		public void SetActive( bool bActive )
		{
			if( null != gameObject )
				UIUtil.SetActive( gameObject, bActive );
		}

		private void SetWidth( PitchRelease release, float fill, float width )
		{
			if( null != sprite_Gauge[ ( int )release ] )
			{
				sprite_Gauge[ ( int )release ].fillAmount = fill;
				UIUtil.MarkAsChanged( sprite_Gauge[ ( int )release ] );
			}

			widths[ ( int )release ] = width;
		}
	}

	[System.Serializable]
	public class ResultGroup
	{
		public GameObject gameObject;
		public GameObject[] object_Result;
		
		//==========================================================================
		// 인터페이스
		//==========================================================================
		public void SetActive( PitchRelease pitchRelease )
		{
			// Shows only the object whose index equals the release's integer value and hides every
			// other non-null one.
			for( int i = 0; i < object_Result.Length; ++i )
			{
				if( object_Result[ i ] != null )
					UIUtil.SetActive( object_Result[ i ], ( i == ( int )pitchRelease ? true : false ) );
			}
		}
		public void SetActive( bool bActive )
		{
			if( null != gameObject )
				UIUtil.SetActive( gameObject, bActive );
		}
	}

	[SerializeField] private GaugeGroup item_GaugeGroup;
	[SerializeField] private ResultGroup item_ResultGroup;
    [SerializeField] private UISprite sprite_Thumb;
    [SerializeField] private GameObject object_Tension;
    [SerializeField] private TweenAlpha tween_Animation;

	//==========================================================================
	// 프로퍼티
	//==========================================================================
    public Action onFinish { get; set; }

	public PitchRelease pitchRelease { get; private set; }
	public float pitchValue { get; private set; }
	public float curValue { get; private set; }
	
	/// <summary>
	/// Charging time in seconds, read from the constant table in Init and used as the tween
	/// duration.
	/// </summary>
	private bool isPlaying { get; set; }
	private float gaugeTime { get; set; }
	private TweenValue tweenValue { get; set; }

	//==========================================================================
	// 내부 프로퍼티
	//==========================================================================
	private GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}
	private Player pitcher
	{
		get { return gameMgr.defenseTeam.pitcher; }
	}
	private bool isCatcherLead
	{
		get { return gameMgr.isCatcherLead; }
	}

	//==========================================================================
	// 기본 세팅
	//==========================================================================
    public override void Init()
    {
        base.Init();

		gaugeTime = GlobalConstTBL.GetValue( GlobalConstType.PitchingGage_Charging_Time );

		// Reuses a TweenValue on the same object or adds one, then routes its step and end
		// callbacks into this gauge.
		tweenValue = GetComponent< TweenValue >();

 		if( tweenValue == null )
			tweenValue = gameObject.AddComponent< TweenValue >();

		if( tweenValue != null )
		{
			tweenValue.onPlaying = OnUpdate;
			tweenValue.onFinish = OnFinish;
		}

        Reset();
    }
	public override void Clear()	
	{
		// Only drops the reference; the component stays on the GameObject.
		if( tweenValue != null )
			tweenValue = null;
		base.Clear();
	}

	//==========================================================================
	// 인터페이스
	//==========================================================================
	public void OnStart()
	{
		if( sprite_Thumb != null )
			UIUtil.SetActive( sprite_Thumb, true );

		if( tweenValue != null )
		{
			// Skips the restart while a sweep is already running, so a repeated OnStart can't
			// reset the thumb to 0.
			if( tweenValue.isPlaying == false )//해당부분 일시정지 호출을 위해 isPlaying를 쓰지않고 직접참조
				tweenValue.Play( 0.0f, 1.0f, gaugeTime );
		}
	}
	public void OnStop()
	{
		if( tweenValue != null )	
			if( tweenValue.isPlaying == true )//해당부분 일시정지 호출을 위해 isPlaying를 쓰지않고 직접참조
				tweenValue.Stop();

		JudgeReuslt();
	}

	public void OnUpdate( float currValue )
	{
		curValue = currValue;

		if( sprite_Thumb != null )
		{
			Quaternion 	rotation	= sprite_Thumb.transform.localRotation;
			Vector3 	euler		= rotation.eulerAngles;
			
			// A full sweep from 0 to 1 turns the thumb one full clockwise circle; a value of 0.25
			// gives a z angle of -90.
			euler.z                     = curValue * 360.0f * -1.0f;
            rotation.eulerAngles        = euler;
			sprite_Thumb.transform.localRotation    = rotation;
		}

		if( item_GaugeGroup != null )
		{
			pitchRelease    = item_GaugeGroup.JudgeRelease( curValue );

            // Reaching the Fail band ends the pitch at once instead of waiting for the tween to
            // finish.
            if (pitchRelease == PitchRelease.Fail)
            {
                OnStop();
                if (onFinish != null)
                    onFinish();
            }
		}
	}

    public void OnFinish(float currValue)
	{
		curValue    = currValue;

        // OnUpdate may already have stopped the gauge and raised onFinish; the check below keeps
        // onFinish from firing twice.
        OnUpdate(currValue);

		// OnUpdate has already called onFinish when it judged Fail.
		if( null != onFinish && ( item_GaugeGroup == null || pitchRelease != PitchRelease.Fail ) )
			onFinish();

		JudgeReuslt();
	}

    public void Reset()
	{
		if( tweenValue != null )
			tweenValue.Stop();

		curValue	= 0.0f;

		if( sprite_Thumb != null )
			sprite_Thumb.transform.localRotation = Quaternion.identity;

 		// Rewinds the result animation so OnAnimationFinish can play it again from the start.
 		if( tween_Animation != null )
		{
			tween_Animation.enabled = false;
			tween_Animation.ResetToBeginning();
		}

		pitchRelease    = PitchRelease.Fail;
		pitchValue      = 1.0f;

		if( item_ResultGroup != null )
			item_ResultGroup.SetActive( PitchRelease.Max );
    }//void
	public void Refresh()
	{
		// With stamina at 0.8, the Fail band starts at 0.2 of the ring.
		float	fail	=  1.0f - pitcher.StaminaRate;//스태미너 영향을 받는다.
		float	control	=  ( pitcher.playerStatus.GetPitchControlAVG() / Singleton< GameGlobal >.Inst.maxStatusLimit );
		float	mental	=  0.0f;

		if( Match.Utility.IsTense() )
		{
			float mentalAdv = GameRuleTBL.GetData( GameRuleData.Mental_Tension_Const );

			// Lower spirit widens Fail under tension: with a constant of 10 and half the maximum
			// spirit, (10 - 10 * 0.5) * 0.01 adds 0.05.
			mental	= ( mentalAdv - ( mentalAdv * ( pitcher.playerStatus.GetStatus( PlayerStatusType.P_Spirit ) / Singleton< GameGlobal >.Inst.maxStatusLimit ) ) ) * 0.01f;
			fail	+= mental;
		}

		float	remain  = 1.0f - fail;

		if( item_GaugeGroup != null )
		{
			// Best comes from what Fail leaves, and Power from what Best leaves; with remain 0.8,
			// control 0.5 and a constant of 10, best is 0.8 * 10 * 0.5 * 0.01 = 0.04.
			float best	= remain * GameRuleTBL.GetData( GameRuleData.Best_Gauge_Const  ) * control * 0.01f;
			remain	-= best;

			float power	= remain * GameRuleTBL.GetData( GameRuleData.Power_Gauge_Const ) * control * 0.01f;
			remain	-= power;
			
			item_GaugeGroup.Refresh( fail, power, best );
		}
	}
    public void Reposition()
    {
		Rect	strikeZone = GameUtil.GetStrikeZoneSize();
		// Storing the position in a Vector2 drops z, so the gauge is moved onto the strike zone's
		// x and y with z set to 0.
		Vector2	position = transform.position;

		position.x  = strikeZone.x;
		position.y  = strikeZone.y;
        transform.position      = position;
	}

	//==========================================================================
	// 내부 인터페이스
	//==========================================================================
	private void JudgeReuslt()
	{
		//판정값 전달
		if( item_GaugeGroup != null )
		{
			// Judged again from curValue so that a stop at any point, not only a tween step, gives
			// a release and a strength within its band.
			pitchRelease    = item_GaugeGroup.JudgeRelease( curValue );
			pitchValue      = item_GaugeGroup.CalcPitchValue( pitchRelease, curValue );
		}
		else
		{
			// With no gauge group, the result falls back to the same Fail and 1.0 that Reset sets.
			pitchRelease    = PitchRelease.Fail;
			pitchValue      = 1.0f;
		}

		//애니메이션 재생
		if( item_ResultGroup != null )
			item_ResultGroup.SetActive( pitchRelease );
	}

	private float CalcValue()
	{
		if( sprite_Thumb != null )
		{
			float		degree      = 360.0f;
			Quaternion	rotation	= sprite_Thumb.transform.localRotation;
            
			Vector3		euler       = rotation.eulerAngles;

			// Reads the thumb's angle back as a sweep value; eulerAngles keeps z within 0 to 360,
			// so the -90 set for 0.25 returns as 270 and (360 - 270) / 360 gives 0.25.
			return ( degree - euler.z ) / 360.0f;
		}

		return 1.0f;
	}

	public void OnAnimationFinish()
	{
		if( tween_Animation != null )
		{
			tween_Animation.enabled	= true;
			tween_Animation.PlayForward();
		}
	}

    public void OnEnter(Match.StateType state)
    {
		SetActive( state );

		if( state != StateType.PitchAndSteal )
			return;

        // Order matters: Reset clears the last result, then Refresh sizes the bands for the
        // current pitcher before the gauge is placed.
        Reset();
        Refresh();
		Reposition();

		if( object_Tension != null )
			UIUtil.SetActive( object_Tension, Match.Utility.IsTense() );

		// The thumb stays hidden until OnStart begins the sweep.
		if( sprite_Thumb != null )
			UIUtil.SetActive( sprite_Thumb, false );
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(StateType state) { }

	public void SetActive( StateType state )
	{
		// PitchAndSteal shows the gauge only when the catcher leads, ThrowWait and ThrowStart keep
		// its current visibility, and every other state hides it.
		bool bActive = false;

		//격고 + 일반 투구 일때만 활성화다.
		if( state == StateType.PitchAndSteal )
			bActive = isCatcherLead;
		else if( state == StateType.ThrowWait || state == StateType.ThrowStart )
			bActive = isActive;

		SetActive( bActive );
	}
}//class
