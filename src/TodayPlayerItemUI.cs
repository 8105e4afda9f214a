/*
 * Selectable entry for one today player, showing a dual card and its price. Apply stores the info,
 * fills the card under go_CardRoot and writes the price label. Refresh restarts the refresh
 * animation before applying. A toggle click passes the stored info to onAddInfo or onSubInfo and
 * updates the select sprite.
 */
using Manage;
using System;
using UnityEngine;

public class TodayPlayerItemUI : UIBase
{
    //=====================================================
    //Inspector
    //=====================================================
    [SerializeField] GameObject     go_CardRoot;
    [SerializeField] Animation      ani_Refresh;
    [SerializeField] UIToggle       toggle_Select;
    [SerializeField] UILabel        label_Price;
    [SerializeField] UISprite       sprite_Select;

    //=====================================================
    //Field
    //=====================================================
    public Action<TodayPlayerInfo> onAddInfo;
    /// <summary>
    /// Called when the toggle is cleared, but only if onAddInfo is also set.
    /// </summary>
    public Action<TodayPlayerInfo> onSubInfo;

    TodayPlayerInfo info;
    DualCardItem dualCard;

    //=====================================================
    //Method
    //=====================================================
	public override void Init()
	{
		base.Init();

        // The sprite takes the toggle's value from before the next line turns the toggle on.
        if (sprite_Select != null) UIUtil.SetActive(sprite_Select, toggle_Select.value);

        if (toggle_Select != null) UIUtil.SetToggle(toggle_Select, true);
    }

    public void Refresh(TodayPlayerInfo info)
    {
        //애니메이션이 재생중인 경우
        if (ani_Refresh.isPlaying)
        {
            //정지후
            ani_Refresh.Stop();
            //초기화
            ani_Refresh.Rewind();
        }
        // Stopping and rewinding first makes a running animation replay from its first frame.
        ani_Refresh.Play();
        
        Apply(info);
    }

    public void SetActiveAni(bool bActive) => UIUtil.SetActive(ani_Refresh.gameObject, bActive);

    //========================================================
    //Util
    //========================================================
    public void Apply(TodayPlayerInfo info)
    {
        if (info == null) return;
        if (info.playerBase == null) return;

        // The info is stored before the card lookup, so a failed lookup still leaves it for the
        // toggle callbacks while the price label stays stale.
        this.info = info;

        DualCardItem dualCard = UIUtil.GetPrefab<DualCardItem>(go_CardRoot, AppResc.dualCardItem);

        if (dualCard == null) return;

        dualCard.Apply(info.playerBase);

        // Kept so ResetFrontCard can reach the card later.
        this.dualCard = dualCard;

        UIUtil.SetLabel(label_Price, Utility.GetMoneyText(info.price));
    }

    /// <summary>
    /// Sets the toggle without updating the select sprite, which changes only in Init and
    /// OnClickToggle.
    /// </summary>
    public void RefreshCheckState(bool bActive) => toggle_Select.value = bActive;

    public void SetToggleActive(bool bActive)
    {
        if(toggle_Select != null)
        {
            UIUtil.SetActive(toggle_Select, bActive);
        }
    }

    public void OnClickToggle()
    {
        // Without onAddInfo, no callback runs and the sprite is not updated.
        if (onAddInfo != null)
        {
            if(toggle_Select.value)
            {
                onAddInfo(info);
            }
            else
            {
                if(onSubInfo != null)
                {
                    onSubInfo(info);
                }
            }

            if(sprite_Select != null)        UIUtil.SetActive(sprite_Select, toggle_Select.value);
        }
    }

    public void ResetFrontCard()
    {
        // Does nothing until an Apply has found a card.
        if (dualCard == null) return;
        dualCard.SetCardActive(true);
    }
}
