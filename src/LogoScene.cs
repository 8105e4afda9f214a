using System.Collections;
using UnityEngine;

/// <summary>
/// The first scene: sets the app up, shows the three splash logos one after another, then loads
/// the login scene.
/// </summary>
public class LogoScene : MonoBehaviour, IScene
{
	/// <summary>
	/// Seconds each logo stays on screen.
	/// </summary>
	private const float LOGO_TIME = 1.0f;

	public LogoSceneSeq		logoSeq		{ get; private set; }

	void Start()
	{
		AppMaster.Initialize();
		// The settings kept from the last run come back once the config is set.
		GameSetting.LoadSetting();

		AppScene.Push(this);

		StartCoroutine(PlayLogo());
	}

	private IEnumerator PlayLogo()
	{
		for (logoSeq = LogoSceneSeq.Google; logoSeq < LogoSceneSeq.End; ++logoSeq)
		{
			Debug.LogFormat("[LogoScene] Logo {0}", logoSeq);
			yield return new WaitForSeconds(LOGO_TIME);
		}

		Debug.LogFormat("[LogoScene] {0}", logoSeq);
		AppScene.Load(SceneType.LoginScene, false);
	}

	/// <summary>
	/// Back is ignored while the logos play.
	/// </summary>
	public bool OnBack()
	{
		return true;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}
}
