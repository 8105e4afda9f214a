using System;
using UnityEngine;

/// <summary>
/// Calls the actions added to it, each with its own value, when its object is clicked.
/// </summary>
public class UIEventComponent : MonoBehaviour
{
	private Action<object> clickAction;
	private object clickParam;

	public void AddClickAction(Action<object> action, object param)
	{
		clickAction += action;
		clickParam = param;
	}

	void OnClick()
	{
		if (clickAction != null)
			clickAction(clickParam);
	}
}
