/*
 * Maps an NGUI slider's 0–1 position onto an integer range and shows the chosen integer in a
 * label. Setting stores the range, sizes the slider steps, places the thumb and enables or
 * disables the controls. ApplySlider and the Max, Middle and Min buttons move the thumb and
 * refresh the label. Initialize must run first so that slider changes refresh the label and the
 * end of a drag hands the integer to onFinish. CurrValue and GetCurrSliderValue read the position
 * back as an integer or as the raw rate.
 */
using UnityEngine;

namespace Unit {
    public class SliderSelectUI : MonoBehaviour {
        /// <summary>
        /// Receives the integer value the slider was dragged to.
        /// </summary>
        public delegate void dgOnSlicerFinish (int index);

        public SliderSelectUI.dgOnSlicerFinish onFinish;

        [SerializeField]
        private UISlider slider_Value;

        [SerializeField]
        private UILabel label_Value;

        [SerializeField]
        private UIButton button_Max;

        [SerializeField]
        private UIButton button_Middle;

        [SerializeField]
        private UIButton button_Min;

        /// <summary>
        /// Set only by Setting, which swaps the pair when given in reverse, so after Setting
        /// minValue never exceeds maxValue and gapValue is not negative.
        /// </summary>
        public int maxValue{ get; private set;}

        public int minValue{ get; private set;}

        public int gapValue{  get { return this.maxValue - this.minValue;} }

        public void Initialize()
        {
            if (this.slider_Value != null)
            {
                // Clearing first keeps repeated Initialize calls from adding the label handler
                // more than once.
                this.slider_Value.onChange.Clear ();
                EventDelegate.Add (this.slider_Value.onChange, new EventDelegate.Callback (this.MoveSliderApplyLabel));
                this.slider_Value.onDragFinished = new UIProgressBar.OnDragFinished (this.OnCurrValue);
            }
        }

        /// <summary>
        /// Converts value to a rate within the range, e.g. max 10, min 0, value 4 gives 0.4; an
        /// empty range uses 1.
        /// </summary>
        public bool Setting(int max, int min, int value)
        {
            float rate = 1.0f;

            if (max != min)
                rate = (float)(value - min) / (float)(max - min);

            return this.Setting (max, min, rate);
        }

        public bool Setting(int max, int min, float rate)
        {
            this.maxValue = max;
            this.minValue = min;

            if (this.maxValue < this.minValue) 
            {
                int temp = this.maxValue;
                this.maxValue = this.minValue;
                this.minValue = temp;
            }

            this.SetSliderSteps (this.gapValue);

            this.ApplySlider (rate);

            // A one-value range returns false and disables the slider and buttons.
            bool isEnabled = ( this.maxValue != this.minValue );

            this.SetEnableUI (isEnabled);
            return isEnabled;
        }

        void SetEnableUI(bool value)
        {
            BoxCollider collider = this.slider_Value.GetComponent<BoxCollider> ();

            if (null != collider)
                collider.enabled = value;

            BoxCollider collider_btn = this.slider_Value.GetComponent<BoxCollider> ();

            if (null != collider_btn)
                collider_btn.enabled = value;

            UIUtil.SetEnable (this.button_Middle, value);
            UIUtil.SetEnable (this.button_Min, value);

            // With a gap of one the thumb at 0.5 gives min plus 0.5, which truncates to min, so
            // Middle stays off even when the rest is enabled.
            if( 1 == this.gapValue)
                UIUtil.SetEnable (this.button_Middle, false);

            UIUtil.SetEnable(this.button_Max, value);
        }

        private void SetSliderSteps(int gap)
        {
            // One step per integer, e.g. a gap of 20 gives 21 positions; gaps below 10 use 0
            // instead, which NGUI treats as continuous.
            this.slider_Value.numberOfSteps = gap + 1;

            if (gap < 10)
                this.slider_Value.numberOfSteps = 0;
        }

        public void ApplySlider(float sliderValue)
        {
            this.slider_Value.value = sliderValue;
            this.MoveSliderApplyLabel ();
        }


        /// <summary>
        /// Scales the rate by the gap, adds min, then truncates, e.g. min 5, max 15, rate 0.37
        /// gives 8.7, returned as 8. With a gap of one, rates at or beyond either end are raised by
        /// 0.5 first, so 0 gives min plus 0.5 and truncates to min.
        /// </summary>
        private int CalculateValue(float sliderValue)
        {
            if (this.gapValue == 1)
            {
                if (sliderValue <= 0)
                    sliderValue += 0.5f;
                else if (sliderValue >= 1)
                    sliderValue += 0.5f;
            }

            float realValue = this.gapValue * sliderValue + minValue;
            return (int)realValue;
        }

        public void MoveSliderApplyLabel()
        {
            UIUtil.SetLabel (this.label_Value, this.CalculateValue (this.slider_Value.value), null);
        }

        public void OnClickMaxButton()
        {
            this.ApplySlider (1.0f);
        }
        public void OnClickMiddleButton()
        {
            this.ApplySlider (0.5f);
        }
        public void OnClickMinButton()
        {
            this.ApplySlider (0.0f);
        }

        /// <summary>
        /// Bound to drag end in Initialize; the buttons move the thumb but never call onFinish.
        /// </summary>
        public void OnCurrValue()
        {
            if (this.onFinish != null)
                this.onFinish( this.CalculateValue( this.slider_Value.value ) );
        }

        public int CurrValue()
        {
            return this.CalculateValue( this.slider_Value.value );
        }

        public int CurrValue(float sliderValue)
        {
            return this.CalculateValue( sliderValue );
        }

        public float GetCurrSliderValue()
        {
            return this.slider_Value.value;
        }
    }
}
