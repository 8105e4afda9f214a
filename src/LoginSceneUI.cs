using UnityEngine;

/// <summary>
/// The login screen: the current step's message, the patch progress, and the enter-game button
/// shown once the account is logged in.
/// </summary>
public class LoginSceneUI : UIBase
{
	[SerializeField]
	private UILabel		label_State		= null;
	[SerializeField]
	private UILabel		label_Patch		= null;
	[SerializeField]
	private GameObject	goEnterGame		= null;

	/// <summary> The enter-game button's action, set by the scene. </summary>
	public System.Action	onEnterGame		{ get; set; }

	public void UpdateStateMsg(string msg)
	{
		label_State.text = msg;
	}

	/// <summary>
	/// percent runs from 0 to 100.
	/// </summary>
	public void UpdatePatch(float percent)
	{
		label_Patch.text = string.Format("{0:0}%", percent);
	}

	public void UpdateEnterGame()
	{
		goEnterGame.SetActive(true);
	}

	public void OnClick_EnterGame()
	{
		if (onEnterGame != null)
			onEnterGame();
	}
}
