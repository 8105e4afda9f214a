/*
 * Describes a UI prefab by name, by a direct UIBase reference, or both. GetObject resolves it to a
 * GameObject, trying the reference first, then Resources, then AssetLoader when isResc is set.
 */
using UnityEngine;
using System;

[Serializable]
public struct UIResc
{
    public string   uiName;
    public UIBase   uiBase;
    public bool     isResc;

    public UIResc(string name) : this(name, null, true) { }
    public UIResc(int id) : this(NewResource.GetName(id)) { }
    public UIResc(int id, bool resc) : this(NewResource.GetName(id), resc) { }
    public UIResc(UIBase objt) : this(objt.name, objt, true) { }
    public UIResc(string name, UIBase objt) : this(name, objt, true) { }
    public UIResc(string name, bool resc): this(name, null, resc) { }
    public UIResc(UIBase objt, bool resc) : this(objt.name, objt, resc) { }
    public UIResc(string name, UIBase objt, bool resc)
    {
        uiName = name;
        uiBase = objt;
        isResc = resc;
    }

    public bool isValid
    {
        // Either a name or a reference is enough.
        get { return !string.IsNullOrEmpty(uiName) || uiBase != null; }
    }

    public GameObject GetObject()
    {
        GameObject ui = null;
        if (uiBase != null)
        {
            ui = uiBase.gameObject;
            return ui;
        }

        if (string.IsNullOrEmpty(uiName))
        {
            Debug.LogErrorFormat("uiName is empty", uiName);
            return null;
        }

        ui = Resources.Load(uiName) as GameObject;
        // isResc only gates the AssetLoader fallback, which is tried after Resources.
        if (ui == null && true == isResc)
            ui = AssetLoader.LoadAsset<GameObject>(uiName);
        if (ui == null)
            return null;

        // Caches the UIBase found on the loaded object, so later calls on this same value skip
        // loading.
        uiBase = ui.GetComponent<UIBase>();
        return ui;
    }
}
