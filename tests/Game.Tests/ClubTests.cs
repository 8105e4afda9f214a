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
			while (done() == false && watch.Elapsed.TotalSeconds < 10)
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

				Singleton<ClubManager>.Inst.searchInfo.clubName = name;
				Singleton<ClubManager>.Inst.searchInfo.OnSearch();
				StepUntil(() => Singleton<ClubManager>.Inst.searchInfo.lstResult != null && Singleton<ClubManager>.Inst.searchInfo.lstResult.Any(x => x.clubKey == clubKey));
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
			EngineLoop.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = "Team " + userID;
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene && Live<MainMenuSceneUI>() != null);
			Live<MainMenuSceneUI>().OnClub();
			StepUntil(() => AppScene.scene is ClubScene && Live<ClubSearchSceneUI>() != null);
			Live<ClubSearchSceneUI>().uiCreate.OnClick();
			StepUntil(() => Live<ClubCreateBoxUI>() != null);
			Create("Club " + Guid.NewGuid().ToString("N").Substring(0, 8));
			StepUntil(() => Singleton<ClubManager>.Inst.clubBase.clubKey != 0);
			// The result box of the creation leads into the club house.
			StepUntil(() => Live<ClubCreateBoxResultUI>() != null);
			Live<ClubCreateBoxUI>().OnClickOK();
			StepUntil(() => Live<ClubMainSceneUI>() != null && Singleton<ClubManager>.Inst.members.length == 1);
			return server;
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

		static bool Answered(PROTOCOL_TYPE_CX type)
		{
			bool answered = Packet.Lock(type);
			if (answered)
				Packet.Unlock(type);
			return answered;
		}

		[Fact]
		public void MasterGradesAndExpelsAMemberTakesTheGiftOnceSwitchesABuffAndSeesTheWar()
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
				ClubInterface.OnDailyCheckRecv();
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV));
				Assert.Equal((long)server::GameServer.ClubChannel.GIFT_CLUB_POINT, club.clubPoint);

				// A buff is paid with club point; one dearer than what is left is refused.
				ClubSceneProtocol protocol = Live<ClubScene>().sceneProtocol;
				protocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(1, (byte)ClubMemberLevel.Manager, 0, 1, 1);
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM));
				Assert.Equal(1, club.buffIDs[0]);
				protocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(1, (byte)ClubMemberLevel.Manager, 1, 3, 1);
				StepUntil(() => Answered(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM));
				Assert.Equal(0, club.buffIDs[1]);

				// The club war ranks the clubs that take part by their war point.
				ClubInterface.OnClubWarInfo();
				StepUntil(() => clubMgr.clubWarInfo.warRankingInfo.lstCountAll >= 1 && clubMgr.clubWarInfo.warContributionInfo.lstRankData.Count == 1);
			}
			finally
			{
				Leave(server);
			}
		}
}
}
