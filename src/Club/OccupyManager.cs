/*
 * Keeps the client-side state of the club occupation mode: the list of stadium Occupy entries, the
 * user's own club entry, selected buffs, match info and a match data manager built for the
 * ClubOccupy game mode. Lookups go by stadium ID or by reference. Several checks tie the list to
 * myClub.stadiumID, so Refresh_UserStadium must run after that ID changes for each entry's
 * isUserOccupy to agree. Buff selection feeds GetSelectBuffCost, whose total IsLakeMoney compares
 * with the user's balance. Clear resets state and children in place and destroys the match data
 * manager, which is not recreated here.
 */
using System.Collections.Generic;
using System;

using Club;

namespace Club
{
    /// <summary>
    /// None is the value after construction and Clear; SetState is the only other writer.
    /// </summary>
    public enum OccupyState
    {
        None,
        IN,
        OUT,
    }

    public class OccupyManager
    {
        public List<Occupy> lstOccupy;
        public OccupyState state
        {
            get;
            private set;
        }
        public OccupyUser myUser
        {
            get
            {
                // Recomputed on every read by scanning the club's parties, so no user is cached.
                return this.Find();
            }
        }
        public OccupyClubInfo myClub;
        public OccupyBuffInfo buff;
        public OccupyMatchInfo matchInfo;
        public Match.DataManager matchDataMgr
        {
            get;
            private set;
        }

        public int weeklyIdx;
        /// <summary>
        /// weeklyEndSec reads the remaining seconds from this timer and arms it on write; the
        /// constructor does not create it.
        /// </summary>
        public ExpireTimer weeklyTimer;
        public int weeklyEndSec
        {
            get
            {
                return this.weeklyTimer.seconds;
            }

            set
            {
                this.weeklyTimer.Active(value);
            }
        }

        public OccupyManager()
        {
            this.lstOccupy = new List<Occupy>();
            this.state = OccupyState.None;
            this.myClub = new OccupyClubInfo();
            this.buff = new OccupyBuffInfo();

            this.buff = new OccupyBuffInfo();
            this.matchInfo = new OccupyMatchInfo();
            this.matchDataMgr = new Match.DataManager(Match.GameMode.ClubOccupy);
        }

        public void Clear()
        {
            this.state = OccupyState.None;

            this.myClub.Clear();
            this.buff.Clear();
            this.matchInfo.Clear();
            for (int idx = 0; idx < this.lstOccupy.Count; ++idx)
            {
                this.lstOccupy[idx].Clear();
            }

            if (null != this.matchDataMgr)
            {
                this.matchDataMgr.Destroy();
            }
        }

        public void SetState(OccupyState _state)
        {
            this.state = _state;
        }

        public void Add(Occupy _occupy)
        {
            // Null entries are ignored, but duplicates are not checked.
            if (null == _occupy)
            {
                return;
            }

            this.lstOccupy.Add(_occupy);
        }

        public void Remove(Occupy _occupy)
        {
            if (null == _occupy)
            {
                return;
            }

            for (int idx = 0; idx < this.lstOccupy.Count; ++idx)
            {
                this.lstOccupy.Remove(_occupy);
            }
        }

        public Occupy Get(Occupy _occupy)
        {
            if (null == _occupy)
            {
                return null;
            }

            foreach (Occupy occupy in this.lstOccupy)
            {
                // Compares references, so only the very instance passed in matches; the result is
                // that same object or null.
                if (occupy == _occupy)
                {
                    return occupy;
                }
            }

            return null;
        }

        public Occupy At(int stadiumID)
        {
            if (null == this.lstOccupy)
            {
                return null;
            }

            for (int idx = 0; idx < this.lstOccupy.Count; ++idx)
            {
                // Returns the first entry with the given stadium ID, or null when none matches.
                if (this.lstOccupy[idx].stadiumID != stadiumID)
                {
                    continue;
                }

                return this.lstOccupy[idx];
            }

            return null;
        }

        private OccupyUser Find()
        {
            if (null == this.myClub)
            {
                return null;
            }

            int len = this.myClub.parties.Count;
            for (int idx = 0; idx < len; ++idx)
            {
                // Party numbers are 1-based, so index 0 asks for party 1. The first party that
                // exists decides the result, which is that party's lookup of the current user's
                // key.
                OccupyParty party = this.myClub.At_Party(idx + 1);
                if (null == party)
                {
                    continue;
                }

                return party.At(Singleton<UserBase>.Inst.nUserKey);
            }

            return null;
        }

        public bool IsIng()
        {
            for (int idx = 0; idx < this.lstOccupy.Count; ++idx)
            {
                // Only the entry for the user's club stadium is checked; the result is false if
                // that stadium is not in the list.
                if (this.lstOccupy[idx].stadiumID != this.myClub.stadiumID)
                {
                    continue;
                }

                return this.lstOccupy[idx].IsIng();
            }
            return false;
        }

        public bool IsSubmit()
        {
            if (null == this.myClub)
            {
                return false;
            }

            return this.myClub.isSubmit;
        }

        public void Refresh_UserStadium()
        {
            for(int i = 0; i < this.lstOccupy.Count; ++i)
            {
                // Copies the club's chosen stadium into every entry so each can answer
                // isUserOccupy.
                this.lstOccupy[i].SetUserStadium(this.myClub.stadiumID);
            }
        }
        
        public void Sort_Stadium()
        {
            // The order is given by Utility.CompareByOccupyStadium.
            this.lstOccupy.Sort(Utility.CompareByOccupyStadium);
        }

        public void SetSelectBuff(int type, bool value)
        {
            if(null == this.buff)
            {
                return;
            }

            this.buff.SelectBuff(type, value);
        }

        public int GetSelectBuffCost(E_GAME_MONEY moneyType)
        {
            int cashValue = 0;
            int goldValue = 0;

            if (null == this.buff)
            {
                return 0;
            }

            for (int idx = 0; idx < this.buff.selectBuff.Length; ++idx)
            {
                if (false == this.buff.selectBuff[idx])
                {
                    continue;
                }

                ClubOccupyBuffData data = ClubOccupyBuffTBL.GetData((ClubOccupyBuffType)idx);
                if (null != data)
                {
                    // eGM_POINT sums gold prices, and any other money type sums cash prices; buffs
                    // with no table row add nothing.
                    if (moneyType == E_GAME_MONEY.eGM_POINT)
                    {
                        goldValue += data.goldValue;
                    }
                    else
                    {
                        cashValue += data.cashValue;
                    }
                }
            }

            if (moneyType == E_GAME_MONEY.eGM_POINT)
            {
                return goldValue;
            }

            return cashValue;
        }

        public bool IsLakeMoney(E_GAME_MONEY moneyType)
        {
            int money = GetSelectBuffCost(moneyType);

            // True when the balance is short: selected buffs costing 100 and 50 gold give 150, so
            // a gold balance of 120 returns true and 150 returns false.
            bool result = (Singleton<UserBase>.Inst.GetMoney(moneyType) < money) ? true : false;

            return result;
        }
        

    }
}
