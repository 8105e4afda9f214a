/*
 * Routes the legend scene's network traffic. The public OnSend methods pass requests to GProtocol,
 * and Initialize registers OnRecvMessage with the NetworkManager so that replies come back here.
 * GProtocol parses each reply first. A failed Result opens an alert and stops there; otherwise the
 * sub scene now shown is refreshed if it has the expected type. Destroy hands the receive callback
 * back to GlobalProtocol, so Initialize must run before replies are expected and Destroy when the
 * scene closes.
 */
using UnityEngine;
using Net;

/// <summary>
/// Sends the legend screens' requests and hands their replies to the sub scene shown; every other
/// packet goes on to GlobalProtocol.
/// </summary>
public class LegendSceneProtocol : IProtocol
{
	/// <summary>
	/// Set only by Initialize and cleared by Destroy; while it is null, Current returns null, so
	/// late replies refresh no screen.
	/// </summary>
	LegendScene scene { get; set; }

	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	/// <summary>
	/// Returns the shown sub scene only when it is a T; a manufacture reply that arrives while the
	/// main list is shown gives null and its refresh is skipped.
	/// </summary>
	T Current<T>() where T : LegendSubScene
	{
		if (scene == null || scene.sceneMgr == null)
			return null;
		return scene.sceneMgr.currentObject as T;
	}

	public bool Initialize(IScene obj)
	{
		// If the IScene is not a LegendScene, Initialize fails here and the receive callback is
		// left as it was.
		scene = obj as LegendScene;
		if (scene == null)
		{
			Debug.LogError("[LegendSceneProtocol] scene == null");
			return false;
		}
		// From now on every packet comes to OnRecvMessage until Destroy restores GlobalProtocol's
		// handler.
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_LEGEND_INFO:				OnRecv_A_LEGEND_INFO(reader); break;
			case PROTOCOL_TYPE.A_LEGEND_UPDATE_MATERIAL:	OnRecv_A_LEGEND_UPDATE_MATERIAL(reader); break;
			case PROTOCOL_TYPE.A_LEGEND_MANUFACTURE:		OnRecv_A_LEGEND_MANUFACTURE(reader); break;
			case PROTOCOL_TYPE.A_LEGEND_REWARD:				OnRecv_A_LEGEND_REWARD(reader); break;
			// Packets that are not about legends still need the global handling, so they are
			// passed on instead of dropped.
			default:
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
		}
	}

	/// <summary>
	/// True on success; on failure it shows an alert whose text is formatted with the Result, and
	/// callers then skip their screen refresh.
	/// </summary>
	bool CheckResult(Result result)
	{
		if (result.isOK)
			return true;
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(900088), Manage.Utility.GetStringFormat(936132, result));
		return false;
	}

	public void OnSend_R_LEGEND_INFO()
	{
		GProtocol.OnSend_R_LEGEND_INFO();
	}

	void OnRecv_A_LEGEND_INFO(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_LEGEND_INFO(reader)))
			return;
		LegendMainScene main = Current<LegendMainScene>();
		if (main != null)
			main.Apply();
	}

	public void OnSend_R_LEGEND_UPDATE_MATERIAL(int legendUID, PlayerMaterial material)
	{
		GProtocol.OnSend_R_LEGEND_UPDATE_MATERIAL(legendUID, material);
	}

	void OnRecv_A_LEGEND_UPDATE_MATERIAL(PacketRead reader)
	{
		PlayerMaterial material = new PlayerMaterial();
		// Parsing fills material through the ref argument; its slotIndex selects the one card slot
		// to redraw instead of the whole screen.
		if (!CheckResult(GProtocol.OnRecv_A_LEGEND_UPDATE_MATERIAL(reader, ref material)))
			return;
		LegendManufactureScene manufacture = Current<LegendManufactureScene>();
		if (manufacture != null)
			manufacture.RefreshPlayer(material.slotIndex);
	}

	public void OnSend_R_LEGEND_MANUFACTURE(Legend.MaterialInfo info)
	{
		GProtocol.OnSend_R_LEGEND_MANUFACTURE(info);
	}

	void OnRecv_A_LEGEND_MANUFACTURE(PacketRead reader)
	{
		if (!CheckResult(GProtocol.OnRecv_A_LEGEND_MANUFACTURE(reader)))
			return;
		LegendManufactureScene manufacture = Current<LegendManufactureScene>();
		if (manufacture != null)
			manufacture.RefreshAll();
	}

	public void OnSend_R_LEGEND_REWARD(int legendUID, byte rewardType, int costCash)
	{
		GProtocol.OnSend_R_LEGEND_REWARD(legendUID, rewardType, costCash);
	}

	void OnRecv_A_LEGEND_REWARD(PacketRead reader)
	{
		// Filled by the parse; when it is null no effect opens, but the manufacture screen still
		// refreshes.
		PlayerBase player;
		if (!CheckResult(GProtocol.OnRecv_A_LEGEND_REWARD(reader, out player)))
			return;
		// The made card's effect, when the answer gives a new card.
		if (player != null)
			EffectLegendManufacture.Open(player);
		LegendManufactureScene manufacture = Current<LegendManufactureScene>();
		if (manufacture != null)
			manufacture.RefreshAll();
	}
}
