using UnityEngine;

/// <summary>
/// The number pad of the auction register box: ten number keys and the highest and lowest price
/// keys, each giving its value and type to the box.
/// </summary>
public class AuctionRegistPadUI : UIBase
{
	[SerializeField]	UILabel[]	padInfo_Label;

	public UILabel[]	padInfo		{ get { return padInfo_Label; } }

	int[]						padValue;
	RegistPadInfo.Type[]		padType;
	dgAuctionRegistPadValue		onClickPad;

	public void SetPadInfo(int idx, int value, RegistPadInfo.Type type, dgAuctionRegistPadValue onClick)
	{
		if (padValue == null || padValue.Length != padInfo.Length)
		{
			padValue = new int[padInfo.Length];
			padType = new RegistPadInfo.Type[padInfo.Length];
		}
		// The last key is 0 (keys 1..9 then 0).
		padValue[idx] = value % 10;
		padType[idx] = type;
		onClickPad = onClick;
	}

	public void SetPadInfo(dgAuctionRegistPadValue onClick)
	{
		onClickPad = onClick;
	}

	public void RefreshPad()
	{
		for (int i = 0; i < padInfo.Length; ++i)
			UIUtil.SetLabel(padInfo[i], padValue[i].ToString());
	}

	public void OnClickPad(int idx)
	{
		if (padValue == null || idx < 0 || idx >= padValue.Length)
			return;
		OnClickNumber(padValue[idx]);
	}

	public void OnClickNumber(int value)
	{
		if (onClickPad != null)
			onClickPad(value, RegistPadInfo.Type.Number);
	}

	public void OnClickHigh()
	{
		if (onClickPad != null)
			onClickPad(0, RegistPadInfo.Type.High);
	}

	public void OnClickLow()
	{
		if (onClickPad != null)
			onClickPad(0, RegistPadInfo.Type.Low);
	}
}
