/*
 * Runs the recruit lobby sub-scene. Enter shows the lobby UI, routes its back and scene-button
 * callbacks here, sets the shared top and bottom bars and requests lobby info. ApplyLobby
 * refreshes the UI, and Exit drops the UI reference and hides it.
 */
using UnityEngine;

public class PlayerRecruitLobbyScene : PlayerRecruitSubScene
{
    private PlayerRecruitLobbySceneUI mainSceneUI;
    
    public PlayerRecruitLobbyScene(PlayerRecruitScene root,
        bool bRootScene, bool bBackScene)
        : base(root, PlayerRecruitSubScene.Type.Lobby,
            bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        // The callbacks are wired only when the UI comes back non-null, and ApplyLobby checks the
        // same reference, so it does nothing after Exit.
        mainSceneUI = sceneUI.ActivePlayerRecruitLobbyUI();
        if (mainSceneUI != null)
        {
            mainSceneUI.onClickBack = OnBack;
            mainSceneUI.onClickScene = OnClickButton;
        }

        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(933093));

        sceneProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
    }

    public override void Execute()
    {
        base.Execute();
    }

    public override void Exit()
    {
        base.Exit();
        mainSceneUI = null;
        sceneUI.InactivePlayerRecruitMainUI();
    }

    /// <summary>
    /// Returns false for every back press.
    /// </summary>
    public override bool OnBack()
    {
        return false;
    }

    public void ApplyLobby()
    {
        if (mainSceneUI != null)
            mainSceneUI.Apply();
    }

    /// <summary>
    /// Auction and scout switch sub-scenes directly, while the player-piece button only sends a
    /// piece info request.
    /// </summary>
    public void OnClickButton(PlayerRecruitLobbySceneUI.ButtonType type)
    {
        if (type == PlayerRecruitLobbySceneUI.ButtonType.Auction)
        {
            sceneMgr.Change(PlayerRecruitSubScene.Type.Auction, true);
        }
        else if (type == PlayerRecruitLobbySceneUI.ButtonType.Scout)
        {
            sceneMgr.Change(PlayerRecruitSubScene.Type.Scout, true);
        }
        else if (type == PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece)
        {
            sceneProtocol.OnSend_R_PIECE_INFO();
        }
    }
}
