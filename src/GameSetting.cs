/*
 * Keeps game-wide settings as static fields with defaults and stores them in PlayerPrefs, keyed by
 * the name of each SettingType value. Each UpdateSetting overload writes one key and then calls
 * LoadSetting. LoadSetting reads every key it knows through the FindSetting helpers and copies
 * each value it finds over its static field, so a missing key leaves the default in place. When no
 * language is stored, it picks one from the device and saves it. Each load also applies the frame
 * rate and the screen sleep timeout.
 */
using UnityEngine;

public class GameSetting {
	/// <summary>
	/// A stored int is cast straight to the enum, so a stored 2 gives Low.
	/// </summary>
	public static GrapicQuality gQuality = GrapicQuality.Middle;
	public static int simulGameSpeed;
	public enum GrapicQuality {
		High = 0,
		Middle,
		Low,
		total
	}
		
	/// <summary>
	/// LoadSetting copies this value to Application.targetFrameRate on every call, whether or not a
	/// stored value was found.
	/// </summary>
	public static int framerate = 60;
	
	public enum FRAME {
		HIGH	= 60,
		MIDDLE	= 50,
		LOW		= 30
	}
	
	public static int failTutorialCount;

	public static int loginDate;

	public static LANGUAGE Language;

	public static LANGUAGE Name_Language = LANGUAGE.ENG;

	public static bool IsRealTimeShadowDrawing;

	public static bool IsVibrate = true;

	public static bool IsPlayOptionAutoTracking = true;
	
	public static bool IsPlayOptionCatcherLead;
	
	public static bool IsPlayOptionAutoRelease;
	
	public static bool IsPlayOptionAutoThrow;
	
	public static bool IsPlayOptionAutoRunning;
	
	public static bool IsPlayOptionAutoDefShift = true;

	public static bool IsFirstExec = true;

	public static bool IsEmoticonOnOff = true;

	public static bool IsAutoPlaying;

	public static bool IsPushAll = true;

	public static bool IsPushNotify = true;

	public static bool IsPushNight;

	/// <summary>
	/// Despite the Is prefix, this is an int, read and written through the int path.
	/// </summary>
	public static int IsPushGame = 1;

	/// <summary>
	/// Each volume defaults to full (1) until a stored float replaces it.
	/// </summary>
	public static float fVolume_BGM = 1f;

	public static float fVolume_EFFECT = 1f;

	public static float fVolume_COMMENTARY = 1f;

	public static float fVolume_CHEERSONG = 1f;

	/// <summary>
	/// This has no key of its own; LoadSetting sets it from the stored effect volume.
	/// </summary>
	public static float fVolume_UI = 1f;

	/// <summary>
	/// MAX equals the number of members before it (4 here, 5 in LANGUAGE). Enum numbers like these
	/// are what gets persisted, so renumbering members would change the meaning of saved values.
	/// </summary>
	public enum VOLUME {
		BGM	= 0,
		EFFECT = 1,
		COMMENTARY = 2,
		CHEERSONG = 3,
		MAX
	}

	public enum LANGUAGE {
		KOR	= 0,
		ENG = 1,
		JPN = 2,
		CHI = 3,
		SPA = 4,
		MAX
	}
	
	/// <summary>
	/// The key is the enum member's name, so renaming a SettingType member orphans its saved value.
	/// Every overload reloads all settings after writing one key.
	/// </summary>
	public static void UpdateSetting(SettingType t, int nValue)
	{
		PlayerPrefs.SetInt(t.ToString(), nValue);
		LoadSetting();
	}
	
	public static void UpdateSetting(SettingType t, float fValue)
	{
		PlayerPrefs.SetFloat(t.ToString(), fValue);
		LoadSetting();
	}
	
	public static void UpdateSetting(SettingType t, bool bActive)
	{
		// Bools are saved as 1 or 0, and FindSettingBool reads any nonzero int as true.
		PlayerPrefs.SetInt(t.ToString(), bActive ? 1 : 0);
		LoadSetting();
	}
	
	/// <summary>
	/// LoadSetting reads no string keys, so a value saved here can be read back only through
	/// FindSettingStromg.
	/// </summary>
	public static void UpdateSetting(SettingType t, string strValue)
	{
		PlayerPrefs.SetString(t.ToString(), strValue);
		LoadSetting();
	}
	
