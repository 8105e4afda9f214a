/*
 * Runs the equipment management screen, which owns three sub-scenes (player equipment, equipment
 * upgrade, team uniform) in its own state manager and switches between them through numbered tab
 * pages. Enter picks the starting page from the parent manager's current state and hooks the tab
 * UI's callback to ChangePage. Back, Adjust, Refresh and combine-play calls go to whichever
 * sub-scene is current, and Exit undoes the Enter setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipManageScene : TeamManageSubScene
{
    public interface IRefresh
    {
        void Refresh();
    }

    public EquipManageSceneUI uiEquipManage
    {
        get;
        private set;
    }

    public TStateManager<TeamManageSubScene.Type> subSceneMgr
    {
        get;
        private set;
    }

    public EquipManageScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, Type.EquipManage, bRootScene, bBackScene)
    {
        // The sub-scenes share the parent root but are registered as neither root nor back scenes,
        // so moving between them goes only through subSceneMgr.
        subSceneMgr = new TStateManager<Type>();
        subSceneMgr.Add(Type.PlayerEquip, new PlayerEquipmentScene(root, false, false));
        subSceneMgr.Add(Type.EquipUpgrade, new EquipUpgradeScene(root, false, false));
        subSceneMgr.Add(Type.TeamUniform, new TeamUniformEquipmentScene(root, false, false));
    }

    public override void Enter()
    {
        base.Enter();

        // Adjust runs on the shop-close refresh; Exit removes this registration under the same
        // key.
        RefreshUI.Register(Module_IDs.Str196929, RefreshType.Shop_Close, Adjust);

        uiEquipManage = sceneUI.ActiveEquipManageUI();

        if (uiEquipManage != null)
        {
            // Picks the opening tab from the parent manager's state; a direct entry gets the
            // PlayerEquip page, and any state not listed opens no page.
            switch (sceneMgr.currentState)
            {
                case Type.EquipManage: // 직접 접근하는 경우
                case Type.PlayerEquip:
                    ChangePage(9);
                    break;
                case Type.EquipUpgrade:
                    ChangePage(10);
                    break;
                case Type.TeamUniform:
                    ChangePage(11);
                    break;
            }

            // Set after the first ChangePage, so from here on tab clicks in the UI drive page
            // changes.
            uiEquipManage.onChange = ChangePage;
        }

        sceneProtocol.OnSend_R_EQUIPEVENT_INFO();
    }

    public override void Exit()
    {
        // Moves the sub-scene manager to Lobby before the UI is deactivated and base.Exit runs, so
        // no equipment sub-scene stays current.
        subSceneMgr.ChangeState(Type.Lobby, true);

        uiEquipManage = null;

        sceneUI.InactiveEquipManageUI();

        RefreshUI.Remove(Module_IDs.Str196929);

        base.Exit();
    }

    public override bool OnBack()
    {
        // Gives back the current sub-scene's OnBack result; with no TeamManageSubScene current,
        // back is not handled here and false is returned.
        TeamManageSubScene subScene = subSceneMgr.currentObject as TeamManageSubScene;
        if (subScene != null)
        {
            if (subScene.OnBack() == false)
                return false;

            return true;
        }

        return false;
    }

    public override void Adjust()
    {
        TeamManageSubScene subScene = subSceneMgr.currentObject as TeamManageSubScene;
        if (subScene != null)
        {
            subScene.Adjust();
        }
    }

    public void Refresh()
    {
        // Only sub-scenes that implement IRefresh are refreshed; others are skipped without error.
        IRefresh subScene = subSceneMgr.currentObject as IRefresh;
        if (subScene != null)
        {
            subScene.Refresh();
        }
    }

    public void OnCombinePlay(EquipBase EquipData)
    {
        // Combine playback is ignored unless the upgrade sub-scene is current.
        EquipUpgradeScene equipUpgradeScene = subSceneMgr.currentObject as EquipUpgradeScene;
        if (equipUpgradeScene != null)
        {
            equipUpgradeScene.OnCombinePlay(EquipData);
        }
    }

    private void ChangePage(int type)
    {
        // The page number is cast straight to Type, so the numbers 9, 10 and 11 used here and in
        // EquipManageSceneUI must equal the enum values of the matching sub-scenes.
        subSceneMgr.ChangeState((Type)type, false);

        if (uiEquipManage != null)
        {
            uiEquipManage.Apply(type);
        }
    }
}
