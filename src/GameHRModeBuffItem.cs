/*
 * Shows one buff slot: Set records the buff's ID, hides the slot when no data is given, loads the
 * icon, and then SetEnable dims or brightens it.
 */
using UnityEngine;

public class GameHRModeBuffItem : UIBase
{
    [SerializeField]
    UISprite sprite_Icon;
    [SerializeField]
    UISprite sprite_BG;
    [SerializeField]
    GameObject eff_Using;
    [SerializeField]
    GameObject eff_Active;
    [SerializeField]
    GameObject eff_Disable;

    public int buffID { get; private set; }


    public void Set(HomerunBuffItemData buffData, bool bEnable)
    {
        // A null buff leaves buffID at 0 and the slot hidden, but SetEnable still recolours both
        // sprites.
        this.buffID = (buffData == null) ? 0 : buffData.buffID;
        SetActive(buffData == null ? false : true);
        if(sprite_Icon != null && buffData != null)
        {
            UIUtil.SetSprite(sprite_Icon, buffData.buffIcon, false);
        }
        SetEnable(bEnable);
    }

    public void SetEnable(bool bEnable)
    {
        if (null != sprite_Icon)
        {
            UIUtil.SetColor(sprite_Icon, !bEnable ? 0.5f : 1f);
        }
        if (null != sprite_BG)
        {
            UIUtil.SetColor(sprite_BG, !bEnable ? CustomColor.Color_04 : CustomColor.Color_07 );
        }
    }
}
