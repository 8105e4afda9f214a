/*
 * Builds one comma-separated log row describing a season match or a season reward, plus the
 * matching header row and a file name. The constructor resets every field and then copies state
 * from the SeasonManager singleton. If the result byte is below 3, it takes per-match rewards,
 * scores and team batting and pitching records from the user's match play. Otherwise it takes only
 * the series rewards from the manager's reward info. GetFieldNameString and GetMatchDataString
 * make the same sequence of Append calls, so their columns line up and must be edited together.
 */
using System.Text;

public class SeasonMatchLogData : MatchLogUtil, IMatchLogData
{
    #region Variables
    // General
    private MatchMode matchType;
    /// <summary>
    /// Copied from the manager at construction; it selects both the level label written in each row
    /// and the output file name.
    /// </summary>
    private int seasonLevel;
    private int matchRound;

    // Gameplay
    private int myScore;
    /// <summary>
    /// These four records stay null from Clear unless the match path runs and the corresponding
    /// TeamRecord is non-null.
    /// </summary>
    private BatterRecord myBatterRec;
    private PitcherRecord myPitcherRec;
    private int aiScore;
    private BatterRecord aiBatterRec;
    private PitcherRecord aiPitcherRec;

    // Reward
    private double eventGoldRate;   // 골드 획득량 배율

    // reward detail
    // match reward
    private byte matchResult;       // 0: 패배, 1: 승리, 2: 무승부
    /// <summary>
    /// Filled only when a match result (0–2) is given; on the reward-only path these five points
    /// stay 0.
    /// </summary>
    private int matchPoint;         // 경기별 승리/패배/무승부
    private int activePoint;        // 싸울 의욕
    private int additionPoint;      // +a
    private int missionPoint;       // 도전과제
    private int mvpPoint;           // 경기 mvp

    // series reward
    private int seasonMVP;      // 시즌별 MVP
    /// <summary>
    /// Filled only on the reward-only path (result byte 3 or above); on the match path these six
    /// values stay 0.
    /// </summary>
    private int seasonRank;     // 시즌 승급 보상
    private int goldenGlove;    // 골든글로브
    private int playerRecord;   // 선수별 기록상
    private int seriesMVP;      // 직전 3시즌 mvp 경기 mvp
    private int seriesRank;     // 직전 3시즌 시즌 승급 보상
    #endregion

    #region Properties
    /// <summary>
    /// Several levels share a label: 1 and 3 map to one name, 2, 4 and 6 to another. Any level
    /// outside 1–8 falls through to an empty string.
    /// </summary>
    public string seasonLevelString
    {
        get
        {
            switch (seasonLevel)
            {
                case 1:
                case 3:
                    return "재야고";
                case 2:
                case 4:
                case 6:
                    return "야구부";
                case 5:
                    return "프로 2군";
                case 7:
                    return "프로 1군";
                case 8:
                    return "아시아";
            }

            return string.Empty;
        }
    }
    /// <summary>
    /// Only 0, 1 and 2 have labels; the constructor's default of 3 gives an empty string, so
    /// reward-only rows have a blank result column.
    /// </summary>
    string matchResultString
    {
        get
        {
            switch (matchResult)
            {
                case 0: return "패배";
                case 1: return "승리";
                case 2: return "무승부";
            }

            return string.Empty;
        }
    }
    /// <summary>
    /// Because only one reward group is filled per instance, one of these sums is always 0. For
    /// example, matchPoint 10 and activePoint 5 on the match path give matchTotal 15, seriesTotal 0
    /// and total 15.
    /// </summary>
    int matchTotal { get { return matchPoint + activePoint + additionPoint + missionPoint + mvpPoint; } }
    int seriesTotal { get { return seasonMVP + seasonRank + goldenGlove + playerRecord + seriesMVP + seriesRank; } }
    int total { get { return matchTotal + seriesTotal; } }
    #endregion

    /// <summary>
    /// A matchResult of 3 or more marks a reward-only entry; the default of 3 therefore logs series
    /// rewards rather than a played match.
    /// </summary>
    public SeasonMatchLogData(MatchMode mode, byte matchResult = 3)
    {
        // Clear runs first so that whichever reward group the branch below does not fill reads as
        // zero rather than stale data.
        Clear();

        SeasonManager mgr = Singleton<SeasonManager>.Inst;

        matchType = mode;
        seasonLevel = mgr.seasonLevel;
        matchRound = mgr.roundNumber;

        this.matchResult = matchResult;

        if (matchResult < 3)
        {
            Season.MatchPlay matchPlay = mgr.GetUserMatchPlay();
            SetGameReward(matchPlay);
            // IsUserTeam on the away team ID decides which side of the result is "my" team;
            // getting this wrong would swap the player's and AI's scores and records.
            SetGameResult(matchPlay, mgr.IsUserTeam(matchPlay.awayTeamID));
        }
        else
        {
            // On this path SetGameResult is never called, so scores stay 0 and all four team
            // records stay null.
            SetGameReward(mgr.rewardInfo);
        }
    }

