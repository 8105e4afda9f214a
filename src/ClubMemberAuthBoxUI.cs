/*
 * Shows a dialog for changing one club member's authority level. Open activates the box and Apply
 * fills four level-info rows and four selectable level buttons in the fixed order Manager,
 * HeadCoach, Coach, Athlete, clearing any earlier choice. Clicking a button records
 * selectedAuthLevel, turns that button's toggle on and rewrites the prompt to name the user, their
 * current level and the chosen one. OnOK needs a choice, asks for extra confirmation when Manager
 * is picked, then closes the box and sends the change with the user's key.
 */
using UnityEngine;

public class ClubMemberAuthBoxUI : UIBase
{
	#region [SerializeField]
	[SerializeField] Unit.StringUIs unit_Strings;
	[SerializeField] UILabel label_Text;

	/// <summary>
	/// Both arrays are indexed 0 to 3 in the order Manager, HeadCoach, Coach, Athlete, and the fill
	/// methods write four entries without length checks, so each needs at least four elements.
	/// </summary>
	[SerializeField] LevelInfoUI[] item_LevelInfos;
	[SerializeField] AuthSelectUI[] item_AuthSelect;

	[SerializeField] ClubBoxBaseFrameUI uiBoxFrame;

	public class SetInfo
	{
		public Club.User user;
	}
	#endregion

	#region opne/close
	/// <summary>
	/// Set by Apply and Refresh, then read for the user's name, level and key by ApplyAuthSelect,
	/// Refresh and OnOK.
	/// </summary>
	SetInfo setInfo;
	public static ClubMemberAuthBoxUI Open(SetInfo setInfo)
	{
        // Apply runs only when ActiveUI returns an instance, so callers get null back and no data
        // applied otherwise.
        ClubMemberAuthBoxUI ui = MainUI.ActiveUI<ClubMemberAuthBoxUI>(UI.ClubMemberAuthBoxUI,
			new UIResc("UI/ClubMemberAuthBoxUI"), true, false);
		if (ui != null)
			ui.Apply(setInfo);

		return ui;
	}

	public static void Close()
	{
        ClubMemberAuthBoxUI ui = MainUI.GetUI<ClubMemberAuthBoxUI>(UI.ClubMemberAuthBoxUI);
		if (ui != null)
			ui.OnClose();
	}

	ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
	#endregion

	#region Base UI
	public override void Init()
	{
		base.Init();
		ApplyStrings();
		ApplyBoxFrame();
	}
	public override void Clear()
	{
		setInfo = null;
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}
	#endregion

	#region private
	void Reset()
	{
		selectedAuthLevel = ClubMemberLevel.None;
	}

	void ResetItem()
	{
		for (int i = 0; i < item_AuthSelect.Length; i++)
			item_AuthSelect[i].Set(false);
	}

