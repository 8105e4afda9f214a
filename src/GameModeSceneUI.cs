using UnityEngine;
using System;

/// <summary>
/// The mode hub's screen: one button a mode (season, versus, turn versus, homerun), each reported through
/// onClickMode with the scene it leads to.
/// </summary>
public class GameModeSceneUI : UIBase
{
	public Action<SceneType> onClickMode { get; set; }

	public void OnSeason()
	{
		OnClickMode(SceneType.SeasonScene);
	}

	public void OnVersus()
	{
		OnClickMode(SceneType.VersusScene);
	}

	public void OnTurnVersus()
	{
		OnClickMode(SceneType.TurnVersusScene);
	}

	public void OnHomerun()
	{
		OnClickMode(SceneType.HomerunScene);
	}

	private void OnClickMode(SceneType type)
	{
		if (onClickMode != null)
		{
			onClickMode(type);
		}
	}
}
