/*
 * Static helpers for match, roster, uniform and shop-package code, all reading from static data
 * tables and shared managers. GetRecord picks the stat record to show for a player from the
 * current game mode. The roster methods switch between rosters, pick UI text keys and total
 * prices. The uniform methods turn uniform items into spec and uniform IDs and push them onto
 * rosters or players. The shop methods check whether a package item resolves to a player list, and
 * build that list as new cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using LitJson;
using DG.Tweening;

namespace Manage
{
	public static partial class Utility 
	{
		#region Record getter
		/// <summary>
		/// All-star Season/Versus games, TurnVersus, Tutorial and any unlisted mode return the
		/// pitcher or batter record by role. Non-all-star Season/Versus returns totalRec.
		/// HomerunMode builds a fresh RealRecord from playerBase on every call.
		/// </summary>
		public static IRecord GetRecord(Match.Player player)
		{
			var mode = Match.Instance.gameMode;
			var game = Match.Instance.gameMgr;

			switch(mode)
			{
				case Match.GameMode.Season:
				case Match.GameMode.Versus:
				{
					if(game.isAllStar)
						return player.isPitcher ? player.sPitcherRec : player.sBatterRec;
					else
						return player.totalRec;
				}

				case Match.GameMode.TurnVersus:
				case Match.GameMode.Tutorial:
				{
					return player.isPitcher ? player.sPitcherRec : player.sBatterRec;
				}

				case Match.GameMode.HomerunMode:
				{
					RealRecord record = new RealRecord(player.playerBase);
					return record;
	
				}

			}

			return player.isPitcher ? player.sPitcherRec : player.sBatterRec;
		}
		#endregion

		#region roster
		public static bool IsValidRoster(int roster)
		{
			return rosterMgr.IsValidRoster(roster);
		}
	
		/// <summary>
		/// Only rosters 1 and 2 swap. From 1 it returns 2 if 2 is valid. Otherwise it retries with
		/// 1 and returns 1 whether or not 1 is valid, since the loop ends once the candidate equals
		/// the starting roster. Starting from 2 it mirrors this.
		/// </summary>
		public static int GetChangeRoster(int curRoster)
		{
			int oldRoster = curRoster;

			int newRoster = curRoster + 1;

			while( oldRoster != newRoster )
			{
				if( curRoster == 1 )
					newRoster = 2;
				else if( curRoster == 2 )
					newRoster = 1;

				if( IsValidRoster(newRoster) )
					return newRoster;

				curRoster = newRoster;
			}

			return oldRoster;
		}

		/// <summary>
		/// Roster 1 depends on the shared isRosterAdd flag. Any roster other than 1 or 2 gets the
		/// ptc key.
		/// </summary>
		public static string GetRosterBarName(int roster)
		{
			if(roster == 1)
			{
				return (isRosterAdd) ? "ui_roster_title_addbar" : "ui_roster_title_bar";
			}
			else if(roster == 2)
			{
				return "ui_roster_title_bench";
			}
			else
			{
				return "ui_roster_title_ptc";
			}
		}

		/// <summary>
		/// Same keys as GetRosterVerticalName for every roster value.
		/// </summary>
		public static string GetRosterHorizonName(int roster)
		{	
			if(roster == 1)
			{
				if(isRosterAdd)
					return "ui_roster_label_defrost";
				else
					return "ui_roster_label_position";
			}
			else if(roster == 2)
			{
				return "ui_roster_label_bench";
			}
			else
			{
				return "ui_roster_label_ptc";
			}
		}

		public static string GetRosterVerticalName(int roster)
		{	
			if(roster == 1)
			{
				if(isRosterAdd)
					return "ui_roster_label_defrost";
				else
					return "ui_roster_label_position";
			}
			else if(roster == 2)
			{
				return "ui_roster_label_bench";
			}
			else
			{
				return "ui_roster_label_ptc";
			}
		}

		/// <summary>
		/// Sums item.price over the roster's players from cardMgr; an empty roster gives 0.
		/// </summary>
		public static long GetRosterPrice(int roster)
		{
			var players = cardMgr.GetRosterPlayers(roster);

			long totalPrice = 0;

			foreach(var item in players)
			{
				totalPrice += item.price;
			}

			return totalPrice;
		}
		#endregion

		#region Uniform
		/// <summary>
		/// Maps a uniform item to its spec: the item's itemEffectValue keys the uniform spec table.
		/// A non-positive ID, an unknown item or no spec entry gives 0.
		/// </summary>
		public static int GetUniformSpecID(int itemID)
		{
			ItemTBLData baseData = ( 0 < itemID ) ? ItemTBL.GetData(itemID) : null;
			if( baseData == null )
				return 0;

			UniformBuffData uniform = ManageUniformSpecTBL.GetBuffInfo(baseData.itemEffectValue);
			if( uniform == null )
				return 0;

			return uniform.UniqueID;
		}
		
		/// <summary>
		/// A non-positive specID returns 0 without logging. Any fieldType other than Home takes the
		/// away uniform. A missing spec entry or a non-positive uniform ID is logged as an error
		/// and returned as is.
		/// </summary>
		public static int GetGameUniformID(FieldType fieldType, int specID)
		{
			if( 0 >= specID )
				return 0;

			UniformBuffData data = ManageUniformSpecTBL.GetBuffInfo(specID);

			int uniformID = 0;
			if( data != null )
			{
				if( fieldType == FieldType.Home )
					uniformID = data.HomeUniformID;
				else
					uniformID = data.AwayUniformID;
			}

			// 홈어웨이아닌것은 유니폼에 대한 로스터나, 버프가 따로 지정됨, 그경우 예외처리
			if( 0 >= uniformID )
			{
				Debug.LogErrorFormat("uniform data error : specID[{0}] - fieldType[{1}] uniform[{2}]", specID, fieldType, uniformID);
			}

			return uniformID;
		}

		/// <summary>
		/// When the spec gives no uniform, this falls back to the team's default, indexing
		/// teamUniform by the numeric fieldType value. It can still return 0 if the team is
		/// unknown.
		/// </summary>
		public static int GetGameUniformID(FieldType fieldType, int specID, int teamID )
		{
			int uniformID = GetGameUniformID(fieldType, specID);
			if( 0 >= uniformID )
			{
				TeamListData teamData = TeamListTBL.GetData(teamID);
				if( teamData != null )
					uniformID = teamData.teamUniform[(int)fieldType];
			}

			return uniformID;
		}

		/// <summary>
		/// Applies the team's single teamUniformID to every player in teamInfo.players.
		/// </summary>
		public static void SetUniformBuff( Match.TeamInfo teamInfo )
		{
			PlayerBase playerData;

			PlayerBase[] players = teamInfo.players;
			for( int i = 0; i < players.Length; ++i )
			{
				playerData = players[i];

				playerData.SetUniformState( teamInfo.teamUniformID );
			}
		}

		/// <summary>
		/// A missing or expired uniform item applies 0, which clears the roster's uniform instead
		/// of leaving a stale one.
		/// </summary>
		public static void RefreshUniformToRoster(Roster roster)
		{
			if( roster == null )
				return;

			ItemData uniformData = itemMgr.GetUniformItemByRosterNo(roster.rosterNo);
			if( uniformData != null && uniformData.isExpire == false )
				roster.ApplyTeamUniform( uniformData.nItemID ); 
			else
				roster.ApplyTeamUniform( 0 ); // 없으면 유니폼을 초기화
		}
		public static void RefreshUniformToRoster(int rosterNo)
		{
			Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);

			RefreshUniformToRoster( roster );
		}

		/// <summary>
		/// Does nothing until rosterMgr reports valid, then refreshes every roster by index.
		/// </summary>
		public static void RefreshUniformToRosterAll()
		{
			if(!rosterMgr.isValid)
				return;

			for( int i = 0; i < rosterMgr.rosterCount; ++i)
			{
				Utility.RefreshUniformToRoster(rosterMgr[i]);
			}
		}


		#endregion

		#region getter
		/// <summary>
		/// A package whose effect value lists team items passes only if every listed item passes,
		/// checked recursively. Otherwise it needs a non-select-team pack whose market top data
		/// maps to a non-empty player list. Unlike GetMarketPlayerList, topData.isValid is not
		/// checked here.
		/// </summary>
		public static bool IsMarketPlayerListItem(int itemUID)
		{
			if( 0 >= itemUID )
				return false;

			ItemTBLData baseData = ItemTBL.GetData(itemUID);
			if( baseData == null )
				return false;
			
			List<RuleTeamItemData> itemList = RuleTeamItemListTBL.GetDataList(baseData.itemEffectValue);
			if( itemList == null || itemList.Count == 0 )
			{
				RulePlayerMarketTopData topData;
				List<RulePlayerMarketListData> rulePlayerList;

				
				// 해당 패키지가 일반 선수 구입 패키지이다
				if( baseData.IsSelectTeamCardPack() == false )
					topData = RulePlayerMarketTopTBL.GetData(baseData.itemEffectValue);
				else // 구단 카드 선택 패키지 인경우
					 topData = null;

				if( topData == null )
					return false;
				
				rulePlayerList = RulePlayerMarketListTBL.GetData(topData.topType1, topData.topType2);
				if( rulePlayerList == null || 0 >= rulePlayerList.Count )
					return false;
			}
			else
			{
				foreach( var item in itemList )
				{
					if( IsMarketPlayerListItem(item.itemID) == false )
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// players stays null on every false return. On success each rule entry becomes a new card
		/// with rank None and OwnUnLock.
		/// </summary>
		public static bool GetMarketPlayerList(int itemUID, out List<PlayerBase> players)
		{
			players = null;

			if( 0 >= itemUID )
				return false;

			ItemTBLData baseData = ItemTBL.GetData(itemUID);
			if( baseData == null )
				return false;

			RulePlayerMarketTopData topData = RulePlayerMarketTopTBL.GetData(baseData.itemEffectValue);
			if( topData == null || !topData.isValid )
				return false;

			List<RulePlayerMarketListData> rulePlayerList = RulePlayerMarketListTBL.GetData(topData.topType1, topData.topType2);
			if( rulePlayerList == null || 0 >= rulePlayerList.Count )
				return false;
			
			players = new List<PlayerBase>();
			foreach( var item in rulePlayerList )
			{
				PlayerBase player = PlayerFactory.BuildNewCard(item.playerUID, (byte)TeamPlayerRank.None, (byte)TeamPlayerLock.OwnUnLock);

				players.Add(player);
			}

			return true;
		}


		/// <summary>
		/// Same shape as IsMarketPlayerListItem, but a plain item passes when roster rule group 0
		/// exists and is valid.
		/// </summary>
		public static bool IsRosterPlayerListItem(int itemUID)
		{
			if( 0 >= itemUID )
				return false;

			ItemTBLData baseData = ItemTBL.GetData(itemUID);
			if( baseData == null )
				return false;
			
			List<RuleTeamItemData> itemList = RuleTeamItemListTBL.GetDataList(baseData.itemEffectValue);
			if( itemList == null || itemList.Count == 0 )
			{
				RuleRosterData topData;

				
				// 해당 패키지가 일반 선수 구입 패키지이다
				if( baseData.IsSelectTeamCardPack() == false )
					topData = RuleRosterTBL.GetData(baseData.itemEffectValue, 0);
				else // 구단 카드 선택 패키지 인경우
					 topData = null;

				if( topData == null || topData.isValid() == false )
					return false;
			}
			else
			{
				foreach( var item in itemList )
				{
					if( IsRosterPlayerListItem(item.itemID) == false )
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Only 0 is rejected up front, so a negative ID goes to the table lookup. Groups are read
		/// from index 0 and stop at the first missing or invalid one, up to 100 groups. For
		/// example, valid groups 0 and 1 with 3 and 2 players give 5 cards, then it stops at index
		/// 2. It returns true even when no group is found, leaving an empty list.
		/// </summary>
		public static bool GetRosterPlayerList(int itemUID, out List<PlayerBase> players)
		{
			players = null;

			if( 0 == itemUID )
				return false;

			ItemTBLData baseData = ItemTBL.GetData(itemUID);
			if( baseData == null )
				return false;

			players = new List<PlayerBase>();
			for( int i = 0; i < 100; ++i )
			{
				RuleRosterData topData = RuleRosterTBL.GetData(baseData.itemEffectValue, i);
				if( topData == null || topData.isValid() == false )
					break;

				for( int j = 0; j < topData.playerCount; ++j )
				{
					PlayerBase player = PlayerFactory.BuildNewCard(topData.playerID[j], (byte)TeamPlayerRank.None, (byte)TeamPlayerLock.OwnUnLock);

					players.Add(player);
				}
			}

			return true;
		}

		/// <summary>
		/// Discards the option data and only reports whether GetShopPackageOptionData found it.
		/// </summary>
		public static bool IsShopPackageOptionProduct(int itemUID)
		{
			RulePlayerOptionData optionData = null;

			return GetShopPackageOptionData(itemUID, out optionData);
		}

		#endregion

	}
}
