/*
 * Runs the match-start sub-scene. It shows the start UI, counts down five seconds and then sends
 * the buff-item packet once. Enter resets the timer and the send flag. Execute advances the
 * countdown each frame, but only while the match status is Start or Buff. Exit releases and hides
 * the UI.
 */
using System;
using Unit;
using UnityEngine;

public class VersusMatchStartScene : VersusSubScene
{
    public VersusMatchStartScene(VersusScene root)
        : base(root, Type.MatchStart)
    {
    }

    public VersusMatchStartSceneUI matchSceneUI { get; private set; }

    public float currStartTime                  { get; private set; }

    /// <summary>
    /// Guards the send so the packet goes out once per Enter.
    /// </summary>
    bool isPacketSend = false;
    
    public override void Enter()
    {
        base.Enter();

        isPacketSend = false;

        matchSceneUI = sceneUI.ActiveMatchStartUI();
        if(matchSceneUI != null)
            matchSceneUI.Apply();

        // For example, at 60 frames per second deltaTime is about 0.0167, so reaching zero takes
        // roughly 300 ticks of Execute.
        currStartTime = 5f;

        matchSceneUI.RefreshTime(currStartTime);
    }

    public override void Execute()
    {
        base.Execute();

        // Any other status pauses the countdown without resetting it.
        if(versusMgr.matchStatus != Match.MatchStatus.Start && versusMgr.matchStatus != Match.MatchStatus.Buff)
            return;

        if(isPacketSend == true)
            return;

        // On the last tick the value can drop below zero. The UI receives it as is.
        currStartTime -= Time.deltaTime;
        matchSceneUI.RefreshTime(currStartTime);

        if(currStartTime <= 0f)
        {
            sceneProtocol.OnSend_N_MATCH_BUFFITEM();
            // From here on Execute returns early, so the timer stays frozen until the next Enter.
            isPacketSend = true;
        }
    }
 
    public override void Exit()
    {
        matchSceneUI = null;

        sceneUI.InactiveMatchStartUI();

        base.Exit();
    }

    /// <summary>
    /// Back is consumed by returning true, and a message is shown instead of leaving the scene.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        MessageUI.Active(912031);

        return true;
    }
}
