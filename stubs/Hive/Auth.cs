// Stand-in for the platform SDK's Auth: initialization, the maintenance check, sign-in and the terms view.
// Sign-in answers success with a local player id, made once and kept in PlayerPrefs; there is never
// maintenance; nothing leaves the machine. Each call answers at once.
using UnityEngine;

namespace hive
{
	public static class Auth
	{
		public delegate void onAuthInitialize(ResultAPI result, AuthInitResult authInitResult);
		public delegate void onAuthMaintenance(ResultAPI result, AuthMaintenanceInfo authMaintenanceInfo);
		public delegate void onAuthLogin(ResultAPI result, LoginType loginType, AuthAccount account);
		public delegate void onAuthLogout(ResultAPI result);
		public delegate void onAuthShowTerms(ResultAPI result);

		const string LOCAL_PLAYER_ID_KEY = "hive.localPlayerId";

		public static void initialize(onAuthInitialize listener)
		{
			if (listener != null)
				listener(ResultAPI.Success(), new AuthInitResult());
		}

		/// <summary>No maintenance: success with no maintenance info.</summary>
		public static void checkMaintenance(bool isShow, onAuthMaintenance listener)
		{
			if (listener != null)
				listener(ResultAPI.Success(), null);
		}

		/// <summary>
		/// Signs in to the local account. A GUEST request stays a guest; any other type answers ACCOUNT.
		/// </summary>
		public static void login(LoginType loginType, onAuthLogin listener)
		{
			string id = PlayerPrefs.GetString(LOCAL_PLAYER_ID_KEY, "");
			if (string.IsNullOrEmpty(id))
			{
				id = System.Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString(LOCAL_PLAYER_ID_KEY, id);
				PlayerPrefs.Save();
			}
			AuthAccount account = new AuthAccount();
			account.vid = id;
			account.uid = id;
			account.did = id;
			account.accessToken = id;
			if (listener != null)
				listener(ResultAPI.Success(), loginType == LoginType.GUEST ? LoginType.GUEST : LoginType.ACCOUNT, account);
		}

		public static void logout(onAuthLogout listener)
		{
			if (listener != null)
				listener(ResultAPI.Success());
		}

		public static void showTerms(onAuthShowTerms listener)
		{
			if (listener != null)
				listener(ResultAPI.Success());
		}
	}

	/// <summary>What initialization hands back. Nothing is set up here, so it carries no data.</summary>
	public class AuthInitResult
	{
		public string toString()
		{
			return "AuthInitResult";
		}
	}

	/// <summary>The signed-in account: player (vid), user (uid) and device (did) ids and the access token.</summary>
	public class AuthAccount
	{
		public string vid;
		public string uid;
		public string did;
		public string accessToken;
	}
}
