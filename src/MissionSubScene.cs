using System;
using UnityEngine;

/// <summary>
/// Base for the mission scene's screens; the Type value is also the screen's slot in MissionSceneUI
/// and the id passed to AppScene.
/// </summary>
public class MissionSubScene : TSceneManager<MissionSubScene.Type>.IScene
{
	public enum Type
	{
		Lobby,
		Mission,
		Achievement,
		Collection,
		ClubMission,
		TrophyRoom,
	}

	public MissionScene scene { get; private set; }

	public MissionSceneUI sceneUI { get { return scene.sceneUI; } }

	public MissionSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

	public Type sceneType { get; private set; }

	/// <summary>
	/// A root screen clears the back history; a back screen is returned to by OnBack.
	/// </summary>
	public bool isRootScene { get; private set; }

	public bool isBackScene { get; private set; }

	public MissionSubScene(MissionScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public virtual void Enter()
	{
	}

	public virtual void Exit()
	{
	}

	public virtual void Execute()
	{
	}

	public virtual bool OnBack()
	{
		return false;
	}
}
