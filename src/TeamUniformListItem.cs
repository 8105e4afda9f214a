/*
 * Shows one uniform item as a list row. Apply stores the item, fills in its name, icon, buff text,
 * roster markers and a state-coloured time label, and keeps the host callbacks. Each frame, Update
 * rewrites the time label with the remaining time for kept or equipped items, and reports the item
 * through the end callback when the remaining-time query flags it. Clicks go out as unique IDs.
 * The host answers through OnSelectedItem and OnEquipedItem, so only one row stays selected and
 * the equip button can appear only on a selected row.
 */
using UnityEngine;

public class TeamUniformListItem : UIBase
{
    [SerializeField]
    private GameObject selectImage;
    [SerializeField]
    private UISprite stateImage;
    [SerializeField]
    private UILabel timeText;
    [SerializeField]
    private UITexture uniformTexture;
    [SerializeField]
    private UILabel uniformName;
    [SerializeField]
    private UILabel uniformValue;
    [SerializeField]
    private GameObject rosterA;
    [SerializeField]
    private GameObject rosterB;
    [SerializeField]
    private GameObject equipButton;

    [SerializeField]
    private UILabel equipText;

    /// <summary>
    /// Host callbacks are set by Apply and null-checked before each use, so passing null only
    /// silences that event.
    /// </summary>
    private System.Action<int> onSelectID = null;
    private System.Action<int> onEquipID = null;
    private System.Action<ItemData> onEndItem = null;

    private bool isSelect = false;
    private ItemData itemData = null;
    private ItemData.EquipItemState equipState = ItemData.EquipItemState.Unused;

    //------------------------------------------------------------------------------------------

    void Awake()
    {
        UIUtil.SetLabel( equipText, 929009 );
    }

    public bool Apply( ItemData data, System.Action<int> select, System.Action<int> equip, System.Action<ItemData> end )
    {
        if ( data == null )
        { 
            Debug.LogError( "item data is null!" );
            return false;
        }

        this.itemData = data;
        // SetEquipStateUI below recomputes equipState from the slot and expiry fields, so later
        // code sees the state that it derives.
        this.equipState = Manage.App.Uniform.GetEquipItemState( data );
        
        // The row starts deselected, which also hides the equip button.
        SetSelectUI( false );
        SetUniformUI();
        SetRosterUI();
        SetEquipStateUI();

        this.onSelectID = select;
        this.onEquipID = equip;
        this.onEndItem = end;

        return true;
    }

    public void Refresh()
    {
        SetSelectUI( false );
        SetRosterUI();
        SetEquipStateUI();
    }

    /// <summary>
    /// This method only hides the equip button and never shows it; the button appears only when
    /// OnEquipedItem runs while the row is selected.
    /// </summary>
    void SetSelectUI( bool value )
    {
        this.isSelect = value;
        UIUtil.SetActive(selectImage, this.isSelect);
        if ( this.isSelect == false )
        {
            UIUtil.SetActive( this.equipButton, false );
        }
    }

    void SetUniformUI()
    {
        UniformBuffData itemInfo = ManageUniformSpecTBL.GetBuffInfo( this.itemData.nItemEffValue );
        if ( itemInfo == null )
            return;

        UIUtil.SetLabel( this.uniformName, itemInfo.GetName() );
        UIUtil.SetTexture( this.uniformTexture, Manage.Utility.GetItemIcon( this.itemData.nItemID ) );
        UIUtil.SetLabel( this.uniformValue, Manage.Utility.GetStringFormat( itemInfo.isCondition ? 929010 : 929146, itemInfo.Value ) );        
    }

    void SetRosterUI()
    {
        bool isRosterA = false, isRosterB = false;
        // Slot codes map to roster markers: 2 shows A, 4 shows B and 6 shows both, while any other
        // value hides both.
        if ( this.itemData.nEquipSlot == 2 ) { isRosterA = true; }
        else if ( this.itemData.nEquipSlot == 4 ) { isRosterB = true; }
        else if ( this.itemData.nEquipSlot == 6 ) { isRosterA = true; isRosterB = true; }

        this.rosterA.SetActive( isRosterA );
        this.rosterB.SetActive( isRosterB );
    }

