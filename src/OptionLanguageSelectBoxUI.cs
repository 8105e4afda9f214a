/*
 * Language selection box: Open shows the panel, checks the toggles that match the current settings
 * and stores the caller's callbacks. Each toggle handler writes the checked index into GameSetting
 * and runs the matching callback. A display-language change also resets the label text and the
 * frame title. Shuts plays the cancel sound and hides the box.
 */
using UnityEngine;

public class OptionLanguageSelectBoxUI : UIBase
{
	// UIインスペクター用変数
	[SerializeField] private Unit.StringUIs stringUIs;
	[SerializeField] private UIToggle[] Toggle_Language = new UIToggle[(int)GameSetting.LANGUAGE.MAX];
	[SerializeField] private UIToggle[] Toggle_NameLanguage = new UIToggle[(int)GameSetting.LANGUAGE.MAX];
	
	// 小箱ベース
	private SmallBoxBaseFrameUI uiBoxFrame;


	public System.Action ChangeLanguageAction = null;
	public System.Action ChangeNameLanguageAction = null;

	/// <summary>
	/// 言語選択ボックスを開く
	/// </summary>
	public static OptionLanguageSelectBoxUI Open(System.Action onChangeLanguage, System.Action onChangeNameLanguage)
	{
		// The result may be null, in which case no toggles or callbacks are set and null is
		// returned to the caller.
		OptionLanguageSelectBoxUI ui = MainUI.ActiveUI<OptionLanguageSelectBoxUI>(UI.OptionLanguageSelectBoxUI
				, new UIResc("UI/Menu/Option_LanguageSeletBoxUI")
				, bAwakeActive:true);
		if (ui != null)
		{
			// Toggles are checked from the current settings before this call's callbacks replace
			// any stored ones.
			ui.Apply();

			ui.ChangeLanguageAction = onChangeLanguage;
			ui.ChangeNameLanguageAction = onChangeNameLanguage;
		}

		return ui;
	}
	
	//================================================================
	//
	//　作成初期化
	//
	//================================================================
	public override void Init()
	{
		base.Init();
		// SetString runs here and again from OnChangeLanguage, so the labels follow the newly
		// chosen language.
		SetString();
		// The frame component may be absent, and RefreshTitle checks for null.
		uiBoxFrame = gameObject.GetComponent<SmallBoxBaseFrameUI>();

	}
	
	public override void Clear()
	{
		base.Clear();
	}

	//================================================================
	//
	//　操作
	//
	//================================================================
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		OnClose();
		return true;
	}
	
	//================================================================
	//
	//　閉じる
	//
	//================================================================
	public void OnClose()
	{
		// Only deactivates the object; the callbacks stay until the next Open overwrites them.
		SetActive(false);
	}
	

	//================================================================
	//
	//　情報の表示
	//
	//================================================================
	public void Apply()
	{
		// The toggle arrays are indexed by LANGUAGE value, so a Language of 1 checks
		// Toggle_Language[1].
		Toggle_Language[(int)GameSetting.Language].value = true;
		Toggle_NameLanguage[(int)GameSetting.Name_Language].value = true;
	}
	
	//================================================================
	//
	// 表示するテキストを設定する
	//
	//================================================================
	private void SetString( ) 
	{	
		// 言語設定
		Unit.StringUIs.SetLabel( this.stringUIs, 0, 991076);	// "言語設定
		Unit.StringUIs.SetLabel( this.stringUIs, 1, 991077);	// "ゲームの表示言語を設定する。
		Unit.StringUIs.SetLabel( this.stringUIs, 2, 900081);	// "実行/戻る
		
		// 表示言語
		Unit.StringUIs.SetLabel( this.stringUIs, 3, 991025);	// "日本語
		Unit.StringUIs.SetLabel( this.stringUIs, 4, 991028);	// "英語
		Unit.StringUIs.SetLabel( this.stringUIs, 5, 991027);	// "繁体字(中国語)
		Unit.StringUIs.SetLabel( this.stringUIs, 6, 991029);	// "簡体字(中国語)
		
		// 表示名言語
		Unit.StringUIs.SetLabel( this.stringUIs, 7, 991026);	// "表示名言語
		Unit.StringUIs.SetLabel( this.stringUIs, 8, 991025);	// "日本語
		Unit.StringUIs.SetLabel( this.stringUIs, 9, 991027);	// "繁体字(中国語)
		Unit.StringUIs.SetLabel( this.stringUIs, 10, 991026);	// "表示名言語
	}

	private void RefreshTitle()
	{
		if (uiBoxFrame != null)
			uiBoxFrame.RefreshTitleString();
	}


	// 言語設定
	public void OnChangeLanguage()
	{
		// Scans every toggle, and each checked one sets Language and fires the callback, so if
		// several are on, the highest index is the one kept.
		for(int i=0; i<Toggle_Language.Length; ++i)
		{
			if(Toggle_Language[i].value)
			{
				GameSetting.Language = (GameSetting.LANGUAGE)i;
				if(ChangeLanguageAction != null)
					ChangeLanguageAction();
					
				// 言語を再設定
				SetString();
			}
		}
		// The title refresh runs even when no toggle is checked.
		RefreshTitle();
	}
	
	// 表示名言語
	public void OnChangeNameLanguage()
	{
		// Unlike the display language, a name-language change refreshes no labels or title.
		for(int i=0; i<Toggle_NameLanguage.Length; ++i)
		{
			if(Toggle_NameLanguage[i].value)
			{
				GameSetting.Name_Language = (GameSetting.LANGUAGE)i;
				if(ChangeNameLanguageAction != null)
					ChangeNameLanguageAction();
			}
		}
	}

	// クリック音
	public void OnClickSound()
	{
		// Plays only the Ok effect sound and changes no setting.
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
