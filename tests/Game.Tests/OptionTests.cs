using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The options scene: the settings kept across leaving it, the language, the tutorial replay, the staff roll.
	public class OptionTests
	{
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
			{
				EngineLoop.Step();
				Thread.Sleep(1);
			}
			Assert.True(done());
		}

		// As the login does: the data first, then the scene.
		static OptionScene OpenOptions(OptionSubScene.Type tab)
		{
			EngineLoop.Reset();
			AppMaster.Initialize();
			Assert.True(AppData.Initialize());
			AppScene.Load(SceneType.OptionScene, (int)tab, true);
			OptionScene scene = null;
			StepUntil(() => (scene = Live<OptionScene>()) != null && scene.sceneProtocol != null);
			return scene;
		}

		// A part of a screen as its prefab names it (the blank the engine made for the field, with its slot).
		static T Part<T>(Component ui, string name) where T : Component
		{
			return ui.GetComponentsInChildren<T>(true).First(c => c.name == name);
		}

		[Fact]
		public void SettingsAreKeptAfterLeavingAndComingBack()
		{
			PlayerPrefs.DeleteAll();
			OpenOptions(OptionSubScene.Type.environment);
			OptionEnvironmentUI env = Live<OptionEnvironmentUI>();
			Part<UIToggleEx>(env, "Toggle_volume0").value = false;
			env.OnBGM();
			Part<UIToggleEx>(env, "Toggle_Graphic1").value = false;
			Part<UIToggleEx>(env, "Toggle_Graphic2").value = true;
			env.OnGraphicQuality();

			Live<OptionSceneUI>().OnChangeCommonTab();
			OptionCommonUI common = Live<OptionCommonUI>();
			Part<UIToggleEx>(common, "Toggle_Notify").value = false;
			common.OnPushNotify();

			// Out to the lobby and back into the options.
			AppScene.Load(SceneType.MainMenuScene, true);
			StepUntil(() => Live<OptionScene>() == null);
			AppScene.Load(SceneType.OptionScene, (int)OptionSubScene.Type.environment, true);
			StepUntil(() => Live<OptionEnvironmentUI>() != null);

			env = Live<OptionEnvironmentUI>();
			Assert.False(Part<UIToggleEx>(env, "Toggle_volume0").value);
			Assert.True(Part<UIToggleEx>(env, "Toggle_Graphic2").value);
			Assert.Equal(0f, PlayerPrefs.GetFloat("Volume_BGM", 1f));
			Assert.Equal((int)GameSetting.GrapicQuality.Low, PlayerPrefs.GetInt("GrapicQuility"));
			Assert.Equal(0, PlayerPrefs.GetInt("PushNotify", 1));
		}

		[Fact]
		public void LanguageChangeIsSavedAndShown()
		{
			PlayerPrefs.DeleteAll();
			GameSetting.LANGUAGE before = GameSetting.Language;
			try
			{
				OpenOptions(OptionSubScene.Type.common);
				OptionCommonUI common = Live<OptionCommonUI>();
				common.OnLanguage();
				OptionLanguageSelectBoxUI box = Live<OptionLanguageSelectBoxUI>();
				for (int i = 0; i < (int)GameSetting.LANGUAGE.MAX; i++)
					Part<UIToggle>(box, "Toggle_Language" + i).value = i == (int)GameSetting.LANGUAGE.JPN;
				box.OnChangeLanguage();

				Assert.Equal(GameSetting.LANGUAGE.JPN, GameSetting.Language);
				Assert.Equal((int)GameSetting.LANGUAGE.JPN, PlayerPrefs.GetInt("Language"));
				Assert.Equal("Japanese", Part<UILabel>(common, "label18").text);
			}
			finally
			{
				// The next tests read the strings in the language they started with.
				GameSetting.Language = before;
			}
		}

		[Fact]
		public void TutorialReplayStartsTheChosenTutorial()
		{
			OpenOptions(OptionSubScene.Type.tutorial);
			OptionTutorialItemUI[] rows = Live<OptionTutorialUI>().GetComponentsInChildren<OptionTutorialItemUI>();
			Assert.Equal(3, rows.Length);

			// The roster row's play button, then Ok in the box that asks.
			rows[1].OnTutorialPlay();
			Live<MessageBoxUI>().OnClickOk();

			Assert.Equal(TutorialInfoTBL.TYPE.Roaster, Singleton<TutorialManager>.Inst.CurrentTutorial);
			StepUntil(() => Live<MainMenuScene>() != null);
			Singleton<TutorialManager>.Inst.Clear();
		}

		[Fact]
		public void StaffRollListsEveryLine()
		{
			OpenOptions(OptionSubScene.Type.staffroll);
			UILabel[] lines = Live<OptionStaffRollUI>().GetComponentsInChildren<UILabel>();
			Assert.Equal(StringStaffrollTBL.GetDataList().Count, lines.Length);
			Assert.Equal("Staff", lines[0].text);
			Assert.Equal(40, lines[0].fontSize);
		}
	}
}