    /// <summary>
    /// Maps the away/home halves of the match result onto the player/AI fields. A team with no
    /// record leaves its batter and pitcher records at the null set by Clear.
    /// </summary>
    void SetGameResult(Season.MatchPlay matchPlay, bool isUserAwayTeam)
    {
        TeamRecord myTeam = null;
        TeamRecord aiTeam = null;

        if (isUserAwayTeam)
        {
            myTeam = matchPlay.matchResult.awayTeamRecord;
            myScore = matchPlay.matchResult.awayScore;
            aiTeam = matchPlay.matchResult.homeTeamRecord;
            aiScore = matchPlay.matchResult.homeScore;
        }
        else
        {
            myTeam = matchPlay.matchResult.homeTeamRecord;
            myScore = matchPlay.matchResult.homeScore;
            aiTeam = matchPlay.matchResult.awayTeamRecord;
            aiScore = matchPlay.matchResult.awayScore;
        }

        if (myTeam != null)
        {
            myBatterRec = myTeam.GetTeamBatterRecord();
            myPitcherRec = myTeam.GetTeamPitcherRecord();
        }

        if (aiTeam != null)
        {
            aiBatterRec = aiTeam.GetTeamBatterRecord();
            aiPitcherRec = aiTeam.GetTeamPitcherRecord();
        }
    }
    /// <summary>
    /// Copies the per-match reward breakdown and the gold rate from the match play's reward into
    /// the fields summed by matchTotal.
    /// </summary>
    void SetGameReward(Season.MatchPlay matchPlay)
    {
        Match.GameReward reward = matchPlay.matchReward;

        matchPoint = reward.matchPoint;
        activePoint = reward.activePoint;
        additionPoint = reward.additionPoint;

        missionPoint = reward.missionPoint;
        mvpPoint = reward.mvpPoint;

        eventGoldRate = reward.eventGoldRate;
    }
    /// <summary>
    /// Copies the season and series reward values from the provided reward info into the fields
    /// summed by seriesTotal.
    /// </summary>
    void SetGameReward(Season.RewardInfo rewardInfo)
    {
        Season.ProvidedRewardInfo provided = rewardInfo.providedRewardInfo;

        seasonMVP = provided.seasonMVP;
        seasonRank = provided.seasonRank;
        goldenGlove = provided.goldenGlove;
        playerRecord = provided.playerRecord;
        seriesMVP = provided.seriesMVP;
        seriesRank = provided.seriesRank;
    }

    /// <summary>
    /// Resets scores, records, round and every reward value. matchType, seasonLevel and matchResult
    /// are not reset here because the constructor assigns them right after.
    /// </summary>
    void Clear()
    {
        myScore = 0;
        myBatterRec = null;
        myPitcherRec = null;

        aiScore = 0;
        aiBatterRec = null;
        aiPitcherRec = null;

        matchRound = 0;

        matchPoint = 0;
        activePoint = 0;
        additionPoint = 0;
        missionPoint = 0;
        mvpPoint = 0;
        eventGoldRate = 0;

        seasonMVP = 0;
        seasonRank = 0;
        goldenGlove = 0;
        playerRecord = 0;
        seriesMVP = 0;
        seriesRank = 0;
    }

    #region interface function
    /// <summary>
    /// With seasonLevel 5 this yields "프로 2군.csv". Levels sharing a label share a file, and an
    /// unmapped level yields ".csv".
    /// </summary>
    public string GetFileNameString()
    {
        return string.Format("{0}.csv", seasonLevelString);
    }
    /// <summary>
    /// The header's columns follow the data row's order. The first entry plus five blanks sit over
    /// the type, level, round, result and two scores. Each stat Append takes two labels, paired
    /// with the player/AI record pair passed in the data row.
    /// </summary>
    public string GetFieldNameString()
    {
        StringBuilder builder = new StringBuilder(EnumString<IRecord>.name[18]);

        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);

        Append(builder, UnitEnum.PlayerRecord.B_HIT,            EnumString<IRecord>.name[25], EnumString<IRecord>.name[57]);        
        Append(builder, UnitEnum.PlayerRecord.B_Hit1,           EnumString<IRecord>.name[19], EnumString<IRecord>.name[32]);

        Append(builder, UnitEnum.PlayerRecord.B_Hit2,           EnumString<IRecord>.name[19], EnumString<IRecord>.name[57]);        
        Append(builder, UnitEnum.PlayerRecord.B_Hit3,           EnumString<IRecord>.name[44], EnumString<IRecord>.name[31]);        
        Append(builder, UnitEnum.PlayerRecord.B_Homerun,        EnumString<IRecord>.name[25], EnumString<IRecord>.name[52]);        
        Append(builder, UnitEnum.PlayerRecord.B_Balls,          EnumString<IRecord>.name[43], EnumString<IRecord>.name[57]);        
        Append(builder, UnitEnum.PlayerRecord.B_BallD,          EnumString<IRecord>.name[44], EnumString<IRecord>.name[57]);       
        Append(builder, UnitEnum.PlayerRecord.B_StealSuccess,   EnumString<IRecord>.name[19],   EnumString<IRecord>.name[39]);                
                      
