/*
 * Describes an equipment or item event by its type byte, raw value and remaining seconds, and
 * starts a timer at construction that decides whether the event is still active.
 */
using System;
using UnityEngine;
using DG.Tweening;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Synergy;
using Random2 = System.Random;


/// <summary>
/// 장비, 약정보
/// </summary>
public class EquipEventInfo
{
    public byte eventType = 0;
    public int eventValue = 0;
    public int remainSecond = 0;
    /// <summary>
    /// Integer division by 100, so an eventValue of 250 reads as 2, and setting 3 stores 300.
    /// </summary>
    public int eventAmount { get { return eventValue == 0 ? 0 : eventValue / 100; } set { eventValue = value * 100; } }                     //출력용 레어교환확률
    public ExpireTimer expireTimer = new ExpireTimer();
    public bool isEvent { get { return !expireTimer.isExpire; } }

    public EquipEventInfo(byte evType, int evValue, int _remainSecond)
    {
        eventType = evType;
        eventValue = evValue;
        remainSecond = _remainSecond;
        expireTimer.Active(_remainSecond);
    }
}
