extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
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
			for (int frame = 0; done() == false && (frame < 10 * EngineLoop.FramesPerSecond || watch.Elapsed.TotalSeconds < 10); ++frame)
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
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);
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
		public void AnInvitationToAFriendWhoIsNotOnlineIsRefused()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			try
			{
				// The kept friend has no session: the invitation is refused at once, no box waits.
				FriendData friend = MakeFriend(server, "friendly-test-team", "Friendly Team");
				Live<FriendListSceneUI>().OnMatch(friend.friendIndex);
				StepUntil(() => Live<MessageBoxUI>() != null);
				Assert.Null(Live<FriendMatchInviteBoxUI>());
				Assert.True(AppScene.scene is FriendScene);
			}
			finally
			{
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		/// <summary>A second player on its own connection to the server, framed as the client frames
		/// its messages: it logs in with its team and sends and reads what a test names.</summary>
		class SecondPlayer : IDisposable
		{
			readonly TcpClient client;
			readonly NetworkStream stream;
			readonly List<KeyValuePair<ushort, byte[]>> received = new List<KeyValuePair<ushort, byte[]>>();
			byte sequence;

			public SecondPlayer(int port, string userID)
			{
				client = new TcpClient("127.0.0.1", port);
				stream = client.GetStream();
				server::GameServer.Answer greet = new server::GameServer.Answer();
				greet.WriteA(Guid.NewGuid().ToString("N"));
				Send((ushort)PROTOCOL_SYSTEM.NET_CONNECT, greet);
				new Thread(Read) { IsBackground = true }.Start();
				Receive((ushort)PROTOCOL_SYSTEM.NETCONNECT_RESULT);

				// The fields in the order GProtocol.OnSend_R_GAMEACCOUNT_LOGIN writes them.
				server::GameServer.Answer login = new server::GameServer.Answer();
				foreach (string text in new[] { userID, "token", "uid", "1.0.0" })
					login.WriteA(text);
				login.Write((byte)0);
				foreach (string text in new[] { "did", "device", "ip" })
					login.WriteA(text);
				login.Write((byte)0);
				login.Write((byte)1);
				login.Write(false);
				login.Write(0.0);
				login.WriteA("1.0.0");
				Send(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, login);
				Receive(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN);
			}

			void Read()
			{
				try
				{
					ushort protocol;
					byte seq;
					byte[] body;
					while (PacketFrame.Read(stream, null, out protocol, out seq, out body))
					{
						lock (received)
							received.Add(new KeyValuePair<ushort, byte[]>(protocol, body));
					}
				}
				catch (System.IO.IOException) { }
				catch (ObjectDisposedException) { }
			}

			public void Send(PROTOCOL_TYPE type, server::GameServer.Answer body)
			{
				Send((ushort)type, body);
			}

			void Send(ushort protocol, server::GameServer.Answer body)
			{
				byte[] bytes = body.ToArray();
				byte[] frame = PacketFrame.Encode(protocol, PACKET_ENCRYPT_TYPE.pET_NONE, ++sequence, bytes, bytes.Length, null);
				stream.Write(frame, 0, frame.Length);
			}

			public PacketRead Receive(PROTOCOL_TYPE type)
			{
				return Receive((ushort)type);
			}

			/// <summary>The first message of that type not read yet, while the client's frames run.</summary>
			PacketRead Receive(ushort protocol)
			{
				byte[] body = null;
				StepUntil(() =>
				{
					lock (received)
					{
						int index = received.FindIndex(x => x.Key == protocol);
						if (index >= 0)
						{
							body = received[index].Value;
							received.RemoveAt(index);
						}
					}
					return body != null;
				});
				return new PacketRead(body);
			}

			public void Dispose()
			{
				client.Close();
			}
		}

		/// <summary>Logs the user in, with a team, onto the friends' screen, and a second player online;
		/// the second player asks the user for friendship and the user accepts. The server's friends
		/// outlive each test's server, so the second player's key (after keyBase others) is one no
		/// other test's player holds.</summary>
		static SecondPlayer MakeOnlineFriend(server::GameServer.Server server, string userID, string teamName, string secondID, string secondTeam, int keyBase)
		{
			MakeFriend(server, userID, teamName);
			for (int i = 0; i < keyBase; i++)
				server.accounts.FindOrCreate("friendly-key-" + i);
			server.accounts.FindOrCreate(secondID).teamName = secondTeam;
			SecondPlayer second = new SecondPlayer(server.Port, secondID);
			second.Send(PROTOCOL_TYPE.R_FRIEND_LIST, new server::GameServer.Answer());
			second.Receive(PROTOCOL_TYPE.A_FRIEND_LIST);
			server::GameServer.Answer request = new server::GameServer.Answer();
			request.Write(teamName);
			second.Send(PROTOCOL_TYPE.R_FRIEND_REQUEST, request);
			second.Receive(PROTOCOL_TYPE.A_FRIEND_REQUEST);

			int secondKey = server.accounts.FindOrCreate(secondID).userKey;
			FriendList friends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
			((FriendScene)AppScene.scene).sceneProtocol.OnSend_R_FRIEND_CONFIRM(1, secondKey);
			StepUntil(() => friends.friendCount == 2);
			return second;
		}

		[Fact]
		public void AnOnlineFriendGetsTheInvitationDeclinesItOnceThenJoinsTheHostsRoom()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			string secondTeam = "Second " + Guid.NewGuid().ToString("N").Substring(0, 6);
			SecondPlayer second = null;
			try
			{
				second = MakeOnlineFriend(server, "friendly-host-team", "Host Team", "friendly-second-player", secondTeam, 100);
				int secondKey = server.accounts.FindOrCreate("friendly-second-player").userKey;

				// The invitation reaches the friend's session; its decline comes back as a message.
				Live<FriendListSceneUI>().OnMatch(secondKey);
				StepUntil(() => Live<FriendMatchInviteBoxUI>() != null);
				PacketRead invite = second.Receive(PROTOCOL_TYPE.E_EXERCISE_INVITE);
				uint id = invite.ReadUInt32();
				Assert.Equal("Host Team", invite.ReadString());
				server::GameServer.Answer deny = new server::GameServer.Answer();
				deny.Write((int)id);
				second.Send(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, deny);
				StepUntil(() => Live<FriendMatchInviteBoxUI>() == null && Live<MessageBoxUI>() != null);
				Live<MessageBoxUI>().OnClickOk();

				// Invited again, the friend joins: the user hosts the room, the friend plays away.
				Live<FriendListSceneUI>().OnMatch(secondKey);
				id = second.Receive(PROTOCOL_TYPE.E_EXERCISE_INVITE).ReadUInt32();
				server::GameServer.Answer join = new server::GameServer.Answer();
				join.Write((int)id);
				join.Write((byte)Roster.defRosterNo);								// the roster it joins with
				second.Send(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN, join);
				Assert.Equal(0, second.Receive(PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN).ReadByte());
				Assert.Equal(0, second.Receive(PROTOCOL_TYPE.E_EXERCISE_INFO).ReadByte());			// the friend's side: away
				StepUntil(() => SubScene() is FriendShipMatchScene && Live<FriendShipMatchMainUI>() != null);
				Versus.MatchInfo info = Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo;
				Assert.True(info.homeTeam.isPlayTeam);
				Assert.Equal("Host Team", info.homeTeam.teamName);
				Assert.Equal(secondTeam, info.awayTeam.teamName);

				// The friend is ready, the user hosting starts: the match starts for both.
				server::GameServer.Answer ready = new server::GameServer.Answer();
				ready.Write((byte)1);
				second.Send(PROTOCOL_TYPE.N_EXERCISE_READY, ready);
				StepUntil(() => Singleton<VersusManager>.Inst.vsFriendly.setInfo.IsReady == 1);
				Live<FriendShipMatchMainUI>().OnClickStart();
				Assert.Equal(0, second.Receive(PROTOCOL_TYPE.E_EXERCISE_START).ReadByte());
				second.Receive(PROTOCOL_TYPE.E_VERSUS_MATCHING);
				StepUntil(() => SubScene() is VersusMatchStartScene);
			}
			finally
			{
				if (second != null)
					second.Dispose();
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
				Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.GSERVER);
				server.Stop();
			}
		}

		[Fact]
		public void AnOnlineFriendsInvitationIsAcceptedOnTheUsersOwnScreenAndTheFriendHosts()
		{
			server::GameServer.Server server = server::GameServer.Server.Start(server::GameServer.Program.ConfigPort());
			string secondTeam = "Second " + Guid.NewGuid().ToString("N").Substring(0, 6);
			SecondPlayer second = null;
			try
			{
				second = MakeOnlineFriend(server, "friendly-guest-team", "Guest Player Team", "friendly-inviting-player", secondTeam, 200);

				// The friend invites the user: the accept box opens on the user's screen.
				server::GameServer.Answer invite = new server::GameServer.Answer();
				invite.Write(server.accounts.FindOrCreate("friendly-guest-team").userKey);
				second.Send(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND, invite);
				Assert.Equal(0, second.Receive(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND).ReadByte());
				StepUntil(() => Live<FriendMatchAcceptBoxUI>() != null);

				// Accepted and joined in the room: the friend hosts (home), its answer tells it so.
				Live<FriendMatchAcceptBoxUI>().OnAccept();
				StepUntil(() => SubScene() is FriendShipMatchScene && Live<FriendShipMatchMainUI>() != null);
				Live<FriendShipMatchMainUI>().OnClickAccept();
				Assert.Equal(1, second.Receive(PROTOCOL_TYPE.E_EXERCISE_INFO).ReadByte());			// the friend's side: home
				Versus.MatchInfo info = Singleton<VersusManager>.Inst.vsFriendly.vsMatchInfo;
				StepUntil(() => info.awayTeam.teamName == "Guest Player Team");
				Assert.True(info.awayTeam.isPlayTeam);
				Assert.Equal(secondTeam, info.homeTeam.teamName);
			}
			finally
			{
				if (second != null)
					second.Dispose();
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

				// Accepted, the invitation opens the friendly room, where it is joined with the roster picked.
				ReceiveInvitation().OnAccept();
				StepUntil(() => SubScene() is FriendShipMatchScene && Live<FriendShipMatchMainUI>() != null);
				Assert.Equal(friendName, versusMgr.vsInvitation.friendName);
				versusMgr.vsFriendly.setInfo.SetPlayRoster(Roster.maxRosterNo);
				Live<FriendShipMatchMainUI>().OnClickAccept();

				// The friend hosts the room (home); the user plays the away side.
				Versus.MatchInfo info = versusMgr.vsFriendly.vsMatchInfo;
				StepUntil(() => info.awayTeam.teamName == "Guest Team");
				Assert.True(info.awayTeam.isPlayTeam);
				Assert.Equal(Roster.maxRosterNo, info.awayTeam.btRoster);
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
				// The result page's score board shows the game's runs: away on top, home below.
				Match.GameScore score = versusMgr.matchDataMgr.gameResult.gameScore;
				Assert.Contains(Live<FriendShipMatchResultViewUI>().GetComponentsInChildren<MatchScoreBoardItemUI>(), item => item.name == "R_Item"
					&& item.transform.Find("label_TopValue").GetComponent<UILabel>().text == score.awayScore.ToString() && item.transform.Find("label_BotValue").GetComponent<UILabel>().text == score.homeScore.ToString());

				// The record page: each side's nine at their line-up's order and positions, the runs each scored adding up to
				// the side's, and its starting pitcher at his position.
				Live<FriendShipMatchResultViewUI>().OnClickGameRecord();
				StepUntil(() => Live<VersusMatchRecordBoxUI>() != null);
				Match.GameResult result = versusMgr.matchDataMgr.gameResult;
				foreach (Match.TeamInfo team in new[] { versusMgr.matchDataMgr.teamMgr.awayTeam, versusMgr.matchDataMgr.teamMgr.homeTeam })
				{
					bool home = team.fieldType == FieldType.Home;
					TeamRecord record = home ? result.homeTeamRecord : result.awayTeamRecord;
					Assert.Equal(string.Join(" ", team.players.Where(p => p.batterIndex < 9 && p.batterPosition < PlayerPosition.SP).OrderBy(p => p.batterIndex).Select(p => p.batterIndex + ":" + p.playerID + ":" + (int)p.batterPosition)),
						string.Join(" ", record.batterRecords.OrderBy(r => r.lineup).Select(r => r.lineup + ":" + r.subID + ":" + r.position)));
					Assert.Equal(home ? score.homeScore : score.awayScore, record.batterRecords.Sum(r => r.GetRecord(BatterRecord.Type.Runs)));
					Assert.Equal(team.startPitcherID + ":" + (int)PlayerPosition.SP, string.Join(" ", record.pitcherRecords.Select(r => r.subID + ":" + r.position)));
				}
				Live<MatchRecordTapUI>().OnClickBatterRecord();
				Assert.Equal(Match.Team.BATTER_COUNT, Live<VersusMatchRecordBoxUI>().GetComponentsInChildren<MatchPlayerRecordListItemUI>().Count(i => i.gameObject.activeInHierarchy));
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
