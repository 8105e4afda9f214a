/*
 * Stores one rank-up step row; GetRate divides rankupBaseProb by a million, so 250000 gives 0.25.
 */
using UnityEngine;

public class ManageRankUpStepData
{
    public int rankupStep;
    public byte matEnchantMin;
    public int matOverallGap;
    public byte matStaffRankMin;
    public int rankupBaseProb;

    public decimal GetRate()
    {
        return (decimal)rankupBaseProb / 1000000;
    }
}