    void SetEquipStateUI()
    {
        // An item with slot 0 counts as Keep when its expiry time is nonzero and as Unused
        // otherwise; any nonzero slot means Equip.
        if ( this.itemData.nEquipSlot == 0 )
        {
            this.equipState = this.itemData.nExpireTime != 0 ? ItemData.EquipItemState.Keep : ItemData.EquipItemState.Unused;
        }
        else
        {
            this.equipState = ItemData.EquipItemState.Equip;
        }

        switch ( this.equipState )
        {
        case ItemData.EquipItemState.Unused:
            {
                UIUtil.SetColor( this.stateImage, CustomColor.Color_08 );
                UIUtil.SetLabel( this.timeText, Manage.Utility.GetStringFormat( 929005, this.itemData.nStackCount ), CustomColor.Color_03 );
            }
            break;
        case ItemData.EquipItemState.Keep:
            {                
                UIUtil.SetColor( this.stateImage, CustomColor.Color_20 );
                UIUtil.SetLabel( this.timeText, Manage.Utility.GetStringFormat( 929005, this.itemData.nStackCount ), CustomColor.Color_20 );
            }
            break;
        case ItemData.EquipItemState.Equip:
            {
                UIUtil.SetColor( this.stateImage, CustomColor.Color_07 );
                UIUtil.SetLabel( this.timeText, Manage.Utility.GetStringFormat( 929005, this.itemData.nStackCount ), CustomColor.Color_07 );
            }
            break;
        }
    }

    void Update()
    {
        // Unused rows keep the stack-count label written by SetEquipStateUI, while Keep and Equip
        // rows have it replaced each frame by the remaining time.
        if ( this.equipState == ItemData.EquipItemState.Unused )
            return;

        bool isDay = false;
        if ( this.equipState == ItemData.EquipItemState.Keep )
        {
            UIUtil.SetLabel( this.timeText, Singleton<ItemManager>.Inst.GetRemainString(this.itemData.nUniqueID, out isDay), (UIColor)Color.white );
        }
        else
        {
            UIUtil.SetLabel( this.timeText, Singleton<ItemManager>.Inst.GetRemainString(this.itemData.nUniqueID, out isDay), (UIColor)new Color( 0f, 162f / 255f, 237f / 255f ) );
        }

        // The end callback is invoked on every frame in which the remaining-time query sets isDay,
        // not just once.
        if ( isDay )
        {
            if ( this.onEndItem != null ) this.onEndItem( this.itemData );
        }
    }

    public void OnClickSelect()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
        SetSelectUI( !this.isSelect );
        // The toggle sends the item's unique ID when the row ends up selected and 0 when it ends
        // up deselected; two clicks in a row send the ID and then 0.
        if ( this.onSelectID != null ) this.onSelectID( this.isSelect ? this.itemData.nUniqueID : 0 );
    }

    public void OnClickEquip()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        if ( this.onEquipID != null ) this.onEquipID( this.itemData.nUniqueID );
    }

    public void OnSelectedItem( int uID )
    {
        // The host can broadcast the newly selected ID to every row, so all other rows drop their
        // selection and hide their equip buttons.
        if ( this.itemData.nUniqueID != uID )
        {
            SetSelectUI( false );
        }
    }

    public void OnEquipedItem( int uID )
    {
        // Example: on a selected row with ID 7, OnEquipedItem(7) hides the button and
        // OnEquipedItem(3) shows it; unselected rows ignore the call.
        if ( this.isSelect )
        {
            UIUtil.SetActive( this.equipButton, this.itemData.nUniqueID != uID );
        }
    }
}
