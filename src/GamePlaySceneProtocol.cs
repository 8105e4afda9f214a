/*
 * This class routes network messages for the match scene. Initialize registers this instance's
 * OnRecvMessage as the network receive callback. The switch handles six answers itself and passes
 * every other type to GlobalProtocol. Destroy registers GlobalProtocol's handler again, so Destroy
 * must follow Initialize or packets keep arriving here. The send and receive methods hand the work
 * to Net.GProtocol; only the home-run derby match end and the turn-versus inning end answers move
 * the game state on.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

/// <summary>
/// The match scene's messages: what GameKeeper reports during a match (set as its callbacks by
/// GameLoadScene) and the answers to them. Other messages go to GlobalProtocol.
/// </summary>
public class GamePlaySceneProtocol : IProtocol
{
	/// <summary>
	/// The GlobalProtocol handler is cached in this static on the first Destroy, so later match
	/// scenes hand back the same delegate instead of a new one each time.
	/// </summary>
	static NetworkCallBack.OnRecvMessage _sOnReadyRecvMessage = null;

	GamePlayScene scene { get; set; }
	/// <summary>
	/// Read on each use, so a match torn down between messages yields null; the receive methods
	/// check for that.
	/// </summary>
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	NetworkManager netMgr { get { return NetworkManager.Inst; } }

	public bool Initialize(IScene obj)
	{
		// A scene of another type logs an error and returns false before any callback is
		// registered, leaving the network receive callback untouched.
		scene = obj as GamePlayScene;
		if (null == scene) { Debug.LogError("invalid arg[ IScene ]"); return false; }

		// From here until Destroy, every received packet goes to this instance first.
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		// The ?? creates the delegate only when the static is still null, then registers it,
		// restoring the global receive path.
		netMgr.CallBackRecv((_sOnReadyRecvMessage = _sOnReadyRecvMessage ?? new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage)));
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
		// Only these six answers are handled here; any other type, including ones handled
		// globally, falls to the default so it keeps working during a match.
		case PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE: OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader); break;
		case PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE: OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader); break;
		case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART: OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader); break;
		case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND: OnRecv_A_SEASON_HRDERBY_MATCHEND(reader); break;
		case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END: OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader); break;
		case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE: OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader); break;

		default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	//////////////////////////////////////////////////////////////////// Season
	public Net.Result OnSend_R_SEASON_INGAME_INNING_CHANGE(GameKeeper gKeeper)
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE(gKeeper);
	}

	void OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader)
	{
		// With no GameManager, the answer is still read and given a null keeper.
		Net.GProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader, gameMgr != null ? gameMgr.gameKeeper : null);
	}

	public Net.Result OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList);
	}

	void OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader)
	{
		// The team type returned by the receive call is not used here.
		FieldType teamType;
		Net.GProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader, gameMgr, out teamType);
	}

	public Net.Result OnSend_N_SEASON_INGAME_TURNEND(GameKeeper gKeeper)
	{
		return Net.GProtocol.OnSend_N_SEASON_INGAME_TURNEND(gKeeper);
	}

	public Net.Result OnSend_N_SEASON_PLAYTYPE(PlayType type)
	{
		return Net.GProtocol.OnSend_N_SEASON_PLAYTYPE(type);
	}

	//////////////////////////////////////////////////////////////////// Season HomerunDerby
	public Net.Result OnSend_R_SEASON_HRDERBY_MATCHSTART()
	{
		return Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
	}

	void OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
	{
		Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);
	}

	public Net.Result OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
	{
		return Net.GProtocol.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
	}

	public Net.Result OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
	{
		return Net.GProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
	}

	public Net.Result OnSend_R_SEASON_HRDERBY_MATCHEND()
	{
		return Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
	}

	// The round's end answered: the derby goes on with its match info (the draw played again, or the
	// next round's game); a derby over waits to leave the match.
	void OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
	{
		// A failed answer or a missing GameManager leaves the state unchanged; otherwise
		// hrDerby.info.isEnding, read after the answer is parsed, picks Wait over MatchInfo.
		if (Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader).isOK && gameMgr != null)
			gameMgr.SetGameState(gameMgr.dataMgr.hrDerby.info.isEnding ? StateType.Wait : StateType.MatchInfo);
	}

	//////////////////////////////////////////////////////////////////// TurnVersus
	public Net.Result OnSend_R_TURNVERSUS_MATCH_INNING_END(GameKeeper gKeeper)
	{
		// The game number is passed as uint, and the whole GameManager goes with it.
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INNING_END((uint)gKeeper.gameNo, gameMgr);
	}

	void OnRecv_A_TURNVERSUS_MATCH_INNING_END(PacketRead reader)
	{
		// A fresh reward is filled by reference, so isMatchEnd below reflects only this answer.
		MatchReward matchReward = new MatchReward();
		Net.Result n = Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader, ref matchReward);
		// The packet is parsed before this check, so it is read even when the match is gone, and
		// nothing else happens.
		if (gameMgr == null)
			return;
		if (n.isOK == false)
		{
			// On a failed answer an alert shows the result's text, and the game exits instead of
			// going on to the next turn.
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(914000), n.ToString());
			gameMgr.SetGameState(StateType.GameExit);
			return;
		}

		// The turn's result shows (the match's at its end), then the game goes back to the turn-versus screen.
		gameMgr.SetGameState(matchReward.isMatchEnd ? StateType.GameEnd : StateType.ChangeInning);
	}

	public Net.Result OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(isAway, changeList);
	}

	void OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(PacketRead reader)
	{
		FieldType teamType;
		Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader, gameMgr, out teamType);
	}

	public Net.Result OnSend_N_TURNVERSUS_MATCH_TURN_END(GameKeeper gKeeper)
	{
		return Net.GProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END(gKeeper);
	}

	//////////////////////////////////////////////////////////////////// HomerunMode
	public Net.Result OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
	{
		return Net.GProtocol.OnSend_N_HOMERUNMODE_DATA(point, isHomerun, combo, distance);
	}
}
