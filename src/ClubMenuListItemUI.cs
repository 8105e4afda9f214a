using System;
using UnityEngine;

/// <summary>
/// 클럽 메뉴 목록 항목 (가입 방법, 공개 범위, 멤버 필터와 정렬).
/// </summary>
public class ClubMenuListItemUI : UIBase
{
	public interface IMenuItemData
	{
		string name { get; }
	}

	/// <summary>
	/// A menu entry: the value it stands for and its shown name.
	/// </summary>
	public class BaseMenuData : IMenuItemData
	{
		public int		type { get; private set; }
		public string	name { get; private set; }

		public BaseMenuData(int type, string name)
		{
			this.type = type;
			this.name = name;
		}
	}

	[SerializeField] private UILabel	label_Name;
	[SerializeField] private GameObject	object_Select;

	public IMenuItemData			menuData	{ get; private set; }
	public Action<IMenuItemData>	onAction	{ get; set; }

	public void Apply(IMenuItemData menuData)
	{
		this.menuData = menuData;

		if (label_Name != null)
			UIUtil.SetLabel(label_Name, menuData != null ? menuData.name : string.Empty, null);
	}

	public void SetSelect(bool isSelect)
	{
		if (object_Select != null)
			UIUtil.SetActive(object_Select, isSelect);
	}

	public void OnClick()
	{
		if (onAction != null)
			onAction(menuData);
	}
}
