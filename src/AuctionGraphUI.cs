/*
 * Shows a week of auction prices as a line graph, with three gold-per-unit labels, a row of date
 * labels and a target-price text. Apply stores the data and fills all the labels at once. The
 * series itself is created in Update only after the graph's legend exists, so UpdateSeries returns
 * early until then. Update then replays the stored curData, so Apply may run before or after
 * setup. When isMatchDate is true, the graph is drawn flat and the gold labels and description are
 * blanked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AuctionGraphUI : UIBase
{
    public WMG_Series series { get; private set; }
    /// <summary>
    /// Last data passed to Apply. Update replays it after the series exists, and the active-state
    /// helpers read its lst count.
    /// </summary>
    public Auction.WeeklyPrice curData { get; private set; }

    [SerializeField]
    private UILabel[] label_GoldGroup = new UILabel[3];
    [SerializeField]
    private UILabel[] label_DateGroup;
    [SerializeField]
    private UILabel label_GoldDesc;

    [SerializeField]
    private WMG_Axis_Graph  graph;

    /// <summary>
    /// Set once the one-time graph setup in Update has run, so the series is added only once.
    /// </summary>
    private bool bLoad = false;

    public override void Init()
    {
        base.Init();

        SetStaticUI();
    }

    public void SetStaticUI()
    {
        UIUtil.SetLabel(label_GoldDesc, Manage.Utility.GetString(925223));
    }

    /// <summary>
    /// The series may still be null here, in which case UpdateSeries does nothing and Update draws
    /// the data later.
    /// </summary>
    public void Apply ( Auction.WeeklyPrice graphData )
    {
        curData = null;
        curData = graphData;

        UpdateSeries(graphData);

        SetDateGroup(graphData);
        SetGoldGroup(graphData);
        SetGoldCostDesc(graphData);
    }

    void Update()
    {
        // Waits for the graph's legend as the sign that the graph has built itself, then
        // configures it exactly once.
        if ( graph.legend != null && bLoad == false )
        {
            graph.groupsCentered = true;   // This will makes the graph groups centered between gridlines rather than on them. Simulates a bar chart type visualization
            graph.useGroups = true;

            graph.xLabelType = WMG_Axis_Graph.labelTypes.groups;

            series = graph.addSeries();
            series.pointWidthHeight = 5;

            series.dataLabelsEnabled = true;
            series.dataLabelsFontSize = 0.5f;
            series.UseXDistBetweenToSpace = true;
            series.AutoUpdateXDistBetween = true;

            GameObject bannen = GameObjectUtil.FindChildByName(graph.gameObject, "banner_button");
            bannen.SetActive(false);

            bLoad = true;

            // Draws data that Apply delivered before the series existed.
            if (curData != null)
                UpdateSeries(curData);

            series.lineScale = 0.5f;
            series.dataLabelsOffset = new Vector2(0.75f, 10);
        }
    }

    /// <summary>
    /// Rebuilds all seven points and their empty group labels from scratch. The y range runs from
    /// half the peak price to the peak, so a high price of 2000 gives an axis of 1000 to 2000.
    /// </summary>
    private void UpdateSeries(Auction.WeeklyPrice graphData)
    {
        if (series == null)
            return;

        // 경매 그래프 데이터 셋팅.
        int cnt = 0;

        float half = graph.yAxisMaxValue * 0.5f;

        long highValue = 0;
        // The peak comes from the high auction entry when there is one, otherwise from today's
        // price.
        if (graphData.GetHighAuctionInfo() != null)
            highValue = graphData.GetHighAuctionInfo().price;
        else
            highValue = graphData.todayPrice;

        graph.yAxisMaxValue = highValue;

        graph.yAxisMinValue = graph.yAxisMaxValue * 0.5f;

        // Points and groups are cleared together so their counts stay equal at seven.
        series.pointValues.Clear();
        graph.groups.Clear();

        // Flat case: x runs 1 to 7 because cn is incremented before use, each point at today's
        // price.
        if ( graphData.isMatchDate == true )
        {
            int cn = 0;
            long todayVal = graphData.todayPrice;

            while ( cn < 7 )
            {
                series.pointValues.Add(new Vector2(++cn, todayVal));
                graph.groups.Add("");
            }
        }
        else
        {
            DateTime date = graphData.dtPrevDate;

            // 경매에서 주는 날짜.
            int matchDate = date.Year * 10000 + date.Month * 100 + date.Day;
            Auction.WeeklyPrice.DayInfo result = null;

            foreach (var element in graphData.lst)
            {
                if ( element.date == matchDate )
                {
                    result = element;
                    break;
                }
            }

            // Falls back to the middle of the new y range when lst has no entry for that date.
            float tempVal = graph.yAxisMaxValue * 0.5f;
            if ( result != null )
                tempVal = result.price;

            cnt = 0;
            float prevValue = 0f;

            while (cnt < 7)
            {
                // Each of the seven points takes the stored today price when it is positive,
                // otherwise the looked-up or fallback value.
                prevValue = curData.todayPrice;

                float copyVal = 0f;
                if (prevValue > 0f)
                    copyVal = prevValue;
                else
                    copyVal = tempVal;

                series.pointValues.Add(new Vector2(cnt + 1, copyVal));
                graph.groups.Add("");

                cnt++;
            }
        }

        series.pointColor =  Color.green;
        series.lineColor  =  Color.green;
        series.pointWidthHeight = 8;

        // 포인트 라벨 비활성.
        UIUtil.SetActive(series.dataLabelsParent, false);
    }

    // 경매 현황에서 목표가
    private void SetGoldCostDesc(Auction.WeeklyPrice graphData)
    {
        if (graphData == null)
        {
            UIUtil.SetLabel(label_GoldDesc, "[000000]-");
            return;
        }

        // 목표가 라벨
        Auction.WeeklyPrice.DayInfo result = graphData.GetHighAuctionInfo();
        if (result != null)
        {
            if (graphData.todayPrice > result.price)
                UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(result.staticCost)));
            else
                UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(graphData.todayInfo.staticCost)));
        }
        else
        {
            UIUtil.SetLabel(label_GoldDesc, string.Format(Manage.Utility.GetString(925224), Manage.Utility.GetMoneyText(graphData.todayInfo.staticCost)));
        }

        // 데이터가 없을 경우
        if (graphData.isMatchDate == true)
            UIUtil.SetLabel(label_GoldDesc, "[000000]-");
    }

    /// <summary>
    /// Fills the three gold labels with price divided by staticCost. The scaled price is truncated
    /// to long before the division, so todayPrice 1200 with todayStaticCost 100 gives 12, 9 and 7.
    /// </summary>
    private void SetGoldGroup(Auction.WeeklyPrice graphData)
    {
        int cnt = 0;
        ResetLabel(label_GoldGroup);

        // 위
        Auction.WeeklyPrice.DayInfo result = graphData.GetHighAuctionInfo();
        if (result != null)
        {
            UIUtil.SetLabel(label_GoldGroup[cnt++], Manage.Utility.GetMoneyText((long)(result.price * 0.83f) / result.staticCost));
            UIUtil.SetLabel(label_GoldGroup[cnt++], Manage.Utility.GetMoneyText((long)(result.price * 0.66f) / result.staticCost));
            UIUtil.SetLabel(label_GoldGroup[cnt++], Manage.Utility.GetMoneyText(result.price / result.staticCost));
        }

        // The index restarts at zero, so the today-based values below occupy the same three slots.
        cnt = 0;

        // 최신.
        UIUtil.SetLabel(label_GoldGroup[cnt++], Manage.Utility.GetMoneyText(graphData.todayPrice / graphData.todayStaticCost));
        UIUtil.SetLabel(label_GoldGroup[cnt++], Manage.Utility.GetMoneyText((long)(graphData.todayPrice * 0.83f) / graphData.todayStaticCost));
        UIUtil.SetLabel(label_GoldGroup[cnt++], Manage.Utility.GetMoneyText((long)(graphData.todayPrice * 0.66f) / graphData.todayStaticCost));

        // 데이터가 없을 경우
        if ( graphData.isMatchDate == true )
        {
            ResetLabel(label_GoldGroup);
        }
    }

    /// <summary>
    /// Labels run backward from the device's current date, one day per label: index 0 is today,
    /// index 1 the day before, and so on.
    /// </summary>
    private void SetDateGroup(Auction.WeeklyPrice graphData)
    {
        int cnt = 0;
        ResetLabel(label_DateGroup);

        DateTime nowDate = DateTime.Now;

        while ( cnt < label_DateGroup.Length )
        {
            DateTime date = nowDate.AddDays(-cnt);

            // 기준이 되는 날짜.
            int todayDate = date.Year * 10000 + date.Month * 100 + date.Day;
            // A DayInfo with price 0 is built only to read the month and day of that packed
            // integer.
            Auction.WeeklyPrice.DayInfo staticDate = new Auction.WeeklyPrice.DayInfo(todayDate, 0);

            UIUtil.SetLabel(label_DateGroup[cnt], string.Format("{0}/{1}", staticDate.month, staticDate.day));

            cnt++;
        }
    }

    /// <summary>
    /// Shows one line for each pair of neighbouring entries in lst, i.e. count minus one. Any extra
    /// lines are hidden.
    /// </summary>
    private void SetLinesActive()
    {
        List<GameObject> lineObj = series.getLines();
        if (lineObj != null )
        {
            int idx = 0;

            while ( idx < lineObj.Count)
            {
                // 정보 갯수보다 작을 경우
                // 날짜에 맞게 정확하게 들어가지 않을 경우 데이터보다 라인이 더 많을수 있다.
                if (idx < curData.lst.Count - 1)
                    UIUtil.SetActive(lineObj[idx], true);
                else
                    UIUtil.SetActive(lineObj[idx], false);

                idx++;
            }
        }
    }

    /// <summary>
    /// Shows the first lst.Count points and hides the rest. Point 0 is switched on before the loop.
    /// </summary>
    private void SetPointsActive()
    {
        List<GameObject> pointObj = series.getPoints();
        if ( pointObj != null)
        {
            int idx = 0;

            // 세로에 점
            UIUtil.SetActive(pointObj[0], true);

            while ( idx < pointObj.Count )
            {
                // 정보 갯수보다 작을 경우
                if (idx < curData.lst.Count)
                    UIUtil.SetActive(pointObj[idx], true);
                else
                    UIUtil.SetActive(pointObj[idx], false);

                idx++;
            }
        }
    }

    /// <summary>
    /// Blanks every label in the array. A null array is skipped.
    /// </summary>
    private void ResetLabel(UILabel[] labelList)
    {
        if ( labelList != null )
        {
            int idx = 0;

            while (idx < labelList.Length)
            {
                UILabel label = labelList[idx];
                UIUtil.SetLabel(label, "");

                idx++;
            }
        }
    }
}
