using UnityEngine;

/// <summary>
/// Shows how many players a trade would bring and the overall range of the offered players, and
/// enables the trade button only when at least one player would come back.
/// </summary>
public class PlayerTradeInfoUI : UIBase
{
	public delegate void OnClickTradeBtn();
	public OnClickTradeBtn onClickTradeBtn;

	// 획득 수량
	[SerializeField] UILabel label_SuggestTitle;
	[SerializeField] UILabel label_SuggestCnt;
	// 오버롤 범위
	[SerializeField] UILabel label_Overall;
	// 트레이드 신청 버튼
	[SerializeField] UIButton button_Trade;

	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_SuggestTitle, Manage.Utility.GetString(925705)); // 획득 수량
		Clear();
	}

	public override void Clear()
	{
		base.Clear();
		Apply(0, 0, 0);
	}

	public void Apply(int suggestCnt, int minOverall, int maxOverall)
	{
		bool activeBtn = 0 < suggestCnt;

		UIUtil.SetLabel(label_SuggestCnt, suggestCnt.ToString(),
			activeBtn ? CustomColor.Color_12 : CustomColor.Color_10);
		UIUtil.SetLabel(label_Overall, string.Format("{0} ~ {1}", minOverall, maxOverall),
			0 < minOverall + maxOverall ? CustomColor.Color_12 : CustomColor.Color_10);
		UIUtil.SetButtonEnable(button_Trade, activeBtn, Manage.Utility.GetString(925707),
			activeBtn ? CustomColor.Color_07 : CustomColor.Color_02);
	}

	public void OnClick_Trade()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (onClickTradeBtn != null)
			onClickTradeBtn();
	}
}
