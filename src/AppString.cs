/*
 * Loads the string list from Config.JSON_PATH and serves lookups, trying StringTBL first and the
 * list only when the table gives null or empty. Player strings come from StringPlayerTBL alone.
 */
using UnityEngine;

public class AppString : Singleton<AppString>
{
	private StringList				lstString		= new StringList("Assets/dbdata/tblStringList.txt");

	public static bool Initialize()
	{
		Inst.lstString.Clear();
		// Cleared first so repeated Initialize calls start from an empty list.
		if (Inst.lstString.Load(Config.JSON_PATH + "tblStringList.txt", true) == false)
		{
			Debug.LogError("[ERROR] Not Initialize StringList");
			return false;
		}

		Debug.LogFormat("lstString Count {0}", Inst.lstString.ToString());

		return true;
	}

	public static void Destroy()
	{
		Inst.lstString.Clear();
	}

	public static string GetString(int stringID, int contryType = 0)
	{
		string str = StringTBL.GetString(stringID, contryType);
		// An empty table string counts as missing too, not only null.
		if (string.IsNullOrEmpty(str)) { str = Inst.lstString.GetString(stringID, contryType); }
		
		return str;
	}

	public static string GetPlayerString(int stringID, int contryType = 0)
	{
		string str = StringPlayerTBL.GetString(stringID, contryType);
		return str;
	}
}
