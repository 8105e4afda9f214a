using System;
using System.Collections.Generic;

namespace Club
{
    /// <summary>
    /// 클럽 버프 정보: 장착 슬롯과 보유 버프.
    /// </summary>
    public class Buffs
    {
        public List<BuffSlot>       buffSlot    = new List<BuffSlot>();       // 장착 슬롯
        public List<BuffUserData>   lstUserBuff = new List<BuffUserData>();   // 보유 버프
        public List<BuffSlot>       lstEmpty    = new List<BuffSlot>();       // 열려 있는 빈 슬롯

        /// <summary>
        /// The most slots a club can open, from the buff slot table.
        /// </summary>
        public int maxSlotCount { get { return Singleton<ClubBuffSlotTBL>.Inst.maxSlotcount; } }

        /// <summary>
        /// Makes the slots empty and opens as many as the club level allows.
        /// </summary>
        public void Initialize(int level)
        {
            buffSlot.Clear();
            for (int i = 0; i < MyClubBuff.count; ++i)
                buffSlot.Add(new BuffSlot(i));

            UnLock(level);
            SetBuffEmptyList();
        }

        /// <summary>
        /// Opens the first buffSlotCount slots of the level; the rest stay locked.
        /// </summary>
        public void UnLock(int level)
        {
            ClubLevelUpData data = ClubLevelUpTBL.GetData(level);
            int openCount = data != null ? data.buffSlotCount : 0;

            for (int i = 0; i < buffSlot.Count; ++i)
                buffSlot[i].SetLock(openCount <= i);
        }

        /// <summary>
        /// A buffID of 0 empties the slot. An index outside the slots is ignored.
        /// </summary>
        public void Equip(int slotIdx, int buffID, int remainSec = 0)
        {
            if (slotIdx < 0 || buffSlot.Count <= slotIdx)
                return;

            if (0 < buffID)
                buffSlot[slotIdx].Equip(slotIdx, buffID, remainSec);
            else
                buffSlot[slotIdx].UnEquip();
        }

        /// <summary>
        /// Sets how many of this buff the club holds; a buff not held yet is added.
        /// </summary>
        public void RefreshCount(int buffID, int count)
        {
            BuffUserData userBuff = lstUserBuff.Find(buff => buff.data != null && buff.data.uID == buffID);
            if (userBuff == null)
            {
                userBuff = new BuffUserData();
                if (userBuff.SetData(buffID) == false)
                    return;
                lstUserBuff.Add(userBuff);
            }
            userBuff.RefreshCount(count);
        }

        /// <summary>
        /// Rebuilds the list of open slots that hold no buff.
        /// </summary>
        public void SetBuffEmptyList()
        {
            lstEmpty.Clear();
            for (int i = 0; i < buffSlot.Count; ++i)
            {
                if (!buffSlot[i].isLock && !buffSlot[i].isEqiup)
                    lstEmpty.Add(buffSlot[i]);
            }
        }

        /// <summary>
        /// A held buff that sits in a slot is in use; the others wait.
        /// </summary>
        public void SetBuffType()
        {
            for (int i = 0; i < lstUserBuff.Count; ++i)
            {
                BuffUserData userBuff = lstUserBuff[i];
                bool isUse = userBuff.data != null && buffSlot.Exists(slot => slot.buffID == userBuff.data.uID);
                userBuff.SetType(isUse ? BuffType.Use : BuffType.Wait);
            }
        }

        public void Clear()
        {
            buffSlot.Clear();
            lstUserBuff.Clear();
            lstEmpty.Clear();
        }
    }

    /// <summary>
    /// 내 클럽 정보에 오는 버프 슬롯 수.
    /// </summary>
    public static class MyClubBuff
    {
        public const int count = 5;
    }

    /// <summary>
    /// 클럽 검색 결과 하나에 오는 버프 수.
    /// </summary>
    public static class SearchBuff
    {
        public const int count = 5;
    }
}
