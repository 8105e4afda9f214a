using System.Collections.Generic;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A drop-down menu: count items made from the item prefab in the grid, shown on the menu root
	/// and closed by OnCloseMenu.
	/// </summary>
	public class MenuListUI : UIBase
	{
		[SerializeField] private GameObject go_Menu;
		[SerializeField] private UIGrid grid;
		[SerializeField] private GameObject prefab_Item;

		public int count;

		List<GameObject> items = new List<GameObject>();

		/// <summary>
		/// Makes the items up to count (the ones past it are hidden) and lays them out.
		/// </summary>
		public void Apply()
		{
			GameObject parent = grid != null ? grid.gameObject : gameObject;
			while (items.Count < count && prefab_Item != null)
			{
				GameObject go = UIManager.Attach(parent, prefab_Item);
				go.name = string.Format("{0}_{1}", prefab_Item.name, items.Count);
				items.Add(go);
			}
			for (int i = 0; i < items.Count; ++i)
				UIUtil.SetActive(items[i], i < count);
			if (grid != null)
				grid.Reposition();
		}

		/// <summary>
		/// The T on item index (null when there is no such item).
		/// </summary>
		public T Get<T>(int index) where T : Component
		{
			if (index < 0 || items.Count <= index || items[index] == null)
				return null;
			return items[index].GetComponent<T>();
		}

		public void OnCloseMenu()
		{
			UIUtil.SetActive(go_Menu, false);
		}
	}
}