	public static void LoadSetting()
	{
        // nValue
        int			  nValue = 0;
        SystemLanguage val = SystemLanguage.English;
        SystemLanguage val2 = SystemLanguage.English;
        // The project type is captured here for the Name_Language fallback further down.
        Config.ProjectType config = Config.project;
		float fValue = 0.0f;

        // bActive
        bool bActive = false;
		
		// AutoTracking
		if(FindSettingBool(SettingType.PlayOptionAutoTracking, out bActive))
		{
			IsPlayOptionAutoTracking = bActive;
		}
		
		// Catcher Lead
		if(FindSettingBool(SettingType.PlayOptionCatcherLead, out bActive))
		{
			IsPlayOptionCatcherLead = bActive;
		}
		
		// Auto Release
		if(FindSettingBool(SettingType.PlayOptionAutoRelease, out bActive))
		{
			IsPlayOptionAutoRelease = bActive;
		}
		
		// Auto Throw
		if(FindSettingBool(SettingType.PlayOptionAutoThrow, out bActive))
		{
			IsPlayOptionAutoThrow = bActive;
		}
		
		// Auto Running
		if(FindSettingBool(SettingType.PlayOptionAutoRunning, out bActive))
		{
			IsPlayOptionAutoRunning = bActive;
		}
		
		// Auto DefShift
		if(FindSettingBool(SettingType.PlayOptionAutoDefShift, out bActive))
		{
			IsPlayOptionAutoDefShift = bActive;
		}
		
		// RealTimeShadowDrawing
		if(FindSettingBool(SettingType.RealTimeShadowDrawing, out bActive))
		{
			IsRealTimeShadowDrawing = bActive;
		}
		
		// Vibrate
		if(FindSettingBool(SettingType.Vivrate, out bActive))
		{
			IsVibrate = bActive;
		}
        
        // 첫 실행.
        if(FindSettingBool(SettingType.FirstStart, out bActive))
        {
            IsFirstExec = bActive;
        }

		// EmoticonOnOff
		if(FindSettingBool(SettingType.EmoticonOnOff, out bActive))
		{
			IsEmoticonOnOff = bActive;
		}
        
		// PushAll
		if(FindSettingBool(SettingType.PushAll, out bActive))
		{
			IsPushAll = bActive;
		}
		
		// PushNight
		if(FindSettingBool(SettingType.PushNight, out bActive))
		{
			IsPushNight = bActive;
		}
		
		// PushNotify
		if(FindSettingBool(SettingType.PushNotify, out bActive))
		{
			IsPushNotify = bActive;
		}
		
		// PushGame
		nValue = 0;
		if(FindSettingInt(SettingType.PushGame, out nValue))
		{
			IsPushGame = nValue;
		}
		
		// GraphicQuality
		if(FindSettingInt(SettingType.GrapicQuility, out nValue))
		{
			gQuality = (GrapicQuality)nValue;
		}
		
		// simulation speed
		if(FindSettingInt(SettingType.SimulGameSpeed, out nValue))
		{
			simulGameSpeed = nValue;
		}
		
		// Frame rate
		if(FindSettingInt(SettingType.FrameRate, out nValue))
		{
			framerate = nValue;
		}

		// FailTutorialCount
		if(FindSettingInt(SettingType.FailTutorialCount, out nValue))
		{
			failTutorialCount = nValue;
		}

		// nLanguage
		if(FindSettingInt(SettingType.Language, out nValue))
        {
            // The stored number is used without a range check.
            Language = (LANGUAGE)nValue;
        }
        else
        {
            // Chosen only when no language is stored. For example, a Japanese device gives JPN.
            // Only ChineseTraditional maps to CHI, and any unlisted language, such as French,
            // falls back to ENG.
            val = BuildConfig.FindLanagage();
            if (val == SystemLanguage.Japanese)
            {
                Language = GameSetting.LANGUAGE.JPN;
            }
            else if (val == SystemLanguage.Korean)
            {
                Language = GameSetting.LANGUAGE.KOR;
            }
            else if (val == SystemLanguage.English)
            {
                Language = GameSetting.LANGUAGE.ENG;
            }
            else if (val == SystemLanguage.Spanish)
            {
                Language = GameSetting.LANGUAGE.SPA;
            }
            else if (val == SystemLanguage.ChineseTraditional)
            {
                Language = GameSetting.LANGUAGE.CHI;
            }
            else
            {
                Language = GameSetting.LANGUAGE.ENG;
            }

            // This saves the choice and re-enters LoadSetting. The nested pass finds the key, so
            // the recursion goes only one level deep, and then this outer pass continues with the
            // remaining settings.
            UpdateSetting(SettingType.Language, (int)Language);
        }

		if(FindSettingInt(SettingType.NameLanguage, out nValue))
		{
			Name_Language = (LANGUAGE)nValue;
		}
		else
		{
            // This mapping covers only Japanese, Korean and English. Any other device language
            // depends on the project type: SYVIZO gives KOR, CPBL gives CHI, and any other project
            // gives ENG.
            val2 = BuildConfig.FindLanagage();
            if (val2 == SystemLanguage.Japanese)
            {
                Name_Language = GameSetting.LANGUAGE.JPN;
            }
            else if (val2 == SystemLanguage.Korean)
            {
                Name_Language = GameSetting.LANGUAGE.KOR;
            }
            else if (val2 == SystemLanguage.English)
            {
                Name_Language = GameSetting.LANGUAGE.ENG;
            }
            else
            {
                if (config == Config.ProjectType.SYVIZO)
                {
                    Name_Language = GameSetting.LANGUAGE.KOR;
                }
                else if (config == Config.ProjectType.CPBL)
                {
                    Name_Language = GameSetting.LANGUAGE.CHI;
                }
                else
                {
                    Name_Language = GameSetting.LANGUAGE.ENG;
                }
            }

			// As with Language, saving here triggers one nested reload, which then finds the
			// stored key.
			UpdateSetting(SettingType.NameLanguage, (int)Name_Language);
		}

		// LoginDate
		if(FindSettingInt(SettingType.LoginDate, out nValue))
		{
			loginDate = nValue;
		}
		
		// fValue
		fValue = 0.0f;
		if(FindSettingFloat(SettingType.Volume_BGM, out fValue))
		{
			fVolume_BGM = fValue;
		}
		
		// effect sound
		if(FindSettingFloat(SettingType.Volume_EFFECT, out fValue))
		{
			fVolume_EFFECT = fValue;
			// The effect volume also drives the UI volume.
			fVolume_UI = fValue;
		}

		// commentary sound
		if(FindSettingFloat(SettingType.Volume_COMMENTARY, out fValue))
		{
			fVolume_COMMENTARY = fValue;
		}

		// cheer song sound
		if(FindSettingFloat(SettingType.Volume_CHEERSONG, out fValue))
		{
			fVolume_CHEERSONG = fValue;
		}

		Application.targetFrameRate = framerate;

        // Minus one is Unity's never-sleep value, which keeps the screen on.
        Screen.sleepTimeout = -1;
	}

