// Stand-in for Graph Maker's radar graph (WMG_Radar_Graph), as GraphTest2.cs drives it: the graph keeps
// its series and look, and turns a list of values into points around its centre. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Radar_Graph : MonoBehaviour
{
	public List<WMG_Series> dataSeries = new List<WMG_Series>();
	public float dataSeriesLineWidth;
	public Vector2 offset;
	public float degreeOffset;
	public Graph theGraph = new Graph();

	public class Graph
	{
		/// <summary>One point per value, spread evenly round the centre (x, y) from degreeOffset, each at its value's distance.</summary>
		public List<Vector2> GenRadar(List<float> values, float x, float y, float degreeOffset)
		{
			List<Vector2> points = new List<Vector2>();
			for (int i = 0; i < values.Count; i++)
			{
				float angle = (degreeOffset + 360f * i / values.Count) * Mathf.Deg2Rad;
				points.Add(new Vector2(x + values[i] * Mathf.Cos(angle), y + values[i] * Mathf.Sin(angle)));
			}
			return points;
		}
	}
}
