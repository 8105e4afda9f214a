using UnityEngine;

/// <summary>
/// One blend row of a stadium colour record: an object's material and its colour by day, at
/// sunset and at night.
/// </summary>
public class BlendColor
{
	public string szGo;
	public string szMtrl;
	public Color32 day;
	public Color32 sunset;
	public Color32 night;
}
