/*
 * Wraps a scroll view, a grid and an optional wrap content so callers can add, find and remove
 * list items and drive scrolling and sorting. Items come from a GameObjectPool that AddItem
 * creates on its first call. Each item is placed under the grid's transform and tracked in mList.
 * Every removal goes through DestroyItem, which drops the item from mList and hands it to the
 * pool. SetWrapContents sets the wrap index range and routes item setup to onWrapUpdate and
 * onWrapFinish.
 */
using System;
using UnityEngine;

namespace Unit
{
	[Serializable]
	public class ScrollViewUI : UIBase
	{
		[SerializeField]
		private UIScrollView uiScrollView;

		[SerializeField]
		private UIGrid uiGrid;

		[SerializeField]
		private UIWrapContent uiWrapContents;

		[SerializeField]
		private GameObject listItemPrefab;

		private Transform mTransRoot;

		/// <summary>
		/// Holds the items made by AddItem, in creation order. FindItem and RemoveItem(int) index
		/// the grid transform's children instead.
		/// </summary>
		private BetterList<GameObject> mList = new BetterList<GameObject>();

		/// <summary>
		/// When true, enabling this component calls ResetPosition on the scroll view.
		/// </summary>
		public bool isEnableReset = true;

		public UIScrollView scrollView => uiScrollView;

		public UIGrid grid => uiGrid;

		public UIWrapContent wrapContents => uiWrapContents;

		/// <summary>
		/// Null when no grid is assigned. AddItem passes this object to the pool as the parent.
		/// </summary>
		public GameObject gridObject => (!(uiGrid != null)) ? null : uiGrid.gameObject;

		public GameObject prefab => listItemPrefab;

		public GameObjectPool goPool
		{
			get;
			private set;
		}

		public UIWrapContent.OnInitializeItem onWrapUpdate
		{
			get;
			set;
		}

		public Action onWrapFinish
		{
			get;
			set;
		}

		private int wrapLength
		{
			get;
			set;
		}

		/// <summary>
		/// Caches the grid's transform on first access. While no grid is assigned it stays null and
		/// is looked up again on each access.
		/// </summary>
		private Transform transRoot
		{
			get
			{
				if (mTransRoot == null)
				{
					mTransRoot = ((!(uiGrid != null)) ? null : uiGrid.transform);
				}
				return mTransRoot;
			}
		}

		public BetterList<GameObject> list => mList;

		public int Count => mList.size;

		public bool repositionNow
		{
			set
			{
				if (uiGrid != null)
				{
					uiGrid.repositionNow = value;
				}
			}
		}

		private void OnEnable()
		{
			if (isEnableReset)
			{
				ResetPosition();
			}
		}

		/// <summary>
		/// Only the first call creates the pool. Later calls, including the one in AddItem, keep it
		/// and ignore the new counts.
		/// </summary>
		public void MakeGameObjectPool(int initCnt = 10, int stepCnt = 5)
		{
			if (goPool == null)
			{
				goPool = GameObjectPool.MakeComponent(base.gameObject, prefab, initCnt, stepCnt);
			}
		}

		public T AddItem<T>() where T : MonoBehaviour
		{
			GameObject item = AddItem();
			return (!(item != null)) ? null : item.GetComponent<T>();
		}

		/// <summary>
		/// Returns null when there is no grid transform, no prefab, or the pool gives no object.
		/// Otherwise the new item is reparented to the grid and its local transform is reset. The
		/// grid is flagged to lay items out again.
		/// </summary>
		public GameObject AddItem()
		{
			if (transRoot != null)
			{
				if (listItemPrefab == null)
				{
					return null;
				}
				MakeGameObjectPool();
				GameObject item = goPool.AddChild(gridObject);
				if (item != null)
				{
					Transform itemTransform = item.transform;
					itemTransform.parent = transRoot;
					itemTransform.localPosition = Vector3.zero;
					itemTransform.localRotation = Quaternion.identity;
					itemTransform.localScale = Vector3.one;
					item.layer = base.gameObject.layer;
					list.Add(item);
					if (uiGrid != null)
					{
						uiGrid.repositionNow = true;
					}
					return item;
				}
			}
			return null;
		}

		public void RemoveItem(int idx)
		{
			if (idx >= 0 && idx < transRoot.childCount)
			{
				DestroyItem(transRoot.GetChild(idx));
			}
		}

		/// <summary>
		/// Scans the children in order and compares each one's T component by Equals. It destroys
		/// the first match, or returns without change when none matches.
		/// </summary>
		public void RemoveItem<T>(T component) where T : MonoBehaviour
		{
			if (transRoot == null)
			{
				return;
			}
			int index = 0;
			Transform t;
			while (true)
			{
				if (index < transRoot.childCount)
				{
					t = transRoot.GetChild(index);
					T childComponent = t.GetComponent<T>();
					if (!childComponent.Equals(component))
					{
						index++;
						continue;
					}
					break;
				}
				return;
			}
			DestroyItem(t);
		}

