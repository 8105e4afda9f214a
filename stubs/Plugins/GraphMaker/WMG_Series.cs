// Stand-in for Graph Maker's series (WMG_Series), as AuctionGraphUI.cs drives it: the series keeps its
// point values and look, and hands out one point object per value and one line object between each two.
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
	public List<Vector2> pointValues = new List<Vector2>();
	public float pointWidthHeight;
	public Color pointColor;
	public Color lineColor;
	public float lineScale;
	public bool dataLabelsEnabled;
	public float dataLabelsFontSize;
	public Vector2 dataLabelsOffset;
	public GameObject dataLabelsParent;
	public bool UseXDistBetweenToSpace;
	public bool AutoUpdateXDistBetween;

	List<GameObject> points = new List<GameObject>();
	List<GameObject> lines = new List<GameObject>();

	/// <summary>The point objects: at least one per point value (made as needed, never removed).</summary>
	public List<GameObject> getPoints()
	{
		Fill(points, pointValues.Count, "Point");
		return points;
	}

	/// <summary>The line objects: at least one between each two point values.</summary>
	public List<GameObject> getLines()
	{
		Fill(lines, pointValues.Count - 1, "Line");
		return lines;
	}

	void Fill(List<GameObject> objects, int count, string name)
	{
		while (objects.Count < count)
		{
			GameObject go = new GameObject(name + objects.Count);
			go.transform.SetParent(transform, false);
			objects.Add(go);
		}
	}
}
