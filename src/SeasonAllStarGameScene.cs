/*
 * Runs the season's All-Star game sub-scene. Enter shows and fills the All-Star UI from the season
 * manager and wires the UI's start button to this scene. Exit drops that reference and hides the
 * UI. Pressing start plays a sound and opens a play-select box. When that box answers Ok and the
 * test flag is off, a quick ticket is taken if quick play is on, and the start request is sent;
 * back returns to the season main state.
 */
using App;
using System.Collections.Generic;

public class SeasonAllStarGameScene : SeasonSubScene
{
    public SeasonAllStarGameScene(SeasonScene root)
        : base(root, Type.AllStarGame)
    {
    }


    private SeasonAllStarGameSceneUI allStarUI;


    // Main Functions
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public override void Enter()
    {
        base.Enter();

        // ActiveAllStarGameUI can return null; then nothing is applied and no start handler is
        // wired, so this visit can never start a game.
        allStarUI = sceneUI.ActiveAllStarGameUI();
        if (allStarUI != null)
        {
            allStarUI.Apply(seasonMgr);
            allStarUI.onStartGame = OnStartAllStarGame;
        }
    }

    public override void Exit()
    {
        if (allStarUI != null)
        {
            allStarUI = null;
        }

        // Called even when Enter got no UI, and always before base.Exit.
        sceneUI.InactiveAllStarGameUI();

        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        scene.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain);
        return true;
    }


    // Event
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    void OnStartAllStarGame()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        SeasonMatchPlaySelectBoxUI.Open(OnStartAllStarGameEx);
    }

    void OnStartAllStarGameEx(MsgID id)
    {
        // Stays 0 unless quick play finds a ticket, so a normal start sends 0 as the item key.
        int itemKey = 0;
        List<ItemData> quickItems = null;

        if (id == MsgID.Ok)
        {
            // A reply other than Ok, or isTest being true, falls through and nothing is sent.
            if (SeasonAutoTool.isTest == false)
            {
                if (seasonMgr.playQuick)
                {
                    quickItems = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);

                    // Only the first ticket in the list is used; its unique ID becomes the item
                    // key.
                    if (0 < quickItems.Count)
                        itemKey = quickItems[0].nUniqueID;
                    else
                    {
                        // With quick play on and no ticket, a message box is shown and the method
                        // returns before any request is sent.
                        MessageBoxUI.Open(MsgType.Ok, (dgMsgInvoke)null, NotiType.Question, 911066, 911068);
                        return;
                    }
                }

                // The start request expects an All-Star game inside a pennant race.
                Utility.Assert(seasonMgr.isPlayAllStar);
                Utility.Assert(seasonMgr.isPennantRace);
                sceneProtocol.OnSend_R_SEASON_ALLSTAR_START(seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemKey);
                return;
            }
        }
    }
}
