using UnityEngine;

/// <summary>
/// One body type of ScaleDataTBL: the bones it changes, each with its local scale and position.
/// The three arrays share one index.
/// </summary>
public class ScaleData
{
	public int id;
	public string[] szName;
	public Vector3[] localScale;
	public Vector3[] localPos;
}
