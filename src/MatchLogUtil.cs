/*
 * Builds a player-stat log in a shared StringBuilder by appending separated segments that are
 * either a colored label for a stat type or that stat's formatted value from a batter or pitcher
 * record. Every path ends in the first Append overload, which writes PuncLiner and then the text,
 * so each label and each value is preceded by that separator. The label overload ends each label
 * with a newline and then adds an optional tag. The value overload looks up the number that
 * matches the stat type and falls back to "--" when it cannot find one. The four-argument
 * overloads write the same stat twice, first for the user side and then for the other side.
 */
using System.Text;
using UnityEngine;

public partial class MatchLogUtil
{
    #region ==LogSb Append==
    /// <summary>
    /// Base writer that every other overload ends in. Writes PuncLiner, then strAppend, then
    /// strAppendEx when it is given. For example, ("A", "B") appends PuncLiner + "AB".
    /// </summary>
    protected void Append(StringBuilder sb, string strAppend, string strAppendEx = null)
    {
        // A null builder turns the call into a no-op, so callers can pass null to turn logging
        // off. The overloads still work out their strings before they reach this check.
        if (sb != null)
        {
            // Writing the separator first means each segment, label or value alike, begins with
            // PuncLiner, so two calls in a row never run together.
            sb.Append(PuncLiner);
            sb.Append(strAppend);
            // A null extra string is skipped. An empty string appends nothing either, so the two
            // have the same result.
            if (strAppendEx != null)
            {
                sb.Append(strAppendEx);
            }
        }
    }

