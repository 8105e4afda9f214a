using System.Collections.Generic;
using UnityEngine;
using Net;

/// <summary>
/// Receives the season messages while the season scene is loaded and moves the scene on from
/// each reply; hands the receiver back to GlobalProtocol when destroyed.
/// </summary>
public class SeasonSceneProtocol : IProtocol
{
	static NetworkCallBack.OnRecvMessage _sOnReadyRecvMessage = null;

	SeasonScene scene { get; set; }
	SeasonSceneManager sceneMgr { get { return scene.sceneMgr; } }
	NetworkManager netMgr { get { return NetworkManager.Inst; } }
	SeasonManager seasonMgr { get { return SeasonManager.Inst; } }

	/// <summary>
	/// Null unless the main sub-scene is the current one, so a reply only updates the screen that
	/// is showing.
	/// </summary>
	SeasonMainScene mainScene { get { return (SeasonSubScene.Type.SeasonMain == sceneMgr.currentState ? sceneMgr.currentObject as SeasonMainScene : null); } }

	public bool Initialize(IScene obj)
	{
		scene = obj as SeasonScene;
		if (null == scene) { Debug.LogError("invalid arg[ IScene ]"); return false; }

		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv((_sOnReadyRecvMessage = _sOnReadyRecvMessage ?? new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage)));
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		// A reply that arrives after the scene is gone goes to GlobalProtocol.
		if (scene == null) {
			GlobalProtocol.OnRecvMessage(pType, reader);
			return;
		}

