/*
 * Runs an options panel: it fills localized labels, shows or hides controls by build flags,
 * platform, language and login state, and keeps push-notification toggles in step with
 * GameSetting. Init sets visibility and text, then asks hive for the remote push state; the
 * callback copies the stored settings onto the toggles. Each push handler saves GameSetting,
 * records in modifiedPushType which control changed, and calls UpdatePush, which redraws the
 * toggles, may show a dated message and may send the options to the server. Language handlers
 * notify listeners, save the choice, pass it to hive and send it to the server. A nested box shows
 * real and free cash after a request.
 */
using DG.Tweening;
using Garlania.Plugins;
using Manage;
using Net;
using System;
using System.Text;
using UnityEngine;
using Garlania.Wrapper;

public partial class OptionCommonUI : UIBase
{
    /// <summary>
    /// Only indices 0–18, 24 and 25 get text in SetString; the remaining slots are not written by
    /// this class.
    /// </summary>
    [SerializeField] private UILabel[] label = new UILabel[26];
    [SerializeField] private UILabel label_version;
    [SerializeField] private UILabel label_LoginReward;

    [SerializeField] private UIToggleEx Toggle_Notify;
    [SerializeField] private UIToggleEx Toggle_All;
    [SerializeField] private UIButton Btn_Game;
    [SerializeField] private UIToggleEx Toggle_NightNotify;

    [SerializeField] private UIButton Btn_Language;
    [SerializeField] private UIButton Btn_privacy;

    [SerializeField] private GameObject LanguageGroup;
    [SerializeField] private GameObject FirstLogin;

    [SerializeField] private GameObject PrivacyPolicy;
    [SerializeField] private GameObject hivegroup;
    [SerializeField] private UIToggle toggle_facebook;
    [SerializeField] private UIToggle toggle_google;

    [SerializeField] private UILabel label_license;
    [SerializeField] private UISprite sprite_license;

    public System.Action LanguageChangeAction;
    public System.Action NameLanguageChangeAction;
    public System.Action onClickOK;
    /// <summary>
    /// Tells UpdatePush which message to show and whether to send push options to the server; while
    /// it is still None, a Refresh sends nothing.
    /// </summary>
    ModifiedPush modifiedPushType;

    [SerializeField] CashDetailBoxUI uiCashDetail;


    public override void Init()
    {
        // UpdatePush also skips Toggle_All on iOS, so the hidden toggle is never redrawn there.
        Toggle_All.gameObject.SetActive(Application.platform != RuntimePlatform.IPhonePlayer);
        // The night toggle exists only for Korean; UpdatePush repeats this check every time it
        // runs, so a language change is picked up.
        UIUtil.SetActive(Toggle_NightNotify, (GameSetting.Language == GameSetting.LANGUAGE.KOR) ? true : false);

        SetString();
        Btn_Language.gameObject.SetActive(Config.isCYVERA);
        // OnLanguageChange later re-checks only the Chinese condition, not the SYVIZO one.
        Btn_privacy.gameObject.SetActive(!Config.isSYVIZO && !(GameSetting.Language == GameSetting.LANGUAGE.CHI));

        hivegroup.SetActive(Config.isCYVERA);
        toggle_facebook.gameObject.SetActive(!Config.isCYVERA);
        toggle_google.gameObject.SetActive(Config.isSYVIZO);

        // The box is optional; when assigned, its strings are set and it starts hidden until
        // SetCashDetailInfo shows it.
        if (uiCashDetail != null)
        {
            uiCashDetail.Init();
            uiCashDetail.gameObject.SetActive(false);
        }

        // SetString has already run, and it hides FirstLogin for accounts; this check also hides
        // it for any state that is not guest.
        if (!Singleton<ServiceModule>.Inst.IsGuest())
        {
            FirstLogin.SetActive(false);
        }

        // The push state arrives later through OnGetRemotePush, so the toggles may show stale
        // values until then.
        InitPush();

        base.Init();
    }