        Append(builder, UnitEnum.PlayerRecord.B_AVG,            EnumString<IRecord>.name[43], EnumString<IRecord>.name[52]);        
        Append(builder, UnitEnum.PlayerRecord.B_OBP,            EnumString<IRecord>.name[25], EnumString<IRecord>.name[31]);        
        
        Append(builder, UnitEnum.PlayerRecord.B_SLG,            EnumString<IRecord>.name[25], EnumString<IRecord>.name[32]);

        Append(builder, UnitEnum.PlayerRecord.P_PStrikeOut,     EnumString<IRecord>.name[19], EnumString<IRecord>.name[57]);
        Append(builder, UnitEnum.PlayerRecord.P_ERA,            EnumString<IRecord>.name[44], EnumString<IRecord>.name[56]);        
        
        Append(builder, UnitEnum.PlayerRecord.P_OBA,            EnumString<IRecord>.name[43], EnumString<IRecord>.name[31]);
        Append(builder, UnitEnum.PlayerRecord.P_WHIP,           EnumString<IRecord>.name[19], EnumString<IRecord>.name[32]);
        Append(builder, UnitEnum.PlayerRecord.P_QS,             EnumString<IRecord>.name[25], EnumString<IRecord>.name[57]);
        // These two labels and the six blanks after them sit over the data row's five reward
        // points and three totals, eight columns in all.
        Append(builder, EnumString<IRecord>.name[47]);
        Append(builder, EnumString<IRecord>.name[50]);

        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);
        Append(builder, string.Empty);

        return builder.ToString();
    }
    /// <summary>
    /// Columns run as follows: match info (6), batting stats (11), pitching stats (5), reward
    /// points (5), totals (3). Each stat call passes the player's and then the AI's record for the
    /// same stat.
    /// </summary>
    public string GetMatchDataString()
    {
        StringBuilder builder = new StringBuilder(matchType.ToString());                        // 게임 유형

        Append(builder, seasonLevelString);
        Append(builder, matchRound.ToString());                                                 // 시즌 차수
        Append(builder, matchResultString);
        
        Append(builder, myScore.ToString());                                                    // 게임 결과 (플레이어)
        Append(builder, aiScore.ToString());                                                    // 게임 결과 ( AI )

        // On a reward-only entry these record arguments are null, because SetGameResult never ran.
        Append(builder, UnitEnum.PlayerRecord.B_HIT,                        myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_Hit1,                       myBatterRec,    aiBatterRec);
                                                                                                
        Append(builder, UnitEnum.PlayerRecord.B_Hit2,                       myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_Hit3,                       myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_Homerun,                    myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_Balls,                      myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_BallD,                      myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_StealSuccess,               myBatterRec,    aiBatterRec);
                                                                                                
        Append(builder, UnitEnum.PlayerRecord.B_AVG,                        myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_OBP,                        myBatterRec,    aiBatterRec);
        Append(builder, UnitEnum.PlayerRecord.B_SLG,                        myBatterRec,    aiBatterRec);
                                                                                                
        Append(builder, UnitEnum.PlayerRecord.P_PStrikeOut,                 myPitcherRec,   aiPitcherRec);
        Append(builder, UnitEnum.PlayerRecord.P_ERA,                        myPitcherRec,   aiPitcherRec);
                                                                                                
        Append(builder, UnitEnum.PlayerRecord.P_OBA,                        myPitcherRec,   aiPitcherRec);
        Append(builder, UnitEnum.PlayerRecord.P_WHIP,                       myPitcherRec,   aiPitcherRec);
        Append(builder, UnitEnum.PlayerRecord.P_QS,                         myPitcherRec,   aiPitcherRec);
                                                                                                
        // The individual series reward fields are never written; they appear only through
        // seriesTotal below.
        Append(builder, matchPoint.ToString());                                                 // 승패 보상
        Append(builder, activePoint.ToString());                                                // 종료 보상
        Append(builder, additionPoint.ToString());                                              // 추가 보상
        Append(builder, missionPoint.ToString());                                               // 도전과제 달성 보상
        Append(builder, mvpPoint.ToString());                                                   // 경기 MVP

        Append(builder, matchTotal.ToString());                                                 // 게임에서 받는 합
        Append(builder, seriesTotal.ToString());                                                // 시리즈에서 받는 합
        Append(builder, total.ToString());                                                      // 총합

        return builder.ToString();
    }
    #endregion
}
