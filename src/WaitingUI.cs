/*
 * Shows a shared waiting indicator with optional text and counts how many callers asked for it, so
 * it hides only after the last of them is done. Init looks up a child label named WaitingText when
 * none is assigned and zeroes the counter, and Clear zeroes it too. The static Active goes through
 * SetActive without force, while Break forces the indicator off and drops every pending request.
 */
using UnityEngine;

public class WaitingUI : UIBase
{
    public static WaitingUI main { get; set; }

    //============================================================================
    // 変数
    // 
    [SerializeField] private UILabel uiText;
    private int activeCount = 0;

    //============================================================================
    // その他コールバック
    // 
    public override void Init()
    {
        base.Init();
        if (null == uiText)
            uiText = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "WaitingText");
        activeCount = 0;
    }
    public override void Clear()
    {
        activeCount = 0;
        base.Clear();
    }

    public override bool Shuts() { return true; }

    //============================================================================
    // テキスト設定
    // 
    public void SetText(string text = null)
    {
        if (null == uiText)
            return;
        uiText.text = text;
    }

    //============================================================================
    // アクティブ
    // 
    public void SetActive(bool value, bool force)
    {
        LOG("SetActive:{0} force:{1} activeCount:{2}", value, force, activeCount);
        // Force skips counting: the counter drops to zero and the value is applied directly.
        if (force)
        {
            activeCount = 0;
        }
        else if (value)
        {
            // Two show requests raise the count to 2 but show the panel once; the first hide
            // lowers it to 1 and keeps it shown, the second lowers it to 0 and hides it.
            activeCount++;
            if (isActive)
                return;
        }
        else
        {
            // A hide request while already inactive leaves the counter alone and falls through to
            // the base hide.
            if (isActive)
            {
                activeCount--;
                if (0 < activeCount)
                    return;
            }
        }

        base.SetActive(value);
    }

    private void LOG(string format, params object[] args)
    {
    }

    //============================================================================
    // 静的メンバー
    // 
    static public void Active(bool value = true, string text = null)
    {
        if (null == main)
            return;
        // Text is replaced on every call, including hide calls, before the counter decides
        // visibility, so Active(false) with no text clears the label even if the indicator stays
        // up.
        main.SetText(text);
        main.SetActive(value, false);
    }

    static public void Break()
    {
        if (null == main)
            return;
        main.SetActive(false, true);
    }
}
