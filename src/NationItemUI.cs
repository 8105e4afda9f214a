using System;
using UnityEngine;

/// <summary>
/// One nation of the nation list: its flag and name, highlighted when it is the chosen one. A tap
/// passes the nation ID to onclick.
/// </summary>
public class NationItemUI : UIDragScrollView
{
	[SerializeField] private UISprite sprite_Flag;
	[SerializeField] private UILabel label_Name;
	[SerializeField] private GameObject go_Select;

	public Action<int> onclick;

	private int nationID;

	public void Apply(TeamNationData data)
	{
		nationID = data.nationID;
		UIUtil.SetSprite(sprite_Flag, data.iconName);
		UIUtil.SetLabel(label_Name, Manage.Utility.GetString(data.nationName));
	}

	public void SetSelect(int selectID)
	{
		UIUtil.SetActive(go_Select, selectID == nationID);
	}

	public void OnClick()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onclick != null)
			onclick(nationID);
	}
}