		switch (pType)
		{
		case PROTOCOL_TYPE.A_SEASON_INFO:				OnRecv_A_SEASON_INFO(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_LIST:				OnRecv_A_SEASON_LIST(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_START:				OnRecv_A_SEASON_START(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_RECORD_I:			OnRecv_A_SEASON_RECORD_I(reader);			break;
		case PROTOCOL_TYPE.A_SEASON_RECORD_AI:			OnRecv_A_SEASON_RECORD_AI(reader);			break;
		case PROTOCOL_TYPE.A_SEASON_ROUND:				OnRecv_A_SEASON_ROUND(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO:	OnRecv_A_SEASON_POSTSEASON_INFO(reader);	break;
		case PROTOCOL_TYPE.A_SEASON_MATCHSTART:			OnRecv_A_SEASON_MATCHSTART(reader);			break;
		case PROTOCOL_TYPE.A_SEASON_MATCHEND:			OnRecv_A_SEASON_MATCHEND(reader);			break;
		case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND:OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader);break;
		case PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD:	OnRecv_A_SEASON_POSTSEASON_REWARD(reader);	break;
		case PROTOCOL_TYPE.A_SEASON_REWARD:				OnRecv_A_SEASON_REWARD(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_MISSION_LIST:		OnRecv_A_SEASON_MISSION_LIST(reader);		break;
		case PROTOCOL_TYPE.A_SEASON_ALLSTAR_START:		OnRecv_A_SEASON_ALLSTAR_START(reader);		break;
		case PROTOCOL_TYPE.A_SEASON_ALLSTAR_END:		OnRecv_A_SEASON_ALLSTAR_END(reader);		break;
		case PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO:		OnRecv_A_SEASON_HRDERBY_INFO(reader);		break;
		case PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD:		OnRecv_A_SEASON_HRDERBY_LOAD(reader);		break;
		case PROTOCOL_TYPE.A_SEASON_HRDERBY_END:		OnRecv_A_SEASON_HRDERBY_END(reader);		break;
		case PROTOCOL_TYPE.A_SEASON_EXIT:				OnRecv_A_SEASON_EXIT(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_END:				OnRecv_A_SEASON_END(reader);				break;
		case PROTOCOL_TYPE.A_SEASON_BREAKTIME:			OnRecv_A_SEASON_BREAKTIME(reader);			break;

		// Any type not handled here goes to GlobalProtocol, so shared messages still work in this
		// scene.
		default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	//---------------------------------------------------------------------
	// Load : info -> my records -> AI records -> schedule
	//---------------------------------------------------------------------
	public void OnSend_R_SEASON_INFO()			{ GProtocol.OnSend_R_SEASON_INFO(); }
	public void OnSend_R_SEASON_RECORD_I()		{ GProtocol.OnSend_R_SEASON_RECORD_I(); }
	public void OnSend_R_SEASON_RECORD_AI()		{ GProtocol.OnSend_R_SEASON_RECORD_AI(); }
	public void OnSend_R_SEASON_POSTSEASON_INFO()	{ GProtocol.OnSend_R_SEASON_POSTSEASON_INFO(); }

	void OnRecv_A_SEASON_INFO(PacketRead reader)
	{
		Result n = GProtocol.OnRecv_A_SEASON_INFO(reader);
		// No season yet (client code 1001) and a finished one (1002) come back with the status
		// set to Create or Ending; only other codes stop here.
		if (n.isOK == false && n.client != 1001 && n.client != 1002) {
			return;
		}
		switch (seasonMgr.status) {
		case SeasonStatus.Create:
			// No season yet: the levels on offer are asked for, then the create screen opens.
			GProtocol.OnSend_R_SEASON_LIST();
			break;
		case SeasonStatus.Ending:
			scene.OnMoveMain(MsgID.Ok);
			break;
		default:
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
			break;
		}
	}

	void OnRecv_A_SEASON_LIST(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_LIST(reader).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonCreate, true);
		}
	}

	void OnRecv_A_SEASON_RECORD_I(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_RECORD_I(reader).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
		}
	}

	void OnRecv_A_SEASON_RECORD_AI(PacketRead reader)
	{
		bool isLast;
		Result n = GProtocol.OnRecv_A_SEASON_RECORD_AI(reader, out isLast);
		// The AI records come in several replies; the load goes on after the last one.
		if (n.isOK && isLast) {
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
		}
	}

	void OnRecv_A_SEASON_ROUND(PacketRead reader)
	{
		bool isLast;
		GProtocol.OnRecv_A_SEASON_ROUND(reader, out isLast);
	}

	void OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
	{
		// The post-season is known now, so the season moves on into its series.
		if (GProtocol.OnRecv_A_SEASON_POSTSEASON_INFO(reader).isOK) {
			scene.OnNextRound(false);
		}
	}

	//---------------------------------------------------------------------
	// Create / exit / end
	//---------------------------------------------------------------------
	public void OnSend_R_SEASON_START(SeasonSetInfo setInfo)	{ GProtocol.OnSend_R_SEASON_START(setInfo); }
	public void OnSend_R_SEASON_EXIT()							{ GProtocol.OnSend_R_SEASON_EXIT(); }
	public void OnSend_R_SEASON_REWARD()						{ GProtocol.OnSend_R_SEASON_REWARD(); }
	public void OnSend_R_SEASON_END()							{ GProtocol.OnSend_R_SEASON_END(); }

	void OnRecv_A_SEASON_START(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_START(reader).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
		}
	}

	void OnRecv_A_SEASON_EXIT(PacketRead reader)
	{
		// The season is given up: it is loaded again from the start, which offers a new one.
		if (GProtocol.OnRecv_A_SEASON_EXIT(reader).isOK) {
			seasonMgr.OnStatus(SeasonStatus.Load_Info);
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
		}
	}

	void OnRecv_A_SEASON_END(PacketRead reader)
	{
		int seriesType;
		// The season is over: the next visit loads it again from the start, which offers a new one.
		if (GProtocol.OnRecv_A_SEASON_END(reader, out seriesType).isOK) {
			seasonMgr.Cleanup();
			seasonMgr.OnStatus(SeasonStatus.None);
			scene.OnMoveMain(MsgID.Ok);
		}
	}

	void OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_BREAKTIME(reader).isOK && mainScene != null) {
			mainScene.RefreshMainInfo();
		}
	}

