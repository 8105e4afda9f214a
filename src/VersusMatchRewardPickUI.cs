/*
 * Runs the reward-pick panel. Init builds a pick widget from a prefab under a root object. Apply
 * hides the Next button and passes the reward's pick item, its decoration items and the onPickItem
 * callback to that widget. OnClickNext forwards to onClickNext only after the widget reports a
 * pick. Clear drops the widget and both callbacks.
 */
using Unit;
using UnityEngine;
using Match;

public class VersusMatchRewardPickUI : UIBase
{
    [SerializeField]
    private UILabel label_Next       = null;
    [SerializeField]
    private UIButton button_Next     = null;

    [SerializeField]
    private GameObject goRoot_rewardPick = null;
    [SerializeField]
    private GameObject goPrefab_rewardPick = null;


    public MatchRewardPickUI uiRewardPick {get;set;}
    public dgOnUIEvent onPickItem {get;set;}
    public dgOnUIEvent onClickNext {get;set;}


    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_Next, 910901);

        uiRewardPick = UIBase.MakeUI<MatchRewardPickUI>(goRoot_rewardPick, new UIResc("BattleUI_Award", goPrefab_rewardPick));
    }

    public override void Clear()
    {
        uiRewardPick = null;

        onPickItem = null;
        onClickNext = null;

        base.Clear();
    }

    // 결과값 반환
    public bool Apply(GameReward reward)
    {
        // The widget is null before Init and after Clear. In that case Apply logs an error and
        // returns false without touching the button.
        if(uiRewardPick == null)
        {
            Debug.LogError("Status Error");
            return false;
        }

        // Nothing in this class turns Next back on except a call to SetActiveButtonNext(true).
        SetActiveButtonNext(false);

        // The delegate's current value is passed here. Assigning onPickItem after Apply does not
        // change what the widget received.
        return uiRewardPick.Apply(reward.pickItem, reward.decoItems, onPickItem);
    }

    public void OnClickNext()
    {
        // With no widget, the click goes through. With a widget, the click is ignored until
        // isPicked is true: no sound plays and no callback runs.
        if(uiRewardPick != null)
        {
            if(uiRewardPick.isPicked == false)
                return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);

        if(onClickNext != null)
            onClickNext();
    }

    public void SetActiveButtonNext(bool isActive)
    {
        UIUtil.SetActive(button_Next, isActive);
    }
}
