/*
 * Plain data holders for a player trading screen, covering registration price bands, search
 * filters, chosen player IDs, listing records keyed by trade number, refund totals, lobby event
 * flags and event-sell pricing. Most classes are reused rather than rebuilt: Clear resets an
 * instance in place and Copy or SetData pulls values from another instance field by field.
 * SearchInfo fills its team list from TeamGroupTBL and hands its fields to a PlayerSearch.Filter.
 * RegistRecord keeps DefaultRegistInfo entries, finds them by defInfo.tradeNo and replaces them by
 * trade number. No state is static, so each instance owns its own lists unless a Copy assigns a
 * list reference across.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Auction
{
    /// <summary>
    /// 상한가 정보
    /// </summary>
    public class RegistPriceInfo
    {
        // 최저값
        public long                 minPrice;
        // 최고값
        public long                 maxPrice;
        // 평균값
        public long                 avgPrice;
        // 등록자값
        public long                 userPrice;
        
        /// <summary>
        /// Resets all four prices to zero so the same instance can hold the next price band.
        /// </summary>
        public void Clear()
        {
            minPrice                = 0;
            maxPrice                = 0;
            avgPrice                = 0;
            userPrice               = 0;
        }
        /// <summary>
        /// Copies all four prices by value from info, which must not be null.
        /// </summary>
        public void Copy(RegistPriceInfo info)
        {
            minPrice                = info.minPrice;
            maxPrice                = info.maxPrice;
            avgPrice                = info.avgPrice;
            userPrice               = info.userPrice;
        }
    }
    /// <summary>
    /// 기본 등록정보
    /// </summary>
    public class DefaultRegistInfo
    {
        // 기본정보
        public DefaultInfo          defInfo                 = new DefaultInfo();
        // 상태
        public AuctionRegistState   stat                    = AuctionRegistState.None;
        // 등록 ID
        public int                  uID;
        // 이전가
        public long                 prevPrice;
        // 최저값
        public long                 minPrice;
        // 최고값
        public long                 maxPrice;
        // 평균값
        public long                 avgPrice;
        // 등록자가
        public long                 userPrice;
        // 만료시간
        public ExpireTimer          expireTimer             = new ExpireTimer();
        // 거래번호(실패건이 있을경우 거래가 진행된후 기존거래번호)
        public long                 oldTradeNo;
        // 특판
        public byte                 btEventSell;

        /// <summary>
        /// Resets every field to its default, including clearing the nested defInfo in place rather
        /// than replacing it.
        /// </summary>
        public void Clear()
        {
            defInfo.Clear();
            uID                     = 0;
            // The write-only expireTime setter does the timer reset here, since it passes 0 on to
            // expireTimer.Active.
            expireTime              = 0;
            prevPrice               = 0;
            minPrice                = 0;
            maxPrice                = 0;
            avgPrice                = 0;
            userPrice               = 0;
            oldTradeNo              = 0;
            stat                    = AuctionRegistState.None;
            btEventSell             = 0;
        }
        /// <summary>
        /// Copies every field from info, with defInfo copied through its own Copy method so this
        /// object keeps its own DefaultInfo instance.
        /// </summary>
        public void Copy(DefaultRegistInfo info)
        {
            defInfo.Copy(info.defInfo);

            uID                     = info.uID;
            stat                    = info.stat;
            prevPrice               = info.prevPrice;
            minPrice                = info.minPrice;
            maxPrice                = info.maxPrice;
            avgPrice                = info.avgPrice;
            userPrice               = info.userPrice;
            // The timer is assigned from info instead of going through the expireTime setter, so
            // Active is not called here.
            expireTimer             = info.expireTimer;
            oldTradeNo              = info.oldTradeNo;
            btEventSell             = info.btEventSell;
        }

        /// <summary>
        /// Write-only: setting it starts the timer through expireTimer.Active, and remainTime then
        /// reads the countdown back from the same timer.
        /// </summary>
        public int expireTime  
        { 
            set
            {
                expireTimer.Active(value);
            }
        }
        /// <summary>
        ///  남은시간
        /// </summary>
        public TimeSpan remainTime                      { get { return expireTimer.remainTime; } }
        /// <summary>
        /// 특판
        /// </summary>
        public bool isEventSell                         { get { return btEventSell == 0 ? false : true; } }
    }
    /// <summary>
    /// 중개 검색정보
    /// </summary>
    public class SearchInfo
    {
        // 팀번호
        public int                  team;
        // 선수이름
        public string               name                    = string.Empty;
        // 년도
        public int                  year;
        // 종류
        public int                  kind;   
        // 리그
        public int                  league;
        // 포지션리스트
        public List<int>            lstPosition             = new List<int>();
        // 팀리스트
        public List<int>            lstTeam                 = new List<int>();

        /// <summary>
        /// Resets the search fields and empties both lists in place; league is not changed here.
        /// </summary>
        public void Clear()
        {
            name                    = string.Empty;
            team                    = 0;
            year                    = 0;
            kind                    = 0;
            lstPosition.Clear();
            lstTeam.Clear();
        }

        /// <summary>
        /// Copies name, team, year and kind, and gives this object a new position list filled with
        /// data's entries; lstTeam and league keep their current values.
        /// </summary>
        public void Copy(SearchInfo data)
        {
            name                    = data.name; 
            team                    = data.team; 
            year                    = data.year; 
            kind                    = data.kind; 
            // A fresh list is made before the null check, so a source with a null position list
            // leaves this object with an empty list, not null.
            lstPosition             = new List<int>();

            if(data.lstPosition != null)
            {
                lstPosition.Clear();

                for (int i = 0; i < data.lstPosition.Count; i++)            
                    lstPosition.Add(data.lstPosition[i]);
            }
        }
        /// <summary>
        /// 포지션 전체 선택
        /// </summary>
        public void AllPositionSelect()
        {
            // Empties the list first so repeated calls don't stack up duplicate positions.
            ClearPosition();

            // The loop adds 0 and 2 through 12, which is twelve values, and skips only 1.
            for (int i = 0; i < 13; i++)
            {
                if (i == 1)
                    continue;

                lstPosition.Add(i);
            }
        }
        /// <summary>
        /// 팀 전체 선택
        /// </summary>
        public void AllTeamSelectByLeague(int league)
        {            
            // A league of 0 is the case for every team: it falls through to AllTeamSelect, while
            // any other value loads only that league's teams from TeamGroupTBL.
            if (league != 0)
            {
                lstTeam.Clear();
                List<global::TeamGroupData> listData = TeamGroupTBL.GetTeamListByLeague(league);
                for (int i = 0; i < listData.Count; i++)
                    lstTeam.Add(listData[i].teamGroupNo);
            }
            else
                AllTeamSelect();
        }
        /// <summary>
        /// Replaces the team list with the teamGroupNo of every row in TeamGroupTBL's full list.
        /// </summary>
        public void AllTeamSelect()
        {
            lstTeam.Clear();
            List<global::TeamGroupData> listData = TeamGroupTBL.GetListData();
            for (int i = 0; i < listData.Count; i++)
                lstTeam.Add(listData[i].teamGroupNo);            
        }
        /// <summary>
        /// 포지션을 전체선택일 경우
        /// 리스트를 삭제한다
        /// </summary>
        public void ClearPosition()
        {
            // Clears in place, so any holder of the same list instance sees it empty as well.
            if (lstPosition != null)
            {
                lstPosition.Clear();
            }
        }
        /// <summary>
        /// Builds the filter from the current name, kind, year, team list and position list; league
        /// is not passed.
        /// </summary>
        public PlayerSearch.Filter GetFilter()
        {
            return new PlayerSearch.Filter(name, kind, year, lstTeam, lstPosition);
        }
    }
    /// <summary>
    /// 중개 정보
    /// </summary>
    public class RecruitInfo
    {
        // 조건정보
        public DefaultInfo          selectInfo;
        // 선수ID리스트
        public List<int>            lstPlayerID;
        // 가격순 정렬
        public List<DefaultInfo>    lstSortByPrice;
        // 기본정보 리스트
        public List<DefaultInfo>    lstDefInfo;

        /// <summary>
        /// capacity sets only the starting size of the player ID and price-sorted lists, and
        /// lstDefInfo starts at room for 30; all three still grow past that.
        /// </summary>
        public RecruitInfo(int capacity)
        {
            selectInfo              = new DefaultInfo();
            lstPlayerID             = new List<int>(capacity);
            lstSortByPrice          = new List<DefaultInfo>(capacity);
            lstDefInfo              = new List<DefaultInfo>(30);
        }

        /// <summary>
        /// True as soon as at least one player ID has been chosen.
        /// </summary>
        public bool isSearchPlayerID                    { get { return 0 < lstPlayerID.Count ? true : false; } }
        /// <summary>
        /// 선수ID를 추가한다
        /// </summary>
        /// <param name="playerID"></param>
        public bool AddListPlayerID(int playerID)
        {
            if (0 < playerID)
                lstPlayerID.Add(playerID);
            else
                return false;

            return true;
        }
        /// <summary>
        /// 선수ID를 삭제한다
        /// </summary>
        /// <param name="playerID"></param>
        public void RemovePlayerID(int playerID)
        {
            // Scans from the front and removes only the first entry equal to playerID; an ID that
            // was added twice keeps its second copy.
            if(0 <= lstPlayerID.Count)
            {
                for (int i = 0; i < lstPlayerID.Count; i++)
                {
                    if(playerID == lstPlayerID[i])
                    {
                        lstPlayerID.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Empties the chosen IDs, after which isSearchPlayerID becomes false.
        /// </summary>
        public void ClearListPlayerID()
        {
            lstPlayerID.Clear();
        }
        /// <summary>
        /// 검색한 결과가 선수 id안에 있는지
        /// </summary>
        /// <param name="plyaerID"></param>
        /// <returns></returns>
        public bool IsPlayerID(int plyaerID)
        {
            if (lstPlayerID != null)
            {
                if (0 < lstPlayerID.Count)
                {
                    if (lstPlayerID.Contains(plyaerID))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the selected DefaultInfo in place so outside references to it stay valid.
        /// </summary>
        public void ClearSelectInfo()
        {
            selectInfo.Clear();
        }
        public void ClearListDefInfo()
        {
            lstDefInfo.Clear();
        }
    }

    /// <summary>
    /// 등록 정보
    /// </summary>
    public class RegistInfo
    {
        // 조건정보
        public DefaultRegistInfo    selectInfo;
        // 특판
        public byte                 btEventSell;

        /// <summary>
        /// The constructor builds the selected info at once, so selectInfo is never null after
        /// construction.
        /// </summary>
        public RegistInfo()
        {
            selectInfo              = new DefaultRegistInfo();
        }
        /// <summary>
        /// 특판
        /// </summary>
        public bool isEventSell { get { return btEventSell == 0 ? false : true; } }

        /// <summary>
        /// Copies into the existing selectInfo and leaves btEventSell untouched.
        /// </summary>
        public void CopyRegistInfo(DefaultRegistInfo info)
        {
            selectInfo.Copy(info);
        }

        public void ClearRegistInfo()
        {
            selectInfo.Clear();
        }
    }
    /// <summary>
    /// 중개 입찰 리스트
    /// </summary>
    public class RecruitRecord
    {
        /// <summary>
        /// The list is created with the object and Clear only empties it, so it is never null
        /// unless reassigned.
        /// </summary>
        public List<DefaultInfo>    lstRecordInfo           = new List<DefaultInfo>();

        public void Clear()
        {
            lstRecordInfo.Clear();
        }
    }
    /// <summary>
    /// 등록 리스트
    /// </summary>
    public class RegistRecord
    {
        public List<DefaultRegistInfo> lstRecordInfo        = new List<DefaultRegistInfo>();

        public void Clear()
        {
            lstRecordInfo.Clear();
        }

        /// <summary>
        /// Drops entries whose defInfo.tradeNo equals oldTradeNo and then appends inData at the
        /// end. For example, entries with trade numbers 5 and 7, oldTradeNo 5 and inData C become 7
        /// followed by C. Nothing happens at all when the list is empty or inData is null, so an
        /// empty record never gains inData here.
        /// </summary>
        public void Refresh(long oldTradeNo, DefaultRegistInfo inData)
        {
            if(lstRecordInfo != null)
            {
                if(1 <= lstRecordInfo.Count)
                {
                    if(inData != null)
                    {
                        for (int i = 0; i < lstRecordInfo.Count; i++)
                        {
                            DefaultRegistInfo info = lstRecordInfo[i];
                            if(info != null)
                            {
                                // Removing shifts later entries down, which makes the list shorter
                                // while i keeps counting.
                                if (info.defInfo.tradeNo == oldTradeNo)
                                    lstRecordInfo.Remove(info);

                                // Stops the scan once i has run past the list's new end after a
                                // removal.
                                if (i >= lstRecordInfo.Count)
                                    break;
                            }
                        }

                        // The replacement goes at the end, so it lands after every entry that was
                        // not removed.
                        lstRecordInfo.Add(inData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose defInfo.tradeNo matches, or null when the list is empty or
        /// has no match.
        /// </summary>
        public DefaultRegistInfo GetInfoByTradeNo(long tradeNo)
        {
            if(lstRecordInfo != null)
            {
                if(1 <= lstRecordInfo.Count)
                {
                    DefaultRegistInfo info;
                    foreach (DefaultRegistInfo find in lstRecordInfo)
                    {
                        if (find.defInfo.tradeNo == tradeNo)
                        {
                            info = find;
                            return info;
                        }
                    }
                }
            }

            return null;
        }
    }
    /// <summary>
    /// 특판 환불
    /// </summary>
    public class RegistReward
    {
        // 총금액
        public long                 totalGold;
        // 수수료
        public long                 commissionGold;
        // 수수료 퍼센트
        public byte                 commissionPercent;
        // 특판효과 퍼센트
        public int                  discountPercent;
        // 특판 할인된 금액
        public long                 discountGold;
        // 환불금
        public long                 rewardGold;
        // 환불할 거래번호
        public List<long>           lstRewardTradeNo        = new List<long>();

        /// <summary>
        /// Copies the totals, and lstRewardTradeNo is a List, so after Copy both objects hold the
        /// same list and Clear on either one empties it for both.
        /// </summary>
        public void Copy(RegistReward reward)
        {
            totalGold               = reward.totalGold;
            commissionGold          = reward.commissionGold;
            discountPercent         = reward.discountPercent;
            discountGold            = reward.discountGold;
            rewardGold              = reward.rewardGold;
            lstRewardTradeNo        = reward.lstRewardTradeNo;
        }

        /// <summary>
        /// Zeroes the amounts and empties the trade number list in place.
        /// </summary>
        public void Clear()
        {
            totalGold               = 0;
            commissionGold          = 0;
            discountPercent         = 0;
            discountGold            = 0;
            rewardGold              = 0;
            lstRewardTradeNo.Clear();
        }
    }
    /// <summary>
    /// 거래소 시세, 시도횟수와 성공 
    /// 특판
    /// </summary>
    public class LobbyInfo
    {
        // 거래시세 퍼센트
        public byte                 btSell;
        // 거래시세 최대값
        public byte                 btSellMax;
        // 거래 성공건수
        public ushort               usSold;
        // 거래 실패건수
        public ushort               usSoldFail;
        // 수수료 특판
        public byte                 btEventPer;
        // 성약특판
        public byte                 btEventSell;
        // 티켓특판
        public byte                 btEventTicketPer;

        /// <summary>
        /// Copies all seven rates, counts and event bytes from info, which must not be null.
        /// </summary>
        public void SetData(LobbyInfo info)
        {
            btSell                  = info.btSell;
            btSellMax               = info.btSellMax;
            usSold                  = info.usSold;
            usSoldFail              = info.usSoldFail;
            btEventPer              = info.btEventPer;
            btEventSell             = info.btEventSell;
            btEventTicketPer        = info.btEventTicketPer;
        }

        /// <summary>
        /// Zeroes every rate, count and event byte, which also turns all three event checks false.
        /// </summary>
        public void Clear()
        {
            btSell                  = 0;
            btSellMax               = 0;
            usSold                  = 0;
            usSoldFail              = 0;
            btEventPer              = 0;
            btEventSell             = 0;
            btEventTicketPer        = 0;
        }
        /// <summary>
        /// 판매 수수료 특판
        /// </summary>
        /// <returns></returns>
        public bool IsActiveConcessionEvent()
        {
            if (0 < btEventPer)
                return true;

            return false;
        }
        /// <summary>
        /// 판매수수료 특판퍼센트를 가져온다
        /// </summary>
        /// <returns></returns>
        public byte GetConcessionEventPer()
        {
            if (IsActiveConcessionEvent())
                return btEventPer;

            return 0;
        }
        /// <summary>
        /// 특판이 있는지 확인한다
        /// </summary>
        /// <returns></returns>
        public bool IsActiveSellEvent()
        {
            if (0 < btEventSell)
                return true;

            return false;
        }
        /// <summary>
        /// 티켓 특판중인지 확인한다
        /// </summary>
        /// <returns></returns>
        public bool IsActiveTicketEvent()
        {
            if (0 < btEventTicketPer)
                return true;

            return false;
        }
    }
    /// <summary>
    /// 특판 등록정보
    /// </summary>
    public class SellPlayerInfo
    {
        public long                 tradeNo;
        public int                  playerID;
        public byte                 enchant;
        public byte                 rank;

        public SellPlayerInfo() { }
    }
    /// <summary>
    /// 이벤트 특판 정보
    /// </summary>
    public class EventSellInfo
    {
        public long                 priceScout;

        public long                 priceSell; // 이벤트 특판 금액 (이벤트 특판 금액 수수료 미포함 금액) 
        /// <summary>
        /// Fee part of the price, worked out as priceScout minus priceSell: with priceScout 11000
        /// and priceSell 10000 it is 1000. It goes negative if priceSell exceeds priceScout.
        /// </summary>
        public long                 priceCommission { get { return priceScout - priceSell; } }

        /// <summary>
        /// priceMin starts at 1000 while every other price starts at zero.
        /// </summary>
        public long                 priceMin            = 1000;
        public long                 priceMax;

        public byte                 commisionBase;      // 이벤트 특판 등록 수수료 low상한 설정
        public byte                 commisiionPer;      // 이벤트 특판 등록 수수료
        /// <summary>
        /// True when the current fee percent is below the base fee, for example 3 against a base of
        /// 5; equal values give false.
        /// </summary>
        public bool                 isCommisionEvent    { get { return commisiionPer < commisionBase; } }
        
        public long                 priceLow;           // 이벤트 특판 등록비

        /// <summary>
        /// playerInfo is created up front, so it is never null on a new instance.
        /// </summary>
        public SellPlayerInfo       playerInfo          = new SellPlayerInfo();
        public EventSellInfo() {}
    }
    
    /// <summary>
    /// Holds the refund gold from an event sale along with the player it applies to, with
    /// playerInfo built at construction so it is never null on a new instance.
    /// </summary>
    public class EventSellResult
    {
        public long                 rewardGold;
        public SellPlayerInfo       playerInfo          = new SellPlayerInfo();
        public EventSellResult() { }
    }
    
}
