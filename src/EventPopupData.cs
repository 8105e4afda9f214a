/*
 * Holds one event popup entry read from a packet. OnClickLink acts on its type: a web-view event
 * opens url and a game event shows the service event screen. A cafe event moves within the app by
 * mainLink and subLink, but only when mainLink is positive. Any other type does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class EventPopupData
{
    public int isupcomming;
    public int index;
    public int eventType;
    public int expireSecond;
    public string title;
    public string desc;
    public int mainLink;
    public int subLink;
    public string url;
    public ExpireTimer expireTimer = new ExpireTimer();
    public void OnClickLink()
    {
        EventElementType eventType = (EventElementType)this.eventType;

        if (eventType == EventElementType.eEvent_WebView)
        {
            Application.OpenURL(url);
            return;
        }

        if (eventType == EventElementType.eEvent_Game)
        {
            Singleton<ServiceModule>.Inst.ShowEvent();
            return;
        }
        if (eventType != EventElementType.eEvent_Cafe)
        {
            return;
        }
        // Cafe events with mainLink 0 or less have no destination.
        if (0 < mainLink)
        {
            AppMove.Action(mainLink, subLink);
        }
    }
}
