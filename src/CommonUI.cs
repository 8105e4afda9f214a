/*
 * Renders a two-column table of versus-mode battle records, one column for Action mode and one for
 * Simulation mode, plus a column of row captions. Each RateInfoItemUI and RateInfoNameUI cell
 * holds a record type that picks which statistic or caption it shows. VersusRateRecordsInfoUI.Init
 * gives the same type to the same row index across all three arrays. Its Apply overloads then push
 * either two VersusRateInfo objects or one UserVsRankInfo into every cell and refresh the
 * captions. Types must be set by Init or in the inspector before Apply, because each cell formats
 * its value by the type it holds at that moment.
 */
using UnityEngine;
using System;

[Serializable]
public class RateInfoItemUI
{
    // レコードタイプ
    public Versus.eModeRecordType recordType;
    // 各レコード名
    public UILabel label_Record;

    /// <summary>
    ///  レコードタイプを設定
    /// </summary>
    /// <param name="type">レコードタイプ</param>
    public void SetRecordType(Versus.eModeRecordType type)
    {
        this.recordType = type;
    }

    /// <summary>
    ///  対戦レコード情報の適用
    /// </summary>
    /// <param name="rateInfo">レコード情報</param>
    public void Apply(VersusRateInfo rateInfo)
    {
        // rateInfo is not null-checked on this path; when label_Record is set, GetRecordValue
        // reads its fields directly. The SetActionRateInfos and SetSimulRateInfos overloads call
        // this only after their own null check.
        SetValue(rateInfo);
    }

    /// <summary>
    ///  対戦レコード情報値の設定
    /// </summary>
    /// <param name="rateInfo">対戦レコード情報</param>
    private void SetValue(VersusRateInfo rateInfo)
    {
        if (label_Record != null)
        {
            UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
        }
    }

    /// <summary>
    /// レコードの値を取得
    /// </summary>
    /// <param name="rateInfo">対戦レコード情報</param>
    /// <returns>対戦レコード表示値</returns>
    private string GetRecordValue(VersusRateInfo rateInfo)
    {
        // Counts and ranks go through Manage.Utility.GetMoneyText, while Rate alone is a fixed
        // two-decimal number. Any type not listed falls through to an empty string.
        switch (this.recordType)
        {
            case Versus.eModeRecordType.PrevRank:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.prevRankUser);
                }
            case Versus.eModeRecordType.NowRank:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.currRankUser);
                }
            case Versus.eModeRecordType.Rate:
                {
                    // f2 keeps exactly two decimals in the current culture, so a winRate of 0.5
                    // shows as 0.50 and 0.6667 as 0.67.
                    return rateInfo.winRate.ToString("f2");
                }
            case Versus.eModeRecordType.Win:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.nWinCount);
                }
            case Versus.eModeRecordType.Lose:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.nLoseCount);
                }
            case Versus.eModeRecordType.Draw:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.nDrawCount);
                }
            case Versus.eModeRecordType.NowSuccessiveCount:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.nNowSuccessiveCount);
                }
            case Versus.eModeRecordType.MaxSuccessiveCoun:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.nMaxSuccessiveCount);
                }
            case Versus.eModeRecordType.RankPoint:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.currSeasonCurrPoint);
                }
        }

        return "";
    }

    /// <summary>
    ///  行動力対戦ランク情報の適用
    /// </summary>
    /// <param name="vsRankInfo">対戦レコード情報</param>
    public void Apply(VsModeRankInfo vsRankInfo)
    {
        // Unlike the VersusRateInfo overload, a null record is accepted here: the label then shows
        // a placeholder.
        if (label_Record != null)
        {
            if (vsRankInfo != null)
            {
                UIUtil.SetLabel(label_Record, GetRecordValue(vsRankInfo));
            }
            else
            {
                // The placeholder depends on the row: the Rate row gets a single dash and every
                // other row two dashes, so a Win cell with no rank info reads --.
                UIUtil.SetLabel(label_Record, (recordType == Versus.eModeRecordType.Rate ? "-" : "--"));
            }
        }
    }

    /// <summary>
    ///  対戦レコード情報値の設定
    /// </summary>
    /// <param name="rateInfo">対戦レコード情報</param>
    private void SetValue(VsModeRankInfo rateInfo)
    {
        if (label_Record != null)
        {
            UIUtil.SetLabel(label_Record, GetRecordValue(rateInfo));
        }
    }

    /// <summary>
    /// レコードの値を取得
    /// </summary>
    /// <param name="rateInfo">対戦レコード情報</param>
    /// <returns>対戦レコード表示値</returns>
    private string GetRecordValue(VsModeRankInfo rateInfo)
    {
        // Maps the same record types onto VsModeRankInfo's own fields. NowRank and
        // NowSuccessiveCount always show a dash, as does any unlisted type, which differs from the
        // empty string of the VersusRateInfo mapping.
        switch (this.recordType)
        {
            case Versus.eModeRecordType.PrevRank:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.lastRanking);
                }
            case Versus.eModeRecordType.NowRank:
                {
                    return "-";
                }
            case Versus.eModeRecordType.Rate:
                {
                    return rateInfo.winRate.ToString("f2");
                }
            case Versus.eModeRecordType.Win:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.winCount);
                }
            case Versus.eModeRecordType.Lose:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.loseCount);
                }
            case Versus.eModeRecordType.Draw:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.drawCount);
                }
            case Versus.eModeRecordType.NowSuccessiveCount:
                {
                    return "-";
                }
            case Versus.eModeRecordType.MaxSuccessiveCoun:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.maxWinContinue);
                }
            case Versus.eModeRecordType.RankPoint:
                {
                    return Manage.Utility.GetMoneyText(rateInfo.rankPoint);
                }
        }

        return "-";
    }
}

