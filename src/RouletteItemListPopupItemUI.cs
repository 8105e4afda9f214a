/*
 * Draws one row in the roulette item list. Apply remembers the item ID and draws the item through
 * ItemUnitUI with its tooltip off and the 128 icon prefab. A click later reports that stored ID to
 * whatever handler the owning list assigned.
 */
using UnityEngine;

public class RouletteItemListPopupItemUI : UIBase
{
    //  inspector
    [SerializeField]
    Unit.ItemUnitUI			itemUI;

    //  delegate func
    public delegate void dgOnClickItemDetail( int itemID );

    //  public
    public dgOnClickItemDetail  onClickItemDetail;

    //  properties
    int                     currItemID  { get; set; }  //  아이템 상세 보기용 itemID

        
    public void Apply( ItemUnitEx itemData )
    {
        // A null item leaves both the icon and currItemID unchanged.
        if( itemData == null )
            return;

        //  아이템 상세 보기용 itemID
        this.currItemID = itemData.itemID;

        SetMainItemGroup( itemData );
    }

    void SetMainItemGroup( ItemUnitEx data )
    {
        if( data == null )
            return;

        if( itemUI != null )
        {
            itemUI.SetToolTip( null, false );
            itemUI.SetViewer( new Unit.ItemUnitUI.Viewer( false, true ) );
            itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ) );
            itemUI.Apply( new ItemUnit( data.itemID, data.itemCount ) );
        }
    }
    bool CheckMoneyType( ItemUnitEx data )
    {
        if( data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Cash ||
            data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.Mileage ||
            data.itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney )
            return true;

        return false;
    }


    public void OnClickItemDetail()
    {
        // With no handler assigned the click does nothing. The reported ID is 0 if Apply never
        // received an item.
        if( onClickItemDetail != null )
            onClickItemDetail( currItemID );
    }
}
