/*
 * Describes one legend material and counts its owned and registered entries: the item itself,
 * trophies and player cards. Registration is possible once the registered count reaches the owned
 * count, and both counts are recomputed on each property read.
 */
using System.Collections.Generic;

namespace Legend
{
	#region  유닛 재료 정보
	public class MaterialInfo
	{
		public int legendUID;		// 고유번호( LegendItem )
		public int itemID;			// 재료 ItemID ( MstItem )
		public int itemValue = 1;	// 재료 가치 
		public List<TrophyMaterial> lstTrophy = new List<TrophyMaterial>();	// 소유한 트로피
		public List<PlayerMaterial> lstPlayer = new List<PlayerMaterial>();	// 소유한 카드

		public ItemData itemData { get { return Singleton<ItemManager>.Inst.GetItemByItemID(itemID); } }
		public int itemUID { get { return itemData == null ? 0 : itemData.nUniqueID; } }
		public int itemStackCount { get { return itemData == null ? 0 : itemData.nStackCount; } }
		public int totalMaterialCount { get { return GetTotalMaterialCount(); } }	// 총 소유한 재료 갯수
		public int registerCount { get { return GetRegisterCount(); } }				// 등록한 재료 갯수
		public bool bCanRegister { get { return GetCanRegister(); } }				// 가능 체크

		int GetTotalMaterialCount()
		{
			// Starts at 1 for the item's own slot, counted whether or not the item is held.
			int total = 1;
			total += lstTrophy.Count;
			int nCardCount = 0;
			foreach (PlayerMaterial oPlayerMaterial in lstPlayer)
			{
				// Player slots with no card type are empty and are not counted.
				if (oPlayerMaterial.cardType == CardType.None) continue;
				nCardCount++;
			}
			return total + nCardCount;
		}
		int GetRegisterCount()
		{
			// The item's own slot counts as registered only when its stack holds at least one.
			int total = 1 > itemStackCount ? 0 : 1;
			foreach (var e in lstTrophy)
			{
				if (!e.bRegister) continue;
				total++;
			}
			int nCardCount = 0;
			foreach (PlayerMaterial oPlayerMaterial in lstPlayer)
			{
				if (oPlayerMaterial.registerState != RegisterState.Complete) continue;
				nCardCount++;
			}
			return total + nCardCount;
		}
		bool GetCanRegister()
		{
			// Example: an item, two trophies and one card make 4; with the item held, both
			// trophies registered and the card Complete, 4 <= 4 returns true.
			if (totalMaterialCount <= registerCount) return true;
			return false;
		}
		public PlayerMaterial GetPlayerInfo(int slotIndex)
		{
			foreach (PlayerMaterial oData in lstPlayer)
			{
				if (slotIndex != oData.slotIndex)
					continue;

				return oData;
			}

			return null;
		}

		public void RemoveMaterialInfo()
		{
			foreach (PlayerMaterial oData in lstPlayer)
			{
				oData.RemovePlayer();
			}
		}
	}
	#endregion
}
