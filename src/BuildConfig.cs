using UnityEngine;
using hive;

/// <summary>
/// What the build was made for: its store, its version name and the device language.
/// </summary>
public static class BuildConfig
{
	/// <summary>
	/// Compared part by part, split on its dots, with the market config's mustUpdate version.
	/// </summary>
	public const string VersionName = "1.0.0";

	/// <summary>
	/// The App Store on iPhone, Google Play everywhere else.
	/// </summary>
	public static IAPType buildMarket
	{
		get
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				return IAPType.APPLE_APPSTORE;

			return IAPType.GOOGLE_PLAYSTORE;
		}
	}

	public static SystemLanguage FindLanagage()
	{
		return Application.systemLanguage;
	}
}
