/*
 * Frame for middle-sized boxes: at Start it copies its enclosing UIPanel's depth onto its own
 * panel, and it forwards the close action to whatever delegates are in onClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiddleBoxBaseFrameRC : MonoBehaviour
{
    #region Prefab
    public UILabel label_Title;
    #endregion // Prefav

    #region Events

    [HideInInspector]
    public List<EventDelegate> onClose = new List<EventDelegate>();

    #endregion // Events

    #region Messages
    private void Awake()
    {
    }

    private void Start()
    {
        // The search starts at transform.parent, so the frame must have a parent when Start runs.
        UIPanel parent = NGUITools.FindInParents<UIPanel>(this.transform.parent.gameObject);
        if (parent != null)
        {
            gameObject.GetComponent<UIPanel>().depth = parent.depth;
        }
    }
    #endregion // Messages

    #region Methods
    /// <summary>
    /// 閉じるボタン押下
    /// </summary>
    public void OnClose()
    {
        EventDelegate.Execute(onClose);
    }
    #endregion // Methods
}
