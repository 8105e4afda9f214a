/*
 * Client-side request and reply handlers for team-card trade offers, enchanting, enchant restore,
 * enchant price lookup, price sync and training. Each OnSend method locks its protocol type, shows
 * the waiting UI, writes its fields in a fixed order and sends. If a request of that type is
 * already pending, it returns Locked. Each OnRecv method unlocks the same type, hides the waiting
 * UI and reads fields in the exact order the server writes them. On success, the replies update
 * shared client state such as money, items, player cards and rosters, and return results through
 * out parameters.
 */
using Manage;
using System.Collections.Generic;

namespace Net
{
  public static partial class GProtocol
  {
    public static Result OnSend_R_TEAMCARD_OFFER_CHECK()
    {
      // A failed lock returns Locked before the waiting UI is shown, so no packet is built or
      // sent.
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK))
        return Result.Locked;

      WaitingUI.Active(true);
      var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK, PACKET_ENCRYPT_TYPE.pET_NONE);
      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader, out List<TradeSuggestData> lstData, out bool reoffer)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK);
      WaitingUI.Active(false);

      byte errCode = reader.ReadByte();
      // The count is read before the code is checked, so the reader has consumed two bytes on
      // every path.
      byte dataCnt = reader.ReadByte();
      lstData = null;
      reoffer = false;
      // Codes 1 and 2 both mean success with data. Any other code returns early with lstData null
      // and reoffer false.
      switch (errCode)
      {
        case 1:
        case 2: lstData = new List<TradeSuggestData>(); break;
        default: return new Result(errCode);
      }

      // Each entry takes 19 bytes: two bytes, two ints, one long and one byte. A count of 3
      // therefore consumes 57 bytes.
      for (byte i = 0; i < dataCnt; ++i)
      {
        TradeSuggestData data = new TradeSuggestData();
        data.btOfferIndex = reader.ReadByte();
        data.btOfferType = reader.ReadByte();
        data.nObtainMoney = reader.ReadInt32();
        data.nplayerUID = reader.ReadInt32();
        data.playerPrice = reader.ReadInt64();
        data.playStyle = reader.ReadByte();
        lstData.Add(data);
      }
      // reoffer is true only for code 2. For example, code 2 with three entries yields a
      // three-item list, reoffer true and Result(2). Callers must treat a nonzero result from this
      // reply as success when it is 1 or 2.
      reoffer = errCode == 1 ? false : true;

      return new Result(errCode);
    }

    public static Result OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash)
    {
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER))
        return Result.Locked;

      WaitingUI.Active(true);
      var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER, PACKET_ENCRYPT_TYPE.pET_NONE);
      packet.Serialize(btIsCash);
      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader, out List<TradeSuggestData> lstData, out TradeInfo tradeInfo)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER);
      WaitingUI.Active(false);

      // The whole 22-byte header is read before the error check. On an error the money and league
      // fields are discarded.
      byte errCode = reader.ReadByte();
      byte upOffer = reader.ReadByte();
      byte upOverall = reader.ReadByte();
      byte league = reader.ReadByte();
      byte div = reader.ReadByte();
      long point = reader.ReadInt64();
      long cash = reader.ReadInt64();
      byte dataCnt = reader.ReadByte();

      lstData = null;
      tradeInfo = null;
      if (errCode != 0)
        return new Result(errCode);

      // Point and cash are applied only after a zero error code, so a failed reoffer leaves the
      // user's balances untouched.
      userBase.InitPrevExchange();
      userBase.Point_Change(point);
      userBase.Cash_Change(cash);

      lstData = new List<TradeSuggestData>();
      tradeInfo = new TradeInfo();
      // Any nonzero byte counts as true, not only 1.
      tradeInfo.IsUpOffer= upOffer > 0 ? true :false;
      tradeInfo.IsUpOverall = upOverall > 0 ? true : false;
      tradeInfo.league = league;
      tradeInfo.division = div;

      for (byte i = 0; i < dataCnt; ++i)
      {
        TradeSuggestData data = new TradeSuggestData();
        data.btOfferIndex = reader.ReadByte();
        data.btOfferType = reader.ReadByte();
        data.nObtainMoney = reader.ReadInt32();
        data.nplayerUID = reader.ReadInt32();
        data.playerPrice = reader.ReadInt64();
        data.playStyle = reader.ReadByte();
        lstData.Add(data);
      }

      return new Result(errCode);
    }

    public static Result OnSend_R_TEAMCARD_ENCHANT(int destPlayerUid, long destPlayerPrice, List<PlayerBase> lstSrcPlayer, int trainerItemId)
    {
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT))
        return Result.Locked;

      WaitingUI.Active(true);
      PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE);
      packet.Serialize(destPlayerUid);
      packet.Serialize(destPlayerPrice);

      // The source count goes out as one byte, followed by a uid and price pair for each source
      // player in list order.
      packet.Serialize((byte) lstSrcPlayer.Count);
      foreach (var player in lstSrcPlayer)
      {
        packet.Serialize(player.uniqueID);
        packet.Serialize(player.price);
      }

      packet.Serialize(trainerItemId);
      // The literal is an int, so it is written with the same overload as trainerItemId.
      packet.Serialize(1); // 단일 사용

      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }
    
    public static Result OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader, out PlayerBase prevPlayer, out PlayerBase curPlayer, out int trainingPoint, out bool isSuccess)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT);

      byte errCode;
      int destPlayerUid;
      byte successFail;
      byte optionUpCnt;
      byte newEnchant;
      long newPrice;
      int trainingTotalPoint;
      int[] optionUpData;

      int trainerItemUid;
      int trainerItemCnt;

      WaitingUI.Active(false);
      errCode = reader.ReadByte();

      // These four event rates are read and stored before the error check, so they update even
      // when the enchant fails.
      MANAGE_LOBBY_INFO.SetEnchantRestoreEvtRate(reader.ReadInt32());
      MANAGE_LOBBY_INFO.SetEnchantTrainerEvtRate(reader.ReadInt32());
      MANAGE_LOBBY_INFO.SetEnchantBaseEvtRate(reader.ReadInt32());
      MANAGE_LOBBY_INFO.SetEnchantMaterialEvtRate(reader.ReadInt32());

      prevPlayer = null;
      curPlayer = null;
      trainingPoint = 0;
      isSuccess = false;

      if (errCode != 0)
        return new Result(errCode);

      // isSuccess is true only when the byte is exactly 1; any other value reports failure.
      successFail = reader.ReadByte();
      isSuccess = successFail == 1 ? true : false;

      destPlayerUid = reader.ReadInt32();
      newEnchant = reader.ReadByte();
      newPrice = reader.ReadInt64();
      optionUpCnt = reader.ReadByte();
      optionUpData = new int[optionUpCnt];
      for (int i = 0; i < optionUpData.Length; ++i)
        optionUpData[i] = reader.ReadInt32();
      trainerItemUid = reader.ReadInt32();
      trainerItemCnt = reader.ReadInt32();
      trainingTotalPoint = reader.ReadInt32();

      ItemData trainerItem;
      // The stack is reduced by the count the server reports. For example, a stack of 5 with
      // trainerItemCnt 1 becomes 4. If the item is not held locally, nothing changes.
      if (itemMgr.GetItemByUniqueID(trainerItemUid, out trainerItem))
        itemMgr.ChangeItemCount(trainerItemUid, trainerItem.nStackCount - trainerItemCnt);

      var player = Manage.Utility.FindPlayerCard(destPlayerUid);
      // prevPlayer is cloned before any change, so it keeps the old enchant and price for
      // comparison.
      if (player != null)
        prevPlayer = player.Clone();

      // Every roster is adjusted, even when the player was not found, in which case null is
      // passed.
      for (int i = 0; i < rosterMgr.rosterCount; ++i)
        rosterMgr[i].AdjustLineup(destPlayerUid, player);

      if (player != null)
      {
        player.SetEnchant(newEnchant);
        player.price = newPrice;
        // curPlayer is cloned after the new enchant and price are set, giving the caller separate
        // before and after snapshots.
        curPlayer = player.Clone();

        // The material cards are removed only inside this branch. If the target card is not found
        // locally, the option-up cards stay in the collection.
        for (int i = 0; i < optionUpData.Length; ++i)
        {
          var card = Singleton<CardManager>.Inst.FindCard(optionUpData[i]);
          if (card != null)
          {
            Manage.Utility.RemovePlayerCard(card);
          }
        }
      }

      // Training points are added whether the enchant succeeded or not, and whether or not the
      // player was found.
      trainingPoint = trainingTotalPoint;
      userBase.trainingPoint.Add(trainingTotalPoint);
      MainTopUI.RefreshMyMoney();

      return new Result(errCode);
    }

    public static Result OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int destCardUid)
    {
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE))
        return Result.Locked;

      WaitingUI.Active(true);
      var packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
      packet.Serialize(destCardUid);
      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader, out TEAMCARD_ENCHANT_CARD_PRICE cardPrice)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE);

      byte errCode;
      WaitingUI.Active(false);
      errCode = reader.ReadByte();

      cardPrice = null;
      // Errors also return Result(0). Callers can tell failure apart only by cardPrice being null.
      if (errCode != 0)
        return new Result(0);

      // A successful body is 34 bytes: two ints, then three enchant-byte and price-long pairs for
      // current, base and next.
      cardPrice = new TEAMCARD_ENCHANT_CARD_PRICE();
      cardPrice.destCardUID = reader.ReadInt32();
      cardPrice.playerUID = reader.ReadInt32();
      cardPrice.curEnchant = reader.ReadByte();
      cardPrice.curPrice = reader.ReadInt64();
      cardPrice.baseEnchant = reader.ReadByte();
      cardPrice.basePrice = reader.ReadInt64();
      cardPrice.nextEnchant = reader.ReadByte();
      cardPrice.nextPrice = reader.ReadInt64();

      return new Result(0);
    }

    public static Result OnSend_R_TEAMCARD_ENCHANT_RESTORE(int uniqueId, byte playerEnchant, int costCash)
    {
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_RESTORE))
        return Result.Locked;

      WaitingUI.Active(true);
      var packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_RESTORE, PACKET_ENCRYPT_TYPE.pET_NONE);
      packet.Serialize(uniqueId);
      packet.Serialize(playerEnchant);
      packet.Serialize(costCash);
      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_TEAMCARD_ENCHANT_RESTORE(PacketRead reader, out PlayerBase prevPlayer, out PlayerBase curPlayer)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_RESTORE);
      WaitingUI.Active(false);
      byte errCode = reader.ReadByte();

      // As with enchanting, these rates are stored before the error check. This reply sets
      // training point and reset rates where enchant sets restore and trainer rates.
      MANAGE_LOBBY_INFO.SetTrainingPointEvtRate(reader.ReadInt32());
      MANAGE_LOBBY_INFO.SetTrainingResetEvtRate(reader.ReadInt32());
      MANAGE_LOBBY_INFO.SetEnchantBaseEvtRate(reader.ReadInt32());
      MANAGE_LOBBY_INFO.SetEnchantMaterialEvtRate(reader.ReadInt32());

      prevPlayer = null;
      curPlayer = null;

      if (errCode != 0)
        return new Result(errCode);

      int uniqueId = reader.ReadInt32();
      byte newEnchant = reader.ReadByte();
      long newPrice = reader.ReadInt64();
      long cash = reader.ReadInt64();

      // The card is looked up through cardMgr, unlike the enchant reply, which uses
      // Manage.Utility.FindPlayerCard.
      var player = cardMgr.FindCard(uniqueId);
      if (player != null)
      {
        prevPlayer = player.Clone();
        player.SetEnchant(newEnchant);
        player.price = newPrice;
        curPlayer = player.Clone();
      }

      // The new cash balance is applied even when the card is not found locally, and both out
      // players then stay null.
      userBase.Cash_Change(cash);
      MainTopUI.RefreshMyMoney();

      return new Result(errCode);
    }

    public static Result OnSend_R_TEAMCARD_PRICE_SYNC()
    {
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_PRICE_SYNC))
        return Result.Locked;

      WaitingUI.Active(true);
      var packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_PRICE_SYNC, PACKET_ENCRYPT_TYPE.pET_NONE);
      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }

    public static Result OnRecv_A_TEAMCARD_PRICE_SYNC(PacketRead reader, out List<TEAMCARD_PRICE_SYNC> lstPriceSync)
    {
      Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_PRICE_SYNC);

      WaitingUI.Active(false);
      // This reply carries no error code. The list is always non-null and is empty when the count
      // is 0.
      byte resultCnt = reader.ReadByte();
      lstPriceSync = new List<TEAMCARD_PRICE_SYNC>();

      for (int i = 0; i < resultCnt; ++i)
      {
        int uid;
        long price;

        // Each entry takes 12 bytes, an int uid followed by a long price.
        uid = reader.ReadInt32();
        price = reader.ReadInt64();
        lstPriceSync.Add(new TEAMCARD_PRICE_SYNC(uid, price));
      }

      return Result.OK;
    }

    public static Result OnSend_R_TEAMCARD_TRAINING(int uniqueId, byte trainingPhase, int costPoint)
    {
      if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_TRAINING))
        return Result.Locked;

      WaitingUI.Active(true);
      var packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRAINING, PACKET_ENCRYPT_TYPE.pET_NONE);
      // Fields are written as uid, phase byte and point cost in that order, matching the restore
      // request's layout of int, byte, int.
      packet.Serialize(uniqueId);
      packet.Serialize(trainingPhase);
      packet.Serialize(costPoint);
      if (!packet.SendPacketEx(false))
        return Result.Failed;

      return Result.OK;
    }
  }
}
