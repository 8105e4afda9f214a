///=====================================================
/// 
/// QuickMenuBlockTable.cs
/// 機能 : クイックメニューブロック編成テーブル
/// 最終更新日 : 2017/10/06
/// 
///=====================================================


/// <summary>
/// クイックメニューブロックデータ
/// </summary>
public class QuickMenuBlockData
{
    /// <summary>
    /// シーンタイプ
    /// </summary>
    public SceneType sceneType;

    /// <summary>
    /// サブシーン
    /// </summary>
    public int subSceneType;
}
