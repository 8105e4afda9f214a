extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The club from the lobby's club button, against the stand-in server.
	public class ClubTests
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

		static void Create(string name)
		{
			ClubCreateBoxUI box = Live<ClubCreateBoxUI>();
			box.GetComponentInChildren<ClubCreateBoxMainUI>(true).input_Name.value = name;
			box.OnClickOK();
		}

		[Fact]
		public void ClubCreatedIsFoundBySearchAndItsNameIsTaken()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EngineLoop.Reset();
				PlayerPrefs.DeleteAll();
				PlayerPrefs.SetString("hive.localPlayerId", "club-test-master");
				server.accounts.FindOrCreate("club-test-master").teamName = "Club Team";
				Net.GServer.OnDefault();
				AppScene.Load(SceneType.LogoScene, true);
				StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
				Live<LoginSceneUI>().OnClick_EnterGame();
				StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);

				Live<MainMenuSceneUI>().OnClub();
				StepUntil(() => AppScene.scene is ClubScene && Live<ClubSearchSceneUI>() != null);

				string name = "Club " + Guid.NewGuid().ToString("N").Substring(0, 8);
				Live<ClubSearchSceneUI>().uiCreate.OnClick();
				StepUntil(() => Live<ClubCreateBoxUI>() != null);
				Create(name);
				StepUntil(() => Singleton<ClubManager>.Inst.clubBase.clubKey != 0);
				int clubKey = Singleton<ClubManager>.Inst.clubBase.clubKey;
				Assert.Equal(clubKey, server::GameServer.Club.Find(name).clubKey);
				StepUntil(() => Live<ClubCreateBoxResultUI>() != null);		// the club server joined, its request answered

				Singleton<ClubManager>.Inst.searchInfo.clubName = name;
				Singleton<ClubManager>.Inst.searchInfo.OnSearch();
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_SEARCH) && Singleton<ClubManager>.Inst.searchInfo.lstResult != null && Singleton<ClubManager>.Inst.searchInfo.lstResult.Any(x => x.clubKey == clubKey));
				Assert.Equal(name, Singleton<ClubManager>.Inst.searchInfo.lstResult.First(x => x.clubKey == clubKey).clubBase.clubName);

				// The same name again is refused: once its answer came (the request is no longer locked), the club is still the first.
				ClubCreateBoxUI.Open(new ClubCreateBoxUI.SetInfo { clubBase = new Club.ClubBase(), state = ClubCreateBoxUI.State.CreateMain });
				Create(name);
				StepUntil(() => { bool answered = Packet.Lock(PROTOCOL_TYPE.R_CLUB_CREATE); if (answered) Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CREATE); return answered; });
				Assert.Equal(clubKey, Singleton<ClubManager>.Inst.clubBase.clubKey);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.CSERVER);
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	
		// Logs in as a new player, opens the club from the lobby and creates a club that takes join requests; ends in the club house.
		static server::GameServer.Server EnterOwnClub(string userID)
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterOwnClub(server, userID);
			}
			catch
			{
				Leave(server);
				throw;
			}
			return server;
		}

		static void EnterOwnClub(server::GameServer.Server server, string userID)
		{
			EnterClub(server, userID);
			StepUntil(() => Live<ClubSearchSceneUI>() != null);
			Live<ClubSearchSceneUI>().uiCreate.OnClick();
			StepUntil(() => Live<ClubCreateBoxUI>() != null);
			Create("Club " + Guid.NewGuid().ToString("N").Substring(0, 8));
			StepUntil(() => Singleton<ClubManager>.Inst.clubBase.clubKey != 0);
			// The result box of the creation leads into the club house.
			StepUntil(() => Live<ClubCreateBoxResultUI>() != null);
			Live<ClubCreateBoxUI>().OnClickOK();
			StepUntil(() => Live<ClubMainSceneUI>() != null && Singleton<ClubManager>.Inst.members.length == 1);
		}

		// Logs in as the player (a new one, or one who starts the game again) and opens the club from the lobby.
		static void EnterClub(server::GameServer.Server server, string userID)
		{
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Singleton<ClubManager>.Inst.OnStatus(ClubSceneState.Main);		// as a game started again, not the club screen the last player left
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);
			Live<MainMenuSceneUI>().OnClub();
			StepUntil(() => AppScene.scene is ClubScene && (Live<ClubSearchSceneUI>() != null || Live<ClubMainSceneUI>() != null));
		}

		static void Leave(server::GameServer.Server server)
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.CSERVER);
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
			server.Stop();
		}

		[Fact]
		public void MasterAcceptsOneRequestRefusesAnotherAndMayLeaveOnlyAlone()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-requests");
			try
			{
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				ClubInterface.OnClubJoinRecvList(1);
				StepUntil(() => clubMgr.waitingUsers.length == 2);
				int accepted = clubMgr.waitingUsers[0].userKey;
				int refused = clubMgr.waitingUsers[1].userKey;

				ClubInterface.OnUserJoinConfirm(accepted);
				StepUntil(() => clubMgr.members.Find(accepted) != null);
				ClubInterface.OnUserJoinReject(new System.Collections.Generic.List<int> { refused });
				StepUntil(() => clubMgr.waitingUsers.length == 0);
				server::GameServer.ClubEntry club = server::GameServer.Club.ByKey(clubMgr.clubBase.clubKey);
				Assert.Equal(2, club.members.Count);
				Assert.Empty(club.requests);

				// The master does not leave a club that still has members.
				ClubInterface.OnClubQuit();
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_QUIT));
				Assert.NotNull(server::GameServer.Club.ByKey(club.clubKey));
			}
			finally
			{
				Leave(server);
			}
		}

		[Fact]
		public void AMemberWhoJoinsIsClubNewsOnTheTickerOutOfTheClubHouse()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-news");
			try
			{
				// In the club house the master's accept comes back as the club's news.
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				int accepted = AcceptOne(clubMgr);
				StepUntil(() => clubMgr.community.mainfeed != null && clubMgr.community.mainfeed.who == clubMgr.members.Find(accepted).userName);

				// Back in the lobby (the club server's connection goes on) another player joins: the news goes to the ticker.
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);
				GameBottomUI ticker = new GameObject("GameBottom").AddComponent<GameBottomUI>();
				server::GameServer.ClubEntry club = server::GameServer.Club.ByKey(clubMgr.clubBase.clubKey);
				server::GameServer.Account joiner = server::GameServer.ClubChannel.KeptAccount("Joiner " + club.clubKey);
				club.members.Add(joiner);
				server::GameServer.ClubChannel.SendJoinNews(server, club, joiner);
				UILabel line = ticker.GetComponentsInChildren<UILabel>(true).First(x => x.name == "label_BroadCast");
				StepUntil(() => string.IsNullOrEmpty(line.text) == false);
				Assert.Equal(joiner.teamName, clubMgr.community.mainfeed.who);
				Assert.Equal(clubMgr.community.mainfeed.GetColorString(), line.text);
			}
			finally
			{
				Leave(server);
			}
		}

		static bool Answered(PROTOCOL_TYPE_CX type)
		{
			bool answered = Packet.Lock(type);
			if (answered)
				Packet.Unlock(type);
			return answered;
		}

		[Fact]
		public void MasterGradesAndExpelsAMemberTakesTheGiftOnceAndSwitchesABuff()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-members");
			try
			{
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				ClubInterface.OnClubJoinRecvList(1);
				StepUntil(() => clubMgr.waitingUsers.length == 2);
				int member = clubMgr.waitingUsers[0].userKey;
				ClubInterface.OnUserJoinConfirm(member);
				StepUntil(() => clubMgr.members.Find(member) != null);

				ClubInterface.OnClubMemberAuthLevelChange(member, ClubMemberLevel.Coach);
				StepUntil(() => clubMgr.members.Find(member).authLevel == ClubMemberLevel.Coach);
				ClubInterface.OnClubMemberExpel(member);
				StepUntil(() => clubMgr.members.Find(member) == null);
				server::GameServer.ClubEntry club = server::GameServer.Club.ByKey(clubMgr.clubBase.clubKey);
				Assert.Single(club.members);

				// The daily gift is taken once a day: the second time changes nothing.
				ClubInterface.OnDailyCheckRecv();
				StepUntil(() => clubMgr.dailyCheck.isCheck);
				Assert.Equal(server::GameServer.ClubChannel.GIFT_CLUB_POINT, clubMgr.clubBase.clubPoint);
				// The gift's box opens on the answer and shows the day's gift: its item first, the exp second.
				StepUntil(() => Live<ClubMyDailyCheckUI>() != null);
				ClubDailyGiftData gift = ClubDailyGiftTBL.GetReward(DateTime.Now.Month, DateTime.Now.Day);
				Unit.ItemUnitUI[] slots = Live<ClubMyDailyCheckUI>().GetComponentsInChildren<Unit.ItemUnitUI>();
				Assert.Equal(gift.rewardItem, slots[0].item.itemID);
				Assert.Equal(gift.expUID, slots[1].item.itemID);
				Assert.Equal("Team club-test-members", Live<ClubSmallMemberItemUI>().GetComponentInChildren<UILabel>().text);		// who took it today
				ClubInterface.OnDailyCheckRecv();
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV));
				Assert.Equal(server::GameServer.ClubChannel.GIFT_CLUB_POINT, club.clubPoint);

				// A buff is paid with club point; one dearer than what is left is refused.
				ClubSceneProtocol protocol = Live<ClubScene>().sceneProtocol;
				protocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(1, (byte)ClubMemberLevel.Manager, 0, 1, 1);
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM));
				Assert.Equal(1, club.buffIDs[0]);
				ClubInterface.OnClubBuffList();
				StepUntil(() => clubMgr.buffs.buffSlot[0].buffID == 1);
				Assert.False(clubMgr.buffs.buffSlot[0].expireTimer.isExpire);		// a switched buff lasts its time
				protocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(1, (byte)ClubMemberLevel.Manager, 1, 3, 1);
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM));
				Assert.Equal(0, club.buffIDs[1]);
			}
			finally
			{
				Leave(server);
			}
		}

		// Accepts the first join request: the club then has two members.
		static int AcceptOne(ClubManager clubMgr)
		{
			ClubInterface.OnClubJoinRecvList(1);
			StepUntil(() => clubMgr.waitingUsers.length == 2);
			int member = clubMgr.waitingUsers[0].userKey;
			ClubInterface.OnUserJoinConfirm(member);
			StepUntil(() => clubMgr.members.Find(member) != null);
			return member;
		}

		[Fact]
		public void ClubMissionsDailyThenWeeklyRewardsFromTheMissionScreenOnce()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-missions");
			try
			{
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				AcceptOne(clubMgr);
				ClubInterface.OnDailyCheckRecv();
				StepUntil(() => clubMgr.dailyCheck.isCheck);
				server::GameServer.Account account = server.accounts.FindOrCreate("club-test-missions");
				int mails = server::GameServer.Mail.Of(account).Count;

				StepUntil(() => Live<ClubDailyCheckBoxUI>() != null);		// the gift's box, closed as the player does
				ClubDailyCheckBoxUI.Close();
				ClubJoinRecvBoxUI.Close();
				Assert.True(AppMaster.OnBack());
				StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);
				Live<MainMenuSceneUI>().OnMission();
				StepUntil(() => AppScene.scene is MissionScene);
				MissionScene scene = (MissionScene)AppScene.scene;
				scene.OnMove((int)MissionSubScene.Type.ClubMission);
				StepUntil(() => clubMgr.mission.lstDailyMission.Count == 2 && clubMgr.mission.lstDailyMission.All(x => x.state == Club.MissionState.Reward));

				// Both daily rewards at once; two taken this week reach the first weekly mission.
				Live<ClubMissionUI>().OnClickRecieveAllDaily();
				StepUntil(() => clubMgr.mission.lstDailyMission.All(x => x.state == Club.MissionState.Complete) && clubMgr.mission.lstWeeklyMisiion.All(x => x.state == Club.MissionState.Reward));
				Live<ClubMissionUI>().OnClickRecieveAllWeekly();
				StepUntil(() => clubMgr.mission.lstWeeklyMisiion.Count == 2 && clubMgr.mission.lstWeeklyMisiion.All(x => x.state == Club.MissionState.Complete));
				Assert.Equal(mails + 8, server::GameServer.Mail.Of(account).Count);		// each reward and its extra one

				// A reward taken already is refused and the screen stays.
				Live<ClubMissionUI>().onClickReward_Daily(new System.Collections.Generic.List<int> { 1 });
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD));
				Assert.Equal(MissionSubScene.Type.ClubMission, scene.sceneMgr.currentScene);
				Assert.Equal(mails + 8, server::GameServer.Mail.Of(account).Count);
			}
			finally
			{
				Leave(server);
			}
		}

		static bool Answered(PROTOCOL_TYPE type)
		{
			bool answered = Packet.Lock(type);
			if (answered)
				Packet.Unlock(type);
			return answered;
		}

		[Fact]
		public void ClubWithTwoMembersTakesPartInTheWarAndTakesTheSeasonRewardOnce()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-war");
			try
			{
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				// The master alone: the club is not in the war.
				ClubInterface.OnClubWarInfo();
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_BATTLE_INFO) && clubMgr.clubWarInfo.warRankingInfo.GetUserRanking() != null);
				Assert.Equal(0, clubMgr.clubWarInfo.warRankingInfo.GetUserRanking().clubWarRank);
				ClubWarBoxUI.Close();

				AcceptOne(clubMgr);
				ClubInterface.OnClubWarInfo();
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_BATTLE_INFO) && clubMgr.clubWarInfo.warContributionInfo.lstRankData.Count == 2);
				Club.ClubWarClubInfo mine = clubMgr.clubWarInfo.warRankingInfo.GetUserRanking();
				Assert.True(mine.clubWarRank >= 1);
				Assert.Equal(2, mine.clubWarEnterMemberCnt);
				Assert.True(clubMgr.clubWarInfo.warContributionInfo.GetUserPoint() > 0);
				ClubWarBoxUI.Close();

				// The season ends: the war info says a reward waits, and the client takes it.
				server::GameServer.Account account = server.accounts.FindOrCreate("club-test-war");
				int mails = server::GameServer.Mail.Of(account).Count;
				server::GameServer.ClubMissions.EndWarSeason();
				ClubInterface.OnClubWarInfo();
				StepUntil(() => clubMgr.clubWarInfo.warBaseInfo.rewardInfo.isAlreadyRecievedReward);
				Assert.NotEmpty(clubMgr.clubWarInfo.warBaseInfo.resultInfo.rankRewards);
				int given = server::GameServer.Mail.Of(account).Count;
				Assert.True(given > mails);

				// Asked again, nothing more is given.
				Live<ClubScene>().sceneProtocol.OnSend_R_CLUB_BATTLE_REWARD();
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_BATTLE_REWARD));
				Assert.Equal(given, server::GameServer.Mail.Of(account).Count);
			}
			finally
			{
				Leave(server);
			}
		}

		// A tap on one of the club house's menu buttons.
		static void Tap(string button)
		{
			Live<ClubMainSceneUI>().GetComponentsInChildren<ClubMenuButtonUI>().First(x => x.name == button).OnClick();
		}

		[Fact]
		public void ClubHouseTapsOpenTheJoinRequestsTheGiftTheBuffsTheWarTheNoticeAndTheMissions()
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO);		// an earlier test's stopped server may have left it unanswered
			server::GameServer.Server server = EnterOwnClub("club-test-taps");
			try
			{
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				server::GameServer.ClubEntry club = server::GameServer.Club.ByKey(clubMgr.clubBase.clubKey);
				Tap("button_JoinRecv");
				StepUntil(() => Live<ClubJoinRecvBoxUI>() != null && clubMgr.waitingUsers.length == 2);
				ClubJoinRecvBoxUI.Close();

				Tap("button_DailyCheck");
				StepUntil(() => Live<ClubDailyCheckBoxUI>() != null);
				Live<ClubDailyCheckBoxUI>().OnClickReceive();
				StepUntil(() => clubMgr.dailyCheck.isCheck);
				ClubDailyCheckBoxUI.Close();

				// A slot tapped shows the buffs the club may put in it; the one tapped there is paid with the gift's club point.
				Tap("button_Buff");
				StepUntil(() => Live<ClubBuffBoxUI>() != null && Answered(PROTOCOL_TYPE.R_CLUB_BUFF_INFO));
				Live<ClubBuffBoxUI>().GetComponentsInChildren<ClubBuffItemUI>().First(x => x.buffSlot != null && x.buffSlot.buffIdx == 1).OnClickAction();
				Assert.Equal(ClubBuffBoxUI.Tap.Shop, Live<ClubBuffBoxUI>().curTap);
				Live<ClubBuffBoxUI>().OnClickBuff(2);
				StepUntil(() => clubMgr.buffs.buffSlot[1].buffID == 2);
				Assert.Equal(2, club.buffIDs[1]);
				Assert.Equal(ClubBuffBoxUI.Tap.Buff, Live<ClubBuffBoxUI>().curTap);
				ClubBuffBoxUI.Close();

				Tap("button_War");
				StepUntil(() => Live<ClubWarBoxUI>() != null);
				ClubWarBoxUI.Close();

				// The master writes a notice in the box: the club keeps it and the open box shows it.
				Tap("button_Notice");
				StepUntil(() => Live<ClubCommunityBoxUI>() != null);
				Live<ClubCommunityBoxUI>().GetComponentsInChildren<UIInput>().First(x => x.name == "input_Chat").value = "Practice at nine";
				Live<ClubCommunityBoxUI>().OnClickNotice();
				StepUntil(() => Live<ClubCommunityBoxUI>().GetComponentsInChildren<UILabel>().Any(x => x.text == "Practice at nine"));
				Assert.Equal("Practice at nine", club.notices[0][1]);
				ClubCommunityBoxUI.Close();

				Tap("button_Mission");
				StepUntil(() => AppScene.scene is MissionScene && Live<ClubMissionUI>() != null && Answered(PROTOCOL_TYPE.R_CLUB_MISSION_INFO));
			}
			finally
			{
				Leave(server);
			}
		}

		// The player's game is closed: both connections end.
		static void Quit()
		{
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.CSERVER);
			Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
		}

		[Fact]
		public void AJoinerAcceptedWhileOfflineIsCountedAndBothFindTheClubWhenTheyStartAgainWhereTheMemberLeavesByItsTap()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-house-master");
			try
			{
				ClubManager clubMgr = Singleton<ClubManager>.Inst;
				string name = clubMgr.clubBase.clubName;
				server::GameServer.ClubEntry club = server::GameServer.Club.ByKey(clubMgr.clubBase.clubKey);
				Quit();

				// A new player asks to join from the club search, and quits the game.
				EnterClub(server, "club-test-house-joiner");
				clubMgr = Singleton<ClubManager>.Inst;
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_SEARCH));		// the search screen's first list
				clubMgr.searchInfo.clubName = name;
				clubMgr.searchInfo.OnSearch();
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_SEARCH) && clubMgr.searchInfo.lstResult != null && clubMgr.searchInfo.lstResult.Count == 1 && Live<ClubSearchListItemUI>() != null);
				Live<ClubSearchListItemUI>().OnClickEnter();
				StepUntil(() => Live<ClubEnterBoxUI>() != null);
				Live<ClubEnterBoxUI>().OnClickOK();
				int joiner = server.accounts.FindOrCreate("club-test-house-joiner").userKey;
				StepUntil(() => club.requests.Exists(x => x.account.userKey == joiner) && MessageUI.main != null && MessageUI.main.GetComponentsInChildren<UILabel>(true).Any(l => l.text == Manage.Utility.GetString(970153)));
				Quit();

				// The master starts again: the club house; the offline joiner accepted, the master's connection goes on.
				EnterClub(server, "club-test-house-master");
				clubMgr = Singleton<ClubManager>.Inst;
				StepUntil(() => Live<ClubMainSceneUI>() != null && clubMgr.members.length == 1);
				Tap("button_JoinRecv");
				StepUntil(() => clubMgr.waitingUsers.Find(joiner) != null);
				ClubInterface.OnUserJoinConfirm(joiner);
				StepUntil(() => clubMgr.members.Find(joiner) != null);
				Assert.Equal("2", Live<ClubMainSceneUI>().GetComponentsInChildren<UILabel>().First(x => x.name == "label_ClubMemCount").text);
				StepUntil(() => Answered(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO));		// the join requests asked again after the accept
				Quit();

				// The member starts again: the club house; its tap leaves the club, back to the search.
				EnterClub(server, "club-test-house-joiner");
				clubMgr = Singleton<ClubManager>.Inst;
				StepUntil(() => Live<ClubMainSceneUI>() != null && clubMgr.members.length == 2);
				Assert.False(clubMgr.members.Find(club.master.userKey).isLogin);		// the master's game was closed
				Assert.True(clubMgr.members.Find(joiner).isLogin);
				Tap("button_Quit");
				StepUntil(() => club.members.Count == 1 && Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();
				StepUntil(() => Live<ClubSearchSceneUI>() != null && Answered(PROTOCOL_TYPE.R_CLUB_SEARCH));
				Assert.False(clubMgr.isJoin);
			}
			finally
			{
				Leave(server);
			}
		}

		[Fact]
		public void AMemberPutOutOfHisClubWhileInTheLobbyIsToldSoWhenHeOpensItAndIsNotLeftWaiting()
		{
			server::GameServer.Server server = EnterOwnClub("club-test-put-out");
			try
			{
				server::GameServer.ClubEntry club = server::GameServer.Club.ByKey(Singleton<ClubManager>.Inst.clubBase.clubKey);
				AppScene.Load(SceneType.MainMenuScene);
				StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);
				club.members.Remove(server.accounts.FindOrCreate("club-test-put-out"));

				// The club server refuses his join: its notice shows, and the waiting overlay goes.
				Live<MainMenuSceneUI>().OnClub();
				StepUntil(() => MessageUI.main != null && MessageUI.main.GetComponentsInChildren<UILabel>(true).Any(l => l.text == Manage.Utility.GetString(970265)) && Live<WaitingUI>() == null);
			}
			finally
			{
				Leave(server);
			}
		}
}
}
