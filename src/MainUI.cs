using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main UI root: holds the app's screens by their UI name, in the order they were shown, so
/// the back key reaches the top one first. It is made on first use and lives across scenes; a
/// scene cleans its screens with CleanUIs when it ends.
/// </summary>
public class MainUI : UIManager
{
	class Entry
	{
		public UI key;
		public UIBase ui;
	}

	static MainUI s_main;

	static MainUI main
	{
		get
		{
			if (s_main == null)
			{
				GameObject go = new GameObject("MainUI");
				DontDestroyOnLoad(go);
				s_main = go.AddComponent<MainUI>();
			}
			return s_main;
		}
	}

	// The last one is the top screen.
	List<Entry> screens = new List<Entry>();

	void Awake()
	{
		s_main = this;
		uiMainMgr = this;
		// The root is made here, not in a scene: its camera is NGUI's UI camera, orthographic.
		if (uiCamera != null)
			uiCamera.orthographic = true;

		if (WaitingUI.main == null)
		{
			WaitingUI.main = MakeUI<WaitingUI>(gameObject, new UIResc("WaitingUI"));
			if (WaitingUI.main != null)
				WaitingUI.main.SetActive(false);
		}
		// The app's short notice (MessageUI.Active) lives on the root too.
		if (MessageUI.main == null)
		{
			MessageUI.main = MakeUI<MessageUI>(gameObject, new UIResc("MessageUI"));
			if (MessageUI.main != null)
				MessageUI.main.SetActive(false);
		}
	}

	void OnDestroy()
	{
		if (uiMainMgr == this)
			uiMainMgr = null;
	}

	//------------------------------------------------------------
	// Screens.
	//------------------------------------------------------------
	/// <summary>
	/// Shows the screen named ui and puts it on top. The first time it is made from resc under the
	/// UI root and its Init runs; later calls return the same screen. An exclusive screen is not
	/// the scene's: CleanUIs leaves it (a loading image, an overlay that lives across scenes).
	/// Returns null when resc gives no prefab or the prefab has no T. A screen is always made
	/// active, so its Awake runs as it is made (what bAwakeActive asks for).
	/// </summary>
	public static T ActiveUI<T>(UI ui, UIResc resc = default(UIResc), bool goMainCamera = true, bool exclusive = false, bool bAwakeActive = true) where T : UIBase
	{
		MainUI mgr = main;
		Entry screen = mgr.Find(ui);
		if (screen == null)
		{
			if (resc.isValid == false)
			{
				Debug.LogErrorFormat("MainUI.ActiveUI: {0} is not open and has no resource", ui);
				return null;
			}

			UIBase made = MakeUI<T>(mgr.gameObject, resc, goMainCamera, exclusive);
			if (made == null)
				return null;
			made.name = ui.ToString();

			screen = new Entry();
			screen.key = ui;
			screen.ui = made;
		}
		else
		{
			mgr.screens.Remove(screen);
		}

		mgr.screens.Add(screen);
		screen.ui.SetActive(true);
		return screen.ui as T;
	}

	/// <summary>
	/// Hides the screen named ui (it stays made) and returns it, or null when it is not made.
	/// </summary>
	public static T InactiveUI<T>(UI ui) where T : UIBase
	{
		T found = GetUI<T>(ui);
		if (found != null)
			found.SetActive(false);
		return found;
	}

	public static T GetUI<T>(UI ui) where T : UIBase
	{
		if (s_main == null)
			return null;
		Entry screen = s_main.Find(ui);
		return screen == null ? null : screen.ui as T;
	}

	public static bool IsActiveUI(UI ui)
	{
		UIBase found = GetUI<UIBase>(ui);
		return found != null && found.isActive;
	}

	/// <summary>
	/// Clears and destroys the screen named ui.
	/// </summary>
	public static void RemoveUI(UI ui)
	{
		if (s_main == null)
			return;
		Entry screen = s_main.Find(ui);
		if (screen == null)
			return;
		s_main.screens.Remove(screen);
		UIBase.RemoveUI(screen.ui);
	}

	/// <summary>
	/// Clears and destroys every screen but the exclusive ones, the top one first.
	/// </summary>
	public static void CleanUIs()
	{
		if (s_main == null)
			return;
		s_main.RemoveScreens(false);
	}

	/// <summary>
	/// Clears and destroys every hidden screen.
	/// </summary>
	public static void CleanInactiveUIs()
	{
		if (s_main == null)
			return;
		s_main.RemoveScreens(true);
	}

	/// <summary>
	/// Back goes to the shown screens, the top one first; the first that handles it ends it.
	/// </summary>
	public override bool Shuts()
	{
		for (int i = screens.Count - 1; i >= 0; --i)
		{
			if (i >= screens.Count)
				continue;
			UIBase ui = screens[i].ui;
			if (ui != null && ui.isActive && ui.Shuts())
				return true;
		}
		return false;
	}

	Entry Find(UI ui)
	{
		for (int i = screens.Count - 1; i >= 0; --i)
		{
			// A screen destroyed from outside drops out.
			if (screens[i].ui == null)
			{
				screens.RemoveAt(i);
				continue;
			}
			if (screens[i].key == ui)
				return screens[i];
		}
		return null;
	}

	void RemoveScreens(bool onlyInactive)
	{
		for (int i = screens.Count - 1; i >= 0; --i)
		{
			if (i >= screens.Count)
				continue;
			Entry screen = screens[i];
			if (screen.ui != null)
			{
				if (onlyInactive ? screen.ui.isActive : screen.ui.isExclusive)
					continue;
			}
			screens.RemoveAt(i);
			UIBase.RemoveUI(screen.ui);
		}
	}
}
