/*
 * Sets up the app at startup and handles back, exit and restart requests. Initialize starts
 * plugins, the Hive service module, global settings through AppConfig.Setting, strings and the
 * common image table, then activates the season tool on the persistent AppManager object, which
 * appMgr creates lazily and keeps across scene loads.
 */
using System;
using System.Diagnostics;
using ShopID = System.String;

using UnityEngine;
using hive;
using Card;

/// <summary>
/// ※ S0 Line (Master) 
/// - Scene과 UI, GP, T.도메인에만 접근 가능
/// - 유틸리티는 S0까지 접근 가능
/// - GP는 S0 Line까지 접근 가능 (단, 설계에 의한다.)
/// - 유지 객체에 직접 접근 하면 안됨(T.도메인 에만)
/// >> 랜더링하는 도메인을 수행해야되는 도메인이다.
/// </summary>
public static class AppMaster
{
    private static g_AppManager m_appMgr = null;
    /// <summary>
    /// Created on first access, so any caller may trigger the AppManager object's creation.
    /// </summary>
    public static g_AppManager appMgr
    {
        get 
        {
            if (m_appMgr == null) 
            {
                GameObject go = new GameObject ("AppManager");
                m_appMgr = go.AddComponent<g_AppManager>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            return m_appMgr;
        }
    }

    public static void Initialize()
    {
        Singleton<Garlania.Plugins.Utility>.Inst.InitPlugins();

		Singleton<ServiceModule>.Inst.Init(new HiveModule());
		//Global 설정
        AppConfig.Setting();

		AppString.Initialize();

        Singleton<CommonAppImageTBL>.Inst.Initialize();
        // SEASON 업데이트
        SeasonAutoTool.Active(appMgr.gameObject);
    }

    /// <summary>
    /// Always returns true: an open UI is closed first, then the current scene may consume the back
    /// press, and otherwise the scene goes back.
    /// </summary>
    public static bool OnBack()
    {
        if(UIManager.uiMainMgr != null)
        {
            if(UIManager.uiMainMgr.Shuts())
                return true;
        }

        if(AppScene.scene != null)
        {
            if(AppScene.scene.OnBack())
                return true;
        }

        AppScene.Back(false);
        return true;
    }
    /// <summary>
    /// Cached so the same exit delegate is passed to Promotion.showExit on every call.
    /// </summary>
    private static Promotion.onPromotionView pv;
    public static void ShowGameExit()
    {
        if (pv == null)
            pv = HiveManager.OnPromotionExit;

        Promotion.showExit(pv);
    }
    /// <summary>
    /// Quits only when the user confirmed with Ok.
    /// </summary>
    public static void OnForceQuit(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
            ForceQuit();
    }

    public static void ForceQuit()
    {
        // Threads are disposed and the process killed before Application.Quit is called.
        Process proc = Process.GetCurrentProcess();

        foreach(ProcessThread thread in proc.Threads)
        {
            thread.Dispose();
        }

        proc.Kill();

        Application.Quit();
    }


    /// <summary>
    /// Unlike OnForceQuit, Ok keeps the app running and any other choice quits.
    /// </summary>
    public static void OnUpdateVersion(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
            return;

        ForceQuit();
    }

    public static void OnForceRestart(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
            ForceRestart();
    }

    public static void ForceRestart()
    {
        // Restarts by loading the logo scene again.
        AppScene.Load(SceneType.LogoScene, true);
    }
}