	/// <summary>
	/// The out value is set to false before the lookup, so callers get a defined value on a miss.
	/// The method returns true only when the key exists, and LoadSetting relies on that to keep
	/// defaults.
	/// </summary>
	public static bool FindSettingBool(SettingType type, out bool bRet)
	{
		bool bValue = false;

		bRet = bValue;

		if(PlayerPrefs.HasKey(type.ToString()))
		{
			bValue = (PlayerPrefs.GetInt(type.ToString()) == 0 ? false : true);
			bRet = bValue;
			return true;
		}

		return false;
	}

	/// <summary>
	/// This follows the same pattern: 0 and false on a missing key.
	/// </summary>
	public static bool FindSettingInt(SettingType type, out int nRet)
	{
		int nValue = 0;

		nRet = nValue;

		if(PlayerPrefs.HasKey(type.ToString()))
		{
			nValue = PlayerPrefs.GetInt(type.ToString());
			nRet = nValue;
			return true;
		}

		return false;
	}

	/// <summary>
	/// This follows the same pattern: 0f and false on a missing key.
	/// </summary>
	public static bool FindSettingFloat(SettingType type, out float fRet)
	{
		float fValue = 0.0f;

		fRet = fValue;

		if(PlayerPrefs.HasKey(type.ToString()))
		{
			fValue = PlayerPrefs.GetFloat(type.ToString());
			fRet = fValue;
			return true;
		}

		return false;
	}

	/// <summary>
	/// On a missing key this returns false and sets the out value to null.
	/// </summary>
	public static bool FindSettingStromg(SettingType type, out string strRet)
	{
		string strValue = null;

		strRet = strValue;

		if(PlayerPrefs.HasKey(type.ToString()))
		{
			strValue = PlayerPrefs.GetString(type.ToString());
			strRet = strValue;
			return true;
		}
		
		return false;
	}
	
	public static void PlayVibrate(){
		// This does nothing when vibration is turned off. Otherwise it logs a warning and then
		// vibrates the device.
		if(IsVibrate) {
			Debug.LogWarning(Module1.kf<string>(757029333U));
			Handheld.Vibrate();
		}
	}


}
