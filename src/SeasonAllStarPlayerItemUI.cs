/*
 * Shows one slot of the All-Star roster, tied to a fixed position set in the inspector. Init
 * creates a small card from a prefab under goCardRoot and routes the card's click and press to
 * this slot's own delegates. Apply checks the player fits the slot, shows or hides the slot, and
 * fills the card. It also toggles the "my player" mark and sets the position label. The player
 * properties read through the card, so they report nothing before Init or after Clear.
 */
using App;
using UnityEngine;

public class SeasonAllStarPlayerItemUI : UIBase
{
    [SerializeField]
    PlayerPosition position = PlayerPosition.None;
    [SerializeField]
    GameObject goMyMark;
    [SerializeField]
    GameObject goCardRoot;

    [SerializeField]
    UILabel label_PosName;

    [SerializeField]
    GameObject eff_AllStarAni;


    ////////////////////////////////////////////////////////////////
    // Delegate
    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg1 onPressCard;


    // Main
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public CardUI playerCard { get; private set; }

    public PlayerBase playerBase
    {
        get { return playerCard != null ? playerCard.playerBase : null; }
    }

    public int playerID
    {
        get { return playerBase != null ? playerBase.playerID : 0; }
    }

    public PlayerPosition playerPosition
    {
        get { return position; }
    }


    // Event
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public override void Init()
    {
        base.Init();

        // Init must run before Apply fills the card; until then playerCard is null and Apply skips
        // the card.
        playerCard = UIUtil.GetPrefab<CardUI>(goCardRoot, AppResc.smallCardPrefab);
        playerCard.onClick = OnClickCard;
        playerCard.onPressEvent = OnPressCard;
    }

    public override void Clear()
    {
        playerCard = null;

        base.Clear();
    }


    // Function
    // --------------------------------------------------------------
    // --------------------------------------------------------------

    public void Apply(PlayerBase player, bool isMyPlayer)
    {
        // The assertion fails for a null player, because IsChecking rejects null.
        Utility.Assert(IsChecking(player));

        UIUtil.SetActive(gameObject, player != null);
        UIUtil.SetActive(goMyMark, isMyPlayer);

        if (playerCard != null)
            playerCard.Apply(player);

        if (label_PosName != null)
            label_PosName.text = GetPositionName(player);
    }


    /// <summary>
    /// The highlight defaults to the Dest select color.
    /// </summary>
    public void SetSelected(bool bActive, Card.SelectType colorType = Card.SelectType.Dest)
    {
        if (playerCard != null)
            playerCard.SetSelected(bActive, colorType);
    }


    ////////////////////////////////////////////////////////////////
    // Function Implements
    bool IsChecking(PlayerBase player)
    {
        if (player == null)
            return false;

        // An exact batter-position match is accepted at once.
        if (player.batterPosition == playerPosition)
            return true;

        // Otherwise only the pitcher/non-pitcher kind must agree. A non-pitcher in a different
        // field slot passes, but a pitcher in a field slot fails.
        if (Manage.Utility.IsPitcherPosition(playerPosition) != player.isPitcher)
            return false;

        return true;
    }

    string GetPositionName(PlayerBase player)
    {
        // Pitcher slots take their label from the player's pitcherIndex; other slots take it from
        // the slot's own position.
        if (Manage.Utility.IsPitcherPosition(playerPosition))
        {
            return Manage.Utility.GetAllStarPositionPitcherName(player.pitcherIndex);
        }

        return Manage.Utility.GetPositionNameENG(playerPosition);
    }


    ////////////////////////////////////////////////////////////////
    // Event
    void OnClickCard(int nPlayerID)
    {
        if (onClickCard != null)
            onClickCard(nPlayerID);
    }

    void OnPressCard(int nUniqueID)
    {
        // Forwards the shown player's playerID, not the nUniqueID the card passed in, and 0 when
        // no player is shown.
        if (onPressCard != null)
            onPressCard(playerID);
    }
}
