/*
 * Shows a read-only summary of a match's rewards. Init sets three fixed labels. Apply takes the
 * GameReward from the manager's match data and fills six frames, each with a string ID and one
 * reward value. The Next button only plays a sound and forwards to onClickNext.
 */
using Unit;
using UnityEngine;
using Match;

public class VersusMatchRewardViewUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs          stringUIs   = null;
    [SerializeField]
    private MatchRewardViewFrameUI  uiRewardResult      = null;
    [SerializeField]
    private MatchRewardViewFrameUI  uiRewardMatch       = null;
    [SerializeField]
    private MatchRewardViewFrameUI  uiRewardPick        = null;
    [SerializeField]
    private MatchRewardViewFrameUI  uiRewardAdd         = null;
    [SerializeField]
    private MatchRewardViewFrameUI  uiRewardTraining    = null;
    [SerializeField]
    private MatchRewardViewFrameUI  uiRewardClubWar     = null;

    public dgOnUIEvent onClickNext          {get;set;}

    public override void Init()
    {
        base.Init();

        StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void StaticUIs()
    {
        // Label slots 0 to 2 of stringUIs receive fixed string IDs once, at Init.
        Unit.StringUIs.SetLabel(stringUIs, 0, 912058);
        Unit.StringUIs.SetLabel(stringUIs, 1, 912065);
        Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
    }

    public void Apply(VersusManager versusMgr)
    {
        GameReward reward = versusMgr.matchDataMgr.gameReward;
        // With no reward, every frame keeps whatever it showed before.
        if(reward == null)
            return;

        SetRewardInfo(reward);
    }

    private void SetRewardInfo(GameReward reward)
    {
        // The result and match frames receive both the buff value and the event gold rate. The
        // additional frame receives only the event rate. The club war, pick and training frames
        // receive no rate at all.
        uiRewardResult.ApplyGold(912062, reward.matchPoint, null, false, reward.buffEffectValue, reward.eventGoldRate);
        uiRewardMatch.ApplyGold(912063, reward.activePoint, null, false, reward.buffEffectValue, reward.eventGoldRate);
        uiRewardAdd.ApplyGold(912064, reward.additionPoint, null, false, reward.eventGoldRate);
        uiRewardClubWar.ApplyClubWarPoint(912124, reward.clubWarPoint, null);

        // pickItem is dereferenced with no check, so a non-null reward must carry a non-null
        // pickItem.
        uiRewardPick.ApplyItem(912059, reward.pickItem.itemID, reward.pickItem.itemCount, null);
        uiRewardTraining.ApplyPoint(925642, reward.trainingPoint, null);
    }

    public void OnClickNext() 
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if(onClickNext != null)
            onClickNext();
    }

}
