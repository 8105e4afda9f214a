using UnityEngine;

/// <summary>
/// Base of every screen and panel. A screen is made from a prefab (MakeUI / MainUI.ActiveUI),
/// then Init runs once; Clear runs before it is destroyed. Shuts answers the back key: true when
/// the screen handled it (closed itself or swallowed it), false to let it pass on.
/// </summary>
public class UIBase : MonoBehaviour
{
	public const string RESOURCES_COMMON_PATH = "UI/Common/";

	/// <summary>
	/// A screen opened through MainUI with exclusive blocks the back key from the screens beneath it.
	/// </summary>
	public bool isExclusive { get; set; }

	public bool isActive
	{
		get { return gameObject != null && gameObject.activeSelf; }
	}

	public virtual void Init()
	{
	}

	public virtual void Clear()
	{
	}

	public virtual bool Shuts()
	{
		return false;
	}

	public virtual void SetActive(bool active)
	{
		if (gameObject.activeSelf != active)
			gameObject.SetActive(active);
	}

	/// <summary>
	/// Makes a panel from resc under parent and runs its Init. The prefab comes from resc (its
	/// resource name, or the UIBase it names); prefab is used when resc gives nothing.
	/// goMainCamera puts a panel without parent under the main UI root.
	/// </summary>
	public static T MakeUI<T>(GameObject parent, UIResc resc, bool goMainCamera = false, bool exclusive = false) where T : UIBase
	{
		GameObject prefab = resc.GetObject();
		if (prefab == null)
		{
			Debug.LogErrorFormat("MakeUI: no prefab {0}", resc.uiName);
			return null;
		}

		if (parent == null && goMainCamera && UIManager.uiMainMgr != null)
			parent = UIManager.uiMainMgr.gameObject;

		GameObject go = UIManager.Attach(parent, prefab);
		T ui = go.GetComponent<T>();
		if (ui == null)
		{
			Debug.LogErrorFormat("MakeUI: {0} has no {1}", go.name, typeof(T).Name);
			Destroy(go);
			return null;
		}

		ui.isExclusive = exclusive;
		ui.Init();
		return ui;
	}

	public static T MakeUI<T>(GameObject parent, UIResc resc, UIBase prefab) where T : UIBase
	{
		if (prefab != null && resc.uiBase == null)
			resc = new UIResc(resc.uiName, prefab, resc.isResc);
		return MakeUI<T>(parent, resc);
	}

	/// <summary>
	/// Runs Clear and destroys the panel.
	/// </summary>
	public static void RemoveUI(UIBase ui)
	{
		if (ui == null)
			return;
		ui.Clear();
		Destroy(ui.gameObject);
	}
}
