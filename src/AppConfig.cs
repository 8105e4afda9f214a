using UnityEngine;

/// <summary>
/// Globally accessible application configuration parameters
/// </summary>
public static class AppConfig
{
    public static void Setting()
    {
        Config.OnProjectType(Config.ProjectType.CYVERA);

        Config.OnWithoutDH(true);

        Config.OnGameMaxInning(255);

        Config.OnSecurity(isSecurity);
        Config.OnPatchMode(isPatchMode);
        Config.OnDataPath(dataPath);
    }

    static string dataPath
    {
        get { return Application.persistentDataPath; }
    }

    /// <summary>
    /// 패치 모드 (항상 TRUE)
    /// </summary>
    static bool isPatchMode
    {
        get
        {
#if UNITY_IPHONE || UNITY_ANDROID
            RuntimePlatform platform = Application.platform;
            if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                return true;
#endif
            return false;
        }

    }

    static bool isSecurity
    {
        get
        {
#if UNITY_IPHONE || UNITY_ANDROID
            RuntimePlatform platform = Application.platform;
            if (platform == RuntimePlatform.Android)
                return Application.identifier.Equals("kr.co.ons.cyvera.pp.gp.aos");

            if (platform == RuntimePlatform.IPhonePlayer)
                return Application.identifier.Equals("kr.co.ons.cyvera.pp.gp.app");
#endif
            return false;
        }
    }

    /// <summary>
    /// 마켓 구분
    /// CBT버전용 하드코딩
    /// </summary>
    public static int goodsMarket
    {
        get
        {
            RuntimePlatform platform = Application.platform;
            if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                return (int)BuildConfig.buildMarket;

            return 2;
        }
    }
}
