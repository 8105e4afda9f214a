/*
 * Shows one push-notification row: title, description and an on/off toggle whose label follows its
 * state. Apply fills the row from string IDs or ready text, Refresh resets only the toggle, and
 * OnClickToggle reports the toggle state with the row's pushType to the owner's onClickToggle
 * delegate.
 */
using Manage;
using UnityEngine;

public class OptionPushBoxItemUI : UIBase
{
	public delegate void dgOnClickToggle(int pushType, bool isActive);

	[SerializeField]
	private UILabel label_Title;

	[SerializeField]
	private UILabel label_Desc;

	[SerializeField]
	private UIToggleEx toggle_State;

	public PushType pushType = PushType.None;

	public dgOnClickToggle onClickToggle;

	public bool isStateActive => toggle_State.value;

	public override void Init()
	{
		base.Init();
	}

	public void Apply(PushType type, bool isPush, int titleString, int descString)
	{
		// Without a title label nothing changes; without a description label only the type and
		// toggle are set.
		if (!(label_Title == null))
		{
			pushType = type;
			toggle_State.value = isPush;
			UIUtil.SetLabel(toggle_State.textLabel, (!toggle_State.value) ? 991024 : 991023);
			if (!(label_Desc == null))
			{
				UIUtil.SetLabel(label_Title, Utility.GetString(titleString));
				UIUtil.SetLabel(label_Desc, Utility.GetString(descString));
			}
		}
	}

	public void Apply(PushType type, bool isPush, string titleText, string descText)
	{
		if (!(label_Title == null))
		{
			pushType = type;
			toggle_State.value = isPush;
			UIUtil.SetLabel(toggle_State.textLabel, (!toggle_State.value) ? 991024 : 991023);
			if (!(label_Desc == null))
			{
				UIUtil.SetLabel(label_Title, titleText);
				UIUtil.SetLabel(label_Desc, descText);
			}
		}
	}

	public void Refresh(bool isPush)
	{
		toggle_State.value = isPush;
		UIUtil.SetLabel(toggle_State.textLabel, (!toggle_State.value) ? 991024 : 991023);
	}

	/// <summary>
	/// Relabels from the toggle's current value, then passes pushType as an int with that value;
	/// nothing is reported when no delegate is assigned.
	/// </summary>
	public void OnClickToggle()
	{
		UIUtil.SetLabel(toggle_State.textLabel, (!toggle_State.value) ? 991024 : 991023);
		if (onClickToggle != null)
		{
			onClickToggle((int)pushType, toggle_State.value);
		}
	}
}
