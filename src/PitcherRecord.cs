/// <summary>
/// Holds one pitcher's statistics as a fixed array of counters indexed by the nested Type enum,
/// plus identity fields and a few byte-sized attributes. Counters change through SetRecord,
/// AddRecord and the bounds-checked indexer. Add merges another record by feeding each of its
/// counters through AddRecord. Derived figures such as innings, ERA, OBA, WHIP and BSD are
/// recomputed on every read from the raw counters via RecordCalc, so none of them is cached. Clone
/// builds a fresh instance and CopyTo fills it, so the copy owns its own counter array, and the
/// static comparators match the Comparison&lt;PitcherRecord&gt; signature.
/// </summary>
public class PitcherRecord : IRecord
{
    public PitcherRecord(int _uID, int _pID, int _tID)
    {
        uID   = _uID;
        subID = _pID;
        teamID  = _tID;
        // The array length comes from the RecordMax sentinel, so adding a Type member before
        // RecordMax grows every record's array; all counters start at zero.
        record  = new int[(int)Type.RecordMax];

        // Attributes and order start at zero, so a new record reports isGamePlay as false until
        // SetGamePlay gives it a positive order.
        enchant   = 0;
        rank      = 0;
        playStyle = 0;
        position  = 0;
        order     = 0;
    }

    /// <summary>
    /// Setters are private, but CopyTo can still write them on another instance because C# access
    /// is checked per class, not per object.
    /// </summary>
    public int uID    { get; private set; } //UniqueID
    public int subID  { get; private set; } //PlayerUID
    public int teamID { get; private set; }

    public int uniqueID   { get { return uID; } }
    public int playerUID  { get { return subID; } }
    public RecordType recordType { get { return RecordType.Pitcher; } }

    /// <summary>
    /// Callers get the live array, not a copy, so writes through it change this record directly.
    /// </summary>
    public int[] record { get; private set; }

    public byte enchant   { get; private set; } //돌파
    public byte rank      { get; private set; } //등급
    public byte playStyle { get; private set; } //작전
    public byte position  { get; private set; } //포지션
    public byte order     { get; private set; } //타순

    /// <summary>
    /// Order is a byte, so only zero counts as not playing: SetGamePlay(3) makes this true, and
    /// SetGamePlay(0) clears it again.
    /// </summary>
    public bool isGamePlay { get { return 0 < order; } }

    /// <summary>
    /// Each member's integer value is its slot in record, so reordering or inserting members shifts
    /// which counter every index, loop and comparator refers to. RecordMax must stay last because
    /// it sizes the array and bounds the indexer and the loops.
    /// </summary>
    public enum Type
    {
        Game,     //e경기
        Outs,     //e이닝 OUT
        Win,      //e승
        Lose,     //e패
        Save,     //e세이브
        OpponentBat,     //e타수
        SacrificeHit,    //e희생타
        PHit,     //e피안타
        PHomerun, //e피홈런
        PRuns,    //e피런
        PStrikeOut, //e삼진
        Balls,    //e투구
        BallD,    //e볼넷
        QS,       //eQS
        CG,       //eCG
        SHO,      //eSHO
        Hold,     //e홀
        PError,   //e실책
        RecordMax,
    }

