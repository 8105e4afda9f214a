/*
 * Plays a visual effect on its own UI panel and removes it after a time. Create builds the host
 * object with this component and a panel at the given depth but does not assign main, and the
 * static Active and Break work only once main is set. Active loads the effect and starts a timer
 * whose end calls OnBreak, the same method Break calls directly.
 */
using System;
using UnityEngine;

public class ImageFxUI : UIBase
{
    private GameObject goImageFx;
    private Action onEvent = null;

    static public ImageFxUI main { get; set; }

    static public GameObject Create(int depth)
    {
        GameObject go = new GameObject("ImageFx");
        go.AddComponent<ImageFxUI>();
        UIPanel panel = go.AddComponent<UIPanel>();
        if (null != panel)
            panel.depth = depth;
        return go;
    }

    /// <summary>
    /// Returns false without starting a timer when main is unset or the effect cannot be loaded or
    /// attached. A negative activeTime, including the default -1, uses the table value divided by
    /// 1000, so 2500 gives 2.5 seconds; zero is passed as is.
    /// </summary>
    static public bool Active(UIResc rcImageFx, float activeTime = -1, Action onEvent = null)
    {
        if (null != main)
        {
            if(main.SetImageFx(rcImageFx))
            {
                main.SetActiveTime(activeTime < 0 ? GameCommonTBL.GetData(GameCommonData.POPUP_CLOSE_MAX) / 1000f : activeTime, onEvent);
                return true;
            }
        }
        return false;
    }

    static public void Break()
    {
        if (null != main)
            main.OnBreak();
    }

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts() { return true; }

    public bool SetImageFx(UIResc rcImageFx)
    {
        // Any effect already shown is detached and hidden first, so only the newest stays under
        // this panel.
        if (null != goImageFx)
        {
            goImageFx.transform.parent = null;
            goImageFx.SetActive(false);
            goImageFx = null;
        }
        goImageFx = UIManager.MakeOBJ(rcImageFx);
        if (null == goImageFx)
            return false;
        // If attaching fails, goImageFx still holds the new object, so a later OnBreak detaches
        // and hides it.
        if (false == GameObjectUtil.AttachObjectEx(this.gameObject, goImageFx))
            return false;
        SetActive(true);
        return true;
    }

    public void SetActiveTime(float seconds, Action onEvent = null)
    {
        // Each call replaces the stored callback, so only the latest runs when the effect ends.
        this.onEvent = onEvent;
        InactiveTimer.Active(this.gameObject, seconds, OnBreak);
    }

    public void OnBreak()
    {
        if (null != goImageFx)
        {
            goImageFx.transform.parent = null;
            goImageFx.SetActive(false);
            goImageFx = null;
        }
        // The callback is not cleared here, so a second Break runs it again.
        if (null != onEvent)
            onEvent();
    }
}
