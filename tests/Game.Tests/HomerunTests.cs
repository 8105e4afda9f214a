extern alias server;

using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Homerun mode, from a login with a team, against the stand-in server.
	public class HomerunTests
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

		static HomerunSubScene SubScene()
		{
			HomerunScene scene = AppScene.scene as HomerunScene;
			return scene != null && scene.sceneMgr != null ? scene.sceneMgr.currentObject as HomerunSubScene : null;
		}

		/// <summary>Logs in with a team and opens homerun mode from the mode hub; its main screen
		/// asks for the week's ranking and the free tickets.</summary>
		static void EnterHomerun(server::GameServer.Server server, string userID)
		{
			EngineLoop.Reset();
			// An earlier test may have stopped its server before the main screen's asks were answered.
			foreach (PROTOCOL_TYPE type in new[] { PROTOCOL_TYPE.R_HOMERUNMODE_INFO, PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, PROTOCOL_TYPE.R_HOMERUNMODE_START, PROTOCOL_TYPE.R_HOMERUNMODE_END })
				Packet.Unlock(type);
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("hive.localPlayerId", userID);
			server.accounts.FindOrCreate(userID).teamName = "Homerun Team";
			Net.GServer.OnDefault();
			AppScene.Load(SceneType.LogoScene, true);
			StepUntil(() => Net.GServer.isLogin && Live<LoginSceneUI>() != null);
			Live<LoginSceneUI>().OnClick_EnterGame();
			StepUntil(() => AppScene.scene is MainMenuScene);

			Live<MainMenuSceneUI>().OnPlayMode();
			StepUntil(() => AppScene.scene is GameModeScene);
			((GameModeScene)AppScene.scene).sceneUI.OnHomerun();
			StepUntil(() => SubScene() is HomerunMainScene && Singleton<HomerunManager>.Inst.GetBaseInfo().freeTicketCount > 0);
		}

		[Fact]
		public void ADerbyStartsWithABatterAndATicketAndGoesToThePlay()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterHomerun(server, "homerun-test-team");
				HomerunManager homerunMgr = Singleton<HomerunManager>.Inst;
				Assert.Equal(2, homerunMgr.GetRankInfo().lstUserRank.Count);

				Live<HomerunMainSceneUI>().OnClickSelectPlayer();
				StepUntil(() => SubScene() is HomerunStartScene);

				// The screen lists the team's batters, the first one picked; a tap on the third picks him.
				ListTypePlayerCardUI[] listed = Live<HomerunStartSceneUI>().GetComponentsInChildren<ListTypePlayerCardUI>();
				Assert.Equal(Singleton<CardManager>.Inst.GetUsableBatters().Select(b => b.uniqueID), listed.Select(c => c.uniqueID));
				Assert.Equal(9, listed.Length);
				Assert.Equal(listed[0].uniqueID, homerunMgr.GetSelectBatterUID());
				listed[2].OnClickCard();
				int uid = listed[2].uniqueID;
				Assert.Equal(uid, homerunMgr.GetSelectBatterUID());
				Assert.True(Live<HomerunStartSceneUI>().GetComponentsInChildren<ListTypePlayerCardUI>().Single(c => c.uniqueID == uid).isSelected);
				Live<HomerunStartSceneUI>().OnClickStart();
				StepUntil(() => AppScene.scene is GamePlayScene);
				Assert.Equal(Homerun.HomerunState.Playing, homerunMgr.sceneState);
				// The play is handed the derby's match: the picked batter is its user player.
				Assert.Same(homerunMgr.matchDataMgr, GameData.matchDataMgr);
				Assert.Equal(Match.PlayModuleType.HomerunMode, GameData.matchDataMgr.moduleType);
				Assert.Equal(uid, GameData.matchDataMgr.hrDerby.GetPlayerRound().GetUserPlayer().player.uniqueID);
				// Both sides wear the team's uniforms, rows of TeamUniform.txt.
				Assert.NotNull(TeamUniformTBL.GetData(GameData.matchDataMgr.teamMgr.GetTeam(FieldType.Away).awayUniformID));
				Assert.NotNull(TeamUniformTBL.GetData(GameData.matchDataMgr.teamMgr.GetTeam(FieldType.Home).homeUniformID));
				Assert.Equal(server::GameServer.Homerun.FREE_TICKETS - 1, server::GameServer.Homerun.Of(server.accounts.FindOrCreate("homerun-test-team")).tickets);

				// In the derby's stadium (its board up) the batter comes in, the countdown runs and the first pitch is thrown.
				StepUntil(() => Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.ThrowStart);
				Assert.Equal((int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_Stadium), Match.Instance.gameMgr.stadiumMgr.stadiumData.uID);
				Assert.NotNull(Live<StadiumHRUI>());
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ARankingLongerThanItsViewScrolls()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterHomerun(server, "homerun-scroll-team");
				HomerunManager homerunMgr = Singleton<HomerunManager>.Inst;
				HomerunRankInfoUI rankInfo = Live<HomerunRankInfoUI>();
				Unit.ScrollViewUI list = rankInfo.GetComponentInChildren<Unit.ScrollViewUI>();

				// The week's two entries fit the view; eight do not, and the list scrolls to the last.
				rankInfo.ApplyRankInfo(homerunMgr);
				Assert.Equal(2, list.grid.transform.childCount);
				Assert.False(list.scrollView.enabled);
				var ranks = homerunMgr.GetRankInfo().lstUserRank;
				ranks.AddRange(ranks.Concat(ranks).Concat(ranks).ToList());
				rankInfo.ApplyRankInfo(homerunMgr);
				Assert.Equal(8, list.grid.transform.childCount);
				Assert.True(list.scrollView.enabled);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ADerbyBattedToItsTimeEndsOnTheResultScreenAndTheRankingShowsTheUser()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterHomerun(server, "homerun-result-team");
				HomerunManager homerunMgr = Singleton<HomerunManager>.Inst;
				Live<HomerunMainSceneUI>().OnClickSelectPlayer();
				StepUntil(() => SubScene() is HomerunStartScene);
				int uid = server::GameServer.Team.Of(server.accounts.FindOrCreate("homerun-result-team")).cards[0].uid;
				Live<HomerunStartSceneUI>().OnClickSelectBatter(uid);
				Live<HomerunStartSceneUI>().OnClickStart();
				StepUntil(() => AppScene.scene is GamePlayScene);
				long point = server.accounts.FindOrCreate("homerun-result-team").point;

				// Each pitch is swung at from the batting screen; after the first the round's time is cut to a few pitches.
				int swings = 0;
				for (int pitch = 0; pitch < 5 && AppScene.scene is GamePlayScene; pitch++)
				{
					StepUntil(() => !(AppScene.scene is GamePlayScene) || (Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.ThrowStart));
					if (!(AppScene.scene is GamePlayScene))
						break;
					Live<MatchBatterUI>().OnSwing();
					swings++;
					if (pitch == 0)
						GameData.matchDataMgr.hrDerby.info.playTime = 7f;
					StepUntil(() => !(AppScene.scene is GamePlayScene) || Match.Instance.gameMgr.GetGameState() != Match.StateType.ThrowStart);
				}

				Assert.True(swings > 1);

				// The time up ends the game: the result screen sends the record and the server counts it.
				server::GameServer.Account account = server.accounts.FindOrCreate("homerun-result-team");
				server::GameServer.Homerun.Data data = server::GameServer.Homerun.Of(account);
				StepUntil(() => SubScene() is HomerunResultScene && data.matchCount == 1);
				Assert.False(data.playing);
				Assert.Equal(Homerun.HomerunState.Result, homerunMgr.sceneState);

				// The reward of the point's HomerunGameResult row: paid by the server, shown as the base reward with no bonus.
				ItemUnitEx reward;
				Assert.True(HomerunGameResultRewardTBL.GetRewardItemData(homerunMgr.GetResult().point, out reward));
				Assert.Equal(point + reward.itemCount, account.point);
				UILabel bonus = Live<HomerunResultRewardInfoUI>().gameObject.FindChildComponentByName<UILabel>("label_BonusReward");
				StepUntil(() => bonus.text == Manage.Utility.GetString(914031));
				Assert.Equal(reward.itemCount, homerunMgr.GetRewardInfo().lstRewardItem.Single(i => i.itemID == reward.itemID).itemCount);

				// Its OK leads back to the main screen, whose ranking shows the user's team and the derby's batter.
				Live<HomerunResultSceneUI>().OnClickResultOK();
				StepUntil(() => SubScene() is HomerunMainScene && homerunMgr.GetRankInfo().lstUserRank.Count == 2);
				Assert.Equal(server::GameServer.Team.Of(account).cards[0].playerID, homerunMgr.GetRankInfo().lstUserRank.Single(r => r.teamName == "Homerun Team").playerID);

				// The rank reward box lists each HomerunWeeklyResultReward row with its gold, the user's rank's row marked.
				Live<HomerunMainSceneUI>().OnClickRankRewardInfo();
				HomerunRankRewardListItem[] rows = Live<HomerunRankRewardBoxUI>().GetComponentsInChildren<HomerunRankRewardListItem>();
				var table = HomerunWeeklyResultRewardTBL.GetRewardItemDataList();
				Assert.Equal(table.Select(d => "x" + Manage.Utility.GetMoneyText(d.rewardMoney)), rows.Select(r => r.gameObject.FindChildComponentByName<UILabel>("label_Count").text));
				int rank = homerunMgr.GetRankInfo().myRankInfo.rank;
				Assert.Equal(new[] { table.FindIndex(d => d.rankingMIN <= rank && rank <= d.rankingMAX) }, Enumerable.Range(0, rows.Length).Where(i => rows[i].gameObject.FindChildComponentByName<UISprite>("sprite_UserRank").gameObject.activeSelf));
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ADerbyWithHomerunsShowsTheirCountAndPointsOnTheResultAndInTheRanking()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterHomerun(server, "homerun-count-team");
				HomerunManager homerunMgr = Singleton<HomerunManager>.Inst;
				Live<HomerunMainSceneUI>().OnClickSelectPlayer();
				StepUntil(() => SubScene() is HomerunStartScene);
				Live<HomerunStartSceneUI>().OnClickStart();
				StepUntil(() => AppScene.scene is GamePlayScene);

				// Two pitches met as they reach the plate, each driven deep (a play forced as the tutorial forces
				// one): two home runs, a short one and a long one, each worth the points the mode counts for it,
				// the long one more for its distance (HomerunDistancePointInfo's rows); the camera follows each
				// ball's flight as its table row sets it. As each pitch comes the record panel counts the home runs
				// so far and shows the last one's points; each hit's result item shows its kind and points.
				int points = 0, distancePoint = 0, lastPoint = 0;
				Func<string, UILabel> record = name => Live<GameHRModeRecordUI>().gameObject.FindChildComponentByName<UILabel>(name);
				for (int pitch = 0; pitch < 2; pitch++)
				{
					Match.GameManager gameMgr = null;
					StepUntil(() => Live<GameHRModeRecordUI>() != null && record("label_HRCount").text == pitch.ToString());
					Assert.Equal(pitch == 0 ? string.Empty : lastPoint.ToString(), record("label_CurrPoint").text);
					StepUntil(() => (gameMgr = Match.Instance.gameMgr) != null && gameMgr.GetGameState() == Match.StateType.Throw && gameMgr.gameInfo.hitRatio > 0.5f);
					gameMgr.gameForce.Start();
					gameMgr.gameForce.hitForce.isForceHit = true;
					gameMgr.gameForce.hitForce.hitForce = pitch == 0 ? 130f : 250f;
					gameMgr.gameForce.hitForce.LHValue = 30f;
					gameMgr.gameForce.hitForce.LRValue = 40f;
					Live<MatchBatterUI>().OnSwing();
					StepUntil(() => gameMgr.GetGameState() == Match.StateType.TurnEnd);
					Assert.Equal(Match.HitResult.Homerun, gameMgr.gameInfo.hitResult);
					Assert.NotEqual(CameraActionType.None, gameMgr.gameCamera.actionType);
					Match.HomerunDerbyModule.HR_POINT hrPoint = ((Match.HomerunModeModule)gameMgr.gameModule.curModule).hrPoint;
					Assert.Equal(HomerunDistancePointTBL.GetPoint(gameMgr.gameInfo.impactDistance), hrPoint.distancePoint);
					Assert.True(hrPoint.distancePoint > distancePoint);
					distancePoint = hrPoint.distancePoint;
					GameHRModeHitResultItem item = Live<GameHRModeHitResultUI>().GetComponentsInChildren<GameHRModeHitResultItem>().Single(i => i.IsEqualType(Match.HRGameResult.Homerun));
					Assert.Equal(Manage.Utility.GetString(910099) + " : " + (hrPoint.distancePoint + hrPoint.homerunPoint) * hrPoint.burningMult, item.gameObject.FindChildComponentByName<UILabel>("label_Text").text);
					lastPoint = hrPoint.totalPoint;
					points += lastPoint;
					gameMgr.gameForce.Stop();
				}
				StepUntil(() => record("label_HRCount").text == "2" && record("label_MyPoint").text == Manage.Utility.GetMoneyText(points));
				GameData.matchDataMgr.hrDerby.info.playTime = 1f;

				// The result screen shows both home runs and the points of both; the server keeps them as the best.
				server::GameServer.Homerun.Data data = server::GameServer.Homerun.Of(server.accounts.FindOrCreate("homerun-count-team"));
				Func<UILabel> shown = () => Live<HomerunResultGameInfoUI>().GetComponentsInChildren<UILabel>().Single(l => l.name == "label_ResultHomerun");
				StepUntil(() => SubScene() is HomerunResultScene && data.matchCount == 1 && shown().text != string.Empty);
				Assert.Equal(2, homerunMgr.GetResult().hrCount);
				Assert.Equal(points, homerunMgr.GetResult().point);
				Assert.Equal("2", shown().text);
				Assert.Equal(points, data.bestPoint);

				// Back on the main screen, the ranking shows the derby's points as the user's best.
				Live<HomerunResultSceneUI>().OnClickResultOK();
				StepUntil(() => SubScene() is HomerunMainScene && homerunMgr.GetRankInfo().lstUserRank.Count == 2);
				Assert.Equal(points, homerunMgr.GetRankInfo().lstUserRank.Single(r => r.teamName == "Homerun Team").point);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void ASwingAsTheBallReachesThePlateMeetsThePitchFromTheMound()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterHomerun(server, "homerun-swing-team");
				Live<HomerunMainSceneUI>().OnClickSelectPlayer();
				StepUntil(() => SubScene() is HomerunStartScene);
				Live<HomerunStartSceneUI>().OnClickSelectBatter(server::GameServer.Team.Of(server.accounts.FindOrCreate("homerun-swing-team")).cards[0].uid);
				Live<HomerunStartSceneUI>().OnClickStart();
				StepUntil(() => AppScene.scene is GamePlayScene);

				// The pitcher throws from the mound of the stadium's formation; swung at as the ball reaches the
				// plate, the bat meets it and the ball is in play (a home run or not, as the swing's angles fall).
				Match.GameManager gameMgr = null;
				StepUntil(() => (gameMgr = Match.Instance.gameMgr) != null && gameMgr.GetGameState() == Match.StateType.Throw && gameMgr.gameInfo.hitRatio > 0.5f);
				Assert.Equal(18.44, gameMgr.defenseTeam.pitcher.playerObject.transform.position.z, 2);
				Live<MatchBatterUI>().OnSwing();
				Assert.True(gameMgr.gameInfo.isHit);
				StepUntil(() => gameMgr.GetGameState() == Match.StateType.Hit);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AStartWithoutAFreeTicketTakesAHeldOne()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				server::GameServer.Account account = server.accounts.FindOrCreate("homerun-held-team");
				account.teamName = "Homerun Team";
				server::GameServer.Upgrade.GiveItem(account, 75000019, 1);
				EnterHomerun(server, "homerun-held-team");

				// No free ticket left: the held one starts the derby, and is gone on both sides.
				server::GameServer.Homerun.Of(account).tickets = 0;
				Live<HomerunMainSceneUI>().OnClickSelectPlayer();
				StepUntil(() => SubScene() is HomerunStartScene && Singleton<HomerunManager>.Inst.GetBaseInfo().freeTicketCount == 0);
				Live<HomerunStartSceneUI>().OnClickStart();
				StepUntil(() => AppScene.scene is GamePlayScene);
				Assert.Equal(0, Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket));
				Assert.DoesNotContain(server::GameServer.Upgrade.ItemsOf(account), item => item.itemID == 75000019);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AStartTheServerRefusesForWantOfATicketStaysOnTheStartScreen()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				EnterHomerun(server, "homerun-noticket-team");
				Live<HomerunMainSceneUI>().OnClickSelectPlayer();
				StepUntil(() => SubScene() is HomerunStartScene);

				// The screen still counts free tickets, the server has none left: NO_CURRENCY, its message, no game.
				server::GameServer.Homerun.Of(server.accounts.FindOrCreate("homerun-noticket-team")).tickets = 0;
				int uid = server::GameServer.Team.Of(server.accounts.FindOrCreate("homerun-noticket-team")).cards[0].uid;
				Live<HomerunStartSceneUI>().OnClickSelectBatter(uid);
				Live<HomerunStartSceneUI>().OnClickStart();
				StepUntil(() => MessageUI.main != null && MessageUI.main.GetComponentsInChildren<UILabel>(true).Any(l => l.text == Manage.Utility.GetString(914044)));
				Assert.IsType<HomerunStartScene>(SubScene());
				Assert.NotEqual(Homerun.HomerunState.Playing, Singleton<HomerunManager>.Inst.sceneState);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}
	}
}
