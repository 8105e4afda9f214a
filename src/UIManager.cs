using UnityEngine;

/// <summary>
/// A screen that holds panels in numbered slots (NewBases). Active makes or shows the panel of a
/// slot, Inactive hides it, Remove destroys it. Back asks the shown panels, the last slot first.
/// uiMainMgr is the main UI root (MainUI) that holds the app's screens.
/// </summary>
public class UIManager : UIBase
{
	public static UIManager uiMainMgr { get; protected set; }

	public static UIManager Inst
	{
		get { return uiMainMgr; }
	}

	[SerializeField]
	public Camera uiCamera;

	private UIBase[] bases = new UIBase[0];

	//------------------------------------------------------------
	// Objects.
	//------------------------------------------------------------
	/// <summary>
	/// The prefab of resc, not instantiated.
	/// </summary>
	public static GameObject LoadOBJ(UIResc resc)
	{
		GameObject prefab = resc.GetObject();
		if (prefab == null)
			Debug.LogErrorFormat("LoadOBJ: no prefab {0}", resc.uiName);
		return prefab;
	}

	/// <summary>
	/// A new copy of the prefab of resc, at the root.
	/// </summary>
	public static GameObject MakeOBJ(UIResc resc)
	{
		GameObject prefab = LoadOBJ(resc);
		if (prefab == null)
			return null;
		return Attach(null, prefab);
	}

	/// <summary>
	/// Instantiates prefab under parent, keeping its local placement, and shows it.
	/// </summary>
	public static GameObject Attach(GameObject parent, GameObject prefab)
	{
		GameObject go = Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
			GameObjectUtil.AttachObject(parent, go);
		if (go.activeSelf == false)
			go.SetActive(true);
		return go;
	}

	public string GetTextFormat(int stringID)
	{
		return Manage.Utility.GetString(stringID);
	}

	//------------------------------------------------------------
	// Slots.
	//------------------------------------------------------------
	/// <summary>
	/// Makes count empty slots. Panels already held are destroyed.
	/// </summary>
	public void NewBases(int count)
	{
		RemoveAll();
		bases = new UIBase[count];
	}

	public override void Clear()
	{
		RemoveAll();
		base.Clear();
	}

	/// <summary>
	/// Shows the panel of slot index, making it from resc under parent (this object when null) and
	/// running its Init the first time. bDirty makes it anew even when the slot holds one.
	/// </summary>
	public T Active<T>(int index, UIResc resc, GameObject parent = null, bool bDirty = false, bool bCacheRenderTexuture = false) where T : UIBase
	{
		if (IsSlot(index) == false)
			return null;

		if (bDirty)
			Remove(index);

		UIBase ui = bases[index];
		if (ui == null)
		{
			ui = MakeUI<T>(parent != null ? parent : gameObject, resc);
			if (ui == null)
				return null;
			bases[index] = ui;
		}

		ui.SetActive(true);
		return ui as T;
	}

	/// <summary>
	/// Puts an object already under this screen into slot index and runs its Init.
	/// </summary>
	public T Add<T>(int index, GameObject go, GameObject parent = null, bool active = true) where T : UIBase
	{
		if (IsSlot(index) == false || go == null)
			return null;

		T ui = go.GetComponent<T>();
		if (ui == null)
			return null;

		if (parent != null)
			GameObjectUtil.AttachObject(parent, go);
		bases[index] = ui;
		ui.Init();
		ui.SetActive(active);
		return ui;
	}

	/// <summary>
	/// Hides the panel of slot index and returns it (null when the slot is empty).
	/// </summary>
	public T Inactive<T>(int index) where T : UIBase
	{
		UIBase ui = At<UIBase>(index);
		if (ui == null)
			return null;
		ui.SetActive(false);
		return ui as T;
	}

	public T At<T>(int index) where T : UIBase
	{
		if (IsSlot(index) == false)
			return null;
		return bases[index] as T;
	}

	public UIBase At(int index)
	{
		return At<UIBase>(index);
	}

	/// <summary>
	/// Clears and destroys the panel of slot index.
	/// </summary>
	public void Remove(int index)
	{
		if (IsSlot(index) == false)
			return;
		UIBase ui = bases[index];
		bases[index] = null;
		RemoveUI(ui);
	}

	/// <summary>
	/// Shows or hides the panel of slot index (nothing when the slot is empty).
	/// </summary>
	public void SetActive(bool value, int index)
	{
		UIBase ui = At<UIBase>(index);
		if (ui != null)
			ui.SetActive(value);
	}

	public void SetActiveAll(bool value)
	{
		for (int i = 0; i < bases.Length; ++i)
		{
			if (bases[i] != null)
				bases[i].SetActive(value);
		}
	}

	/// <summary>
	/// Asks the shown panels, the last slot first; the first that handles the back ends it.
	/// </summary>
	public override bool Shuts()
	{
		for (int i = bases.Length - 1; i >= 0; --i)
		{
			UIBase ui = bases[i];
			if (ui != null && ui.isActive && ui.Shuts())
				return true;
		}
		return base.Shuts();
	}

	private void RemoveAll()
	{
		for (int i = 0; i < bases.Length; ++i)
			Remove(i);
	}

	private bool IsSlot(int index)
	{
		if (index < 0 || index >= bases.Length)
		{
			Debug.LogErrorFormat("{0}: no slot {1} of {2}", name, index, bases.Length);
			return false;
		}
		return true;
	}
}
