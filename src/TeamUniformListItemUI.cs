/*
 * Draws one uniform entry together with its selection highlight. Apply fills it from a real item,
 * while ApplyDefault builds a placeholder for the team's default uniform and picks the rosters it
 * covers from those that have no uniform. SetColorUIs swaps two palette indices between the
 * background, roster tags and time label according to selection, and shows roster tags by slot
 * type. Each frame, Update writes a fixed text for ID 0, the stack count for unused items or the
 * remaining time otherwise, and reports expiry through onExpireItem. Clicks leave as unique IDs
 * through onClickSelect, and the host pushes selection back through SetSelected.
 */
using System;
using UnityEngine;

public class TeamUniformListItemUI : UIBase
{
    [SerializeField]
    UISprite sprite_Bg;

    [SerializeField]
    UILabel label_Time;

    [SerializeField]
    UITexture texture_Uniform;

    [SerializeField]
    UILabel label_Buff;

    [SerializeField]
    UILabel label_Name;


    //---------------------------------------------------------------

    [SerializeField]
    RosterInfoUI uiRosterA;

    [SerializeField]
    RosterInfoUI uiRosterB;


    //-----------------------------------------------------------------

    public bool    isSelect     { get; private set; }
    public ItemData itemData     { get; private set; }

    /// <summary>
    /// Returns 0 when no item is set, so a click on an empty entry reports 0.
    /// </summary>
    public int uID
    {
        get { return itemData == null ? 0 : itemData.nUniqueID; }
    }

    public bool isValid
    {
        get { return itemData != null; }
    }

    /// <summary>
    /// The uniform manager is asked on every read, and Unused is returned when no item is set.
    /// </summary>
    public ItemData.EquipItemState itemDataEquipState
    {
        get
        {
            return itemData == null ? ItemData.EquipItemState.Unused : Manage.App.Uniform.GetEquipItemState( itemData );
        }
    }

    /// <summary>
    /// Pairs a roster tag's label and background so that they are shown, hidden and coloured
    /// together.
    /// </summary>
    [Serializable]
    public class RosterInfoUI
    {
        public UILabel  label_Roster;
        public UISprite sprite_Bg;

        public void SetActive( bool isActive )
        {
            UIUtil.SetActive( label_Roster, isActive );
            UIUtil.SetActive( sprite_Bg, isActive ); 
        }

        public void SetColor( int labelColor, int spriteColor )
        {
            UIUtil.SetColor( label_Roster, ContentsColorTBL.GetUIColor( labelColor ) );
            UIUtil.SetColor( sprite_Bg, ContentsColorTBL.GetUIColor( spriteColor ) );
        }
    }


    public Action<int>      onClickSelect  { get; set; }
    public Action<ItemData> onExpireItem   { get; set; }

    public void ApplyDefault()
    {
        // Examples: no uniform on roster 1 but one on roster 2 gives 2; no uniform on either
        // roster with the max roster valid gives 6; a uniform on roster 1, none on roster 2 and
        // the max roster valid gives 4; any other case gives 0.
        int rosterType = 0;

        if ( Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo( 1 ) == 0 )
        {
            rosterType = 2;
            if ( Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo( 2 ) == 0 && Singleton<RosterManager>.Inst.IsValidRoster( Roster.maxRosterNo ) )
                rosterType = 6;
        }
        else if ( Singleton<ItemManager>.Inst.GetUnifomItemIDByRosterNo( 2 ) == 0 && Singleton<RosterManager>.Inst.IsValidRoster( Roster.maxRosterNo ) )
        {
            rosterType = 4;
        }
        else
        {
            rosterType = 0;
        }

        // The boolean argument is true only when the branches above chose a roster type.
        itemData = new ItemData( 0, 0, 0, 5, 0, 0, 0 < rosterType, 2, 0, rosterType ); 
        this.isSelect = false;
        UIUtil.SetLabel( label_Buff, 929086 );
        UIUtil.SetLabel( label_Name, 929120 );
        UIUtil.SetColor( this.sprite_Bg, ContentsColorTBL.GetUIColor( 20 ) );
        UIUtil.SetTexture( this.texture_Uniform, Manage.Utility.GetItemIcon( TeamListTBL.GetData( Singleton<UserBase>.Inst.TeamID ).teamUniformIcon ) );        
        SetColorUIs( false );
    }

    public void Apply( ItemData data )
    {
        if ( data == null )
        {
            // On null nothing is changed, so the entry keeps showing its previous item.
            App.Utility.Assert( false );
            return;
        }

        itemData = data;
        isSelect = false;
        SetUniformUI();
        SetColorUIs( false );
    }

