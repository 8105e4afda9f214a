/*
 * Drives the club-creation form inside a boxed dialog. It edits a scratch ClubBase rather than the
 * caller's data. OnEnter copies the incoming SetInfo into that scratch object and pushes it into
 * the name and description inputs, the emblem and skin previews, the two dropdown menus and the
 * optional nation row. The menu callbacks change only the scratch join and access types. Adjust,
 * also run by OnExit, writes the inputs and those two types back into SetInfo. Init must run
 * before OnEnter because it builds the menu data and the scratch object, and Clear discards them
 * again.
 */
using UnityEngine;
using Club;
using Unit;
using Manage;

public class ClubCreateBoxMainUI : UIBase, ClubCreateBoxUI.IState
{
	//-----------------------------------------------------------	
	public StringUIs	unit_Strings;
	public UIInput		input_Name;
	public UIInput		input_Desc;
	public GameObject	object_EmblemRoot;
	public GameObject	object_SkinRoot;
	public ClubBaseUI	unit_EmblemBase;
	public ClubBaseUI	unit_SkinBase;
	public UILabel		label_JoinMenu;
	public MenuListUI	unit_JoinMenu;
	public UILabel		label_AccessMenu;
	public MenuListUI	unit_AccessMenu;
	public GameObject	object_NationRoot;
	public UILabel		label_Nation;
	//-----------------------------------------------------------
	private ClubMenuListItemUI.BaseMenuData[]	joinMenuDatas;
	private ClubMenuListItemUI.BaseMenuData[]	accessMenuDatas;
	//
	private ClubBase	clubBaseDummy;

	//-----------------------------------------------------------	
	public override void Init()
	{
		base.Init();

		//joinMenu
		if (joinMenuDatas == null)
		{
			// Runs only when the arrays are missing, so repeated Init calls keep the existing
			// arrays. Each entry's type equals its index, which is cast to JoinType;
			// RefreshJoinMenuList relies on this when it compares an entry's type with the chosen
			// join type.
			joinMenuDatas = new ClubMenuListItemUI.BaseMenuData[3];
			for (int i = 0; i < joinMenuDatas.Length; i++)
			{
				joinMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetJoinTypeName((JoinType)i));
			}
		}
		//accessMenu
		if (accessMenuDatas == null)
		{
			// Only AccessType values 0 and 1 get entries, which is why RefreshAccessMenuList shows
			// the value 2 as 0.
			accessMenuDatas = new ClubMenuListItemUI.BaseMenuData[2];
			for (int i = 0; i < accessMenuDatas.Length; i++)
			{
				accessMenuDatas[i] = new ClubMenuListItemUI.BaseMenuData(i, Club.Utility.GetAccessTypeName((AccessType)i));
			}
		}
		//dummy
		if (clubBaseDummy == null)
			clubBaseDummy = new ClubBase();
		else
			clubBaseDummy.Clear();

