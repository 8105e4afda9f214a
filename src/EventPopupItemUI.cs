/*
 * Shows one event popup entry in a list. It displays the title, sets the toggle state and picks an
 * icon for the event type. A click plays a sound and hands the bound data to the clickEvent
 * subscriber.
 */
using UnityEngine;

public class EventPopupItemUI : MonoBehaviour
{
    public delegate void dgOnClickEventPopup(EventPopupData data);

    private EventPopupData data;

    public EventPopupItemUI.dgOnClickEventPopup clickEvent;
    public UILabel label_Title;
    public UIToggle toggle_btn;
    public UISprite sprite_kind;
    public UISprite sprite_tag;

    public void Adjust(EventPopupData d, bool bActive = false)
    {
        data = d;
        label_Title.SetLabel(data.title, null);
        EventElementType eventType = (EventElementType)data.eventType;
        // Starts hidden; only the three known event types get an icon sprite set below.
        sprite_kind.SetActive(false);
        // optionCanBeNone is raised for this call so the toggle can also be set off inside its
        // group, then restored.
        this.toggle_btn.optionCanBeNone = true;
        this.toggle_btn.Set(bActive, true);
        this.toggle_btn.optionCanBeNone = false;
        switch (eventType)
        {
            case EventElementType.eEvent_Game :
                this.sprite_kind.SetSprite("Common_Icon_01_09_25", true);
                return;
            case EventElementType.eEvent_Cafe:
                this.sprite_kind.SetSprite("Common_Icon_01_09_24", true);
                return;
            case EventElementType.eEvent_WebView:
                this.sprite_kind.SetSprite("Common_Icon_01_09_28", true);
                return;
        }
    }

    /// <summary>
    /// Does nothing beyond the sound if no handler is subscribed.
    /// </summary>
    public void OnClickEvent()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
        if (this.clickEvent != null)
        {
            this.clickEvent(this.data);
        }
    }
}
