/*
 * Initializes the Hive plugin and skips straight to PatchResources when Hive is not in use.
 * Otherwise it sets up the social layer, the game language, the zone, logging and the server id
 * from the CDN server config, and then starts Auth.initialize. The chain continues asynchronously.
 * OnAuthInitialize enables trackers and registers the engagement listener, then may run social
 * authentication. Every path ends in Auth.checkMaintenance, and OnAuthMaintenance moves on to
 * PatchResources or to Error.
 */
using LitJson;
using Garlania.Social;
using hive;
using UnityEngine;
using Manage;

public class LoginStateHiveInit : LoginState
{
    #region Members
    const string FIRST_LOGIN = "FIRST_LOGIN"; // hive login을 처음 했는지 확인하기 위한 값
    /// <summary>
    /// Static so one delegate instance is shared by every instance of this state; it is created
    /// lazily on the first successful auth callback.
    /// </summary>
    static Promotion.onEngagement _onEngagement;
    #endregion
    #region Functions
    public LoginStateHiveInit(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {
    }
    public override void Enter()
    {
        base.Enter();

        HIVEUnityPlugin.InitPlugin();

        if (HiveManager.isHive == false)
        {
            ChangeState(LoginSceneSeq.PatchResources, false);
            return;
        }

        Singleton<Garlania.Social.Social>.Inst.SocialInit(new HiveManager.GooglePlay());

        Configuration.setGameLanguage(HiveManager.FindStringISO639_1(GameSetting.Language));
        // Reads the static config filled elsewhere; it must be set before Enter, or this
        // dereference throws.
        var zone = LoginStateCDNCheck.serverConfig.zone;
        if (zone != null)
        {
            // Three fixed strings map to SANDBOX, TEST and REAL; any other value, and a null zone,
            // force the Error state and stop initialization.
            if (zone == Module1.kg<string>(3464212779u))
            {
                Configuration.setZone(ZoneType.SANDBOX);
            }
            else if (zone == Module1.ki<string>(2261705570u))
            {
                Configuration.setZone(ZoneType.TEST);
            }
            else if (zone == Module1.kg<string>(4286212488u))
            {
                Configuration.setZone(ZoneType.REAL);
            }
            else
            {
                ChangeState(LoginSceneSeq.Error, true);
                return;
            }
        }
        else
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        Configuration.setUseLog(LoginStateCDNCheck.serverConfig.useLog);
        Configuration.setServerId(LoginStateCDNCheck.serverConfig.serverID);
        // Enter returns here; the flow resumes in OnAuthInitialize when Hive answers.
        Auth.initialize(OnAuthInitialize);
    }

    private void OnAuthInitialize(ResultAPI result, AuthInitResult authInitResult)
    {
        Debug.LogFormat(Module1.ki<string>(3877854974u), result.toString());
        Debug.LogFormat(Module1.ki<string>(540405945u), authInitResult.toString());
        // A failed auth init forces Error, and trackers and listeners are then never set up.
        if (HiveManager.IsSuccess(result) == false)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        Analytics.setEnableTracker(TrackingType.ADJUST, true);
        Analytics.setEnableTracker(TrackingType.PARTYTRACK, true);

        if (_onEngagement == null)
        {
            _onEngagement = new Promotion.onEngagement(HiveManager.OnEngagement);
        }

        Promotion.setEngagementListener(_onEngagement);
        Debug.Log(Module1.kg<string>(3782202819u));

        // When this PlayerPrefs key is absent, the code decides whether to prompt social
        // authentication before the maintenance check.
        if (PlayerPrefs.HasKey(Module1.ke<string>(722229566u)) == false)
        {
            Debug.Log(Module1.ki<string>(3518110967u));

            // An already authenticated social account skips the prompt and goes directly to the
            // maintenance check.
            if (Singleton<Garlania.Social.Social>.Inst.IsAuthenticated())
            {
                Debug.Log(Module1.ke<string>(669731415u));
                HiveManager.SetAuthInitResult(authInitResult);
                Auth.checkMaintenance(true, OnAuthMaintenance);
            }
            else
            {
                // The PlayerPrefs entry is written before authentication starts, so it is stored
                // even if the prompt later fails.
                PlayerPrefs.SetString(Module1.kh<string>(2905243684u), Module1.ke<string>(722229566u));
                Debug.Log(Module1.kh<string>(2460359728u));

                // 로그인 처리를 시작한다.
                Singleton<Garlania.Social.Social>.Inst.Authenticate((isSuccess) =>
                {
                    Debug.LogFormat(Module1.kg<string>(3516160241u), isSuccess.ToString());

                    HiveManager.SetAuthInitResult(authInitResult);
                    Auth.checkMaintenance(true, OnAuthMaintenance);
                });
            }
        }
        else
        {
            // With the key present, no social authentication is attempted here.
            HiveManager.SetAuthInitResult(authInitResult);
            Auth.checkMaintenance(true, OnAuthMaintenance);
        }
    }

    private void OnAuthMaintenance(ResultAPI result, AuthMaintenanceInfo authMaintenanceInfo)
    {
        Debug.LogFormat(Module1.ki<string>(1138180205u), result.toString());

        // Failure forces Error; success moves on to PatchResources without forcing.
        if (HiveManager.IsSuccess(result) == false)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        ChangeState(LoginSceneSeq.PatchResources, false);
    }
    #endregion
}
