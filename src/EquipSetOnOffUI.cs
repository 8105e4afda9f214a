using UnityEngine;

/// <summary>
/// The set effect switch of the equipment select step: shows whether the player's gear makes a
/// set, and the set's detail while it is pressed.
/// </summary>
public class EquipSetOnOffUI : UIBase
{
	[SerializeField] private GameObject go_SetOn;
	[SerializeField] private GameObject go_SetOff;
	[SerializeField] private GameObject go_SetDetail;

	public override void Init()
	{
		base.Init();
		OnSetDetailOff();
	}

	/// <summary>
	/// On when the player wears gear and all of it belongs to one set.
	/// </summary>
	public void Apply(PlayerBase player)
	{
		bool isSet = false;
		if (player != null)
		{
			var equips = player.GetEquipList();
			isSet = 0 < equips.Count;
			int setID = 0;
			foreach (var equip in equips)
			{
				if (equip.equipData == null || !equip.equipData.isSetEquip || (setID != 0 && setID != equip.equipData.setID))
				{
					isSet = false;
					break;
				}
				setID = equip.equipData.setID;
			}
		}

		UIUtil.SetActive(go_SetOn, isSet);
		UIUtil.SetActive(go_SetOff, !isSet);
	}

	public void OnSetDetailOn()
	{
		UIUtil.SetActive(go_SetDetail, true);
	}

	public void OnSetDetailOff()
	{
		UIUtil.SetActive(go_SetDetail, false);
	}
}
