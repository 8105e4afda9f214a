using UnityEngine;

/// <summary>
/// The friendly match room: invite a friend or accept a friend's invitation, then start the match.
/// </summary>
public class FriendShipMatchScene : VersusSubScene
{
    FriendShipMatchMainUI friendMainUI;

    public FriendShipMatchScene(VersusScene root)
        : base(root, Type.FriendShipMain)
    {
    }

    public override void Enter()
    {
        base.Enter();

        friendMainUI = sceneUI.ActiveFriendMainUI();
        if (friendMainUI != null)
        {
            friendMainUI.onClickInvite = OnClickInvite;
            friendMainUI.onClickAccept = OnClickAccept;
            friendMainUI.onClickStart = OnClickStart;
            friendMainUI.onClickExit = OnClickExit;
        }
        versusMgr.SetModeType(Versus.eModeType.Friendly);
        Refresh();
    }

    public override void Exit()
    {
        friendMainUI = null;
        sceneUI.InactiveFriendMainUI();
        base.Exit();
    }

    public override bool OnBack()
    {
        OnClickExit();
        return true;
    }

    public override void Refresh()
    {
        if (friendMainUI != null)
            friendMainUI.Apply(versusMgr.vsFriendly, versusMgr.vsInvitation);
    }

    void OnClickInvite(int friendKey)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND(friendKey);
    }

    void OnClickAccept()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Only an invitation that is still open can be joined.
        if (!versusMgr.vsInvitation.isActive)
        {
            MessageUI.Active(912031);
            return;
        }
        Net.GProtocol.OnSend_R_EXERCISE_INVITE_JOIN(versusMgr.vsFriendly.playRoster);
    }

    /// <summary>
    /// The host starts the match; the guest says it is ready, and the host starts.
    /// </summary>
    void OnClickStart()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (versusMgr.vsFriendly.vsMatchInfo.homeTeam.isPlayTeam)
            Net.GProtocol.OnSend_N_EXERCISE_START();
        else
            Net.GProtocol.OnSend_N_EXERCISE_READY(1);
    }

    void OnClickExit()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        Net.GProtocol.OnSend_R_EXERCISE_PLAYER_EXIT();
        versusMgr.vsInvitation.Inactive();
        versusMgr.OnStatus(Versus.eStatus.Main);
        sceneMgr.ChangeState(Type.VersusMain, true);
    }
}
