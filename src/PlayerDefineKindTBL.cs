/*
 * Loads per-kind player card definitions from a tab-separated table keyed by kindID and offers
 * lookups for a kind's row, display name, dummy name and piece item id. Each row holds ids, joker
 * columns, icon, decoration and background asset names, effect prefab names and four label style
 * blocks (front, back, small, list item) kept as LabelOptionInfo. Initialize fills the dictionary
 * through TableReader and Destroy empties it. Every static helper goes through GetKindData on the
 * shared Singleton instance, so an unknown id logs an error before the helper returns its
 * fallback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Text style settings for one card label; the loader fills the color ids, effect option and
/// gradation fields, while effectSpacing and spacing are never set by it and keep Vector2.zero.
/// </summary>
public class LabelOptionInfo
{
    public int		nameColorID = 0;
    public int		effectOption = 0;
    public int		effColorID = 0;
    public Vector2	effectSpacing = Vector2.zero;
    public bool		isGradation = false;
    public int		topGradationColorID = 0;
    public int		botGradationColorID = 0;
    public Vector2	spacing = Vector2.zero;
}

/*
	종류별 TBL
*/
public class PlayerDefineKindData
{
    public int kindID = 0;
    public int pieceItemID = 0;
    public int stringID = 0;
    public string dummyName = null;
    public int teamDeckYearJoker = 0;
    public int teamDeckTeamJoker = 0;

    public string szYearIconLarge = null;
    public string szYearIconSmall = null;
    public string szLargeBottomBar = null;
    public string szSmallBottomBar = null;

    public string frontKindDeco = null;
    public string smallKindDeco = null;
    public string backKindDeco = null;
    public string frontBG = null;
    public string smallBG = null;
    public string backBG = null;

    public string frontEffectPrefab = null;
    public string smallEffectPrefab = null;

    public LabelOptionInfo frontLabel = null;
    public LabelOptionInfo backLabel = null;
    public LabelOptionInfo smallLabel = null;
    public LabelOptionInfo listItemLabel = null;

    // 조커 
    public bool isYearJoker { get { return 0 < teamDeckYearJoker; } }
    /// <summary>
    /// Like isYearJoker, true only when the column value is positive; zero or a negative value
    /// means no joker.
    /// </summary>
    public bool isTeamJoker { get { return 0 < teamDeckTeamJoker; } }
}

public class PlayerDefineKindTBL : Singleton<PlayerDefineKindTBL>, ITable
{
    private Dictionary<int, PlayerDefineKindData> dicData;

    public PlayerDefineKindTBL()
    { dicData = new Dictionary<int, PlayerDefineKindData>();  }

    override public string ToString()
    { return string.Format("PlayerDefineKindEmblemTBL {0}", this.dicData.Count); }
    public bool Initialize() { return LoadData(Const.Path.periodic_tables_folder, "playerDefine_kind.tsv"); }
    public void Destroy() { this.dicData.Clear(); }

    /// <summary>
    /// Each row must have 42 columns in this order: six id and joker columns, four icon names, six
    /// decoration and background names, two prefab names, then four six-column label blocks. Only a
    /// failed Open returns false; a short row or a non-numeric number throws, and a repeated kindID
    /// throws from Dictionary.Add.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
        { return false; }

