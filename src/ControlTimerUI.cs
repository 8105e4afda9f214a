/*
 * Shows a countdown: Apply switches to the countdown view (waiting label hidden, VS sprite and
 * time label shown), then RefreshTime writes the number and tints a sprite by whole seconds left.
 * When time reaches zero it switches back to the waiting view.
 */
using UnityEngine;

using DG.Tweening;

[System.Serializable]
public class ControlTimerUI : UIBase
{
	[System.Serializable]
	public class TimerColor
	{
		public UISprite					sprite_Color;
		public Color[]					colors	= new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };

		public void Apply(int _t)
		{
			// Clamps into the array, so with five colors _t = 7 uses index 4.
			int index = Mathf.Max(0, Mathf.Min(colors.Length - 1, _t));
			if (sprite_Color != null)			
				UIUtil.SetColor(sprite_Color, colors[index]);
		}
	}
	
	[SerializeField]
	UILabel 			label_Time 				= null;
	[SerializeField]
	UILabel				label_Waiting			= null;
	[SerializeField]
	UISprite			sprite_VS				= null;
	[SerializeField]
	TimerColor			timeColor				= null;

	public override void Init()
	{
		base.Init();
	}

	public void Apply(float time)
	{
		if (label_Waiting != null)
			UIUtil.SetActive(label_Waiting, false);

		if (sprite_VS != null)
			UIUtil.SetActive(sprite_VS, true);

		if (label_Time != null) 
			UIUtil.SetActive(label_Time, true);

		RefreshTime (time);
	}

	public void RefreshTime(float time)
	{		
		int t 		= Mathf.Max(0, Mathf.FloorToInt(time));

		if (label_Time == null)
			return;

		if (time > 0f)
		{
			// Shows t + 1, so 2.3 displays "3" and 0.4 displays "1".
			UIUtil.SetLabel(label_Time, (t + 1).ToString());	
		}
		else
		{
			if (label_Waiting != null)
				UIUtil.SetActive(label_Waiting, true);

			if (sprite_VS != null)
				UIUtil.SetActive(sprite_VS, false);

			if (label_Time != null)
				UIUtil.SetActive(label_Time, false);
		}
			
		// Runs in both branches, so at zero or negative time t is 0 and the first color applies.
		timeColor.Apply(t);
	}
}
