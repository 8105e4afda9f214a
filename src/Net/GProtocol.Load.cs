using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        #region E_LOAD_*(로비정보)
        // After a login answered 0 the server sends E_LOAD_GAMEINFO, E_LOAD_CARDINFO,
        // E_LOAD_CARDINFO_EX, E_LOAD_CLUBINFO and last E_LOAD_ITEMINFO (after a team is created,
        // the same less E_LOAD_CLUBINFO). Each unlocks its type and counts one load; the last one
        // marks the login done.

        //	팀, 재화, 배너
        public static Result OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
            Debug.LogWarning("[Recv] E_LOAD_GAMEINFO");

            userBase.nUserKey = reader.ReadInt32();
            userBase.TeamName = reader.ReadString();
            userBase.TeamNo = reader.ReadByte();
            userBase.nNation = reader.ReadByte();

            long point = reader.ReadInt64();
            long cash = reader.ReadInt64();
            long mileage = reader.ReadInt64();
            int trainingPoint = reader.ReadInt32();
            userBase.Point_Change(point);
            userBase.Cash_Change(cash);
            userBase.Mileage_Change(mileage);
            userBase.TrainingPoint_Change(trainingPoint);

            OnRecv_LOAD_DirectBannerEvent(reader);

            GServer.OnAddLoadDataCount(1);
            return Result.OK;
        }

        //	선수카드: the same fields per card as a mailed player
        public static Result OnRecv_E_LOAD_CARDINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
            Debug.LogWarning("[Recv] E_LOAD_CARDINFO");

            int count = reader.ReadInt16();
            for (int i = 0; i < count; ++i)
            {
                int iIDX = reader.ReadInt32();
                int iPlayerDBIDX = reader.ReadInt32();
                byte iBackground = reader.ReadByte();
                int skillUID = reader.ReadInt32();
                long price = reader.ReadInt64();
                byte playStyle = reader.ReadByte();
                byte isLock = reader.ReadByte();

                PlayerBase card = cardMgr.BuildCard(iIDX, iPlayerDBIDX, iBackground, 0);
                if (card != null)
                {
                    card.remainRecharter = 30;
                    card.price = price;
                    card.playStyle = (PlayStyle)playStyle;
                    card.isLock = isLock != 0;
                    card.skillUID = skillUID;
                    card.isUserPlayer = true;
                }
            }

            // The rosters follow the cards: each slot as A_LINEUP_OPTIMIZE carries it.
            int rosterCount = reader.ReadByte();
            for (int r = 0; r < rosterCount; ++r)
            {
                Roster roster = rosterMgr.BuildRoster(reader.ReadByte());
                int slotCount = reader.ReadByte();
                for (int i = 0; i < slotCount; ++i)
                {
                    PlayerBase card = cardMgr.FindCard(reader.ReadInt32());
                    PlayerPosition position = (PlayerPosition)reader.ReadByte();
                    byte lineupIndex = reader.ReadByte();
                    bool isDH = reader.ReadByte() == 1;
                    // A card of the roster's slots is in it before its slot is applied.
                    if (card != null)
                        card.OnActiveRoster(roster.rosterNo);
                    // Without DH the starter bats in a slot of no card and no field position.
                    if (card == null && isDH == false && position == PlayerPosition.DH)
                        roster.ApplyStarterLineup(lineupIndex);
                    else
                        roster.ApplyLineup(lineupIndex, position, card, isDH);
                }
            }

            GServer.OnAddLoadDataCount(1);
            return Result.OK;
        }

        //	코치(스태프)
        public static Result OnRecv_E_LOAD_CARDINFO_EX(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CARDINFO_EX);
            Debug.LogWarning("[Recv] E_LOAD_CARDINFO_EX");

            // The staff cards as E_LOAD_CARDINFO carries the players, then the three staff of the
            // rosters (manager, pitching, batting), each naming a card by its unique id.
            int count = reader.ReadInt16();
            for (int i = 0; i < count; ++i)
            {
                int uid = reader.ReadInt32();
                int staffID = reader.ReadInt32();
                byte playStyle = reader.ReadByte();
                byte isLock = reader.ReadByte();
                StaffBase card = staffMgr.BuildCard(uid, staffID);
                if (card != null)
                {
                    card.SetPlayStyle(playStyle);
                    card.SetLock(isLock);
                    card.InitStat();
                }
            }

            System.Collections.Generic.List<StaffBase> staffs;
            OnRead_STAFFINFO(reader, out staffs);
            for (int r = 0; r < rosterMgr.rosterCount; ++r)
                foreach (StaffBase staff in staffs)
                {
                    // The staff of the rosters is in each before its slot is applied.
                    StaffBase card = staffMgr.FindCard(staff.uniqueID);
                    if (card != null)
                        card.OnActiveRoster(rosterMgr[r].rosterNo);
                    rosterMgr[r].ApplyStaffLineup(staff.staffPosition, card);
                }

            GServer.OnAddLoadDataCount(1);
            return Result.OK;
        }

        //	클럽: a nonzero flag is followed by the club's detail
        public static Result OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
            Debug.LogWarning("[Recv] E_LOAD_CLUBINFO");

            if (reader.ReadByte() != 0)
                OnRead_ClubDetail(reader, ref clubMgr.userClub.clubBase);

            GServer.OnAddLoadDataCount(1);
            return Result.OK;
        }

        //	아이템, 장비: the last load, after which the login is done
        public static Result OnRecv_E_LOAD_ITEMINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
            Debug.LogWarning("[Recv] E_LOAD_ITEMINFO");

            int count = reader.ReadInt16();
            for (int i = 0; i < count; ++i)
            {
                int uid = reader.ReadInt32();
                int itemNo = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                int expire = reader.ReadInt32();
                itemMgr.AddItem(uid, itemNo, itemCount, false, expire, 0);
            }

            OnRead_A_EQUIP_ITEMs(reader);
            OnRead_A_USED_EQUIPs(reader);

            GServer.OnAddLoadDataCount(1);
            GServer.OnLogin(true);
            return Result.OK;
        }
        #endregion
    }
}
