/// <summary>
/// Match Pitcher situation item script
/// </summary>
/// <seealso cref="UIBase"/>
public class MatchPitcherSituationItem : UIBase
{
    #region [ Serialize Field ]

    /// <summary>
    /// Applies a pitcher's base info, stamina, pitch count and card to child widgets. A null player
    /// clears them through Reset but leaves the card as it is.
    /// </summary>
    [UnityEngine.SerializeField] protected Unit.PlayerBaseUI unit_PlayerBase;

    [UnityEngine.SerializeField] protected UIProgressBar progress_Stamina;

    [UnityEngine.SerializeField] protected UILabel label_BallCount;

    [UnityEngine.SerializeField] protected UIWidget widget_Root;
    [UnityEngine.SerializeField] protected UnityEngine.GameObject object_CardPrefab;

    #endregion

    //--------------------
    //--------------------
    // Private Variable
    //--------------------
    protected SmallCardItem smallCard;

    //--------------------
    // Public
    //--------------------

    /// <summary>
    /// Apply the pitcher data
    /// </summary>
    public virtual void Apply(Match.Player player)
    {
        // Check exception eventual situation
        if (player == null)
        {
            // Clear
            Reset();
            // Unlike the batter item, the whole object is not hidden; only the base info, stamina
            // bar and count label are cleared.
            return;
        }

        //====================
        // Base
        //====================

        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(player.playerBase);
            unit_PlayerBase.SetPlayerPosition(player.lineupData.pitcher_pos, true);
            unit_PlayerBase.SetPlayerOverall(player.realOverall);
        }

        if (progress_Stamina != null)
        {
            // The bar is re-shown because Reset hides it.
            UIUtil.SetActive(progress_Stamina, true);
            // StaminaRate is passed on unchanged, since the factor is 1.
            UIUtil.SetProgressBar(progress_Stamina, (1) * player.StaminaRate);
        }

        if (label_BallCount != null)
        {
            // The label shows the pitch count stored on the player's base data.
            UIUtil.SetLabel(label_BallCount, player.playerBase.pitchCount);
        }

        //====================
        // Card
        //====================

        // Set card
        SetPlayerCard(player);
    }

    /// <summary>
    /// Set player card
    /// </summary>
    private void SetPlayerCard(Match.Player player)
    {
        if (widget_Root == null)
        {
            return;
        }

        if (smallCard == null)
        {
            // As in the batter item, the card is created under widget_Root once and then reused.
            smallCard = UIUtil.GetPrefab<SmallCardItem>(widget_Root.gameObject, object_CardPrefab);
        }

        if (smallCard == null)
        {
            return;
        }

        smallCard.Apply(player);
        smallCard.SetConditionActive(true);
    }

    //--------------------
    // Private
    //--------------------

    /// <summary>
    /// Reset to information
    /// </summary>
    private void Reset()
    {
        if (unit_PlayerBase != null)
        {
            // The cast gives the null a type, so the PlayerBase Apply receives it to clear the
            // base info.
            unit_PlayerBase.Apply((PlayerBase)null);
        }

        if (progress_Stamina != null)
        {
            UIUtil.SetActive(progress_Stamina, false);
        }

        if (label_BallCount != null)
        {
            // The count label shows the default key string rather than a number while no pitcher
            // is set.
            UIUtil.SetLabel(label_BallCount, IconPath.DEFAULT_KEY);
        }
    }
}
