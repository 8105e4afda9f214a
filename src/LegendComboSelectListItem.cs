/// <summary>
/// Shows one row of the combo list. Apply stores the row's index and string id, colors the label
/// Color_10 when the index equals selectedIndex and Color_12 otherwise, and shows or hides the
/// notice mark. A click plays the menu-select sound and raises onSelectCombo with the stored index.
/// </summary>
public class LegendComboSelectListItem : UIBase
{
	public	dgOnUIEventArg1	onSelectCombo;

	[UnityEngine.SerializeField]	private	UILabel			label_Name;
	[UnityEngine.SerializeField]	private	UnityEngine.GameObject	go_NoticeMark;

	private	int	stringID;
	private	bool	isSelected;
	
	/// <summary>
	/// Filled in by Apply. If the row is clicked before Apply runs, it reports the default value 1.
	/// </summary>
	private	int	currItemIndex = 1;

	public void	Apply(byte index, int selectedIndex, int stringID, bool isActiveNoticeMark)
	{
		bool	isSelected = false;

		currItemIndex	= index;

		if (selectedIndex == currItemIndex)
		{
			isSelected	= true;
		}

		this.stringID	= stringID;

		SetNameColor(isSelected);
		SetActiveNoticeMark(isActiveNoticeMark);
	}

	private void	SetNameColor(bool isSelected = false)
	{
		UnityEngine.Color	color;

		if (isSelected == false)
		{
			color	= CustomColor.Color_12;
		}
		else
		{
			color	= CustomColor.Color_10;
		}

		label_Name.color	= color;
		// The label text is looked up from the stringID field, so Apply must store stringID before
		// it calls this method.
		UIUtil.SetLabel(label_Name, Manage.Utility.GetString(stringID), null);
	}
	private void	SetActiveNoticeMark(bool isActive)
	{
		UIUtil.SetActive(go_NoticeMark, isActive);
	}

	public void	OnClick_ComboItem()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

		if (onSelectCombo != null)
		{
			onSelectCombo(currItemIndex);
		}
	}
}
