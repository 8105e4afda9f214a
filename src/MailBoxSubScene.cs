/*
 * Base state for the mailbox sub-scenes. It keeps the root scene and its own type, and reaches the
 * root's UI and protocol through it. Enter changes the app scene by the type value and opens the
 * direct-charge event box. Exit and Execute do nothing, and OnBack returns false unless a subclass
 * overrides it.
 */
using System;

public class MailBoxSubScene : IState
{
	public enum Type
	{
		Mail,
		Inventory,
		Exchange,
		Max
	}

	public MailBoxScene scene
	{
		get;
		private set;
	}

	public MailBoxSceneUI sceneUI
	{
		get
		{
			return this.scene.sceneUI;
		}
	}

	public MailBoxSceneProtocol sceneProtocol
	{
		get
		{
			return this.scene.sceneProtocol;
		}
	}

	public MailBoxSubScene.Type sceneType
	{
		get;
		private set;
	}

	public MailBoxSubScene(MailBoxScene root, MailBoxSubScene.Type eType)
	{
		this.scene = root;
		this.sceneType = eType;
	}

	public virtual void Enter()
	{
		// The sub-scene type is used as the numeric scene id for both calls.
		AppScene.Change((int)this.sceneType);
		DirectChargeEventBoxUI.Open(SceneType.MailBoxScene, (int)this.sceneType);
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
