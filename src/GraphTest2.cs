/*
 * Builds a radar graph from a prefab and fills its first two data series with seven values each.
 * On-screen button presses replace those values with random ones. Setup waits in Update until the
 * graph has created its data series, and the bLoad flag makes it run once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphTest2 : MonoBehaviour 
{
    [SerializeField]
    private GameObject graphobj;

    private WMG_Radar_Graph rader;
    private bool bLoad = false;

    // Use this for initialization
    void Start()
    {
        GameObject pGo = Instantiate(graphobj);
        pGo.transform.SetParent(transform, false);

        rader = pGo.GetComponent<WMG_Radar_Graph>();
    }

    void Update()
    {
        // The graph must provide at least two series, because UpdateSeries writes to indices 0 and
        // 1.
        if (rader.dataSeries.Count > 0)
        {
            if (bLoad == true)
                return;

            rader.dataSeriesLineWidth = 0.5f;

            bLoad = true;

            UpdateSeries(false);
        }
    }

    void OnGUI()
    {
        GUIStyle fontStyle = new GUIStyle(GUI.skin.button);
        fontStyle.fontSize = 20;

        if (GUI.Button(new Rect(10f, 100f, 250f, 70f), "회차", fontStyle) == true)
        {
            UpdateSeries(true);
        }
    }

    private void UpdateSeries(bool bRandom)
    {
        List<float> yList = new List<float>();
        int x, y;

        WMG_Series series = rader.dataSeries[0];
        series.pointValues.Clear();

        for (x = 0; x < 7; x++)
        {
            // By default, series 0 is a full ring of 150 values, while series 1 below is an inner
            // ring of 40.
            y = 150;

            if (bRandom == true)
                y = UnityEngine.Random.Range(40, 150);

            yList.Add(y);
        }

        // GenRadar turns the seven values into plotted points, using the graph's offset and degree
        // offset. Its result replaces the series' point list.
        series.pointValues = rader.theGraph.GenRadar(yList, rader.offset.x, rader.offset.y, rader.degreeOffset);

        // Clearing the list lets it be reused for the second series.
        yList.Clear();

        series = rader.dataSeries[1];
        series.pointValues.Clear();

        for (x = 0; x < 7; x++)
        {
            y = 40;

            if (bRandom == true)
                y = UnityEngine.Random.Range(40, 150);

            yList.Add(y);
        }

        series.pointValues = rader.theGraph.GenRadar(yList, rader.offset.x, rader.offset.y, rader.degreeOffset);
    }
}
