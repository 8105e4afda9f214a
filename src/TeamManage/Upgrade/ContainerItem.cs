using UnityEngine;

namespace TeamManage.Upgrade
{
	/// <summary>
	/// One row of the upgrade player lists: COUNT card slots made from one card prefab under the
	/// row's grid. The list scroll recycles rows and fills their slots by index.
	/// </summary>
	public class ContainerItem : UIBase
	{
		public const int COUNT = 4;

		[SerializeField] private UIGrid grid;

		private Unit.CardItem[] items;

		public int count
		{
			get { return items != null ? items.Length : 0; }
		}

		public Unit.CardItem this[int index]
		{
			get { return items[index]; }
		}

		/// <summary>
		/// Makes the slots once; false when there is no prefab.
		/// </summary>
		public bool Initialize(Unit.CardItem prefab)
		{
			if (items != null)
				return true;

			if (prefab == null)
				return false;

			GameObject root = grid != null ? grid.gameObject : gameObject;
			items = new Unit.CardItem[COUNT];
			for (int i = 0; i < COUNT; i++)
			{
				items[i] = UIManager.Attach(root, prefab.gameObject).GetComponent<Unit.CardItem>();
				items[i].gameObject.name = "Card_" + i;
				items[i].Init();
			}

			if (grid != null)
				grid.Reposition();
			return true;
		}
	}
}
