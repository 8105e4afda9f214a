/*
 * Shows one player card for a synergy and dims it when the player is not in the lineup. Apply
 * creates the card under the root, fills it with the player's ID, and sets the blind state.
 * Blinding sets alpha to 0.2, enables the collider and shows the blind background, and isBlind
 * reads that collider state.
 */
using UnityEngine;

public class SynergyPlayerCardItemUI : UIBase {
    public PlayerBase playerBase { get { return null == uiCard ? null : uiCard.playerBase; } }
    public bool isBlind { get { return null != boxCollider && boxCollider.enabled; } }

    [SerializeField]
    private GameObject goCardRoot = null;
    [SerializeField]
    private GameObject prefab_Card = null;
    [SerializeField]
    private UIWidget uiWidget = null;
    [SerializeField]
    private BoxCollider boxCollider = null;
    [SerializeField]
    private UISprite sprite_BlindBG = null;

    CardUI uiCard = null;

    public void Apply(Synergy.PlayerInfo playerInfo) {
        // A null player info leaves the card and blind state unchanged.
        if(playerInfo != null) {
            uiCard = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card);
            uiCard.Apply(playerInfo.playerID, (byte)AppCardType.DEFAULT, (byte)AppCardStateType.NONE);
            SetBlinded(!playerInfo.isLineup);
        }
    }

    private void SetBlinded (bool bBlind) {
        if (null != uiWidget) {
            uiWidget.alpha = bBlind ? 0.2f : 1f;
        }
        if (null != boxCollider) {
            boxCollider.enabled = bBlind;
        }
        UIUtil.SetActive(sprite_BlindBG, bBlind);
    }
}
