using UnityEngine;

/// <summary>
/// Baseball figures computed from the counted records of a batter or pitcher. A figure whose
/// divisor is zero is 0.
/// </summary>
public static class RecordCalc
{
	/// <summary>At-bats: plate appearances less sacrifices, walks and hit-by-pitches.</summary>
	public static int AB(int bat, int sacrificeHit, int balls, int ballD)
	{
		return Mathf.Max(0, bat - sacrificeHit - balls - ballD);
	}

	/// <summary>Hits: singles, doubles, triples and home runs.</summary>
	public static int HIT(int hit1, int hit2, int hit3, int homerun)
	{
		return hit1 + hit2 + hit3 + homerun;
	}

	/// <summary>Bases on balls and hit-by-pitches together.</summary>
	public static ushort BSD(int balls, int ballD)
	{
		return (ushort)Mathf.Clamp(balls + ballD, 0, ushort.MaxValue);
	}

	/// <summary>Batting average: hits per at-bat.</summary>
	public static float AVG(int hit, int ab)
	{
		return (ab <= 0) ? 0f : (float)hit / ab;
	}

	/// <summary>On-base percentage: (H + BB + HBP) / (AB + BB + HBP + SF).</summary>
	public static float OBP(int hit, int ab, int balls, int ballD, int sacrificeHit)
	{
		int div = ab + balls + ballD + sacrificeHit;
		return (div <= 0) ? 0f : (float)(hit + balls + ballD) / div;
	}

	/// <summary>Slugging: total bases per at-bat (a double adds one base, a triple two, a home run three).</summary>
	public static float SLG(int hit, int ab, int hit2, int hit3, int homerun)
	{
		int totalBases = hit + hit2 + 2 * hit3 + 3 * homerun;
		return (ab <= 0) ? 0f : (float)totalBases / ab;
	}

	/// <summary>On-base plus slugging.</summary>
	public static float OPS(float obp, float slg)
	{
		return obp + slg;
	}

	/// <summary>Innings pitched from outs: 20 outs are 6.67.</summary>
	public static float Inning(int outs)
	{
		return outs / 3f;
	}

	/// <summary>Innings pitched as whole innings and thirds: 20 outs read "6 2/3".</summary>
	public static string InningString(int outs)
	{
		int whole = outs / 3;
		int third = outs % 3;
		return (third == 0) ? whole.ToString() : string.Format("{0} {1}/3", whole, third);
	}

	/// <summary>Earned run average: runs per nine innings.</summary>
	public static float ERA(int game, int runs, int outs)
	{
		float inning = Inning(outs);
		return (inning <= 0f) ? 0f : runs * 9f / inning;
	}

	/// <summary>Opponents' batting average: hits allowed per batter faced.</summary>
	public static float OBA(int hits, int opponentBat)
	{
		return (opponentBat <= 0) ? 0f : (float)hits / opponentBat;
	}

	/// <summary>Walks plus hits per inning pitched.</summary>
	public static float WHIP(int game, int balls, int hits, float inning)
	{
		return (inning <= 0f) ? 0f : (balls + hits) / inning;
	}
}
