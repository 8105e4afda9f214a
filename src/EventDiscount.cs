using UnityEngine;

/// <summary>
/// The discount badge of an event price: the rate taken off, in percent.
/// </summary>
public class EventDiscount : MonoBehaviour
{
	[SerializeField] UILabel label_Rate;

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public void SetString(int rate)
	{
		UIUtil.SetLabel(label_Rate, string.Format("-{0}%", rate));
	}
}
