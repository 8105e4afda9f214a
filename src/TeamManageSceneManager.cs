/// <summary>
/// Keeps the sub-scene objects of the team management screen, keyed by TeamManageSubScene.Type, and
/// switches among them for TeamManageScene. Initialize must run with a non-null root before use. It
/// calls the base setup and then registers one object per type. A single PlayerUpgradeScene sits
/// behind the three player upgrade types, and a single EquipManageScene sits behind the four
/// equipment types, so switching inside either group keeps the same object and its state. OnBack
/// lets the current sub scene handle Back before falling to the base Return.
/// </summary>
public class TeamManageSceneManager : TSceneManager<TeamManageSubScene.Type>
{
    public TeamManageSceneManager() : base(null, 8)
    {
    }

    public TeamManageScene scene    { get; private set; }

    /// <summary>
    /// Read through the root on each call, since the root assigns its UI only after this manager is
    /// initialized.
    /// </summary>
    public TeamManageSceneUI sceneUI { get { return this.scene.sceneUI; } }

    public TeamManageSubScene currentScene    { get { return this.currentObject as TeamManageSubScene; } }

    public bool             isLobby { get; private set; }

    public bool Initialize(TeamManageScene obj)
    {
        this.scene = obj;
        if(null != this.scene)
        {
            Initialize();

            Add(TeamManageSubScene.Type.Lobby, new TeamManageLobbyScene(this.scene, true, true));
            Add(TeamManageSubScene.Type.Roster_A, new TeamManageRosterScene(this.scene, TeamManageSubScene.Type.Roster_A, false, true));
            Add(TeamManageSubScene.Type.Roster_B, new TeamManageRosterScene(this.scene, TeamManageSubScene.Type.Roster_B, false, true));
            Add(TeamManageSubScene.Type.PlayerInven, new PlayerInvenScene(this.scene, false, true));
            Add(TeamManageSubScene.Type.PlayerTrade, new TradeScene(this.scene, false, true));

            PlayerUpgradeScene playerUpgrade = new PlayerUpgradeScene(this.scene, false, false);
            Add(TeamManageSubScene.Type.PlayerEnchant, playerUpgrade);
            Add(TeamManageSubScene.Type.PlayerTraining, playerUpgrade);
            Add(TeamManageSubScene.Type.PlayerRankUp, playerUpgrade);

            EquipManageScene equip = new EquipManageScene(this.scene, false, false);
            Add(TeamManageSubScene.Type.EquipManage, equip);
            Add(TeamManageSubScene.Type.PlayerEquip, equip);
            Add(TeamManageSubScene.Type.EquipUpgrade, equip);
            Add(TeamManageSubScene.Type.TeamUniform, equip);

            Add(TeamManageSubScene.Type.Badge, new TeamAbilityScene(this.scene, true, true));    
        
            return true;
        }

        UnityEngine.Debug.LogError("Invalid argument : null == scene");
        return false;
    }

    public void Destroy()
    {
        // The scene check makes a second Destroy a no-op.
        if(null != this.scene)
        {
            base.Destroy();
            this.scene = null;
        }
    }

    public bool OnBack()
    {
        // The loop never repeats: each pass returns, either true from the sub scene or the result
        // of Return.
        while(true)
        {
            TeamManageSubScene scene = this.currentObject as TeamManageSubScene;

            if(null != scene)
            {
                if(scene.OnBack())
                    return true;
            }

            return this.Return();
        }
    }

    public void SetActiveLobby(bool isActive)
    {
        this.isLobby = isActive;
    }
}
