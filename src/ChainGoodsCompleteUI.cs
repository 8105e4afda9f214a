/*
 * Shows the purchase-complete notice text in its label when Setup is called.
 */
using UnityEngine;
	
public class ChainGoodsCompleteUI : MonoBehaviour
{
	[SerializeField] private UILabel label_NotiMessage;

	public void Setup()
	{
		// 구매완료
		UIUtil.SetLabel(label_NotiMessage, 936334);
	}
}
