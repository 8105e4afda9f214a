/*
 * Keeps the client-side lists of legend cards and their material requirements. The lists are built
 * from the LegendPlayerListTBL and LegendMaterialTBL tables and then updated in place as slots are
 * filled, manufacture starts or cards are removed. Initialize must run before any other method,
 * because both lists are null until then and again after Destroy. InitializeCard and
 * InitializeMaterial rebuild the lists from the tables. The Add, Adjust, Set and Remove methods
 * find entries by legendUID through FindCard or FindMaterial and change them. The
 * GetRegisterPossibleList overloads filter the players from CardManager against a material slot's
 * requirements.
 */
using System.Collections.Generic;
using Legend;

public class LegendManager : Singleton<LegendManager>
{
    public List<CardInfo> lstCardInfo { get; private set; }
    public List<MaterialInfo> lstMaterialInfo { get; private set; }
    public TrophyRoomManager trophyMgr { get { return TrophyRoomManager.Inst; } }
    /// <summary>
    /// Stays 0 until SetSelectLegendUID stores a value.
    /// </summary>
    public int selectLegendUID { get; private set; }
    
    public void Initialize()
    {
        lstCardInfo = new List<CardInfo>();
        lstMaterialInfo = new List<MaterialInfo>();
    }

    public void Destroy()
    {
        lstCardInfo = null;
        lstMaterialInfo = null;
    }

    /// <summary>
    /// Rebuilds one CardInfo per table row, carrying only legendUID, so any state set earlier by
    /// AddCard or SetManufactureInfo is discarded.
    /// </summary>
    public void InitializeCard()
    {
        lstCardInfo.Clear();
        
        var lstPlayer = LegendPlayerListTBL.GetDataList();
        for (int i = 0; i < lstPlayer.Count; i++)
        {
            CardInfo info = new CardInfo();
            info.legendUID = lstPlayer[i].legendUID;
            lstCardInfo.Add(info);
        }
    }
    
    public void InitializeMaterial()
    {
        lstMaterialInfo.Clear();
        
        // Sorting runs before the GetValidTrophyUID lookups in the loop below.
        TrophyRoomManager.Inst.SortTrophyRoomData();

        var lstMaterial = LegendMaterialTBL.GetDataList();
        for (int i = 0; i < lstMaterial.Count; i++)
        {
            MaterialInfo info = new MaterialInfo();

            info.itemID = lstMaterial[i].itemID;
            
            var lstTrophy = lstMaterial[i].lstTrophyData;
            for (int j = 0; j < lstTrophy.Count; j++)
            {
                TrophyMaterial material = new TrophyMaterial();
                int validTrophyUID = TrophyRoomManager.Inst.GetValidTrophyUID(lstTrophy[j].trophyUID);
                // A result of 0 means no substitute was found, so the table's own trophyUID is
                // kept; otherwise the returned UID replaces it.
                material.trophyUID = (validTrophyUID == 0 ? lstTrophy[j].trophyUID : validTrophyUID);
                material.value = lstTrophy[j].value;
                
                info.lstTrophy.Add(material);
            }

            var lstPlayer = lstMaterial[i].lstPlayerData;
            for (int j = 0; j < lstPlayer.Count; j++)
            {
                // Table rows with playerID -1 get no slot entry at all.
                if(lstPlayer[j].playerID == -1)
                    continue;

                PlayerMaterial param = new PlayerMaterial();
                param.data = lstPlayer[j];
                param.data.playerID = lstPlayer[j].playerID;
                // slotIndex is the row's position in the table list counted before skipping, so if
                // row 1 is -1 the slots are 0 and 2. The other methods match slots by this index.
                param.slotIndex = (byte)j;

                info.lstPlayer.Add(param);
            }

            info.legendUID = lstMaterial[i].legendUID;
            lstMaterialInfo.Add(info);
        }
    }

