/*
 * Shows the player's progress in a home-run derby: one scroll item per home-run reward step, plus
 * labels for the current and best distance. The list is built once in Init. After that, OnEnter
 * drives it from the match state machine. Entering PitchAndSteal refreshes which steps count as
 * received and shows the completion and rematch markers. It also sets isResetPos, so the following
 * LateUpdate scrolls the qualifying items into view. The accumulated home-run total is the derby's
 * stored count, plus the user player's count for the current round unless it is a draw round.
 */
using Manage;
using Match;
using Unit;
using UnityEngine;
using Utility = Manage.Utility;

/// <summary>
/// Acts as a game-state UI, so its visibility follows the match state rather than being shown or
/// hidden directly.
/// </summary>
public class HRDerbyRewardUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    private UILabel label_DistanceInfo;

    [SerializeField]
    private ScrollViewUI uiScrollView;

    [SerializeField]
    private GameObject gameObject_RewardComplete;

    [SerializeField]
    private GameObject gameObject_Rematch;

    /// <summary>
    /// In a draw round the user's running count is left out of the total and the completion marker
    /// stays hidden, while the rematch object is shown.
    /// </summary>
    private bool isDrawRound
    {
        get { return hrDerby.info.isDrawRound; }
    }

    //---------------------------------------------------
    // ResetPos
    //---------------------------------------------------
    private bool isResetPos { get; set; }

    /// <summary>
    /// Items are created with a count of 0, so only steps whose number is 0 or below start out
    /// flagged as reached; later refreshes fix up the received state.
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetStaticUI();
        AddRewardList(0);
    }

    public void Refresh()
    {
        // Without a player round nothing is refreshed, including the rematch object.
        HRDerbyRound userPlayRound = dataMgr.hrDerby.GetPlayerRound();
        if (userPlayRound == null)
            return;

        HRDerbyPlayerEx userPlayer = userPlayRound.GetUserPlayer();
        if (userPlayer != null)
        {
            // For example, a stored count of 12 and a round count of 3 gives 15 normally, but 12
            // in a draw round.
            int accHrCount = hrDerby.info.homerunCount;

            //진행중인 홈런횟수를 더한다
            if (!isDrawRound)
                accHrCount += userPlayer.totalCount;

            RefreshRewardList(accHrCount);

            RefreshDistRecord(userPlayer.curDistance, userPlayer.maxDistance);
        }

        //재대결 갯수 출력
        UIUtil.SetActive(gameObject_Rematch, isDrawRound);
        UIUtil.MarkAsChanged(this);
    }

    /// <summary>
    /// Repositioning runs at most once per request, because the flag is cleared right after use.
    /// </summary>
    public void LateUpdate()
    {
        if (isResetPos)
        {
            RepositionRewardList();
            isResetPos = false;
        }
    }

    private void SetStaticUI()
    {
        //--------------------------
        // Static String 렌더링
        //--------------------------
        UIUtil.SetLabel(transform, Info.TB.GetStr(_.S910130_), 910130);
        UIUtil.SetLabel(transform, Info.TB.GetStr(_.S910094_), 910094);
        UIUtil.SetLabel(transform, Info.TB.GetStr(_.S910123_), 910123);
        UIUtil.SetLabel(transform, Info.TB.GetStr(_.S910124_), 910124);
    }

    private void RefreshDistRecord(float currDist, float bestDist)
    {
        // The float distances are cast to int, which truncates them, so 123.9 shows as 123.
        string strCurrDist = Manage.Utility.GetStringFormat(910109, (int)(currDist));
        string strBestDist = Manage.Utility.GetStringFormat(910109, (int)(bestDist));

        UIUtil.SetLabel(label_DistanceInfo, string.Format(Info.TB.GetStr(_.S910129_), strCurrDist, strBestDist));
    }

    private void RefreshRewardList(int accHrCount)
    {
        if (uiScrollView == null)
            return;

        UpdateRewardList(accHrCount);

        // Hidden first so that it stays off in a draw round, with an empty list, or when the last
        // item has no reward component.
        UIUtil.SetActive(gameObject_RewardComplete, false);

        if (hrDerby.info.isDrawRound)
            return;

        //보상을 받았는지
        HRDerbyRewardItemUI item;
        // The last entry is the item added for the final step of the reward table, so its received
        // state decides the completion marker.
        if (uiScrollView.Count > 0)
        {
            GameObject lastItem = uiScrollView.list[uiScrollView.Count - 1];
            if (lastItem != null)
                item = lastItem.GetComponent<HRDerbyRewardItemUI>();
            else
                item = null;

            if (item != null)
                UIUtil.SetActive(gameObject_RewardComplete, item.isRecv);
        }
    }

    private void RepositionRewardList()
    {
        // Recomputes the total with the same rule as Refresh; with no user player it stays 0 and
        // nothing moves.
        int accHrCount = 0;

        HRDerbyRound userPlayRound = dataMgr.hrDerby.GetPlayerRound();

        HRDerbyPlayerEx userPlayer = null;
        if (userPlayRound != null)
            userPlayer = userPlayRound.GetUserPlayer();

        if (userPlayer != null)
        {
            accHrCount = hrDerby.info.homerunCount;
            if (!isDrawRound)
                accHrCount += userPlayer.totalCount;
        }

        bool isAtive = false;
        if (accHrCount > 0)
        {
            for (int i = 0; i < uiScrollView.Count; i++)
            {
                GameObject itemObj = uiScrollView.list[i];
                if (itemObj == null)
                    continue;

                HRDerbyRewardItemUI item = itemObj.GetComponent<HRDerbyRewardItemUI>();
                if (item == null)
                    continue;

                // With a total of 7 and steps at 5, 10 and 15, only the 5 item qualifies and is
                // centred, unless it has already moved.
                if (item.hrCount <= accHrCount)
                {
                    isAtive = true;

                    if (!item.isMove)
                        item.MoveCenter();
                }
            }
        }

        // The scroll view is reset only when at least one item qualified.
        if (isAtive)
            uiScrollView.ResetPosition();
    }

    //---------------------------------------------------
    // [RewardList]스크롤 오브젝트 초기위치 생성
    //---------------------------------------------------
    private void AddRewardList(int accHrCount)
    {
        // If the mode info or the season's reward table is missing, the list stays empty.
        SeasonModeInfo gameMode = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        if (gameMode == null)
            return;

        SeasonHomerunNumberRewards numberRewards = SeasonHomerunNumberRewardTBL.GetData(gameMode.seasonLevel);
        if (numberRewards == null)
            return;

        int i = 0;
        for (i = 0; i < numberRewards.rewards.Count; i++)
        {
            SeasonHomerunNumberRewards.RewardStep step = numberRewards.rewards[i];
            if (step == null)
                continue;

            HRDerbyRewardItemUI item = uiScrollView.AddItem<HRDerbyRewardItemUI>();
            if (item == null)
                continue;

            bool isLastInx = (i > 1 ? true : false);

            //라운드 제한을 인지해야 한다.
            bool isLimitStep = (step.number > accHrCount ? false : true);

            // isLimitStep is true when the step number is at most the count: with a count of 0, a
            // step of 5 gives false.
            item.Apply(step.number, step.itemID, step.itemValue, isLastInx, isLimitStep);
            item.Init();
        }
    }
    
    //---------------------------------------------------
    // [RewardList]스크롤 초기위치 갱신
    //---------------------------------------------------
    private void UpdateRewardList(int accHrCount)
    {
        // Keeps each item's received state in both directions: received items that no longer
        // qualify are cancelled, and unreceived items that now qualify are marked received.
        foreach (var obj in uiScrollView.list)
        {
            var item = obj.GetComponent<HRDerbyRewardItemUI>();
            if (item == null)
                continue;

            if (item.isRecv)
            {
                if (item.IsAbleRecv(accHrCount) == false)
                    item.OnRecvCancle();

                continue;
            }

            //이벤트 구동계산은 홈런횟수로 계산한다.
            if (item.IsAbleRecv(accHrCount) == false)
                continue;

            item.OnRecv();
        }
    }

    //---------------------------------------------------

    //---------------------------------------------------
    // GameState
    //---------------------------------------------------
    public GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    public HRDerby hrDerby { get { return dataMgr.hrDerby; } }
    
    /// <summary>
    /// The visibility is set first, and isActive then reflects it; only PitchAndSteal triggers a
    /// refresh and the deferred reposition.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        //플레이 상태가 아니면 끊는다.
        if (isActive == false)
            return;

        if (state == StateType.PitchAndSteal)
        {
            Refresh();

            //상태 변화주시의 리피치일 경우,
            isResetPos = true;
        }
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// The listed states turn the panel on and every other state turns it off; the result goes to
    /// the bool overload.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;

        //상태 On 케이스
        switch (state)
        {
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
            case StateType.HomeRun:
            case StateType.Score:
                isActive = true;
                break;
        }

        SetActive(isActive);
    }
}
