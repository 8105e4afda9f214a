/*
 * Shows the outcome of one roulette spin. ApplyResult makes the view visible, chooses the diamond
 * or gold effect by roulette type and draws the won item. OnClose refreshes the top bar's money
 * display before hiding, so balances changed by the spin appear once the result is dismissed.
 */
using UnityEngine;


public class RouletteResultViewUI : UIBase
{
    //  inspector
    [SerializeField]
    Unit.ItemUnitUI			unit_ResultItem;
    [SerializeField]
    UILabel					label_ResultDesc;

    [SerializeField]
    GameObject              ui_Eff_Result_Gold;
    [SerializeField]
    GameObject              ui_Eff_Result_Dia;


    //  public method
    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel( this.label_ResultDesc, 936125 );
    }
    public override void Clear()
    {
        base.Clear();   
    }
    public override bool Shuts()
    {
        this.OnClose();
        return true;
    }

    public void ApplyResult( Roulette.eType type, ItemUnitEx resultItem )
    {
        SetActive( true );

        // Only CASH counts as a diamond result; GOLD and every other type show the gold effect.
        bool isDiaResult = ( type == Roulette.eType.CASH );

        UIUtil.SetActive( this.ui_Eff_Result_Dia, isDiaResult );
        UIUtil.SetActive( this.ui_Eff_Result_Gold, !isDiaResult );

        // With a null item the effects still switch, but the item display keeps whatever it showed
        // before.
        if( resultItem != null )
        {
            if( unit_ResultItem != null )
            {
                unit_ResultItem.SetToolTip( null, false );
                unit_ResultItem.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ) );
                unit_ResultItem.Apply( new ItemUnit( resultItem.itemID, resultItem.itemCount ) );
            }
        }
    }
    public void OnClose()
    {
        MainTopUI.RefreshMyMoney();
        SetActive( false );
        //  effect play
        AppSound.PlayUISound( UIEffectSound.Cancel );
    }

}
