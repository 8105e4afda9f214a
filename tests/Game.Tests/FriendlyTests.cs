extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The friendly match, against the stand-in server: a friend invited from the friend list, and a kept
	// friend's invitation accepted, from a user with a team who has made that friend.
	public class FriendlyTests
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

		static VersusSubScene SubScene()
		{
			VersusScene scene = AppScene.scene as VersusScene;
			return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentScene : null;
		}

		// A test before may have left its screen before these requests were answered (the friend list
		// asked again on leaving): their locks go, as in a fresh start.
		static void FreeRequests()
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_LIST);
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_CONFIRM);
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HISTORY);
			Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
			Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
			Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
		}

		/// <summary>Logs in with a team and, on the friends' screen, accepts the kept team that asks
		/// for friendship: the friend of the friendly match.</summary>
		static FriendData MakeFriend(server::GameServer.Server server, string userID, string teamName)
		{
			EngineLoop.Reset();
			FreeRequests();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = teamName;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => Live<MainMenuSceneUI>() != null);

			FriendList responds = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);
			FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
			Live<MainMenuSceneUI>().OnFriend();
			StepUntil(() => AppScene.scene is FriendScene && responds.friendCount == 1 && Live<FriendListSceneUI>() != null);
			((FriendScene)AppScene.scene).sceneProtocol.OnSend_R_FRIEND_CONFIRM(responds[0].friendDivision, responds[0].friendIndex);
			StepUntil(() => friends.friendCount == 1);
			return friends[0];
		}

		/// <summary>Opens a versus mode, where the kept friend sees the user and invites it: the
		/// invitation's box asks to accept.</summary>
		static FriendMatchAcceptBoxUI ReceiveInvitation()
		{
			AppScene.Load(SceneType.VersusScene);
			StepUntil(() => SubScene() is VersusMainScene);
			((VersusScene)AppScene.scene).sceneMgr.ChangeState(VersusSubScene.Type.VersusSimul);
			StepUntil(() => Live<FriendMatchAcceptBoxUI>() != null);
			return Live<FriendMatchAcceptBoxUI>();
		}

		[Fact]
		public void AFriendIsInvitedFromTheFriendListAndItsAnswerIsHandled()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				FriendData friend = MakeFriend(server, "friendly-test-team", "Friendly Team");
				string friendName = friend.friendName;

				// The friend's match button: the invite box waits; a second invite meanwhile is refused.
				Live<FriendListSceneUI>().OnMatch(friend.friendIndex);
				StepUntil(() => Live<FriendMatchInviteBoxUI>() != null);
				Live<FriendListSceneUI>().OnMatch(friend.friendIndex);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();

				// The friend's own choice: it declines (a message) or joins (the inviter hosts the room).
				StepUntil(() => Live<FriendMatchInviteBoxUI>() == null && (Live<MessageBoxUI>() != null || SubScene() is FriendShipMatchScene));
				if (SubScene() is FriendShipMatchScene)
				{
					Versus.MatchInfo info = Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo;
					Assert.Equal("Friendly Team", info.homeTeam.teamName);
					Assert.Equal(friendName, info.awayTeam.teamName);
				}
				else
					Assert.True(AppScene.scene is FriendScene);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AFriendsInvitationIsAcceptedAndItsRoomJoined()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				string friendName = MakeFriend(server, "friendly-accept-team", "Guest Team").friendName;
				VersusManager versusMgr = Singleton<VersusManager>.Inst;

				// Accepted, the invitation opens the friendly room, where it is joined.
				ReceiveInvitation().OnAccept();
				StepUntil(() => SubScene() is FriendShipMatchScene && Live<FriendShipMatchMainUI>() != null);
				Assert.Equal(friendName, versusMgr.vsInvitation.friendName);
				Live<FriendShipMatchMainUI>().OnClickAccept();

				// The friend hosts the room (home); the user plays the away side.
				Versus.MatchInfo info = versusMgr.vsFriendly.vsMatchInfo;
				StepUntil(() => info.awayTeam.teamName == "Guest Team");
				Assert.True(info.awayTeam.isPlayTeam);
				Assert.Equal(friendName, info.homeTeam.teamName);
				Assert.Equal(Versus.eModeType.Friendly, versusMgr.curModeType);
				Assert.Null(server::GameServer.Friendly.Of(server.accounts.FindOrCreate("friendly-accept-team")));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void TheJoinedRoomsMatchIsPlayedToTheFriendlyResult()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				string friendName = MakeFriend(server, "friendly-play-team", "Play Team").friendName;
				VersusManager versusMgr = Singleton<VersusManager>.Inst;
				ReceiveInvitation().OnAccept();
				StepUntil(() => SubScene() is FriendShipMatchScene && Live<FriendShipMatchMainUI>() != null);
				Live<FriendShipMatchMainUI>().OnClickAccept();
				StepUntil(() => versusMgr.vsFriendly.vsMatchInfo.awayTeam.teamName == "Play Team");

				// The guest is ready, the friend hosting starts: the match server loads the room's
				// sides, the countdown runs and the played match's result takes the friendly screen.
				Live<FriendShipMatchMainUI>().OnClickStart();
				StepUntil(() => SubScene() is VersusMatchStartScene && versusMgr.matchStatus == Match.MatchStatus.Start);
				Assert.Equal(friendName, versusMgr.matchDataMgr.teamMgr.homeTeam.teamName);
				Assert.True(versusMgr.matchDataMgr.teamMgr.awayTeam.isUserTeam);
				StepUntil(() => SubScene() is FriendShipMatchResultScene);
				Assert.Equal(Versus.eStatus.FriendlyResult, versusMgr.status);
				Assert.Equal(Versus.eModeType.Friendly, versusMgr.curModeType);
				Assert.Empty(server::GameServer.Versus.Of(server.accounts.FindOrCreate("friendly-play-team")).games);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AnInvitationThatRanOutIsRefusedWhenJoined()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				MakeFriend(server, "friendly-late-team", "Late Team");
				ReceiveInvitation().OnAccept();
				StepUntil(() => SubScene() is FriendShipMatchScene && Live<FriendShipMatchMainUI>() != null);

				// The friend stopped waiting before the join came: the server refuses and the room stays empty.
				server::GameServer.Friendly.Of(server.accounts.FindOrCreate("friendly-late-team")).until = DateTime.Now;
				Live<FriendShipMatchMainUI>().OnClickAccept();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.IsType<FriendShipMatchScene>(SubScene());
				Assert.NotEqual("Late Team", Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo.awayTeam.teamName);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
