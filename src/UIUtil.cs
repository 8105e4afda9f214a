using UnityEngine;

/// <summary>
/// Null-safe helpers the screens use to fill their widgets: each call with a missing widget does
/// nothing. A string id is shown as its text from the string table.
/// </summary>
public static class UIUtil
{
	//------------------------------------------------------------
	// Label.
	//------------------------------------------------------------
	public static void SetLabel(UILabel label, string text)
	{
		if (label == null)
			return;
		label.text = text;
	}

	public static void SetLabel(UILabel label, string text, Color color)
	{
		if (label == null)
			return;
		label.text = text;
		label.color = color;
	}

	/// <summary>
	/// A UIColor argument: a null one leaves the label's colour as it is. (Generic so that a bare
	/// null still goes to the overloads above.)
	/// </summary>
	public static void SetLabel<T>(UILabel label, string text, T color) where T : UIColor
	{
		SetLabel(label, text, color != null ? (Color?)color : null);
	}

	public static void SetLabel<T>(UILabel label, int stringID, T color) where T : UIColor
	{
		SetLabel<T>(label, GetText(stringID), color);
	}

	public static void SetLabel(this UILabel label, int stringID)
	{
		SetLabel(label, GetText(stringID));
	}

	/// <summary>
	/// With args the id's text is a format filled with them.
	/// </summary>
	public static void SetLabel(UILabel label, int stringID, params object[] args)
	{
		if (args == null || args.Length == 0)
			SetLabel(label, GetText(stringID));
		else
			SetLabel(label, Manage.Utility.GetStringFormat(stringID, args));
	}

	public static void SetLabel(UILabel label, int stringID, Color color)
	{
		SetLabel(label, GetText(stringID), color);
	}

	/// <summary>
	/// The label named childName under parent.
	/// </summary>
	public static void SetLabel(Transform parent, string childName, string text)
	{
		SetLabel(GameObjectUtil.FindChildComponentByName<UILabel>(parent, childName), text);
	}

	public static void SetLabel(Transform parent, string childName, string text, Color color)
	{
		SetLabel(GameObjectUtil.FindChildComponentByName<UILabel>(parent, childName), text, color);
	}

	public static void SetLabel(Transform parent, string childName, int stringID)
	{
		SetLabel(parent, childName, GetText(stringID));
	}

	public static void SetLabel(GameObject parent, string childName, string text)
	{
		SetLabel(parent != null ? parent.transform : null, childName, text);
	}

	public static void SetLabel(GameObject parent, string childName, string text, Color color)
	{
		SetLabel(parent != null ? parent.transform : null, childName, text, color);
	}

	public static void SetLabel(GameObject parent, string childName, int stringID)
	{
		SetLabel(parent != null ? parent.transform : null, childName, GetText(stringID));
	}

	public static void SetLabel(Component parent, string childName, int stringID, Color? color)
	{
		SetLabel(GameObjectUtil.FindChildComponentByName<UILabel>(parent != null ? parent.transform : null, childName), GetText(stringID), color);
	}

	/// <summary>
	/// Also the label's own call: label.SetLabel(text, colour). A null colour leaves the label's
	/// colour as it is.
	/// </summary>
	public static void SetLabel(this UILabel label, string text, Color? color = null)
	{
		if (label == null)
			return;
		label.text = text;
		if (color.HasValue)
			label.color = color.Value;
	}

	/// <summary>
	/// Sets text that is already localized.
	/// </summary>
	public static void SetTextLocalize(this UILabel label, string text)
	{
		SetLabel(label, text);
	}

	static string GetText(int stringID)
	{
		return Manage.Utility.GetString(stringID);
	}

	//------------------------------------------------------------
	// Active / enable.
	//------------------------------------------------------------
	public static void SetActive(GameObject go, bool enable)
	{
		if (go == null)
			return;
		if (go.activeSelf != enable)
			go.SetActive(enable);
	}

	/// <summary>
	/// Without a value the widget is shown.
	/// </summary>
	public static void SetActive(Component comp, bool active = true)
	{
		if (comp == null)
			return;
		SetActive(comp.gameObject, active);
	}