		public void RemoveAll()
		{
			if (transRoot != null)
			{
				// The loop checks childCount again on each pass and always takes child 0. It ends
				// only once the grid has no children left.
				while (transRoot.childCount > 0)
				{
					DestroyItem(transRoot.GetChild(0));
				}
			}
		}

		private void DestroyItem(Transform t)
		{
			if (t != null)
			{
				list.Remove(t.gameObject);
				goPool.Delete(t.gameObject);
			}
		}

		public T FindItem<T>(int idx) where T : MonoBehaviour
		{
			GameObject item = FindItem(idx);
			return (!(item != null)) ? null : item.GetComponent<T>();
		}

		public GameObject FindItem(int idx)
		{
			if (idx >= 0 && idx < transRoot.childCount)
			{
				return transRoot.GetChild(idx).gameObject;
			}
			return null;
		}

		[ContextMenu("UIScrollView ResetPosition")]
		public void ResetPosition()
		{
			if (uiScrollView != null)
			{
				uiScrollView.ResetPosition();
			}
		}

		/// <summary>
		/// Scrolls to the pivot's edge without updating the scrollbars. For TopLeft the pivot
		/// offset is (0,1), so the drag amount is (0, 1-1) = (0,0).
		/// </summary>
		public void ResetPos()
		{
			if (uiScrollView != null)
			{
				Vector2 pivotOffset = NGUIMath.GetPivotOffset(uiScrollView.contentPivot);
				uiScrollView.InvalidateBounds();
				uiScrollView.SetDragAmount(pivotOffset.x, 1f - pivotOffset.y, updateScrollbars: false);
			}
		}

		[ContextMenu("UIGrid Reposition")]
		public void Reposition()
		{
			if (uiGrid != null)
			{
				uiGrid.Reposition();
			}
		}

		public void SetDragAmount(float x, float y)
		{
			if (scrollView != null)
			{
				scrollView.SetDragAmount(x, y, updateScrollbars: true);
			}
		}

		public void ConstrainWithinPanel()
		{
			if (uiGrid != null)
			{
				uiGrid.ConstrainWithinPanel();
			}
		}

		public void UpdatePosition()
		{
			if (scrollView != null)
			{
				scrollView.UpdatePosition();
			}
		}

		public void SortingGrid(UIGrid.Sorting sort)
		{
			if (uiGrid != null)
			{
				uiGrid.sorting = sort;
			}
		}

		public void SortingScroll(bool bDragFit, UIWidget.Pivot pivotType)
		{
			if (scrollView != null)
			{
				scrollView.disableDragIfFits = bDragFit;
				scrollView.contentPivot = pivotType;
			}
			ResetPosition();
		}

		public void SortCenterPivot(UIWidget.Pivot pivotType = UIWidget.Pivot.TopLeft)
		{
			// The cell width is truncated before the multiply. A cell width of 100.5 with 4 items
			// gives 400. A 500-wide view then counts as fitting, so the list is centred and
			// dragging is disabled.
			int contentWidth = (int)grid.cellWidth * Count;
			Vector2 viewSize = scrollView.panel.GetViewSize();
			if (viewSize.x > contentWidth)
			{
				SortingScroll(bDragFit: true, UIWidget.Pivot.Center);
			}
			else
			{
				SortingScroll(bDragFit: false, pivotType);
			}
		}

		public void SetWrapContents(int length)
		{
			if (uiWrapContents == null)
			{
				return;
			}
			// Holds the last index, floored at 0. With length 5 it is 4, so a horizontal range is
			// 0..4 and a vertical range is -4..0. Other arrangements keep their indices but still
			// get the callback.
			wrapLength = Mathf.Max(0, length - 1);
			UIGrid.Arrangement arrangement = uiGrid.arrangement;
			if (arrangement == UIGrid.Arrangement.Horizontal)
			{
				uiWrapContents.minIndex = 0;
				uiWrapContents.maxIndex = wrapLength;
			}
			else if (arrangement == UIGrid.Arrangement.Vertical)
			{
				uiWrapContents.minIndex = -wrapLength;
				uiWrapContents.maxIndex = 0;
			}
			uiWrapContents.onInitializeItem = OnInitializeItem;
		}

		private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			// Vertical real indices run negative, so taking the absolute value turns them into row
			// 0, 1, 2 and so on for onWrapUpdate.
			int row = Mathf.Abs(realIndex);
			if (onWrapUpdate != null)
			{
				onWrapUpdate(go, wrapIndex, row);
			}
			// Fires whenever the last row is initialised, and only when there is more than one
			// row. With wrapLength 4, row 4 triggers it.
			if (0 < wrapLength && wrapLength <= row && onWrapFinish != null)
			{
				onWrapFinish();
			}
		}

		public void SortBasedOnScrollMovement()
		{
			if (uiWrapContents != null)
			{
				uiWrapContents.SortBasedOnScrollMovement();
			}
		}

		public void SortAlphabetically()
		{
			if (uiWrapContents != null)
			{
				uiWrapContents.SortAlphabetically();
			}
		}
	}
}
