/*
 * Shows one player card inside a draggable scroll list. Apply stores the player, clears the
 * selection highlight, fills the player view and writes the player's own price as money text; a
 * null player leaves the card unchanged. Refresh later rewrites only the price, and a click hands
 * the stored player to onSelectCard when a handler is set.
 */
using UnityEngine;
using Unit;

public class PackagePlayerCardItemUI : UIDragScrollView
{
    public System.Action<PlayerBase> onSelectCard;

    [SerializeField] UILabel label_Price;

    [SerializeField] UISprite sprite_Bg;

    [SerializeField] PlayerBaseUI playerBaseUI;

    PlayerBase playerBase;

    int playerEnchant;

    long price;

    public PlayerBase PLAYER_BASE
    {
        get { return playerBase; }
    }

    public int PLAYER_ID
    {
        // Throws if read before Apply has stored a player, since playerBase stays null until then.
        get { return playerBase.playerID; }
    }

    public void Apply(PlayerBase player)
    {
        if (player == null)
            return;

        playerBase = player;

        SetDefaultUI();
        SetSelect(false);

        SetPlayerInfo(player);
        SetPlayerPrice(player.price);
    }

    public void Refresh(long price)
    {
        SetPlayerPrice(price);
    }

    void SetPlayerInfo(PlayerBase pBase)
    {
        playerBaseUI.Apply(pBase);
    }

    public void SetSelect(bool isActive)
    {
        UIUtil.SetActive(sprite_Bg, isActive);
    }

    void SetPlayerPrice(long price)
    {
        UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
    }

    void SetDefaultUI()
    {
    }

    public void OnPlayerDetail(int id)
    {
        
    }
    
    public void OnClick_SelectPlayer()
    {
        if(onSelectCard != null)
        onSelectCard(PLAYER_BASE);
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
