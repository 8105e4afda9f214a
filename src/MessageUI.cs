/*
 * Shows a popup message on a shared panel held in the static main. The static Active overloads
 * fill in the text, timing, input block and border on that instance. Each frame, Update hides the
 * panel once hideTimer has expired. A tap hides it only when skipping is allowed and the 0.5 s
 * skipTimer has run out. Both routes go through Inactive, which fires the stored callback once.
 */
using UnityEngine;
using System;

public class MessageUI : UIBase {
    [SerializeField] private UILabel        label_Message;
    [SerializeField] private UISprite       sprite_Block;
    [SerializeField] private UISprite       sprite_Border_Normal;
    [SerializeField] private UISprite       sprite_Border_Alert;
    /// <summary>
    /// One-shot callback that Inactive consumes and clears; Break and the hide in Active do not
    /// invoke it.
    /// </summary>
    private Action                          onEvent = null;
    private bool                            isSkip = true;
    private ExpireTimer                     hideTimer = new ExpireTimer();
    private ExpireTimer                     skipTimer = new ExpireTimer();

	public static MessageUI             main { get; set; }
    
    //============================================================================
    // その他コールバック
    // 
    public override void Init()
    {
        base.Init();
        if (null == label_Message)
            label_Message = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Message");
        if (null == sprite_Block)
            sprite_Block = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "FullscreenBlock");
        if (null == sprite_Border_Normal)
            sprite_Border_Normal = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "black_ALPHA");
    }
    public override void Clear()
    {
        base.Clear();
    }

    //============================================================================
    // 終了時動作
    // 
    public override bool Shuts() { return true; }

    //============================================================================
    // アップデート
    // 
    public void Update()
    {
        // Nothing to time while the panel is hidden, so an expired hideTimer on a hidden panel
        // triggers nothing.
        if (false == isActive)
            return;
        if (false == hideTimer.isExpire)
            return;
        Inactive();
    }
    
    //============================================================================
    // メッセージ
    // 
    public void SetMessage(string message)
    {
        if (null != label_Message)
            label_Message.text = message;
    }

    public void SetActiveTime(float seconds, Action onEvent = null, bool isSkip = true)
    {
        // Each call overwrites both settings, so a new message drops any callback still pending
        // from the previous one.
        this.isSkip = isSkip;
        this.onEvent = onEvent;
        skipTimer.Active(0.5f);        // タップですぐに消えないように
		hideTimer.Active(seconds);
    }

    public void SetActiveBlock(bool value)
    {
        if (null != sprite_Block)
            sprite_Block.gameObject.SetActive(value);
    }

    public void SetBackground(bool alert)
    {
        // The alert border is only honoured when its sprite is assigned; otherwise the normal
        // border shows even for alerts.
        alert = alert && null != sprite_Border_Alert ? true : false;
        if (null != sprite_Border_Alert)
        {
            sprite_Border_Normal.gameObject.SetActive(!alert);
            sprite_Border_Alert.gameObject.SetActive(alert);
        }
        else
        {
            sprite_Border_Normal.gameObject.SetActive(true);
        }
    }

    public void OnClickClose()
    {
        // Both gates must pass: with isSkip false only hideTimer can close the panel.
        if (false == isSkip || false == skipTimer.isExpire)      // 誤タップによる消失を防ぐ
            return;
        Inactive();
    }

    
    //*****************************************************************************
    // 静的操作関数群
    // 
    static public void Active(string message, float activeTime = -1.0f, bool isActiveBlock = true, bool isAlert = false, Action onEvent = null, bool isSkip = true)
    {
		if (null != main)
		{
            main.SetActive(true); 
            main.SetMessage(message);
            // A negative activeTime (the default -1) takes the duration from the common table
            // divided by 1000, so a table value of 3000 gives 3 seconds.
            main.SetActiveTime(activeTime < 0 ? GameCommonTBL.GetData(GameCommonData.POPUP_CLOSE_MAX) / 1000f : activeTime, onEvent, isSkip);
			main.SetActiveBlock(isActiveBlock);
            main.SetBackground(isAlert);
		}
    }

    static public void Active(int message, float activeTime = -1.0f, bool isActiveBlock = true, bool isAlert = false, Action onEvent = null, bool isSkip = true)
    {
        // Resolves the id through Manage.Utility.GetString, then takes the same path as the string
        // overload.
        Active(Manage.Utility.GetString(message), activeTime, isActiveBlock, isAlert, onEvent, isSkip);
    }

    static public void Break()
    {
        if (null != main)
        {
            // Calls SetActive directly rather than Inactive, so the stored onEvent is not invoked
            // and stays until SetActiveTime replaces it.
            main.SetActive(false);
        }
    }
    
    private void Inactive()
    {
        SetActive(false);
        if (null != onEvent)
        {
            // Copying and clearing before the call makes the callback fire at most once. It also
            // keeps a callback that calls Active again from having its new onEvent wiped.
            Action onEvent = this.onEvent; this.onEvent = null;
            onEvent();
        }
    }
}
