/*
 * Shows a popup listing one round of matches. The static Open activates the panel and hands it the
 * match list. Apply then sets the round number, a title chosen by the current season phase, one
 * pooled row per match, and a header text keyed to whether the first match has ended. The first
 * list entry is read for both the round and the header, so the list must hold at least one match.
 */
using UnityEngine;

using Season;

public class MatchTeamBoxUI : UIBase
{
	#region UI PARAMS.
	
//========	UI	====================================

	[SerializeField]
	private UILabel[] label;

	[SerializeField]
	private UILabel label_count;

	[SerializeField]
	private UILabel label_title;

	[SerializeField]
	private UIScrollView scrool;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private GameObjectPool pool;
	
	#endregion
	
	public static void Open ( System.Collections.Generic.List<MatchInfo> matchinfo )
	{
		// If MainUI returns no instance, the list is dropped and nothing is filled.
		MatchTeamBoxUI ui = MainUI.ActiveUI<MatchTeamBoxUI>( UI.MatchTeamBox, new UIResc( "MainMenu/MatchTeamBoxUI" ), true, false );
		if ( ui != null )
		{
			ui.Apply( matchinfo );
		}
	}
	

	
	private void Awake()
	{
		UIUtil.SetLabel( label[1], 925804 );
		UIUtil.SetLabel( label[2], 911512 );
		UIUtil.SetLabel( label[3], 925804 );
		UIUtil.SetLabel( label[5], 900081 );
	}

	public override void Init ()
	{
		base.Init ();
	}
	
	public override void Clear ()
	{
		base.Clear ();
	}

	
	public override bool Shuts ()
	{
		OnClick_Close();
		return true;
	}

	public void Apply( System.Collections.Generic.List<MatchInfo> matchinfo )
	{
		UIUtil.SetLabel( label_count, Manage.Utility.GetStringFormat( 911021, new object[]{ matchinfo[0].round } ) );

		string _str = "";

		// The pennant race uses a fixed title. Otherwise the post-season series type picks the
		// title: it is looked up through a string ID, unless Config.isCYVERA is set, in which case
		// the overload that takes the user's league returns the text directly.
		if( Singleton<SeasonManager>.Inst.isPennantRace )
		{
			UIUtil.SetLabel( label_title, 900422 );
		}
		else
		{
			if( !Config.isCYVERA )
			{
				_str = Manage.Utility.GetString( Season.App.Utility.GetPostSeasonSeriseTypeNameID( Singleton<SeasonManager>.Inst.seriesType, false ) );
			}
			else
			{
				_str = Season.App.Utility.GetPostSeasonSeriseTypeNameID( Singleton<SeasonManager>.Inst.seriesType, Singleton<SeasonManager>.Inst.userTeam.league );
			}

			UIUtil.SetLabel( label_title, _str );
		}

		// Rows already under the grid are cleared through the pool first, so a repeated Apply does
		// not stack old rows beneath the new ones.
		pool.Remove( grid.gameObject );
		
		for( int i = 0; i < matchinfo.Count; ++i )
		{
			GameObject child = pool.AddChild( grid.gameObject );
			
			child.GetComponent< MatchTeamBoxItemUI >().Apply( matchinfo[i] );
		}
		
		SetTopBarInfoBySchedule( matchinfo[0].isMatchEnd );

		// The scroll reset and grid layout run after every row has been added, so all new rows are
		// arranged in one pass.
		scrool.ResetPosition();

		grid.Reposition();
	}

	private void SetTopBarInfoBySchedule( bool isMatchEnd )
	{
		int infoTextID = 0;

		if( isMatchEnd )
		{
			infoTextID = 910010;

		}
		else
		{
			infoTextID = 912037;

		}

		UIUtil.SetLabel( label[0], infoTextID );
		UIUtil.SetLabel( label[4], infoTextID );
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true, 0.0f, 0.0f );
		SetActive( false );
	}


}
