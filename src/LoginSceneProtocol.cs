using System;
using UnityEngine;

/// <summary>
/// The login scene's packets: sends the account login and reads its answer; every other packet
/// goes to GlobalProtocol.
/// </summary>
public class LoginSceneProtocol : IProtocol
{
	private LoginScene scene { get; set; }
	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	public bool Initialize(IScene obj)
	{
		scene = obj as LoginScene;
		if (scene == null)
		{
			Debug.LogError("ERROR scene == null");
			return false;
		}
		return true;
	}

	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
	{
		switch (type)
		{
		case PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN:
			OnRecv_A_GAMEACCOUNT_LOGIN(reader);
			break;
		default:
			GlobalProtocol.OnRecvMessage(type, reader);
			break;
		}
	}

	/// <summary>
	/// The account is the platform player id with its token; the device time sent is the
	/// device's offset from UTC in hours, for the night push.
	/// </summary>
	public void OnSend_R_GAMEACCOUNT_LOGIN()
	{
		double deviceTime = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;

		Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN(Singleton<ServiceModule>.Inst.GetPID(), HiveManager.account_accessToken, HiveManager.account_uid,
			BuildConfig.VersionName, (byte)BuildConfig.buildMarket, HiveManager.account_did, SystemInfo.deviceModel,
			(byte)GameSetting.Language, GameSetting.IsPushGame, GameSetting.IsPushNight, deviceTime);
	}

	/// <summary>
	/// Codes 0, 1, 77 and 78 hand the session over (GProtocol reads them); any other code ends the
	/// login in Error.
	/// </summary>
	private void OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader)
	{
		string securityToken = string.Empty;
		Net.Result result = Net.GProtocol.OnRecv_A_GAMEACCOUNT_LOGIN(reader, ref securityToken);

		switch (result.server)
		{
		case 0:
		case 1:
		case 77:
		case 78:
			break;
		default:
			if (scene != null)
			{
				scene.stateMgr.ChangeState(LoginSceneSeq.Error, true);
			}
			break;
		}
	}
}
