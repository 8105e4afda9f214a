/*
 * Wraps a panel in a shared small-box frame loaded from Resources. In Awake, SmallBoxBaseFrameUI
 * instantiates the frame prefab, adds its serialized CloseEvent to the frame's onClose list, sets
 * the title from a string ID and attaches the frame under its own object. The frame's OnClose,
 * wired from NGUI, runs every registered delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmallBoxBaseFrameRC : MonoBehaviour
{
    public UILabel Title;    

    [HideInInspector]
    public List<EventDelegate> onClose = new List<EventDelegate>();

    #region MonoBehaviour
    void Awake()
    {

    }

    void Start() {
        // Gives this frame's own UIPanel the depth of the nearest panel above its parent, so it
        // draws on the same layer. This requires a UIPanel on this object.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(this.transform.parent.gameObject);
        if (panel != null) {
            this.GetComponent<UIPanel>().depth = panel.depth;
        }
    }
    #endregion MonoBehaviour


    #region NGUIMethod
    public void OnClose()
    {
        EventDelegate.Execute(onClose);
    }
    #endregion NGUIMethod
}

public class SmallBoxBaseFrameUI : MonoBehaviour
{
    [SerializeField]
    private EventDelegate CloseEvent;   

    public UILabel Title
    {
        get { return BaseFrameRC.Title; }
    }
    private SmallBoxBaseFrameRC BaseFrameRC;

    [SerializeField]    
    int titleStringID = 0;

    #region MonoBehaviour
    void Awake()
    {
        Load();
    }
    #endregion MonoBehaviour

    private void Load()
    {
        if (BaseFrameRC == null)
        {            
            BaseFrameRC = (Instantiate(Resources.Load(Define.ResourcesFrameUIPath + "SmallBoxBaseFrame")) as GameObject).GetComponent<SmallBoxBaseFrameRC>();
            BaseFrameRC.onClose.Add(CloseEvent);
            UIUtil.SetLabel(Title, titleStringID);
            GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);
        }
    }

    /// <summary>
    /// Only stores the ID, because Load has already run in Awake; the label changes when
    /// RefreshTitleString is called.
    /// </summary>
    public void SetTitleStringID(int stringID)
    {
        titleStringID = stringID;
    }

    public void SetTitleString(string title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }
    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }

    public void RefreshTitleString()
    {
        UIUtil.SetLabel(BaseFrameRC.Title, titleStringID);
    }
}