    /// <summary>
    /// Zeroes the counters in place without touching identity, attributes or order, so the same
    /// instance can be reused.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < record.Length; i++)
            record[i] = 0;
    }

    /// <summary>
    /// Negative values are dropped and the old counter is kept; zero is accepted, so
    /// SetRecord(type, 0) clears one counter. No range check is made, so Type.RecordMax or an
    /// out-of-range cast throws IndexOutOfRangeException.
    /// </summary>
    public void SetRecord(Type type, int value)
    {
        if (0 <= value)
            record[(int)type] = value;
    }
    /// <summary>
    /// Only positive increments are applied, so Add can pass another record's zero counters without
    /// effect. The log call still runs for zero or negative values. Example: Outs 12 plus
    /// AddRecord(Type.Outs, 3) gives 15.
    /// </summary>
    public void AddRecord(Type type, int value = 1)
    {
        if (0 < value)
            record[(int)type] += value;

        LOG("{0}번 선수 > {1} 기록: {2}(+{3})", playerUID, type.ToString(), record[(int)type], value);
    }
    /// <summary>
    /// Unlike the indexer, this does no range check, so an out-of-range Type throws instead of
    /// returning 0.
    /// </summary>
    public int GetRecord(Type type)
    {
        return record[(int)type];
    }

    /// <summary>
    /// Integer access used by Add. Reads outside 0..RecordMax-1 return 0 and writes there are
    /// ignored, so a loop that runs past the end gets zeros instead of an exception.
    /// </summary>
    public int this[int index]
    {
        get
        {
            if (0 <= index && index < (int)Type.RecordMax)
                return record[index];
            else
                return 0;
        }
        // Unlike SetRecord, this setter stores negative values.
        set
        {
            if (0 <= index && index < (int)Type.RecordMax)
                record[index] = value;
        }
    }

    /// <summary>
    /// Innings are derived from the Outs counter rather than stored, so recording outs is enough to
    /// keep InningString and Inning current.
    /// </summary>
    public string InningString { get { return RecordCalc.InningString(GetRecord(Type.Outs)); } }
    public float  Inning       { get { return RecordCalc.Inning(GetRecord(Type.Outs)); } }
    /// <summary>
    /// Passes the Balls counter first and the BallD counter second to RecordCalc.BSD.
    /// </summary>
    public ushort BSD          { get { return RecordCalc.BSD(GetRecord(Type.Balls), GetRecord(Type.BallD)); } }

    /// <summary>
    /// Reads games, runs and outs on every access, so sorting with CompareByERA recomputes ERA for
    /// every comparison.
    /// </summary>
    public float ERA  { get { return RecordCalc.ERA(GetRecord(Type.Game), GetRecord(Type.PRuns), GetRecord(Type.Outs)); } }
    public float OBA  { get { return RecordCalc.OBA(GetRecord(Type.PHit), GetRecord(Type.OpponentBat)); } }
    /// <summary>
    /// Takes the already derived Inning instead of raw outs, so WHIP follows whatever conversion
    /// RecordCalc.Inning applies.
    /// </summary>
    public float WHIP { get { return RecordCalc.WHIP(GetRecord(Type.Game), GetRecord(Type.BallD), GetRecord(Type.PHit), Inning); } }



    /// <summary>
    /// The int arguments are narrowed to byte. In an unchecked context values above 255 wrap, so a
    /// rank of 260 is stored as 4. Counters and order are not touched.
    /// </summary>
    public void SetBaseInfo(int _enchant, int _rank, byte _playStyle, int _position)
    {
        enchant   = (byte)_enchant;
        rank      = (byte)_rank;
        playStyle = _playStyle;
        position  = (byte)_position;
    }

    /// <summary>
    /// The order is narrowed to byte, so 256 becomes 0 and the record then reports isGamePlay as
    /// false. The log shows the value before narrowing.
    /// </summary>
    public void SetGamePlay(int _order)
    {
        order = (byte)_order;
        LOG("{0}번 선수 : 경기 선수 선정 / {1}번 타순", playerUID, _order);
    }

    /// <summary>
    /// Adds every counter of objRecord into this one, slot by slot; identity, attributes and order
    /// stay unchanged. Negative counters in objRecord are skipped by AddRecord, and Win 2 plus
    /// another record's Win 1 gives 3. Passing this record itself doubles each counter, because
    /// each slot is read just before it is written.
    /// </summary>
    public void Add(PitcherRecord objRecord)
    {
        for (int i = 0; i < (int)Type.RecordMax; i++ ) {
            AddRecord((Type)i, objRecord[i]);
        }
    }

    /// <summary>
    /// Overwrites every field of objRecord, including its identity, so the target becomes an exact
    /// copy whatever it held before. Its array needs at least RecordMax slots, which the
    /// constructor provides.
    /// </summary>
    public void CopyTo(PitcherRecord objRecord)
    {
        objRecord.uID   = uID;
        objRecord.subID = subID;
        objRecord.teamID  = teamID;
        // Elements are copied into the target's existing array instead of sharing the reference,
        // so later changes to either record leave the other unchanged.
        for (int i = 0; i < (int)Type.RecordMax; i++)
            objRecord.record[i] = record[i];

        objRecord.enchant   = enchant;
        objRecord.rank      = rank;
        objRecord.playStyle = playStyle;
        objRecord.position  = position;
        objRecord.order     = order;
    }

    /// <summary>
    /// The constructor already sets identity, but CopyTo is still needed to carry over the
    /// counters, attributes and order.
    /// </summary>
    public PitcherRecord Clone()
    {
        PitcherRecord objRecord = new PitcherRecord(uniqueID, playerUID, teamID);

        CopyTo(objRecord);

        return objRecord;
    }

    protected void LOG(string format, params object[] args)
    {
    }

    #region : Comparator :

    //팀 정렬
    public static int CompareByTeam(PitcherRecord left, PitcherRecord right)
    {
        // Sorts by teamID in ascending order, unlike the stat comparators below, which put larger
        // values first.
        if (left.teamID < right.teamID)
            return -1;
        else if (left.teamID > right.teamID)
            return 1;
        else
            return 0;
    }

    //eG 정렬
    public static int CompareByGame(PitcherRecord left, PitcherRecord right)
    {
        // Returns 1 when left has fewer games, so larger counts move to the front: a record with
        // 10 games sorts before one with 7.
        if (left.GetRecord(Type.Game) < right.GetRecord(Type.Game))
            return 1;
        else if (left.GetRecord(Type.Game) > right.GetRecord(Type.Game))
            return -1;
        else
            return 0;
    }

    //eIP 정렬
    public static int CompareByOuts(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            return 1;
        else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            return -1;
        else
            return 0;
    }

    //eW 정렬
    public static int CompareByWin(PitcherRecord left, PitcherRecord right)
    {
        // Sorts by wins in descending order, and equal wins fall through to the outs tiebreak.
        if (left.GetRecord(Type.Win) < right.GetRecord(Type.Win))
            return 1;
        else if (left.GetRecord(Type.Win) > right.GetRecord(Type.Win))
            return -1;
        else
        {
            // Ties go to the record with more outs: for two 5-win pitchers with 30 and 45 outs,
            // the one with 45 comes first.
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eL 정렬
    public static int CompareByLose(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Lose) < right.GetRecord(Type.Lose))
            return 1;
        else if (left.GetRecord(Type.Lose) > right.GetRecord(Type.Lose))
            return -1;
        else
            return 0;
    }

    //eH 정렬
    public static int CompareByHold(PitcherRecord left, PitcherRecord right)
    {
        // Follows the same pattern as CompareByWin, with holds in descending order and then outs
        // in descending order.
        if (left.GetRecord(Type.Hold) < right.GetRecord(Type.Hold))
            return 1;
        else if (left.GetRecord(Type.Hold) > right.GetRecord(Type.Hold))
            return -1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eS 정렬
    public static int CompareBySave(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Save) < right.GetRecord(Type.Save))
            return 1;
        else if (left.GetRecord(Type.Save) > right.GetRecord(Type.Save))
            return -1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eAB 정렬
    public static int CompareByOpponentBat(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.OpponentBat) < right.GetRecord(Type.OpponentBat))
            return 1;
        else if (left.GetRecord(Type.OpponentBat) > right.GetRecord(Type.OpponentBat))
            return -1;
        else
            return 0;
    }

    //eSH 정렬
    public static int CompareBySacrificeHit(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit))
            return 1;
        else if (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit))
            return -1;
        else
            return 0;
    }

    //eH 정렬
    public static int CompareByPHit(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PHit) < right.GetRecord(Type.PHit))
            return 1;
        else if (left.GetRecord(Type.PHit) > right.GetRecord(Type.PHit))
            return -1;
        else
            return 0;
    }

    //eHR 정렬
    public static int CompareByPHomerun(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PHomerun) < right.GetRecord(Type.PHomerun))
            return 1;
        else if (left.GetRecord(Type.PHomerun) > right.GetRecord(Type.PHomerun))
            return -1;
        else
            return 0;
    }

    //eR 정렬
    public static int CompareByPRuns(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PRuns) < right.GetRecord(Type.PRuns))
            return 1;
        else if (left.GetRecord(Type.PRuns) > right.GetRecord(Type.PRuns))
            return -1;
        else
            return 0;
    }

    //eSO 정렬
    public static int CompareByPStrikeOut(PitcherRecord left, PitcherRecord right)
    {
        // Sorts strikeouts in descending order, and equal counts are broken by more outs first.
        if (left.GetRecord(Type.PStrikeOut) < right.GetRecord(Type.PStrikeOut))
            return 1;
        else if (left.GetRecord(Type.PStrikeOut) > right.GetRecord(Type.PStrikeOut))
            return -1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eB 정렬
    public static int CompareByBalls(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls))
            return 1;
        else if (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls))
            return -1;
        else
            return 0;
    }

    //eBB 정렬
    public static int CompareByBallD(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD))
            return 1;
        else if (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD))
            return -1;
        else
            return 0;
    }

    //eQS 정렬
    public static int CompareByQS(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.QS) < right.GetRecord(Type.QS))
            return 1;
        else if (left.GetRecord(Type.QS) > right.GetRecord(Type.QS))
            return -1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eCG 정렬
    public static int CompareByCG(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.CG) < right.GetRecord(Type.CG))
            return 1;
        else if (left.GetRecord(Type.CG) > right.GetRecord(Type.CG))
            return -1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eSHO 정렬
    public static int CompareBySHO(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.SHO) < right.GetRecord(Type.SHO))
            return 1;
        else if (left.GetRecord(Type.SHO) > right.GetRecord(Type.SHO))
            return -1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //eIP 정렬
    public static int CompareByInning(PitcherRecord left, PitcherRecord right)
    {
        // Gives the same ordering as CompareByOuts, with the two comparisons written in the
        // opposite order.
        if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            return -1;
        else if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            return 1;
        else
            return 0;
    }

    //BSD 정렬
    public static int CompareByBSD(PitcherRecord left, PitcherRecord right)
    {
        // Sorts by the derived BSD value in descending order, comparing the ushort results
        // directly.
        if (left.BSD > right.BSD)
            return -1;
        else if (left.BSD < right.BSD)
            return 1;
        else
            return 0;
    }

    //ERA 정렬 (낮은게 좋음)
    public static int CompareByERA(PitcherRecord left, PitcherRecord right)
    {
        // Sorts in ascending order because a lower ERA ranks higher. Equal ERAs are broken by more
        // outs first, so the longer workload wins the tie.
        if (left.ERA < right.ERA)
            return -1;
        else if (left.ERA > right.ERA)
            return 1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //OBA 정렬 (낮은게 좋음)
    public static int CompareByOBA(PitcherRecord left, PitcherRecord right)
    {
        // Sorts in ascending order like ERA, so fewer hits per at-bat ranks first, with the same
        // outs tiebreak.
        if (left.OBA < right.OBA)
            return -1;
        else if (left.OBA > right.OBA)
            return 1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //WHIP 정렬 (낮은게 좋음)
    public static int CompareByWHIP(PitcherRecord left, PitcherRecord right)
    {
        // Sorts in ascending order like ERA and OBA, with more outs breaking ties.
        if (left.WHIP < right.WHIP)
            return -1;
        else if (left.WHIP > right.WHIP)
            return 1;
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
                return 1;
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
                return -1;
            else
                return 0;
        }
    }

    //타순 정렬
    public static int CompareByPotision(PitcherRecord left, PitcherRecord right)
    {
        // Sorts by order in ascending order, so records not in the game (order 0) come before
        // orders 1, 2 and so on.
        if (left.order < right.order)
            return -1;
        else if (left.order > right.order)
            return 1;
        else
            return 0;
    }

    #endregion
}