        string[] strs;
        PlayerDefineKindData data;
        int n;
        while (reader.ReadLine(out strs) == true)
        {
            n = 0;
            data = new PlayerDefineKindData();

            // 종류별 데이터
            data.kindID				= int.Parse(strs[n++]);
            data.pieceItemID		= int.Parse(strs[n++]);
            data.stringID			= int.Parse(strs[n++]);
            data.dummyName			= (strs[n++]);
            data.teamDeckYearJoker	= int.Parse(strs[n++]);
            data.teamDeckTeamJoker	= int.Parse(strs[n++]);

            // 이펙트
            data.szYearIconLarge	= (strs[n++]);
            data.szYearIconSmall	= (strs[n++]);
            data.szLargeBottomBar	= (strs[n++]);
            data.szSmallBottomBar	= (strs[n++]);

            // 카드 배경 꾸미기
            data.frontKindDeco		= (strs[n++]);
            data.smallKindDeco		= (strs[n++]);
            data.backKindDeco		= (strs[n++]);
            data.frontBG			= (strs[n++]);
            data.smallBG			= (strs[n++]);
            data.backBG				= (strs[n++]);

            // 카드 배경 / 손목카드 (파라클래스) 
            data.frontEffectPrefab	= (strs[n++]);
            data.smallEffectPrefab	= (strs[n++]);

            // 라벨
            data.frontLabel					= new LabelOptionInfo();
            data.frontLabel.nameColorID		= int.Parse(strs[n++]);
            data.frontLabel.effectOption	= int.Parse(strs[n++]);
            data.frontLabel.effColorID		= int.Parse(strs[n++]);
            // Any positive value turns gradation on; zero or less turns it off.
            data.frontLabel.isGradation		= 0 < int.Parse(strs[n++]);
            data.frontLabel.topGradationColorID		= int.Parse(strs[n++]);
            data.frontLabel.botGradationColorID		= int.Parse(strs[n++]);

            data.backLabel						= new LabelOptionInfo();
            data.backLabel.nameColorID			= int.Parse(strs[n++]);
            data.backLabel.effectOption			= int.Parse(strs[n++]);
            data.backLabel.effColorID			= int.Parse(strs[n++]);
            data.backLabel.isGradation			= 0 < int.Parse(strs[n++]);
            data.backLabel.topGradationColorID	= int.Parse(strs[n++]);
            data.backLabel.botGradationColorID	= int.Parse(strs[n++]);

            data.smallLabel						= new LabelOptionInfo();
            data.smallLabel.nameColorID			= int.Parse(strs[n++]);
            data.smallLabel.effectOption		= int.Parse(strs[n++]);
            data.smallLabel.effColorID			= int.Parse(strs[n++]);
            data.smallLabel.isGradation			= 0 < int.Parse(strs[n++]);
            data.smallLabel.topGradationColorID	= int.Parse(strs[n++]);
            data.smallLabel.botGradationColorID	= int.Parse(strs[n++]);

            data.listItemLabel						= new LabelOptionInfo();
            data.listItemLabel.nameColorID			= int.Parse(strs[n++]);
            data.listItemLabel.effectOption			= int.Parse(strs[n++]);
            data.listItemLabel.effColorID			= int.Parse(strs[n++]);
            data.listItemLabel.isGradation			= 0 < int.Parse(strs[n++]);
            data.listItemLabel.topGradationColorID	= int.Parse(strs[n++]);
            data.listItemLabel.botGradationColorID	= int.Parse(strs[n++]);

            dicData.Add(data.kindID, data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Returns null and logs an error when the id is absent; the name and piece-id helpers below
    /// rely on that null to pick their fallbacks.
    /// </summary>
    static public PlayerDefineKindData GetKindData(int nID)
    {
        PlayerDefineKindData data = null;

        if(Singleton<PlayerDefineKindTBL>.Inst.dicData.TryGetValue(nID, out data) == false)
        { Debug.LogErrorFormat("{0} not found {1}", Singleton<PlayerDefineKindTBL>.Inst.ToString(), nID); }

        return data;
    }

    /// <summary>
    /// Resolves the row's stringID to text through Manage.Utility.GetString; an unknown kind yields
    /// "NONE".
    /// </summary>
    static public string GetKindNameKor(int nID)
    {
        PlayerDefineKindData data = GetKindData(nID);

        return data != null ? Manage.Utility.GetString(data.stringID) : "NONE";
    }

    /// <summary>
    /// Returns the dummyName column as stored, or "NONE" for an unknown kind.
    /// </summary>
    static public string GetKindNameEng(int nID)
    {
        PlayerDefineKindData data = GetKindData(nID);

        return data != null ? data.dummyName : "NONE";
    }

    /// <summary>
    /// Returns 0 for an unknown kind, so a caller cannot tell a missing kind from a row whose piece
    /// item id is 0.
    /// </summary>
    static public int GetPieceItemID(int nID)
    {
        PlayerDefineKindData data = GetKindData(nID);

        return data != null ? data.pieceItemID : 0;
    }
}
