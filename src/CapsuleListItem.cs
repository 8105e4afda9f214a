/*
 * Shows one capsule row: an item name tinted by capsule type, a remaining count or a sold-out
 * mark, and an icon with a coloured glow. Init must run before Apply. Init sets the icon atlas,
 * hides the glow and fills the sold-out text. Apply then looks up the item table for the name and
 * the capsule table for the icon. Either lookup failing skips only its own part.
 */
using UnityEngine;

public class CapsuleListItem : UIBase
{
    [SerializeField]
    private UISprite sprite_Icon    = null;
    [SerializeField]
    private UISprite sprite_SoldOut = null;
    [SerializeField]
    private UITexture texture_IconEff   = null;

    [SerializeField]
    private UILabel label_Name      = null;
    [SerializeField]
    private UILabel label_Count     = null;
    [SerializeField]
    private UILabel label_SoldOut   = null;

    public override void Init()
    {
        base.Init();

        // SetIcon later relies on this atlas being assigned and only swaps in another atlas when
        // none is set.
        sprite_Icon.atlas   = AppAtlas.Utility.GetUIAtlas( "Texture_Icon" );
        UIUtil.SetActive( texture_IconEff.gameObject, false );

        UIUtil.SetLabel( label_SoldOut, 936204 );
    }

    public void Apply( Capsule.CapsuleData capsuleData )
    {
        if ( capsuleData == null )
        {
            return;
        }

        SetLabel( capsuleData );
        
        // Zero or negative stock shows the sold-out sprite and hides the count. For example,
        // remainQt 0 gives the mark with an empty label, while remainQt 3 hides the mark and shows
        // "3".
        UIUtil.SetActive( sprite_SoldOut, capsuleData.remainQt <= 0 );

        UIUtil.SetActive( label_Count, capsuleData.remainQt > 0 );
        UIUtil.SetLabel( label_Count, ( capsuleData.remainQt > 0 )? capsuleData.remainQt.ToString() 
                                                                   : string.Empty );

        SetIcon( capsuleData );
    }

    private void SetIcon( Capsule.CapsuleData capsuleData )
    {
        // An unknown type returns before the sprite or glow is touched, so both keep whatever
        // state they last had.
        Capsule.CapsuleInfo capsuleInfo = CapsuleInfoTBL.GetInfoByType( capsuleData.type );
        if( capsuleInfo == null )
        {
            return;
        }

        // Falls back to a second atlas only when no atlas is assigned at this point.
        if( sprite_Icon.atlas == null )
        {
            sprite_Icon.atlas   = AppAtlas.Utility.GetUIAtlas( "Texture_Icon_Item" );
        }

        UIUtil.SetSprite( sprite_Icon, capsuleInfo.name );

        // Only Normal, Medal and SP get a glow. Any other type hides it. The Medal glow, (1,
        // 216/255 ≈ 0.847, 0), matches the Medal name colour, but the Normal and SP glows differ
        // from their label colours.
        switch( capsuleData.type )
        {
        case Capsule.Type.Normal :
            UIUtil.SetColor( texture_IconEff, new Color( 1.0F, 0.0F, 0.0F, 1.0F ) );
            UIUtil.SetActive( texture_IconEff.gameObject, true );
            break;

        case Capsule.Type.Medal :
            UIUtil.SetColor( texture_IconEff, new Color( 1.0F, 216/255.0F, 0.0F, 1.0F ) );
            UIUtil.SetActive( texture_IconEff.gameObject, true );
            break;

        case Capsule.Type.SP :
            UIUtil.SetColor( texture_IconEff, new Color( 1.0F, 0.0F, 237/255.0F, 1.0F ) );
            UIUtil.SetActive( texture_IconEff.gameObject, true );
            break;

        default :
            UIUtil.SetActive( texture_IconEff.gameObject, false );
            break;
        }
    }

    private void SetLabel( Capsule.CapsuleData capsuleData )
    {
        // If the item is not in the table, the name label keeps its previous text and colour.
        ItemTBLData itemData    = ItemTBL.GetData( capsuleData.itemUID );
        if( itemData == null )
        {
            return;
        }

        Color color             = Color.white;

        switch( capsuleData.type )
        {
        case Capsule.Type.Normal :
            // Example: 84/255 ≈ 0.329, giving (1, 0.329, 0.329).
            color   = new Color( 1.0F, 84/255.0F, 84/255.0F, 1.0F );
            break;

        case Capsule.Type.SP :
            color   = new Color( 1.0F, 103/255.0F, 244/255.0F, 1.0F );
            break;

        case Capsule.Type.Medal :
            color   = new Color( 1.0F, 216/255.0F, 0.0F, 1.0F );
            break;

        default :
            color   = ContentsColorTBL.GetColor( 5 );
            break;
        }

        // The quantity is appended with no space. For example, itemQt 5 gives the item name
        // followed by "x5".
        UIUtil.SetLabel( label_Name, Manage.Utility.GetString( itemData.itemName ) + "x" + capsuleData.itemQt, color );
    }
}
