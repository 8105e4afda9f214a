/*
 * Animates a float from a start value to an end value over a real-time duration and reports the
 * values through callbacks. Play sets the range and speed, then each Update advances a 0 to 1
 * progress and interpolates. When progress reaches 1 or the value equals endValue, Stop runs and
 * onFinish gets the final value; otherwise onPlaying gets the current value.
 */
using UnityEngine;
using System;
using UnityEngine;

namespace Unit
{
	public class TweenValue : MonoBehaviour
	{
		  #region fields
		  #region properties
		  public float timeValue { get; private set; }
		  public float startValue { get; private set; }
		  public float endValue { get; private set; }
		  public float deltaValue { get; private set; }
		  public bool isPlaying { get; private set; }
		  public Action<float> onPlaying { get; set; }
		  public Action<float> onFinish { get; set; }
		  #endregion
		  #endregion

		  #region callback
		  public void Update()
		  {
				if (false == isPlaying)
                    return;
				// Using the unscaled delta ignores the game's time scaling, so the tween follows real
				// time. With a 2 s tween at 60 fps, each frame adds about 0.0167 * 0.5 ≈ 0.0083.
				deltaValue += Time.unscaledDeltaTime * timeValue;
				// Capping progress at 1 makes the finishing frame yield exactly endValue.
				deltaValue = Mathf.Min(deltaValue, 1.0f);
				var value = Mathf.Lerp(startValue, endValue, deltaValue);
				var isFinish = value == endValue || 1.0f <= deltaValue;
				if (isFinish)
				{
						// Stopping before onFinish lets that callback call Play again without the
						// new run being switched off.
						Stop();
						if (null != onFinish)
                            onFinish(value);
				}
				else
				{
						if (null != onPlaying)
                            onPlaying(value);
				}
		  }
		  #endregion

		  #region instance method
		  public void Reset()
        {
            timeValue       = 0f;
            startValue      = 0f;
            endValue        = 0f;
            deltaValue      = 0f;
            isPlaying       = false;
            onPlaying       = null;
            onFinish        = null;
        }

		  public void Play(float startValue, float endValue, float time = 1.0f)
        {
			    // Stores the inverse of the duration; for example, a time of 0.5 gives 2, so
			    // progress fills in half a second. Callbacks are left as they were.
			    timeValue           = 1.0f / time;
				this.startValue     = startValue;
				this.endValue       = endValue;
				deltaValue          = 0f;
				isPlaying           = true;
        }

		  public void Stop()
        {
				isPlaying = false;
        }
		  #endregion
	}


}
