/*
 * Shows the waiting counts for the daily, achievement and collection tabs and turns each lobby
 * button into a request to move to a mission sub-scene. The owner fills the counts through Refresh
 * and listens on onMove. Every button first plays the confirm sound.
 */
using UnityEngine;

/// <summary>
/// The mission lobby screen: a button a screen with the count of what waits there.
/// </summary>
public class MissionLobbyUI : UIBase
{
#pragma warning disable 0649
    [SerializeField] private UILabel label_Daily;
    [SerializeField] private UILabel label_Achievement;
    [SerializeField] private UILabel label_Collection;
#pragma warning restore 0649

    /// <summary>
    /// Set by the owner. It may be null, and then a press only plays the sound.
    /// </summary>
    public System.Action<MissionSubScene.Type> onMove;

    public void Refresh(int daily, int achievement, int collection)
    {
        UIUtil.SetLabel(label_Daily, daily.ToString());
        UIUtil.SetLabel(label_Achievement, achievement.ToString());
        UIUtil.SetLabel(label_Collection, collection.ToString());
    }

    /// <summary>
    /// The daily button maps to the Mission sub-scene type.
    /// </summary>
    public void OnDailyMission()    { Move(MissionSubScene.Type.Mission); }
    public void OnAchievement()     { Move(MissionSubScene.Type.Achievement); }
    public void OnCollection()      { Move(MissionSubScene.Type.Collection); }
    public void OnClubMission()     { Move(MissionSubScene.Type.ClubMission); }
    public void OnTrophyRoom()      { Move(MissionSubScene.Type.TrophyRoom); }

    void Move(MissionSubScene.Type type)
    {
        // The sound plays before the null check, so it is heard even when no listener is set.
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onMove != null)
            onMove(type);
    }
}
