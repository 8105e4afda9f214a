/*
 * Keeps the selected player card and a roster number as static state that outlives scene loads.
 * ChangeToEquipment, MoveToEnchant and MoveToTraining look up a card by unique ID, store it, and
 * load a TeamManageScene sub-scene that can then read the state; ClearSelPlayer resets both
 * values. When the lookup fails, a message is shown and the previous selection is kept.
 */
namespace TeamManage.App
{
	using UnityEngine;

	using System;

	using Manage;

	static class Utility
	{
		/// <summary>
		/// Holds noneRosterNo (0) for no roster, or a number from defRosterNo (1) to maxRosterNo
		/// (2).
		/// </summary>
		public static int rosterNo	{ get; private set; }
		public static PlayerBase selPlayer	{ get; private set; }

		public static int selectUID
		{
			get
			{
				// Returns 0 when no player is selected.
				return (selPlayer != null) ? selPlayer.uniqueID : 0;
			}
		}

		public static bool isSelPlayer
		{
			get
			{
				return (selPlayer != null);
			}
		}

		public static int noneRosterNo
		{
			get
			{
				return 0;
			}
		}

		public static int defRosterNo
		{
			get
			{
				return 1;
			}
		}

		public static int maxRosterNo
		{
			get
			{
				return 2;
			}
		}

		public static void ChangeToEquipment(int uID, bool bCheckRosterNo = false)
		{
			PlayerBase player = Singleton<CardManager>.Inst.FindCard(uID);

			if (player == null)
			{
				MessageUI.Active(string.Format(Manage.Utility.GetString(929226, uID), 1.5f));
			}
			else
			{
				selPlayer	= player;

				// Without bCheckRosterNo, rosterNo keeps whatever an earlier call left in it.
				if (bCheckRosterNo == true)
					rosterNo	= GetRosterNo();

				AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.Roster_A, true);
			}
		}

		/// <summary>
		/// Returns the lowest roster number from 1 to 2 that includes the selected player, or 0
		/// when none applies; for example, a player in rosters 1 and 2 gives 1, and one only in
		/// roster 2 gives 2.
		/// </summary>
		private static int GetRosterNo()
		{
			int bestDefRosterNo = noneRosterNo;

			if (isSelPlayer == true && selPlayer.IsIncludeToRoster() == true)
			{
				for (int no = defRosterNo; no <= maxRosterNo; ++no)
				{
					if (selPlayer.IsIncludeToRoster(no) == true)
					{
						bestDefRosterNo = no;
						break;
					}
				}
			}

			return bestDefRosterNo;
		}

		public static void ClearSelPlayer()
		{
			rosterNo	= noneRosterNo;
			selPlayer	= null;
		}

		/// <summary>
		/// True whenever a selection is held, because it reads isSelPlayer.
		/// </summary>
		public static bool IsChangeOtherScene()
		{
			return isSelPlayer;
		}

		public static void MoveToEnchant(int uniqueId, int roster)
		{
			PlayerBase player = Singleton<CardManager>.Inst.FindCard(uniqueId);

			if (player == null)
			{
				MessageUI.Active(string.Format(Manage.Utility.GetString(929226, uniqueId)));

				return;
			}

			selPlayer	= player;
			// The caller's roster number is stored as given, not derived the way GetRosterNo does.
			rosterNo	= roster;

			if (selPlayer != null)
			{
				AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.PlayerEnchant, true);
			}
		}

		public static void MoveToTraining(int uniqueId, int roster)
		{
			PlayerBase player = Singleton<CardManager>.Inst.FindCard(uniqueId);

			if (player == null)
			{
				MessageUI.Active(string.Format(Manage.Utility.GetString(929226, uniqueId)));
			}
			else
			{
				selPlayer	= player;
				rosterNo	= roster;

				if (selPlayer != null)
				{
					AppScene.Load(SceneType.TeamManageScene, (int)TeamManageSubScene.Type.PlayerTraining, true);
				}
			}
		}
	}
}