    /// <summary>
    /// Replaces the first entry with the same legendUID with the given object, or appends it when
    /// none matches.
    /// </summary>
    public void AddCard(CardInfo info)
    {
        // 갱신
        for (int i = 0; i < lstCardInfo.Count; i++)
        {
            if (info.legendUID == lstCardInfo[i].legendUID)
            {
                lstCardInfo[i] = info;
                
                return;
            }
        }
        
        // 신규
        lstCardInfo.Add(info);
    }

    /// <summary>
    /// Updates only the first slot whose slotIndex matches. A registerPlayerID of 0 leaves the
    /// current registration untouched, while enchant is always copied. An unknown legendUID or
    /// slotIndex changes nothing.
    /// </summary>
    public void AddMaterialPlayer(int legendUID, PlayerMaterial material)
    {
        MaterialInfo mInfo = FindMaterial(legendUID);
        if (mInfo != null)
        {
            foreach (var v in mInfo.lstPlayer)
            {
                if (material.slotIndex != v.slotIndex)
                    continue;

                if (material.registerPlayerID != 0)
                    v.registerPlayerID = material.registerPlayerID;
                
                v.enchant = material.enchant;
                
                break;
            }
        }   
    }
    
    /// <summary>
    /// Linear search returning the first card with this legendUID, or null.
    /// </summary>
    public CardInfo FindCard(int legendUID)
    {
        foreach (CardInfo info in lstCardInfo)
        {
            if (legendUID == info.legendUID)
                return info;
        }

        return null;
    }

    /// <summary>
    /// Linear search returning the first material entry with this legendUID, or null.
    /// </summary>
    public MaterialInfo FindMaterial(int legendUID)
    {
        for (int i = 0; i < lstMaterialInfo.Count; i++)
        {
            if (legendUID == lstMaterialInfo[i].legendUID)
                return lstMaterialInfo[i];
        }

        return null;
    }

    /// <summary>
    /// Acts only when a card exists: the card goes back to CardState.None and its material entry is
    /// cleared through RemoveMaterialPlayer.
    /// </summary>
    public void RemoveLegendPlayer(int legendUID)
    {
        CardInfo cardInfo = FindCard(legendUID);
        if (cardInfo != null)
        {
            cardInfo.cardState = CardState.None;

            RemoveMaterialPlayer(legendUID);
        }
    }
    
    /// <summary>
    /// Runs RemoveMaterialInfo on the first entry with this legendUID only; it does not check for a
    /// card first.
    /// </summary>
    public void RemoveMaterialPlayer(int legendUID)
    {
        foreach (MaterialInfo info in lstMaterialInfo)
        {
            if (legendUID == info.legendUID)
            {
                info.RemoveMaterialInfo();
                
                break;
            }
        }
    }

    /// <summary>
    /// A requirement field set to -1 is skipped. Team and kind must match exactly, overall and
    /// enchant are minimums, and position goes through GetAllPositionCheck. For example, overall 80
    /// keeps a player at 80 and drops one at 79. Returns an empty list, not null, when CardManager
    /// returns null.
    /// </summary>
    public List<PlayerBase> GetRegisterPossibleList(PlayerMaterial material)
    {
        List<PlayerBase> lstResult = new List<PlayerBase>();
        List<PlayerBase> lstPlayer = CardManager.Inst.GetPlayers();
        if(lstPlayer != null)
        {
            foreach(var v in lstPlayer)
            {
                if (material.data.team != -1)
                    if(material.data.team != v.teamNo)
                        continue;

                if (material.data.kind != -1)
                    if(material.data.kind != v.cardKind)
                        continue;

                if (material.data.overall != -1)
                    if(v.overall < material.data.overall)
                        continue;
                
                if (material.data.enchant != -1)
                    if(v.playerEnchant < material.data.enchant)
                        continue;

                if (!GetAllPositionCheck(v, material.data.position))
                    continue;

                lstResult.Add(v);
            }
        }   
        
        return lstResult;
    }

