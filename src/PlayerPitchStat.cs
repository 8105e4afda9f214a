/// <summary>
/// 카드에 포함된 구종정보
/// </summary>

public class PlayerPitchStat
{
    public int          pitchID;    //pitches.tbl ID값
    /// <summary>
    /// Each named property below reads or writes one fixed slot of this array. The array length
    /// comes from ePlayerPitchStat.MAX.
    /// </summary>
    public int[]        pitchStat = new int[(int)ePlayerPitchStat.MAX];  //능력치[4]

    public PlayerPitchStat()
    {
    }

    /// <summary>
    /// Valid only for a positive pitchID. Average uses the same test.
    /// </summary>
    public bool isValid
    {
        get { return (0 < pitchID ? true : false); }
    }

    public int control
    {
        get { return pitchStat[(int)ePlayerPitchStat.CONTROL]; }
        set { pitchStat[(int)ePlayerPitchStat.CONTROL] = value; }
    }

    public int move
    {
        get { return pitchStat[(int)ePlayerPitchStat.MOVE]; }
        set { pitchStat[(int)ePlayerPitchStat.MOVE] = value; }
    }

    public int power
    {
        get { return pitchStat[(int)ePlayerPitchStat.POWER]; }
        set { pitchStat[(int)ePlayerPitchStat.POWER] = value; }
    }

    public int speed
    {
        get { return pitchStat[(int)ePlayerPitchStat.SPEED]; }
        set { pitchStat[(int)ePlayerPitchStat.SPEED] = value; }
    }

    public int average
    {
        get { return Average(); }
    }    

    /// <summary>
    /// Integer mean of all stat slots, with the fraction dropped: for 70, 65, 80 and 72 the sum is
    /// 287, and 287/4 gives 71. It returns 0 when pitchID is not positive, and a total that is not
    /// positive is returned without dividing.
    /// </summary>
    private int Average()
    {
        int i = 0;
        int total = 0;

        if (0 < pitchID)
        {
            for (i = 0; i < pitchStat.Length; ++i)
                total += pitchStat[i];

            if (0 < total)
                total /= pitchStat.Length;
        }

        return total;
    }

    /// <summary>
    /// Only the stats are zeroed. pitchID is kept, so isValid does not change.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < pitchStat.Length; ++i)
            pitchStat[i] = 0;
    }

    /// <summary>
    /// The copy gets its own array with the same length as the source, so later changes to either
    /// object's stats do not affect the other.
    /// </summary>
    public PlayerPitchStat Clone()
    {
        PlayerPitchStat ret = new PlayerPitchStat();
        ret.pitchID = pitchID;

        ret.pitchStat = new int[pitchStat.Length];
        for (int i = 0; i < ret.pitchStat.Length; ++i)
            ret.pitchStat[i] = pitchStat[i];

        return ret;
    }
}
