/*
 * Shows one equipment exchange slot: the reward item, a progress label and bar for the stored
 * points, and a slider that animates from its shown value toward the stored points plus a pending
 * amount. Apply stores the slot data and snaps the slider to the stored points. RefreshAddPoint
 * sets a new pending amount and starts an animation, which LateUpdate advances by a fixed step
 * each frame until it reaches or passes its target. Clicks forward the slot's kind and index
 * through onSelect and onExchange. Apply must run first, because INDEX, KIND, the click handlers
 * and the animation all read exchangeData.
 */
using UnityEngine;
using Unit;

public class EquipExchangeItemUI : UIBase
{
    /// <summary>
    /// Invoked by OnClick_Exchange with (exchangeKind, exchangeIndex); while it is null the click
    /// does nothing.
    /// </summary>
    public System.Action<int, int> onExchange = null;
    public System.Action<int, int> onSelect = null;

    [SerializeField]
    StringUIs unit_Strings;
    [SerializeField]
    GameObject go_SelectBG;
    [SerializeField]
    ItemUnitUI itemUIs;
    [SerializeField]
    UILabel label_ProgressInfo;
    [SerializeField]
    UIProgressBar pb_ExchangePoint;
    [SerializeField]
    UISlider slider_AddPoint;
    [SerializeField]
    UIButton button_Exchange;

    EquipExchangeData exchangeData = null;
    string progressInfo = string.Empty;
    int addPoint = 0;
    /// <summary>
    /// Value the slider currently shows, kept as a float so fractional steps add up across frames;
    /// targetPoint is where the animation stops.
    /// </summary>
    float currPoint = 0;
    float targetPoint = 0;
    float sliderVelocity = 0;
    /// <summary>
    /// Divisor for the step size, so an animation takes about five LateUpdate calls: going from 20
    /// to 70 gives a step of 10 per frame.
    /// </summary>
    float sliderTime = 5;
    bool isChange = false;
    bool isFullCharge = false;
    /// <summary>
    /// True when the latest pending amount is not below the previous one; LateUpdate uses it to
    /// decide which overshoot ends the animation.
    /// </summary>
    bool isIncrease = false;

    /// <summary>
    /// Valid only after Apply has stored data; KIND below likewise.
    /// </summary>
    public int INDEX { get { return exchangeData.exchangeIndex; } }
    public int KIND { get { return exchangeData.exchangeKind; } }

    public override void Init()
    {
        SetStrings();
    }

    public void Apply(EquipExchangeData data, int addPoint)
    {
        // Null input is ignored, and the slot keeps its previous data and display.
        if (data == null)
        {
            return;
        }
        this.exchangeData = data;
        this.addPoint = addPoint;
        // Cleared so SetAddedProgressInfo below takes its reset branch and snaps the slider
        // instead of animating.
        isChange = false;

        if (exchangeData != null)
        {
            if (exchangeData.currPoint >= exchangeData.needPoint)
            {
                isFullCharge = true;
            }
            else
            {
                isFullCharge = false;
            }
            // Here isFullCharge only picks the label format; SetAddedProgressInfo later sets it
            // back to false in its reset branch.
            progressInfo = Manage.Utility.GetStringFormat(isFullCharge == false ? 929309 : 929327, exchangeData.currPoint, exchangeData.needPoint);
            UIUtil.SetLabel(label_ProgressInfo, progressInfo);
        }
        // Bar fraction is stored over needed points, e.g. 30 of 60 gives 0.5.
        pb_ExchangePoint.Set((float)exchangeData.currPoint / (float)exchangeData.needPoint);

        SetStrings();
        SetTypeInfo();
        SetAddedProgressInfo();
        SetExchangeBtnState();
    }

    // 진척도 수정
    public void RefreshAddPoint(int addPoint)
    {
        // An equal amount counts as an increase; going from 10 to 5 sets isIncrease false.
        if (this.addPoint > addPoint)
        {
            this.isIncrease = false;
        }
        else
        {
            this.isIncrease = true;
        }
        this.addPoint = addPoint;
        // Must be set before SetAddedProgressInfo so that it computes a target and a step rather
        // than snapping.
        this.isChange = true;
        SetAddedProgressInfo();
    }

    public void SetSelect(bool isActive)
    {
        UIUtil.SetActive(go_SelectBG, isActive);
    }

    void SetStrings()
    {
        StringUIs.SetLabel(unit_Strings, 0, 929306);    // 이벤트 프로그래스바 라벨.
    }

