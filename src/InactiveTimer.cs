using System;
using UnityEngine;

/// <summary>
/// Hides its object a set time after it is shown, then calls onInactive. Showing it again
/// (OnEnable) starts the time over.
/// </summary>
public class InactiveTimer : MonoBehaviour
{
	[SerializeField]
	private float activeTime = 1.0f;

	public Action onInactive { get; set; }

	private float remainTime { get; set; }
	private bool isCounting { get; set; }

	/// <summary>
	/// Puts a timer on go (or reuses its own) and starts it: after seconds go is hidden and
	/// onEnd runs.
	/// </summary>
	public static InactiveTimer Active(GameObject go, float seconds, Action onEnd)
	{
		if (go == null)
			return null;

		InactiveTimer timer = go.GetComponent<InactiveTimer>();
		if (timer == null)
			timer = go.AddComponent<InactiveTimer>();

		timer.activeTime = seconds;
		timer.onInactive = onEnd;

		if (go.activeSelf == false)
			go.SetActive(true);

		timer.OnDisable();
		timer.OnEnable();
		return timer;
	}

	public void OnEnable()
	{
		remainTime = activeTime;
		isCounting = true;
	}

	public void OnDisable()
	{
		isCounting = false;
	}

	void Update()
	{
		if (isCounting == false)
			return;

		remainTime -= Time.deltaTime;
		if (remainTime > 0f)
			return;

		isCounting = false;
		gameObject.SetActive(false);

		if (onInactive != null)
			onInactive();
	}
}
