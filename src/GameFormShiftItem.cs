/*
 * Displays one selectable formation entry in a formation-shift list, with its map icon, name,
 * auto-formation marker and auto state, and reports clicks with the formation's group ID. formID
 * also serves as a state flag. SetDefault sets it to 0 for the keep-current entry, SetFormation
 * sets it to -1 for a hidden empty slot, and otherwise it holds formData.group_ID. SetSelected and
 * OnClickItem both branch on that value.
 */
using System;
using UnityEngine;

//=============================================================================

public class GameFormShiftItem : UIBase
{
	[SerializeField]
	private UIToggleEx			toggle_Object		= null;
	[SerializeField]
	private UISprite			sprite_Icon			= null;
	[SerializeField]
	private UILabel				label_FormName		= null;
	[SerializeField]
	private GameObject			object_Auto			= null;
	[SerializeField]
	private UISprite			sprite_AutoBG		= null;
	[SerializeField]
	private GameObject			go_Eff_AutoSpriteAnim = null;
	[SerializeField]
	private GameObject			go_Eff_AutoBlink	= null;

	/// <summary>
	/// Both colours are created on the first SetAuto call and reused after that: opaque dark grey
	/// when auto is off, opaque blue when it is on.
	/// </summary>
	private UIColor				deactiveColor		= null;
	private UIColor				activeColor			= null;

	//------------------------------------------
	public int		formID		{ get; private set; }
	/// <summary>
	/// OnClickItem calls this with formID; while it is null, clicks do nothing.
	/// </summary>
	public Action<int> onClickItem { get; set; }

	//=============================================================================

	public void SetDefault()
	{
		// Zero marks the default entry, so SetSelected leaves its label colour alone, while
		// OnClickItem still reports 0 to the listener.
		this.formID = 0;

		if( object_Auto != null )
		{
			UIUtil.SetActive( object_Auto, false );
		}

		// 기본 대형 전환 관련 설정
		if( label_FormName != null )
		{
			UIUtil.SetLabel( label_FormName, 910069 );	// 현재 대형 유지
		}

		// 선택 해제
		this.SetSelected( false );
	}

	//------------------------------------------
	public void SetFormation( FormationData formData, AutoFormationData autoFormData, bool bAuto )
	{
		if( formData == null )
		{
			// -1 makes OnClickItem ignore clicks on this hidden slot.
			this.formID = -1;
			this.SetActive( false );
			return;
		}

		this.formID = formData.group_ID;

		// 활성화
		this.SetActive( true );
		// Selection is cleared before the content is filled, so an item that was selected earlier
		// starts unselected.
		this.SetSelected( false );

		if( sprite_Icon != null )
		{
			UIUtil.SetSprite( sprite_Icon, formData.mapIcon, true );
		}

		if( label_FormName != null )
		{
			UIUtil.SetLabel( label_FormName, Manage.Utility.GetString( formData.formNameID ) );
		}

		// 오토 아이콘
		if( object_Auto != null )
		{
			// The marker shows only when auto data exists and isAutoIcon is set; a null
			// autoFormData hides it.
			UIUtil.SetActive( object_Auto, autoFormData != null && autoFormData.isAutoIcon == true );
		}

		// 오토 대형인지 유무
		this.SetAuto( bAuto );
	}

	//------------------------------------------
	public void SetSelected( bool bSelect )
	{
		if( this.toggle_Object != null )
		{
			this.toggle_Object.Set( bSelect, true );
		}

		// The default entry (formID 0) keeps its label colour; any other entry gets table colour 7
		// when selected and 8 when not.
		if( label_FormName != null && this.formID != 0 )
		{
			UIUtil.SetColor( label_FormName, bSelect == true ? ContentsColorTBL.GetUIColor(7) : ContentsColorTBL.GetUIColor(8) );
		}

		if( go_Eff_AutoSpriteAnim != null )
		{
			// The auto sprite animation follows selection, not the auto state that SetAuto shows.
			UIUtil.SetActive( go_Eff_AutoSpriteAnim, bSelect );
		}
	}

	//------------------------------------------
	public void SetAuto( bool bAuto )
	{
		if( this.deactiveColor == null )
		{
			this.deactiveColor = new UIColor(  (byte)56, (byte)56, (byte)56, (byte)255 );
		}

		if( this.activeColor == null )
		{
			this.activeColor = new UIColor(46,114,213,255);
		}

		if( sprite_AutoBG != null )
		{
			UIUtil.SetColor( sprite_AutoBG, bAuto == true ? activeColor : deactiveColor );
		}

		if (go_Eff_AutoBlink != null)
		{
			UIUtil.SetActive(go_Eff_AutoBlink, bAuto);
		}
	}

	//------------------------------------------
	public void OnClickItem()
	{
		// Hidden slots never notify the listener; the default entry does, passing 0.
		if( this.formID == -1 )
		{
			return;
		}

		if( this.onClickItem != null )
		{
			this.onClickItem( this.formID );
		}
	}
}
