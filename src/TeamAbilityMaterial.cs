/*
 * Builds the material for one team ability: a list of player slots made from the create data, and
 * a list of trophies whose UIDs are remapped through TrophyRoomManager. The constructor fills both
 * lists, then asks TrophyRoomManager to sort its trophy room data. After that, the Set methods
 * update single entries, and bAllRegisted compares valid slots against registered ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamAbilityMaterial
  {
    public int teamAbilityID;
    public List<TrophyMaterial> lstTrophy;
    public List<PlayerMaterial> lstPlayer;

    public TeamAbilityMaterial()
    {
    }

    public TeamAbilityMaterial(TeamAbilityCreateData data)
    {
      this.teamAbilityID = data.teamAbilityID;
      // The capacity comes from the static playerCount, but the loop adds one entry for each
      // element of playerDatas, so the list length follows that array.
      this.lstPlayer = new List<PlayerMaterial>(TeamAbilityCreateData.playerCount);
      for (int index = 0; index < data.playerDatas.Length; ++index)
      {
        PlayerMaterial playerMaterial = new PlayerMaterial(data.playerDatas[index]);
        // The slot index is cast to byte, so an index above 255 would wrap.
        playerMaterial.slotIndex = (byte) index;
        this.lstPlayer.Add(playerMaterial);
      }
      this.InitTrophyMaterial(data);
      Singleton<TrophyRoomManager>.Inst.SortTrophyRoomData();
    }

    public bool bAllRegisted
    {
      get
      {
        // With 3 valid slots and 3 registered this gives true; it is also true when no slot is
        // valid.
        return this.GetPlayerMaterialCount() <= this.GetPlayerRegistCount();
      }
    }

    /// <summary>
    /// Only the first trophy with a matching UID is changed; if none matches, an error is logged
    /// and the list is left as it was.
    /// </summary>
    public void SetTrophyMaterial(int trophyUID, int value)
    {
      using (List<TrophyMaterial>.Enumerator enumerator = this.lstTrophy.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          TrophyMaterial current = enumerator.Current;
          if (current.trophyUID == trophyUID)
          {
            current.value = value;
            return;
          }
        }
      }
      Debug.LogError("Not Matching Trophy UID");
    }

    public void SetPlayerMaterial(int index, int registerPlayerID, int enchant)
    {
      // The index must lie within lstPlayer or the indexer throws.
      this.lstPlayer[index].registerPlayerID = registerPlayerID;
      this.lstPlayer[index].slotIndex = (byte) index;
      this.lstPlayer[index].enchant = enchant;
    }

    /// <summary>
    /// Counts only slots whose data reports isValid, not every slot.
    /// </summary>
    public int GetPlayerMaterialCount()
    {
      int validCount = 0;
      using (List<PlayerMaterial>.Enumerator enumerator = this.lstPlayer.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          if (enumerator.Current.data.isValid)
            ++validCount;
        }
      }
      return validCount;
    }

    public float GetPlayerRegistCount()
    {
      int registCount = 0;
      using (List<PlayerMaterial>.Enumerator enumerator = this.lstPlayer.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          if (enumerator.Current.bRegister)
            ++registCount;
        }
      }
      return registCount;
    }

    public void InitTrophyMaterial(TeamAbilityCreateData data)
    {
      if (this.lstTrophy != null)
      {
        this.lstTrophy.Clear();
      }
      // The old list is cleared before it is replaced, so anything still holding it sees it empty.
      this.lstTrophy = new List<TrophyMaterial>(TeamAbilityCreateData.trophyCount);
      TrophyMaterial[] trophyDatas = data.trophyDatas;
      for (int index = 0; index < trophyDatas.Length; ++index)
      {
        TrophyMaterial trophyMaterial = trophyDatas[index];
        // A return of 0 keeps the stored UID; for example, UID 12 mapped to 0 stays 12, while any
        // nonzero result replaces it.
        int validTrophyUid = Singleton<TrophyRoomManager>.Inst.GetValidTrophyUID(trophyMaterial.trophyUID);
        this.lstTrophy.Add(new TrophyMaterial()
        {
          trophyUID = (validTrophyUid == 0 ? trophyMaterial.trophyUID : validTrophyUid),
          value = trophyMaterial.value
        });
      }
    }
  }
