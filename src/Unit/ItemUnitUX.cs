using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// An item slot placed in a screen: the root it is made under and the ItemUnitUI made there
	/// from the item unit prefab on Init.
	/// </summary>
	[Serializable]
	public class ItemUnitUX
	{
		public GameObject goItemRoot;
		public ItemUnitUI gcItemUnit;

		/// <summary>
		/// Makes the slot from resc under the root (once) and gives it the tooltip.
		/// </summary>
		public void Init(UIResc resc, ItemUnitUI.ToolTip tooltip = null)
		{
			if (gcItemUnit == null && goItemRoot != null)
				gcItemUnit = UIUtil.GetPrefab<ItemUnitUI>(goItemRoot, resc);
			if (gcItemUnit != null)
				gcItemUnit.SetToolTip(tooltip, tooltip != null);
		}

		public void Init(UIBase prefab, ItemUnitUI.ToolTip tooltip = null)
		{
			Init(new UIResc(prefab), tooltip);
		}

		/// <summary>
		/// setTooltip: the slot shows the tooltip of the shared ItemToolTip.
		/// </summary>
		public void Init(UIResc resc, bool setTooltip)
		{
			Init(resc, setTooltip ? Singleton<ItemToolTip>.Inst : null);
		}

		/// <summary>
		/// Shows the item with its count and name as asked; keepItem marks the item the user keeps.
		/// </summary>
		public void Apply(ItemUnit item, bool isCount = true, bool isName = true, ItemUnitUI.KeepItem keepItem = null, bool setTooltip = true)
		{
			if (gcItemUnit == null)
				return;
			gcItemUnit.SetViewer(new ItemUnitUI.Viewer(isName, isCount));
			gcItemUnit.Apply(item, keepItem, setTooltip);
		}

		public void ActiveName(bool active)
		{
			if (gcItemUnit == null)
				return;
			gcItemUnit.ActiveName(active);
		}

		/// <summary>
		/// The colour of the slot's texts.
		/// </summary>
		public void SetStringColor(Color color)
		{
			if (gcItemUnit == null)
				return;
			gcItemUnit.SetStringColor(color);
		}

		/// <summary>
		/// The keep slot is locked: its item cannot be chosen.
		/// </summary>
		public void SetKeepLock()
		{
			if (gcItemUnit != null)
				gcItemUnit.SetLock(true);
		}

		public void SetKeepUnlock()
		{
			if (gcItemUnit != null)
				gcItemUnit.SetLock(false);
		}
	}
}
