/*
 * Fills one row of a post-match growth list from a single EXP reward entry. Apply looks the player
 * up in PlayerTBL by pID and, only when a row is found, writes the year, name, enchant, position
 * and level widgets. It then stores the entry's uID and the caller's callback. A later click plays
 * a UI sound and reports that stored uID, so the click handler depends on Apply having filled the
 * row first.
 */
using UnityEngine;
using Manage;
using Card;

public class MatchPlayerGrowthListItemUI : UIBase
{
    [SerializeField]
    UILabel label_Year;
    [SerializeField]
    UILabel label_Name;
    [SerializeField]
    UILabel label_Enchant;
    [SerializeField]
    UILabel label_Position;
    [SerializeField]
    UILabel label_Level;
    [SerializeField]
    UISprite sprite_Year;
    [SerializeField]
    UISprite sprite_Encahnt;
    [SerializeField]
    UIProgressBar progressBar_ExpBefore;
    [SerializeField]
    UIProgressBar progressBar_ExpAfter;
    [SerializeField]
    UIButton button_Grow;
    int uniqueID;

    public dgOnUIEventArg1 onClickGrow { get; set; }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Match.GameReward.EXP exp, dgOnUIEventArg1 onClick)
    {
        Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);

        // A null entry or a pID of 0 or below skips the table lookup; pData is then null and
        // nothing below runs, so the row keeps whatever labels, uniqueID and callback it held
        // before.
        var pData = ( exp != null && exp.pID > 0 ) ? PlayerTBL.GetData( exp.pID ) : null;

        if( pData != null )
        {
            SetPlayerInfo( exp, pData );
            // uniqueID has to be assigned before SetEnableButton, because RefreshButton asserts
            // that the uID it receives equals uniqueID.
            uniqueID = exp.uID;
            SetEnableButton( exp.uID );

            onClickGrow = onClick;
        }
    }

    void SetPlayerInfo(Match.GameReward.EXP exp, PlayerData pData)
    {
        SetYear( pData );

        UIUtil.SetLabel( label_Name, pData.name );

        SetEnchant( exp.enchant );

        UIUtil.SetLabel( label_Position, Manage.Utility.GetPositionNameENG( (PlayerPosition)exp.position ) );

        SetLevelAndExpProgressBar( exp );
    }

    void SetYear( PlayerData pData )
    {
        UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(pData));
        Card.Utility.SetCardIcon( sprite_Year, Card.Utility.GetYearIcon( pData, UnitEnum.Size.Large ), true );
    }

    void SetEnchant(int enchant)
    {
        UIUtil.SetLabel(label_Enchant, Card.Utility.GetEnchantText(enchant));
        Card.Utility.SetCardIcon( sprite_Encahnt, Card.Utility.GetEnchantBG( enchant, UnitEnum.Size.Large ), true );
    }

    void SetLevelAndExpProgressBar( Match.GameReward.EXP exp )
    {
        var level = 0;

        // The level value passed into message 900209 is the local 0 declared above, and both
        // progress bars are set to 0 regardless of the entry.
        UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(900209, level), CustomColor.Color_11);

        UIUtil.SetProgressBar(progressBar_ExpBefore, 0f);
        UIUtil.SetProgressBar(progressBar_ExpAfter,  0f);
    }

    void SetEnableButton(int uID)
    {
        RefreshButton(uID);
    }

    /// <summary>
    /// The OK sound plays even when no callback is set; the callback receives the stored uniqueID
    /// rather than a list index.
    /// </summary>
    public void OnClickGrow()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickGrow != null)
        {
            onClickGrow(uniqueID);
        }
    }

    public void RefreshButton( int uID )
    {
        // Only the assertion reads uID; the grow button is then set with false in every case.
        App.Utility.Assert(uID == uniqueID);
        UIUtil.SetButton(button_Grow, false);
    }
}
