extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The roster and lineup of team management, from the lobby's team button, against the stand-in server.
	public class TeamTests
	{
		static T Live<T>() where T : Component
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
		}

		static void StepUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (done() == false && watch.Elapsed.TotalSeconds < 10)
			{
				EngineLoop.Step();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		// A user with a team logs in on the server of the settings and reaches the lobby.
		static server::GameServer.Server StartInLobby(string userID)
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuScene>() != null);
			return server;
		}

		// The team button of the lobby, then the roster A screen.
		static TeamManageRosterScene OpenRoster()
		{
			StepUntil(() => Live<MainMenuScene>() != null && Live<MainMenuScene>().sceneUI != null);
			Live<MainMenuScene>().sceneUI.OnTeamManageMent();
			StepUntil(() => Live<TeamManageScene>() != null && Live<TeamManageScene>().sceneMgr != null);
			TeamManageScene scene = Live<TeamManageScene>();
			scene.OnMove((int)TeamManageSubScene.Type.Roster_A);
			return (TeamManageRosterScene)scene.sceneMgr.currentObject;
		}

		static void Stop(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void SwappedStarterAndBattingOrderAreKeptAfterReEntry()
		{
			server::GameServer.Server server = StartInLobby("team-test-swap");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				Assert.Equal(new[] { 1, 2, 3, 4 }, roster.lineupList.Select(p => p.uniqueID));
				roster.OnClickDetail(1);

				// The starter and the reliever trade places.
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.OnClickLineupCard(roster.lineupList[2]);
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 3);

				// The first two batters trade their order.
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Batter, true);
				roster.ChangeDH(true);
				roster.Apply();
				Assert.Equal(5, roster.lineupList[0].uniqueID);
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.OnClickLineupCard(roster.lineupList[1]);
				roster.ApplyChangeStep();
				StepUntil(() => roster.lineupList[0].uniqueID == 6);

				// Out to the lobby and back: the server and the screen show the new order.
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => Live<MainMenuScene>() != null);
				roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				Assert.Equal(new[] { 3, 2, 1, 4 }, roster.lineupList.Select(p => p.uniqueID));
				server::GameServer.Team.Data kept = server::GameServer.Team.Of(server.accounts.FindOrCreate("team-test-swap"));
				Assert.Equal(0, kept.lineup.Find(s => s.uid == 3).index);
				Assert.Equal(0, kept.lineup.Find(s => s.uid == 6).index);
			}
			finally
			{
				Stop(server);
			}
		}

		[Fact]
		public void SwapWithOneCardPickedIsRefusedAndNothingChanges()
		{
			server::GameServer.Server server = StartInLobby("team-test-refuse");
			try
			{
				TeamManageRosterScene roster = OpenRoster();
				roster.ChangeLineupType(TeamManage.Roster.LineupType.Pitcher, true);
				roster.OnClickLineupCard(roster.lineupList[0]);
				roster.ApplyChangeStep();
				for (int i = 0; i < 20; ++i)
				{
					EngineLoop.Step();
					Thread.Sleep(5);
				}

				Assert.True(roster.setInfo.isDestCard);
				Assert.Equal(new[] { 1, 2, 3, 4 }, roster.lineupList.Select(p => p.uniqueID));
				server::GameServer.Team.Data kept = server::GameServer.Team.Of(server.accounts.FindOrCreate("team-test-refuse"));
				Assert.Equal(0, kept.lineup.Find(s => s.uid == 1).index);
			}
			finally
			{
				Stop(server);
			}
		}
	}
}
