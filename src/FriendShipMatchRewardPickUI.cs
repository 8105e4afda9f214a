/*
 * Hosts the reward-pick panel of the friendly result screen. Init builds a MatchRewardPickUI under
 * its root, and Apply hands it the reward's pick and deco items together with the onPickItem
 * callback. The Next button stays hidden and ignores clicks until an item is picked.
 */
using UnityEngine;

public class FriendShipMatchRewardPickUI : UIBase
{
    [SerializeField]   UILabel                  label_Next;
    [SerializeField]   UIButton                 button_Next;

    [SerializeField]   GameObject               goRoot_RewardPick;
    [SerializeField]   MatchRewardPickUI        prefab_RewardPick;

    public MatchRewardPickUI    uiRewardPick    { get; set; }

    public dgOnUIEvent  onPickItem              { get; set; }
    public System.Action    onClickNext         { get; set; }

    public override void Init()
    {
        base.Init();
        {
            UIUtil.SetLabel( label_Next, 900081 );

            uiRewardPick = MakeUI< MatchRewardPickUI >( goRoot_RewardPick, new UIResc( "UIs/MatchResultShipSceneUI/RewardPickLayout" ), prefab_RewardPick );
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public bool Apply( Match.GameReward reward )
    {
        if ( uiRewardPick == null )
        {
            Debug.LogError( "Not exist pick ui!!" );
            return false;
        }

        ////////////////////////////////////////////////

        SetActiveButtonNext( false );

        // onPickItem is passed here, so it must be assigned before Apply, which the scene does in
        // Enter. Because Next is hidden before this call, a failed fill leaves the button hidden.
        if ( uiRewardPick.Apply( reward.pickItem, reward.decoItems, onPickItem ) == false ) return false;

        return true;
    }

    public void OnClickNext()
    {
        if ( uiRewardPick != null )
        {
            // Clicks before a pick do nothing, and when no pick UI exists this check is skipped.
            if ( uiRewardPick.isPicked == false ) return;
        }

        AppSound.PlayUISound( UIEffectSound.Ok );

        if ( onClickNext != null )
        {
            onClickNext();
        }
    }

    public void SetActiveButtonNext( bool isActive )
    {
        UIUtil.SetActive( button_Next, isActive );
    }
}
