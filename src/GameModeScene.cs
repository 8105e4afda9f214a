using UnityEngine;

/// <summary>
/// The play-mode hub the lobby's play button opens: each mode button leads to that mode's scene.
/// </summary>
public class GameModeScene : MonoBehaviour, IScene
{
	public GameModeSceneUI sceneUI { get; private set; }

	void Start()
	{
		AppScene.Push(this);

		// The hub's screen has no entry of its own in MainUI's list; it lives on the scene's object.
		sceneUI = gameObject.AddComponent<GameModeSceneUI>();
		sceneUI.onClickMode = OnClickMode;

		MainTopUI.Active(false);
		MainBottomUI.Active(MainBottomUI.Type.Default);
	}

	public bool OnBack()
	{
		return false;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}

	void OnClickMode(SceneType type)
	{
		AppScene.Load(type);
	}
}
