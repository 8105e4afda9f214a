using UnityEngine;

/// <summary>
/// The shared item tooltip that item widgets are given (ItemUnitUX.Init, ItemUnitUI.SetToolTip).
/// It keeps the pressed item and the root it shows under until it is hidden.
/// </summary>
public class ItemToolTip : Singleton<ItemToolTip>, Unit.ItemUnitUI.ToolTip
{
	public ItemUnit item { get; private set; }
	public GameObject root { get; private set; }
	public bool isShow { get; private set; }

	public void Show(ItemUnit item, GameObject root)
	{
		this.item = item;
		this.root = root;
		isShow = true;
	}

	public void Hide()
	{
		isShow = false;
		root = null;
	}
}