    /// <summary>
    /// -1 accepts any player, 100 only non-pitchers, 200 only pitchers, and any other value must
    /// equal the player's mainPosition.
    /// </summary>
    public bool GetAllPositionCheck(PlayerBase player, int materialPosition)
    {
		switch (materialPosition)
		{
            case -1:
                return true;

            case 100:
                return !player.isPitcher;
            
            case 200:
                return player.isPitcher;
            
            default:
                return materialPosition == player.playerData.mainPosition;
		}
    }
    
    /// <summary>
    /// Keeps players with exactly this playerID whose playerEnchant is at least enchant; enchant 3
    /// admits 3 or higher.
    /// </summary>
    public List<PlayerBase> GetRegisterPossibleList(int playerID, int enchant)
    {
        List<PlayerBase> lstResult = new List<PlayerBase>();
        List<PlayerBase> lstPlayer = CardManager.Inst.GetPlayers();
        if(lstPlayer != null)
        {
            foreach(var v in lstPlayer)
            {
                if (playerID != v.playerID)
                    continue;

                if (enchant > v.playerEnchant)
                    continue;

                lstResult.Add(v);
            }
        }   
        
        return lstResult;
    }

    /// <summary>
    /// Stores remainTime unchanged and marks the card as Manufacture; nothing happens when the
    /// legendUID has no card.
    /// </summary>
    public void SetManufactureInfo(int legendUID, int remainTime)
    {
        CardInfo info = FindCard(legendUID);
        if (info != null)
        {
            info.remainTime = remainTime;
            info.cardState = CardState.Manufacture;
        }
    }

    /// <summary>
    /// Unlike AddMaterialPlayer, this copies playerUID and registerPlayerID even when they are 0,
    /// so it can also clear a slot.
    /// </summary>
    public void AdjustManufactureCard(int legendUID, PlayerMaterial material)
    {
        MaterialInfo info = FindMaterial(legendUID);
        if (info != null)
        {
            foreach (var v in info.lstPlayer)
            {
                if (material.slotIndex != v.slotIndex)
                    continue;

                v.playerUID = material.playerUID;
                v.registerPlayerID = material.registerPlayerID;
                
                v.enchant = material.enchant;
                
                return;
            }
        }   
    }

    public void SetSelectLegendUID(int legendUID)
    {
        selectLegendUID = legendUID;
    }
    
    /// <summary>
    /// Returns true when some trophy the table requires for legendUID has a registered trophy in
    /// info with the same group and kind but strictly higher difficulty. For example, required
    /// difficulty 1 against registered 2 gives true, while 1 against 1 does not. Difficulty 0 on
    /// either side never counts, and a null info or a missing table row gives false.
    /// </summary>
    public bool IsUseUpperTrophyMaterial(int legendUID, MaterialInfo info)
    {
        if (info != null)
        {
            LegendMaterialTBLData cdata = LegendMaterialTBL.GetData(legendUID);
            if (cdata != null)
            {
                foreach (var v in cdata.lstTrophyData)
                {
                    // The whole of info.lstTrophy is compared against each required trophy, not
                    // slot by slot, so any registered trophy can satisfy any requirement.
                    int count = info.lstTrophy.Count;
                    if (count == 0)
                        continue;

                    TrophyTBLData data0 = TrophyTBL.GetData(v.trophyUID);
                    if(data0 == null)
                        continue;

                    if (data0.difficulty == 0)
                        continue;

                    for (int i = 0; i < count; i++)
                    {
                        TrophyMaterial material = info.lstTrophy[i];

                        TrophyTBLData data1 = TrophyTBL.GetData(material.trophyUID);
                        if(data1 == null)
                            continue;

                        if(data0.group != data1.group)
                            continue;

                        if (data0.kind != data1.kind)
                            continue;

                        if (data1.difficulty == 0)
                            continue;

                        if (data0.difficulty >= data1.difficulty)
                            continue;

                        return true;
                    }
                }
            }
        }

        return false;
    }
}
