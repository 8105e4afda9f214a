using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves to the screen that a link code names. AppMoveTBL maps a link (type, sub type) to a scene
/// and its sub-scene; a link to the scene already shown only changes its sub-scene.
/// </summary>
public static class AppMove
{
	public static void Initialize()
	{
	}

	public static void Destory()
	{
	}

	public static void Action(int linkType, int linkSubType = 0)
	{
		AppMoveData data = Find(linkType, linkSubType);
		if (data == null)
		{
			Debug.LogWarningFormat("[AppMove] No move for link {0}:{1}", linkType, linkSubType);
			return;
		}

		Move((SceneType)data.sceneType, data.sceneSubType);
	}

	/// <summary>
	/// Moves to the screen that shows the given UI: the badge info is the team manage scene's
	/// badge page.
	/// </summary>
	public static void Action(UI ui)
	{
		if (ui == UI.BadgeInfoUI)
			Move(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Badge);
		else
			Debug.LogWarningFormat("[AppMove] No move for UI {0}", ui);
	}

	private static void Move(SceneType sceneType, int sceneSubType)
	{
		if (AppScene.scene != null && AppScene.sceneType == sceneType)
		{
			AppScene.scene.OnMove(sceneSubType);
			return;
		}

		AppScene.Load(sceneType, sceneSubType, false);
	}

	/// <summary>
	/// True when the link leads to the given scene and sub-scene.
	/// </summary>
	public static bool IsEqualScene(int linkType, int linkSubType, SceneType scene, int subScene)
	{
		AppMoveData data = Find(linkType, linkSubType);
		if (data == null)
			return false;

		return data.sceneType == (int)scene && data.sceneSubType == subScene;
	}

	private static AppMoveData Find(int linkType, int linkSubType)
	{
		List<AppMoveData> lstData = AppMoveTBL.GetList();
		if (lstData == null)
			return null;

		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].linkType == linkType && lstData[i].linkSubType == linkSubType)
				return lstData[i];
		}
		return null;
	}
}
