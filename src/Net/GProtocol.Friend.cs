/*
 * Handles the friend, server-event and equipped-item messages for the network protocol: each
 * OnSend_R_ method builds and sends a request, and the matching OnRecv_A_ method reads the
 * server's answer into the managers. A send calls Packet.Lock for its protocol type and, when that
 * fails, returns Result.Locked without sending; otherwise it shows WaitingUI, writes the arguments
 * into an unencrypted packet and maps the send outcome to OK or Failed. Each answer handler calls
 * Packet.Unlock for the same type and hides WaitingUI before reading. The fields must be read in
 * exactly the order the server writes them, since each read moves the reader forward. Most answers
 * start with a result byte where 0 means success, and the remaining fields are read only in that
 * case.
 */
using UnityEngine;
using System;
using LitJson;
using DarkTonic.MasterAudio;

using Utility = Manage.Utility;

namespace Net
{
    public static partial class GProtocol
    {
        #region SERVER_EVENT_INFO
        /// <summary>
        /// Reads a count followed by that many pairs of player index and equip index, and attaches
        /// each equip to its player card. When a lookup fails, the pair is logged and skipped, but
        /// the loop still goes on to the next pair.
        /// </summary>
        public static void OnRead_A_USED_EQUIPs( PacketRead reader )
        {
            var count = reader.ReadInt16();
            for( int idx = 0; idx < count; ++idx )
            {
                var playerIndex = reader.ReadInt32();
                var equipIndex = reader.ReadInt32();

                var equip = equipMgr.FindEquip( equipIndex );
                if( equip != null )
                {
                    var player = cardMgr.FindCard( playerIndex );
                    if( player != null )
                    {
                        // The equip's stored type is cast to EquipType, so that stored value must
                        // match a member of the enum.
                        player.OnEquip( (EquipType)equip.equipType, equip.itemID );
                        // The equip records its owner only after the card has accepted it, so an
                        // equip whose player is missing keeps its previous owner.
                        equip.playerUniqueID = playerIndex;
                    }
                    else
                    {
                        Debug.LogErrorFormat( "Player are null.({0})", playerIndex );
                        Debug.DebugBreak();
                    }
                }
                else
                {
                    Debug.LogErrorFormat( "Equip are null.({0})", equipIndex );
                    Debug.DebugBreak();
                }
            }
        }

        /// <summary>
        /// Requests the event state. The packet has no body beyond its protocol type.
        /// </summary>
        public static Result OnSend_R_SERVER_EVENT_INFO()
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_SERVER_EVENT_INFO ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SERVER_EVENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        /// <summary>
        /// The three values are read first and used only after the ticket and sell bytes, because
        /// they all come from the same ordered stream.
        /// </summary>
        public static Result OnRecv_A_SERVER_EVENT_INFO( PacketRead reader )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_SERVER_EVENT_INFO );
            WaitingUI.Active( false );

            var clubWarStart = reader.ReadInt32();
            var remainder = reader.ReadInt32();
            var enterState = reader.ReadByte();

            var info = new Auction.EventInfo();
            info.btEventTicketPer = reader.ReadByte();
            info.btEventSell = reader.ReadByte();

            // The enter byte goes to the enter info, and the start and remainder values go to the
            // base info.
            clubMgr.clubWarInfo.warEnterInfo.SetEnterInfo( enterState );
            clubMgr.clubWarInfo.warBaseInfo.SetClubWarBaseInfo( clubWarStart, 0, remainder );
            auctionMgr.eventInfo.SetData( info );

