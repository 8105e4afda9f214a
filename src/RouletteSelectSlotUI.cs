/*
 * Fills one roulette selection slot from a Roulette.RouletteData. Apply stores the data, then runs
 * each Set step, and each step reads the stored type to choose the title colour and text, the
 * premium effect, the first prize item, the ticket count and icon, the event line and the
 * free-spin group. Init must run before Apply, because it writes the four fixed labels and the
 * event step may overwrite label 0. For a gold slot with no free spins left, a coroutine redraws
 * the wait time every second. Clicks play a sound and pass the slot's type to the callback the
 * owner assigned.
 */
using System.Collections;
using UnityEngine;

public class RouletteSelectSlotUI : UIBase
{
    [SerializeField]
    private UISprite sprite_MainTitleBG;
    [SerializeField]
    private UILabel label_MainTitle;

    [SerializeField]
    private Unit.StringUIs unit_Strings;

    [SerializeField]
    private Unit.ItemUnitUI itemUI;

    [SerializeField]
    private GameObject goPremiumEffect;

    // Event Info Group
    [SerializeField]
    private GameObject goEventGroup;

    // Free Info
    [SerializeField]
    private GameObject goFreeGroup;
    [SerializeField]
    private GameObject goFreeUseGroup;
    [SerializeField]
    private GameObject goNonFreeUseGroup;
    [SerializeField]
    private UILabel label_FreeRemainTime;

    // Ticket Info
    [SerializeField]
    private UISprite sprite_ConsumeItemIcon;
    [SerializeField]
    private UILabel label_ConsumeItemValue;

    // Callback Function
    public System.Action<Roulette.eType> onClickRouletteItem;
    public System.Action<Roulette.eType> onClickRouletteItemView;

    // Private Field
    private Roulette.RouletteData rouletteData;

    /// <summary>
    /// Reads through the stored data, so it is only usable after Apply has stored a non-null value
    /// and before Clear resets it.
    /// </summary>
    Roulette.eType rouletteType { get { return rouletteData.type; } }

    RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }

    // UIBase Override
    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(unit_Strings, 0, 936103);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 936104);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 936108);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 936107);
    }

    public override void Clear() { rouletteData = null; }

    // Public Function
    public void Apply(Roulette.RouletteData data)
    {
        // A null argument keeps any previously stored data and leaves every widget as it was.
        if (null == data)
            return;

        rouletteData = data;

        SetMainTitle();
        SetEffectPremium();
        SetMainItemGroup();

        SetConsumeItemGroup();

        SetEventInfo();
        SetFreeInfo();
    }

    // Private Function
    void SetMainTitle()
    {
        var type = rouletteType;

        // Types other than GOLD and CASH leave the title colour and text unchanged.
        if (Roulette.eType.GOLD == type)
        {
            UIUtil.SetColor(sprite_MainTitleBG, CustomColor.Color_10);
            UIUtil.SetLabel(label_MainTitle, 936101);
        }
        else if (Roulette.eType.CASH == type)
        {
            UIUtil.SetColor(sprite_MainTitleBG, CustomColor.Color_21);
            UIUtil.SetLabel(label_MainTitle, 936102);
        }
    }
    void SetMainItemGroup()
    {
        // Only the first entry is shown; an empty array or a null first entry leaves the item
        // widget as it was.
        if (0 == rouletteData.items.Length)
            return;

        var item = rouletteData.items[0];
        if (null == item)
            return;

        if (null != itemUI)
        {
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
            itemUI.SetToolTip(null);
            itemUI.Apply(new ItemUnit(item.itemID, item.itemCount));
        }
    }
    void SetConsumeItemGroup()
    {
        UIUtil.SetLabel(label_ConsumeItemValue, Roulette.App.Utility.GetTicketCount(rouletteType).ToString());
        UIUtil.SetSprite(sprite_ConsumeItemIcon, Roulette.App.Utility.GetTicketIcon(rouletteType));
    }
    void SetEffectPremium()
    {
        UIUtil.SetActive(goPremiumEffect, (Roulette.eType.CASH == rouletteType));
    }
    void SetEventInfo()
    {
        UIUtil.SetActive(goEventGroup, rouletteMgr.isEventValue);

        // Checked after SetActive, so the label changes only while the group is shown; an event
        // value of 1 uses a fixed string, and any other value formats in this type's event rate,
        // replacing the text Init put in label 0.
        if (goEventGroup.activeSelf)
            Unit.StringUIs.SetLabel(unit_Strings, 0, rouletteMgr.eventValue != 1
                ? Manage.Utility.GetStringFormat(936138, rouletteMgr.GetRouletteEventRate(rouletteType))
                : Manage.Utility.GetString(936137));
    }
    void SetFreeInfo()
    {
        // Only GOLD slots show free-spin information; every other type hides the whole group.
        if (rouletteType != Roulette.eType.GOLD)
        {
            UIUtil.SetActive(goFreeGroup, false);
            return;
        }

        UIUtil.SetActive(goFreeGroup, true);

        // A positive free count shows the use group; zero or less shows the wait group and starts
        // the countdown.
        if (0 < rouletteMgr.freeRouletteCount)
        {
            UIUtil.SetActive(goFreeUseGroup, true);
            UIUtil.SetActive(goNonFreeUseGroup, false);
        }
        else
        {
            UIUtil.SetActive(goFreeUseGroup, false);
            UIUtil.SetActive(goNonFreeUseGroup, true);
            StartCoroutine("Refresh_FreeRemainTime");
        }
    }

    IEnumerator Refresh_FreeRemainTime()
    {
        // One wait object is reused for every one-second pause.
        WaitForSeconds waittime = new WaitForSeconds(1.0f);

        while (true)
        {
            // The check comes before the label update, so once the time reaches zero the loop ends
            // and the label keeps the last value drawn.
            if (0 >= rouletteMgr.remainTime.totalSeconds)
                break;

            var strRemainTime = Manage.Utility.GetStringFormat(936106
                , rouletteMgr.remainTime.hours
                , rouletteMgr.remainTime.minutes
                , rouletteMgr.remainTime.seconds);
            UIUtil.SetLabel(label_FreeRemainTime, strRemainTime);

            yield return waittime;
        }
    }

    // UI Event
    public void OnClickRouletteItem()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickRouletteItem)
            onClickRouletteItem(rouletteType);
    }
    public void OnClickRouletteItemView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickRouletteItemView)
            onClickRouletteItemView(rouletteType);
    }
}
