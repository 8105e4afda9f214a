/*
 * Base class for each team management sub scene. It keeps the root TeamManageScene, its Type and
 * two flags, and exposes the root's UI, manager and protocol plus several singleton managers.
 * Enter reports the type to AppScene and sets the event box, bottom bar and top bar for that type.
 * Exit only logs, and Execute, Adjust and OnBack do nothing unless overridden.
 */
using UnityEngine;

public class TeamManageSubScene : TSceneManager<TeamManageSubScene.Type>.IScene, IState
{
    /// <summary>
    /// Values are cast to and from int by AppScene and TeamManageScene.OnMove, so reordering
    /// members changes which sub scene an index opens.
    /// </summary>
    public enum Type
    {
        Lobby, // 로비
        Roster_A, // 로 스터
        Roster_B, // 로 스터선수교체
        PlayerInven, // 선수-인벤토리
        PlayerTrade, // 선수-트레이드
        PlayerEnchant, // 선수-신화변환
        PlayerTraining, // 선수-훈련
        PlayerRankUp, // 선수-랭크업
        EquipManage, // 장비-관리
        PlayerEquip, // 선수 신화 장비
        EquipUpgrade, // 장비업그레이드
        TeamUniform, // 팀유니폼
        Badge, // 팀능력치(=뱃지)
    }

    public TeamManageSubScene(TeamManageScene root, Type type, bool bRootScene, bool bBackScene)
    {
        this.scene = root;
        this.sceneType = type;
        this.isRootScene = bRootScene;
        this.isBackScene = bBackScene;
    }

    public TeamManageScene             scene { get; private set; }

    /// <summary>
    /// These read through the root on each call, so they reflect whatever the root holds at that
    /// moment.
    /// </summary>
    public TeamManageSceneUI       sceneUI    { get { return this.scene.sceneUI; } }

    public TeamManageSceneManager sceneMgr    { get { return this.scene.sceneMgr; } }

    public TeamManageSceneProtocol sceneProtocol    { get { return this.scene.sceneProtocol; } }

    public ItemManager                   itemMgr         { get { return Singleton<ItemManager>.Inst; } }

    public EquipManager                equipMgr       { get { return Singleton<EquipManager>.Inst; } }

    public CardManager                  cardMgr         { get { return Singleton<CardManager>.Inst; } }

    public RosterManager             rosterMgr  { get { return Singleton<RosterManager>.Inst; } }

    public StaffManager                staffMgr        { get { return Singleton<StaffManager>.Inst; } }

    public UserBase          userBase  { get { return Singleton<UserBase>.Inst; } }
    
    public bool                         isRootScene    { get; private set; }

    public bool                         isBackScene    { get; private set; }

    public Type                         sceneType      { get; private set; }

    public virtual void Enter()
    {
        Debug.Log(string.Format("TeamManageSubSceneEnter -------------- {0}", this.sceneType));

        AppScene.Change((int)this.sceneType);

        DirectChargeEventBoxUI.Open(SceneType.TeamManageScene, (int)this.sceneType);

        MainBottomUI.Active(MainBottomUI.Type.Default);

        string backTitle = string.Empty;
        // Lobby shows no back title; every other type gets the string looked up with
        // GetString(925002).
        if(Type.Lobby != this.sceneType)
            backTitle = Manage.Utility.GetString(925002);

        MainTopUI.Active(true, backTitle, TeamManage.Utility.GetCurrSceneName(this.sceneType));

    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("TeamManageSubSceneExit -------------- {0}", this.sceneType));
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// False lets TeamManageSceneManager.OnBack fall back to its Return.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }

    public virtual void Adjust()
    {
    }
}