	/// <summary>
	/// A widget's own call: sprite.SetActive(false).
	/// </summary>
	public static void SetActive(this UIWidget widget, bool active)
	{
		SetActive((Component)widget, active);
	}

	/// <summary>
	/// A screen shows or hides through its own SetActive.
	/// </summary>
	public static void SetActive(UIBase ui, bool value)
	{
		if (ui == null)
			return;
		ui.SetActive(value);
	}

	public static void SetEnable(Behaviour comp, bool value)
	{
		if (comp == null)
			return;
		comp.enabled = value;
	}

	public static bool IsNull(Object obj)
	{
		return obj == null;
	}

	/// <summary>
	/// Whether the pointer is over a UI widget (the last NGUI raycast hit one).
	/// </summary>
	public static bool IsOverUI()
	{
		return UICamera.hoveredObject != null;
	}

	//------------------------------------------------------------
	// Color / sprite / texture.
	//------------------------------------------------------------
	public static void SetColor(UIWidget widget, Color color)
	{
		if (widget == null)
			return;
		widget.color = color;
	}

	/// <summary>
	/// Only the alpha changes.
	/// </summary>
	public static void SetColor(UIWidget widget, float alpha)
	{
		if (widget == null)
			return;
		widget.alpha = alpha;
	}

	public static void SetColor(UIWidget widget, float r, float g, float b, float a)
	{
		SetColor(widget, new Color(r, g, b, a));
	}

	public static void SetSprite(this UISprite sprite, string spriteName, bool makePixelPerfect = false)
	{
		if (sprite == null)
			return;
		sprite.spriteName = spriteName;
		if (makePixelPerfect)
			sprite.MakePixelPerfect();
	}

	public static void SetTexture(UITexture texture, Texture tex, bool makePixelPerfect = false)
	{
		if (texture == null)
			return;
		texture.mainTexture = tex;
		if (makePixelPerfect)
			texture.MakePixelPerfect();
	}

	/// <summary>
	/// The texture of that resource name (nothing when none is there).
	/// </summary>
	public static void SetTexture(UITexture texture, string textureName, bool makePixelPerfect = false)
	{
		if (texture == null)
			return;
		SetTexture(texture, string.IsNullOrEmpty(textureName) ? null : Resources.Load<Texture>(textureName), makePixelPerfect);
	}

	public static void MarkAsChanged(UIWidget widget)
	{
		if (widget == null)
			return;
		widget.MarkAsChanged();
	}

	/// <summary>
	/// Every widget under the object is redrawn.
	/// </summary>
	public static void MarkAsChanged(Component comp)
	{
		if (comp == null)
			return;
		foreach (UIWidget widget in comp.GetComponentsInChildren<UIWidget>(true))
			widget.MarkAsChanged();
	}

	//------------------------------------------------------------
	// Button / toggle / progress.
	//------------------------------------------------------------
	public static void SetButtonEnable(UIButton button, bool enable)
	{
		if (button == null)
			return;
		button.isEnabled = enable;
	}

	public static void SetButtonEnable(UIButton button, bool enable, int stringID)
	{
		SetButton(button, enable, GetText(stringID));
	}

	/// <summary>
	/// A null text or colour leaves the label's as it is.
	/// </summary>
	public static void SetButtonEnable(UIButton button, bool enable, string text, Color? color)
	{
		if (button == null)
			return;
		button.isEnabled = enable;
		if (text != null)
			SetLabel(GameObjectUtil.FindChildInComponent<UILabel>(button.transform), text, color);
	}

	/// <summary>
	/// The UIButton on the object.
	/// </summary>
	public static void SetButtonEnable(GameObject go, bool enable, string text, Color? color)
	{
		SetButtonEnable(go != null ? go.GetComponent<UIButton>() : null, enable, text, color);
	}

	public static void SetButton(UIButton button, bool enable)
	{
		SetButtonEnable(button, enable);
	}

	/// <summary>
	/// Enables the button and writes text on its label.
	/// </summary>
	public static void SetButton(UIButton button, bool enable, string text)
	{
		if (button == null)
			return;
		button.isEnabled = enable;
		SetLabel(GameObjectUtil.FindChildInComponent<UILabel>(button.transform), text);
	}

