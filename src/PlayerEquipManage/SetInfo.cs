/*
 * Holds the selection state for an equipment screen: the chosen player card, the player list's
 * roster, position and sort settings, the equipment filter and sort, a shown item ID, a step
 * value, and three separate equipment selections. The selections are the list entry (equipBase),
 * the player-mode entry and the equipment-mode entry. Before storing its own value, each setter
 * clears whichever of the other two currently holds data. Selecting the same item again clears it,
 * so each setter works as a toggle. Player-mode and equipment-mode lookups go through the
 * EquipManager singleton using the selected player's unique ID, so a player should be set before
 * calling them.
 */
using UnityEngine;
using System;
using TeamManage;

namespace PlayerEquipManage
{
    public class SetInfo
    {
		/// <summary>
		/// Backs rosterFilterType, posFilterType and playerSortType; ResetSelPlayer restores its
		/// defaults through Initialize.
		/// </summary>
		public TeamManage.PlayerSetInfo playerSetInfo;
		public SetInfo()
        {
			playerSetInfo = new PlayerSetInfo();
			// The card object is created once here and never replaced, so the selPlayer,
			// selPlayerUID, isSelPlayer and isSetEquip getters need no null check on it.
			selCardInfo = new SetInfo.CardInfo();
		}
        public SetInfo.CardInfo selCardInfo
        {
            get; private set;
        }

        public PlayerBase selPlayer
        {
            get { return this.selCardInfo.player; }
        }

        public int selPlayerUID
        {
            get { return this.selCardInfo.uID; }
        }

        /// <summary>
        /// True only when a player with a unique ID above 0 is set.
        /// </summary>
        public bool isSelPlayer
        {
            get { return this.selCardInfo.isValid; }
        }

        public bool isSetEquip
        {
            get { return this.selCardInfo.isSetEquip; }
        }

        public int showItemID
        {
            get; private set;
        }

        /// <summary>
        /// Item IDs of 0 or below mean no item is shown.
        /// </summary>
        public bool isShowItem
        {
            get { return 0 < this.showItemID; }
        }

        public TeamManage.Equip.RosterType rosterFilterType
        {
            get { return this.playerSetInfo.rosterType; }
        }

        public TeamManage.Equip.PlayerFilterType posFilterType
        {
            get { return this.playerSetInfo.filterType; }
        }

        public TeamManage.Equip.PlayerSortType playerSortType
        {
            get { return this.playerSetInfo.sortType; }
        }

        public EquipManager equipMgr
        {
            get { return Singleton<EquipManager>.Inst; }
        }

        public EquipBase equipBase
        {
            get; private set;
        }

        /// <summary>
        /// Each equipBase-derived getter falls back to null, 0 or false when no list entry is
        /// selected.
        /// </summary>
        public PlayerEquipData eqItemData
        {
            get { return this.equipBase == null ? null : this.equipBase.equipData; }
        }

        public int eqUniqueID
        {
            get { return this.equipBase == null ? 0 : this.equipBase.uniqueID; }
        }

        public int eqItemID
        {
            get { return this.equipBase == null ? 0 : this.equipBase.itemID; }
        }

        public bool isEQData
        {
            get { return this.equipBase != null && this.equipBase.isEQData; }
        }

        public EquipBase playerModeEQBase
        {
            get; private set;
        }

        public int playerModeEQUID
        {
            get { return this.playerModeEQBase == null ? 0 : this.playerModeEQBase.uniqueID; }
        }

        public int playerModeEQItemID
        {
            get { return this.playerModeEQBase == null ? 0 : this.playerModeEQBase.itemID; }
        }

        public bool isPlayerModeItem
        {
            get { return this.playerModeEQBase != null && this.playerModeEQBase.isValid; }
        }

        public EquipBase equipModeEQBase
        {
            get; private set;
        }

        public int equipModeEQUID
        {
            get { return this.equipModeEQBase == null ? 0 : this.equipModeEQBase.uniqueID; }
        }

        public int equipModeEQItemID
        {
            get { return this.equipModeEQBase == null ? 0 : this.equipModeEQBase.itemID; }
        }

        public bool isEquipModeItem
        {
            get { return this.equipModeEQBase != null && this.equipModeEQBase.isValid; }
        }

		public TeamManage.Equip.EquipSortType equipSortType
		{
			get; private set;
		}

		public TeamManage.Equip.EquipFilterType equipFilterType
		{
			get;private set;
		}

        public StepType stepType
        {
            get; private set;
        }
		/// <summary>
		/// The player-mode entry was looked up with the previous player's UID, so it is dropped
		/// whenever the player changes.
		/// </summary>
		public void SetPlayer(PlayerBase player)
		{
			this.selCardInfo.SetCard(player);

			this.ResetPlayerModeEquip();
		}

