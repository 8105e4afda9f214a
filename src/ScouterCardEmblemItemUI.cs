/*
 * Shows a card emblem sprite by its name through the card utility.
 */
using UnityEngine;

public class ScouterCardEmblemItemUI : UIBase
{
    [SerializeField]
    UISprite sprite_CardEmblem;

    public void Apply(string emblemName)
    {
        Card.Utility.SetCardIcon(sprite_CardEmblem,emblemName);
    }
}
