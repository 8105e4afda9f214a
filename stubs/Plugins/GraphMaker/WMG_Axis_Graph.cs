// Stand-in for Graph Maker's axis graph (WMG_Axis_Graph), as AuctionGraphUI.cs drives it: the graph keeps
// its axis range, group labels and settings, and addSeries makes a series under it. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
	public enum labelTypes
	{
		ticks,
		groups,
	}

	public GameObject legend;
	public bool groupsCentered;
	public bool useGroups;
	public labelTypes xLabelType;
	public float yAxisMaxValue;
	public float yAxisMinValue;
	public List<string> groups = new List<string>();

	public WMG_Series addSeries()
	{
		GameObject go = new GameObject("Series");
		go.transform.SetParent(transform, false);
		return go.AddComponent<WMG_Series>();
	}
}
