using UnityEngine;
using Manage;

namespace Unit
{
	/// <summary>
	/// One item slot: an icon made from the icon prefab, the item's name and count, a keep icon and
	/// the item tooltip shown while it is pressed.
	/// </summary>
	public class ItemUnitUI : UIBase
	{
		/// <summary>
		/// The item tooltip a slot shows (ItemToolTip).
		/// </summary>
		public interface ToolTip
		{
			void Show(ItemUnit item, GameObject root);
			void Hide();
		}

		/// <summary>
		/// Which texts the slot shows; the count label is moved right by countOffset.
		/// </summary>
		public class Viewer
		{
			public bool isName;
			public bool isCount;
			public float countOffset;

			public Viewer(bool isName, bool isCount = true, float countOffset = 0f)
			{
				this.isName = isName;
				this.isCount = isCount;
				this.countOffset = countOffset;
			}
		}

		/// <summary>
		/// The item kept (held) by the user and whether its keep icon shows.
		/// </summary>
		public class KeepItem
		{
			public ItemUnit keepItem;
			public ItemUnitKeepState uiUnitKeepState;

			public KeepItem(ItemUnit keepItem, ItemUnitKeepState uiUnitKeepState = ItemUnitKeepState.KeepIconOff)
			{
				this.keepItem = keepItem;
				this.uiUnitKeepState = uiUnitKeepState;
			}
		}

		[SerializeField] private GameObject go_IconRoot;
		[SerializeField] private UITexture texture_Icon;
		[SerializeField] private UILabel label_Name;
		[SerializeField] private UILabel label_Count;
		[SerializeField] private GameObject go_KeepIcon;
		[SerializeField] private GameObject go_Lock;

		public dgOnUIEvent onClick;

		public ItemUnit item { get; private set; }
		public int trophyUID { get; private set; }

		ToolTip toolTip;
		bool useToolTip;
		Viewer viewer = new Viewer(true);
		GameObject goIcon;

		/// <summary>
		/// Puts a copy of the icon prefab under the icon root (once) and takes its texture as the
		/// icon. setTooltip turns the press tooltip on or off.
		/// </summary>
		public void SetItemIconPrefab(UIResc resc, bool setTooltip = true)
		{
			useToolTip = setTooltip;
			if (goIcon == null)
			{
				GameObject prefab = resc.GetObject();
				GameObject root = go_IconRoot != null ? go_IconRoot : gameObject;
				if (prefab != null)
					goIcon = UIUtil.GetPrefab(root, prefab);
			}
			if (goIcon != null && texture_Icon == null)
				texture_Icon = goIcon.GetComponentInChildren<UITexture>(true);
		}

		public void SetToolTip(ToolTip tooltip, bool setTooltip = true)
		{
			toolTip = tooltip;
			useToolTip = setTooltip && tooltip != null;
		}

		public void SetViewer(Viewer viewer)
		{
			if (viewer != null)
				this.viewer = viewer;
		}

		/// <summary>
		/// Shows the item; an invalid item id empties the slot.
		/// </summary>
		public void Apply(ItemUnit item, bool setTooltip = true)
		{
			SetItemUnit(item);
			if (toolTip != null)
				useToolTip = setTooltip;
		}

		public void Apply(ItemUnit item, KeepItem keepItem, bool setTooltip = true)
		{
			Apply(item, setTooltip);
			bool keep = keepItem != null && keepItem.uiUnitKeepState == ItemUnitKeepState.KeepIconOn && keepItem.keepItem.itemID == item.itemID;
			UIUtil.SetActive(go_KeepIcon, keep);
		}

		public void SetItemUnit(ItemUnit item)
		{
			this.item = item;
			bool valid = 0 < item.itemID;

			UIUtil.SetTexture(texture_Icon, valid ? Manage.Utility.GetItemIcon(item.itemID) : null);
			UIUtil.SetLabel(label_Name, valid ? Manage.Utility.GetItemName(item.itemID, 0) : string.Empty);
			UIUtil.SetLabel(label_Count, valid && 0 < item.itemCount ? string.Format("x{0:#,0}", item.itemCount) : string.Empty);

			UIUtil.SetActive(label_Name, viewer.isName);
			UIUtil.SetActive(label_Count, viewer.isCount);
			if (label_Count != null && viewer.countOffset != 0f)
			{
				Vector3 pos = label_Count.transform.localPosition;
				label_Count.transform.localPosition = new Vector3(pos.x + viewer.countOffset, pos.y, pos.z);
				viewer.countOffset = 0f;
			}
			UIUtil.SetActive(go_KeepIcon, false);
		}

		public void ActiveName(bool active)
		{
			viewer.isName = active;
			UIUtil.SetActive(label_Name, active);
		}

		public void SetStringColor(Color color)
		{
			UIUtil.SetColor(label_Name, color);
			UIUtil.SetColor(label_Count, color);
		}

		/// <summary>
		/// A locked slot shows its lock.
		/// </summary>
		public void SetLock(bool isLock)
		{
			UIUtil.SetActive(go_Lock, isLock);
		}

		/// <summary>
		/// The trophy this slot stands for (0 for none).
		/// </summary>
		public void SetTrophyUID(int trophyUID)
		{
			this.trophyUID = trophyUID;
		}

		public void OnShowToolTip(GameObject root)
		{
			if (useToolTip && toolTip != null && 0 < item.itemID)
				toolTip.Show(item, root != null ? root : gameObject);
		}

		public void OnHideToolTip()
		{
			if (toolTip != null)
				toolTip.Hide();
		}

		void OnPress(bool isPressed)
		{
			if (isPressed)
				OnShowToolTip(null);
			else
				OnHideToolTip();
		}

		void OnClick()
		{
			if (onClick != null)
				onClick();
		}
	}
}
