using UnityEngine;

namespace TeamManage.Upgrade.RankUp
{
    /// <summary>
    /// Max is the count (4).
    /// </summary>
    public enum Sort {
        HighPrice = 0,	//진화비용 높은 순
        LowPrice,     //진화비용 낮은 순
        HighOverall,    	//오버롤 높은 순
        LowOverall,    //오버롤 낮은 순

        Max
    }
}
