/*
 * Holds one play style's settings, including per-grade probabilities and an item reward.
 */
using System.Collections.Generic;

public class PlayStyleData
{
	public int			UID = 0;
	public byte			styleID;
	public int			styleIdx = 0;
	public Dictionary<int, double> dicProb;	// int : Grade, double : 확률
	public int			itemUID = 0;
	public int			itemVal	= 0;
}
