/*
 * Shows one drafted card in the result grid with its price, its good-card and protect effects, and
 * a toggle that marks both selection and protection. Apply binds the draft table data and the
 * player, spawns the card prefab and sets the protect cost text. A click on the card flips it.
 * Protect clicks are reported to the parent, which then calls UpdateProtect or SetProtectMode on
 * each element. SlotIndex is the player's unique ID, the key the parent matches on.
 */
using UnityEngine;
using Manage;
using Net;

public class MegaCardElement : UIBase
{
	#region delegate
	public dgOnUIEventArg1 onClickCard = null;
	public dgOnUIEventArg2 onClickProtect = null;
	#endregion

	#region SerializeField
	[SerializeField] private UILabel label_Price = null;
	[SerializeField] private GameObject goCardRoot = null;
	[SerializeField] private GameObject goEffectProtect = null;
	[SerializeField] private GameObject goEffectGood = null;

	[SerializeField] private UILabel label_Protect = null;
	[SerializeField] private UILabel label_ProtectMoney = null;
	[SerializeField] private UILabel label_UnProtect = null;
	[SerializeField] private UISprite sprite_Money = null;
	[SerializeField] private UILabel label_Protected = null;
	[SerializeField] private UIToggle toggle_Select = null;
	[SerializeField] private UISprite sprite_Select = null;
	#endregion

	#region property
	public bool IsProtect {
		get { return this.isProtect; }
	}

	public int SlotIndex {
		get { return this.playerBase.uniqueID; }
	}
	#endregion

	PlayerBase playerBase = null;
	DualCardItem uiCardItem = null;

	bool isProtect = false;

	RuleFutureData data = null;

	public override void Init ()
	{
		base.Init ();

		UIUtil.SetLabel (label_Protect, 936562);
		UIUtil.SetLabel (label_UnProtect, 936563);
		UIUtil.SetLabel (label_Protected, 936564);

		UIUtil.SetActive (label_Protected, false);

		UIUtil.SetActive (goEffectProtect, false);
		UIUtil.SetActive (goEffectGood, false);

		// select btn
		if (null != toggle_Select) {
			// Init turns the toggle on; Apply later overwrites it with the protected state.
			UIUtil.SetToggle (toggle_Select, true);

			if (null != sprite_Select) {
				UIUtil.SetActive (sprite_Select, toggle_Select.value );
			}
		}
	}

	public override void Clear()
	{
		toggle_Select.value = false;

		base.Clear ();
	}

	public void Apply(DraftAgentInfo info, PlayerBase pb, bool bProtect, GameObject goCard_Prefeb)
	{
		data = info.tableData;

		playerBase = pb;

		isProtect = bProtect;
		// The toggle value mirrors isProtect, and sprite_Select follows it below.
		toggle_Select.value = isProtect;

		uiCardItem = UIUtil.GetPrefab<DualCardItem> (goCardRoot, goCard_Prefeb);
		if (null != uiCardItem) {

			// 카드 가격
			UIUtil.SetLabel (label_Price, Manage.Utility.GetMoneyText (pb.price));

			// good effect
			UIUtil.SetActive (goEffectGood, pb.isGoodCard);

			// effect
			UIUtil.SetActive (goEffectProtect, isProtect);
			SetProtectMode(isProtect);

			UIUtil.SetActive (sprite_Select, toggle_Select.value);
			UIUtil.SetActive (label_Protected, isProtect);

			uiCardItem.Apply (pb);
			uiCardItem.ApplyClickEvent (OnClickCard, pb.uniqueID);

			string strMoneyType = string.Empty;
			switch ( (E_GAME_MONEY)data.btProtectMoneyType) {
			case E_GAME_MONEY.eGM_POINT:	strMoneyType = Manage.Utility.GetString(970214);	break;
			case E_GAME_MONEY.eGM_CASH:		strMoneyType = Manage.Utility.GetString(970215);	break;
			}

			// 보호 금액
			string strCost = Manage.Utility.GetStringFormat(936561, strMoneyType, Manage.Utility.GetMoneyText(data.nProtectMoneyAmount) );
			UIUtil.SetLabel (label_ProtectMoney, strCost);
			// Money type 1 uses CASH_GOLD_002 and any other type uses CASH_GOLD_001, matching the
			// parent's re-open sprite.
			UIUtil.SetSprite (sprite_Money, (data.btProtectMoneyType == 1) ? "CASH_GOLD_002" : "CASH_GOLD_001");
			Manage.Utility.ApplyMaterialLabel(this.gameObject, pb.playerID);
		}
	}

	/// <summary>
	/// The default -1 clears the selection on this card whatever its ID. A matching ID keeps the
	/// clicked card selected, and a card with no player yet is left alone.
	/// </summary>
	public void ResetClick(int slotIndex = -1)
	{
		if (null == playerBase)
			return;

		if (playerBase.uniqueID == slotIndex)
			return;

		toggle_Select.value = false;
		UIUtil.SetActive (sprite_Select, toggle_Select.value );
	}

	/// <summary>
	/// Flips protection locally without checking the remaining count; the parent checks that before
	/// calling.
	/// </summary>
	public void UpdateProtect()
	{
		isProtect = !isProtect;

		// effect
		UIUtil.SetActive (goEffectProtect, isProtect);

		UIUtil.SetActive (label_Protected, isProtect);

		toggle_Select.value = isProtect;
		UIUtil.SetActive (sprite_Select, toggle_Select.value );
	}

	void OnClickCard(int slotIndex)
	{
		if (null != uiCardItem) {
			uiCardItem.OnSwitch();
		}
	}

	public void OnClickProtect()
	{
		if (null != onClickProtect) {
			// Sends 0 to ask for protection and 1 to ask for release; the parent acts on this
			// before any local state changes.
			onClickProtect (playerBase.uniqueID, !isProtect ? 0 : 1);
		}
	}

	/// <summary>
	/// Only shows or hides the toggle; the protected state and its effects are left as they are.
	/// </summary>
	public void SetProtectMode(bool isActive)
	{
		UIUtil.SetActive (toggle_Select, isActive);
	}
}