    public void RefreshSelectedUI( bool isSelected )
    {
        SetColorUIs( isSelected );
        // The field is stored after recolouring; SetColorUIs reads its own parameter, not this
        // field.
        isSelect = isSelected;
    }

    void Update()
    {
        // An entry whose unique ID is 0 shows a fixed text and skips both the stack count and the
        // expiry check.
        if ( itemData.nUniqueID == 0 )
        {
            UIUtil.SetLabel( label_Time, 929003 );
            return;
        }

        if ( itemDataEquipState == ItemData.EquipItemState.Unused )
        {
            UIUtil.SetLabel( label_Time, Manage.Utility.GetStringFormat( 929114, itemData.nStackCount ) );
        }
        else
        {
            bool isDay = false;
            UIUtil.SetLabel( label_Time, Singleton<ItemManager>.Inst.GetRemainString( itemData.nUniqueID, out isDay ) );

            // onExpireItem is raised on each frame in which the remaining-time query sets isDay.
            if ( isDay )
                OnExpireItem();
        }
    }

    void SetUniformUI()
    {
        UniformBuffData itemInfo = ManageUniformSpecTBL.GetBuffInfo( itemData.nItemEffValue );
        if ( itemInfo == null )
        {
            return;
        }
        UIUtil.SetLabel( label_Name, itemInfo.GetName() );
        UIUtil.SetColor( this.sprite_Bg, ContentsColorTBL.GetUIColor( 20 ) );
        UIUtil.SetTexture( texture_Uniform, Manage.Utility.GetItemIcon( itemData.nItemID ) );
        UIUtil.SetLabel( label_Buff, Manage.Utility.GetStringFormat( itemInfo.isCondition ? 929010 : 929146, itemInfo.Value ) );
    }

    void SetColorUIs( bool isSelect )
    {
        bool isExistA = false, isExistB = false;

        // nEquipSlot is read as a SlotType: A shows only the A tag, B only the B tag and All both,
        // while any other value shows neither.
        UniformBuffData.SlotType type = (UniformBuffData.SlotType)itemData.nEquipSlot;
        
        if ( type == UniformBuffData.SlotType.A )
        {
            isExistA = true;
        }
        else if ( type == UniformBuffData.SlotType.B )
        {
            isExistB = true;
        }
        else if ( type == UniformBuffData.SlotType.All )
        {
            isExistA = true;
            isExistB = true;
        }       

        // Selection swaps indices 20 and 7. Selected gives background 20, tag labels 20, tag
        // backgrounds 7 and time label 7; deselected gives the reverse of each.
        if ( isSelect )
        {
            UIUtil.SetColor( sprite_Bg, ContentsColorTBL.GetUIColor( 20 ) );
            SetRosterUI( uiRosterA, 20, 7, isExistA );
            SetRosterUI( uiRosterB, 20, 7, isExistB );
            UIUtil.SetColor( label_Time, ContentsColorTBL.GetUIColor( 7 ) );
        }
        else
        {
            UIUtil.SetColor( sprite_Bg, ContentsColorTBL.GetUIColor( 7 ) );
            SetRosterUI( uiRosterA, 7, 20, isExistA );
            SetRosterUI( uiRosterB, 7, 20, isExistB );
            UIUtil.SetColor( label_Time, ContentsColorTBL.GetUIColor( 20 ) );
        }
    }

    /// <summary>
    /// A null roster object is skipped, so one unassigned tag doesn't stop the other from being
    /// updated.
    /// </summary>
    void SetRosterUI( RosterInfoUI obj, int labelColor, int spriteColor, bool isActive = true )
    {
        if ( obj != null )
        {
            obj.SetActive( isActive );
            obj.SetColor( labelColor, spriteColor );
        }
    }
    

    /// <summary>
    /// Only an entry whose unique ID matches the passed ID is highlighted; every other entry is
    /// recoloured as deselected.
    /// </summary>
    public void SetSelected( int curItemID )
    {
        RefreshSelectedUI( itemData.nUniqueID == curItemID );
    }

    /// <summary>
    /// The menu sound plays even when no listener is assigned.
    /// </summary>
    public void OnClickUniform()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
        if ( onClickSelect != null )
            onClickSelect( uID );
    }

    /// <summary>
    /// Returns without doing anything when no item is set or no listener is assigned.
    /// </summary>
    void OnExpireItem()
    {
        if ( itemData == null )
        {
            return;
        }

        if ( onExpireItem != null )
            onExpireItem( itemData );
    }
}
