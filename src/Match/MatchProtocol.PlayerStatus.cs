/*
 * Handles a match player status packet by reading each side's id and status byte and storing both
 * statuses on the teams. Unless the match runs in NetworkAI mode, each team is then set to player
 * or AI control. The status pair decides whether this client becomes main client, resyncs match
 * state, replies with a Play status, or enters the Wait state. Home checks run before away checks,
 * and a final check when both sides are viewing overrides gameInfo.mainClient.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

namespace Match
{
	public partial class MatchProtocol
	{
		void Recv_E_PLAYER_STATUS(PacketRead reader)
		{
			// Field order is home id, home status, away id, away status; reading out of order
			// would shift every later field.
			int homeId = reader.ReadInt32();
			MatchPlayerStatus homeSt = (MatchPlayerStatus)reader.ReadByte();
			int awayId = reader.ReadInt32();
			MatchPlayerStatus awaySt = (MatchPlayerStatus)reader.ReadByte();
			
			// Statuses are stored before the NetworkAI return, so they are kept in every mode.
			gameMgr.homeTeam.matchPlayerState = homeSt;
			gameMgr.awayTeam.matchPlayerState = awaySt;
			
			if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
				return;
			
			if (homeSt == MatchPlayerStatus.Play)
			{
				gameMgr.homeTeam.controlType = ControlType.Player;
			}
			else
			{
				// Any non-Play side clears mainClient here, but the branches below may set it
				// again, so the last assignment wins.
				gameInfo.mainClient = false;
				gameMgr.homeTeam.controlType = ControlType.AI;
			}
			
			if (awaySt == MatchPlayerStatus.Play)
			{
				gameMgr.awayTeam.controlType = ControlType.Player;
			}
			else
			{
				gameInfo.mainClient = false;
				gameMgr.awayTeam.controlType = ControlType.AI;
			}
			
			if (homeSt == MatchPlayerStatus.Disconnect)
			{
				// Example: home Disconnect and away View sets mainClient to true and resyncs match
				// state.
				if (gameMgr.awayTeam.isControl || awaySt == MatchPlayerStatus.View)
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
				else if (awaySt != MatchPlayerStatus.Init && awaySt != MatchPlayerStatus.Ready)
				{
					// Reached when the away side is past Init and Ready but is neither controlled
					// here nor viewing.
					OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
				}
			}
			else if (homeSt == MatchPlayerStatus.View)
			{
				if (gameMgr.awayTeam.isControl)
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
			}
			else if (homeSt == MatchPlayerStatus.Wait)
			{
				if (gameMgr.awayTeam.isMyTeam)
					gameInfo.mainClient = true;
				
				// Moves into Wait only from None, so a game already under way is not reset.
				if (gameMgr.homeTeam.isMyTeam && gameMgr.GetGameState() == StateType.None)
					gameMgr.SetGameState(StateType.Wait, true);
			}
			else if (homeSt != MatchPlayerStatus.Play)
			{
				if (gameMgr.awayTeam.isMyTeam)
					gameInfo.mainClient = true;
			}
			
			if (awaySt == MatchPlayerStatus.Disconnect)
			{
				if (gameMgr.homeTeam.isControl || homeSt == MatchPlayerStatus.View)
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
				else if (homeSt != MatchPlayerStatus.Init && homeSt != MatchPlayerStatus.Ready)
				{
					OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
				}
			}
			else if (awaySt == MatchPlayerStatus.View)
			{
				if (gameMgr.homeTeam.isControl)
				{
					gameInfo.mainClient = true;
					gameMgr.OnSynchMatchState();
				}
			}
			else if (awaySt == MatchPlayerStatus.Wait)
			{
				if (gameMgr.homeTeam.isMyTeam)
					gameInfo.mainClient = true;
				
				if (gameMgr.awayTeam.isMyTeam && gameMgr.GetGameState() == StateType.None)
					gameMgr.SetGameState(StateType.Wait, true);
			}
			else if (awaySt != MatchPlayerStatus.Play)
			{
				if (gameMgr.homeTeam.isMyTeam)
					gameInfo.mainClient = true;
			}
			
			// When both sides view, only the client whose team is home stays main client.
			if (homeSt == MatchPlayerStatus.View && awaySt == MatchPlayerStatus.View)
			{
				gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
				gameMgr.OnSynchMatchState();
			}
		}
	}
}
