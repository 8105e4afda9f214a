/*
 * Animates a UILabel from one whole number to another over several frames, shown as money or as
 * plain digits. Apply records the start, the target and their difference, and Update moves the
 * label toward the target until current equals next.
 */
using Manage;
using UnityEngine;

/// <summary>
/// Tween a number change.
/// </summary>

public class UITweenNumber : MonoBehaviour 
{
	[SerializeField] public float playTime = 1;

	private UILabel label;
	private float deltaTime;

	private long current;
	private long next;
	private long increase; 

	private bool isCurrency;

	private string head = string.Empty;
	private string tail = string.Empty;

	public void Awake()
	{
		label = GetComponent<UILabel>();            
	}

	public void Set(long next, bool isCurrency = true)
	{
		// Reads the start value back from the label text with currency parsing; an empty label
		// counts as zero.
		var current = string.IsNullOrEmpty(label.text) ? 0 : System.Int64.Parse(label.text, System.Globalization.NumberStyles.Currency);      
		Apply(current, next, isCurrency);
	}

	public void Set(long prev, long next, bool isCurrency = true)
	{
		Apply(prev, next, isCurrency);
	}

	public void SetForce(long finish)
	{
		UIUtil.SetLabel(label, string.Format("{0}{1}{2}", head,Utility.GetMoneyText(finish), tail));

		current = next = finish;
	}

	private void Apply(long current, long next, bool isCurrency)
	{
		this.isCurrency = isCurrency;

		// An inactive object or an unchanged value skips the tween and writes the target at once.
		if (gameObject.activeInHierarchy && current != next)
		{
			this.current = current;
	        increase = next - current;

			this.next = next;
			deltaTime = 0f;
		}
		else
		{
			this.current = next;
			this.next = next;
			UIUtil.SetLabel(label, (this.isCurrency) ? Utility.GetMoneyText(next) : next.ToString());
		}
	}

	private void Update()
	{
		if (current != next)
		{
			deltaTime += Time.deltaTime;

			// Progress is elapsed seconds times 100, with the time capped at playTime. With
			// playTime 1, current 100 and next 300, after 0.5 s percent is 50 and calc is 100 +
			// 200*50/100 = 200.
			long percent = (long)(Mathf.Clamp(deltaTime, 0f, playTime) * 100f);

			long calc = current + (increase * percent / 100);

			if (increase > 0 && calc >= next)
			{
				current = next;
				calc = next;
			}
			else if (increase < 0 && calc <= next)
			{
				current = next;
				calc = next;
			}

			UIUtil.SetLabel(label, (isCurrency) ? Utility.GetMoneyText(calc) : calc.ToString());
		}
	}
}
