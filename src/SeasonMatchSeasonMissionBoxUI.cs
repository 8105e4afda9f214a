/*
 * Builds a popup that lists the season's cleared missions. The static Open activates the panel
 * through MainUI and hands it a mission manager; Apply empties the item pool, then SetList draws
 * one pooled row per MissionClear into the grid and resets the scroll view. The pool is created in
 * Init, so ClearPool and SetList need Init to have run first. Every close path, whether Shuts, OK
 * or close, plays a sound and then calls the static Close.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonMatchSeasonMissionBoxUI : UIBase
{
	[SerializeField]
	private Unit.StringUIs	stringUIs		;

	[SerializeField]
	private UILabel			label_None		;
    [SerializeField]
	private UIScrollView	sv				;

    [SerializeField]
	private UIGrid			grid			;

    [SerializeField]
	private GameObjectPool	goPool			;
	[SerializeField]
	private GameObject goPrefab;

    public override void Init()
	{
		base.Init();

		Initialize();
    
        // The pool is created from goPrefab after the labels are set, and the new pool replaces
        // whatever goPool held before.
        goPool	= GameObjectPool.MakeComponent( gameObject, goPrefab, 10, 10 );
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// Plays the cancel sound and closes the popup, then returns true.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel, true, 0.0f, 0.0f );

		Close();
		
		return true;
	}
	
	public bool Initialize()
	{
		Unit.StringUIs.SetLabel( stringUIs, 0, 911012 ); 
        
		Unit.StringUIs.SetLabel( stringUIs, 1, 911516 ); // 미션코드
		Unit.StringUIs.SetLabel( stringUIs, 2, 911517 ); // 미션 내용
		
		UIUtil.SetLabel( label_None, 911518 );

		Unit.StringUIs.SetLabel( stringUIs, 3, 912082 ); 
        Unit.StringUIs.SetLabel( stringUIs, 4, 925415 );
        

		return true;
	}
    
	/// <summary>
	/// The empty-state label is shown first, so a manager whose lstClear is null still ends with
	/// "none" visible and no rows.
	/// </summary>
	public void Apply( Season.MissionManager missionMgr )
	{
		ClearPool();
		
		UIUtil.SetActive( label_None, true );

		if( missionMgr.lstClear != null )
		{
			SetList( missionMgr.lstClear );
		}
	}

    /// <summary>
    /// With an empty list the label stays visible and the scroll view is not reset; otherwise the
    /// label is hidden and each entry gets a row.
    /// </summary>
    private void SetList( List<Season.MissionClear> lst )
    {        
        if( lst.Count > 0 )
        {
            UIUtil.SetActive( label_None, false );
        }
        else
        {
            UIUtil.SetActive( label_None, true );

            return;
        }
    
		for( int i = 0; i < lst.Count; i++ )
		{
			// A null row from the pool is skipped, so that entry is not shown and the grid is not
			// repositioned for it.
			GameObject		go		= goPool.AddChild( grid.gameObject );
			if( go != null )
			{
				SeasonMatchSeasonMissionItemUI component	= go.GetComponent<SeasonMatchSeasonMissionItemUI>();
                if( component != null )
                {
					component.Apply( lst[i] );
				}

				// The grid is repositioned after each added row; for three entries it lays out
				// three times.
				grid.Reposition();
			}
		}
        
		sv.ResetPosition();
    }
    
	private void ClearPool()	// UI 풀에 있는 UI들 비활성화
	{
		// The grid is repositioned only when Remove reports true.
		if( goPool.Remove( grid.gameObject ) == true )
		{
			grid.Reposition();
		}
	}
    
	public static SeasonMatchSeasonMissionBoxUI Open( Season.MissionManager missionMgr )
	{
		SeasonMatchSeasonMissionBoxUI	ui	= MainUI.ActiveUI<SeasonMatchSeasonMissionBoxUI>( UI.SeasonMatchSeasonMissionBoxUI, new UIResc( "UI/00 SeasonScene/SeasonMatchSeasonMissionBoxUI" ), true, false );
		
		if( ui != null )
		{
			ui.Apply( missionMgr );
		}
		
		return ui;
	}
	
	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchSeasonMissionBoxUI>( UI.SeasonMatchSeasonMissionBoxUI );
	}
	
	public void OnClickOk()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true, 0.0f, 0.0f );
		
		Close();
	}
	
	public void OnClickClose()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel, true, 0.0f, 0.0f );
		
		Close();
	}
}