[Serializable]
public class RateInfoNameUI
{
    // レコードタイプ
    public Versus.eModeRecordType recordType;
    // 各レコード名
    public UILabel label_RecordName;

    /// <summary>
    ///  レコード名を適用
    /// </summary>
    public void Apply()
    {
        SetRecordName();
    }

    /// <summary>
    ///  レコードタイプを設定
    /// </summary>
    /// <param name="type">レコードタイプ</param>
    public void SetRecordType(Versus.eModeRecordType type)
    {
        this.recordType = type;
    }

    /// <summary>
    ///  ラベルにレコード名を設定
    /// </summary>
    private void SetRecordName()
    {
        if (label_RecordName != null)
        {
            UIUtil.SetLabel(label_RecordName, GetRecordName());
        }
    }

    /// <summary>
    /// レコード名を取得
    /// </summary>
    /// <returns>レコード名文字列</returns>
    private string GetRecordName()
    {
        // Each listed record type has its own string ID; an unlisted type yields an empty caption.
        switch (this.recordType)
        {
            case Versus.eModeRecordType.PrevRank:
                {
                    return Manage.Utility.GetString(913015);
                }
            case Versus.eModeRecordType.NowRank:
                {
                    return Manage.Utility.GetString(913014);
                }
            case Versus.eModeRecordType.Rate:
                {
                    return Manage.Utility.GetString(913019);
                }
            case Versus.eModeRecordType.Win:
                {
                    return Manage.Utility.GetString(913016);
                }
            case Versus.eModeRecordType.Lose:
                {
                    return Manage.Utility.GetString(913017);
                }
            case Versus.eModeRecordType.Draw:
                {
                    return Manage.Utility.GetString(913018);
                }
            case Versus.eModeRecordType.NowSuccessiveCount:
                {
                    return Manage.Utility.GetString(913020);
                }
            case Versus.eModeRecordType.MaxSuccessiveCoun:
                {
                    return Manage.Utility.GetString(913021);
                }
            case Versus.eModeRecordType.RankPoint:
                {
                    return Manage.Utility.GetString(913013);
                }
        }

        return "";
    }
}

/// <summary>
/// Owns three parallel arrays in which index i is the same table row in each, which is why record
/// types are set by index across all of them at once.
/// </summary>
public class VersusRateRecordsInfoUI : UIBase
{
    #region Variables
    // ActionPoint対戦レコードアイテムUI
    [SerializeField]
    private RateInfoItemUI[] uiActionRateInfos = null;
    // Simul対戦レコードアイテムUI
    [SerializeField]
    private RateInfoItemUI[] uiSimulRateInfos = null;
    // レコード名アイテムUI
    [SerializeField]
    private RateInfoNameUI[] uiRateInfoNames = null;
    #endregion // Variables

    #region Methods
    /// <summary>
    ///  初期化
    /// </summary>
    public void Init()
    {
        // Rows are filled in display order from index 0 to 6, so row 0 gets the max streak and row
        // 6 the win rate. NowRank and NowSuccessiveCount are not placed in any row here.
        int nCount = 0;

        SetRateRecordType(nCount++, Versus.eModeRecordType.MaxSuccessiveCoun); // 最高連勝数
        SetRateRecordType(nCount++, Versus.eModeRecordType.PrevRank); // 前々回順位
        SetRateRecordType(nCount++, Versus.eModeRecordType.RankPoint); // ランクポイント
        SetRateRecordType(nCount++, Versus.eModeRecordType.Win); // 勝数
        SetRateRecordType(nCount++, Versus.eModeRecordType.Lose); // 敗数
        SetRateRecordType(nCount++, Versus.eModeRecordType.Draw); // 引分数
        SetRateRecordType(nCount++, Versus.eModeRecordType.Rate); // 勝率
    }

