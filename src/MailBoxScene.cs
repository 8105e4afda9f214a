using System;
using UnityEngine;

/// <summary>
/// The mailbox scene: mail, inventory and item exchange tabs.
/// </summary>
public class MailBoxScene : MonoBehaviour, IScene
{
	public MailBoxSceneUI sceneUI { get; private set; }

	public MailBoxSceneProtocol sceneProtocol { get; private set; }

	public MailBoxSceneManager sceneMgr { get; private set; }

	private void Start()
	{
		AppScene.Push(this);
		this.Initialize();
	}

	private void OnDestroy()
	{
		if (this.sceneProtocol != null)
		{
			this.sceneProtocol.Destroy();
			this.sceneProtocol = null;
		}
		if (this.sceneMgr != null)
		{
			this.sceneMgr.Destroy();
			this.sceneMgr = null;
		}
		if (this.sceneUI != null)
		{
			this.sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	private void Update()
	{
		if (this.sceneMgr != null)
		{
			this.sceneMgr.Update();
		}
	}

	/// <summary>
	/// The protocol exists before the first tab is entered, since the mail tab asks for its list on
	/// Enter.
	/// </summary>
	private bool Initialize()
	{
		this.sceneProtocol = new MailBoxSceneProtocol();
		this.sceneProtocol.Initialize(this);
		this.sceneMgr = new MailBoxSceneManager();
		this.sceneMgr.Initialize(this);
		this.sceneUI = MainUI.ActiveUI<MailBoxSceneUI>(UI.MailBoxScene, new UIResc("NGUI/Contract/UI_MailBoxScene"));
		if (this.sceneUI != null)
		{
			this.sceneUI.stateChangeAction = this.StateChange;
		}
		MainBottomUI.Active(MainBottomUI.Type.Default);
		this.StateChange((MailBoxSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);
		return true;
	}

	public bool OnBack()
	{
		return this.sceneMgr != null && this.sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		if (this.sceneMgr == null)
		{
			return false;
		}
		this.StateChange((MailBoxSubScene.Type)subScene, false);
		return true;
	}

	/// <summary>
	/// A type outside the three tabs opens the mail tab.
	/// </summary>
	public void StateChange(MailBoxSubScene.Type type, bool force)
	{
		if (type < MailBoxSubScene.Type.Mail || MailBoxSubScene.Type.Max <= type)
		{
			type = MailBoxSubScene.Type.Mail;
		}
		this.sceneMgr.ChangeState(type, force);
	}
}
