using UnityEngine;

/// <summary>
/// Shows a number on its label with a set count of decimal places.
/// </summary>
public class DecimalNumber : MonoBehaviour
{
	[SerializeField] private UILabel label;

	public decimal value { get; private set; }

	public void Set_Value(decimal value, int decimals)
	{
		this.value = value;
		UIUtil.SetLabel(label, value.ToString("F" + decimals));
	}
}