    /// <summary>
    ///  対戦記録情報表示／登録を行います
    /// </summary>
    /// <param name="actionRateInfo">格闘対戦レート情報</param>
    /// <param name="simulRateInfo">シミュ対戦レート情報</param>
    public void Apply(VersusRateInfo actionRateInfo, VersusRateInfo simulRateInfo)
    {
        // Each column is filled on its own: a null record for one mode leaves that column's labels
        // as they were, while the other column and the captions still update.
        SetActionRateInfos(actionRateInfo);
        SetSimulRateInfos(simulRateInfo);
        SetRateInfoNames();
    }

    /// <summary>
    ///  対戦記録情報表示／登録を行います
    /// </summary>
    /// <param name="userVsRank">ユーザー対戦ランク情報</param>
    public void Apply(UserVsRankInfo userVsRank)
    {
        // GetModeRankInfo is asked once per mode, and the argument type selects the VsModeRankInfo
        // overloads below. A null result for a mode therefore leaves its column unchanged.
        SetActionRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Action));
        SetSimulRateInfos(userVsRank.GetModeRankInfo(Versus.eModeType.Simulation));
        SetRateInfoNames();
    }

    /// <summary>
    ///  各レコードのレコードタイプ設定
    /// </summary>
    /// <param name="index">表示Index</param>
    /// <param name="type">対象レコードタイプ</param>
    public void SetRateRecordType(int index, Versus.eModeRecordType type)
    {
        // 格闘対戦
        if(uiActionRateInfos != null)
        {
            // An out-of-range index is ignored per array, so arrays of different lengths are
            // allowed: with five simul cells, Init's sixth and seventh calls still set the action
            // and caption rows.
            if (index < uiActionRateInfos.Length)
            {
                uiActionRateInfos[index].SetRecordType(type);
            }
        }
        // シミュ対戦
        if (uiSimulRateInfos != null)
        {
            if (index < uiSimulRateInfos.Length)
            {
                uiSimulRateInfos[index].SetRecordType(type);
            }
        }
        // レコード名
        if (uiRateInfoNames != null)
        {
            if (index < uiRateInfoNames.Length)
            {
                uiRateInfoNames[index].SetRecordType(type);
            }
        }
    }

    /// <summary>
    ///  格闘対戦レコード表示情報適用
    /// </summary>
    /// <param name="rateInfo">レコード情報</param>
    private void SetActionRateInfos(VersusRateInfo rateInfo)
    {
        // Every cell in the column receives the same record object, and each picks its own field
        // according to its recordType.
        if (rateInfo != null)
        {
            if (uiActionRateInfos != null)
            {
                RateInfoItemUI item;
                for (int nCount = 0; nCount < uiActionRateInfos.Length; nCount++)
                {
                    item = uiActionRateInfos[nCount];
                    item.Apply(rateInfo);
                }
            }
        }
    }

    /// <summary>
    ///  シミュ対戦レコード表示情報適用
    /// </summary>
    /// <param name="rateInfo">レコード情報</param>
    private void SetSimulRateInfos(VersusRateInfo rateInfo)
    {
        if (rateInfo != null)
        {
            if (uiSimulRateInfos != null)
            {
                RateInfoItemUI item;
                for (int nCount = 0; nCount < uiSimulRateInfos.Length; nCount++)
                {
                    item = uiSimulRateInfos[nCount];
                    item.Apply(rateInfo);
                }
            }
        }
    }

    /// <summary>
    ///  格闘対戦レコード表示情報適用
    /// </summary>
    /// <param name="rateInfo">レコード情報</param>
    private void SetActionRateInfos(VsModeRankInfo rateInfo)
    {
        // Same loop as the VersusRateInfo version; overload resolution on the argument type
        // decides which RateInfoItemUI.Apply, and so which field mapping, runs.
        if (rateInfo != null)
        {
            if (uiActionRateInfos != null)
            {
                RateInfoItemUI item;
                for (int nCount = 0; nCount < uiActionRateInfos.Length; nCount++)
                {
                    item = uiActionRateInfos[nCount];
                    item.Apply(rateInfo);
                }
            }
        }
    }

    /// <summary>
    ///  シミュ対戦レコード表示情報適用
    /// </summary>
    /// <param name="rateInfo">レコード情報</param>
    private void SetSimulRateInfos(VsModeRankInfo rateInfo)
    {
        if (rateInfo != null)
        {
            if (uiSimulRateInfos != null)
            {
                RateInfoItemUI item;
                for (int nCount = 0; nCount < uiSimulRateInfos.Length; nCount++)
                {
                    item = uiSimulRateInfos[nCount];
                    item.Apply(rateInfo);
                }
            }
        }
    }

    /// <summary>
    ///  レコード名の情報を設定
    /// </summary>
    private void SetRateInfoNames()
    {
        // Captions depend only on record types, not on record data. Refreshing them on every Apply
        // makes changes made through SetRateRecordType show up.
        if(uiRateInfoNames != null)
        {
            RateInfoNameUI item;
            for (int nCount = 0; nCount < uiRateInfoNames.Length; nCount++)
            {
                item = uiRateInfoNames[nCount];

                item.Apply();
            }
        }
    }
    #endregion // Methods
}
