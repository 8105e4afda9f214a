/// <summary>
/// Holds one versus-mode record; winRate divides wins by wins plus losses, leaving draws out, e.g.
/// 3 wins and 1 loss give 0.75, and no decisive games give 0.
/// </summary>
public class VsModeRankInfo
{
    public Versus.eModeType modeType;
    public int rankPoint;
    public int winCount;
    public int loseCount;
    public int drawCount;
    public int maxWinContinue;
    public int lastRanking;


    public VsModeRankInfo()
    {

    }
    
    public float winRate
    {
        get
        {
            int gameCount = winCount + loseCount;
            if (gameCount <= 0)
                return 0f;

            return (float)this.winCount / (float)gameCount;
        }
    }

}
