/*
 * Sets the title bar above the season match result pages. Init builds a MatchTopTitleUI under
 * root_title, and Apply maps the three result pages to one title routine. That routine picks the
 * main title from the all-star flag, the match number or the series type, and the subtitle from
 * the play mode. Calls made before Init or after Clear change nothing, because uiTitle is null
 * then.
 */
using UnityEngine;
using Season;

public class SeasonMatchTopTitleUI : UIBase
{
	[SerializeField]
	private GameObject			root_title;
	[SerializeField]
	private MatchTopTitleUI		prefab_title;

	public MatchTopTitleUI uiTitle { get; private set; }

	public override void Init()
	{
		base.Init();

		uiTitle = MakeUI<MatchTopTitleUI>( root_title, new UIResc( "UI/00_Match/SeasonMatchTopTitleUI", prefab_title ), true, false );
	}

	public override void Clear()
	{
		uiTitle = null;

		base.Clear();
	}

	public void Apply( SeasonManager sMgr, SeasonMatchResultScene.Page page )
	{
		// All three listed pages give the same title; any other page value leaves the title as it
		// was.
		switch( page )
		{
			case SeasonMatchResultScene.Page.ResultView:	SetResultTitle( sMgr );	break;
			case SeasonMatchResultScene.Page.RewardPick:	SetResultTitle( sMgr );	break;
			case SeasonMatchResultScene.Page.RewardView:	SetResultTitle( sMgr );	break;
		}
	}

	private void SetResultTitle( SeasonManager sMgr )
	{
		if( uiTitle == null )
		{
			return;
		}

		if( sMgr.isPennantRace == true )
		{
			string name = string.Empty;

			MatchPlay play = sMgr.GetUserMatchPlay();
			// The all-star string is used only when a user match play exists and is flagged
			// all-star; otherwise the round name comes from the user's match number.
			if( play != null && play.isAllStar == true )
			{
				name = Manage.Utility.GetString( 911810 );	
			}
			else
			{
				name = Season.App.Utility.GetSeasonRoundName( sMgr.GetUserMatchNo() );
			}

			uiTitle.ApplyMainTitle( name );
			uiTitle.ApplySubTitle( Manage.Utility.GetString( 900422 ),	Manage.Utility.GetString( GetStringIDByPlayType( sMgr ) ) );
		}
		else
		{
			// Outside the pennant race the main title comes from the series type, and the subtitle
			// uses a different prefix string.
			uiTitle.ApplyMainTitle( Season.App.Utility.GetSeasonSeriesName( sMgr.seriesType ) );
			uiTitle.ApplySubTitle( Manage.Utility.GetString( 900423 ),	Manage.Utility.GetString( GetStringIDByPlayType( sMgr ) ) );
		}
	}

	/// <summary>
	/// Manual and the fallback share one ID, so only non-quick Relay gets 910952; for example,
	/// quick Relay returns 910950 and Manual returns 910951.
	/// </summary>
	private int	GetStringIDByPlayType( SeasonManager sMgr )
	{
		// 퀵부터 체크해줘야함.
		if( sMgr.playQuick == true )					return 910950;
		if( sMgr.playType == Match.PlayType.Manual )	return 910951;
		if( sMgr.playType == Match.PlayType.Relay )		return 910952;
		return 910951;
	}
}
