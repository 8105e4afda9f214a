/*
 * Fills the friendly-match reward panel. Init sets three fixed labels once. Apply reads the game
 * reward from the versus manager's match data and hands each amount to its own frame. The three
 * gold frames get the match, active and addition points, each with the event gold rate. The pick
 * frame gets an item ID and a count. The Next button only forwards to whatever callback the owner
 * has assigned to onClickNext.
 */
using System;
using UnityEngine;

public class FriendShipMatchRewardViewUI : UIBase
{
    [SerializeField] private Unit.StringUIs                 stringUIs;
    [SerializeField] private MatchRewardViewFrameUI         uiRewardResult;
    [SerializeField] private MatchRewardViewFrameUI         uiRewardMatch;
    [SerializeField] private MatchRewardViewFrameUI         uiRewardAdd;
    [SerializeField] private MatchRewardViewFrameUI         uiRewardPick;

    public Action         onClickNext { get; set; }

    public override void Init()
    {
        base.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }


    //. static UI .....
    private void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 910910);

        Unit.StringUIs.SetLabel(stringUIs, 1, 910912);
        Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
    }

    public void Apply(VersusManager versusMgr)
    {
        Match.GameReward        gameReward      = versusMgr.matchDataMgr.gameReward;
        // With no reward the frames are not updated and keep whatever they showed before.
        if(gameReward != null)
        {
            SetRewardInfo(gameReward);
        }
    }

    // Private Functions //
    private void SetRewardInfo(Match.GameReward reward)
    {
        uiRewardResult.ApplyGold(912062, reward.matchPoint, null, false, reward.eventGoldRate);

        uiRewardMatch .ApplyGold(912063, reward.activePoint, null, false, reward.eventGoldRate);

        uiRewardAdd   .ApplyGold(912064, reward.additionPoint, null, false, reward.eventGoldRate);

        uiRewardPick  .ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount);
    }

    public void OnClickNext()
    {
        if(onClickNext != null)
        {
            onClickNext();
        }
    }
}
