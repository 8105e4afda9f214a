/*
 * Shows an equipment grade by setting the grade display and tinting one or two sprites, with a
 * fixed color per grade from 1 to 5 and black for any other value. The sprite overload swaps
 * gradeDisplay's image and tints only gradeColor. The label overload sets text on gradeDisplay and
 * tints both gradeColor and gradeColor2. For each grade, gradeColor gets the same value in both
 * overloads.
 */
using UnityEngine;

public class EnchantEquipItem : MonoBehaviour {
	
	[SerializeField]
	private GameObject gradeDisplay;

	[SerializeField]
	private UISprite gradeColor;

	[SerializeField]
	private UISprite gradeColor2;

	/// <summary>
	/// gradeDisplay must carry a UISprite here. gradeColor2 is not touched, so it keeps whatever
	/// tint it had before.
	/// </summary>
	public void SettingEquipIcon(string spName, int grade)
	{
		UIUtil.SetSprite(gradeDisplay.GetComponent<UISprite>(), spName, true);
		

		switch(grade)
		{
		case 1:
			gradeColor.color = new Color(0.5254902f, 0.31764707f, 0.27058825f);
			break;
		case 2:
			gradeColor.color = new Color(0.7607843f, 0.7607843f, 0.7607843f);
			break;
		case 3:
			gradeColor.color = new Color(0.8509804f, 0.7607843f, 0.24705882f);
			break;
		case 4:
			gradeColor.color = new Color(0.0627451f, 0.6313726f, 0.8784314f);
			
			break;
		case 5:
			gradeColor.color = new Color(1f, 0.54901963f, 0.5137255f);
			break;
		// Any grade outside 1 to 5, including 0 or a negative value, falls through to black.
		default:			
			gradeColor.color = Color.black;
			break;
		}
	}


	/// <summary>
	/// gradeDisplay must carry a UILabel here rather than a UISprite. Each case sets the label text
	/// from a string id and sets two tints.
	/// </summary>
	public void SettingEquipIcon(int grade)
	{
		switch(grade)
		{
		case 1:
			UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), Manage.Utility.GetString(920021));
			gradeColor.color = new Color(0.5254902f, 0.31764707f, 0.27058825f);
		
			gradeColor2.color = new Color(0.40392157f, 0.20784314f, 0.16470589f); 
			break;
		case 2:			
			UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), Manage.Utility.GetString(920020));
			gradeColor.color = new Color(0.7607843f, 0.7607843f, 0.7607843f);
		
			gradeColor2.color = new Color(0.49019608f, 0.49019608f, 0.49019608f); 
			break;
		case 3:
			UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), Manage.Utility.GetString(920019));//l003
			gradeColor.color = new Color(0.8509804f, 0.7607843f, 0.24705882f);
		
			gradeColor2.color = new Color(0.6901961f, 0.5058824f, 0); 
			break;
		case 4:
			UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), Manage.Utility.GetString(920018));//l002
			gradeColor.color = new Color(0.0627451f, 0.6313726f, 0.8784314f);
		
			
			gradeColor2.color = new Color(0.043137256f, 0.42352942f, 0.7607843f); 
			break;
		case 5:
			UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), Manage.Utility.GetString(920017));//l001
			gradeColor.color = new Color(1f, 0.54901963f, 0.5137255f);
			
			
			gradeColor2.color = new Color(0.6039216f, 0, 0); 
			break;
		// Out-of-range grades still get text, from their own string id, and both tints become
		// black.
		default:			
			UIUtil.SetLabel(gradeDisplay.GetComponent<UILabel>(), Manage.Utility.GetString(920016));
			gradeColor.color = Color.black;

			gradeColor2.color = Color.black;
			break;
		}
	}
}
