/*
 * Plain data for one formation: IDs, an icon name, nine positions and an execution order, plus
 * runner indices and positions for the 1B and 3B variant.
 */
using UnityEngine;

public class FormationData
{
    public int uID = -1;
    public int stadium_ID = 0;                  //！スタジアムID（未使用フィールド
    public int group_ID = 0;                //！グループID
    public string mapIcon = null;           //！マップアイコン

    public int formNameID;                  //！式典名ID
    public Vector3[] position;              //！場所（３０Ｄ）
    public int orderNo;                     //！実行順序

    // 8人式典に警察犬式典ができる箇所を追加　警察犬のランナー位置
    public int runner1B = 0;                // 警察犬:1塁ランナー位置
    public Vector3 positionFB = new Vector3( 0.0f, 0.0f, 0.0f );          // 警察犬:FBの隊員が入る位置
    public int runner3B = 0;                // 警察犬:3塁ランナー位置
    public Vector3 positionTB = new Vector3( 0.0f, 0.0f, 0.0f );          // 警察犬:TBの隊員が入る位置

    //! コンストラクタ
    public FormationData()
    {
        // Nine slots, each starting at the zero vector until filled.
        position = new Vector3[9];
    }
}