            return Result.OK;
        }
        #endregion

        #region FRIEND_LIST
        /// <summary>
        /// friendMgr.Clear runs before the lock check, so the manager is cleared even when this
        /// call returns Locked and nothing is sent.
        /// </summary>
        public static Result OnSend_R_FRIEND_LIST()
        {
            friendMgr.Clear();

            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_LIST ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_LIST, PACKET_ENCRYPT_TYPE.pET_NONE );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }


        /// <summary>
        /// Reads four sections in the order request, respond, accept and recommend. Each section
        /// has a byte count, so it can hold at most 255 entries. Entries are appended to the
        /// collection that GetFriends returns for that type, and nothing is cleared here.
        /// </summary>
        public static Result OnRecv_A_FRIEND_LIST( PacketRead reader )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_LIST );
            WaitingUI.Active( false );

            var requests = friendMgr.GetFriends( FriendType.Request );
            var requestLen = reader.ReadByte();
            for( int idx = 0; idx < requestLen; ++idx )
            {
                var friend = new FriendData();
                friend.friendTeamNo = reader.ReadByte();
                friend.friendIndex = reader.ReadInt32();
                friend.friendDivision = reader.ReadByte();
                friend.friendName = reader.ReadString();
                friend.nation = reader.ReadByte();

                requests.Add( friend );
            }

            // Respond entries have the same five-field layout as request entries.
            var responds = friendMgr.GetFriends( FriendType.Respond );
            var responeLen = reader.ReadByte();
            for( int idx = 0; idx < responeLen; ++idx )
            {
                var friend = new FriendData();
                friend.friendTeamNo = reader.ReadByte();
                friend.friendIndex = reader.ReadInt32();
                friend.friendDivision = reader.ReadByte();
                friend.friendName = reader.ReadString();
                friend.nation = reader.ReadByte();

                responds.Add( friend );
            }

            // Accept entries carry more fields and start with regIndex: after the five shared
            // fields come online state, club key, the send and receive flags, and elapsed login
            // time.
            var friends = friendMgr.GetFriends( FriendType.Accept );
            var acceptLen = reader.ReadByte();
            for( int idx = 0; idx < acceptLen; ++idx )
            {
                var friend = new FriendData();
                friend.regIndex = reader.ReadInt32();
                friend.friendTeamNo = reader.ReadByte();
                friend.friendIndex = reader.ReadInt32();
                friend.friendDivision = reader.ReadByte();
                friend.friendName = reader.ReadString();
                friend.nation = reader.ReadByte();
                friend.btOnline = reader.ReadByte();
                friend.clubKey = reader.ReadInt32();
                friend.btSendOK = reader.ReadByte();
                friend.btRecvOK = reader.ReadByte();
                friend.elapsedLoginTime = reader.ReadInt32();

                friends.Add( friend );
            }
            // Sorted once all accept entries have been added, so FriendSortType.Added orders the
            // complete section.
            friends.Sort( FriendSortType.Added );

            // Here the count is read before GetFriends is called. GetFriends does not touch the
            // reader, so the byte order is the same as in the other sections.
            var recommendLen = reader.ReadByte();
            var recommend = friendMgr.GetFriends( FriendType.Recommend );
            for( int idx = 0; idx < recommendLen; ++idx )
            {
                var friend = new FriendData();
                friend.friendTeamNo = reader.ReadByte();
                friend.friendIndex = reader.ReadInt32();
                friend.friendDivision = reader.ReadByte();
                friend.friendName = reader.ReadString();
                friend.nation = reader.ReadByte();

                recommend.Add( friend );
            }

            return Result.OK;
        }
        #endregion

        #region FRIEND_SEARCH
        /// <summary>
        /// Sends the searched name as the only field.
        /// </summary>
        public static Result OnSend_R_FRIEND_SEARCH( string name )
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_SEARCH ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_SEARCH, PACKET_ENCRYPT_TYPE.pET_NONE );
                writer.Serialize( name );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        /// <summary>
        /// The name is written back only when the result byte is 0. On any other result the
        /// caller's variable keeps the value it had before the call.
        /// </summary>
        public static Result OnRecv_A_FRIEND_SEARCH( PacketRead reader, ref string name )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_SEARCH );
            WaitingUI.Active( false );

            var result = reader.ReadByte();
            if( result == 0 )
            {
                name = reader.ReadString();
            }
            return new Result(result);
        }
        #endregion

        #region FRIEND_REQUEST
        public static Result OnSend_R_FRIEND_REQUEST( string name )
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_REQUEST ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_REQUEST, PACKET_ENCRYPT_TYPE.pET_NONE );
                writer.Serialize( name );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        /// <summary>
        /// Returns a new FriendData even on failure, so the caller always gets an object, and its
        /// fields stay at their defaults unless the result is 0.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST( PacketRead reader, out FriendData data )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_REQUEST );
            WaitingUI.Active( false );

            data = new FriendData();
            var result = reader.ReadByte();
            if( result == 0 )
            {
                // Unlike a list entry, this answer has no nation byte, so data.nation is left at
                // its default.
                data.friendTeamNo = reader.ReadByte();
                data.friendIndex = reader.ReadInt32();
                data.friendDivision = reader.ReadByte();
                data.friendName = reader.ReadString();
                // On success the target moves from the recommend list to the request list: it is
                // added to Request and then removed from Recommend by its index.
                friendMgr.AddFriend( FriendType.Request, data, true );

                friendMgr.RemoveFriend( FriendType.Recommend, data.friendIndex );
            }
            return new Result(result);
        }

        /// <summary>
        /// Server-pushed notice of an incoming request. It does not read the packet and does not
        /// unlock anything; it only sets the friend notice mark with 1.
        /// </summary>
        public static Result OnRecv_E_FRIEND_REQUEST( PacketRead reader )
        {
            Utility.CheckNoticeMark_Friend( 1 );
            return Result.OK;
        }
        #endregion

        #region FRIEND_CONFIRM
        /// <summary>
        /// Writes the division byte before the index. The cancel, deny and delete requests below
        /// use the same two-field layout.
        /// </summary>
        public static Result OnSend_R_FRIEND_CONFIRM( byte friendDivision, int friendIndex )
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_CONFIRM ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE );
                writer.Serialize( friendDivision );
                writer.Serialize( friendIndex );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        public static Result OnRecv_A_FRIEND_CONFIRM( PacketRead reader, out FriendData data )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_CONFIRM );
            WaitingUI.Active( false );
            // The result byte is read before data is created, but data is still assigned on every
            // path, as the out parameter requires.
            var result = reader.ReadByte();
            data = new FriendData();
            if( result == 0 )
            {
                // The field order here differs from the accept section of the list: nation, club
                // key, online, regIndex, then elapsed login time. The send and receive flags are
                // not sent, so they keep their defaults.
                data.friendTeamNo = reader.ReadByte();
                data.friendIndex = reader.ReadInt32();
                data.friendDivision = reader.ReadByte();
                data.friendName = reader.ReadString();
                data.nation = reader.ReadByte();
                data.clubKey = reader.ReadInt32();
                data.btOnline = reader.ReadByte();
                data.regIndex = reader.ReadInt32();
                data.elapsedLoginTime = reader.ReadInt32();

                // On success the friend moves from Respond to Accept.
                friendMgr.AddFriend( FriendType.Accept, data, true );
                friendMgr.RemoveFriend( FriendType.Respond, data.friendIndex );
            }
            return new Result(result);
        }
        #endregion

        #region FRIEND_REQUEST_CANCEL
        public static Result OnSend_R_FRIEND_REQUEST_CANCEL( byte friendDevision, int friendIndex )
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE );
                writer.Serialize( friendDevision );
                writer.Serialize( friendIndex );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        /// <summary>
        /// Unlike the other handlers, this one hides WaitingUI after reading the result, once in
        /// each branch. data is null on failure, and on success it is whatever RemoveFriend returns
        /// from the request list.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_CANCEL( PacketRead reader, out FriendData data )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL );
            var result = reader.ReadByte();
            if( result != 0 )
            {
                WaitingUI.Active(false);
                data = null;
            }
            else
            {
                WaitingUI.Active(false);
                // Only the index comes back, and it is used to find the entry to remove.
                var friendIndex = reader.ReadInt32();
                data = friendMgr.RemoveFriend( FriendType.Request, friendIndex );
            }
            return new Result(result);
        }
        #endregion

        #region FRIEND_REQUEST_DENY
        public static Result OnSend_R_FRIEND_REQUEST_DENY( byte friendDivision, int friendIndex )
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY, PACKET_ENCRYPT_TYPE.pET_NONE );
                writer.Serialize( friendDivision );
                writer.Serialize( friendIndex );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        /// <summary>
        /// On success the server returns only an index, and the matching entry is removed from the
        /// respond list. data is whatever RemoveFriend returns, and it stays null when the result
        /// byte is not 0.
        /// </summary>
        public static Result OnRecv_A_FRIEND_REQUEST_DENY( PacketRead reader, out FriendData data )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY );
            WaitingUI.Active( false );
            data = null;

            var result = reader.ReadByte();
            if( result == 0 )
            {
                var friendIndex = reader.ReadInt32();
                data = friendMgr.RemoveFriend( FriendType.Respond, friendIndex );
            }
            return new Result(result);
        }
        #endregion

        #region FRIEND_DELETE
        public static Result OnSend_R_FRIEND_DELETE( byte friendDivision, int friendIndex )
        {
            if( Packet.Lock( PROTOCOL_TYPE.R_FRIEND_DELETE ) )
            {
                WaitingUI.Active(true);
                var writer = netMgr.PacketEx( PROTOCOL_TYPE.R_FRIEND_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE );
                writer.Serialize( friendDivision );
                writer.Serialize( friendIndex );
                return writer.SendPacketEx( false ) ? Result.OK :
                    Result.Failed;
            }
            return Result.Locked;
        }

        /// <summary>
        /// Removes an accepted friend by the index the server returns. data is null unless the
        /// result byte is 0.
        /// </summary>
        public static Result OnRecv_A_FRIEND_DELETE( PacketRead reader, out FriendData data )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_FRIEND_DELETE );
            WaitingUI.Active( false );
            data = null;

            var result = reader.ReadByte();
            if( result == 0 )
            {
                var friendIndex = reader.ReadInt32();
                data = friendMgr.RemoveFriend( FriendType.Accept, friendIndex );
            }
            return new Result(result);
        }
        #endregion
    }
}
