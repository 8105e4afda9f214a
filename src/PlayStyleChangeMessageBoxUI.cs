/*
 * Shows a short animated notice when a unit's play style changes, with the previous and new style
 * backgrounds side by side. Open activates the box and hands both styles to Apply, which fills the
 * sprites, starts a 2.2-second timer and turns the animation on. While that flag is set, manual
 * closing is ignored, and Update closes the box once the timer expires.
 */
using UnityEngine;

//----------------------------------------------
/// <summary>
/// 플레이 스타일 변환 메시지 표시
/// </summary>
//----------------------------------------------
public class PlayStyleChangeMessageBoxUI : UIBase
{
	//==============================================
	[SerializeField]
	private Animation animation		= null;
	[SerializeField]
	private UISprite sprite_Prev	= null;
	[SerializeField]
	private UISprite sprite_Next	= null;
	[SerializeField]
	private UILabel label_Desc		= null;
	
	/// <summary>
	/// True while the change effect plays; OnClose ignores requests and Update watches the timer
	/// only while it is set.
	/// </summary>
	private bool	isActiveAni	= false;
	private ExpireTimer timer	= new ExpireTimer();
	//==============================================
	public static PlayStyleChangeMessageBoxUI Open(PlayStyle newPlayStyle, PlayStyle prevPlayStyle)
	{
		PlayStyleChangeMessageBoxUI msgBoxUI	= MainUI.ActiveUI<PlayStyleChangeMessageBoxUI>(UI.PlayStyleChangeMessageBoxUI, new UIResc(KEY.PLAYSTYLE_MSGBOX_RESC), true, false);
		
		// When ActiveUI returns null, Apply is skipped and the caller receives null.
		if(msgBoxUI != null)
			msgBoxUI.Apply(newPlayStyle, prevPlayStyle);
		
		return msgBoxUI;
	}
	//----------------------------------------------
	public override void Init()
	{
		base.Init();
		
		UIUtil.SetLabel(label_Desc, 941102, null);
		
		SetAniState(false);
	}
	//----------------------------------------------
	public override void Clear()
	{
		base.Clear();
	}
	//----------------------------------------------
	public override bool Shuts()
	{
		// Reports true even when OnClose ignored the request because the animation was still
		// playing.
		OnClose();

		return true;
	}
	//----------------------------------------------
	private void Update()
	{
		if(isActiveAni)
		{
			if(timer.isExpire)
			{
				// The flag must be cleared first, since OnClose returns early while it is set.
				SetAniState(false);
				OnClose();
			}
			else
			{
				return;
			}
		}
	}
	//----------------------------------------------
	/// <summary>
	/// 닫기
	/// </summary>
	//----------------------------------------------
	public void OnClose()
	{
		if(isActiveAni)
			return;
		
		SetAniState(false);
		SetActive(false);
	}
	//----------------------------------------------
	/// <summary>
	/// 적용
	/// </summary>
	//----------------------------------------------
	public void Apply(PlayStyle newPlayStyle, PlayStyle prevPlayStyle)
	{
		// When no usable atlas or texture is assigned, the card common atlas is loaded before the
		// sprite name is applied.
		if(sprite_Prev.atlas == null || sprite_Prev.atlas.texture == null)
			sprite_Prev.atlas	= AppAtlas.Utility.GetCardCommonAtlas();
		
		string prevBgName =  Manage.Utility.GetPlayStyleBGName(prevPlayStyle, UnitEnum.Size.Large);
		UIUtil.SetSprite(sprite_Prev, prevBgName, false);
		
		if(sprite_Next.atlas == null || sprite_Next.atlas.texture == null)
			sprite_Next.atlas	= AppAtlas.Utility.GetCardCommonAtlas();
		
		string nextBgName =  Manage.Utility.GetPlayStyleBGName(newPlayStyle, UnitEnum.Size.Large);
		UIUtil.SetSprite(sprite_Next, nextBgName, false);
		
		// About 2.2 seconds after Apply, Update clears the animation and closes the box.
		timer.Active(2.2f);
		
		SetAniState(true);
		
		AppSound.PlayUISound(UIEffectSound.Enchant_Restore, true, 0, 0);
	}
	//----------------------------------------------
	/// <summary>
	/// 애니메이션 상태
	/// </summary>
	//----------------------------------------------
	private void SetAniState(bool isActive)
	{
		if(animation == null)
			return;
		
		// The flag changes only when an animation object is assigned.
		isActiveAni = isActive;
		
		UIUtil.SetActive(animation.gameObject, isActive);
	}
}
