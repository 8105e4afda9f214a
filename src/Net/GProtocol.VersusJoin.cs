/*
 * Sends the client's versus-mode and practice-match requests and parses the server's replies. Most
 * requests pair an OnSend method with an OnRecv handler. OnSend takes the per-protocol lock from
 * Packet, shows WaitingUI and writes the fields through netMgr. The matching OnRecv releases that
 * lock, hides the UI and reads the reply in the same field order the server wrote it. E_ handlers
 * take server-pushed events, so they touch neither the lock nor WaitingUI. Parsed data goes into
 * the shared versusMgr and friendMgr state.
 */
using UnityEngine;
using LitJson;

namespace Net
{
    /// <summary> 프로토콜을 처리하는 정적 함수 모음 </summary>
    public static partial class GProtocol
    {
        //--------------------------------------------------
        // * VERUS_HISTORY : 상대전적홈 정보요청
        //--------------------------------------------------
        public static Result OnSend_R_VERSUS_HISTORY(Versus.eModeType modeType)
        {
            // Starting at 0 means any mode the switch does not list is sent the same way as
            // Ranking.
            int mode = 0;
            switch (modeType)
            {
                case Versus.eModeType.Ranking: mode = 0; break;
                case Versus.eModeType.Simulation: mode = 1; break;
                // Friendly leaves before the lock is taken, so nothing is sent and no UI is shown.
                // The caller gets the same Locked result it would get for a pending request.
                case Versus.eModeType.Friendly: return Result.Locked;
            }

            // If this request is still pending, the lock fails and nothing is sent. The lock is
            // released by the matching OnRecv handler or a failed send.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HISTORY)) return Result.Locked;

            // The waiting UI stays up after a successful send and is hidden only by
            // OnRecv_A_VERSUS_HISTORY.
            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_HISTORY);
            // The mode goes out as a single byte: Ranking is 0 and Simulation is 1.
            writer.Serialize((byte)mode);
            // On a failed send, both the lock and the waiting UI are undone here, so a later retry
            // can take the lock again.
            if (!writer.SendPacketEx())
            {
                Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HISTORY);
                WaitingUI.Active(false);
                return Result.Failed;
            }
            return Result.OK;
        }
        public static Result OnRecv_A_VERSUS_HISTORY(PacketRead reader, out Versus.eModeType modeType)
        {
            // Unlocking and hiding come before any parsing. The early Failed return below
            // therefore still leaves the request free to be sent again.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HISTORY);
            WaitingUI.Active(false);

            // The reply header is a mode byte, a load date Int32 and an end count Int32, followed
            // by the match list and then the day list. Every read advances the reader, so the
            // reads must match the server's order exactly.
            byte btModeType = reader.ReadByte();
            int nLoadYearMonthDay = reader.ReadInt32();
            int endCount = reader.ReadInt32();
            int count;
            // The out parameter is assigned before the null check, so the caller learns the mode
            // even when the result is Failed.
            modeType = Versus.Utility.GetModeType(btModeType);
            VersusInfo vsInfo = versusMgr.GetVersusInfo(modeType);

            // When this fails, the rest of the packet is left unread and the history is not
            // touched.
            if (vsInfo == null || vsInfo.vsHistory == null)
            {
                Debug.LogErrorFormat("(OnRecv_A_VERSUS_HISTORY) vsMode:{0} nullpont", btModeType);
                return Result.Failed;
            }

            // Cleanup runs before this reply's first entry is added.
            vsInfo.vsHistory.Cleanup();

            //경기포인트 기록(승패)
            byte loadMatchCount = reader.ReadByte();
            count = 0;
            while (count < loadMatchCount)
            {
                // Each entry is read in this fixed order: Int32 team id, string name, nation byte,
                // home and away Int16 scores, result byte, Int32 rank point, match type byte. That
                // is 15 bytes plus the string.
                Versus.MatchPoint pt = new Versus.MatchPoint();
                pt.vsTeamID = reader.ReadInt32();
                pt.vsTeamName = reader.ReadString();
                pt.vsTeamNational = reader.ReadByte(); //국가코드
                pt.homeScore = reader.ReadInt16();
                pt.awayScore = reader.ReadInt16();
                pt.result = reader.ReadByte();
                pt.rankPoint = reader.ReadInt32();
                pt.matchType = reader.ReadByte();
                vsInfo.vsHistory.AddMatchPoint(pt);

                ++count;
            }

            // This count is also a byte. Each day entry is exactly two Int32 values, which is 8
            // bytes.
            byte loadMatchDayCount = reader.ReadByte();
            count = 0;
            while (count < loadMatchDayCount)
            {
                Versus.DayPoint dp = new Versus.DayPoint();
                dp.matchDay = reader.ReadInt32();
                dp.rankPoint = reader.ReadInt32();
                vsInfo.vsHistory.AddDayPoint(dp);

                ++count;
            }

            // Both header values read at the start are passed on only after both lists have been
            // added.
            vsInfo.vsHistory.OnLoadEnding(nLoadYearMonthDay, endCount);

            return Result.OK;
        }

        //--------------------------------------------------
        // * R_VERSUS_AI_JOIN
        //--------------------------------------------------
        public static Result OnSend_R_VERSUS_AI_JOIN(VersusSetInfo sInfo)
        {
            // Same lock and waiting UI pattern as the other requests. The reply is read by
            // OnRecv_A_VERSUS_AI_JOIN.
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_AI_JOIN)) return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_AI_JOIN);
            // Four bytes go out in order: roster number, versus type, then the rule and inning
            // enums cast to byte. This is the same layout R_VERSUS_JOIN uses.
            writer.Serialize(sInfo.btRosterNum);
            writer.Serialize(sInfo.btVersusType);
            writer.Serialize((byte)sInfo.ruleType);
            writer.Serialize((byte)sInfo.inningType);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_VERSUS_AI_JOIN(PacketRead reader)
        {
            // The reply body is a single error code byte, which is wrapped in a Result for the
            // caller to interpret.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_AI_JOIN);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            Debug.LogWarning("OnInvite_Join:" + errorCode);
            return new Result(errorCode);
        }

        //--------------------------------------------------
        // * R_VERSUS_JOIN
        //--------------------------------------------------
        public static Result OnSend_R_VERSUS_JOIN(VersusSetInfo sInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_JOIN)) return Result.Locked;

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_JOIN);
            // Field order and widths match OnSend_R_VERSUS_AI_JOIN. Only the protocol type
            // differs.
            writer.Serialize(sInfo.btRosterNum);
            writer.Serialize(sInfo.btVersusType);
            writer.Serialize((byte)sInfo.ruleType);
            writer.Serialize((byte)sInfo.inningType);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_VERSUS_JOIN(PacketRead reader)
        {
            // Releases the lock that OnSend_R_VERSUS_JOIN took, so another join can be sent.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_JOIN);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            Debug.LogWarning("OnRecv_A_VERSUS_JOIN:" + errorCode);
            return new Result(errorCode);
        }
        //--------------------------------------------------
        // * R_VERSUS_CANCEL
        //--------------------------------------------------
        public static Result OnSend_R_VERSUS_CANCEL()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_VERSUS_CANCEL)) return Result.Locked;

            WaitingUI.Active(true);
            // The cancel request carries no body. The protocol type alone identifies it.
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_VERSUS_CANCEL);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_VERSUS_CANCEL(PacketRead reader)
        {
            // The reply is a single error code byte.
            Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_CANCEL);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            Debug.LogWarning("OnRecv_A_VERSUS_CANCEL:" + errorCode);
            return new Result(errorCode);
        }

        //--------------------------------------------------
        // * E_VERSUS_CANCEL
        //--------------------------------------------------
        public static Result OnRecv_E_VERSUS_CANCEL(PacketRead reader)
        {
            // A server-pushed event: no lock was taken for it, so nothing is unlocked and
            // WaitingUI is left alone.
            byte errorCode = reader.ReadByte();
            return new Result(errorCode);
        }

        //--------------------------------------------------
        // * E_VERSUS_MATCHING
        //--------------------------------------------------
        public static Result OnRecv_E_VERSUS_MATCHING(PacketRead reader, out int eventType)
        {
            // The layout is an event byte, a UInt32 result number, a string read with ReadStringA
            // and a UInt16 game rule. ReadStringA differs from the ReadString used elsewhere, and
            // swapping them would misread this packet.
            byte btEventType = reader.ReadByte();
            uint uiResultNo = reader.ReadUInt32();
            string strVersumDesc = reader.ReadStringA();
            ushort n16GameRule = reader.ReadUInt16();

            // The event byte is handed back widened to int and is not interpreted here. Only the
            // remaining three fields go to versusMgr.
            eventType = btEventType;
            versusMgr.SetMatchInfo(uiResultNo, strVersumDesc, n16GameRule);
            return Result.OK;
        }

        //--------------------------------------------------
        // * E_VERSUS_MATCHSTART
        //--------------------------------------------------
        public static Result OnRecv_E_VERSUS_MATCHSTART(PacketRead reader)
        {
            // Two Int32 ticket counts, read in this order, are stored on vsDescInfo.
            int nSeastonTicket = reader.ReadInt32();
            int nSpecialTicket = reader.ReadInt32();
            versusMgr.vsDescInfo.SetTicketCount(nSeastonTicket, nSpecialTicket);
            return Result.OK;
        }



        //--------------------------------------------------
        // * R_EXERCISE_CREATE
        //--------------------------------------------------
        public static Result OnSend_R_EXERCISE_CREATE(VersusSetInfo setInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_CREATE)) return Result.Locked;
            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_CREATE);
            // The create request is written as open-match flag, versus type, inning and roster
            // number, in that order.
            writer.Serialize(setInfo.IsOpenMatch);
            writer.Serialize(setInfo.btVersusType);
            writer.Serialize(setInfo.btMatchInning);
            writer.Serialize(setInfo.btRosterNum);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_EXERCISE_CREATE(PacketRead reader)
        {
            // Unlocking runs before the error code is checked, so any reply frees
            // R_EXERCISE_CREATE.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_CREATE);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            // The settings fields follow only when the code is 0. Any other code means the packet
            // ends after that byte.
            if(errorCode == 0)
            {
                VersusInfo vsInfo = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
                // If no Friendly info exists, the settings bytes stay unread, but the error code
                // is still returned.
                if (vsInfo != null)
                {
                    // The reply order differs from the request: an Int32 stadium id sits between
                    // the inning and the roster number.
                    vsInfo.setInfo.IsOpenMatch = reader.ReadByte();
                    vsInfo.setInfo.btVersusType = reader.ReadByte();
                    vsInfo.setInfo.btMatchInning = reader.ReadByte();
                    vsInfo.setInfo.nStadiumID = reader.ReadInt32();
                    vsInfo.setInfo.btRosterNum = reader.ReadByte();
                }
            }
            return new Result(errorCode);
        }


        //--------------------------------------------------
        // * R_QUICK_JOIN
        //--------------------------------------------------
        public static Result OnSend_R_EXERCISE_QUICK_JOIN(VersusSetInfo setInfo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN)) return Result.Locked;

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN);
            // Quick join sends the same fields as create, in the same order, but without the
            // open-match flag.
            writer.Serialize(setInfo.btVersusType);
            writer.Serialize(setInfo.btMatchInning);
            writer.Serialize(setInfo.btRosterNum);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_EXERCISE_QUICK_JOIN(PacketRead reader)
        {
            // The reply is only an error code, wrapped in a Result.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();

            return new Result(errorCode);
        }

        //--------------------------------------------------
        // * R_QUICK_JOIN_CANCEL
        //--------------------------------------------------
        /// <summary> 빠른 매칭신청에 대하여 취소요청함 </summary>
        public static Result OnSend_R_EXERCISE_QUICK_JOIN_CANCEL()
        {
            // Cancelling a quick join has no body. Its reply is handled by
            // OnRecv_A_EXERCISE_QUICK_JOIN_CANCEL.
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL)) return Result.Locked;

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_EXERCISE_QUICK_JOIN_CANCEL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            return new Result(errorCode);
        }
        //--------------------------------------------------
        // * R_EXERCISE_FRIEND
        //--------------------------------------------------
        public static Result OnSend_R_EXERCISE_FRIEND(bool messageView = false)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_FRIEND)) return Result.Locked;

            WaitingUI.Active(true);
            // The friend list request has no body.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_FRIEND);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_EXERCISE_FRIEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_FRIEND);
            WaitingUI.Active(false);

            // The count is a byte, so at most 255 friends are loaded per reply.
            byte loadCount = reader.ReadByte();
            int idx = 0;
            // The friend list is cleared even when the count is 0, so an empty reply leaves no
            // friends.
            friendMgr.Clear();
            while (idx < loadCount)
            {
                // Each friend is a team number byte, an Int32 index, a division byte and a name
                // string. Every entry is added with FriendType.Accept.
                FriendData fd = new FriendData();
                fd.friendTeamNo = reader.ReadByte(); // 팀넘버
                fd.friendIndex = reader.ReadInt32(); // 친구 unsigned int
                fd.friendDivision = reader.ReadByte(); //구단구분
                fd.friendName = reader.ReadString(); //팀명
                friendMgr.AddFriend(FriendType.Accept, fd);
                ++idx;
            }

            return Result.OK;
        }

        //--------------------------------------------------
        // * R_EXERCISE_INVITE_SEND
        //--------------------------------------------------
        public static Result OnSend_R_EXERCISE_INVITE_SEND(int friendKey)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND)) return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
            // The friend key is written with the int overload, so it goes out as four bytes.
            writer.Serialize(friendKey);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
        {
            // The reply is a single error code byte.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            return new Result(errorCode);
        }

        //--------------------------------------------------
        // * R_EXERCISE_INVITE_SEND_CANCEL
        //--------------------------------------------------
        public static Result OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL)) return Result.Locked;

            WaitingUI.Active(true);
            // The invite cancel request has no body.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
        public static Result OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
        {
            // Releases the lock taken by OnSend_R_EXERCISE_INVITE_SEND_CANCEL.
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
            WaitingUI.Active(false);
            byte errorCode = reader.ReadByte();
            return new Result(errorCode);
        }
        //--------------------------------------------------
        // * E_EXERCISE_INVITE
        //--------------------------------------------------
        public static Result OnRecv_E_EXERCISE_INVITE(PacketRead reader)
        {
            // A server-pushed invitation: a UInt32 practice id, the inviting team's name and an
            // Int32 remaining-seconds value, all passed to vsInvitation.Active.
            uint uiExerciseID = reader.ReadUInt32(); //연습경기 ID
            string strFriendName = reader.ReadString(); //요청 팀명

            int nRemainSecs = reader.ReadInt32();
            versusMgr.vsInvitation.Active(uiExerciseID, strFriendName, nRemainSecs);
            return Result.OK;
        }

        //--------------------------------------------------
        // * R_EXERCISE_INVITE_JOIN
        //--------------------------------------------------
        public static Result OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
        {
            VersusInvitation vsInvitation = versusMgr.vsInvitation;
            // This check runs before the lock, so with no active invitation nothing is locked,
            // sent or shown. The caller gets Result(0, 2001).
            if (!vsInvitation.isActive)
            {
                Debug.LogError("vsInvitation is not active");
                return new Result(0, 2001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN)) return Result.Locked;

            WaitingUI.Active(true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
            // The game to join is identified by the stored invitation's exercise ID, followed by
            // the roster the player joins with.
            writer.Serialize(vsInvitation.exerciseID);
            // The roster number is cast to a byte. In an unchecked context, values above 255 wrap,
            // so 256 would be sent as 0.
            writer.Serialize((byte)playRosterNo);
            if (!writer.SendPacketEx()) return Result.Failed;
            return Result.OK;
        }
    }
}
