extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The lobby's friends and daily missions, against the stand-in server, from a user with a team in the lobby.
	public class FriendMissionTests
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

		// As LobbyTests: the server of the settings, a user with a team, the lobby.
		static server::GameServer.Server ToLobby(string userID, string teamName)
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = teamName;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuSceneUI>() != null);
			return server;
		}

		[Fact]
		public void FriendSearchAskAcceptAndDelete()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("friend-test-team", "Friend Team");
				FriendList requests = Singleton<FriendManager>.Inst.GetFriends(FriendType.Request);
				FriendList responds = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);
				FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);

				Live<MainMenuSceneUI>().OnFriend();
				StepUntil(() => AppScene.scene is FriendScene && responds.friendCount == 1);
				FriendScene scene = (FriendScene)AppScene.scene;

				// The search field's name, confirmed, finds the team and asks it for friendship.
				Live<FriendSceneUI>().GetComponentsInChildren<UIInput>(true).First().value = "iron bats";
				Live<FriendSceneUI>().OnSearchFriend();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => requests.friendCount == 1);
				Assert.Equal("Iron Bats", requests[0].friendName);

				// The waiting request, accepted from the relation screen, makes a friend.
				Live<FriendSceneUI>().stateChange(FriendSubScene.Type.relation);
				StepUntil(() => Live<FriendRelationSceneUI>() != null && Live<FriendRelationSceneUI>().onAccept != null);
				Live<FriendRelationSceneUI>().onAccept(responds[0]);
				StepUntil(() => friends.friendCount == 1);
				Assert.Equal(0, responds.friendCount);
				Assert.Equal("Rookies", friends[0].friendName);

				scene.sceneProtocol.OnSend_R_FRIEND_DELETE(friends[0].friendDivision, friends[0].friendIndex);
				StepUntil(() => friends.friendCount == 0);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void DailyMissionsAreShownAndARewardIsTaken()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("mission-test-team", "Mission Team");

				Live<MainMenuSceneUI>().OnMission();
				// The lobby's button opens the daily missions.
				StepUntil(() => AppScene.scene is MissionScene);
				MissionDailyManager missions = Singleton<MissionDailyManager>.Inst;
				StepUntil(() => missions.GetMissionDailyData(1) != null);
				Assert.True(missions.GetMissionDailyData(1).isComplete);
				Assert.False(missions.GetMissionDailyData(3).isComplete);
				Assert.False(missions.GetMissionDailyData(4).isComplete);

				// A done mission's reward is taken once.
				UnityEngine.Object.FindObjectOfType<DailyMissionUI>().OnReward(1);
				StepUntil(() => missions.GetMissionDailyData(1).isReward);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}
	}
}
