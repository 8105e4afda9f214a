/*
 * Holds one draft agent's drawn cards, the subset that is protected, a re-open count and an expiry
 * timer, with limits and costs read from a RuleFutureData row. tableData must be assigned before
 * the limit and cost methods are called, since they dereference it directly. Cards enter through
 * ApplyCards, and UpdateProtect and IsProtected then match them by uniqueID.
 */
using System.Collections.Generic;

namespace Net
{
    public class DraftAgentInfo
    {
        public RuleFutureData tableData;
        public int reOpenCount;
        
        public List<PlayerBase> agentCards;
        public List<PlayerBase> protectCards;
        public ExpireTimer timer = new ExpireTimer();

        public DraftAgentInfo(int capacity = 5)
        {
            reOpenCount = 0;
            // capacity only presizes both lists; they still grow past it.
            agentCards = new List<PlayerBase>(capacity);
            protectCards = new List<PlayerBase>(capacity);
        }

        public int protectCount { get { return protectCards.Count; } }

        public bool IsEnableReOpen()
        {
            // With btReOpenMaxCount 2, re-open is allowed at counts 0 and 1 and refused at 2.
            return reOpenCount < tableData.btReOpenMaxCount;
        }

        public void ApplyCards(PlayerBase pb,bool isProtect)
        {
            agentCards.Add(pb);
        
            if (isProtect)
            {
                protectCards.Add(pb);
            }
       
        }

        /// <summary>
        /// Re-open price plus the protect fee for each protected card: 100 + 50 × 2 protected =
        /// 200.
        /// </summary>
        public int totalReOpenAmount() { return tableData.nReOpenMoneyAmount + tableData.nProtectMoneyAmount * protectCount; }

        public int remainProtectCount()
        {

            //각 agent별 최대 보호횟수
            var maxProtectCount = tableData.btProtectMaxCount;
            //agent별 현재 보호횟수
            var nowProtectCount = protectCards.Count;

            //최대횟수 - 현재횟수
            var remainProtectCount = maxProtectCount - nowProtectCount;

            // The byte maximum widens to int, so the result goes negative when protectCards holds
            // more cards than btProtectMaxCount, e.g. 3 − 4 = −1.
            return remainProtectCount;

        }

        public void ApplyTimer(int sec)
        {
            timer.Active(sec);
        }

        //보호된 카드는 protectCards에서 Remove, 보호되지 않은 카드는 protectCards에 Add
        public bool UpdateProtect(int slotIndex)
        {
            //선택해제
            for (int i = 0; i < protectCards.Count; ++i)
            {
                // slotIndex is matched against uniqueID. An already protected card is unprotected
                // and the method returns at once, so it is not added back in the same call.
                if (protectCards[i].uniqueID == slotIndex)
                {
                    protectCards.Remove(protectCards[i]);
                    
                    return true;
                }
            }

            //선택
            for (int i = 0; i < agentCards.Count; ++i)
            {
                if (agentCards[i].uniqueID == slotIndex)
                {
                    protectCards.Add(agentCards[i]);   
                    return true;
                }
            }

            // false means no drawn card has that uniqueID.
            return false;
        }

        public long GetAuctionPrice()
        {
            var sum = 0L;
            for (int i = 0; i < agentCards.Count; ++i)
            {
                sum += agentCards[i].price;
            }
            return sum;
        }

        public bool IsProtected(int slotIndex)
        {
            for(var i = 0; i < protectCards.Count; ++i)
            {
                if (protectCards[i].uniqueID == slotIndex)
                    return true;
            }
            return false;

        }

    }
}
