using System;
using System.Collections.Generic;

/// <summary>
/// The mailbox's inventory tab: the player's items of the chosen filter, to use, delete, or go to
/// the team screen that uses them.
/// </summary>
public class InventoryGroupScene : MailBoxSubScene
{
	private InventoryGroupUI uiInventory;

	private ITEM_FILTER_TYPE filterType = ITEM_FILTER_TYPE.Package;

	public InventoryGroupScene(MailBoxScene root)
		: base(root, MailBoxSubScene.Type.Inventory)
	{
	}

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default);
		MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(981002));
		uiInventory = sceneUI.ActiveInventoryUI();
		if (uiInventory != null)
		{
			uiInventory.Apply(OnType, OnDelete, OnUse, OnMove);
		}
		RefreshInven();
	}

	public override void Exit()
	{
		sceneUI.InActiveInventoryUI();
		uiInventory = null;
		base.Exit();
	}

	public void RefreshInven()
	{
		if (uiInventory != null)
		{
			uiInventory.Refresh(GetItems(filterType));
		}
		sceneUI.SetTapTitle(MailBoxSceneUI.TapCategory.Inven, Singleton<ItemManager>.Inst.GetCountWithOutUniform());
	}

	/// <summary>
	/// The held items whose table filter bears the name of the filter type.
	/// </summary>
	private List<ItemData> GetItems(ITEM_FILTER_TYPE type)
	{
		List<ItemData> result = new List<ItemData>();
		foreach (ITEM_EFFECT_CATEGORY category in Enum.GetValues(typeof(ITEM_EFFECT_CATEGORY)))
		{
			List<ItemData> list = Manage.Utility.GetMyItemList(category);
			if (list == null)
			{
				continue;
			}
			foreach (ItemData item in list)
			{
				ItemTBLData tblData = ItemTBL.GetData(item.nItemID);
				if (tblData != null && tblData.filter.ToString() == type.ToString())
				{
					result.Add(item);
				}
			}
		}
		return result;
	}

	private void OnType(ITEM_FILTER_TYPE type)
	{
		filterType = type;
		RefreshInven();
	}

	private void OnUse(int nItemUniqueID, int nUseCount)
	{
		sceneProtocol.OnSend_R_ITEM_USE(nItemUniqueID, nUseCount);
	}

	private void OnDelete(int nItemUniqueID, int nDeleteCount)
	{
		sceneProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
	}

	/// <summary>
	/// Equipment goes to equipment management, a uniform to the team uniform, anything else to the
	/// player inventory.
	/// </summary>
	private void OnMove(ITEM_EFFECT_CATEGORY category)
	{
		TeamManageSubScene.Type type = TeamManageSubScene.Type.PlayerInven;
		if (category == ITEM_EFFECT_CATEGORY.TeamEquip || category == ITEM_EFFECT_CATEGORY.PlayerEquip)
		{
			type = TeamManageSubScene.Type.EquipManage;
		}
		else if (category == ITEM_EFFECT_CATEGORY.Uniform)
		{
			type = TeamManageSubScene.Type.TeamUniform;
		}
		AppScene.Load(SceneType.TeamManageScene, (int)type, false);
	}
}
