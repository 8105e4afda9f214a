/*
 * Holds one mission package's state: the goods record, the player's purchase progress, its step
 * rows and its definition row. CompareData orders packages for display, putting unfinished ones
 * first, then purchased before unpurchased, then lower goods order first.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class PackagePurchaseData
{
    public int nMissionProductUID;
    public int nCurrentAchievementCount;
    /// <summary>
    /// Number of steps whose reward has been received; isCompletedMission compares it with the step
    /// count.
    /// </summary>
    public byte btCurrentRecvCount;
    /// <summary>
    /// Cleared by replacing it with a new timer, so the object a caller held before Clear no longer
    /// tracks this package.
    /// </summary>
    public ExpireTimer expireTime;
    public bool isPurchased;

    public PackagePurchaseData()
    {
        nMissionProductUID = 0;
        nCurrentAchievementCount = 0;
        btCurrentRecvCount = 0;
        this.expireTime = new ExpireTimer();
        isPurchased = false;
    }

    public void Clear()
    {
        nMissionProductUID = 0;
        nCurrentAchievementCount = 0;
        btCurrentRecvCount = 0;
        expireTime = new ExpireTimer();
        isPurchased = false;
    }
}

public class MissionPackageData
{
    public GoodsData goodsData;
    public PackagePurchaseData purchaseData;
    public List<ShopDirectListData> lstTBLData;
    public ShopDirectDefineData defineTBLData;

    public MissionPackageData()
    {        
        goodsData = new GoodsData();
        purchaseData = new PackagePurchaseData();
        lstTBLData = new List<ShopDirectListData>();
        defineTBLData = null;
    }

    /// <summary>
    /// Zero while no definition row is attached, which never equals a real package ID looked up
    /// elsewhere.
    /// </summary>
    public int UID
    {
        get { return defineTBLData != null ? defineTBLData.packageUID : 0; }
    }

    /// <summary>
    /// True once every step reward is received; a package with no steps and nothing received also
    /// counts as completed.
    /// </summary>
    public bool isCompletedMission
    {
        get { return lstTBLData.Count == purchaseData.btCurrentRecvCount; }
    }

    /// <summary>
    /// If either side lacks purchase or goods data the pair compares equal. Example: an unfinished
    /// package sorts before a finished one whatever their order values; two unfinished packages
    /// with only the left purchased return -1.
    /// </summary>
    public static int CompareData(MissionPackageData left, MissionPackageData right)
    {
        if (left.purchaseData != null)
        {
            if (right.purchaseData != null)
            {
                if (left.goodsData != null)
                {
                    if (right.goodsData != null)
                    {
                        if ((!left.isCompletedMission && right.isCompletedMission) || (left.isCompletedMission && !right.isCompletedMission))
                        {
                            return left.isCompletedMission ? 1 : -1;
                        }

                        if ((left.purchaseData.isPurchased && !right.purchaseData.isPurchased) || (!left.purchaseData.isPurchased && right.purchaseData.isPurchased))
                        {
                            return left.purchaseData.isPurchased ? -1 : 1;
                        }

                        return left.goodsData.order < right.goodsData.order ? -1 : left.goodsData.order > right.goodsData.order ? 1 : 0;
                    }
                }
            }
        }

        return 0;
    }
}