	public void Apply(SetInfo _setInfo)
	{
		setInfo = _setInfo;

		// Selection and toggles are cleared before the buttons are rebuilt, so every reopen starts
		// with the no-selection prompt.
		Reset();
		ResetItem();
		ApplyLevelInfo();
		ApplyAuthSelect();

		Refresh(_setInfo);
	}
	public void Refresh(SetInfo _setInfo)
	{
		setInfo = _setInfo;
		if (_setInfo == null) return;

		// With no choice the prompt uses 970331; otherwise 970150 is formatted with the user's
		// name, their current level name and the chosen level name, in that order.
		if (selectedAuthLevel == ClubMemberLevel.None)
		{
			UIUtil.SetLabel(label_Text, 970331);
			return;
		}

		UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(970150
			, new string[]
			{
				setInfo.user.userName,
				Club.Utility.GetAuthName(setInfo.user.authLevel),
				Club.Utility.GetAuthName(selectedAuthLevel)
			}));
	}

	void ApplyLevelInfo()
	{
		int cnt = 0;
		if (item_LevelInfos == null) return;
		item_LevelInfos[cnt++].Apply(ClubMemberLevel.Manager);
		item_LevelInfos[cnt++].Apply(ClubMemberLevel.HeadCoach);
		item_LevelInfos[cnt++].Apply(ClubMemberLevel.Coach);
		item_LevelInfos[cnt++].Apply(ClubMemberLevel.Athlete);
	}
	void ApplyAuthSelect()
	{
		int cnt = 0;
		if (item_AuthSelect == null) return;

		// Each button gets the target user and the viewer's own level from ClubManager so IsEnable
		// can decide clickability; the default bValue of false leaves every toggle off.
		item_AuthSelect[cnt++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.Manager);
		item_AuthSelect[cnt++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.HeadCoach);
		item_AuthSelect[cnt++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.Coach);
		item_AuthSelect[cnt++].Apply(setInfo.user, clubMgr.myMemberInfo.authLevel, ClubMemberLevel.Athlete);
	}

	void ApplyStrings()
	{
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970148);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970149);
	}

	void ApplyBoxFrame()
	{
		if (uiBoxFrame != null)
		{
			uiBoxFrame.SetOKButtonName(970330);
			uiBoxFrame.SetCancelButtonName(900082);
		}
	}

	ClubMemberLevel selectedAuthLevel;
	/// <summary>
	/// Guard used by both OnOK paths; with no choice it shows message 970243 and blocks the
	/// request.
	/// </summary>
	bool IsAbleChange()
	{
		if (selectedAuthLevel == ClubMemberLevel.None)
		{
			MessageUI.Active(970243, -1, true, false);
			return false;
		}

		return true;
	}
	#endregion

	#region UI call
	public void OnOK()
	{
		// Choosing Manager goes through an OK/Cancel box (970258); the request is sent only from
		// the callback on Ok, and Cancel leaves this box open with the choice kept.
		if (selectedAuthLevel == ClubMemberLevel.Manager)
		{
			MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(970258), false, (msgID) => {
				if (msgID == MsgID.Ok)
				{
					if (IsAbleChange())
					{
						// The box is hidden before the change is sent.
						OnClose();
						ClubInterface.OnClubMemberAuthLevelChange(setInfo.user.userKey, selectedAuthLevel);
					}
				}
			});
		}
		else if (IsAbleChange())
		{
			OnClose();
			ClubInterface.OnClubMemberAuthLevelChange(setInfo.user.userKey, selectedAuthLevel);
		}
	}

	public void OnClose()
	{
		SetActive(false);
	}

    /// <summary>
    /// Maps a level to its item_AuthSelect index, matching the fill order. None clears the choice
    /// and all toggles, then falls through to 10, as does any unlisted level.
    /// </summary>
    int ConverAuth(ClubMemberLevel authLevel)
    {
        switch (authLevel)
        {
            
            case ClubMemberLevel.None: Reset(); ResetItem(); break;
            case ClubMemberLevel.Manager: return 0;
            case ClubMemberLevel.HeadCoach: return 1;
            case ClubMemberLevel.Coach: return 2;
            case ClubMemberLevel.Athlete: return 3;
                            

        }
        return 10;
    }

    void OnClickItem(ClubMemberLevel authLevel)
    {
        selectedAuthLevel = authLevel;
        // With four buttons an index of 10 fails the length check, so no toggle is set and the
        // prompt is not refreshed.
        int update = ConverAuth(authLevel);
        if (item_AuthSelect != null)
        {
            if (update < item_AuthSelect.Length)
            {
                item_AuthSelect[update].Set(true);
                Refresh(setInfo);
            }
        }
        
    }

    /// <summary>
    /// One handler per button, each passing that row's fixed level.
    /// </summary>
    public void OnClickItem_01()
    {
        OnClickItem(ClubMemberLevel.Manager);

    }

    public void OnClickItem_02()
    {
        OnClickItem(ClubMemberLevel.HeadCoach);

    }

    public void OnClickItem_03()
    {
        OnClickItem(ClubMemberLevel.Coach);
    }

    public void OnClickItem_04()
    {
        OnClickItem(ClubMemberLevel.Athlete);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion

    #region sub class
    [System.Serializable]
	public class LevelInfoUI
	{
		public UISprite sprite_Icon;
		public UILabel label_Name;
		public UILabel label_Count;

		public void Apply(ClubMemberLevel authLevel)
		{
			if (sprite_Icon != null)
				Club.Utility.SetAuthImage(sprite_Icon, authLevel);

			if (label_Name != null)
				UIUtil.SetLabel(label_Name, Club.Utility.GetAuthName(authLevel));

			if (label_Count != null)
			{
				// The count is read from ClubManager's member list each time Apply runs and shown
				// through format 970404.
				int curCnt = Singleton<ClubManager>.Inst.members.GetAuthLevelCount(authLevel);
				UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970404, new string[] { curCnt.ToString() }));
			}
		}
	}

	[System.Serializable]
	public class AuthSelectUI
	{
		public UISprite sprite_Icon;
		public UILabel label_Name;

		public UIToggle toggle_Object;
		public UIButtonEx button_Object;

		public void Apply(Club.User userInfo, ClubMemberLevel myAuthLevel, ClubMemberLevel authLevel, bool bValue = false)
		{
			if (sprite_Icon != null)
				Club.Utility.SetAuthImage(sprite_Icon, authLevel);

			if (label_Name != null)
				UIUtil.SetLabel(label_Name, Club.Utility.GetAuthName(authLevel));
			
			if (button_Object != null)
			{
				bool IsEnable = this.IsEnable(userInfo.authLevel, myAuthLevel, authLevel);
				UIUtil.SetButtonEnable(button_Object, IsEnable);
			}

			Set(bValue);
		}

		/// <summary>
		/// When the table has data for the level and a positive limitCount already reached, only a
		/// Manager viewer picking Manager stays enabled, e.g. limit 1 with 1 holder disables it for
		/// everyone else. This check returns before the own-level check below.
		/// </summary>
		bool IsEnable(ClubMemberLevel userAuthLevel, ClubMemberLevel myAuthLevel, ClubMemberLevel itemAuthLevel)
		{
			ClubAuthData authDat = ClubAuthorityTBL.GetData((int)itemAuthLevel);
			if (authDat != null)
			{
				int memberCount = Club.Utility.GetAuthMemberCount(itemAuthLevel);

				// 정원이 찬 직위는 착임이 착임 직위를 선택할 때만 가능하다.
				if (authDat.limitCount > 0 && authDat.limitCount <= memberCount)
					return myAuthLevel == ClubMemberLevel.Manager && itemAuthLevel == ClubMemberLevel.Manager;
			}

			if (userAuthLevel == itemAuthLevel) return false;	// 자신의 등급은 선택 할 수 없음.

			return true;
		}

		/// <summary>
		/// Changes only the toggle; the button's enabled state stays as Apply left it.
		/// </summary>
		public void Set(bool bValue)
		{
			if (toggle_Object != null)
				toggle_Object.Set(bValue);
		}

		/// <summary>
		/// Sets clickability directly without recomputing IsEnable.
		/// </summary>
		public void SetEnable(bool bEnable)
		{
			UIUtil.SetButtonEnable(button_Object, bEnable);
		}
	}
	#endregion
}
