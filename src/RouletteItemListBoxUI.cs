/*
 * Shows a popup listing the roulette slot rewards for one roulette type. OpenDialog activates the
 * popup and calls Apply. Apply stores the type, sets the frame title and rebuilds the grid. To
 * rebuild, it removes the pooled entries and then takes one entry per slot from the pool, filling
 * it from the RouletteManager singleton. Init and Clear reset the stored type to NONE, so Apply
 * must run before a list is meaningful.
 */
using UnityEngine;


// 가능 아이템 리스트
public class RouletteItemListBoxUI : UIBase
{
    //  inspector
    [SerializeField]
    UILabel					label_Title;

    [SerializeField]
    UIScrollView			uiScrollView;
    [SerializeField]
    UIGrid					uiGrid;
    [SerializeField]
    GameObject				prefabItem;

    [SerializeField]
    UIButton				btn_OK;

    Roulette.eType			currRouletteType;

    public GameObjectPool   goPool  { get; private set; }
    RouletteManager         rouletteMgr   { get { return Singleton< RouletteManager >.Inst; } }


    public override void Init()
    {
        base.Init();

        // The pool is created once and kept across later Init calls; its 8 matches the 8 entries
        // SetItemList adds on each call.
        if( goPool == null )
            goPool = GameObjectPool.MakeComponent( this.gameObject, this.prefabItem, 8, 1 );

        this.currRouletteType = Roulette.eType.NONE;

        UIUtil.SetButton( this.btn_OK, true, 900081);
    }
    public override void Clear()
    {
        this.currRouletteType = Roulette.eType.NONE;

        ClearItem();

        base.Clear();
    }

    public override bool Shuts()
    {
        OnClick_Close();
        return true;
    }

    public void Apply( Roulette.eType type )
    {
        this.currRouletteType = type;

        SetTitle();

        SetItemList();
    }

    void SetTitle()
    {
        string title = string.Empty;

        // Any type other than CASH and GOLD leaves the title as an empty string.
        switch( this.currRouletteType )
        {
        case Roulette.eType.CASH:   title = Manage.Utility.GetString( 936117 );  break; //  다이아 획득처 확률
        case Roulette.eType.GOLD:   title = Manage.Utility.GetString( 936111 );  break; //  골드 획득처 확률
        }

        // The title is passed to a SmallBoxBaseFrameUI on the same object only if one exists;
        // without it the title is dropped.
        SmallBoxBaseFrameUI ui = GetComponent< SmallBoxBaseFrameUI >();
        if( ui != null )
        {
            ui.SetTitleString( title );
        }
    }
    void SetItemList()
    {
        // Clearing first keeps the grid at 8 entries when Apply runs again, instead of adding
        // another 8 on top.
        ClearItem();

        ItemUnitEx itemData;
        GameObject go;
        RouletteItemListPopupItemUI
            popupItem;

        for( int cnt = 0; cnt < 8; ++cnt )
        {
            // The slot index is cast to byte. A null result is ignored by the entry's Apply, so
            // that entry's item is not set by this call.
            itemData = this.rouletteMgr.GetRouletteItemBySlotIndex( this.currRouletteType, (byte)cnt );

            go = goPool.AddChild( this.uiGrid.gameObject );

            if( go != null )
            {
                popupItem = go.GetComponent< RouletteItemListPopupItemUI >();
                if( popupItem != null )
                {
                    popupItem.Init();
                    popupItem.Apply( itemData );

                    popupItem.onClickItemDetail = OnClickItemDetail;
                }
            }
        }
    }

    void ClearItem()
    {
        if( goPool == null )
            return;

        // When Remove reports false, the method returns before the scroll position and grid layout
        // are reset.
        if( !goPool.Remove( this.uiGrid.gameObject ) )
        {
            //  이쪽으로 들어오는 건 실수... 
            //  예로 GameEquipUI와는 다르게 pool로 1주기 생성했다가
            //  갯수를 줄여서 만든다...
            return;
        }

        this.uiScrollView.ResetPosition();
        // Asks the grid to lay out its children again now that the entries are gone.
        this.uiGrid.repositionNow = true;
    }

    public void OnClick_Close()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );
        SetActive( false );
    }
    public void OnClick_Ok()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        SetActive( false );
    }

    void OnClickItemDetail( int itemID )
    {
    }

    public static RouletteItemListBoxUI OpenDialog( Roulette.eType type )
    {
        // If ActiveUI yields no popup, Apply is skipped and null is returned, so callers must
        // check the result.
        RouletteItemListBoxUI ui = MainUI.ActiveUI< RouletteItemListBoxUI >( UI.RouletteItemListBox, new UIResc( AppResc.uiRouletteItemListBox ), goMainCamera : true );
        if( ui != null )
        {
            ui.Apply( type );
        }

        return ui;
    }
}
