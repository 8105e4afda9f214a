// Stands in for the game's server (not part of the game): the login, R_GAMEACCOUNT_LOGIN, answered
// the way GProtocol.OnRecv_A_GAMEACCOUNT_LOGIN reads it. 0: the account has a team and the lobby
// load follows; 1: a new account with no team; 2: refused (no user id).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class Login
	{
		public const byte OK = 0;
		public const byte NO_TEAM = 1;
		public const byte REFUSED = 2;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN] = OnLogin;
		}

		static void OnLogin(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_GAMEACCOUNT_LOGIN writes them.
			string userID = request.ReadStringA();
			string gameToken = request.ReadStringA();
			string hiveUID = request.ReadStringA();
			string versionName = request.ReadStringA();
			byte buildMarket = request.ReadByte();
			string hiveDID = request.ReadStringA();
			string deviceName = request.ReadStringA();
			string clientIP = request.ReadStringA();
			byte language = request.ReadByte();
			byte pushOption = request.ReadByte();
			bool nightPush = request.ReadBoolean();
			double deviceTime = request.ReadDouble();
			string version = request.ReadStringA();
			Console.WriteLine("login " + userID + " " + versionName + " " + version);

			Answer answer = new Answer();
			if (string.IsNullOrEmpty(userID))
			{
				answer.Write(REFUSED);
				session.Send(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN, answer);
				return;
			}

			Account account = session.server.accounts.FindOrCreate(userID);
			session.account = account;

			// The game server to go on with is this one.
			answer.Write(account.hasTeam ? OK : NO_TEAM);
			answer.Write(account.userKey);									// ticket
			answer.Write(session.LocalEndPoint.Address.ToString());			// address
			answer.Write((ushort)session.LocalEndPoint.Port);				// port
			answer.WriteA(Guid.NewGuid().ToString("N"));					// security token
			session.Send(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN, answer);

			if (account.hasTeam)
				Lobby.SendLoad(session, true);
		}
	}
}
