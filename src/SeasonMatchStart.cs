/*
 * Decides how a season match is started and sends the start request. Apply stores the scene, and
 * the protocol and season manager are read through that scene, so Apply must come before any other
 * call; Clear drops it. OnStartMatchEx may stop early for relay auto play, a missing match data
 * manager, or a missing quick ticket. Otherwise it sends either the pennant race or the postseason
 * start request with the same arguments.
 */
using UnityEngine;
using System.Collections.Generic;

using Match;
using Manage;

public class SeasonMatchStart
{
    private SeasonScene     scene                       { get; set; }

    private SeasonSceneProtocol sceneProtocol           { get { return scene.sceneProtocol; } }
    private SeasonManager       seasonMgr               { get { return scene.seasonMgr; } }

	public void Apply( SeasonScene scene )
    {
        this.scene = scene;
        
        seasonMgr.ApplyMatchStart();
    }

    public void Clear()
    {
        scene = null;
    }
    
    public void OnCheckPlayerRecharter()
	{
		OnStartMatchEx();
	}

	/// <summary>
	/// Called when the relay message closes; it logs an error if AutoPlaying returns false.
	/// </summary>
	private void OnQuickMatchStart()
	{
		if( SeasonAutoTool.AutoPlaying( seasonMgr.autoPlayCount ) == false )
		{
			Debug.LogError( "CALL OnQuickMatchStart() isEnd -> true" );
		}
	}
       
	private void OnStartMatchEx()
	{
		// Relay with more than one auto play left shows a message, then continues auto play
		// without sending a start request; the auto play's own games start here.
		if (seasonMgr.playType == PlayType.Relay && GameSetting.IsAutoPlaying == false) {
            if(seasonMgr.autoPlayCount > 1)
            {
                MessageUI.Active( 911176, 2.0f, true, false, OnQuickMatchStart, true );
                return;
            }
		}

        var _dataManager_ = seasonMgr.matchDataMgr;
        if( _dataManager_ == null )
        {
            return;
        }

        // Stays 0 in test mode and for non-quick play; quick play replaces it with a ticket's
        // unique ID.
        int userTeamID = 0;
		if( SeasonAutoTool.isTest == true )
		{
		}
		else
		{
			if( seasonMgr.playQuick == true )
			{
				// When quick play has no QuickTicket item, a message box is opened and no request
				// is sent.
				List< ItemData > itemList = Manage.Utility.GetMyItemList( ITEM_EFFECT_CATEGORY.QuickTicket );
				if( itemList.Count <= 0 )
				{
					MessageBoxUI.Open( MsgType.Ok, null, NotiType.Question, 911066, 911068, 0, 0, -1L, -1L, -1L );
					return;
				}

				// The first ticket in the returned list is used; for a list of two tickets, index
				// 0 supplies nUniqueID.
				userTeamID = itemList[ 0 ].nUniqueID;
			}
		}
        
        // Both requests take the same arguments; only the protocol call differs between pennant
        // race and postseason.
        if( seasonMgr.isPennantRace == true )
        {
			sceneProtocol.OnSend_R_SEASON_MATCHSTART( _dataManager_.homeTeamID, _dataManager_.awayTeamID, seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, userTeamID );
        }
        else
        {
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART( _dataManager_.homeTeamID, _dataManager_.awayTeamID, seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, userTeamID );
        }
	}
}