	//---------------------------------------------------------------------
	// Match
	//---------------------------------------------------------------------
	public void OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayPart playStyle, int passInning, int uItemID)
	{
		GProtocol.OnSend_R_SEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
	}

	public void OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayPart playStyle, int passInning, int uItemID)
	{
		GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
	}

	public void OnSend_R_SEASON_MATCHEND()				{ GProtocol.OnSend_R_SEASON_MATCHEND(); }
	public void OnSend_R_SEASON_POSTSEASON_MATCHEND()	{ GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND(); }

	public void OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int startRoundIndex)
	{
		GProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, startRoundIndex);
	}

	public void OnSend_R_SEASON_POSTSEASON_REWARD()		{ GProtocol.OnSend_R_SEASON_POSTSEASON_REWARD(); }
	public void OnSend_R_SEASON_MISSION_LIST()			{ GProtocol.OnSend_R_SEASON_MISSION_LIST(); }

	void OnRecv_A_SEASON_MATCHSTART(PacketRead reader)
	{
		int usedItemID = 0;
		if (GProtocol.OnRecv_A_SEASON_MATCHSTART(reader, ref usedItemID).isOK) {
			scene.OnMatchStart();
		}
	}

	void OnRecv_A_SEASON_MATCHEND(PacketRead reader)
	{
		SeasonMatchResult info = new SeasonMatchResult();
		if (GProtocol.OnRecv_A_SEASON_MATCHEND(reader, ref info).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
		}
	}

	void OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader)
	{
		SeasonMatchResult info = new SeasonMatchResult();
		if (GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader, ref info).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
		}
	}

	void OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_POSTSEASON_REWARD(reader).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
		}
	}

	void OnRecv_A_SEASON_REWARD(PacketRead reader)
	{
		// The pennant's awards are given and the series after it is known: the season moves on
		// into the post-season or to its finish.
		if (GProtocol.OnRecv_A_SEASON_REWARD(reader).isOK) {
			scene.OnNextRound(true);
		}
	}

	void OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_MISSION_LIST(reader).isOK && mainScene != null) {
			mainScene.RefreshMission();
		}
	}

	//---------------------------------------------------------------------
	// All-star game
	//---------------------------------------------------------------------
	public void OnSend_N_SEASON_ALLSTAR_SKIP()	{ GProtocol.OnSend_N_SEASON_ALLSTAR_SKIP(); }
	public void OnSend_R_SEASON_ALLSTAR_END()	{ GProtocol.OnSend_R_SEASON_ALLSTAR_END(); }

	public void OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayPart playStyle, int passInning, int uItemID)
	{
		GProtocol.OnSend_R_SEASON_ALLSTAR_START(playType, playStyle, passInning, uItemID);
	}

	void OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader)
	{
		int usedItemID = 0;
		if (GProtocol.OnRecv_A_SEASON_ALLSTAR_START(reader, ref usedItemID).isOK) {
			scene.OnMatchStart();
		}
	}

	void OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader)
	{
		SeasonMatchResult info = new SeasonMatchResult();
		if (GProtocol.OnRecv_A_SEASON_ALLSTAR_END(reader, ref info).isOK) {
			// The all-star break is a round of the schedule: the season goes on with the next one.
			seasonMgr.Next(SeasonSeries.PennantRace, seasonMgr.seasonInfo.roundIndex + 1);
			sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
		}
	}

	//---------------------------------------------------------------------
	// Home-run derby
	//---------------------------------------------------------------------
	public void OnSend_R_SEASON_HRDERBY_INFO()	{ GProtocol.OnSend_R_SEASON_HRDERBY_INFO(); }
	public void OnSend_R_SEASON_HRDERBY_LOAD()	{ GProtocol.OnSend_R_SEASON_HRDERBY_LOAD(); }
	public void OnSend_R_SEASON_HRDERBY_END()	{ GProtocol.OnSend_R_SEASON_HRDERBY_END(); }

	void OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
	{
		// With the derby known (to be played, or played to its end), the start box opens.
		Result n = GProtocol.OnRecv_A_SEASON_HRDERBY_INFO(reader);
		if ((n.isOK || n.client == RInformation.SEASON_COMMON_HRDERBY_PLAY) && seasonMgr.isValidHRDerby) {
			scene.OnHRDerbyOpen();
		}
	}

	void OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
	{
		if (GProtocol.OnRecv_A_SEASON_HRDERBY_LOAD(reader).isOK) {
			scene.OnHRDerbyStart();
		}
	}

	void OnRecv_A_SEASON_HRDERBY_END(PacketRead reader)
	{
		List<ItemUnit> rewards = new List<ItemUnit>();
		if (GProtocol.OnRecv_A_SEASON_HRDERBY_END(reader, ref rewards).isOK) {
			sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyResult, true);
		}
	}
}
