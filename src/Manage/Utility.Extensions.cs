/*
 * Static helpers that turn player, position, pitch, stadium and item IDs into table rows and
 * display strings, and that update the player cards held by CardManager. The manager properties at
 * the top fetch the singleton instances that the card, roster and equipment helpers use. Most
 * lookups return null, empty text, zero or a fixed fallback string when a table has no row, so
 * callers get a value instead of an exception. RemovePlayerCard touches equipment, inventory and
 * collection in a set order, and the overall-rating helpers average lineups from RosterManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Manage
{
    public static partial class Utility
    {
		/// <summary>
		/// Each manager property goes through Singleton&lt;T&gt;.Inst on every access, so callers
		/// always reach whatever instance the singleton holds at that moment.
		/// </summary>
		public static ItemManager itemMgr
		{
			get{ return Singleton<ItemManager>.Inst; }
		}
			
		public static CardManager cardMgr
		{
			get{ return Singleton<CardManager>.Inst; }
		}
		
		public static RosterManager rosterMgr
		{
			get{ return Singleton<RosterManager>.Inst; }
		}
		
		public static NoticeMarkManager notiMarkMgr
		{
			get{ return Singleton<NoticeMarkManager>.Inst; }
		}

		public static CollectionManager collectionMgr
		{
			get{ return Singleton<CollectionManager>.Inst; }
		}

		public static EquipManager equipMgr
		{
			get{ return Singleton<EquipManager>.Inst; }
		}
		
		/// <summary>
		/// True when the roster numbered one past Roster.defRosterNo passes
		/// RosterManager.IsValidRoster.
		/// </summary>
		public static bool isRosterAdd
		{
			get{ return rosterMgr.IsValidRoster(Roster.defRosterNo + 1); }
		}
		
		/// <summary>
		/// Kept in PlayerPrefs, so the value persists between sessions; the getter returns 0 when
		/// no value has been stored yet.
		/// </summary>
		public static int guideNumber
		{
			get{	return PlayerPrefs.GetInt(Module1.kg<string>(3111998205u), 0);	}
			set{	PlayerPrefs.SetInt(Module1.ke<string>(1879963556u), value);		}
		}
		
        /// <summary>
        /// 투수 포지션인지 확인 (SP, RP, CP)
        /// </summary>
        /// <returns></returns>
        public static bool IsPitcherPosition(PlayerPosition pos)
        {
            // Besides SP, RP and CP, the generic P position also counts as a pitcher; every other
            // position falls through to false.
            switch (pos)
            {
                case PlayerPosition.SP:
                case PlayerPosition.RP:
                case PlayerPosition.CP:
                case PlayerPosition.P:
                {
                    return true;
                }
            }

            return false;
        }

        public static PlayerPosition GetPlayerMainPosition(int uID)
        {
            var spData = PlayerTBL.GetData(uID);
            if (spData != null)
            {
                return (PlayerPosition)spData.mainPosition;
            }

            // PlayerPosition.Max stands for "no player row", and callers such as
            // GetPositionName(int) then pass it on to the position table unchanged.
            return PlayerPosition.Max;
        }

        public static string GetPlayerNameText(int uID)
        {
            PlayerData spData = PlayerTBL.GetData(uID);
            if (spData == null)
            {
                return Module1.kf<string>(3473724828u);
            }

            return spData.name;
        }

        public static string GetPlayerYearNameText(int uID)
        {
            // Three outcomes: a fallback string when the player row is missing, a logged error and
            // a second fallback when the name is empty, otherwise the two-digit year formatted
            // together with the name.
            PlayerData spData = PlayerTBL.GetData(uID);
            if (spData == null)
            {
                return Module1.ke<string>(3985263314u);
            }

            if (string.IsNullOrEmpty(spData.name))
            {
                Debug.LogError(string.Format(Module1.kg<string>(2317023105u), spData.year, spData.name));
                return Module1.ke<string>(71853476u);
            }

            return string.Format(Module1.ke<string>(509232050u), GetPlayerSubYear(spData.year), spData.name);
        }

        /// <summary>
        /// player UID값으로 카드 찾기
        /// </summary>
        /// <param name="uID"></param>
        /// <returns></returns>
        public static PlayerBase FindPlayerCard(int uID)
        {
            return cardMgr.FindCard(uID);
        }

        /// <summary>
        /// 카드 삭제하기
        /// </summary>
        /// <param name="card"></param>
        public static void RemovePlayerCard(PlayerBase card)
        {
            // A null card is ignored. Otherwise equipment tied to the card's uniqueID is removed
            // first, then the card leaves the inventory, and last the collection check receives
            // the card object that has just been removed.
            if (card == null)
                return;

            // 장비는 제거한다.
            equipMgr.RemoveEquipByPlayerUID(card.uniqueID);

            // 인벤에서 제거
            cardMgr.RemoveCard(card.uniqueID);

            // 콜렉션 체크
            collectionMgr.CheckingDeleteCard(card);
        }
        /// <summary>
        /// 가격 변경 (상점에 등록되지 않은 카드는 변경 불가능. 1개라도 변경된게 있으면 true)
        /// </summary>
        /// <param name="playerUID"></param>
        /// <param name="enchant"></param>
        /// <param name="rank"></param>
        /// <param name="auctionPrice"></param>
        /// <returns></returns>
        public static bool RefreshPlayerPrice(int playerUID, byte enchant, byte rank, long auctionPrice)
        {
            int nChangeCount = 0;

            // Every owned card with the same playerID, enchant level and rank gets the new price,
            // so one call can update several copies; rental cards keep their price.
            foreach (PlayerBase card in cardMgr.GetPlayers())
            {
                if (card.playerID == playerUID)
                {
                    if (card.isRentalCard == false && card.playerEnchant == enchant && card.rank == rank)
                    {
                        card.price = auctionPrice;
                        nChangeCount++;
                    }
                }
            }

            return nChangeCount > 0 ? true : false;
        }
        /// <summary>
        /// Matches on the given card's own playerID, enchant and rank, so it also updates every
        /// other owned copy that shares those values.
        /// </summary>
        public static bool RefreshPlayerPrice(PlayerBase player, long auctionPrice)
        {
            if (player != null)
                return RefreshPlayerPrice(player.playerID, player.playerEnchant, player.rank, auctionPrice);

            return false;
        }

        /// <summary>
        /// 발행년도(24년 1월 3일생)와 같은 표기방식일경우 등록된 출생년도에서 뒷자리 두개값 빼오기
        /// </summary>
        /// <param name="nYear"></param>
        /// <returns></returns>
        public static string GetPlayerSubYear(int nYear)
        {
            // Zero or a negative year gives an empty string, which GetPlayerYearNameText then
            // formats as an empty year part.
            if (0 >= nYear)
            {
                return string.Empty;
            }

            // Keeps the last two digits, for example 1994 % 100 = 94; 2005 gives 5, and any
            // padding depends on the format string.
            int nSubYear = nYear % 100;

            return string.Format(Module1.ke<string>(3616909907u), nSubYear);
        }

        /// <summary>
        /// 포지션별 이름들을 돌려줍니다.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static string GetPositionName(PlayerPosition pos)
        {
            PlayerDefinePositionIdData data = PlayerDefinePositionIdTBL.GetData(pos);

            if (data != null)
                return GetString(data.stringID);

            return null;
        }
        /// <summary>
        /// Resolves the player's main position first; for an unknown uID that is
        /// PlayerPosition.Max, and the result then depends on whether the position table has a row
        /// for Max.
        /// </summary>
        public static string GetPositionName(int uID)
        {
            return GetPositionName(GetPlayerMainPosition(uID));
        }
        /// <summary>
        /// 포지션별 이름들을 돌려줍니다.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static string GetPositionNameENG(PlayerPosition pos)
        {
            // None is rejected before the table lookup and returns null, while the Korean-name
            // variant above does not make this check.
            if (pos == PlayerPosition.None)
                return null;

            PlayerDefinePositionIdData data = PlayerDefinePositionIdTBL.GetData(pos);
            if (data != null)
                return GetString(data.commonStrID);
            else
                return null;
        }
        public static string GetPositionNameENG(int uID)
        {
            return GetPositionNameENG(GetPlayerMainPosition(uID));
        }

        /// <summary>
        /// 투수 포지션이 SP,RP,CP 나뉘어져있을때 라인업 포지션임을 나타내기 위한 함수
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns></returns>
        public static string GetLineupPositionPitcherName(int slotIndex)
        {
            // Slots 0 through 9 map in order to string IDs 900029 through 900038, but slot 10 maps
            // to 900028; any other index gets a fallback string.
            switch (slotIndex)
            {
                case 0:
                    return GetString(900029);
                case 1:
                    return GetString(900030);
                case 2:
                    return GetString(900031);
                case 3:
                    return GetString(900032);
                case 4:
                    return GetString(900033);
                case 5:
                    return GetString(900034);
                case 6:
                    return GetString(900035);
                case 7:
                    return GetString(900036);
                case 8:
                    return GetString(900037);
                case 9:
                    return GetString(900038);
                case 10:
                    return GetString(900028);
            }

            return Module1.kf<string>(3473724828u);
        }
        /// <summary>
        /// 올스타 타령
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns></returns>
        public static string GetAllStarPositionPitcherName(int slotIndex)
        {
            // Slots 0 through 10 map in order to string IDs 911820 through 911830, and anything
            // else gets a fallback string.
            switch (slotIndex)
            {
                case 0:
                    return GetString(911820);
                case 1:
                    return GetString(911821);
                case 2:
                    return GetString(911822);
                case 3:
                    return GetString(911823);
                case 4:
                    return GetString(911824);
                case 5:
                    return GetString(911825);
                case 6:
                    return GetString(911826);
                case 7:
                    return GetString(911827);
                case 8:
                    return GetString(911828);
                case 9:
                    return GetString(911829);
                case 10:
                    return GetString(911830);
            }

            return Module1.kg<string>(3394400391u);
        }

        /// <summary>
        /// 선수단 컬러 (빨,파,노,녹)
        /// </summary>
        /// <param name="playStyle"></param>
        /// <returns></returns>
        public static string GetPlayStyle(PlayStyle playStyle)
        {
            // -1 marks a style with no entry in the switch, and such a style returns an empty
            // string instead of a lookup.
            int iStringID = -1;

            switch (playStyle)
            {
                case PlayStyle.RED:
                    iStringID = 941014;
                    break;
                case PlayStyle.BLUE:
                    iStringID = 941015;
                    break;
                case PlayStyle.GREEN:
                    iStringID = 941016;
                    break;
                case PlayStyle.YELLOW:
                    iStringID = 941017;
                    break;
            }

            return (iStringID != -1) ? GetString(iStringID) : string.Empty;
        }

        public static string GetPitchTypeString(int pitchId)
        {
            // IDs of zero or below return an empty string without a table lookup, and so does an
            // ID with no table row.
            if (pitchId <= 0)
                return string.Empty;

            PlayerDefinePitch pitch = PlayerDefinePitchTBL.GetData(pitchId);
            if (pitch == null)
                return string.Empty;

            return GetString(pitch.stringID);
        }

        public static string GetPitchTypeEngString( int pitchId)
		{
            if (pitchId <= 0)
                return string.Empty;

			PlayerDefinePitch pitch = PlayerDefinePitchTBL.GetData(pitchId);
			if(pitch == null)
                return string.Empty;

			return GetString(pitch.commonStrID);
		}


		#region echnet		
		public static string GetKindNameKor(int nKind)
		{
			return PlayerDefineKindTBL.GetKindNameKor(nKind);
		}
		public static string GetKindNameEng(int nKind)
		{
			return PlayerDefineKindTBL.GetKindNameEng(nKind);
		}
		#endregion

		/// <summary>
		/// 라인업 OVR 평균값 (true = 투수, false = 타자)
		/// </summary>
		/// <param name="rosterNo"></param>
		/// <param name="bPitcher"></param>
		/// <returns></returns>
		public static float GetLineupTotalOverall(int rosterNo, bool bPitcher)
		{
			// An empty or null lineup gives 0 rather than a division by zero.
			List<PlayerBase> lineup = bPitcher ? rosterMgr.GetLineupPitchers(rosterNo) : rosterMgr.GetLineupBatters(rosterNo);
			if (lineup == null || lineup.Count <= 0)
				return 0;

			float fSum = 0;
			// Null slots add nothing to the sum but still count in lineup.Count, so [80, null, 70]
			// averages to 150 / 3 = 50.
			foreach (PlayerBase pb in lineup)
			{
				if (pb != null)
					fSum += pb.overall;
			}

			return fSum / lineup.Count;
		}
		/// <summary>
		/// Averages the pitcher mean and the batter mean with equal weight and truncates, for
		/// example (72.5 + 80.0) / 2 = 76.25 becomes 76.
		/// </summary>
		public static int GetLineupTotalOverall(int rosterNo)
		{
			float fBatOverall = GetLineupTotalOverall(rosterNo, true);
			float fPitOverall = GetLineupTotalOverall(rosterNo, false);

			return (int)((fBatOverall + fPitOverall) / 2);
		}

		/// <summary>
		/// 상한값, 하한값으로 짤라낸다.
		/// </summary>
		/// <param name="nStat"></param>
		/// <returns></returns>
		public static int GetLimitStat(int nStat)
		{
			// The bounds are read from GameCommonTBL on each call; if the table gave 1 and 99, an
			// input of 120 would return 99 and -5 would return 1.
			return Mathf.Clamp(nStat, GameCommonTBL.GetData(GameCommonData.DefaultStatMin), GameCommonTBL.GetData(GameCommonData.DefaultStatMax));
		}

		public static StadiumData GetStadiumData(int stadiumID)
		{
			return StadiumTBL.GetData(stadiumID);
		}

		public static string GetStadiumName(int stadiumID)
		{
			StadiumData data = GetStadiumData(stadiumID);
			if (data == null)
				return string.Empty;

			return data.name;
		}

		/// <summary>
		/// 팀 ID로 팀이 속한 구장 ID
		/// </summary>
		/// <param name="teamID"></param>
		/// <returns></returns>
		public static int GetStadiumIDFromTeamID(int teamID)
		{
			// Returns 0 when the team has no row, so callers get stadium ID 0 rather than null.
			TeamListData data = GetTeamListData(teamID);
			if (data == null)
				return 0;

			return data.teamGround;
        }

		/// <summary>
		/// 이닝 타입으로 이닝 수를 돌려줍니다.
		/// </summary>
		/// <param name="innType"></param>
		/// <returns></returns>
		public static int GetInningCountByInningType(Versus.eInningType innType)
		{
			// Inning1 gives 9, Inning3 gives 7, Inning9 gives 1, and any other type also gives 1.
			if (innType == Versus.eInningType.Inning1)
				return 9;

			if (innType == Versus.eInningType.Inning3)
				return 7;

			if (innType == Versus.eInningType.Inning9)
				return 1;

			return 1;
		}


		#region item section

		public static ItemTBLData GetItemData(int itemID)
		{
			// IDs of zero or below return null without querying ItemTBL.
			return itemID <= 0 ? null : ItemTBL.GetData(itemID);
		}

		public static ItemTBLData GetItemDataByCategory(ITEM_EFFECT_CATEGORY category)
		{
			return ItemTBL.GetDataByCategory(category);
		}

		/// <summary>
		/// 아이템 ID로 카테고리 가져오기
		/// </summary>
		/// <param name="itemID"></param>
		/// <returns></returns>
		public static ITEM_EFFECT_CATEGORY GetItemCategoryByID(int itemID)
		{
			// Unlike GetItemData, this queries ItemTBL for any ID, and effect_none is returned
			// whenever no row is found.
			ItemTBLData Itemdata = ItemTBL.GetData(itemID);
			if (Itemdata != null)
			{
				return Itemdata.effectCategory;
			}

			return ITEM_EFFECT_CATEGORY.effect_none;
		}

		/// <summary>
		/// ItemUnit으로 아이템 이름 가져오기
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public static string GetItemName(ItemUnit item, bool isNameMark = true)
		{
			// Passes the unit's ID and count to the overload that takes them; item must not be
			// null because its fields are read directly.
			return GetItemName(item.itemID, item.itemCount, isNameMark);
		}
		#endregion
	}
}