    void SetTypeInfo()
    {
        if (itemUIs != null)
        {
            itemUIs.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUIs.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
			
			itemUIs.Apply(new ItemUnit(exchangeData.rewardItemID, exchangeData.rewardItemCount), false);
        }
    }

    /// <summary>
    /// 진척도 변경 속도에 맞춰 진척도바 변경.(패킷에서 교환처리후 데이터 변경시 속도에 영향받지 않는 UI 처리위함)
    /// </summary>
    void SetProgressInfo()
    {
        pb_ExchangePoint.Set(exchangeData.GetProgressRate());
    }

    /// <summary>
    /// 추가되는 점수 Update 에서 처리
    /// </summary>
    void SetAddedProgressInfo()
    {
        isFullCharge = false;
        progressInfo = string.Empty;
        // Any running step is discarded here; the change branch recomputes it from the value
        // currently shown.
        sliderVelocity = 0;
        if (isChange == true)
        {
            if (0 < addPoint)
            {
                // With a positive pending amount the target is stored plus pending, and the slot
                // counts as full once that reaches needPoint, e.g. 50 + 20 against 60.
                targetPoint = (exchangeData.currPoint + addPoint);
                if( targetPoint >= exchangeData.needPoint)
                {
                    isFullCharge = true;
                }
            }
            else
            {
                // With zero or negative pending points, fullness depends only on the stored
                // points, and the target is at or below them.
                if (exchangeData.currPoint >= exchangeData.needPoint)
                {
                    isFullCharge = true;
                }
                targetPoint = exchangeData.currPoint + addPoint;
            }
            // The step starts from the shown value, so a refresh in mid-animation continues from
            // where the slider is: shown 40 with target 30 gives -2 per frame.
            sliderVelocity = (targetPoint - currPoint) / sliderTime;
        }
        else
        {
            // Reset path: the shown value jumps to the stored points and the slider fraction is
            // set directly.
            currPoint = (exchangeData.currPoint);
            slider_AddPoint.Set((float)currPoint / (float)exchangeData.needPoint);
        }
    }

    void SetExchangeBtnState()
    {
        bool isActive = false;

        if (exchangeData.currPoint >= exchangeData.needPoint)
        {
            isActive = true;
        }

        UIUtil.SetButtonEnable(button_Exchange, isActive);
    }

    public void OnClick_Select()
    {
        if (onSelect != null)
        {
            this.onSelect(exchangeData.exchangeKind, exchangeData.exchangeIndex);
        }
    }

    public void OnClick_Exchange()
    {
        if (onExchange != null)
        {
            this.onExchange(exchangeData.exchangeKind, exchangeData.exchangeIndex);
        }
    }

    void LateUpdate()
    {
        // While the data's isExchange flag is set, the bar is redrawn every frame from
        // GetProgressRate, apart from the slider animation.
        if (exchangeData != null && exchangeData.isExchange == true)
        {
            SetProgressInfo();
        }

        if (isChange == true)
        {
            // Exact float equality ends the animation only when a step lands exactly on the
            // target; otherwise the overshoot checks below stop it.
            if (targetPoint == currPoint)
            {
                isChange = false;
            }

            if (targetPoint != currPoint)
            {
                currPoint += sliderVelocity;
            }

            if (0 < addPoint)
            {
                // Stops once the shown value passes the target in the direction of the last
                // change, clamping it to the target and zeroing the step.
                if (isIncrease == true && targetPoint < currPoint)
                {
                    currPoint = targetPoint;
                    sliderVelocity = 0;
                    isChange = false;
                }
                else if (isIncrease == false && targetPoint > currPoint)
                {
                    currPoint = targetPoint;
                    sliderVelocity = 0;
                    isChange = false;
                }

                // The label shows the shown value truncated to an int against needPoint.
                progressInfo = Manage.Utility.GetStringFormat(isFullCharge == false ? 929310 : 929327, (int)currPoint, exchangeData.needPoint);
            }
            else
            {
                // For zero or negative pending points, the animation stops and clamps to the
                // stored points once the shown value drops below them.
                if (exchangeData.currPoint > currPoint)
                {
                    currPoint = exchangeData.currPoint;
                    sliderVelocity = 0;
                    isChange = false;
                }
                progressInfo = Manage.Utility.GetStringFormat(isFullCharge == false ? 929309 : 929327, (int)currPoint, exchangeData.needPoint);
            }

            UIUtil.SetLabel(label_ProgressInfo, progressInfo);

            float compPercent = (float)currPoint / (float)exchangeData.needPoint;
            slider_AddPoint.Set(compPercent);
        }
    }
}
