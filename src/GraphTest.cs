/*
 * Builds an axis line graph from a prefab and fills one series with 14 points. It shows either a
 * fixed step shape or random values, and an on-screen button rerolls the random values. Setup is
 * done in Update rather than Start: it waits until the graph's legend exists, and the bLoad flag
 * makes it run only once.
 */
using UnityEngine;

public class GraphTest : MonoBehaviour 
{
    [SerializeField]
    private GameObject graphobj;

    private WMG_Axis_Graph graph;
    private WMG_Series series;
    private bool bLoad = false;

	// Use this for initialization
	void Start () 
    {
        GameObject pGo = Instantiate(graphobj);
        // Passing false keeps the prefab's local layout under this object.
        pGo.transform.SetParent(transform, false);

        graph = pGo.GetComponent<WMG_Axis_Graph>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Setup waits until the graph's legend has been created.
        if (graph.legend != null)
        {
            if (bLoad == true)
                return;

            series = graph.addSeries();
            // This axis range matches the 40 to 150 values that UpdateSeries produces.
            graph.yAxisMaxValue = 150;
            graph.yAxisMinValue = 40;

            graph.groupsCentered = true;

            series.UseXDistBetweenToSpace = true;
            series.AutoUpdateXDistBetween = true;
            series.dataLabelsOffset = new Vector2(0.75f, 10f);

            series.dataLabelsEnabled = true;
            series.dataLabelsFontSize = 0.5f;

            series.lineScale = 0.5f;

            series.pointWidthHeight = 5f;

            graph.xLabelType = WMG_Axis_Graph.labelTypes.groups;
            graph.useGroups = true;

            bLoad = true;

            UpdateSeries(false);

            GameObject pGo = GameObjectUtil.FindChildByName(graph.gameObject, "Horizontal axis fixed labels");
            // The child is looked up by its exact name, so the lookup depends on the prefab's
            // hierarchy.
            pGo.SetActive(false);
        }
	}

    void OnGUI()
    {
        GUIStyle fontStyle = new GUIStyle(GUI.skin.button);
        fontStyle.fontSize = 20;

        if (GUI.Button(new Rect(10f, 200f, 250f, 70f), "회차", fontStyle) == true)
        {
            UpdateSeries(true);
        }
    }

    private void UpdateSeries(bool bRandom)
    {
        // Clears points and group labels so that each call replaces the data instead of adding to
        // it.
        series.pointValues.Clear();
        graph.groups.Clear();

        int x = 0;
        int y = 0;

        for (x = 0; x < 14; x++) 
        {
            // By default, points 1 to 11 get 40 and points 12 to 14 get 150.
            if (x > 10)
                y = 150;
            else
                y = 40;

            if (bRandom == true)
                y = UnityEngine.Random.Range(40, 150);

            series.pointValues.Add(new Vector2(x + 1, y));

            graph.groups.Add("년" + (x + 1) + "월");
        }
    }
}
