/*
 * Holds two alternate presentations of a match's situation record, a text view and a visual view,
 * and switches between them. Apply wires both children's clicks to OnClickRecord, initializes and
 * fills them, then shows the text view outside a game and the visual view during one. A click
 * while in game hides this whole panel instead of switching views.
 */
using UnityEngine;

public class MatchSituationRecordUI : UIBase 
{
	public enum Record
	{
		None = -1,
		Text,
		View,
	}

	#region SerializeField
	[SerializeField]
	MatchSituationTextUI uiMatchText;
	[SerializeField]
	MatchSituationViewUI uiMatchView;
	#endregion
	/// <summary>
	/// Set by each Apply call and read by OnClickRecord to choose between switching views and
	/// closing.
	/// </summary>
	bool isInGame = false;

	#region public method
	public override void Init ()
	{
		base.Init ();
	}

	public override void Clear ()
	{
		base.Clear ();
	}

	public void Apply( Match.GameSituation situation , TeamRecord teamRec , TeamRecord otherRec , 
	                  string awayTeam , string homeTeam , bool isInGame )
	{
		this.isInGame = isInGame;

		if( uiMatchText != null )
		{
			uiMatchText.onClickButton = OnClickRecord;
			uiMatchText.Init();
			uiMatchText.Apply( situation , teamRec , otherRec );
		}
		if( uiMatchView != null )
		{
			uiMatchView.onClickButton = OnClickRecord;
			uiMatchView.Init();
			uiMatchView.Apply( situation, awayTeam , homeTeam, isInGame );
		}

		SetActiveMainRecord( isInGame == false );
	}

	/// <summary>
	/// Assumes uiMatchText is assigned; Apply checks it for null, but this does not.
	/// </summary>
	public void RefreshTextUI( )
	{
		uiMatchText.RefreshSort();
	}
	#endregion
	void OnClickRecord( Record type)
	{
		if( isInGame )
		{
			UIUtil.SetActive( this.gameObject , false );
			return;
		}

		switch( type )
		{
		case Record.Text:
			SetActiveMainRecord( true );
			break;
		case Record.View:
			SetActiveMainRecord( false );
			break;
		}
	}

	void SetActiveMainRecord( bool isActive )
	{
		if( uiMatchText!= null )
		{
			UIUtil.SetActive( uiMatchText , isActive );
		}

		if( uiMatchView != null )
		{	
			// The notice scroll is switched on at every toggle, even when the view is about to be
			// hidden.
			uiMatchView.SetActiveNoticeScroll( true );
			// Exactly one of the two children ends up active.
			UIUtil.SetActive( uiMatchView , isActive == false );
		}
	}
}
