/*
 * Shows the home run derby concentration gauge at the strike zone's height on screen. Refresh
 * repositions the panel and turns the current concentration into a fraction of the configured
 * maximum. That fraction switches the gauge sprite and warning objects and fills the progress bar.
 * OnEnter shows or hides the panel by state and refreshes only when it is shown. OnUpdate and
 * OnExit do nothing, so the gauge changes only on Init and on state entry.
 */
using UnityEngine;
using Match;

/// <summary>
/// 集中力UI
/// </summary>
public class HRDerbyConcentrateUI : UIBase, IGameStateUI
{
	//=========================================================================
	//---------------------------------------------------------
	//! UI内部データ
	//---------------------------------------------------------
	[SerializeField] private UIProgressBar progress_Concentrate;	///< 集中力ゲージ
	[SerializeField] private UISprite sprite_Foreground;			///< スプライトゲージ
	[SerializeField] private GameObject goWarningGroup;				///< 警告オブジェクト群
	/// <summary>
	/// SetStaticUI writes indexes 0 to 2, so the serialized array needs at least three labels.
	/// </summary>
	[SerializeField] private UILabel[] gbl_sprite2DText = new UILabel[3];	///< 静的テキスト


	//=========================================================================
	//---------------------------------------------------------
	//! ゲーム用インスタンス
	//---------------------------------------------------------
	private GameManager gameMgr		{ get { return Instance.gameMgr; } }
	private DataManager dataMgr		{ get { return Instance.dataMgr; } }


	private HRDerby hrDerby			{ get { return dataMgr.hrDerby; } }

	//=========================================================================
	//---------------------------------------------------------
	//! 関数
	//---------------------------------------------------------
	/// <summary>
	/// UI作成
	/// </summary>
	public override void Init()
	{
		base.Init();

		this.Refresh();
		this.SetStaticUI();
	}

	/// <summary>
	/// UI更新
	/// </summary>
	public void Refresh()
	{
		RefreshPosition();
		
		float max = SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.Focus_Max );		
		// The current concentration is scaled to a fraction of the maximum. For example, a value
		// of 30 with a maximum of 60 gives 0.5.
		float per = this.hrDerby.info.concentrate / max;

		SetWarningActive(per);

		UIUtil.SetProgressBar( progress_Concentrate, per );
	}

	/// <summary>
	/// 静的なUIの設定
	/// </summary>
	private void SetStaticUI()
	{
		// 残り時間
		UIUtil.SetLabel( this.gbl_sprite2DText[0], Manage.Utility.GetString( 9051 ) );

		// 球数
		UIUtil.SetLabel( this.gbl_sprite2DText[1], Manage.Utility.GetString( 9101 ) );
		UIUtil.SetLabel( this.gbl_sprite2DText[2], Manage.Utility.GetString( 9103 ) );
	}

	private void SetWarningActive(float per)
	{
		// The threshold is inclusive, so 0.5 already counts as a warning, while 0.51 shows the
		// normal gauge sprite and hides the warning group.
		bool bWarning = ( per <= 0.5f );

		UIUtil.SetSprite( this.sprite_Foreground, GetForegroundName(bWarning) );
		UIUtil.SetActive( this.goWarningGroup, bWarning );
	}

	private string GetForegroundName(bool bWarning)
	{
		return bWarning ? "GameHR_allbase01_sub_gauge_04" : "GameHR_allbase01_sub_gauge_02";
	}

	/// <summary>
	/// UIの位置調整
	/// </summary>
	private void RefreshPosition()
	{
		// A world point at the strike zone's configured height is converted to screen space and
		// then into NGUI world space. This keeps the gauge level with the strike zone whatever the
		// camera and resolution.
		float y = GameConfigTBL.GetData( GameConfigType.StrikeZonePosY );
		Vector3 pos = new Vector3( 0f, y, 0f );
		pos = GameUtil.GameWorldToScreen( pos );
		pos = GameUtil.ScreenToNGUIWorld( pos );

		transform.position = pos;
	}

	//-------------------------------------------------------------------------------
	/// <summary>
	/// ステート入り
	/// </summary>
	public void OnEnter(StateType state)
	{
		this.SetActive( state );

		if( this.isActive )
		{
			this.Refresh();
		}
	}

	/// <summary>
	/// ステート更新
	/// </summary>
	public void OnUpdate(StateType state)
	{
	}

	/// <summary>
	/// ステート出
	/// </summary>
	public void OnExit(StateType state)
	{
	}

	/// <summary>
	/// UIの表示設定
	/// </summary>
	public void SetActive( StateType state )
	{
		this.SetActive( this.IsActiveState(state) );
	}

	/// <summary>
	/// 表示状態か？
	/// </summary>
	private bool IsActiveState( StateType state )
	{
		switch( state )
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
		case StateType.ThrowStart:
		case StateType.ThrowEnd:
				return true;
		case StateType.Throw:
				// During the throw itself, the gauge stays visible only at the VeryEasy game
				// level.
				return dataMgr.setInfo.gameLevel == GameLevel.VeryEasy;
		case StateType.Hit:
		case StateType.Hold:
		case StateType.Control:
		case StateType.ControlEnd:
				return false;
		case StateType.TurnEnd:
				// TurnEnd keeps whatever visibility the previous state left.
				return this.isActive;
		}

		// Any state not listed above hides the gauge.
		return false;
	}
}