	/// <summary>
	/// A UIColor argument: a null one leaves the label's colour as it is.
	/// </summary>
	public static void SetButton<T>(UIButton button, bool enable, string text, T color) where T : UIColor
	{
		if (color != null)
			SetButton(button, enable, text, (Color)color);
		else
			SetButton(button, enable, text);
	}

	public static void SetButton(UIButton button, bool enable, string text, Color color)
	{
		if (button == null)
			return;
		button.isEnabled = enable;
		SetLabel(GameObjectUtil.FindChildInComponent<UILabel>(button.transform), text, color);
	}

	public static void SetButton(UIButton button, bool enable, string text, Color? color)
	{
		SetButtonEnable(button, enable, text, color);
	}

	public static void SetButton(UIButton button, bool enable, int stringID, params object[] args)
	{
		if (args == null || args.Length == 0)
			SetButton(button, enable, GetText(stringID));
		else
			SetButton(button, enable, Manage.Utility.GetStringFormat(stringID, args));
	}

	public static void SetButton(UIButton button, bool enable, int stringID, Color color)
	{
		SetButton(button, enable, GetText(stringID), color);
	}

	/// <summary>
	/// Enables the toggle and writes text on its label.
	/// </summary>
	public static void SetToggle(UIToggle toggle, bool enable, string text)
	{
		if (toggle == null)
			return;
		toggle.enabled = enable;
		SetLabel(GameObjectUtil.FindChildInComponent<UILabel>(toggle.transform), text);
	}

	public static void SetToggle(UIToggle toggle, bool enable, int stringID)
	{
		SetToggle(toggle, enable, GetText(stringID));
	}

	/// <summary>
	/// Enables the toggle and sets whether it is checked.
	/// </summary>
	public static void SetToggle(UIToggle toggle, bool enable, bool value)
	{
		if (toggle == null)
			return;
		toggle.enabled = enable;
		toggle.value = value;
	}

	public static void SetToggle(UIToggle toggle, bool value)
	{
		if (toggle == null)
			return;
		toggle.value = value;
	}

	public static void SetToggleEx(UIToggle toggle, bool enable, bool value)
	{
		SetToggle(toggle, enable, value);
	}

	/// <summary>
	/// The value is kept within 0 to 1; enabled turns the bar on or off.
	/// </summary>
	public static void SetProgressBar(UIProgressBar bar, float value, bool enabled = true)
	{
		if (bar == null)
			return;
		bar.value = Mathf.Clamp01(value);
		bar.enabled = enabled;
	}

	//------------------------------------------------------------
	// Prefab.
	//------------------------------------------------------------
	/// <summary>
	/// The T under root; the first time, a copy of prefab is put under root. With init a new
	/// screen's Init runs.
	/// </summary>
	public static T GetPrefab<T>(this GameObject root, GameObject prefab, bool init = true) where T : Component
	{
		if (root == null)
			return null;

		T found = root.GetComponentInChildren<T>(true);
		if (found != null)
			return found;

		if (prefab == null)
			return null;

		GameObject go = UIManager.Attach(root, prefab);
		T comp = go.GetComponent<T>();
		if (comp == null)
			return null;
		UIBase ui = comp as UIBase;
		if (init && ui != null)
			ui.Init();
		return comp;
	}

	public static T GetPrefab<T>(GameObject root, UIResc resc, bool init = true) where T : Component
	{
		if (root == null)
			return null;
		T found = root.GetComponentInChildren<T>(true);
		if (found != null)
			return found;
		return GetPrefab<T>(root, resc.GetObject(), init);
	}

	public static T GetPrefab<T>(this GameObject root, Component prefab, bool init = true) where T : Component
	{
		return GetPrefab<T>(root, prefab != null ? prefab.gameObject : null, init);
	}

	/// <summary>
	/// The copy of prefab under root, made the first time (found by the prefab's name after).
	/// </summary>
	public static GameObject GetPrefab(GameObject root, GameObject prefab, bool init = true)
	{
		if (root == null || prefab == null)
			return null;

		GameObject found = GameObjectUtil.FindChildByName(root, prefab.name);
		if (found != null)
			return found;
		return UIManager.Attach(root, prefab);
	}
}
