/*
 * Hosts the team management screen. On Start it pushes itself onto AppScene, then builds the
 * protocol, the sub-scene manager and the UI, and enters the sub scene whose index AppScene holds.
 * The manager owns the sub-scene objects. The UI's scene buttons and OnMove both drive the
 * manager's Change, and Back goes to the manager first. Refresh is registered for the shop's close
 * event and dispatches to whichever sub-scene object is current. OnDestroy undoes this, removing
 * the shop callback before the protocol, manager and UI are released.
 */
using UnityEngine;

public class TeamManageScene : MonoBehaviour, IScene
{
    public TeamManageSceneUI sceneUI { get; private set; }

    public TeamManageSceneManager sceneMgr { get; private set; }

    public TeamManageSceneProtocol sceneProtocol { get; private set; }

    /// <summary>
    /// Falls back to Lobby once sceneMgr is null, as it is after Destroy, so reading this after
    /// teardown does not touch the released manager.
    /// </summary>
    public TeamManageSubScene.Type curSceneType
    {
        get { return (null != this.sceneMgr) ? this.sceneMgr.currentScene.sceneType : TeamManageSubScene.Type.Lobby; }
    }

    public Net.MANAGE_LOBBY_INFO lobbyInfo         { get; private set; }

    private void Start()
    {
        AppScene.Push(this);
        Initialize();
     }

    private void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// Returns true when Back was consumed here. The manager gets the first try. If it cannot
    /// handle Back, the caller handles it while AppScene or the manager has more than one entry
    /// stacked. Otherwise a non-Lobby sub scene is replaced by Lobby. Back in Lobby at the bottom
    /// of both stacks returns false.
    /// </summary>
    public bool OnBack()
    {
        if (!sceneMgr.OnBack())
        {
            if (1 < Singleton<AppScene>.Inst.stackCount)
                return false;
            else if (1 < sceneMgr.stackCount)
                return false;
            else if (sceneMgr.currentScene.sceneType != TeamManageSubScene.Type.Lobby)
                sceneMgr.Change(TeamManageSubScene.Type.Lobby, true);
            else
                return false;
        }

        return true;
    }

    public bool OnMove(int subScene)
    {
        if(null == sceneMgr)
            return false;

        // The int is cast straight to TeamManageSubScene.Type, so callers must use the enum's
        // positional values.
        sceneMgr.Change((TeamManageSubScene.Type)subScene, false);
        return true;
    }

    private bool Initialize()
    {
        this.sceneProtocol = new TeamManageSceneProtocol();
        this.sceneProtocol.Initialize(this);

        this.sceneMgr = new TeamManageSceneManager();
        this.sceneMgr.Initialize(this);
        this.sceneUI = MainUI.ActiveUI<TeamManageSceneUI>(UI.TeamManageScene, new UIResc("TeamManage/Prefab/TeamManageSceneUI"));

        // The UI's scene buttons call the manager's Change directly, so sceneMgr has to exist
        // before this binding.
        if(null != this.sceneUI)
            this.sceneUI.onClickScene = this.sceneMgr.Change;

#region 튜토리얼 init
        if( Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE )
        {
            TutorialUI.Open(this.sceneMgr, true);
        }
#endregion

        // The first Change runs after the UI and tutorial are set up, so the sub scene entered
        // here can already reach sceneUI through the root.
        this.sceneMgr.Change((TeamManageSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);

        RefreshUI.Register(UIContext.ShopUI, RefreshType.Shop_Close, Refresh, false);
        return true;
    }

    private void Destroy()
    {
        // Removed first, because a shop-close Refresh arriving after sceneMgr is nulled would
        // dereference the released manager.
        RefreshUI.Remove(UIContext.ShopUI);

        if(null != this.sceneProtocol)
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if(null != this.sceneMgr)
        {
            this.sceneMgr.Destroy();
            this.sceneMgr = null;
        }

        if(null != this.sceneUI)
        {
            this.sceneUI = null;
            MainUI.CleanUIs();
        }

        MainTopUI.Active(false);
    }

    /// <summary>
    /// Roster, inventory and trade sub scenes re-apply their data, and equipment and badge sub
    /// scenes refresh. The three player upgrade types do nothing. Each cast guards against
    /// currentObject not being the expected class.
    /// </summary>
    public void Refresh()
    {
        switch(this.curSceneType)
        {
        case TeamManageSubScene.Type.Lobby:
            {
                TeamManageLobbyScene obj = this.sceneMgr.currentObject as TeamManageLobbyScene;
                if(null != obj)
                    obj.Refresh();
            }
            break;

        case TeamManageSubScene.Type.Roster_A:
            {
                TeamManageRosterScene obj = this.sceneMgr.currentObject as TeamManageRosterScene;
                if(null != obj)
                    obj.Apply();
            }
            break;

        case TeamManageSubScene.Type.Roster_B:
            {
                TeamManageRosterScene obj = this.sceneMgr.currentObject as TeamManageRosterScene;
                if(null != obj)
                    obj.Apply();
            }
            break;

        case TeamManageSubScene.Type.PlayerInven:
            {
                PlayerInvenScene obj = this.sceneMgr.currentObject as PlayerInvenScene;
                if(null != obj)
                    obj.Apply();
            }
            break;

        case TeamManageSubScene.Type.PlayerTrade:
            {
                TradeScene obj = this.sceneMgr.currentObject as TradeScene;
                if(null != obj)
                    obj.Apply();
            }
            break;

        case TeamManageSubScene.Type.PlayerEnchant:
            break;

        case TeamManageSubScene.Type.PlayerTraining:
            break;

        case TeamManageSubScene.Type.PlayerRankUp:
            break;

        case TeamManageSubScene.Type.EquipManage:
        // These four types share one EquipManageScene instance, so the same cast serves them all.
        case TeamManageSubScene.Type.PlayerEquip:
        case TeamManageSubScene.Type.EquipUpgrade:
        case TeamManageSubScene.Type.TeamUniform:
            {
                EquipManageScene obj = this.sceneMgr.currentObject as EquipManageScene;
                if(null != obj)
                    obj.Refresh();
            }
            break;

        case TeamManageSubScene.Type.Badge:
            {
                TeamAbilityScene obj = this.sceneMgr.currentObject as TeamAbilityScene;
                if(null != obj)
                    obj.Refresh();
            }
            break;
        }
    }

    public void RefreshEffect()
    {
        if(TeamManageSubScene.Type.Badge == this.curSceneType)
        {
            TeamAbilityScene obj = this.sceneMgr.currentObject as TeamAbilityScene;
            if(null != obj)
                obj.RefreshEffect();
        }
    }

    public void SetLobbyInfo(Net.MANAGE_LOBBY_INFO lobbyInfo)
    {
        this.lobbyInfo = lobbyInfo;
    }
}