		/// <summary>
		/// Only the player-mode selection is cleared here; the list entry and the equipment-mode
		/// entry survive a player reset.
		/// </summary>
		public void ResetSelPlayer()
		{
			this.selCardInfo.Reset();
			this.playerSetInfo.Initialize();

			this.ResetPlayerModeEquip();
		}

		public void SetShowItem(int itemID)
		{
			this.showItemID = itemID;
		}

		public void SetSortType(TeamManage.Equip.PlayerSortType type)
		{
			this.playerSetInfo.SetSortType(type);
		}

		public void SetRosterFilterType(TeamManage.Equip.RosterType type)
		{
			this.playerSetInfo.SetRosterType(type);
		}

		public void SetPosFilterType(TeamManage.Equip.PlayerFilterType type)
		{
			this.playerSetInfo.SetFilterType(type);
		}

		public void SetEquipFilterType(TeamManage.Equip.EquipFilterType type)
		{
			this.equipFilterType = type;
		}

		public void SetEquipSortType(TeamManage.Equip.EquipSortType type)
		{
			this.equipSortType = type;
		}

		/// <summary>
		/// Toggle: if item 1001 is held, calling with 1001 clears it, while calling with 1002
		/// replaces it with a fresh lookup. With nothing held the current ID reads 0, so passing 0
		/// just clears.
		/// </summary>
		public void SetEquipModeItemID(int itemID)
		{
			// The list entry is cleared only when it reports isEQData, and the player-mode entry
			// only when it is valid.
			if (this.isEQData)
			{
				this.ResetEquipListEquipID();
			}

			if (this.isPlayerModeItem)
			{
				this.ResetPlayerModeEquip();
			}

			if (this.equipModeEQItemID == itemID)
			{
				this.ResetEquipModeEquip();
			}
			else
			{
				// The stored result is whatever the manager returns; isEquipModeItem then decides
				// validity through isValid.
				this.equipModeEQBase = this.equipMgr.FindPlayerEquipByItemID(itemID, this.selPlayerUID);
			}
		}

		public void ResetEquipModeEquip()
		{
			this.equipModeEQBase = null;
		}

		/// <summary>
		/// Mirror of SetEquipModeItemID for the player-mode slot, with the same toggle on a
		/// repeated item ID.
		/// </summary>
		public void SetPlayerModeItemID(int itemID)
		{
			if (this.isEQData)
			{
				this.ResetEquipListEquipID();
			}

			if (this.isEquipModeItem)
			{
				this.ResetEquipModeEquip();
			}

			if (this.playerModeEQItemID == itemID)
			{
				this.ResetPlayerModeEquip();
			}
			else
			{
				this.playerModeEQBase = this.equipMgr.FindPlayerEquipByItemID(itemID, this.selPlayerUID);
			}
		}

		public void ResetPlayerModeEquip()
		{
			this.playerModeEQBase = null;
		}

		/// <summary>
		/// The list selection toggles by Equals: passing the held entry clears it, while any other
		/// entry replaces it. Passing null also leaves the slot empty, because null never counts as
		/// a match.
		/// </summary>
		public void SetSelectEquip(EquipBase _eqBase)
		{
			if (this.isEquipModeItem)
			{
				this.ResetEquipModeEquip();
			}

			if (this.isPlayerModeItem)
			{
				this.ResetPlayerModeEquip();
			}

			if (!this.IsEqurlsByEQListData(_eqBase))
			{
				this.equipBase = _eqBase;
			}
			else
			{
				this.ResetEquipListEquipID();
			}
		}

		/// <summary>
		/// Returns false whenever either side is null, so only two non-null entries can match.
		/// </summary>
		bool IsEqurlsByEQListData(EquipBase _eqBase)
		{
			if (equipBase != null)
			{
				if(_eqBase != null)
				{
					return this.equipBase.Equals(_eqBase);
				}
			}

			return false;
		}

        public void ResetEquipListEquipID()
		{
			this.equipBase = null;
		}

		public void SetStepType(StepType type)
		{
			this.stepType = type;
		}

		/// <summary>
		/// Wraps the selected player; uID reads 0 and isValid false while no player is set.
		/// </summary>
		public class CardInfo
		{
			public CardInfo()
			{
				Reset();
			}

			public PlayerBase player
			{
				get; private set;
			}

			public int uID
			{
				get { return this.player == null ? 0 : this.player.uniqueID; }
			}

			public bool isValid
			{
				get { return 0 < uID; }
			}

			/// <summary>
			/// True when the player has at least one entry in its equipment list.
			/// </summary>
			public bool isSetEquip
			{
				get { return player != null && 0 < player.equipment.GetEquipList().Count; }
			}

			public void SetCard(PlayerBase _player)
			{
				this.player = null;
				this.player = _player;
			}

			public void Reset()
			{
				player = null;
			}
		}
	}
}
