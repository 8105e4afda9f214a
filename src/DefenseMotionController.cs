using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefenseMotionController : MonoBehaviour
{
	public MotionTriggerDelegate TriggerMotion;

	//평칭 Init();
	private void Init()
	{
	}

	//평칭 Reset();
	public void Reset()
	{
		StopAllCoroutines();
	}

	//평칭 ReserveMotionTrigger(delayTime, TriggerName);
	public void ReserveMotionTrigger(float delayTime, string TriggerName, Dictionary<string, int> parameterSet = null)
	{
		// Each call starts its own coroutine, so several reserved triggers can be pending at once.
		StartCoroutine(MotionTriggerFunc(delayTime, TriggerName));
	}

	//평칭 MotionTriggerFunc(delayTime, TriggerName);
	IEnumerator MotionTriggerFunc(float delayTime, string TriggerName)
	{
		// With zero or negative delay the trigger fires at once, inside the StartCoroutine call.
		if (delayTime > 0)
			yield return new WaitForSeconds(delayTime);

		// TriggerMotion must be assigned by now, or this call throws.
		TriggerMotion(TriggerName);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
