/// <summary>
/// One situation row: game mode, count, runner state, score band and ID.
/// </summary>
public class AISituationData
{
    public int id;
    public int mode;
    public BaseRunnerState runnerState;
    public int outCount;
    public int strikeCount;
    public int ballCount;
    public AISituationTBL.ScoreType scoreType;
    public int scoreUnitMin;
    public int scoreUnitMax;
}
