using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Screens opened through MainUI on the engine stand-in's placeholder prefabs, and the back key.
	public class UiTests
	{
		[Fact]
		public void ActiveUIMakesTheScreenFromItsPrefabAndRunsInit()
		{
			EngineLoop.Reset();
			TeamPowerChangeBoxUI ui = MainUI.ActiveUI<TeamPowerChangeBoxUI>(UI.TeamPowerChangeBoxUI, new UIResc("TeamPowerChangeBoxUI"), true);

			Assert.NotNull(ui);
			Assert.True(MainUI.IsActiveUI(UI.TeamPowerChangeBoxUI));
			Assert.Same(UIManager.uiMainMgr.transform, ui.transform.parent);
			// Init put its message on the label.
			Assert.Contains(ui.GetComponentsInChildren<UILabel>(true), label => label.text == Manage.Utility.GetString(LocalizeKey.Key925019));
			// Opened again, the same screen comes back.
			Assert.Same(ui, MainUI.ActiveUI<TeamPowerChangeBoxUI>(UI.TeamPowerChangeBoxUI));
		}

		[Fact]
		public void BackClosesTheTopScreenFirst()
		{
			EngineLoop.Reset();
			TeamPowerChangeBoxUI first = MainUI.ActiveUI<TeamPowerChangeBoxUI>(UI.TeamPowerChangeBoxUI, new UIResc("TeamPowerChangeBoxUI"), true);
			MsgID? answer = null;
			MessageBoxUI box = MessageBoxUI.Open(MsgType.OkCancel, "message", id => answer = id);
			Assert.Equal("message", box.message);

			Assert.True(AppMaster.OnBack());
			Assert.False(box.isActive);
			Assert.Equal(MsgID.Cancel, answer);
			Assert.True(first.isActive);

			Assert.True(AppMaster.OnBack());
			Assert.False(first.isActive);
		}
	}
}
