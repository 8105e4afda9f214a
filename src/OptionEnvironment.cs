/*
 * Environment option sub-scene that, on Enter, switches the app scene and shows and refreshes its
 * panel, hiding it on Exit.
 */
using UnityEngine;

public class OptionEnvironment : OptionSubScene
{
	private OptionEnvironmentUI ui;
	
	public OptionEnvironment(OptionScene root, bool bRootScene, bool bBackScene)
		:base(root, Type.environment, bRootScene, bBackScene)
	{}
	
	public override void Enter( )
	{
		base.Enter();
		AppScene.Change((int)this.sceneType);
		ui = this.sceneUI.ActiveUI(OptionSubScene.Type.environment) as OptionEnvironmentUI;

		ui.Refresh();
	}
	
	public override void Exit( )
	{	
		this.sceneUI.InActiveUI(OptionSubScene.Type.environment);
		ui = null;
		base.Exit();
	}
	
	
	/// <summary>
	/// Valid only between Enter and Exit, because ui is null outside that span.
	/// </summary>
	public void Refresh()
	{
		ui.Refresh();
	}
}
