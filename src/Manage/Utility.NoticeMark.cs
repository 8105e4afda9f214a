/*
 * Turns game enums into localized display names, rewrites newline markers, sums level-up points
 * from a table, and keeps the notice badge counters and marks current. Each badge update goes
 * through the shared notiMarkMgr in the same three steps: store a per-type count, switch that
 * type's mark on when the count is above zero, then call CheckNoticeMark. Some types store an
 * absolute count, some add a signed delta to the stored count, and some set the mark straight from
 * a bool or another manager's state. The file also holds player comparers, money formatting, rank
 * colors, a list filter and background texture loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Manage
{
    public static partial class Utility
    {
        /// <summary>
        /// Each listed stat maps to a fixed string-table id through GetString. Any enum value not
        /// listed falls out of the switch and gets string.Empty.
        /// </summary>
        static public string GetAddStatName(AddStatType statType)
        {
            switch (statType)
            {
                case AddStatType.P_Control:
                    return GetString(900001);
                case AddStatType.P_Movement:
                    return GetString(900002);
                case AddStatType.P_Power:
                    return GetString(900000);
                case AddStatType.P_Speed:
                    return GetString(900003);
                case AddStatType.P_Stamina:
                    return GetString(900004);
                case AddStatType.P_Spirits:
                    return GetString(900005);
                case AddStatType.P_Recovery:
                    return GetString(900006);
                case AddStatType.B_Contact:
                    return GetString(929065);
                case AddStatType.B_Power:
                    return GetString(900009);
                case AddStatType.B_BattingEye:
                    return GetString(900010);
                case AddStatType.C_Speed:
                    return GetString(900011);
                case AddStatType.C_Defense:
                    return GetString(900012);
                case AddStatType.C_Throw:
                    return GetString(900013);
                case AddStatType.B_AllStat:
                    return GetString(900015);
                case AddStatType.P_AllStat:
                    return GetString(900014);
                case AddStatType.AllStat:
                    return GetString(900016);
            }
            return string.Empty;
        }

        /// <summary>
        /// Some records share one id: P_Game and B_Game, the two Balls and BallD pairs, and
        /// B_StealTry with B_StealSuccess. P_OpponentBat and any unlisted value give string.Empty.
        /// </summary>
        static public string GetRecordName(UnitEnum.PlayerRecord recordType)
        {
            switch (recordType)
            {
                case UnitEnum.PlayerRecord.P_Win:                       return GetString(900121);
                case UnitEnum.PlayerRecord.P_Lose:                     return GetString(900123);
                case UnitEnum.PlayerRecord.P_Game:                      return GetString(900100);
                case UnitEnum.PlayerRecord.P_SHO:                       return GetString(900132);
                case UnitEnum.PlayerRecord.P_Hold:                      return GetString(900147);
                case UnitEnum.PlayerRecord.P_Save:                      return GetString(900124);
                case UnitEnum.PlayerRecord.P_OpponentBat:               return string.Empty;
                case UnitEnum.PlayerRecord.P_Balls:                     return GetString(900110);
                case UnitEnum.PlayerRecord.P_BallD:                     return GetString(900111);
                case UnitEnum.PlayerRecord.P_PHit:                      return GetString(900126);
                case UnitEnum.PlayerRecord.P_PHomerun:                  return GetString(900127);
                case UnitEnum.PlayerRecord.P_PRuns:                     return GetString(900128);
                case UnitEnum.PlayerRecord.P_PStrikeOut:                return GetString(900129);
                case UnitEnum.PlayerRecord.P_SacrificeHit:              return GetString(900125);
                case UnitEnum.PlayerRecord.P_QS:                        return GetString(900130);
                case UnitEnum.PlayerRecord.P_CG:                        return GetString(900131);
                case UnitEnum.PlayerRecord.P_Inning:                    return GetString(900133);
                case UnitEnum.PlayerRecord.P_BSD:                       return GetString(900134);
                case UnitEnum.PlayerRecord.P_OBA:                       return GetString(900136);
                case UnitEnum.PlayerRecord.P_WHIP:                      return GetString(900137);
                case UnitEnum.PlayerRecord.P_ERA:                       return GetString(900135);
                case UnitEnum.PlayerRecord.P_Outs:                      return GetString(900119);
                case UnitEnum.PlayerRecord.B_Game:                      return GetString(900100);
                case UnitEnum.PlayerRecord.B_Bat:                       return GetString(900101);
                case UnitEnum.PlayerRecord.B_Hit1:                      return GetString(900103);
                case UnitEnum.PlayerRecord.B_Hit2:                      return GetString(900104);
                case UnitEnum.PlayerRecord.B_Hit3:                      return GetString(900105);
                case UnitEnum.PlayerRecord.B_Homerun:                   return GetString(900106);
                case UnitEnum.PlayerRecord.B_RBI:                       return GetString(900107);
                case UnitEnum.PlayerRecord.B_Runs:                      return GetString(900108);
                case UnitEnum.PlayerRecord.B_StrikeOut:                 return GetString(900109);
                case UnitEnum.PlayerRecord.B_AB:                        return GetString(900113);
                case UnitEnum.PlayerRecord.B_HIT:                       return GetString(900114);
                case UnitEnum.PlayerRecord.B_Balls:                     return GetString(900110);
                case UnitEnum.PlayerRecord.B_BallD:                     return GetString(900111);
                case UnitEnum.PlayerRecord.B_StealTry:                  return GetString(900112);
                case UnitEnum.PlayerRecord.B_StealSuccess:              return GetString(900112);
                case UnitEnum.PlayerRecord.B_SacrificeHit:              return GetString(900102);
                case UnitEnum.PlayerRecord.B_AVG:                       return GetString(900115);
                case UnitEnum.PlayerRecord.B_OBP:                       return GetString(900116);
                case UnitEnum.PlayerRecord.B_SLG:                       return GetString(900117);
                case UnitEnum.PlayerRecord.B_OPS:                       return GetString(900118);
            }
            return string.Empty;
        }

        /// <summary>
        /// Only one kind of marker is replaced. If "&lt;n/&gt;" appears, every "&lt;n/&gt;" becomes
        /// a line break and any literal backslash-n pair is left as it is. For example,
        /// "a&lt;n/&gt;b\\nc" becomes "a", a newline, then "b\\nc".
        /// </summary>
        static public string SetNotUseNewLineText(string text)
        {
            // Null or empty input is returned unchanged, so a null argument gives null back rather
            // than throwing.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            if (text.Contains("<n/>"))
            {
                return text.Replace("<n/>", "\n");
            }
            
            if (text.Contains("\\n"))
            {
                return text.Replace("\\n", "\n");
            }

            return text;
        }

        /// <summary>
        /// Looks up one (kind, level) row in ManageLevelupGivePointTBL. A missing row counts as 0
        /// points.
        /// </summary>
        public static int GetLevelupGivePoint(int nPlayerKindValue, int nLevelValue)
        {
            ManageLevelupGivePointData levelupGivePoint = ManageLevelupGivePointTBL.GetData(nPlayerKindValue, nLevelValue);
            if (levelupGivePoint != null)
            {
                return levelupGivePoint.levelupGivePoint;
            }
            return 0;
        }

        /// <summary>
        /// The range includes both ends. With cur 3 and next 5, the loop adds the points for levels
        /// 3, 4 and 5. If cur is greater than next, the loop never runs and the result is 0.
        /// </summary>
        public static int GetTotalLevelupGivePoint(int nPlayerKindValue, int nCurLevel, int nNextLevel)
        {
            int nLoopLevel = nCurLevel;
            int nLevelupGivePointSum = 0;

            while(nLoopLevel <= nNextLevel)
            {
                nLevelupGivePointSum += Utility.GetLevelupGivePoint(nPlayerKindValue, nLoopLevel);
                ++nLoopLevel;
            }

            return nLevelupGivePointSum;
        }
        #region Ų/Ȱȭȭ üũ
        /// <summary>
        /// Overwrites the stored count for the type rather than adding to it. The mark then follows
        /// the stored value, so 0 or a negative count turns it off.
        /// </summary>
        static public void SetNoticeMarkData(NoticeType eType, int count)
        {
            notiMarkMgr.SetNotiData(eType, count);

            bool isActive = false;

            if (notiMarkMgr.GetNotiData(eType) > 0)
                isActive = true;

            notiMarkMgr.OnMarkState(eType, isActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// Same steps as the NoticeType overload, applied to the club notice counters.
        /// </summary>
        static public void SetNoticeMarkData(ClubNoticeType eType, int count)
        {
            notiMarkMgr.SetNotiData(eType, count);

            bool isActive = false;

            if (notiMarkMgr.GetNotiData(eType) > 0)
                isActive = true;

            notiMarkMgr.OnMarkState(eType, isActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// A count of 0 means "clear". The delta becomes the negative of the stored value, so
        /// CheckCondition lands on exactly 0. For example, stored 4 and count 0 gives a delta of
        /// -4, a total of 0 and the mark off. Any other count is added as a delta.
        /// </summary>
        static public void CheckNoticeMark_Mail(int count)
        {
            if (count == 0)
                count = notiMarkMgr.GetNotiData(NoticeType.Mail) * -1;

            CheckCondition(NoticeType.Mail, count);
        }
        /// <summary>
        /// Sets the mark straight from the caller's bool. No count is stored for Inventory.
        /// </summary>
        static public void CheckNoticeMark_Inventory(bool bActive)
        {
            notiMarkMgr.OnMarkState(NoticeType.Inventory, bActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// Unlike Mail, a count of 0 here adds nothing, so the stored value and mark stay as they
        /// were.
        /// </summary>
        static public void CheckNoticeMark_Auction(int count)
        {
            CheckCondition(NoticeType.Auction, count);
        }
        /// <summary>
        /// Stores count plus addCount as an absolute value, replacing the old count. For example, 2
        /// and 1 store 3 and turn the mark on.
        /// </summary>
        static public void CheckNoticeMark_DailyMission(int count, int addCount = 0)
        {
            bool bActive = false;
            notiMarkMgr.SetNotiData(NoticeType.DailyMission, count + addCount);

            if (notiMarkMgr.GetNotiData(NoticeType.DailyMission) > 0)
                bActive = true;

            notiMarkMgr.OnMarkState(NoticeType.DailyMission, bActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// Uses the same zero-means-clear rule as the Mail update.
        /// </summary>
        static public void CheckNoticeMark_NewDailyMission(int count)
        {
            if (count == 0)
                count = notiMarkMgr.GetNotiData(NoticeType.NewDailyMission) * -1;

            CheckCondition(NoticeType.NewDailyMission, count);
        }
        /// <summary>
        /// The count is always added as a delta, so a 0 leaves the stored value unchanged.
        /// </summary>
        static public void CheckNoticeMark_Achievement(int count)
        {
            CheckCondition(NoticeType.Achievement, count);
        }
        /// <summary>
        /// The mark reflects collectionMgr.GetNotice() directly, with no stored count.
        /// </summary>
        static public void CheckNoticeMark_Collection()
        {
            bool bActive = collectionMgr.GetNotice();

            notiMarkMgr.OnMarkState(NoticeType.Collection, bActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// The mark is on only while the roulette manager reports at least one free spin.
        /// </summary>
        static public void CheckNoticeMark_Roulette()
        {
            bool bActive = false;

            if(Singleton<RouletteManager>.Inst.freeRouletteCount > 0)
                bActive = true;

            notiMarkMgr.OnMarkState(NoticeType.Roulette, bActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// Uses the same zero-means-clear rule as the Mail update.
        /// </summary>
        static public void CheckNoticeMark_Friend(int count)
        {
            if (count == 0)
                count = notiMarkMgr.GetNotiData(NoticeType.Friend) * -1;

            CheckCondition(NoticeType.Friend, count);
        }
        static public void CheckNoticeMark_Trophy(bool bActive)
        {
            notiMarkMgr.OnMarkState(NoticeType.Trophy, bActive);
            notiMarkMgr.CheckNoticeMark();
        }
        static public void CheckNoticeMark_Legend(bool bActive)
        {
            notiMarkMgr.OnMarkState(NoticeType.Legend, bActive);
            notiMarkMgr.CheckNoticeMark();
        }
        /// <summary>
        /// RefreshAll runs before IsEnableExchangeItem, so the check reads refreshed exchange data.
        /// </summary>
        static public void CheckNoticeMark_ItemExchange()
        {
            bool bActive = false;

            Singleton<ItemExchangeManager>.Inst.RefreshAll();
            bActive = Singleton<ItemExchangeManager>.Inst.IsEnableExchangeItem();

            notiMarkMgr.OnMarkState(NoticeType.ItemExchange, bActive);
            notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// Adds the signed delta to the stored count, then sets the mark from the new total. For
        /// example, stored 3 and a delta of -3 give 0 and turn the mark off; a delta of 2 instead
        /// would give 5 and keep it on.
        /// </summary>
        static public void CheckCondition(NoticeType eType, int count)
        {
            bool bActive = false;
            notiMarkMgr.SetNotiData(eType, notiMarkMgr.GetNotiData(eType) + count);

            if (notiMarkMgr.GetNotiData(eType) > 0)
                bActive = true;
            else
                bActive = false;

            notiMarkMgr.OnMarkState(eType, bActive);
            notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// Club-notice version of the delta update, with the same rules.
        /// </summary>
        static public void CheckCondition(ClubNoticeType eType, int count)
        {
            bool bActive = false;
            notiMarkMgr.SetNotiData(eType, notiMarkMgr.GetNotiData(eType) + count);

            if (notiMarkMgr.GetNotiData(eType) > 0)
                bActive = true;
            else
                bActive = false;

            notiMarkMgr.OnMarkState(eType, bActive);
            notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// Unlike the updaters above, this guards against notiMarkMgr being null and then does
        /// nothing.
        /// </summary>
        static public void CheckNoticeMark()
        {
            if (notiMarkMgr != null)
                notiMarkMgr.CheckNoticeMark();
        }

        /// <summary>
        /// Zeroes every counter from FIRST up to END, with END itself excluded. Mark states are not
        /// changed and CheckNoticeMark is not called, so the shown marks stay as they were until a
        /// later update.
        /// </summary>
        static public void ClearNotiData()
        {
            if (notiMarkMgr != null)
            {
                for (NoticeType start = NoticeType.FIRST; start < NoticeType.END; ++start)
                    notiMarkMgr.SetNotiData(start, 0);

                for (ClubNoticeType start = ClubNoticeType.FIRST; start < ClubNoticeType.END; ++start)
                    notiMarkMgr.SetNotiData(start, 0);
            }
        }
        #endregion
        #region θ
        /// <summary>
        /// Each comparer is used only when every earlier one returned 0. The order is overall,
        /// enchant, name, then unique id. The enchant and unique-id comparers get their arguments
        /// swapped, which reverses the order those comparers give.
        /// </summary>
        static public int GetMultiCompare(PlayerBase left, PlayerBase right)
        {
            int nDist = CompareByOverRall(left, right);

            if (nDist == 0)
                nDist = CompareByEnchant(right, left);

            if (nDist == 0)
                nDist = CompareByName(left, right);

            if (nDist == 0)
                nDist = CompareByUniqueID(right, left);

            return nDist;
        }

        /// <summary>
        /// Players are grouped by player id first, and overall only breaks ties within the same id.
        /// </summary>
        static public int GetMultiCompareForEnchant(PlayerBase left, PlayerBase right)
        {
            int nDist = CompareByPlayerID(left, right);

            if (nDist == 0)
                nDist = CompareByOverRall(left, right);

            return nDist;
        }

        /// <summary>
        /// Every step passes the arguments as (right, left), so each tie-break runs in the reverse
        /// of its comparer's own order. The steps go enchant, name, team, position, then unique id.
        /// </summary>
        static public int GetAuctionCompare(PlayerBase left, PlayerBase right)
        {
            int nDist = CompareByEnchant(right, left);

            if (nDist == 0)
                nDist = DesCompareByName(right, left);

            if (nDist == 0)
                nDist = CompareByTeam(right, left);

            if (nDist == 0)
                nDist = CompareByPosition(right, left);

            if (nDist == 0)
                nDist = CompareByUniqueID(right, left);

            return nDist;
        }
        #endregion
        #region ̻θ
        static public string GetMoneyText(long nMoney)
        {
            // The "N0" format adds group separators and drops decimals, using the current culture.
            // For example, 1234567 becomes "1,234,567" under an English culture.
            return string.Format("{0:N0}", nMoney);
        }
        #endregion
        #region Ÿ
        /// <summary>
        /// Only ranks 1 to 3 get their own color. Any other value, including 0 and negatives, gets
        /// Color_08.
        /// </summary>
        static public UIColor GetColorByRankBG(int rank)
        {
            if (rank == 1)
                return new UIColor(170, 141, 83);
            else if (rank == 2)
                return CustomColor.Color_04;
            else if (rank == 3)
                return new UIColor(132, 68, 53);
            else
                return CustomColor.Color_08;
        }
        #endregion
        /// <summary>
        /// Keeps the items that pass the predicate, in their original order. If no item passes, or
        /// the list is empty, the result is null rather than an empty list, so callers must check
        /// for null. A null lst throws when Count is read.
        /// </summary>
        static public List<T> Filter<T>(List<T> lst, Filtering<T> filter)
        {
            List<T> retLst = new List<T>();
            bool bRetValue = false;

            for (int i = 0; i < lst.Count; i++)
            {
                bRetValue = filter(lst[i]);

                if (bRetValue)
                    retLst.Add(lst[i]);
            }

            if(retLst.Count < 1)
                return null;
            else
                return retLst;
        }

        #region ̹ ε
        /// <summary>
        /// The asset path ends with the enum's integer value. For example, a BG_TYPE with value 3
        /// loads "UserInterface/Texture2D/ClubBgTexture/3".
        /// </summary>
        public static Texture2D GetBGTextrue(Unit.BG_TYPE type)
        {
            return AssetLoader.LoadAsset<Texture2D>("UserInterface/Texture2D/ClubBgTexture/" + (int)type);
        }

        /// <summary>
        /// Uses the same folder as GetBGTextrue but appends the caller's name as given.
        /// </summary>
        public static Texture2D GetPopupBGTextrue(string name)
        {
            return AssetLoader.LoadAsset<Texture2D>("UserInterface/Texture2D/ClubBgTexture/" + name);
        }
        #endregion
    }

}
