/*
 * Keeps three float settings for capsules, read from the first row of the CapsuleDefine table and
 * fetched by Capsule.CapsuleDefine index. Slots not present in that row keep 0.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// カプセル管理用定義
/// </summary>
public class CapsuleDefineTBL: Singleton<CapsuleDefineTBL>,ITable
{
    //カプセル定積のデータ
    private float[] mData;

    /// <summary>
    /// 初期化
    /// </summary>
    public CapsuleDefineTBL()
    {
        // Fixed size of three; AddData and GetData both bound indices by this length.
        mData = new float[3];
    }

    //データ出力
    public new string ToString()
    {
        return string.Format("カプセル定義 {0}個", mData.Length);
    }

    //初期化
    public bool Initialize()
    {
        return LoadData("TableData", "CapsuleDefine");
    }

    //破棄
    public void Destroy()
    {
    }

    //ファイルからデータを読み込む
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        // The body returns on its first pass, so this acts as a single open check.
        while (reader.Open(path, file))
        {
            string[] buf;

            // Only the first row is read; column n goes into slot n.
            if (reader.ReadLine(out buf))
            {
                for (int index = 0; index < buf.Length; index++)
                {
                    if (!AddData(index, float.Parse(buf[index], CultureInfo.InvariantCulture)))
                    {
                        // A fourth or later column is logged and dropped; earlier values are still
                        // stored.
                        Debug.LogErrorFormat("{0} 値が不足しています{1}", ToString(), (Capsule.CapsuleDefine)index);
                    }
                }
            }
            reader.Close();
            return true;
        }
        return false;
    }

    //データ登録
    private bool AddData(int index,float value)
    {
        if(0 <= index)
        {
            if(index < mData.Length)
            {
                mData[index] = value;
                return true;
            }
        }        
        return false;
    }

    //データ取得
    public static float GetData(Capsule.CapsuleDefine type)
    {
        // An index of 3 or more is logged and yields 0 rather than throwing.
        if(Singleton<CapsuleDefineTBL>.Inst.mData.Length <= (int)type)
        {
            Debug.LogErrorFormat("{0} 指定された値が不正です {1}", Singleton<CapsuleDefineTBL>.Inst.ToString(), type);
            return 0.0f;
        }
        return Singleton<CapsuleDefineTBL>.Inst.mData[(int)type];
    }
}
