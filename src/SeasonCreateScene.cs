/*
 * Runs the season-creation step of the season scene. Enter shows the top and bottom bars, opens
 * the creation panel, wires its create and level-select callbacks to this scene, and fills the
 * level list from the manager's create info, showing a new-level box when one has opened.
 * Selecting a level records it and its year in setInfo. Confirming the create dialog sends the
 * season start request with those settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonCreateScene : SeasonSubScene {
    private SeasonSetInfo setInfo;

    public SeasonCreateScene(SeasonScene root) : base(root, SeasonSubScene.Type.SeasonCreate) {

    }

    public SeasonCreateSceneUI createSceneUI { get; private set; }
    public SeasonSetInfo seasonSetInfo { get { return setInfo; } }

    public override void Enter() {
        base.Enter();

        MainTopUI.Active(true, Manage.Utility.GetString(916000), Manage.Utility.GetString(915054), null, -1);

        createSceneUI = sceneUI.ActiveSeasonCreateUI();
        if (createSceneUI != null) {
            createSceneUI.onCreate = OnCreateSeason;
            createSceneUI.onSelectLevel = OnSelectSeasonLevel;
            createSceneUI.ApplyLevelSelectUI(seasonMgr.createInfo);
        }

        if (seasonMgr.createInfo.isNewSeasonOpen) {
            SeasonNewLevelOpenBoxUI.Open(seasonMgr.createInfo.btNewSeasonLevel);
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, null);

        // These resets run last in Enter, after the panel has been filled.
        setInfo.seasonYear = 0;
        setInfo.seasonLevel = 0;
        setInfo.seasonTeamID = 0;
    }

    public override void Exit() {
        // The reference is cleared before the panel is deactivated, so OnSelectSeasonLevel's null
        // check then skips the panel update.
        createSceneUI = null;

        sceneUI.InactiveSeasonCreateUI();

        base.Exit();
    }

    public override bool OnBack() {
        AppScene.Back();

        return true;
    }

    public void OnCreateSeason() {
        SeasonCreateConfirmBoxUI.Open(seasonSetInfo.seasonLevel, OnClickCreateSeason);
    }

    private void OnClickCreateSeason(MsgID id) {
        // The start request is sent only when the dialog returns Ok; any other result leaves the
        // settings unsent.
        if (id == MsgID.Ok) {
            sceneProtocol.OnSend_R_SEASON_START(seasonSetInfo);
        }
    }

    public void OnSelectSeasonLevel(int value) {
        // The level is stored even when no spec data exists for it. The year and the bottom panels
        // change only when a spec is found; for example, selecting 4 stores level 4 and then that
        // spec's year.
        setInfo.seasonLevel = value;

        SeasonSpecData specData = Season.Utility.GetSeasonSpecData(value);

        if (specData != null) {
            setInfo.seasonYear = specData.year;

            if (createSceneUI != null) {
                createSceneUI.ApplyBottomInfoUI(value);
            }
        }
    }
}
