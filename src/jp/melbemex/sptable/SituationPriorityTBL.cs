/*
 * Loads a table file into a dictionary keyed by simulation result, one row per key, and answers
 * lookups through the singleton instance. Initialize must run before GetData, or every lookup
 * misses; Destroy empties the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
 
namespace jp.melbemex.sptable
{
public class SituationPriorityTBL : Singleton<SituationPriorityTBL>,ITable
{
    Dictionary<SimulationResult, SituationPriorityData> dicData;
 
    //************************************
    //初期化
    //************************************
    public SituationPriorityTBL()
	{
        dicData = new Dictionary<SimulationResult, SituationPriorityData>();
	}
	
	//************************************
	// 文字列化（デバッグ表示）
	//************************************
	public new string ToString()
	{		
		return string.Format("StagePatternTBL::Count:{0}", dicData.Count);
	}
	
 
 
	//************************************
	// 初期化
	//************************************
	public bool Initialize()
	{
		return (LoadData("Datas/TBL/", "SituationPriorityTable"));
	}
 
	//************************************
	// 解放
	//************************************
	public void Destroy(){
 
		dicData.Clear();
    }
 
 //*****************
 //状況シミュレータ優先順位表を読み込む
 //*****************
	private bool LoadData(string path, string file)
	{
		//ファイルオープン
		TableReader sr = new TableReader();
		if (!sr.Open(path, file, false))
			return false;
 
 
		//１行ずつ読み、データ构造体に格納する
		string[] tk;
		while(sr.ReadLine(out tk)){
			SituationPriorityData data = new SituationPriorityData();
 
        int index = 0;
        // Each row is the result as an integer, followed by as many integers as the sequence array
        // holds, seven here; a row with fewer tokens or non-numeric text throws.
        data.result = (SimulationResult)int.Parse(tk[index++]);
        for(int i=0;i<data.sequence.Length;i++){
            data.sequence[i] = int.Parse(tk[index++]);
        }
        // A result value repeated in the file throws, since Add rejects duplicate keys.
        dicData.Add(data.result,data);
		}
 
 
		sr.Close();
		return true;
	}
 
 
 
 
//*******************
//「戦闘時の状況シミュレート結果」データを取得
//*******************
    public static SituationPriorityData GetData(SimulationResult result)
{	
		SituationPriorityData data = null;
        if(!Singleton<SituationPriorityTBL>.Inst.dicData.TryGetValue(result,out data)){
            // A miss on the default result returns null silently; any other missing result is
            // logged as an error before returning null.
            if(result != default(SimulationResult)){
                Debug.LogErrorFormat("test::redefine:result:{0}",result.ToString());
            }
            return null;
        }
 
		return data;
	}
}
}
