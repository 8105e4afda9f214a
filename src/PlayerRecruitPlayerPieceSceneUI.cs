/*
 * Builds the player-piece screen. Init creates one exchange box from a prefab in the main group
 * and wires its exchange, expand and detail events to this class's relay methods. Those relays
 * forward each event to the public delegate fields that the owning sub-scene assigns, and a
 * delegate left null makes its event do nothing. The Refresh methods pass data straight through to
 * the exchange box.
 */
using UnityEngine;

//----------------------------------------------------
public class PlayerRecruitPlayerPieceSceneUI : UIManager
{
    //----------
    public dgOnUIEvent onClickCard;
    public dgOnClickExchange onClickExchange;
    public dgOnUIEvent onClickExpandPiece;
    public dgOnUIEventArg1 onPlayerDetail;
    public dgOnClickEvent onClickBack;

    //----------
    public enum UI
    {
        MainGroup,

        Max
    }

    //----------
    public PlayerPieceExchangeBoxUI uiPieceExchangeBox { get; private set; }

    public override void Init()
    {
        // Reserves one slot per UI entry before base initialisation. Max counts the entries, so a
        // new group goes before Max.
        NewBases((int)UI.Max);

        base.Init();

        //----------
        uiPieceExchangeBox = Active<PlayerPieceExchangeBoxUI>((int)UI.MainGroup, new UIResc(dkProjectDefine.PrefabDir + "UI/PlayerRecruitScene/game_menu02"), null, true);
        // Wiring and showing happen only when the box was created.
        if (uiPieceExchangeBox != null)
        {
            uiPieceExchangeBox.onClickExchange = new dgOnClickExchange(OnClickExchange);
            uiPieceExchangeBox.onClickExpandPiece = new dgOnUIEvent(OnClickExpandPiece);
            uiPieceExchangeBox.onPlayerDetail = new dgOnUIEventArg1(OnPlayerDetail);
            uiPieceExchangeBox.SetActive(true);
        }

        SetDefaultLabel();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetDefaultLabel()
    {
    }

    //----------
    public void Refresh()
    {
        uiPieceExchangeBox.Apply();
    }

    public void RefreshByPlayerPiece(PlayerPiece.PiecePlayerInfo info)
    {
        // Looks up the item by slot, player UID and enchant, and redraws nothing if no item
        // matches. The card and exchange handlers are reassigned around Apply, and Apply receives
        // the item's own slot number.
        PlayerPieceListItem item = uiPieceExchangeBox.FindPlayerPieceItem(info.slotNo, info.playerUID, info.enchant);
        if (item != null)
        {
            item.onClickCard = new dgOnUIEvent(OnClickCard);
            item.Apply(info, item.SLOT_NO);
            item.onClickExchange = new dgOnClickExchange(OnClickExchange);
        }
    }

    public void RefreshPlayerPieceExpireTime(System.TimeSpan expireTime)
    {
        uiPieceExchangeBox.SetExpireTime(expireTime);
    }

    public void RefreshTodayPieceInfo()
    {
        uiPieceExchangeBox.SetTodayPieceInfo();
    }

    //----------
    public void OnClickExchange(byte slotNo)
    {
        // Each relay checks its delegate for null, so an unassigned handler is skipped.
        if (onClickExchange != null)
            onClickExchange(slotNo);
    }

    private void OnClickCard()
    {
        if (onClickCard != null)
            onClickCard();
    }

    public void OnClickExpandPiece()
    {
        if (onClickExpandPiece != null)
            onClickExpandPiece();
    }

    public void OnPlayerDetail(int id)
    {
        if (onPlayerDetail != null)
            onPlayerDetail(id);
    }

    public void OnClickBack()
    {
        if (onClickBack != null)
            onClickBack();
    }
}
