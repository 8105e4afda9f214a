using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one world per process, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsThroughLogoSceneAndEntersLoginCdnCheck()
		{
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				EngineLoop.Reset();
				SceneManager.LoadScene("LogoScene");
				EngineLoop.RunFrames(2);
				Assert.NotNull(EngineLoop.AllObjects.Select(go => go.GetComponent<LogoScene>()).FirstOrDefault(c => c != null));

				// Three logos of a second each, then the login scene loads.
				EngineLoop.RunSeconds(4f);
			}
			finally
			{
				Console.SetOut(console);
			}

			string text = log.ToString();
			Assert.Contains("[LogoScene] Logo Google", text);
			Assert.Contains("[LogoScene] Logo Garlania", text);
			Assert.Contains("[LoginScene] Enter CDNCheck", text);

			LoginScene login = EngineLoop.AllObjects.Select(go => go.GetComponent<LoginScene>()).FirstOrDefault(c => c != null);
			Assert.NotNull(login);
			Assert.Equal(SceneType.LoginScene, AppScene.sceneType);
			Assert.NotNull(login.sceneUI.GetComponentsInChildren<UILabel>(true).First().text);

			// The CDN state read the local settings.
			Assert.Equal("127.0.0.1", LoginStateCDNCheck.serverConfig.serverAddress);
			Assert.Equal("17000", LoginStateCDNCheck.serverConfig.serverPort);
		}
	}
}
