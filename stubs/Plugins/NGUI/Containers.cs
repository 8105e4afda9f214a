// Stands in for the NGUI plug-in: what lays out and scrolls children (UIGrid, UITable, UIScrollView,
// UIWrapContent, UICenterOnChild, UIDragScrollView, SpringPanel). Positions are local positions;
// nothing is measured from drawing, so a cell is the size the grid or the widget says.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;

	/// <summary>Cells in a line before the next line starts; 0 keeps one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;

	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	bool mReposition = false;

	/// <summary>Lays the grid out at its next Update.</summary>
	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>The children that take a cell, in the grid's order.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}

		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
			else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
			else if (onCustomSort != null) list.Sort(onCustomSort);
		}
		return list;
	}

	/// <summary>How many children take a cell.</summary>
	public int childCount
	{
		get { return GetChildList().Count; }
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return (index >= 0 && index < list.Count) ? list[index] : null;
	}

	/// <summary>Puts each child in its cell: along a line first, then line after line.</summary>
	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();

		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0f) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else if (arrangement == Arrangement.Horizontal) pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
			else pos = new Vector3(cellWidth * y, -cellHeight * x, pos.z);
			t.localPosition = pos;

			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		// The pivot says which point of the laid-out block sits at the grid's origin.
		if (pivot != UIWidget.Pivot.TopLeft && arrangement != Arrangement.CellSnap)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float spanX = (arrangement == Arrangement.Horizontal ? maxX : maxY) * cellWidth;
			float spanY = (arrangement == Arrangement.Horizontal ? maxY : maxX) * cellHeight;
			float fx = spanX * po.x;
			float fy = -spanY * (1f - po.y);
			for (int i = 0; i < list.Count; ++i)
			{
				Vector3 pos = list[i].localPosition;
				pos.x -= fx;
				pos.y -= fy;
				list[i].localPosition = pos;
			}
		}

		if (keepWithinPanel) ConstrainWithinPanel();
		if (onReposition != null) onReposition();
	}

	/// <summary>Keeps the content inside the scroll view; no bounds are drawn here, so nothing moves.</summary>
	public void ConstrainWithinPanel()
	{
	}
}

public class UITable : UIWidgetContainer
{
	public enum Direction
	{
		Down,
		Up,
	}

	/// <summary>Cells in a row before the next row starts; 0 keeps one row.</summary>
	public int columns = 0;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;

	bool mReposition = false;

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>Puts the children in rows, each as wide and tall as the widget on it, plus padding.</summary>
	public void Reposition()
	{
		mReposition = false;
		Transform myTrans = transform;
		float x = 0f;
		float y = 0f;
		float rowHeight = 0f;
		int col = 0;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;

			UIWidget w = t.GetComponent<UIWidget>();
			float width = (w != null ? w.width : 0f) + padding.x * 2f;
			float height = (w != null ? w.height : 0f) + padding.y * 2f;

			Vector3 pos = t.localPosition;
			pos.x = x + padding.x;
			pos.y = (direction == Direction.Down) ? -(y + padding.y) : y + padding.y;
			t.localPosition = pos;

			x += width;
			rowHeight = Mathf.Max(rowHeight, height);
			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}
}

/// <summary>
/// Scrolls its content by moving its own object and shifting its panel's clip offset the other
/// way, so the content stays where it is inside the panel while the view moves over it.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits = false;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public float scrollWheelFactor = 0.25f;

	UIPanel mPanel;
	bool mStartSet = false;
	Vector3 mStartPos;

	/// <summary>The UICenterOnChild that centres this view's content, once it is enabled.</summary>
	public UICenterOnChild centerOnChild { get; set; }

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
				if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}

	void RecordStart()
	{
		if (mStartSet) return;
		mStartSet = true;
		mStartPos = transform.localPosition;
	}

	public void MoveRelative(Vector3 relative)
	{
		RecordStart();
		transform.localPosition += relative;
		Vector2 co = panel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		panel.clipOffset = co;
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		MoveRelative(absolute - transform.localPosition);
	}

	/// <summary>
	/// Moves to the point of the content given by x (0 left to 1 right) and y (0 top to 1 bottom).
	/// How far that is comes from the grid under the view: its cells beyond the panel's view.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		RecordStart();
		Vector2 extent = GetScrollExtent();
		Vector3 target = transform.localPosition;
		if (canMoveHorizontally) target.x = mStartPos.x - extent.x * Mathf.Clamp01(x);
		if (canMoveVertically) target.y = mStartPos.y + extent.y * Mathf.Clamp01(y);
		MoveAbsolute(target);
	}

	/// <summary>Goes back to where the content starts, as its contentPivot says.</summary>
	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
	}

	/// <summary>The scroll wheel: moves by delta times scrollWheelFactor of the view's size.</summary>
	public void Scroll(float delta)
	{
		if (!enabled || delta == 0f) return;
		Vector2 view = panel.GetViewSize();
		float d = delta * scrollWheelFactor;
		if (canMoveHorizontally) MoveRelative(new Vector3(-d * view.x, 0f, 0f));
		else if (canMoveVertically) MoveRelative(new Vector3(0f, d * view.y, 0f));
	}

	/// <summary>Updates scroll bars from the position; there are none here.</summary>
	public void UpdatePosition() { }

	/// <summary>Forgets the measured content; it is measured at each use here.</summary>
	public void InvalidateBounds() { }

	Vector2 GetScrollExtent()
	{
		UIGrid grid = GetComponentInChildren<UIGrid>();
		if (grid == null) return Vector2.zero;
		int n = grid.GetChildList().Count;
		if (n == 0) return Vector2.zero;
		int perLine = grid.maxPerLine > 0 ? Mathf.Min(grid.maxPerLine, n) : n;
		int lines = (n + perLine - 1) / perLine;
		bool horizontal = grid.arrangement != UIGrid.Arrangement.Vertical;
		Vector2 size = new Vector2((horizontal ? perLine : lines) * grid.cellWidth, (horizontal ? lines : perLine) * grid.cellHeight);
		Vector2 view = panel.GetViewSize();
		return new Vector2(Mathf.Max(0f, size.x - view.x), Mathf.Max(0f, size.y - view.y));
	}
}