    void SetString()
    {
        UIUtil.SetLabel(label[0], 991004, null);

        if (!Config.isCYVERA)
        {
            UIUtil.SetActive(label[1], false);
        }
        else
        {
            UIUtil.SetLabel(label[1], 991005, null);
            UIUtil.SetLabel(label_license, 991063, null);
            sprite_license.width = label_license.width;
        }

        UIUtil.SetLabel(label[2], 991006, null);
        // Shows the same PID that OnCsCodeCopy puts on the clipboard.
        UIUtil.SetLabel(label[3], Manage.Utility.GetStringFormat(991007, Singleton<ServiceModule>.Inst.GetPID()), null);
        UIUtil.SetLabel(label[4], 991009, null);

        UIUtil.SetLabel(label[5], 991011, null);

        UIUtil.SetLabel(label[6], 991010, null);
        UIUtil.SetLabel(label[7], 991012, null);

        UIUtil.SetLabel(label[9], 991014, null);
        UIUtil.SetLabel(label[10], 991015, null);
        UIUtil.SetLabel(label[11], 991016, null);

        UIUtil.SetLabel(label[12], 991017, null);

        UIUtil.SetLabel(label[13], 991018, null);
        UIUtil.SetLabel(label[14], 991019, null);
        UIUtil.SetLabel(label[15], 991020, null);

        UIUtil.SetLabel(label[16], 991021, null);

        UIUtil.SetLabel(label[17], 991022, null);
        // The string ID is offset by the language enum value, e.g. a language with value 2 gives
        // ID 991027.
        UIUtil.SetLabel(label[18], 991025 + (int)GameSetting.Language, null);

        UIUtil.SetLabel(label[24], 991080, null);
        UIUtil.SetLabel(label[25], 991085, null);

        // When the user is neither an account nor a guest, label[8] keeps whatever text it already
        // had.
        if (Singleton<ServiceModule>.Inst.IsAccount())
        {
            UIUtil.SetLabel(label[8], 991031, null);
            FirstLogin.SetActive(false);
        }
        else if (Singleton<ServiceModule>.Inst.IsGuest())
        {
            UIUtil.SetLabel(label[8], 991013, null);
        }

        UIUtil.SetLabel(label_version, Manage.Utility.GetStringFormat(991008, BuildConfig.VersionName), null);
    }

    /// <summary>
    /// Redraws labels and push toggles only; the visibility choices made in Init are not repeated.
    /// </summary>
    public void Refresh()
    {
        SetString();
        UpdatePush();
    }

    public void OnLanguage()
    {
        // The two callbacks run when the box reports a game-language or a name-language change.
        OptionLanguageSelectBoxUI.Open(new System.Action(OnLanguageChange), new Action(OnNameLanguageChange));
    }

    /// <summary>
    /// Listeners run first, then the setting is saved, hive is told the ISO 639-1 code, the privacy
    /// button is updated and the server is sent the language as a byte.
    /// </summary>
    public void OnLanguageChange()
    {
        if (LanguageChangeAction != null)
        {
            LanguageChangeAction();
        }

        GameSetting.UpdateSetting(SettingType.Language, (int)GameSetting.Language);

        hive.Configuration.setGameLanguage(HiveManager.FindStringISO639_1(GameSetting.Language));

        Btn_privacy.gameObject.SetActive(GameSetting.Language == GameSetting.LANGUAGE.CHI ? false : true);

        GProtocol.OnSend_N_UPDATE_USER_LANGUAGE_OPTION((byte)GameSetting.Language);
    }

    public void OnNameLanguageChange()
    {
        if (NameLanguageChangeAction != null)
        {
            NameLanguageChangeAction();
        }

        GameSetting.UpdateSetting(SettingType.NameLanguage, (int)GameSetting.Name_Language);
    }

    public void Oninquire()
    {
        Singleton<ServiceModule>.Inst.showInquire();
    }

    public void OnPrivacy()
    {
        Singleton<ServiceModule>.Inst.ShowPrivacy();
    }

    public void OnCommunity()
    {
        Singleton<ServiceModule>.Inst.ShowCommunity();
    }

    /// <summary>
    /// A signed-in user is logged out; a guest sees the waiting indicator while the hive login
    /// starts.
    /// </summary>
    public void OnLogin()
    {
        if (!Singleton<ServiceModule>.Inst.IsGuest())
        {
            HiveManager.Auth_Logout();
        }
        else
        {
            WaitingUI.Active(true, null);
            Singleton<ServiceModule>.Inst.HiveLogin();
        }
    }

    public void OnHive()
    {
        Singleton<ServiceModule>.Inst.ShowHive();
    }

    public void OnCsCodeCopy()
    {
        UniClipboard.SetText(Singleton<ServiceModule>.Inst.GetPID());
    }

	public void OnFacebook() {

	}

	public void OnGoogle() {

	}

    public void InitPush()
    {
        hive.Push.getRemotePush(OnGetRemotePush);
    }

