using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// 경기 씬: 경기 로딩(S10) 후 경기를 진행하고, 경기가 끝나면 들어온 씬으로 돌아갑니다.
///////////////////////////////////////////////////////////////////////////
public class GamePlayScene : MonoBehaviour, IScene
{
	public enum State
	{
		None,
		GameLoad,		// S10: 경기 데이터와 리소스 로딩.
		GamePlay,		// S20: 경기 진행.
		GameExit,		// S30: 경기 종료, 이전 씬으로.
	}

	/////////////////////////////////////////////////////////////////////
	public GamePlaySceneUI sceneUI { get; private set; }
	public GamePlaySceneProtocol sceneProtocol { get; private set; }
	public TStateManager<State> sceneMgr { get; private set; }

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	/////////////////////////////////////////////////////////////////////
	void Start()
	{
		AppScene.Push(this);

		// The scene's own objects: the match camera and the parents the players are placed under.
		new GameObject("GameCamera", typeof(Camera));
		new GameObject("HomePlayer");
		new GameObject("AwayPlayer");
		new GameObject("Judge");
		new GameObject("Bench");

		// UI 는 로딩 상태보다 먼저 있어야 합니다: LoadMatch01 이 sceneUI.CreateModuleUI 를 등록합니다.
		sceneUI = UIBase.MakeUI<GamePlaySceneUI>(gameObject, new UIResc("UI/Match/GamePlaySceneUI"), true);

		sceneProtocol = new GamePlaySceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new TStateManager<State>();
		sceneMgr.Add(State.GameLoad, new GameLoadScene(this));
		sceneMgr.Add(State.GamePlay, new GamePlayState(this));
		sceneMgr.Add(State.GameExit, new GameExitState(this));
		sceneMgr.ChangeState(State.GameLoad);
	}

	void Update()
	{
		if (sceneMgr != null)
			sceneMgr.Update();
	}

	void FixedUpdate()
	{
		if (sceneMgr != null && sceneMgr.currentState == State.GamePlay)
			Match.Instance.FixedUpdate();
	}

	void OnDestroy()
	{
		if (sceneMgr != null)
		{
			// 로딩 중에 떠나면 로더를 멈춥니다.
			GameLoadScene load = sceneMgr.currentObject as GameLoadScene;
			if (load != null)
				load.Break();
			else
				sceneMgr.Destroy();
			sceneMgr = null;
		}

		if (sceneProtocol != null)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		Match.Instance.Destroy();
		Time.timeScale = 1.0f;

		if (sceneUI != null)
		{
			sceneUI.Clear();
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	/////////////////////////////////////////////////////////////////////
	// 로딩 단계: 경기장의 3D 부분 (씬의 카메라, 수비 AI, 사운드, 중계) 을 준비합니다.
	public bool LoadStage()
	{
		if (gameMgr.gameCamera.Initialize() == false)
			return false;
		gameMgr.defenseAIMgr.Initialize();
		gameMgr.gameSound.Initialize();
		gameMgr.commentaryMgr.Initialize();
		return true;
	}

	/////////////////////////////////////////////////////////////////////
	// 로딩 완료: 경기 진행 상태로.
	public void OnLoadFinish()
	{
		sceneMgr.ChangeState(State.GamePlay);
	}

	/////////////////////////////////////////////////////////////////////
	// 경기 포기: 정지 팝업의 나가기 (GameInterface.OnGameExit). 경기는 여기서 끝나고 들어온 씬으로 돌아갑니다;
	// 시즌은 마지막 턴 종료에서 받은 이어하기 정보를 갖고 있습니다.
	private void OnGameExit(params object[] args)
	{
		gameMgr.gameInfo.isMyPause = false;
		gameMgr.SetGameState(StateType.GameExit, true);
	}

	/////////////////////////////////////////////////////////////////////
	// IScene: 경기 중의 뒤로 가기는 받지 않습니다 (메뉴의 경기 포기로만 나갑니다).
	public bool OnBack()
	{
		return false;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}

	///////////////////////////////////////////////////////////////////////////
	// S20: 경기 진행. 경기 매니저를 매 프레임 돌리고, GameExit 상태가 되면 종료 상태로.
	///////////////////////////////////////////////////////////////////////////
	private class GamePlayState : IState
	{
		private GamePlayScene scene;

		public GamePlayState(GamePlayScene _scene)
		{
			scene = _scene;
		}

		public void Enter()
		{
			scene.gameMgr.gameInterface.AttachDelegate("OnGameExit", scene.OnGameExit);
		}

		public void Execute()
		{
			Match.Instance.Update();

			GameManager gameMgr = scene.gameMgr;
			if (gameMgr == null || gameMgr.GetGameState() == StateType.GameExit)
				scene.sceneMgr.ChangeState(State.GameExit);
		}

		public void Exit()
		{
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// S30: 경기 종료. 경기에 들어온 씬(시즌, 번외, 홈런...)으로 돌아갑니다.
	///////////////////////////////////////////////////////////////////////////
	private class GameExitState : IState
	{
		private GamePlayScene scene;

		public GameExitState(GamePlayScene _scene)
		{
			scene = _scene;
		}

		public void Enter()
		{
			// 끝까지 치른 시즌 경기는 시즌에서 경기 종료로 (빠른 경기가 끝날 때처럼); 포기한 경기는 진행 중으로 남습니다.
			GameManager gameMgr = scene.gameMgr;
			SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
			if (Instance.gameMode == GameMode.Season && seasonMgr.status == SeasonStatus.Playing &&
				gameMgr.dataMgr.gameResult != null && gameMgr.gameInfo.IsGameEnd())
				seasonMgr.OnStatus(SeasonStatus.MatchFinish);
			// 끝난 홈런더비는 시즌에서 나머지 라운드를 마칩니다.
			if (seasonMgr.status == SeasonStatus.HRDerbyPlaying && gameMgr.dataMgr.hrDerby != null && gameMgr.dataMgr.hrDerby.info.isEnding)
				seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);

			Time.timeScale = 1.0f;
			AppScene.Back(true);
		}

		public void Execute()
		{
		}

		public void Exit()
		{
		}
	}
}
