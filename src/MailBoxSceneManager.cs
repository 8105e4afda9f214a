/*
 * A state manager that switches between the mail, inventory and exchange sub-scenes of a
 * MailBoxScene. Initialize must succeed before the states can be used.
 */
using System;

public class MailBoxSceneManager : TStateManager<MailBoxSubScene.Type>
{
	public MailBoxSceneManager() : base(null)
	{
	}

	public MailBoxScene scene
	{
		get;
		set;
	}

	public MailBoxSceneUI sceneUI
	{
		get
		{
			return this.scene.sceneUI;
		}
	}

	public MailBoxSubScene currentScene
	{
		get
		{
			return this.currentObject as MailBoxSubScene;
		}
	}

	public bool Initialize(IScene obj)
	{
		this.scene = (obj as MailBoxScene);
		// Any object that is not a MailBoxScene is rejected before anything is registered.
		if (null == this.scene)
		{
			return false;
		}
		base.Initialize();
		base.Add(MailBoxSubScene.Type.Mail, new MailGroupScene(this.scene));
		base.Add(MailBoxSubScene.Type.Inventory, new InventoryGroupScene(this.scene));
		base.Add(MailBoxSubScene.Type.Exchange, new ItemExchangeScene(this.scene));
		return true;
	}

	public void Destroy()
	{
		// A second call does nothing, because scene is already null.
		if (null != this.scene)
		{
			base.Destroy();
			this.scene = null;
		}
	}

	public bool OnBack()
	{
		// With no active sub-scene, back tears the manager down and returns false; otherwise the
		// active sub-scene decides.
		if (this.currentScene == null)
		{
			base.Destroy();
			this.scene = null;
			return false;
		}
		return this.currentScene.OnBack();
	}
}
