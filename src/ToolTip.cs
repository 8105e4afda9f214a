using UnityEngine;

/// <summary>
/// A small help bubble: one label whose text and colour the screen sets.
/// </summary>
public class ToolTip : MonoBehaviour
{
	[SerializeField]
	UILabel label_String;

	public void SetString(string text)
	{
		UIUtil.SetLabel(label_String, text);
	}

	public void SetStringColor(Color color)
	{
		if (label_String != null)
			label_String.color = color;
	}
}
