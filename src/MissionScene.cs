using System;
using UnityEngine;

/// <summary>
/// The mission scene: the lobby and its daily missions, achievements, collection, club missions
/// and trophy room.
/// </summary>
public class MissionScene : MonoBehaviour, IScene
{
	public MissionSceneUI sceneUI { get; private set; }

	public MissionSceneProtocol sceneProtocol { get; private set; }

	public TSceneManager<MissionSubScene.Type> sceneMgr { get; private set; }

	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy()
	{
		if (sceneProtocol != null)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		if (sceneMgr != null)
		{
			sceneMgr.Destroy();
			sceneMgr = null;
		}

		if (sceneUI != null)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	void Update()
	{
		if (sceneMgr != null)
			sceneMgr.Update();
	}

	/// <summary>
	/// The protocol exists before the first screen is entered, since each screen asks for its data
	/// on Enter.
	/// </summary>
	bool Initialize()
	{
		sceneUI = MainUI.ActiveUI<MissionSceneUI>(UI.MissionScene, new UIResc("UI/Mission/MissionSceneUI"));

		sceneProtocol = new MissionSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new TSceneManager<MissionSubScene.Type>();
		sceneMgr.Initialize();
		sceneMgr.Add(MissionSubScene.Type.Lobby, new MissionLobby(this, true, true));
		sceneMgr.Add(MissionSubScene.Type.Mission, new DailyMission(this, false, true));
		sceneMgr.Add(MissionSubScene.Type.Achievement, new Achievement(this, false, true));
		sceneMgr.Add(MissionSubScene.Type.Collection, new Collection(this, false, true));
		sceneMgr.Add(MissionSubScene.Type.ClubMission, new ClubMission(this, false, true));
		sceneMgr.Add(MissionSubScene.Type.TrophyRoom, new TrophyRoom(this, false, true));

		StateChange((MissionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);
		return true;
	}

	/// <summary>
	/// Back leaves a screen for the one before it; from the lobby it is not handled here.
	/// </summary>
	public bool OnBack()
	{
		if (sceneMgr == null)
			return false;

		MissionSubScene current = sceneMgr.currentObject as MissionSubScene;
		if (current != null && current.OnBack())
			return true;

		return sceneMgr.Return();
	}

	public bool OnMove(int subScene)
	{
		if (sceneMgr == null)
			return false;

		StateChange((MissionSubScene.Type)subScene);
		return true;
	}

	/// <summary>
	/// A type that is not one of the screens opens the lobby.
	/// </summary>
	public void StateChange(MissionSubScene.Type type)
	{
		if (sceneMgr.Change(type) == false && sceneMgr.currentObject == null)
			sceneMgr.Change(MissionSubScene.Type.Lobby, true);
	}
}
