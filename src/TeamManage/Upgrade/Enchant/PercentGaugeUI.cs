/*
 * Two-layer percentage gauge. The material slider holds its own share, and the trainer slider is
 * drawn stacked on top, so it stores material plus trainer share. value_trainer and value_total
 * undo that stacking to give each part and the sum. Initialize keeps the owning UI and calls Reset
 * to zero both sliders and the labels. Clear zeroes the sliders and drops the owner.
 */
using System;
using Manage;
using UnityEngine;

namespace TeamManage.Upgrade.Enchant
{
	public class PercentGaugeUI : MonoBehaviour
	{
		[SerializeField]
		private UILabel label_Percentage;

		[SerializeField]
		private UILabel label_Value;

		[SerializeField]
		private UILabel label_MaterialMax;

		[SerializeField]
		private UISlider slider_Material;

		[SerializeField]
		private UISlider slider_Trainer;

		private PlayerEnchantUI sceneUI;

		public float value_material
		{
			get
			{
				if (slider_Material)
				{
					return slider_Material.value;
				}
				return 0f;
			}
		}

		public float value_trainer
		{
			get
			{
				if (!slider_Trainer)
				{
					return 0f;
				}
				// The trainer slider stores a cumulative value, so material is subtracted to get
				// the trainer's own part.
				return slider_Trainer.value - value_material;
			}
		}

		public float value_total => value_material + value_trainer;

		public bool Initialize(PlayerEnchantUI sceneUI)
		{
			try
			{
				this.sceneUI = sceneUI;
				UIUtil.SetLabel(label_Percentage, 925608);
				Reset();
				return true;
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.ToString());
				return false;
			}
		}

		public void Clear()
		{
			if (slider_Material)
			{
				slider_Material.value = 0f;
			}
			if (slider_Trainer)
			{
				slider_Trainer.value = 0f;
			}
			sceneUI = null;
		}

		public void Reset()
		{
			SetLabel_Max(0f);
			SetSlider_Material(0f);
			SetSlider_Trainer(0f);
			UpdateLabel_Per();
		}

		public void SetLabel_Max(float value)
		{
			UIUtil.SetLabel(label_MaterialMax, Manage.Utility.GetStringFormat(925610, value.ToString("F1")));
		}

		public void SetSlider_Material(float value)
		{
			slider_Material.value = value;
		}

		public void SetSlider_Trainer(float value)
		{
			// Stacks on top of material; for example, material 0.3 plus 0.2 sets the trainer bar
			// to 0.5. Call this after SetSlider_Material so it stacks on the new value.
			slider_Trainer.value = slider_Material.value + value;
		}

		public void UpdateLabel_Per()
		{
			// Shown total is material plus the clamped trainer part, capped at 100; for example,
			// sliders at 0.3 and 0.5 give 0.3 + 0.2, which displays as 50.0.
			float trainerShare = Mathf.Clamp(slider_Trainer.value - slider_Material.value, 0f, 1f);
			float percent = (slider_Material.value + trainerShare) * 100f;
			UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(925525, ((percent > 100f) ? 100f : percent).ToString("0.0")));
		}
	}
}