/// <summary>Marks an item as dragging its scroll view; the view is the nearest one above unless set.</summary>
public class UIDragScrollView : MonoBehaviour
{
	UIScrollView mScroll;

	public UIScrollView scrollView
	{
		get
		{
			if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
			return mScroll;
		}
		set { mScroll = value; }
	}
}

/// <summary>
/// Reuses a few children for a long list: it lines them up itemSize apart along the scroll view's
/// direction and asks onInitializeItem to fill each one for its index (vertical indices run
/// negative). Indices outside minIndex..maxIndex (when those differ) hide their child.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	List<Transform> mChildren = new List<Transform>();
	bool mHorizontal = true;

	void Start()
	{
		SortBasedOnScrollMovement();
	}

	/// <summary>Orders the children by where they stand along the scroll direction, then lines them up.</summary>
	public void SortBasedOnScrollMovement()
	{
		CollectChildren();
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	/// <summary>Orders the children by name, then lines them up.</summary>
	public void SortAlphabetically()
	{
		CollectChildren();
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	void CollectChildren()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		mHorizontal = sv == null || sv.movement != UIScrollView.Movement.Vertical;
		mChildren.Clear();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i) mChildren.Add(myTrans.GetChild(i));
	}

	void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
		if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
		{
			if (!item.gameObject.activeSelf) item.gameObject.SetActive(true);
			onInitializeItem(item.gameObject, index, realIndex);
		}
		else if (cullContent) item.gameObject.SetActive(false);
	}
}

/// <summary>Centres the scroll view on one of its children and reports which.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		Recenter();
	}

	void OnEnable()
	{
		if (mScrollView != null)
		{
			mScrollView.centerOnChild = this;
			Recenter();
		}
	}

	/// <summary>Centres on the active child nearest the middle of the view.</summary>
	public void Recenter()
	{
		if (!FindScrollView()) return;
		Vector3 center = ViewCenter();
		Transform closest = null;
		float min = float.MaxValue;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 d = PositionInPanel(t) - center;
			if (!mScrollView.canMoveHorizontally) d.x = 0f;
			if (!mScrollView.canMoveVertically) d.y = 0f;
			d.z = 0f;
			float sqr = d.sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		if (target == null || !FindScrollView()) return;
		UIPanel panel = mScrollView.panel;
		Vector3 offset = PositionInPanel(target) - ViewCenter();
		if (!mScrollView.canMoveHorizontally) offset.x = 0f;
		if (!mScrollView.canMoveVertically) offset.y = 0f;
		offset.z = 0f;

		mCenteredObject = target.gameObject;
		SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, springStrength).onFinished = onFinished;
		if (onCenter != null) onCenter(mCenteredObject);
	}

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView == null) return false;
			mScrollView.centerOnChild = this;
		}
		return true;
	}

	/// <summary>The middle of what the panel shows, in the panel's own space.</summary>
	Vector3 ViewCenter()
	{
		UIPanel panel = mScrollView.panel;
		Vector2 c = panel.clipCenter + panel.clipOffset;
		return new Vector3(c.x, c.y, 0f);
	}

	/// <summary>The target's local positions added up to the panel.</summary>
	Vector3 PositionInPanel(Transform target)
	{
		Transform panelTrans = mScrollView.panel.transform;
		Vector3 pos = Vector3.zero;
		for (Transform t = target; t != null && t != panelTrans; t = t.parent) pos += t.localPosition;
		return pos;
	}
}

/// <summary>Springs a panel (and its scroll view) to a local position, then calls onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = strength > 0f ? Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime)) : target;
		bool done = false;
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			done = true;
		}
		Move(after - before);
		if (done && onFinished != null)
		{
			current = this;
			onFinished();
			current = null;
		}
	}

	void Move(Vector3 offset)
	{
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null)
		{
			sv.MoveRelative(offset);
			return;
		}
		transform.localPosition += offset;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			panel.clipOffset = co;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
