/*
 * A plain data holder for versus-mode settings. It has no methods, so whatever fills it sets the
 * public fields directly, and every field stays 0 until then.
 */
using UnityEngine;

using LitJson;

public class VersusDefineData
{
    public int extentionCountInning1; // 一局延長局數
    public int extentionCountInning3; // 三局延長局數
    public int extentionCountInning9; // 九局延長局數
    public int maxVersusTicketCount;    // 可持有挑戰票的数量
    public int maxRefillTicketCount;    // 可購買挑戰票的数量
    public int ticketRefillTime;        // 每N分鐘補充1枚挑戰票
    public int playCountForDefaultReward;    // N局結束判定為預設勝利
    public int goldPercentSuccessive;        // 連勝時獲得金錢百分比
    public int fullcountPitchingMin;         // 連勝時滿球條件下限
    public int fullcountPitchingMax;         // 連勝時滿球條件上限
    public float matchingSceneCount;         // 對戰匹配引導次數

}
