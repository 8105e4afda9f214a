 
/*
 * Holds one simulation result together with the seven-entry priority sequence that the table
 * loader fills in for it.
 */
using jp.melbemex.sptable;
 
/// <summary>
/// 戦闘時の状況シミュレート結果の優先順位のデータ
/// </summary>
public class SituationPriorityData
{
    /// <summary>状況シミュレート結果</summary>
    public SimulationResult result;
 
    /// <summary>優先順位のシーケンス</summary>
    public int[] sequence;
    /// <summary>データの初期化</summary>
    public SituationPriorityData(){
        sequence = new int[7];
    }
}
