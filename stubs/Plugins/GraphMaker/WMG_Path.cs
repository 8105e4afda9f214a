// Stand-in for Graph Maker's graph nodes and links (WMG_Node, WMG_Link), which IWMG_Path_Finding.cs only names.
using UnityEngine;

public class WMG_Node : MonoBehaviour
{
}

public class WMG_Link : MonoBehaviour
{
}