		//문자열
		ApplyString();
	}
	//-----------------------------------------------------------	
	public override void Clear()
	{
		// Nulling the arrays makes the next Init rebuild them. The scratch object is cleared
		// without a null check, so Clear expects Init to have created it.
		joinMenuDatas	= null;
		accessMenuDatas	= null;

		//dummy
		clubBaseDummy.Clear();
		clubBaseDummy	= null;
		
		base.Clear();
	}
	//-----------------------------------------------------------	
	#region == IState ==
	//-----------------------------------------------------------	
	public void OnEnter (ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// If Init has not run, only the dialog frame is configured below.
		if (clubBaseDummy != null)
		{
			//base
			clubBaseDummy.clubName		= setInfo.clubBase.clubName;
			clubBaseDummy.description	= setInfo.clubBase.description;
			// Only the emblem key is copied; ApplyEmblem and ApplyBackSkin read iconID,
			// designColorID and skinID from the scratch emblem as it currently stands.
			clubBaseDummy.emblem.emblemKey		= setInfo.clubBase.emblem.emblemKey;
			// A nation number of 0 counts as unset and falls back to the user's nation, narrowed
			// to a byte.
			clubBaseDummy.nationNO			= setInfo.clubBase.nationNO != 0 ? setInfo.clubBase.nationNO : (byte)Singleton<UserBase>.Inst.nNation;
			clubBaseDummy.joinType		= setInfo.clubBase.joinType;
			clubBaseDummy.accessType	= setInfo.clubBase.accessType;
			//
			ApplyBase();
			ApplyEmblem();
			ApplyBackSkin();
			ApplyJoinMenuList();
			ApplyAccessMenuList();
			//
			SettingCYVERA();
		}

		//ui
		ApplyBox(ref boxUI);
	}
	//-----------------------------------------------------------	
	public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// Saving the current form here lets the values survive leaving this state.
		Adjust(ref setInfo);
	}
	//-----------------------------------------------------------	
	public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
	{
		// A missing input writes null, and a missing scratch object writes the Max enum member for
		// both join and access type.
		setInfo.clubBase.clubName		= input_Name != null ? input_Name.value : null;
		setInfo.clubBase.description	= input_Desc != null ? input_Desc.value : null;
		// Join and access types come from the scratch copy, which the menu callbacks keep current,
		// not from the menu labels.
		setInfo.clubBase.joinType		= clubBaseDummy != null ? clubBaseDummy.joinType : Club.JoinType.Max;
		setInfo.clubBase.accessType		= clubBaseDummy != null ? clubBaseDummy.accessType : Club.AccessType.Max;
	}
	//-----------------------------------------------------------	
	public void Reset()
	{
		// Empties the inputs, closes any open dropdown and clears the scratch copy; SetInfo is
		// left unchanged until the next Adjust.
		if (input_Name != null)
			input_Name.value = string.Empty;
		if (input_Desc != null)
			input_Desc.value = string.Empty;

		if (unit_JoinMenu != null)
			unit_JoinMenu.OnCloseMenu();
		if (unit_AccessMenu != null)
			unit_AccessMenu.OnCloseMenu();

		if (clubBaseDummy != null)
			clubBaseDummy.Clear();
	}

	//-----------------------------------------------------------	
	#endregion
	//-----------------------------------------------------------	
	private void ApplyBox (ref ClubBoxBaseFrameUI boxUI)
	{
		if (boxUI != null)
		{
			boxUI.SetTitle		(970022);							//클럽 생성하기
			// The OK label embeds the founding cost from GetCreateMoney, which is null when
			// neither cost is positive.
			boxUI.SetOKButtonName(Manage.Utility.GetStringFormat(970023, new object[] { GetCreateMoney() }));	//생성하기 xxxx원 or xxx GP
			boxUI.SetCancelButtonName(900082);						//취소하기
			boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);	//확인-취소
		}
	}
	//-----------------------------------------------------------	
	private string GetCreateMoney()
	{
		// Gold takes priority, and the Cash cost is used only when the Gold value is 0 or less.
		// For example, Gold 0 and Cash 500 give "500" followed by string 900084. The casts to long
		// drop fractions, so 1500.7 shows as 1500.
		float	money	= ClubDefineTBL.GetData(ClubDefine.Found_Gold);
		float	gp		= ClubDefineTBL.GetData(ClubDefine.Found_Cash);
		//
		if (0f < money)
			return string.Format("{0}{1}",	Manage.Utility.GetMoneyText((long)money),	
											Manage.Utility.GetString(900083));			//원
		else if (0f < gp)
			return string.Format("{0}{1}",	Manage.Utility.GetMoneyText((long)gp), 
											Manage.Utility.GetString(900084));
		//
		return null;
	}
	//-----------------------------------------------------------	
	private void ApplyBase()
	{
		if (input_Name != null)
		{
			input_Name.defaultText	= Manage.Utility.GetString(970024);
			// A null name and an empty name both become string.Empty.
			input_Name.value	= string.IsNullOrEmpty(clubBaseDummy.clubName) ? string.Empty : clubBaseDummy.clubName;
		}
		if (input_Desc != null)
		{
			input_Desc.defaultText	= Manage.Utility.GetString(970025);
			input_Desc.value	= string.IsNullOrEmpty(clubBaseDummy.description) ? string.Empty : clubBaseDummy.description;
		}
	}
	//-----------------------------------------------------------	
	private void ApplyEmblem()
	{
		// The emblem counts as blank when both iconID and designColorID are 0 or less. In that
		// case the empty-emblem root is shown and the preview hidden. For example, iconID 0 and
		// designColorID 3 is not blank, so the preview shows.
		bool	isClearEmblem	= (clubBaseDummy.emblem.iconID > 0 || clubBaseDummy.emblem.designColorID > 0) ? false : true;
		//
		if (object_EmblemRoot != null)
			UIUtil.SetActive(object_EmblemRoot, isClearEmblem);
		//
		if (unit_EmblemBase != null)
		{
			UIUtil.SetActive(unit_EmblemBase, !isClearEmblem);
			unit_EmblemBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}
	//-----------------------------------------------------------	
	private void ApplyBackSkin()
	{
		// The same switch as ApplyEmblem, decided by skinID alone.
		bool	isClearSkin	= 0 < clubBaseDummy.emblem.skinID ? false : true;
		//
		if (object_SkinRoot != null)
			UIUtil.SetActive(object_SkinRoot, isClearSkin);
		//
		if (unit_SkinBase != null)
		{
			UIUtil.SetActive(unit_SkinBase, !isClearSkin);
			unit_SkinBase.SetClubEmblem(clubBaseDummy.emblem);
		}
	}
	//-----------------------------------------------------------	
	private void ApplyString()
	{
		if (unit_Strings != null)
		{
			// The first argument is the label slot inside unit_Strings, and the second is the
			// string table ID.
			StringUIs.SetLabel(unit_Strings, 0, 970026);	//마크과 배경을 선택해 주세요.
			StringUIs.SetLabel(unit_Strings, 1, 970027);	//클럽명
			StringUIs.SetLabel(unit_Strings, 2, 970028);	//클럽 소개말
			StringUIs.SetLabel(unit_Strings, 3, 970029);	//클럽 관리 설정
			StringUIs.SetLabel(unit_Strings, 4, 970032);	//가입 방법
			StringUIs.SetLabel(unit_Strings, 5, 970033);	//공개 범위
			StringUIs.SetLabel(unit_Strings, 6, 920031);	//국가
		}
	}
	//-----------------------------------------------------------	
	private void ApplyJoinMenuList()
	{
		if (unit_JoinMenu != null)
		{
			// Setting count and calling Apply prepares the list items. Each item is then bound by
			// index to the matching data entry and to the selection callback, and the stored join
			// type is highlighted.
			unit_JoinMenu.count	= joinMenuDatas.Length;
			unit_JoinMenu.Apply();
			for (int i = 0; i < unit_JoinMenu.count; i++)
			{
				ClubMenuListItemUI	itemUI	= unit_JoinMenu.Get<ClubMenuListItemUI>(i);
				if (itemUI != null)
				{
					itemUI.Apply(joinMenuDatas[i]);
					itemUI.onAction	= OnSelectJoinType;
				}
			}
			//
			RefreshJoinMenuList((int)clubBaseDummy.joinType);
		}
	}
	//-----------------------------------------------------------	
	private void RefreshJoinMenuList(int joinType)
	{
		// Auth is displayed and highlighted as Apply. The stored join type itself stays Auth until
		// the user picks another entry.
		if (joinType == (int)Club.JoinType.Auth)
		{
			joinType	= (int)Club.JoinType.Apply;		//권한은 신청제로 표시
		}
		//
		string	joinName	= Club.Utility.GetJoinTypeName((Club.JoinType)joinType);
		//
		if (label_JoinMenu != null)
			UIUtil.SetLabel(label_JoinMenu, joinName, null);
		//
		if (unit_JoinMenu != null)
		{
			for (int i = 0; i < unit_JoinMenu.count; i++)
			{
				ClubMenuListItemUI	itemUI	= unit_JoinMenu.Get<ClubMenuListItemUI>(i);
				if (itemUI != null)
				{
					var	joinMenu	= joinMenuDatas[i];
					// Exactly one item is highlighted: the one whose type (its index) equals the
					// possibly remapped join type.
					var	select		= joinMenu.type == joinType ? true : false;
					//
					itemUI.SetSelect(select);
				}
			}
		}
	}
	//-----------------------------------------------------------	
	private void ApplyAccessMenuList()
	{
		if (unit_AccessMenu != null)
		{
			unit_AccessMenu.count	= accessMenuDatas.Length;
			unit_AccessMenu.Apply();
			for (int i = 0; i < unit_AccessMenu.count; i++)
			{
				ClubMenuListItemUI	itemUI	= unit_AccessMenu.Get<ClubMenuListItemUI>(i);
				if (itemUI != null)
				{
					itemUI.Apply(accessMenuDatas[i]);
					itemUI.onAction	= OnSelectAccessType;
				}
			}
			//
			RefreshAccessMenuList((int)clubBaseDummy.accessType);
		}
	}
	//-----------------------------------------------------------	
	private void RefreshAccessMenuList(int accessType)
	{
		// A stored access value of 2 has no menu entry, so it is displayed and highlighted as
		// entry 0. For example, 2 shows the name for AccessType 0.
		if (accessType == 2)
		{
			accessType	= 0;
		}
		//
		string	accessName	= Club.Utility.GetAccessTypeName((Club.AccessType)accessType);
		//
		if (label_AccessMenu != null)
			UIUtil.SetLabel(label_AccessMenu, accessName, null);
		//
		if (unit_AccessMenu != null)
		{
			for (int i = 0; i < unit_AccessMenu.count; i++)
			{
				ClubMenuListItemUI	itemUI	= unit_AccessMenu.Get<ClubMenuListItemUI>(i);
				if (itemUI != null)
				{
					var	aceessMenu	= accessMenuDatas[i];
					var	select		= aceessMenu.type == accessType ? true : false;
					//
					itemUI.SetSelect(select);
				}
			}
		}
	}
	//-----------------------------------------------------------
	private void SettingCYVERA()
	{
		// The nation row is shown only in the CYVERA configuration.
		if (Config.isCYVERA)
		{
            if (object_NationRoot != null)
                UIUtil.SetActive(object_NationRoot, true);

            ApplyNationName();
		}
		else
		{
            if (object_NationRoot != null)
                UIUtil.SetActive(object_NationRoot, false);
		}
	}
	//-----------------------------------------------------------
	private void ApplyNationName()
	{
		if (label_Nation != null)
		{
			// Looks up the scratch nation number. If no data is found, the label keeps whatever
			// text it already had.
			TeamNationData	nationData	= TeamCreateNationTBL.GetTeamNationData(clubBaseDummy.nationNO);
			if (nationData != null)
				UIUtil.SetLabel(label_Nation, nationData.nationName, null);
		}
	}
	//-----------------------------------------------------------	
	private void OnSelectJoinType (ClubMenuListItemUI.IMenuItemData	menuData)
	{
		// Expects the item data to be a BaseMenuData, as built in Init. The join type is stored
		// before the refresh, and the refresh works from the argument.
		var	select	= menuData as ClubMenuListItemUI.BaseMenuData;
		//
		clubBaseDummy.joinType	= (Club.JoinType)select.type;
		//
		RefreshJoinMenuList(select.type);
		//
		if (unit_JoinMenu != null)
			unit_JoinMenu.OnCloseMenu();
	}
	//-----------------------------------------------------------	
	private void OnSelectAccessType (ClubMenuListItemUI.IMenuItemData	menuData)
	{
		// The access type is stored after the refresh. This order makes no difference because
		// RefreshAccessMenuList uses only its argument.
		var	select	= menuData as ClubMenuListItemUI.BaseMenuData;
		//
		RefreshAccessMenuList(select.type);

		if (unit_AccessMenu != null)
			unit_AccessMenu.OnCloseMenu();
		//
		clubBaseDummy.accessType	= (Club.AccessType)select.type;
	}
}
