/*
 * Collects items of effect category 5 from ItemManager and orders them for display.
 * GatherUniformItems drops expired items and sorts the rest with ItemSort. ItemSort ranks equipped
 * items by slot, then unequipped ones by limited or unlimited expiry, then by expire time, then by
 * stack size. GetEquipItemState gives the matching three-way state for a single item.
 */
using System;
using System.Collections.Generic;

namespace Manage.App
{
    internal static class Uniform
    {
        /// <summary>
        /// A nonzero equip slot wins over expiry; an unequipped item with expire time 0 counts as
        /// Unlimited, any other as Limited.
        /// </summary>
        public static ItemData.EquipItemState GetEquipItemState(ItemData data)
        {
            if (data.nEquipSlot != 0)
            {
                return ItemData.EquipItemState.Equip;
            }
            if (data.nExpireTime == 0)
            {
                return ItemData.EquipItemState.Unlimited;
            }
            return ItemData.EquipItemState.Limited;
        }

        public static bool GatherUniformItems(ref List<ItemData> lstItems)
        {
            // Reuses the caller's list when one is given and creates it with capacity 8 only when
            // null; either way its old contents are cleared.
            if (lstItems == null)
            {
                lstItems = new List<ItemData>(8);
            }
            lstItems.Clear();

            List<ItemData> list;
            if (Singleton<ItemManager>.Inst.GatherItemByEffCategory(5, out list))
            {
                foreach (ItemData current in list)
                {
                    if (!current.isExpire)
                    {
                        lstItems.Add(current);
                    }
                }
            }

            // Sorting is skipped for zero or one item; the return value is true only when at least
            // one unexpired item was kept.
            if (1 < lstItems.Count)
            {
                lstItems.Sort(Uniform.ItemSort.Compare);
            }
            return 0 < lstItems.Count;
        }

        private struct ItemSort
        {
            private ItemData data;

            public int order;

            public int expireTime
            {
                get
                {
                    return this.data.nExpireTime;
                }
            }

            public int stackCount
            {
                get
                {
                    return this.data.nStackCount;
                }
            }

            /// <summary>
            /// Order ranks slot All first, then A, then B, then items with any other slot value and
            /// a limited expiry, and unlimited ones last.
            /// </summary>
            public ItemSort(ItemData data)
            {
                this.data = data;
                this.order = 0;
                switch ((UniformBuffData.SlotType)data.nEquipSlot)
                {
                    case UniformBuffData.SlotType.All:
                        this.order = 1;
                        break;
                    case UniformBuffData.SlotType.A:
                        this.order = 2;
                        break;
                    case UniformBuffData.SlotType.B:
                        this.order = 3;
                        break;
                    default:
                        this.order = ((data.nExpireTime == 0) ? 5 : 4);
                        break;
                }
            }

            /// <summary>
            /// Builds a fresh ItemSort for each side on every comparison, so the order is
            /// recomputed each time rather than cached.
            /// </summary>
            public static int Compare(ItemData left, ItemData right)
            {
                return Uniform.ItemSort.CompareEx(new Uniform.ItemSort(left), new Uniform.ItemSort(right));
            }

            public static int CompareEx(Uniform.ItemSort left, Uniform.ItemSort right)
            {
                if (left.order > right.order)
                {
                    return 1;
                }
                if (left.order < right.order)
                {
                    return -1;
                }
                // Within the same order, the earlier expire time comes first, so an item expiring
                // at 100 sorts before one at 200.
                if (left.expireTime > right.expireTime)
                {
                    return 1;
                }
                if (left.expireTime < right.expireTime)
                {
                    return -1;
                }
                // Stack count is reversed: with equal order and expire time, a stack of 5 sorts
                // before a stack of 2.
                if (left.stackCount < right.stackCount)
                {
                    return 1;
                }
                if (left.stackCount > right.stackCount)
                {
                    return -1;
                }
                return 0;
            }
        }
    }
}
