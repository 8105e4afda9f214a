/*
 * Option sub-scene that lists tutorials and starts the one the player confirms. Enter activates
 * the tutorial UI and subscribes OnTutorial to its ontutorial callback. Picking a tutorial stores
 * its table row in data and opens an OK/Cancel box, whose answer comes back to OnStartTutorial. On
 * OK the tutorial manager starts that type, and the main menu scene loads for InGame, Roaster and
 * Enchant.
 */
using Manage;
using UnityEngine;

public class OptionTutorial : OptionSubScene
{
	private OptionTutorialUI ui;

	/// <summary>
	/// The row picked in OnTutorial, kept so OnStartTutorial can read its type once the message box
	/// closes.
	/// </summary>
	private TutorialInfoData data;

	public OptionTutorial(OptionScene root, bool bRootScene, bool bBackScene)
		: base(root, OptionSubScene.Type.tutorial, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();
		AppScene.Change((int)sceneType);
		ui = sceneUI.ActiveUI(OptionSubScene.Type.tutorial) as OptionTutorialUI;
		ui.ontutorial = OnTutorial;
		ui.Apply();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(OptionSubScene.Type.tutorial);
		// Cleared so that Refresh does nothing while this sub-scene is not active.
		ui = null;
		base.Exit();
	}

	public void Refresh()
	{
		if (ui != null)
		{
			ui.Apply();
		}
	}

	private void OnTutorial(TutorialInfoTBL.TYPE type)
	{
		data = TutorialInfoTBL.GetData(type);
		MessageBoxUI.Open(MsgType.OkCancel, OnStartTutorial, NotiType.Notification, null, Utility.GetStringFormat(992006, Utility.GetString(data.Title)));
	}

	private void OnStartTutorial(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			return;
		}
		Singleton<TutorialManager>.Inst.Start(data.type);
		TutorialInfoTBL.TYPE type = data.type;
		switch (type)
		{
		case TutorialInfoTBL.TYPE.InGame:
		{
			TeamGroupData data2 = TeamGroupTBL.GetData(Singleton<UserBase>.Inst.TeamNo);
			if (data != null)
			{
				// InGame first prepares match data for the user's team, passing that team's DH
				// flag, then loads the main menu.
				TutorialLoader.Start(Singleton<TutorialManager>.Inst.matchDataMgr, Singleton<UserBase>.Inst.TeamNo, data2.teamIsWithDH);
				AppScene.Load(SceneType.MainMenuScene);
			}
			break;
		}
		case TutorialInfoTBL.TYPE.Roaster:
		case TutorialInfoTBL.TYPE.Enchant:
			AppScene.Load(SceneType.MainMenuScene);
			break;
		}
	}
}
