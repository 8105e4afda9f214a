using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The uniform and equipment parts worn by one player's model. Each part is an object under the
/// model, made from the part's mesh in the resource cache; which ones show follows the player's role
/// (attack equipment for a batter or runner, defence equipment in the field, the catcher's gear for
/// the catcher; the common uniform always).
/// </summary>
public class PlayerParts
{
	public Match.Player player;
	public ResourceCacheManager partsMgr;
	/// <summary>
	/// Keeps the set item effects playing whatever the role.
	/// </summary>
	public bool alwaysActive;

	private PlayerPartsData partsData;
	private TeamUniformData uniformData;
	// partsID -> its object and the equipment group it belongs to
	private Dictionary<int, GameObject> dicParts = new Dictionary<int, GameObject>();
	private Dictionary<int, PartsType> dicPartsType = new Dictionary<int, PartsType>();

	private const string SET_EFFECT_ON = "eATK_Set";
	private const string SET_EFFECT_OFF = "eNOR_Set";

	public void Initialize(int uniformID, bool bViewer)
	{
		if (partsMgr == null)
			partsMgr = (bViewer || Match.Instance.gameMgr == null) ? new ResourceCacheManager() : Match.Instance.gameMgr.resourceCacheMgr;

		ResetParts();

		if (player != null && player.playerBase != null && player.playerBase.playerData != null)
			SetEquipRole(PlayerPartsTBL.GetData(player.playerBase.playerData.partsID));

		TeamUniformData uniform = TeamUniformTBL.GetData(uniformID);
		if (uniform != null)
			SetTeamEquip(uniform);
	}

	/// <summary>
	/// Takes off every part.
	/// </summary>
	public void ResetParts()
	{
		foreach (var pair in dicParts)
		{
			if (pair.Value != null)
				Object.Destroy(pair.Value);
		}
		dicParts.Clear();
		dicPartsType.Clear();
		uniformData = null;
	}

	/// <summary>
	/// Puts on the player's own attack and defence equipment.
	/// </summary>
	public void SetEquipRole(PlayerPartsData data)
	{
		if (data == null)
			return;

		partsData = data;
		for (int i = 0; i < data.nAtkEquip.Length; ++i)
		{
			if (data.nAtkEquip[i] > 0)
				Equip(data.nAtkEquip[i], PartsType.Atk);
		}
		for (int i = 0; i < data.nDefEquip.Length; ++i)
		{
			if (data.nDefEquip[i] > 0)
				Equip(data.nDefEquip[i], PartsType.Def);
		}
		ActivePlayerRoleParts(true);
	}

	/// <summary>
	/// Changes the team uniform: the old uniform parts come off and the new ones go on.
	/// </summary>
	public void SetTeamEquip(TeamUniformData uniform)
	{
		if (uniform == null)
			return;

		if (uniformData != null)
		{
			foreach (int partsID in uniformData.GetPartsIDs())
				DeleteParts(partsID);
		}

		uniformData = uniform;
		int[] catcher = { uniform.nCBody, uniform.nCFoot, uniform.nCHelmet, uniform.nCGlove };
		foreach (int partsID in uniform.GetPartsIDs())
		{
			Equip(partsID, System.Array.IndexOf(catcher, partsID) >= 0 ? PartsType.Catcher : PartsType.Common);
		}
		ActivePlayerRoleParts(true);
	}

	public GameObject EquipParts(int partsID)
	{
		return Equip(partsID, PartsType.Common);
	}

	private GameObject Equip(int partsID, PartsType type)
	{
		GameObject go;
		if (dicParts.TryGetValue(partsID, out go))
			return go;

		PartsItemData data = PlayerDefinePartsItemTBL.GetData(partsID);
		if (data == null)
			return null;

		if (partsMgr == null)
			partsMgr = new ResourceCacheManager();

		GameObject mesh = partsMgr.LoadPartsMesh(data) as GameObject;
		go = (mesh != null) ? (GameObject)Object.Instantiate(mesh) : new GameObject();
		go.name = data.szName;
		if (player != null && player.playerObject != null)
			go.transform.parent = player.playerObject.transform;

		dicParts.Add(partsID, go);
		dicPartsType.Add(partsID, type);
		return go;
	}

	public void DeleteParts(int partsID)
	{
		GameObject go;
		if (!dicParts.TryGetValue(partsID, out go))
			return;

		if (go != null)
			Object.Destroy(go);
		dicParts.Remove(partsID);
		dicPartsType.Remove(partsID);
	}

	/// <summary>
	/// Shows or hides the parts of one group that sit at one place on the body.
	/// </summary>
	public void ActiveParts(PartsType type, PlayerEquipParts eParts, bool active)
	{
		foreach (var pair in dicParts)
		{
			if (pair.Value == null || dicPartsType[pair.Key] != type)
				continue;

			PartsItemData data = PlayerDefinePartsItemTBL.GetData(pair.Key);
			if (data != null && data.eType == eParts)
				pair.Value.SetActive(active);
		}
	}

	/// <summary>
	/// Shows the parts the player's role wears (active) or hides all but the common uniform.
	/// </summary>
	public void ActivePlayerRoleParts(bool active)
	{
		bool attack = false;
		bool catcher = false;
		if (player != null)
		{
			attack = player.isBatter || player.isRunner;
			catcher = player.playerRole == E_PLAYER_POSITION.ePP_C;
		}

		foreach (var pair in dicParts)
		{
			if (pair.Value == null)
				continue;

			bool show;
			switch (dicPartsType[pair.Key])
			{
			case PartsType.Atk:		show = active && attack;				break;
			case PartsType.Def:		show = active && !attack;				break;
			case PartsType.Catcher:	show = active && !attack && catcher;	break;
			default:				show = true;							break;
			}
			pair.Value.SetActive(show);
		}

		ActiveSetItemEffect(-1, alwaysActive || (active && attack));
	}

	/// <summary>
	/// For a switch hitter the bat goes into the hand of the side he bats from.
	/// </summary>
	public void CheckSwitchParts()
	{
		if (player == null)
			return;

		ActiveParts(PartsType.Atk, PlayerEquipParts.batL, player.isLeftHand);
		ActiveParts(PartsType.Atk, PlayerEquipParts.batR, !player.isLeftHand);
	}

	/// <summary>
	/// Plays (show) or stops the set item effect of one part, or of every part when partsID is -1.
	/// </summary>
	public void ActiveSetItemEffect(int partsID, bool show)
	{
		foreach (var pair in dicParts)
		{
			if (pair.Value == null || (partsID != -1 && pair.Key != partsID))
				continue;

			if (EquipSetEffectTBL.GetData_ItemUID(pair.Key) == null)
				continue;

			if (show || alwaysActive)
			{
				Animation anim = pair.Value.GetComponent<Animation>();
				if (anim != null && anim.GetClip(SET_EFFECT_ON) != null)
					anim.Play(SET_EFFECT_ON);
			}
			else
			{
				SetPartOffEffect(pair.Value, false);
			}
		}
	}

	/// <summary>
	/// Stops a part's set effect and puts it in its plain look (active plays the plain clip).
	/// </summary>
	public void SetPartOffEffect(GameObject go, bool active)
	{
		if (go == null)
			return;

		Animation anim = go.GetComponent<Animation>();
		if (anim == null)
			return;

		anim.Stop();
		if (active && anim.GetClip(SET_EFFECT_OFF) != null)
			anim.Play(SET_EFFECT_OFF);
	}
}
