/*
 * Maps each mission sub-scene type to its screen. Init prepares six bases before the shared base
 * setup, then refreshes the optional scene unit. ActiveUI and InActiveUI switch over the same six
 * types, and each one uses the enum value cast to int as the slot key. ActiveUI also loads a
 * resource path under UI/Mission. Sub-scenes such as the trophy room call ActiveUI on entry and
 * InActiveUI on exit, so both switches must list the same types with the same component classes.
 */
using UnityEngine;

public class MissionSceneUI : UIManager
{
    [SerializeField] private Unit.SceneUnitUI uiSceneUnit;

    #region // Base Methods //
    public override void Init()
    {
        // NewBases runs before base.Init, and its count of six equals the number of sub-scene
        // cases in both switches.
        NewBases(6);
        base.Init();
        if (null != uiSceneUnit)
            uiSceneUnit.Apply();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion

    public UIBase ActiveUI(MissionSubScene.Type type)
    {
        switch (type)
        {
            case MissionSubScene.Type.Lobby: return Active<MissionLobbyUI>((int)MissionSubScene.Type.Lobby, new UIResc("UI/Mission/MissionLobbyUI"), gameObject);
            case MissionSubScene.Type.Mission: return Active<DailyMissionUI>((int)MissionSubScene.Type.Mission, new UIResc("UI/Mission/DailyMissionUI"), gameObject);
            case MissionSubScene.Type.Achievement: return Active<AchievementUI>((int)MissionSubScene.Type.Achievement, new UIResc("UI/Mission/AchievementUI"), gameObject);
            case MissionSubScene.Type.Collection: return Active<CollectionUI>((int)MissionSubScene.Type.Collection, new UIResc("UI/Mission/CollectionUI"), gameObject);
            case MissionSubScene.Type.ClubMission: return Active<ClubMissionUI>((int)MissionSubScene.Type.ClubMission, new UIResc("UI/Mission/ClubMissionUI"), gameObject);
            case MissionSubScene.Type.TrophyRoom: return Active<TrophyRoomUI>((int)MissionSubScene.Type.TrophyRoom, new UIResc("UI/Mission/TrophyRoomUI"), gameObject);
        }
        // A type without a case activates nothing and yields null, so a caller that casts the
        // result gets null.
        return null;
    }
    public void InActiveUI(MissionSubScene.Type type)
    {
        switch (type)
        {
            case MissionSubScene.Type.Lobby: Inactive<MissionLobbyUI>((int)MissionSubScene.Type.Lobby); break;
            case MissionSubScene.Type.Mission: Inactive<DailyMissionUI>((int)MissionSubScene.Type.Mission); break;
            case MissionSubScene.Type.Achievement: Inactive<AchievementUI>((int)MissionSubScene.Type.Achievement); break;
            case MissionSubScene.Type.Collection: Inactive<CollectionUI>((int)MissionSubScene.Type.Collection); break;
            case MissionSubScene.Type.ClubMission: Inactive<ClubMissionUI>((int)MissionSubScene.Type.ClubMission); break;
            case MissionSubScene.Type.TrophyRoom: Inactive<TrophyRoomUI>((int)MissionSubScene.Type.TrophyRoom); break;
        }
    }
}
