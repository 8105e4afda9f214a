/*
 * Sends and parses the client's equipment packets for enhancing, transcending, restoring exp,
 * deleting, event info and the full equipment list after login. Each OnSend method returns Locked
 * without sending if Packet.Lock refuses its protocol type. Otherwise it shows the waiting UI,
 * writes its fields and sends. The matching OnRecv unlocks that same type, hides the UI, reads a
 * result byte and, only on OK, applies the payload to equipMgr, cardMgr, itemMgr and userBase.
 * Fields must be read in exactly the order the server writes them, because every value after the
 * first depends on its position in the stream.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Net
{
	// Equip
	public static partial class GProtocol
	{
		#region 아이템의 강화 요청과 응답에 대한 처리
		/// <summary>
		/// 아이템의 강화를 요청
		/// </summary>
		/// <param name="eqUID">강화될 장비의 유니크 ID</param>
		/// <param name="srcEquipUIDs">강화시키기 위한 부가정보 (를 유니크 ID)</param>
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs)
		{
			// ---------------------------------------------
			if (! Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXPUP) )
				return Result.Locked;
			// ---------------------------------------------
			WaitingUI.Active();																	// ui 표시
			// Layout is eqUID, then a one-byte count, then one int32 per source uid, so the array
			// must hold at most 255 entries to match the count.
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXPUP, PACKET_ENCRYPT_TYPE.pET_NONE);// 패킷 생성(암호화는 없습니다.)
			writer.Serialize(eqUID);
			writer.Serialize( (byte)srcEquipUIDs.Length );
			for(int i=0; i<srcEquipUIDs.Length; ++i) {
				writer.Serialize(srcEquipUIDs[i]);
			}
			// ---------------------------------------------
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
			// ---------------------------------------------
		}
		
		/// <summary>
		/// 장비강화의 응답에 대해
		/// </summary>
		/// <param name="reader">읽을 패킷 스트림</param>
		/// <param name="_eqInfo">결과 설정될 객체</param>
		public static Result OnRecv_A_EQUIP_EXPUP(PacketRead reader, ref EquipExpUpResultInfo _eqInfo)
		{
			// Unlocking and hiding the UI before any parsing means every result code, including
			// errors, releases the R_EQUIP_EXPUP lock for the next request.
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXPUP);
			WaitingUI.Active(false);																	// ui 닫기
			
			// Only RET.OK carries a payload; the other known codes end the packet here.
			byte result = reader.ReadByte();
			switch(result)
			{
				case (byte)RET.OK:				// 성공
					int eqId = reader.ReadInt32();
					// The target is looked up before the consumed equipment is removed; if it is
					// not found locally, null is tolerated and only the stream is consumed.
					EquipBase eBaseOrg = equipMgr.FindEquip(eqId);
					byte cntItem = reader.ReadByte();
					for(int i=0; i<cntItem; ++i) {
						// A consumed equipment's itemID is recorded only when it exists locally,
						// but RemoveEquip is called for every uid the server lists.
						int addEqId = reader.ReadInt32();
						EquipBase addBase = equipMgr.FindEquip(addEqId);
						if (addBase != null)
							_eqInfo.AddDelItemID(addBase.itemID);
						equipMgr.RemoveEquip(addEqId);
					}
					int orgExp = reader.ReadInt32();
					if (eBaseOrg != null) {
						// Reward is the server's new total minus the old local exp, read before
						// SetExp overwrites it; for example, old 120 and server 300 give rewardExp
						// 180.
						_eqInfo.rewardExp = orgExp - eBaseOrg.exp;
						eBaseOrg.SetExp(orgExp);
						_eqInfo.SetEquipBase( eBaseOrg );
					}
					break;
				case (byte)RET.NO_EQUIP:
					break;
				case (byte)RET.NO_EQUIP_EXP:
					break;
				case (byte)RET.FAILED:			// 실패 
					break;
				// Unknown codes are logged but still returned wrapped in a Result like the known
				// ones.
				default:
					Debug.LogErrorFormat("장비 강화 결과 오류 ({0})", result);
					break;
			}
			return new Result(result);
		}
		
		#endregion
		#region 아이템의 초월 요청과 응답에 대한 처리
		/// <summary>
		/// 아이템에 대한 초월을 요청
		/// </summary>
		public static Result OnSend_R_EQUIP_ENCHANT(int eqUID, List<TranscendItemInfo> srcItems)
		{
			// ---------------------------------------------
			if (! Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ENCHANT) )
				return Result.Locked;
			// ---------------------------------------------
			WaitingUI.Active();																			// ui 표시
			// Same layout as the enhance request, except each source entry contributes its uID.
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE);	// 패킷 생성(암호화는 없습니다.)
			writer.Serialize(eqUID);
			writer.Serialize( (byte)srcItems.Count );
			for(int i=0; i<srcItems.Count; ++i) {
				writer.Serialize(srcItems[i].uID);
			}
			// ---------------------------------------------
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
			// ---------------------------------------------
		}
		
		/// <summary>
		/// Variant that reports through ref and out parameters; _result is zeroed first so the out
		/// value is assigned on every path, and on OK it receives the server's success byte.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ENCHANT(PacketRead reader, ref EquipBase _eqBaseOrg, ref int _orgItemID, ref int _resultItemID, out byte _result)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			WaitingUI.Active(false);																	// ui 닫기

			byte result = reader.ReadByte();
			_result = 0;
			if (result == (byte)RET.OK)			// 성공
			{
				// The OK payload order is: outcome byte, transcend step, equipment uid, exp,
				// resulting item id, then the consumed items, point and cash.
				byte ret = reader.ReadByte();
				byte t	 = reader.ReadByte();
				int eqOrgId = reader.ReadInt32();
				int exp = reader.ReadInt32();
				int itemId = reader.ReadInt32();
				EquipBase eBaseOrg = equipMgr.FindEquip(eqOrgId);
				
				// The original item id is captured before SetEquipBase replaces it, so callers can
				// compare the before and after ids.
				_eqBaseOrg = eBaseOrg;
				if (eBaseOrg != null)
					_orgItemID = eBaseOrg.itemID;
				_resultItemID = itemId;

				// Outcome 1 swaps in the new item id, exp and step, and re-sends OnEquip to the
				// owning card so it picks up the new itemID. Outcome 0 keeps the item but updates
				// exp and step. Any other value leaves the equipment untouched, but the rest of
				// the payload is still read.
				if (ret == 1) {					// 초월 성공
					if (eBaseOrg != null) {
						eBaseOrg.SetEquipBase( itemId , exp, t);

						if (eBaseOrg.isEquip) {
							PlayerBase card = cardMgr.FindCard(eBaseOrg.playerUniqueID);
							if ( card != null)
								card.OnEquip(eBaseOrg.enum_EquipType, eBaseOrg.itemID);
						}
					}
				}
				else if (ret == 0) {			// 초월 실패
					if (eBaseOrg != null) {
						eBaseOrg.SetExp(exp);
						eBaseOrg.SetTranscend(t);
					}
				}

				// Consumed materials arrive as pairs of item ID and count, and each pair is passed
				// to UseItem.
				byte cntItem = reader.ReadByte();
				for(int i=0; i<cntItem; ++i)
				{
					int itemID  = reader.ReadInt32();
					int itemNo = reader.ReadInt32();
					itemMgr.UseItem(itemID, itemNo);
				}
				
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				
				// InitPrevExchange runs before the server's point and cash values are applied.
				userBase.InitPrevExchange();
				
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);
				
				_result = ret;
			}
			return new Result(result);
		}
		
		/// <summary>
		/// Same wire format as the overload above, but it fills an EquipTranscendResultInfo and
		/// also records each consumed item ID with its count.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ENCHANT(PacketRead reader, ref EquipTranscendResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			WaitingUI.Active(false);																	// ui 닫기
			
			byte result = reader.ReadByte();
			if (result == (byte)RET.OK)			// 성공
			{
				byte ret = reader.ReadByte();
				byte t	 = reader.ReadByte();
				int eqOrgId = reader.ReadInt32();
				int exp = reader.ReadInt32();
				int itemId = reader.ReadInt32();
				EquipBase eBaseOrg = equipMgr.FindEquip(eqOrgId);
				
				resultInfo.SetEquipBase(eBaseOrg);
				if (eBaseOrg != null)
					resultInfo.orgItemID = eBaseOrg.itemID;
				resultInfo.enchantResult = ret;		// 초월결과
				
				if (ret == 1) {					// 초월 성공
					if (eBaseOrg != null) {
						eBaseOrg.SetEquipBase( itemId , exp, t);		// 성공시 초월리스트 id 변경.
						
						if (eBaseOrg.isEquip) {
							PlayerBase card = cardMgr.FindCard(eBaseOrg.playerUniqueID);
							if ( card != null)
								card.OnEquip(eBaseOrg.enum_EquipType, eBaseOrg.itemID);
						}
					}
				}
				else if (ret == 0) {			// 초월 실패
					if (eBaseOrg != null) {
						eBaseOrg.SetExp(exp);
						eBaseOrg.SetTranscend(t);
					}
				}
				
				byte cntItem = reader.ReadByte();
				for(int i=0; i<cntItem; ++i)
				{
					int itemID  = reader.ReadInt32();
					int itemNo = reader.ReadInt32();
					itemMgr.UseItem(itemID, itemNo);
					resultInfo.AddDelItemID(itemID, itemNo);
				}
				
				long point	= reader.ReadInt64();
				long cash	= reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);
			}
			return new Result(result);
		}		
		#endregion
		#region 아이템 경험치 환원 요청과 응답에 대한 처리
		/// <summary>
		/// 장비 경험치 환원 요청 (2014.06.03)
		/// </summary>
		/// <param name="eqUID">장비 유니크 ID</param>
		public static Result OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend)
		{
			// ---------------------------------------------
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE))
				return Result.Locked;
			// ---------------------------------------------
			WaitingUI.Active();															// ui 표시
			// The request body is the equipment uid followed by a single transcend byte.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE,	// 패킷 생성
												  PACKET_ENCRYPT_TYPE.pET_NONE);			// 암호화는 없습니다.
			writer.Serialize(eqUID);
			writer.Serialize(transcend);
			// ---------------------------------------------
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
			// ---------------------------------------------
		}
		
		public static Result OnRecv_A_EQUIP_EXP_RESTORE(PacketRead reader, ref int _eqUID, ref int _resultExp)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE);
			WaitingUI.Active(false);																	// ui 닫기
			
			byte result = reader.ReadByte();
			switch( result) {
				case (byte) RET.OK:				// 성공
					{
						// The payload order is uid, exp, step, point, cash. All of it is read
						// before the lookup, so the stream is fully consumed even when the
						// equipment is missing.
						_eqUID = reader.ReadInt32();
						int resultExp = reader.ReadInt32();
						byte t = reader.ReadByte();
						long myPoint = reader.ReadInt64();
						long myCash = reader.ReadInt64();
						EquipBase eqBase = equipMgr.FindEquip(_eqUID);
						if (eqBase != null)
						{
							eqBase.SetExp(resultExp);
							eqBase.SetTranscend(t);
						}
						userBase.InitPrevExchange();
						userBase.Point_Change(myPoint);
						userBase.Cash_Change(myCash);
						
						// Both _eqUID and _resultExp are written only on OK; for other codes they
						// keep the caller's values.
						_resultExp = resultExp;
					}
					break;
				case (byte) RET.NO_EQUIP:		// 헤당되는 장비가 없는 경우
					break;
				case (byte) RET.NO_EQUIP_EXP:	// 환원할 경험치가 없는 경우
					break;
				case (byte) RET.FAILED:			// 실패 
					break;
				default:
					Debug.LogErrorFormat("장비 경험치 환원 결과 오류 ({0})", result);
					break;
			}
			return new Result(result);
		}
		
		#endregion
		#region 장비 파괴에 대한 처리

		/// <summary>
		/// 장비 파괴 요청
		/// </summary>
		public static Result OnSend_R_EQUIP_DELETE(int[] eqUID)
		{
			// ---------------------------------------------
			if (! Packet.Lock(PROTOCOL_TYPE.R_EQUIP_DELETE) )
				return Result.Locked;
			// ---------------------------------------------
			WaitingUI.Active();																	// ui 표시
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);// 패킷 생성(암호화는 없습니다.)
			// Only a one-byte count and the uids are sent, so at most 255 equipments fit in one
			// request.
			writer.Serialize( (byte)eqUID.Length );
			for(int i=0; i<eqUID.Length; ++i) {
				writer.Serialize(eqUID[i]);
			}
			// ---------------------------------------------
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
			// ---------------------------------------------
		}
		
		public static Result OnRecv_A_EQUIP_DELETE(PacketRead reader, ref List<EquipBase> _lstEquips)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_DELETE);
			WaitingUI.Active(false);
			
			byte result = reader.ReadByte();
			switch(result)
			{
				case (byte)RET.OK:
					// On OK the caller's list is replaced by a new one holding only equipments
					// found locally, each removed from equipMgr; unknown uids are skipped. On any
					// other code the caller's list is left as it was.
					_lstEquips = new List<EquipBase>();
					byte cnt = reader.ReadByte();
					for(int i=0; i<cnt; ++i) {
						int eqUID = reader.ReadInt32();
						EquipBase eqBase = equipMgr.FindEquip(eqUID);
						if (eqBase != null) {
							_lstEquips.Add(eqBase);
							equipMgr.RemoveEquip(eqUID);
						}
					}
					break;
				default:
					Debug.LogErrorFormat("여러개 장비 양도 결과 오류 ({0})", result);
					break;
			}
			return new Result(result);
		}
		#endregion
		#region 장비 이벤트 정보에 대한 처리

		/// <summary>
		/// 장비 이벤트 정보 요청
		/// </summary>
		public static Result OnSend_R_EQUIPEVENT_INFO()
		{
			// ---------------------------------------------
			if (! Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EVENT_INFO) )
				return Result.Locked;
			// ---------------------------------------------			
			WaitingUI.Active();																	// ui 표시
			// This request has no body beyond the protocol header.
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EVENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);// 패킷 생성(암호화는 없습니다.)
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
			// ---------------------------------------------
		}
		
		public static Result OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EVENT_INFO);
			WaitingUI.Active(false);																	// ui 닫기
						
			// Here the first byte is an entry count, not a status code. Each entry becomes an
			// EquipEventInfo passed to SetEventInfo, and the method always returns Result(0).
			byte result = reader.ReadByte();
			for(int i=0; i<result; ++i)
			{
				byte useP = reader.ReadByte();
				int remainP = reader.ReadInt32();
				int uPCnt = reader.ReadInt32();
				EquipEventInfo eqInfo = new EquipEventInfo(useP, remainP, uPCnt);
				equipMgr.SetEventInfo(eqInfo);
			}
			return new Result(0);
		}
		#endregion
		#region 전체 장비 정보에 대한 처리(로그인 후)

		/// <summary>
		/// This reader takes no lock and reads no status byte. A 16-bit count is followed by that
		/// many records of uid, itemID, exp and transcend step, each added through AddEquip.
		/// </summary>
		public static void OnRead_A_EQUIP_ITEMs(PacketRead reader)
		{
			int cnt = reader.ReadInt16();
			for(int i=0; i<cnt; ++i)
			{
				int eqUID = reader.ReadInt32();
				int itemID = reader.ReadInt32();
				int exp = reader.ReadInt32();
				byte transcendStep = reader.ReadByte();
				equipMgr.AddEquip(eqUID, itemID, exp, transcendStep);								
			}
		}
		#endregion
	}
}
