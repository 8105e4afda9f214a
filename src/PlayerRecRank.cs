/*
 * Packs up to fifteen 4-bit ranking values into one 64-bit integer, one nibble per player record
 * type. GetIndex maps each record type to the bit offset of its nibble. SetRanking and GetRanking
 * mask that nibble to write or read it, and ToString lists every non-zero ranking after the raw
 * value.
 */
using System;

public struct PlayerRecRank
{
    /// <summary>
    /// Bits 0–59 hold the nibbles at the offsets given by GetIndex. Bits 60–63 are never assigned a
    /// record.
    /// </summary>
    public Int64 value;

    public PlayerRecRank(Int64 value)
    {
        this.value = value;
    }

    /// <summary>
    /// Clears the target nibble before ORing in the new one, so the old ranking cannot mix its bits
    /// with the new one. Record types without an offset leave the value unchanged.
    /// </summary>
    public void SetRanking(UnitEnum.PlayerRecord recType, int ranking)
    {
        int Index = GetIndex(recType);
        if (Index <= -1)
            return;
        value &= ~((Int64)0xF << Index);

        // Only the low 4 bits are kept, so rankings wrap. For example, 17 is stored as 1, and -1
        // is stored as 15.
        value |= (Int64)(ranking & 0xF) << Index;
    }

    /// <summary>
    /// Shifts the nibble down to bit 0 and masks it, giving 0–15. Unmapped record types read as 0,
    /// the same as an unset ranking.
    /// </summary>
    public int GetRanking(UnitEnum.PlayerRecord recType)
    {
        int Index = GetIndex(recType);
        if (Index <= -1)
            return 0;
        return (int)((value >> Index) & 0xF);
    }
    /// <summary>
    /// PlayerRecord EnumType 값...
    /// </summary>
    private int GetIndex(UnitEnum.PlayerRecord recType)
    {
        // Batting records use offsets 0–28 and pitching records use 32–56, each a multiple of 4 so
        // the nibbles never overlap.
        switch (recType)
        {
            case UnitEnum.PlayerRecord.B_Homerun: return 8;
            case UnitEnum.PlayerRecord.B_RBI: return 16;
            case UnitEnum.PlayerRecord.B_Runs: return 20;
            case UnitEnum.PlayerRecord.B_StealSuccess: return 12;
            case UnitEnum.PlayerRecord.B_HIT: return 4;
            case UnitEnum.PlayerRecord.B_AVG: return 0;
            case UnitEnum.PlayerRecord.B_OBP: return 24;
            case UnitEnum.PlayerRecord.B_SLG: return 28;

            case UnitEnum.PlayerRecord.P_Win: return 32;
            case UnitEnum.PlayerRecord.P_Save: return 36;
            case UnitEnum.PlayerRecord.P_Inning: return 44;
            case UnitEnum.PlayerRecord.P_ERA: return 52;
            case UnitEnum.PlayerRecord.P_PStrikeOut: return 48;

            case UnitEnum.PlayerRecord.P_WHIP: return 40;
            case UnitEnum.PlayerRecord.P_Hold: return 56;
        }
        // Marks a record type with no slot; both callers treat a negative index as "ignore".
        return -1;
    }

    /// <summary>
    /// Output is the decimal value followed by "[name,rank]" for each non-zero ranking, in the
    /// fixed order below rather than bit order. For example, value 0x21 (33) gives
    /// "33[B_AVG,1][B_HIT,2]".
    /// </summary>
    public override string ToString()
    {
        int ranking = 0;
        UnitEnum.PlayerRecord player = UnitEnum.PlayerRecord.None;
        string rankingTxt = string.Empty;

        //타율
        player = UnitEnum.PlayerRecord.B_AVG;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //안타
        player = UnitEnum.PlayerRecord.B_HIT;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //홈런
        player = UnitEnum.PlayerRecord.B_Homerun;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //도루성공
        player = UnitEnum.PlayerRecord.B_StealSuccess;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //타점
        player = UnitEnum.PlayerRecord.B_RBI;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //득점
        player = UnitEnum.PlayerRecord.B_Runs;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //출루율
        player = UnitEnum.PlayerRecord.B_OBP;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //장타율
        player = UnitEnum.PlayerRecord.B_SLG;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //승리
        player = UnitEnum.PlayerRecord.P_Win;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //세이브
        player = UnitEnum.PlayerRecord.P_Save;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //WHIP
        player = UnitEnum.PlayerRecord.P_WHIP;  // 40
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //핏칭이닝
        player = UnitEnum.PlayerRecord.P_Inning;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //투수 삼진아웃
        player = UnitEnum.PlayerRecord.P_PStrikeOut;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //ERA
        player = UnitEnum.PlayerRecord.P_ERA;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        //홀드
        player = UnitEnum.PlayerRecord.P_Hold;
        ranking = GetRanking(player);
        if (0 < ranking)
            rankingTxt += string.Format("[{0},{1}]", player, ranking);

        // With no non-zero rankings, the result is just the number, such as "0".
        return string.Format("{0}{1}", value, rankingTxt);
    }

}
