/*
 * Client-side request and reply handlers for team card and team staff actions: locking cards,
 * regranting a player's skill or play style, fetching a player's records, and releasing or locking
 * staff. Each OnSend method takes a per-protocol lock with Packet.Lock, shows the waiting UI,
 * serializes its arguments and sends. The matching OnRecv method releases that same protocol lock
 * and hides the waiting UI. Most replies then check a confirm byte, where any non-zero value ends
 * processing. On success, the handler resolves UIDs to local cards, updates those cards or the
 * managers, and returns results through ref parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

namespace Net
{
    public static partial class GProtocol
    {
        public static Result OnRecv_A_TEAMCARD_LOCK( PacketRead reader, ref bool isLock , ref List<PlayerBase> lst )
        {
            byte bConfirm = reader.ReadByte();

            // Unlocking and hiding the waiting UI happen before the confirm check, so a failed
            // reply also frees the lock. On failure, isLock and lst are left untouched.
            Packet.Unlock ( PROTOCOL_TYPE.R_TEAMCARD_LOCK );
            WaitingUI.Active ( false , null );

            if( bConfirm != 0 )
                return new Result ( ( int ) bConfirm );

            byte bOnOff   = reader.ReadByte();

            // Any non-zero on/off byte counts as locked.
            isLock = ( bOnOff == 0 ? false : true );
            // The caller's list is reused, so it must be non-null. It is cleared only on success
            // and then refilled.
            lst.Clear ();

            byte Count    = reader.ReadByte();

            // The count is a single byte, so at most 255 UIDs follow.
            for( int i = 0 ; i < Count ; i++ )
            {
                int playerUID = reader.ReadInt32 ();

                PlayerBase player = Utility.FindPlayerCard ( playerUID );
                if( player == null )
                {
                    Debug.LogErrorFormat ( "A_TEAMCARD_LOCK UID not find S.UID:{0} ", playerUID );
                    // The UID has already been read, so skipping an unknown card keeps the stream
                    // aligned. lst can end up shorter than Count.
                    continue;
                }

                // The chosen text is only used in the log line below.
                string msg = bOnOff == 0 ?
                            StringMgr.instance.uGetText ( EString.Release_TeamCard_Result_On ) :
                            StringMgr.instance.uGetText ( EString.Release_TeamCard_Result_Off );

                Debug.LogFormat ( "1040 Lock UID:{0} PID:{1} Name:{2} {3} Success" , player.uniqueID , player.playerID , player.name , msg );

                player.isLock = isLock;

                lst.Add ( player );
            }

            return new Result ( ( int ) bConfirm );
        }

        // 1070
        public static Result OnSend_R_TEAMCARD_SKILL_REGRANT( Int32 pBaseUID )
        {
            // Lock returns false while a request of this type is still pending. Returning Locked
            // here happens before the waiting UI is shown.
            if ( Packet.Lock ( PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT ) == false )
                return Result.Locked;

            WaitingUI.Active ( true , null );

            PacketWriter sendPacket = Singleton<NetworkManager>.Inst.PacketEx ( PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT );

            sendPacket.Serialize ( pBaseUID );

            if ( sendPacket.SendPacketEx () == false )
                return Result.Failed;

            return Result.OK;
        }

        // 2070
        public static Result OnRecv_A_TEAMCARD_SKILL_REGRANT( PacketRead reader , ref PlayerSkillResultInfo resultInfo )
        {
            byte confirm = reader.ReadByte ();

            // This reply unlocks R_TEAMCARD_SKILL_REGRANT, the same key that
            // OnSend_R_TEAMCARD_SKILL_REGRANT locks.
            Packet.Unlock ( PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT );
            WaitingUI.Active ( false , null );

            if ( confirm != 0 )
                return new Result ( ( int ) confirm );

            Int32 playerUID = reader.ReadInt32 ();
            Int32 playerSkill = reader.ReadInt32 ();
            long curCash = reader.ReadInt64 ();

            // The cash balance is applied before the player lookup, so it changes even if the card
            // is then not found.
            userBase.InitPrevExchange ();
            userBase.Cash_Change ( curCash );

            PlayerBase player = Utility.FindPlayerCard ( playerUID );

            // A missing card returns a result built from 0 and 1001 instead of the confirm value,
            // and resultInfo stays unchanged.
            if ( player == null )
                return new Result ( 0 , 1001 );

            resultInfo = new PlayerSkillResultInfo ( player );

            resultInfo.SetSkill ( playerSkill );

            return new Result ( ( int ) confirm );
        }

        // 1042 
        public static Result OnSend_R_TEAMCARD_RECORD( int nUniqueID , bool bPitcher )
        {
            if ( Packet.Lock ( PROTOCOL_TYPE.R_TEAMCARD_RECORD ) == false )
                return Result.Locked;

            WaitingUI.Active ( true , null );

            PacketWriter sendPacket = Singleton<NetworkManager>.Inst.PacketEx ( PROTOCOL_TYPE.R_TEAMCARD_RECORD );

            sendPacket.Serialize ( nUniqueID );
            sendPacket.Serialize ( bPitcher == false ? ( byte ) 0 : ( byte ) 1 );    // 0 : BATTER , 1 : PITCHER

            if ( sendPacket.SendPacketEx () == false )
                return Result.Failed;

            return Result.OK;
        }

        // 2042
        public static Result OnRecv_A_TEAMCARD_RECORD( PacketRead reader , ref PlayerRecordInfo resultInfo )
        {
            // This reply carries no confirm byte. Unlocking comes first, so every path releases
            // the lock.
            Packet.Unlock ( PROTOCOL_TYPE.R_TEAMCARD_RECORD );
            WaitingUI.Active ( false , null );

            // Each array holds 18 values read as Int16 and widened to Int32. Arrays not filled by
            // the packet stay all zero.
            Int32[] RecordInt16      = new Int32[ 18 ];
            Int32[] RecordGameInt16  = new Int32[ 18 ];
            Int32[] RecordOtherInt16 = new Int32[ 18 ];

            Int32 playerUID = reader.ReadInt32 ();

            // The first 18 values form the record that is always present.
            for( int i = 0 ; i < 18 ; i++ )
                RecordInt16[i] = reader.ReadInt16 ();

            byte byRecordCount = reader.ReadByte ();

            // Each extra block is a type byte followed by 18 Int16 values. Type 0 fills the game
            // array and any other type fills the other array. A repeated type overwrites the
            // earlier block. For example, count 2 with types 1 and 3 leaves only the second block
            // in RecordOtherInt16.
            for( int j = 0 ; j < byRecordCount ; j++ )
            {
                byte byRecordType = reader.ReadByte ();

                for( int k = 0 ; k < 18 ; k++ )
                {
                    if( byRecordType == 0 )
                        RecordGameInt16[k] = reader.ReadInt16 ();
                    else
                        RecordOtherInt16[k] = reader.ReadInt16 ();
                }
            }

            // The lookup runs after the whole packet is read, so an unknown UID still leaves the
            // reader at the packet's end.
            var curPlayer = Utility.FindPlayerCard ( playerUID );
            if( curPlayer == null )
                return new Result ( 0 , 1001 );

            resultInfo = new PlayerRecordInfo ( curPlayer );

            // Pitcher or batter handling is chosen from the found card itself, not from the flag
            // sent in the request.
            if( curPlayer.IsPitcher () )
            {
                PitcherRecord  pitcherRecord , pitcherGameRecord , pitcherOtherRecord;

                ApplyPitcherRecord ( curPlayer , RecordInt16 , out pitcherRecord );
                ApplyPitcherRecord ( curPlayer , RecordGameInt16 , out pitcherGameRecord );
                ApplyPitcherRecord ( curPlayer , RecordOtherInt16 , out pitcherOtherRecord );

                resultInfo.SetRecord ( pitcherRecord , pitcherGameRecord , pitcherOtherRecord );
            }
            else
            {
                BatterRecord   batterRecord , batterGameRecord , batterOtherRecord;

                ApplyBatterRecord ( curPlayer , RecordInt16 , out batterRecord );
                ApplyBatterRecord ( curPlayer , RecordGameInt16 , out batterGameRecord );
                ApplyBatterRecord ( curPlayer , RecordOtherInt16 , out batterOtherRecord );

                resultInfo.SetRecord ( batterRecord , batterGameRecord , batterOtherRecord );
            }

            return Result.OK;
        }

        /// <summary>
        /// Slot i becomes PitcherRecord.Type i for i from 0 to 17. The enum order must therefore
        /// match the order of values on the wire.
        /// </summary>
        private static void ApplyPitcherRecord( PlayerBase player , Int32[] vecRecord , out PitcherRecord record )
        {
            record = new PitcherRecord ( player.uniqueID , player.playerID , player.teamID );

            for( int i = 0 ; i < 18 ; i++ )
                record.SetRecord ( ( PitcherRecord.Type ) i , vecRecord[ i ] );

            // Base info is copied from the card, so all three records share the same enchant,
            // rank, style and position.
            record.SetBaseInfo ( player.playerEnchant , player.rank , ( byte ) player.playStyle , ( int ) player.mainPosition );
        }

        private static void ApplyBatterRecord( PlayerBase player , Int32[] vecRecord , out BatterRecord record )
        {
            record = new BatterRecord ( player.uniqueID , player.playerID , player.teamID );

            // Only the first 15 of the 18 values map to BatterRecord.Type. The last three are read
            // from the packet but ignored for batters.
            for( int i = 0 ; i < 15 ; i++ )
                record.SetRecord ( ( BatterRecord.Type ) i , vecRecord[ i ] );

            record.SetBaseInfo ( player.playerEnchant , player.rank , ( byte ) player.playStyle , ( int ) player.mainPosition );
        }

        // 1045
        public static Result OnSend_R_TEAMSTAFF_RELEASE( List <Int32> uIDs )
        {
            if ( Packet.Lock ( PROTOCOL_TYPE.R_TEAMSTAFF_RELEASE ) == false )
                return Result.Locked;

            WaitingUI.Active ( true , null );

            PacketWriter sendPacket = Singleton<NetworkManager>.Inst.PacketEx ( PROTOCOL_TYPE.R_TEAMSTAFF_RELEASE );

            // The count is cast to byte, so the count only matches the UIDs written when the list
            // has at most 255 entries.
            sendPacket.Serialize( ( byte ) uIDs.Count );

            for( int i = 0 ; i < uIDs.Count ; i++ )
                   sendPacket.Serialize( uIDs [ i ] );

           if( sendPacket.SendPacketEx() == false )
                return Result.Failed;

            return Result.OK;
        }

        // 2045
        public static Result OnRecv_A_TEAMSTAFF_RELEASE( PacketRead reader , ref List <StaffBase> staffs )
        {
            byte confirm = reader.ReadByte();

            Packet.Unlock ( PROTOCOL_TYPE.R_TEAMSTAFF_RELEASE );
            WaitingUI.Active ( false , null );

            // Confirm codes 1, 2 and 100 each show their own message before returning. Any other
            // non-zero code returns with no message.
            if( confirm == 1 )
            {
                MessageUI.Active ( ( string.Format ( StringMgr.instance.uGetText ( EString.ProtocolSTAFFAccess1 ) , ( int ) confirm ) ) , -1f , true , false , null , true );

                return new Result ( ( Int32 ) confirm );
            }
            else if( confirm == 2 )
            {
                MessageUI.Active ( ( string.Format ( StringMgr.instance.uGetText ( EString.ProtocolSTAFFAccess2 ) , ( int ) confirm ) ) , -1f , true , false , null , true );

                return new Result ( ( Int32 ) confirm );
            }
            else if( confirm == 100 )
            {
                MessageUI.Active ( ( string.Format ( StringMgr.instance.uGetText ( EString.ProtocolSTAFFAccess3 ) , ( int ) confirm ) ) , -1f , true , false , null , true );

                return new Result ( ( Int32 ) confirm );
            }
            else if( confirm != 0 )
            {
                return new Result ( ( Int32 ) confirm );
            }
            
            byte byStaffCount     = reader.ReadByte ();
            // A successful reply listing no staff is logged as an error and returns the 1001
            // result. The cash value is not read in that case.
            if( byStaffCount == 0 )
            {
                Debug.LogError ( "S_TEAMSTAFF_RELEASE DB ERROR = FailCode" );
                return new Result ( 0 , 1001 );
            }

            // staffs is replaced by a new list rather than filled in place.
            staffs = new List <StaffBase>( byStaffCount );

            // _i is advanced in both branches, so every UID in the count is read whether or not
            // its card exists.
            for( UInt16 _i = 0 ; _i < byStaffCount ; )
            {
                Int32 staffUID = reader.ReadInt32 ();
                StaffBase staff = staffMgr.FindCard ( staffUID );
                if( staff == null )
                {
                    Debug.LogErrorFormat ( "S_TEAMSTAFF_RELEASE Can't Find StaffUID[{0}]" , staffUID );
                    _i++;
                    continue;
                }
                // The clone is taken before RemoveCard, so the returned copy outlives the card's
                // removal from the manager.
                staffs.Add ( staff.Clone () );

                Debug.LogFormat ( "<color=green>1045 TeamStaff Release Success UniqueID:{0} PlayerID:{1} {2}</color>" , staff.uniqueID , staff.staffID , staff.fullName );
                staffMgr.RemoveCard ( staffUID );
                _i++;
            }

            // 코인 갱신
            Int64 CURcash = reader.ReadInt64 ();
            userBase.InitPrevExchange ();
            userBase.Point_Change ( CURcash );

            return new Result ( ( int ) confirm );
        }

        // 1043
        public static Result OnSend_R_TEAMSTAFF_LOCK( List <Int32> uIDs , bool isLock )
        {
            if ( Packet.Lock ( PROTOCOL_TYPE.R_TEAMSTAFF_LOCK ) == false )
                return Result.Locked;

            WaitingUI.Active ( true , null );

            // This is the only request here built with PACKET_ENCRYPT_TYPE.pET_AES.
            PacketWriter sendPacket = Singleton<NetworkManager>.Inst.PacketEx ( PROTOCOL_TYPE.R_TEAMSTAFF_LOCK , PACKET_ENCRYPT_TYPE.pET_AES );

            sendPacket.Serialize ( ( byte ) uIDs.Count );

            for( int i = 0 ; i < uIDs.Count ; i++ )
                   sendPacket.Serialize ( uIDs [ i ] );
            
            // The flag is passed as an int expression, whereas the record request writes its flag
            // as a byte.
            sendPacket.Serialize(isLock == true ? 1 : 0);

            if ( sendPacket.SendPacketEx () == false )
                return Result.Failed;

            return Result.OK;
        }

        // 2043
        public static Result OnRecv_A_TEAMSTAFF_LOCK( PacketRead reader , ref bool isLock , ref List <Int32> lstUID )
        {
            // Unlock runs before confirm is read, so a failed reply still releases
            // R_TEAMSTAFF_LOCK.
            Packet.Unlock ( PROTOCOL_TYPE.R_TEAMSTAFF_LOCK );
            WaitingUI.Active ( false , null );

            byte confirm      = reader.ReadByte ();
            if( confirm != 0 )
                return new Result ( ( int ) confirm );

            byte onOff        = reader.ReadByte ();

            isLock = ( onOff == 0 ? false : true );
            // lstUID gets a new list on success. It only contains UIDs whose cards were found and
            // updated.
            lstUID = new List <Int32>();

            byte byStaffCount = reader.ReadByte ();

            for( int i = 0 ; i < byStaffCount ; i++ )
            {
                int staffUID = reader.ReadInt32 ();

                // This lookup goes through Singleton<StaffManager>.Inst, while the release reply
                // uses staffMgr.
                StaffBase staff = Singleton<StaffManager>.Inst.FindCard ( staffUID );
                if( staff == null )
                {
                    Debug.LogErrorFormat ( "1043FAIL StaffUID Can't Find StaffUID = {0}" , staffUID );
                    continue;
                }
                
                staff.SetLock ( isLock );

                lstUID.Add ( staffUID );
            }

            return new Result ( ( int ) confirm );
        }

        // 1071
        public static Result OnSend_R_TEAMCARD_PLAYSTYLE_REGRANT( Int32 pBaseUID , Int32 itemInvenUID , Int32 itemUID )
        {
            if ( Packet.Lock ( PROTOCOL_TYPE.R_TEAMCARD_PLAYSTYLE_REGRANT ) == false )
                return Result.Locked;

            WaitingUI.Active ( true , null );

            PacketWriter sendPacket = Singleton<NetworkManager>.Inst.PacketEx ( PROTOCOL_TYPE.R_TEAMCARD_PLAYSTYLE_REGRANT );

            sendPacket.Serialize ( pBaseUID );
            sendPacket.Serialize ( itemInvenUID );
            sendPacket.Serialize ( itemUID );

            if ( sendPacket.SendPacketEx () == false )
                return Result.Failed;

            return Result.OK;
        }

        // 2071
        public static Result OnRecv_A_TEAMCARD_PLAYSTYLE_REGRANT( PacketRead reader , ref PlayerPlayStyleResultInfo resultInfo )
        {
            byte confirm = reader.ReadByte ();

            Packet.Unlock ( PROTOCOL_TYPE.R_TEAMCARD_PLAYSTYLE_REGRANT );
            WaitingUI.Active ( false , null );

            if ( confirm != 0 )
                return new Result ( ( int ) confirm );

            Int32 playerUID = reader.ReadInt32 ();

            byte playStyle = reader.ReadByte ();

            // Three Int32 values follow the style byte. Only the first two are used.
            Int32 lastItemInvenUID = reader.ReadInt32 ();
            Int32 needMaterialItemUID = reader.ReadInt32 ();
            // The third Int32 is read and discarded to advance the reader.
            reader.ReadInt32 ();

            PlayerBase player = Utility.FindPlayerCard ( playerUID );

            if ( player == null )
                return new Result ( 0 , 1001 );

            // The material item is consumed locally only after the card is found, so a missing
            // card leaves the inventory unchanged.
            itemMgr.UseItem ( lastItemInvenUID , needMaterialItemUID );

            resultInfo = new PlayerPlayStyleResultInfo ( player );

            resultInfo.SetPlayStyle ( playStyle );

            return new Result ( ( int ) confirm );
        }
    }
}