    /// <summary>
    /// On success the stored values are written back through UpdateSetting and mirrored onto the
    /// toggles; the night toggle's button is usable only while notifications are on, and All shows
    /// on only when notifications are on and the ALL bit is set. On failure the error code is shown
    /// in a message.
    /// </summary>
    void OnGetRemotePush(hive.ResultAPI result, hive.RemotePush remotePush)
    {
        if (result.isSuccess())
        {
            GameSetting.UpdateSetting(SettingType.PushNotify, GameSetting.IsPushNotify);
            Toggle_Notify.value = GameSetting.IsPushNotify;
            UIUtil.SetLabel(Toggle_Notify.textLabel, Toggle_Notify.value ? 991023 : 991024, null);
            GameSetting.UpdateSetting(SettingType.PushNight, GameSetting.IsPushNight);

            Toggle_NightNotify.value = GameSetting.IsPushNight;
            UIUtil.SetLabel(Toggle_NightNotify.textLabel, Toggle_NightNotify.value ? 991023 : 991024, null);
            
            ((Component)Toggle_NightNotify).GetComponent<UIButton>().isEnabled = Toggle_Notify.value;

            Toggle_All.value = GameSetting.IsPushNotify && gamePushFlag.IsActive((byte)PushType.ALL);
            UIUtil.SetLabel(Toggle_All.textLabel, Toggle_All.value ? 991023 : 991024, null);
        }
        else
        {
            MessageUI.Active(Manage.Utility.GetStringFormat(992023, result.errorCode.ToString()), -1f, true, false, null, true);
        }
    }

    /// <summary>
    /// Turning All off clears every game push bit and the night setting; turning it on sets every
    /// bit but keeps the night setting as it was.
    /// </summary>
    public void OnPushAll()
    {
        GameSetting.UpdateSetting(SettingType.PushNotify, Toggle_All.value);
        GameSetting.UpdateSetting(SettingType.PushGame, Toggle_All.value == false ? GetGamePushFlag(PushType.None) : GetGamePushFlag(PushType.ALL));
        GameSetting.UpdateSetting(SettingType.PushAll, Toggle_All.value);
        GameSetting.UpdateSetting(SettingType.PushNight, Toggle_All.value == false ? false : GameSetting.IsPushNight);

        ((Component)Toggle_NightNotify).GetComponent<UIButton>().isEnabled = Toggle_All.value;

        modifiedPushType = ModifiedPush.All;

        UpdatePush();
    }

    /// <summary>
    /// Night pushes are switched off whichever way the notify toggle moves, so the user must turn
    /// them on again.
    /// </summary>
    public void OnPushNotify()
    {
        GameSetting.UpdateSetting(SettingType.PushNotify, Toggle_Notify.value);
        GameSetting.UpdateSetting(SettingType.PushNight, false);

        ((Component)Toggle_NightNotify).GetComponent<UIButton>().isEnabled = Toggle_Notify.value;

        modifiedPushType = ModifiedPush.Notify;

        UpdatePush();
    }

    public void OnPushGame()
    {
        // OptionPushBoxUI calls OnClickOK when the user confirms, and that call saves and sends
        // the result.
        OptionPushBoxUI.Open(OnClickOK);
    }

    public void OnPushNightNotice()
    {
        UIUtil.SetLabel(Toggle_NightNotify.textLabel, Toggle_NightNotify.value ? 991023 : 991024, null);
        GameSetting.UpdateSetting(SettingType.PushNight, Toggle_NightNotify.value);

        modifiedPushType = ModifiedPush.Night;

        UpdatePush();
    }

    /// <summary>
    /// Redraws the toggles from GameSetting and the static flag, shows the Korean-only message for
    /// whichever control changed, clears local pushes when the flag is inactive, and finally sends
    /// the options and lets HiveManager update.
    /// </summary>
    void UpdatePush()
    {
        Toggle_Notify.value = GameSetting.IsPushNotify;
        UIUtil.SetLabel(Toggle_Notify.textLabel, Toggle_Notify.value ? 991023 : 991024, null);

        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Toggle_All.value = Toggle_Notify.value && gamePushFlag.IsActive((byte)PushType.ALL);
            UIUtil.SetLabel(Toggle_All.textLabel, Toggle_All.value ? 991023 : 991024, null);
        }

        UIUtil.SetActive(Toggle_NightNotify, (GameSetting.Language == GameSetting.LANGUAGE.KOR) ? true : false);

        if (GameSetting.Language == GameSetting.LANGUAGE.KOR)
        {
            Toggle_NightNotify.value = GameSetting.IsPushNight;
            UIUtil.SetLabel(Toggle_NightNotify.textLabel, Toggle_NightNotify.value ? 991023 : 991024, null);

            var modified = modifiedPushType;
            // ModifiedPush.Game and None match no case, so no message is shown for them.
            switch (modified)
            {
                case ModifiedPush.All: ShowSetAllowPushPopup(false, Toggle_All.value); break;
                case ModifiedPush.Notify: ShowSetAllowPushPopup(false, Toggle_Notify.value); break;
                case ModifiedPush.Night: ShowSetAllowPushPopup(true, Toggle_NightNotify.value); break;
            }
        }

        // When the shared game flag reports inactive, every scheduled local push is removed.
        if (!gamePushFlag.isActive)
        {
            Singleton<LocalPush>.Inst.DeleteAll();
        }

        if (modifiedPushType != ModifiedPush.None)
        {
            // Sends the saved game push bits together with the night flag.
            GProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION(GameSetting.IsPushGame, GameSetting.IsPushNight);
        }

