/*
 * Loads the market, server and app configuration and decides whether login may go on. In patch
 * mode Enter starts a coroutine that downloads four JSON files one after another into the shared
 * ConfigData store, stopping early only if the server config download fails. Otherwise Enter reads
 * three local resource files synchronously. Both paths fill the static config properties and then
 * call ConfigrationSetting, which either blocks on a required update or sets the game server
 * address. On success the state moves to HiveInit in patch mode, or to PatchComplete after local
 * loading.
 */
using System;
using System.Collections;
using System.IO;
using Garlania.Service.Patch;
using MilaTix;
using hive;
using UnityEngine;

// 로그인 > CDN check
public class LoginStateCDNCheck : LoginState
{
    /// <summary>
    /// Flag the coroutine checks after each download. Enter sets it true before starting the
    /// coroutine, and only a failed server config download clears it.
    /// </summary>
    private bool loadComplete = false;

    public LoginStateCDNCheck(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {

    }

    // json data
    private static ConfigData s_configData { get;set;}
    /// <summary>
    /// These are public and static, so any class can read the parsed configs without an instance of
    /// this state.
    /// </summary>
    public static WhiteListJson whiteList { get; private set; } = null;
    public static MarketConfigJson.MarketConfig marketConfig { get; private set; } = null;
    public static ServerConfigJson.ServerConfig serverConfig { get; private set; } = null;
    public static AppConfigJson appConfig { get; private set; } = null;
    public override void Enter()
    {
        base.Enter();

        sceneUI.UpdateStateMsg(Manage.Utility.GetString(999022));
        // s_configData is static and created only once, so entering this state again reuses the
        // same store.
        if (s_configData == null)
        {
            s_configData = new ConfigData();
        }

        if (Config.isPatchMode)
        {
            // 웹 처리를 시작하자
            loadComplete = true;
            // start loading
            sceneMgr.StartCoroutine(AsyncLoadConfig());
        }
        else
        {
            // market config 받아오자
            LoadMarketConfig();

            // server config 받아오자
            LoadServerConfig();

            // app config 받아온다
            LoadAppConfig();

            // 설정 처리
            if (ConfigrationSetting() == false) return;

            // hive sdk 초기화
            HIVEUnityPlugin.InitPlugin();

            // A failed load or a required update makes ConfigrationSetting return false, and Enter
            // stops before this point.
            ChangeState(LoginSceneSeq.PatchComplete, false);
        }
    }

    /// <summary>
    /// Each yield return waits for AsyncLoadJson to finish before loadComplete is checked. A failed
    /// whitelist, app or market download is passed over without stopping the chain. The
    /// null-conditional calls below leave a property null when its lookup gives null, and
    /// ConfigrationSetting rejects a null market, app or server config.
    /// </summary>
    private IEnumerator AsyncLoadConfig()
    {


        // server config 받아오기
        yield return AsyncLoadJson(E_CONFIG_JSON.ServerConfigJson, URL.serverConfigURL);
        // 서버 설정 체크
        if (loadComplete == false) yield break;

        // White list URL 구조가 폴더 + 파일명이라서 중간 교체 후 추가
        URL.SetRootURL("https://patch.example/cover_castle_oob_test/");
        // The root is switched after the server config download, so the whitelist, app and market
        // URLs are read after this change.
        yield return AsyncLoadJson(E_CONFIG_JSON.WhiteListJson, URL.whiteListURL);
        // 서버 설정 체크
        if (loadComplete == false) yield break;

        yield return AsyncLoadJson(E_CONFIG_JSON.AppConfigJson, URL.appConfigURL);
        // 서버 설정 체크
        if (loadComplete == false) yield break;

        // 마켓 설정을 로드한다.
        yield return AsyncLoadJson(E_CONFIG_JSON.MarketConfigJson, URL.marketConfigURL);
        // 서버 설정 체크
        if (loadComplete == false) yield break;

        marketConfig = s_configData.GetConfigJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson)?.GetMarketConfig(BuildConfig.buildMarket);
        var serverConfigJson = s_configData.GetConfigJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson);
        // The entry is chosen by the selected_config field of the same parsed object; when
        // serverConfigJson is null, the ?. skips the call.
        serverConfig = serverConfigJson?.GetConfig(serverConfigJson.selected_config);
        appConfig = s_configData.GetConfigJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson);

        // 설정 처리
        if (ConfigrationSetting() == false) yield break;

        ChangeState(LoginSceneSeq.HiveInit, false);
    }

    /// <summary>
    /// Reads the whole response as UTF-8 text and stores it under type. When an error occurs, only
    /// the server config type is treated as fatal: it logs, clears loadComplete and switches to
    /// Error. Any other type returns with nothing stored.
    /// </summary>
    private IEnumerator AsyncLoadJson(E_CONFIG_JSON type, string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            // 네트워크 상태 체크
            if (string.IsNullOrEmpty(www.error))
            {
                // 컨버팅
                string jsonString = string.Empty;
                // StreamReader with an explicit encoding still detects a byte order mark and drops
                // it, so the mark does not become part of the JSON text.
                using (MemoryStream ms = new MemoryStream(www.bytes))
                using (StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8))
                {

                    jsonString = reader.ReadToEnd();
                }
                s_configData.SetJson(type, jsonString);
            }
            else
            {
                if (type == E_CONFIG_JSON.ServerConfigJson)
                {
                    Debug.LogErrorFormat("{0} Warring!!! Your device has no network or server is error. error:{1}", type, www.error);
                    loadComplete = false;
                    ChangeState(LoginSceneSeq.Error, true);
                }
                yield break;
            }
        }
    }

    /// <summary>
    /// On failure this switches to Error but does not throw, so Enter still runs the next loaders
    /// and then ConfigrationSetting.
    /// </summary>
    private void LoadMarketConfig()
    {
        // 로컬에서 마켓 설정을 읽어온다.
        TextAsset marketConfigTextAsset = Resources.Load<TextAsset>("LocalData/marketConfig");
        if ( marketConfigTextAsset != null )
        {
            s_configData.SetJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson, marketConfigTextAsset.text);
            marketConfig = s_configData.GetConfigJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson).GetMarketConfig(BuildConfig.buildMarket);
            // A null result here, meaning no market entry for BuildConfig.buildMarket, is treated
            // as an error.
            if ( marketConfig == null )
            {
                ChangeState(LoginSceneSeq.Error, true);
                return;
            }
        }
        else
        {
            Debug.LogErrorFormat("LoadMarketConfig Error");
            ChangeState(LoginSceneSeq.Error, true);
        }
    }

    private void LoadServerConfig()
    {
        // 로컬에서 서버 설정을 읽어온다.
        TextAsset serverConfigTextAsset = Resources.Load<TextAsset>("LocalData/serverConfig");
        if (serverConfigTextAsset != null)
        {
            s_configData.SetJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson, serverConfigTextAsset.text);
            var serverConfigJson  = s_configData.GetConfigJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson);
            // The null check comes before the dereference because selected_config is read from the
            // parsed object itself.
            if ( serverConfigJson == null )
            {
                ChangeState(LoginSceneSeq.Error, true);
                return;
            }
            serverConfig = serverConfigJson.GetConfig(serverConfigJson.selected_config);
        }
        else
        {
            Debug.LogErrorFormat("LoadServerConfig Error");
            ChangeState(LoginSceneSeq.Error, true);
        }
    }

    private void LoadAppConfig()
    {
        // 로컬에서 앱 설정을 읽어온다.
        TextAsset appConfigTextAsset = Resources.Load<TextAsset>("LocalData/appConfig");
        if (appConfigTextAsset != null)
        {
            s_configData.SetJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson, appConfigTextAsset.text);
            // The parsed object is used as is, with no sub-entry selected as in the market and
            // server loaders.
            appConfig = s_configData.GetConfigJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson);
            if (appConfig == null)
            {
                ChangeState(LoginSceneSeq.Error, true);
                return;
            }
        }
        else
        {
            Debug.LogErrorFormat("LoadAppConfig Error");
            ChangeState(LoginSceneSeq.Error, true);
        }
    }

    /// <summary>
    /// Returns true only after the game server address is set. It returns false when the market,
    /// app or server config is missing or when an update is required.
    /// </summary>
    private bool ConfigrationSetting()
    {
        // 설정 처리
        if (marketConfig != null)
        {
            if (appConfig != null && serverConfig != null)
            {
                // 업데이트 체크
                if (string.IsNullOrEmpty(marketConfig.mustUpdate) == false)
                {
                    // The build version is split on dots and the listed version on dashes, and the
                    // parts are compared one by one as numbers; int.Parse throws on a non-number part.
                    int version_cmp = CompareVersion(BuildConfig.VersionName.Split('.'), marketConfig.mustUpdate.Split('-'));
                    // Example: VersionName "1.2.3" against mustUpdate "1-2-4". The parts 1 and 2
                    // match, then 3 < 4 gives a negative result, so the update is required. Equal
                    // versions give 0 and also block. "1.3" against "1-2-9" is positive and
                    // passes.
                    if (version_cmp <= 0)
                    {
                        sceneUI.UpdateStateMsg(marketConfig.mustUpdateMessage);
                        MessageBoxUI.Open(MsgType.OK, AppMaster.OnUpdateVersion, NotiType.Alert, null, marketConfig.mustUpdateMessage);
                        return false;
                    }
                }

                // 서버 설정
                Debug.LogWarningFormat("Connect Dest Version. {0}:{1}", serverConfig.serverAddress, serverConfig.serverPort);
                // ushort.Parse throws on port text that is not a whole number in 0 to 65535, so a
                // bad port fails here instead of making the method return false.
                Singleton<NetworkManager>.Inst.UpdateAddress(SERVER_TYPE.GSERVER, serverConfig.serverAddress, ushort.Parse(serverConfig.serverPort));

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Missing trailing parts count as 0, so "1.2" equals "1-2-0". The result has the sign of the
    /// first differing part and is 0 when every part matches.
    /// </summary>
    private static int CompareVersion(string[] cur, string[] need)
    {
        for (int i = 0; i < Math.Max(cur.Length, need.Length); i++)
        {
            int c = i < cur.Length ? int.Parse(cur[i]) : 0;
            int n = i < need.Length ? int.Parse(need[i]) : 0;
            if (c != n) return c.CompareTo(n);
        }
        return 0;
    }
}
