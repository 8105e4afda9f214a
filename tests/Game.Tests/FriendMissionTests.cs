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
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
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
		public void AFriendRequestCancelledFromTheRelationScreenGoesAndFreesTheScreen()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("friend-cancel-team", "Cancel Team");
				FriendList requests = Singleton<FriendManager>.Inst.GetFriends(FriendType.Request);
				FriendList responds = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);
				Live<MainMenuSceneUI>().OnFriend();
				StepUntil(() => AppScene.scene is FriendScene && responds.friendCount == 1);
				Live<FriendSceneUI>().GetComponentsInChildren<UIInput>(true).First().value = "iron bats";
				Live<FriendSceneUI>().OnSearchFriend();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => requests.friendCount == 1 && Live<WaitingUI>() == null);

				// The request, cancelled from the relation screen, goes; the waiting veil goes with the answer.
				Live<FriendSceneUI>().stateChange(FriendSubScene.Type.relation);
				StepUntil(() => Live<FriendRelationSceneUI>() != null && Live<FriendRelationSceneUI>().onCancel != null);
				Live<FriendRelationSceneUI>().onCancel(requests[0]);
				StepUntil(() => requests.friendCount == 0 && Live<WaitingUI>() == null);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void FriendshipPointsAreSentAndReceived()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("friend-gift-team", "Gift Team");
				FriendList responds = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);
				FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
				Live<MainMenuSceneUI>().OnFriend();
				StepUntil(() => AppScene.scene is FriendScene && responds.friendCount == 1 && Live<FriendListSceneUI>() != null);
				FriendScene scene = (FriendScene)AppScene.scene;
				scene.sceneProtocol.OnSend_R_FRIEND_CONFIRM(responds[0].friendDivision, responds[0].friendIndex);
				StepUntil(() => friends.friendCount == 1);

				// The list's refresh button: the new friend's gift waits, and one may be sent back.
				FriendListSceneUI list = Live<FriendListSceneUI>();
				list.OnRefresh();
				StepUntil(() => friends.friendCount == 1 && friends[0].isRecvOK);
				Assert.True(friends[0].isSendOK);

				list.onSend(friends[0]);
				StepUntil(() => friends[0].isSendOK == false && Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Live<MessageBoxUI>() == null);
				// Sending to all with none left to send is stopped by the client's own check.
				list.onSendAll();
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Live<MessageBoxUI>() == null);

				list.onReceive(friends[0]);
				StepUntil(() => friends[0].isRecvOK == false);
				server::GameServer.Account account = server.accounts.FindOrCreate("friend-gift-team");
				Assert.Contains(server::GameServer.Mail.Of(account), x => x.itemUID == server::GameServer.Friend.FRIEND_POINT_ITEM);

				// The points taken from the mailbox are counted on the friends' screen.
				StepUntil(() => Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Live<MessageBoxUI>() == null);
				Assert.True(AppMaster.OnBack());
				StepUntil(() => Live<MainMenuSceneUI>() != null);
				// The new account's one-minute notice is kept, however long the steps before took.
				server::GameServer.Mail.Of(account).ForEach(m => m.expires = DateTime.Now.AddDays(1));
				Live<MainMenuSceneUI>().OnMail();
				StepUntil(() => Live<MailGroupUI>() != null && ((MailGroupScene)Live<MailBoxScene>().sceneMgr.Find(MailBoxSubScene.Type.Mail)).recvCount == server::GameServer.Mail.Of(account).Count);
				Live<MailGroupUI>().OnRecvAll();
				// The client has read the answer: its list is empty and the taken items are shown.
				StepUntil(() => Live<MessageItemBoxExtendUI>() != null && ((MailGroupScene)Live<MailBoxScene>().sceneMgr.Find(MailBoxSubScene.Type.Mail)).recvCount == 0);
				Assert.Empty(server::GameServer.Mail.Of(account));
				Live<MessageItemBoxExtendUI>().OnClick_Ok();
				Assert.True(AppMaster.OnBack());
				StepUntil(() => Live<MainMenuSceneUI>() != null);
				Live<MainMenuSceneUI>().OnFriend();
				StepUntil(() => AppScene.scene is FriendScene && Live<FriendSceneUI>() != null);
				Assert.Equal(server::GameServer.Friend.FRIEND_POINT_GIFT.ToString(), Live<FriendSceneUI>().GetComponentsInChildren<UILabel>(true).First(x => x.name == "label_FriendPoint").text);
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

		[Fact]
		public void AchievementScreenMarksTheReachedStepOnItsRowAndItsGroups()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("achievement-mark-team", "Achievement Mark Team");
				Live<MainMenuSceneUI>().OnAchievement();
				AchievementManager achievements = Singleton<AchievementManager>.Inst;
				StepUntil(() => Live<AchievementUI>() != null && achievements.GetAchievementData(3010101).nProgress == 3);

				// Three games played reach the first achievement's first step: every row shows the mark but the second achievement's.
				StepUntil(() => Live<AchievementUI>().GetComponentsInChildren<AchievementItem>().Count(x => x.transform.Find("sprite_rewardable").gameObject.activeSelf) == Live<AchievementUI>().GetComponentsInChildren<AchievementItem>().Length - 1);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void AchievementScreenListsAGroupOnce()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("achievement-group-team", "Achievement Group Team");
				Live<MainMenuSceneUI>().OnAchievement();
				AchievementManager achievements = Singleton<AchievementManager>.Inst;
				StepUntil(() => Live<AchievementUI>() != null && achievements.GetAchievementData(3010101).nProgress == 3);

				// The two achievements share their large and middle group: one row for each group, one for each achievement.
				StepUntil(() => Live<AchievementUI>().GetComponentsInChildren<AchievementItem>().Length == 4);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void AchievementStepsAreTakenAndAnUnreachedOneIsRefused()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("achievement-test-team", "Achievement Team");
				Live<MainMenuSceneUI>().OnAchievement();
				AchievementManager achievements = Singleton<AchievementManager>.Inst;
				StepUntil(() => Live<AchievementUI>() != null && achievements.GetAchievementData(3010101).nProgress == 3);
				Assert.Equal(1, achievements.RewardableCount);

				// Taking all: three games played reach the first two steps of the first achievement.
				Live<AchievementUI>().AllReceive();
				StepUntil(() => achievements.GetAchievementData(3010101).nClearLevel == 2);
				server::GameServer.Account account = server.accounts.FindOrCreate("achievement-test-team");
				Assert.Equal(2, server::GameServer.Mission.AchievementsOf(account)[3010101].clearLevel);
				Assert.Equal(5, server::GameServer.Mail.Of(account).Count);

				// The second achievement's first step is not reached: the server refuses and nothing is taken.
				((Achievement)((MissionScene)AppScene.scene).sceneMgr.Find(MissionSubScene.Type.Achievement)).SendReward(3010102, 0);
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD); return answered; });
				Assert.Equal(0, achievements.GetAchievementData(3010102).nClearLevel);
				Assert.Equal(5, server::GameServer.Mail.Of(account).Count);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void TrophyRoomShowsTheTrophiesHeldAndTheirRanking()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("trophy-test-team", "Trophy Team");
				// The ranking counts this server's teams (the test's own): a rival holding the team trophy twice ranks first.
				server::GameServer.Account rival = server.accounts.FindOrCreate("trophy-test-rival");
				rival.teamName = "Rival Team";
				server::GameServer.Mission.AwardTrophy(rival, 1);
				Live<MainMenuSceneUI>().OnMission();
				StepUntil(() => AppScene.scene is MissionScene && Live<DailyMissionUI>() != null);
				// The mission lobby (as a link moves there), and its trophy room.
				AppScene.scene.OnMove((int)MissionSubScene.Type.Lobby);
				StepUntil(() => Live<MissionLobbyUI>() != null);
				Live<MissionLobbyUI>().OnTrophyRoom();
				TrophyRoomManager trophies = Singleton<TrophyRoomManager>.Inst;
				StepUntil(() => Live<TrophyRoomUI>() != null && trophies.GetTrophyData(1) != null);
				Assert.Equal(1, trophies.GetTrophyData(1).totalCount);
				Assert.Equal(2, trophies.GetTrophyData(1).rank);
				Assert.Null(trophies.GetTrophyData(3));

				Live<TrophyRoomUI>().OnClickTrophyItem(1);
				StepUntil(() => Live<TrophyRoomBoxUI>() != null);
				Live<TrophyRoomBoxUI>().OnClose();
				StepUntil(() => Live<TrophyRoomBoxUI>() == null);

				// A trophy no team holds has no ranking: its box is not shown.
				Live<TrophyRoomUI>().OnClickTrophyItem(3);
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_TROPHY_RANKING_LIST); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_TROPHY_RANKING_LIST); return answered; });
				EngineLoop.Step();
				Assert.Null(Live<TrophyRoomBoxUI>());
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void DailyEventRewardIsTakenOnceItsMissionsAreRewarded()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("event-test-team", "Event Team");
				Live<MainMenuSceneUI>().OnMission();
				StepUntil(() => AppScene.scene is MissionScene && Singleton<MissionDailyManager>.Inst.GetMissionDailyData(1) != null);
				MissionDailyManager missions = Singleton<MissionDailyManager>.Inst;
				DailyMissionUI ui = UnityEngine.Object.FindObjectOfType<DailyMissionUI>();
				server::GameServer.Account account = server.accounts.FindOrCreate("event-test-team");

				// Asked before two missions are rewarded: refused, nothing given.
				ui.OnEventReward();
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD); return answered; });
				Assert.NotEqual(MissionDailyData.STATE_REWARD, missions.eventState);

				ui.OnReward(1);
				StepUntil(() => missions.GetMissionDailyData(1).isReward);
				ui.OnReward(2);
				StepUntil(() => missions.GetMissionDailyData(2).isReward && missions.eventState == MissionDailyData.STATE_COMPLETE);

				int mails = server::GameServer.Mail.Of(account).Count;
				ui.OnEventReward();
				StepUntil(() => missions.eventState == MissionDailyData.STATE_REWARD);
				Assert.Equal(mails + 1, server::GameServer.Mail.Of(account).Count);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				if (server != null)
					server.Stop();
			}
		}

		[Fact]
		public void CollectionOfHeldCardsIsRewardedAndAnUnfinishedOneIsRefused()
		{
			server::GameServer.Server server = null;
			try
			{
				server = ToLobby("collection-test-team", "Collection Team");
				// The collections are built once a run, from the cards held then (an earlier test's account's): this
				// account's are built anew from its cards.
				typeof(CollectionManager).GetField("dicCollection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Singleton<CollectionManager>.Inst, null);
				Live<MainMenuSceneUI>().OnMission();
				StepUntil(() => AppScene.scene is MissionScene && Live<DailyMissionUI>() != null);
				AppScene.scene.OnMove((int)MissionSubScene.Type.Lobby);
				StepUntil(() => Live<MissionLobbyUI>() != null);
				Live<MissionLobbyUI>().OnCollection();
				StepUntil(() => Live<CollectionUI>() != null);
				CollectionManager collections = Singleton<CollectionManager>.Inst;
				// The new team's cards hold both players of the first series, one of the second's.
				Assert.Equal(CollectionSeriesData.State.NeedReward, collections.GetMyCollectionInfo(1).State);
				Assert.Equal(CollectionSeriesData.State.Normal, collections.GetMyCollectionInfo(2).State);
				Assert.All(collections.GetMyCollectionInfo(2).GetCardInfo(), c => Assert.NotNull(PlayerTBL.GetData(c.CardUID)));
				server::GameServer.Account account = server.accounts.FindOrCreate("collection-test-team");
				int mails = server::GameServer.Mail.Of(account).Count;

				Live<CollectionUI>().OnReward(1);
				StepUntil(() => collections.GetMyCollectionInfo(1).State == CollectionSeriesData.State.Complete && Live<MessageBoxUI>() != null);
				Assert.Equal(mails + 1, server::GameServer.Mail.Of(account).Count);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Live<MessageBoxUI>() == null);

				// The second series lacks a player: the server refuses, with its notice.
				Live<CollectionUI>().OnReward(2);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Equal(CollectionSeriesData.State.Normal, collections.GetMyCollectionInfo(2).State);
				Assert.Equal(mails + 1, server::GameServer.Mail.Of(account).Count);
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