        HiveManager.UpdatePush();
    }

    /// <summary>
    /// Builds the message from a format string, today's date as Year.Month.Day with no zero
    /// padding, a night or general label, and an allowed or denied label. The Windows editor shows
    /// it in MessageUI for two seconds; on other platforms it appears as a native toast.
    /// </summary>
    void ShowSetAllowPushPopup(bool isNight, bool isAllowPush)
    {
        string message = null;
        DateTime currentTime = DateTime.Now;

        message = string.Format(Manage.Utility.GetString(992008), Manage.Utility.GetString(992011),
                                string.Format("{0}.{1}.{2}", currentTime.Year, currentTime.Month, currentTime.Day),
                                isNight == false ? Manage.Utility.GetString(991017) : Manage.Utility.GetString(992022),
                                isAllowPush == false ? Manage.Utility.GetString(992010) : Manage.Utility.GetString(992009));

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            MessageUI.Active(message, 2f, true, false, null, true);
        }
        else
        {
            Singleton<Garlania.Plugins.Utility>.Inst._ShowToastMsg(message);
        }
    }

    public void OnPlayClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
    }

    public void OnLicense()
    {
        Application.OpenURL(StringTBL.GetString(991064));
    }

    /// <summary>
    /// Static, so all panels share one flag; it is built from GameSetting.IsPushGame when the class
    /// is first used, and OnClickOK saves its current value.
    /// </summary>
    public static Bit32Flag gamePushFlag = new Bit32Flag(GameSetting.IsPushGame);

    /// <summary>
    /// The game push bits of a choice: None sets none, ALL every push type's bit, another type only
    /// its own.
    /// </summary>
    int GetGamePushFlag(PushType type)
    {
        Bit32Flag flag = new Bit32Flag(0);
        if (type == PushType.ALL)
        {
            // The range runs from ALL's own value through TURNVERSUS inclusive, so ALL's bit is
            // set along with every type's bit.
            for (int i = (int)PushType.ALL; i <= (int)PushType.TURNVERSUS; i++)
                flag.Active(i);
        }
        else if (type != PushType.None)
        {
            flag.Active((int)type);
        }
        return (int)flag.value;
    }

    /// <summary>
    /// Saves whatever bits the shared flag holds at this moment, then marks Game so UpdatePush
    /// sends them.
    /// </summary>
    public void OnClickOK()
    {
        GameSetting.UpdateSetting(SettingType.PushGame, (int)gamePushFlag.value);
        modifiedPushType = ModifiedPush.Game;
        UpdatePush();
    }

    /// <summary>
    /// Goes with OnCashDetail, which resets the labels and requests cash info; this method shows
    /// the box and fills in the amounts kept in UserBase.
    /// </summary>
    public void SetCashDetailInfo()
    {
        if (uiCashDetail != null)
        {
            UIUtil.SetActive(uiCashDetail.gameObject, true);
            uiCashDetail.Apply();
        }
    }

    public void OnCashDetail()
    {
        if (uiCashDetail != null)
        {
            uiCashDetail.Init();
        }
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_CASH_INFO();
    }

    public void OnCloseCashDetail()
    {
        UIUtil.SetActive(uiCashDetail.gameObject, false);
    }

    /// <summary>
    /// Serializable, so its fields are assigned in the inspector as part of OptionCommonUI rather
    /// than through a component of its own.
    /// </summary>
    [Serializable]
    public class CashDetailBoxUI
    {
        public GameObject gameObject;

        public Unit.StringUIs stringUIs;

        public UILabel label_RealCash;
        public UILabel label_FreeCash;

        public void Init()
        {
            SetStrings();
        }

        void SetStrings()
        {
            // Slots 0–3 of stringUIs get the box's fixed captions.
            Unit.StringUIs.SetLabel(stringUIs, 0, 991081);
            Unit.StringUIs.SetLabel(stringUIs, 1, 991082);
            Unit.StringUIs.SetLabel(stringUIs, 2, 991083);
            Unit.StringUIs.SetLabel(stringUIs, 3, 991084);
        }

        public void Apply()
        {
            // Reads the values already held in UserBase; nothing is fetched here.
            long real = Singleton<UserBase>.Inst.userCashInfo.GetRealCash();
            long free = Singleton<UserBase>.Inst.userCashInfo.GetFreeCash();

            UIUtil.SetLabel(label_RealCash, Manage.Utility.GetMoneyText(real), null);
            UIUtil.SetLabel(label_FreeCash, Manage.Utility.GetMoneyText(free), null);
        }
    }

    /// <summary>
    /// Only the identity of each value matters in this class; None means no push control has
    /// changed yet.
    /// </summary>
    private enum ModifiedPush
    {
        None = 0,
        All = 23,
        Game = 24,
        Notify = 25,
        Night = 26,
    }
}
