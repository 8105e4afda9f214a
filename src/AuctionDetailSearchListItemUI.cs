/*
 * Represents one entry of a search list. Apply stores a numeric value, a display name and, in its
 * three-argument form, a league, then shows the name on the label.
 */
using UnityEngine;

public class AuctionDetailSearchListItemUI : UIBase
{
	// ---------------------------------------------------------------------------------
	#region Unit Edit 

	[SerializeField]	private UILabel		label_Name;

	#endregion
	#region Property
	// ---------------------------------------------------------------------------------

	public int		value		{ get; private set; }

	public int		league		{ get; private set; }

	public string	name		{ get; private set; }

	#endregion

	// ---------------------------------------------------------------------------------
	#region Appply
	// ---------------------------------------------------------------------------------

	public void Apply (int value, string name)
	{
		// This form leaves league untouched, so a reused item keeps whatever league it had before.
		this.value		= value;
		this.name		= name;

		UIUtil.SetLabel(label_Name, name);
	}		
	public void Apply (int value, int league, string name)
	{
		this.value		= value;
		this.league		= league;
		this.name		= name;

		UIUtil.SetLabel(label_Name, name);
	}

	/// <summary>
	/// Updates only the stored league; the label keeps its current text.
	/// </summary>
	public void RefreshLeague (int leage)
	{
		this.league		= leage;
	}
	#endregion

	// ---------------------------------------------------------------------------------
	#region Apply
	// ---------------------------------------------------------------------------------

	public void	SelectCenter (string name) { UIUtil.SetLabel (label_Name, name, CustomColor.Color_20);		}
	#endregion
}
