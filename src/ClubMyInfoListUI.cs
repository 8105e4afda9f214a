using UnityEngine;
using System;

// 클럽 리스트 UI
public class ClubMyInfoListUI : UIBase
{
/* INTERFACE *****************************************************************/
	// 메뉴 타입
	public enum Type
	{
		/// <summary>
		/// Enum values index toggle_Marks and list_MenuObjs, so the inspector arrays must follow
		/// this order; Max is a count, not a menu.
		/// </summary>
		ClubCard = 0,
		Online,
		TopPlayer,
		Max
	}

	// 메뉴 인터페이스
	public interface IMenu
	{
		/// <summary>
		/// Apply is followed by a scroll reset and recentering on the club card; Refresh keeps the
		/// current page.
		/// </summary>
		void Apply  ();
		void Refresh();	
		bool IsShow ();
	}

/* VARIABLES *****************************************************************/
	[SerializeField] private ClubMainClubCardItemUI  menu_ClubCard;
	[SerializeField] private ClubMainOnlineItemUI    menu_Online;
	[SerializeField] private ClubMainTopPlayerItemUI menu_TopPlayer;
	[SerializeField] private GameObject[]			 list_MenuObjs;		// 메뉴 오브젝트

	[SerializeField] private UIToggle[]				 toggle_Marks;		// 마크 토글
	[SerializeField] private UIScrollView			 scroll_Object;		// 오브젝트부 스크롤뷰
	[SerializeField] private UIGrid					 grid_Object;		// 오브젝트부 그리드
	[SerializeField] private UIGrid					 grid_Mark;			// 마크부 그리드

/* PROPERTIES ****************************************************************/
	public int				showCount	{ get; private set; }
	private IMenu[]			list_Menus	{ get; set; }

	// 클럽 설정 버튼 클릭
	public Action			onClickSetup{ get; set; }

/* DELEGATE ******************************************************************/
/* UNITY CALLBACKS ***********************************************************/
/* PUBLIC METHODS ************************************************************/
	// 초기화
	public override void Init()
	{
		base.Init();
	
		// 센터 체크
		if(grid_Object != null)
		{
			UICenterOnChild list = grid_Object.GetComponent<UICenterOnChild>();

			if(list != null)
			{
				// Keeps the page marks in step with whichever menu the scroll view snaps to.
				list.onCenter = OnCenterItem;
			}
		}

		// 초기화
		Initialize();
	}
/// <summary>
	/// 초기화
	/// </summary>
	private void Initialize()
	{		
		// 메뉴 초기화
		if(menu_ClubCard  != null) {
			menu_ClubCard.Init();
			// The lambda reads onClickSetup when clicked, so the handler may be assigned after
			// Init.
			menu_ClubCard.onClickSetup = () => OnClickSetup();
		}

		if(menu_Online    != null) 
			menu_Online   .Init();
		
		if(menu_TopPlayer != null) 
			menu_TopPlayer.Init();
	}

	// 데이터 적용
	public void Apply()
	{
		// With no menu objects assigned, nothing is applied and no marks change.
		if (list_MenuObjs == null) return;

		ApplyMenu(menu_ClubCard,  Type.ClubCard);
		ApplyMenu(menu_Online,	  Type.Online);
		ApplyMenu(menu_TopPlayer, Type.TopPlayer);

		// 리포지션
		Reposition();
	}

	// 갱신
	public void Refresh()
	{
		if(list_MenuObjs == null) return;	
		
		RefreshMenu(menu_ClubCard,  Type.ClubCard);
		RefreshMenu(menu_Online,    Type.Online);
		RefreshMenu(menu_TopPlayer, Type.TopPlayer);

		// Mark/Content Grid Reposition
		if(grid_Mark   != null) 
			grid_Mark  .Reposition();

		// Unlike Apply, this does not reset the scroll view or recenter, so the visible menu stays
		// put.
		if(grid_Object != null)
			grid_Object.Reposition();			
	}

	// 온라인 인원 갱신
	public void RefreshOnline()
	{
		if(menu_Online != null)
			menu_Online.Refresh();
	}
	
/* PRIVATE METHODS ***********************************************************/
	// 메뉴 적용
	private void ApplyMenu(IMenu menu, Type type)
	{
		if(menu == null) return;

		menu.Apply();

		// A menu's mark is shown only while that menu reports itself shown; a type with no toggle
		// is skipped.
		if(IsValidMark(type))
			UIUtil.SetActive(toggle_Marks[(int)type], menu.IsShow());
	}

	// 메뉴 갱신
	private void RefreshMenu(IMenu menu, Type type)
	{
		if(menu == null) return;

		menu.Refresh();
		
		if(IsValidMark(type))
			UIUtil.SetActive(toggle_Marks[(int)type], menu.IsShow());
	}

	// 마크 활성 여부
	private bool IsValidMark(Type type)
	{
		if(toggle_Marks == null)		return false;
		// A toggle array shorter than the enum leaves the later menus without marks.
		if(toggle_Marks.Length <= (int)type)return false;
		if(toggle_Marks[(int)type]==null)	return false;

		return true;
	}

	// 리포지션
	private void Reposition()
	{
		// Mark Grid
		if(grid_Mark != null)	grid_Mark.Reposition();

		// Object Grid/Scroll 리포지션
		if(grid_Object != null)
			grid_Object.Reposition();			

		// The scroll view is reset after the grid is laid out, so it measures the new layout.
		if(scroll_Object != null)
			scroll_Object.ResetPosition();

		// 클럽 카드 메뉴로 포커싱
		OnCenterItem(menu_ClubCard.gameObject);
	}

	// 아이템 센터링
	private void OnCenterItem(GameObject go)
	{
		// Marks pair with menu objects by index; the loop stops at the shorter array and turns on
		// only the mark whose object is centered.
		for(int i=0; i<list_MenuObjs.Length; i++)
		{
			if(i >= toggle_Marks.Length)break;

			toggle_Marks[i].Set((list_MenuObjs[i].gameObject == go)? true : false);
		}
	}

	// 클럽 설정 버튼 클릭
	private void OnClickSetup()
	{
		if(onClickSetup != null)
			onClickSetup();
	}
}
