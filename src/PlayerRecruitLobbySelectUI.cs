using UnityEngine;

/// <summary>
/// The recruit lobby's three entries (auction, scout, player piece), one item each, whose taps go
/// to onClickScene.
/// </summary>
public class PlayerRecruitLobbySelectUI : UIBase
{
	[SerializeField]	PlayerRecruitLobbyItemUI[]	uiItems;

	public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }

	/// <summary>
	/// Item i shows ButtonType i.
	/// </summary>
	public void Apply()
	{
		for (int i = 0; i < uiItems.Length && i < (int)PlayerRecruitLobbySceneUI.ButtonType.Max; ++i)
		{
			if (uiItems[i] == null)
				continue;
			uiItems[i].onClickScene = OnClickScene;
			uiItems[i].Apply((PlayerRecruitLobbySceneUI.ButtonType)i);
		}
	}

	public void OnClickScene(PlayerRecruitLobbySceneUI.ButtonType type)
	{
		if (onClickScene != null)
			onClickScene(type);
	}
}