    /// <summary>
    /// Appends the display label for a stat type, followed by an optional tag. The resulting layout
    /// is PuncLiner + label + "\n" + tag. Batter (B_) and pitcher (P_) types share this one switch,
    /// and some of them map to identical label text.
    /// </summary>
    protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, string tag)
    {
        // Any stat type that has no case below keeps this placeholder. It is then written as "--"
        // with no trailing newline, unlike a real label.
        string str = "--";
        switch (type)
        {
            case UnitEnum.PlayerRecord.B_Game:
                // Each label uses the same rich-text color tag and ends in "\n". Because of that
                // newline, the tag from the caller starts on the next line.
                str = "<color=#FFFF32>경기</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Bat:
                str = "<color=#FFFF32>타수</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_AB:
                str = "<color=#FFFF32>타수(타석)</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Hit1:
                str = "<color=#FFFF32>1루타</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Hit2:
                str = "<color=#FFFF32>2루타</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Hit3:
                str = "<color=#FFFF32>3루타</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Homerun:
                str = "<color=#FFFF32>홈런</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_RBI:
                str = "<color=#FFFF32>타점</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Runs:
                str = "<color=#FFFF32>득점</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_StrikeOut:
                str = "<color=#FFFF32>삼진</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_Balls:
                str = "<color=#FFFF32>볼넷</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_BallD:
                str = "<color=#FFFF32>사볼</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_StealTry:
                str = "<color=#FFFF32>도루시도</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_StealSuccess:
                str = "<color=#FFFF32>도루성공</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_SacrificeHit:
                str = "<color=#FFFF32>희생타</color>\n";
                break;

            // These batter types are derived values rather than stored counts. The value overload
            // reads them from properties and not through GetRecord.
            case UnitEnum.PlayerRecord.B_HIT:
                str = "<color=#FFFF32>안타</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_AVG:
                str = "<color=#FFFF32>타율</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_OBP:
                str = "<color=#FFFF32>출루율</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_SLG:
                str = "<color=#FFFF32>장타율</color>\n";
                break;
            case UnitEnum.PlayerRecord.B_OPS:
                str = "<color=#FFFF32>OPS</color>\n";
                break;


            // Pitcher types start here. The value overload resolves them only when the record's
            // recordType is Pitcher.
            case UnitEnum.PlayerRecord.P_Outs:
                str = "<color=#FFFF32>아웃</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Game:
                str = "<color=#FFFF32>경기</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Win:
                str = "<color=#FFFF32>승</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Lose:
                str = "<color=#FFFF32>패</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Save:
                str = "<color=#FFFF32>세이브</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_OpponentBat:
                str = "<color=#FFFF32>상대 타자</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_SacrificeHit:
                str = "<color=#FFFF32>희생타</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_PHit:
                str = "<color=#FFFF32>안타</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_PHomerun:
                str = "<color=#FFFF32>홈런</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_PRuns:
                str = "<color=#FFFF32>실점</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_PStrikeOut:
                str = "<color=#FFFF32>탈삼진</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Balls:
                str = "<color=#FFFF32>볼넷</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_BallD:
                str = "<color=#FFFF32>사구</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_QS:
                str = "<color=#FFFF32>QS</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_CG:
                str = "<color=#FFFF32>완투</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_SHO:
                str = "<color=#FFFF32>완봉</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Inning:
                str = "<color=#FFFF32>이닝</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_BSD:
                str = "<color=#FFFF32>블론세이브</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_ERA:
                str = "<color=#FFFF32>평균자책점(ERA)</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_OBA:
                str = "<color=#FFFF32>피안타율(OBA)</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_WHIP:
                str = "<color=#FFFF32>WHIP</color>\n";
                break;
            case UnitEnum.PlayerRecord.P_Hold:
                str = "<color=#FFFF32>홀드</color>\n";
                break;
        }

        // The tag goes in as the extra string, so it lands right after the label's newline in the
        // same segment. A null tag leaves only the label.
        Append(sb, str, tag);
    }

    /// <summary>
    /// Appends the formatted value of one stat taken from a record. The result is "--" when the
    /// record is null, when its recordType is neither Batter nor Pitcher, when the cast fails, or
    /// when the stat type belongs to the other record kind. For example, B_AVG on a pitcher record
    /// writes "--".
    /// </summary>
    protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, IRecord record)
    {
        // The placeholder stays when no case below sets a value. This keeps each value cell
        // present in the log even when no number can be shown.
        string str = "--";
        if (record != null)
        {
            // The branch is chosen by the declared recordType. The object is then cast with "as",
            // so a record whose recordType does not match its actual class gives null here and
            // falls back to "--".
            RecordType recordType = record.recordType;
            if (recordType == RecordType.Batter)
            {
                // Only the B_ stat types have cases in this switch. P_ types passed with a batter
                // record hit no case and keep "--".
                BatterRecord record2 = record as BatterRecord;
                if (record2 != null)
                {
                    switch (type)
                    {
                        case UnitEnum.PlayerRecord.B_Bat:
                            str = record2.GetRecord(BatterRecord.Type.Bat).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_StrikeOut:
                            str = record2.GetRecord(BatterRecord.Type.StrikeOut).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_AB:
                            // Unlike most entries, this value and HIT, AVG, OBP, SLG and OPS come
                            // from BatterRecord properties rather than GetRecord.
                            str = record2.AB.ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_StealSuccess:
                            str = record2.GetRecord(BatterRecord.Type.StealSuccess).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_Hit1:
                            str = record2.GetRecord(BatterRecord.Type.Hit1).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_Balls:
                            str = record2.GetRecord(BatterRecord.Type.Balls).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_RBI:
                            str = record2.GetRecord(BatterRecord.Type.RBI).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_AVG:
                            // Rate stats use three decimals. For example, a value of 0.33333
                            // prints as "0.333".
                            str = record2.AVG.ToString("F3");
                            break;
                        case UnitEnum.PlayerRecord.B_Game:
                            str = record2.GetRecord(BatterRecord.Type.Game).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_SacrificeHit:
                            str = record2.GetRecord(BatterRecord.Type.SacrificeHit).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_Runs:
                            str = record2.GetRecord(BatterRecord.Type.Runs).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_Hit2:
                            str = record2.GetRecord(BatterRecord.Type.Hit2).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_Homerun:
                            str = record2.GetRecord(BatterRecord.Type.Homerun).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_StealTry:
                            str = record2.GetRecord(BatterRecord.Type.StealTry).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_HIT:
                            str = record2.HIT.ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_Hit3:
                            str = record2.GetRecord(BatterRecord.Type.Hit3).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_OBP:
                            str = record2.OBP.ToString("F3");
                            break;
                        case UnitEnum.PlayerRecord.B_BallD:
                            str = record2.GetRecord(BatterRecord.Type.BallD).ToString();
                            break;
                        case UnitEnum.PlayerRecord.B_SLG:
                            str = record2.SLG.ToString("F3");
                            break;
                        case UnitEnum.PlayerRecord.B_OPS:
                            str = record2.OPS.ToString("F3");
                            break;
                    }
                }
            }
            else if (recordType == RecordType.Pitcher)
            {
                // Mirrors the batter branch. Only P_ types have cases here, so a B_ type passed
                // with a pitcher record keeps "--".
                PitcherRecord pitcherRecord = record as PitcherRecord;
                if (pitcherRecord != null)
                {
                    switch (type)
                    {
                        case UnitEnum.PlayerRecord.P_Outs:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Outs).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Game:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Game).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_OpponentBat:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Win:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Win).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Lose:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Lose).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_SacrificeHit:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_PHit:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.PHit).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_PStrikeOut:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Balls:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Balls).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_SHO:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.SHO).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Save:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Save).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Inning:
                            // Innings come as a ready-made string from the record instead of a
                            // number, so no format string is applied.
                            str = pitcherRecord.InningString;
                            break;
                        case UnitEnum.PlayerRecord.P_ERA:
                            // ERA and WHIP use two decimals, while OBA uses three. For example, an
                            // ERA of 3.456 prints as "3.46".
                            str = pitcherRecord.ERA.ToString("F2");
                            break;
                        case UnitEnum.PlayerRecord.P_BallD:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.BallD).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_OBA:
                            str = pitcherRecord.OBA.ToString("F3");
                            break;
                        case UnitEnum.PlayerRecord.P_PHomerun:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.PHomerun).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_WHIP:
                            str = pitcherRecord.WHIP.ToString("F2");
                            break;
                        case UnitEnum.PlayerRecord.P_PRuns:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.PRuns).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_QS:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.QS).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_CG:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.CG).ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_BSD:
                            // This value comes from a BSD property and not through
                            // GetRecord(PitcherRecord.Type...).
                            str = pitcherRecord.BSD.ToString();
                            break;
                        case UnitEnum.PlayerRecord.P_Hold:
                            str = pitcherRecord.GetRecord(PitcherRecord.Type.Hold).ToString();
                            break;
                    }
                }
            }
        }
        // No extra string is passed, so a value segment has no trailing newline, unlike a label.
        Append(sb, str);
    }

    /// <summary>
    /// Writes the label for the user side and then the label for the other side, in that order.
    /// Each call gets its own PuncLiner.
    /// </summary>
    protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, string user_tag, string other_tag)
    {
        // user_tag is declared as string, so the compiler binds this call to the label overload
        // even when the tag is null. A caller that passes a literal null in place of a string or
        // IRecord argument would make the call ambiguous.
        Append(sb, type, user_tag);
        Append(sb, type, other_tag);
    }

    /// <summary>
    /// Writes the same stat for the user record and then for the other record. Each value gets its
    /// own separator, and each can fall back to "--" independently of the other.
    /// </summary>
    protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, IRecord user_rec, IRecord other_rec)
    {
        // The parameters are declared as IRecord, so these calls bind to the value overload and
        // not to the string-tag one.
        Append(sb, type, user_rec);
        Append(sb, type, other_rec);
    }
    #endregion
}
