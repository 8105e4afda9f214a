// Stands in for the game's server (not part of the game): the team creation, R_TEAMNAME_CHECK and
// R_TEAM_CREATE, answered the way the client's GProtocol.OnRecv_A_TEAMNAME_CHECK and
// OnRecv_A_TEAM_CREATE read them. A team name is free while no other account holds it.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class TeamCreate
	{
		// A_TEAMNAME_CHECK
		public const byte NAME_FREE = 0;
		public const byte NAME_TAKEN = 1;

		// A_TEAM_CREATE
		public const byte CREATED = 0;
		public const byte CREATE_NAME_TAKEN = 1;
		public const byte CREATE_HAS_TEAM = 2;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_TEAMNAME_CHECK] = OnTeamNameCheck;
			handlers[PROTOCOL_TYPE.R_TEAM_CREATE] = OnTeamCreate;
		}

		static void OnTeamNameCheck(Session session, PacketRead request)
		{
			string teamName = request.ReadString();
			bool taken = session.server.accounts.IsTeamNameTaken(teamName, session.account);
			Console.WriteLine("team name check " + teamName + (taken ? " taken" : " free"));

			Answer answer = new Answer();
			answer.Write(taken ? NAME_TAKEN : NAME_FREE);
			session.Send(PROTOCOL_TYPE.A_TEAMNAME_CHECK, answer);
		}

		/// <summary>On success the lobby load follows, less the club.</summary>
		static void OnTeamCreate(Session session, PacketRead request)
		{
			// The fields in the order TeamCreateSceneProtocol.OnSend_R_TEAM_CREATE writes them.
			string teamName = request.ReadString();
			byte teamNo = request.ReadByte();
			byte nation = request.ReadByte();

			Account account = session.account;
			byte code = CREATED;
			if (account.hasTeam)
				code = CREATE_HAS_TEAM;
			else if (session.server.accounts.IsTeamNameTaken(teamName, account))
				code = CREATE_NAME_TAKEN;
			else
			{
				account.teamName = teamName;
				account.teamNo = teamNo;
				account.nation = nation;
			}
			Console.WriteLine("team create " + teamName + " " + teamNo + " " + nation + " -> " + code);

			Answer answer = new Answer();
			answer.Write(code);
			session.Send(PROTOCOL_TYPE.A_TEAM_CREATE, answer);

			if (code == CREATED)
				Lobby.SendLoad(session, false);
		}
	}
}
