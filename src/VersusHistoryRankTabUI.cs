using UnityEngine;

/// <summary>
/// The rank dialog's tabs, one per Versus.eRankKind in its order. A click reports the tab index.
/// </summary>
public class VersusHistoryRankTabUI : UIBase
{
	[SerializeField] private UIToggle[] uiToggleTab;
	[SerializeField] private UILabel[] uiToggleTitle;

	public dgOnIndexEvent onChangeRankTab;

	private int currentTab = -1;

	public override void Init()
	{
		base.Init();
		SetTitleTabText();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(Versus.eRankKind eKind)
	{
		currentTab = (int)eKind;
		SetTitleColor(eKind);
	}

	/// <summary>
	/// The titles are the record names VersusHistoryRankInfoUI shows for each kind.
	/// </summary>
	private void SetTitleTabText()
	{
		int[] titleIDs = { 900163, 912095, 900161, 912096, 912087 };
		for (int i = 0; i < uiToggleTitle.Length && i < titleIDs.Length; i++)
		{
			UIUtil.SetLabel(uiToggleTitle[i], titleIDs[i]);
		}
	}

	private void SetTitleColor(Versus.eRankKind eKind)
	{
		for (int i = 0; i < uiToggleTitle.Length; i++)
		{
			if (uiToggleTitle[i] != null)
				uiToggleTitle[i].color = ((int)eKind == i) ? CustomColor.Color_20 : CustomColor.Color_10;
			if (i < uiToggleTab.Length && uiToggleTab[i] != null && (int)eKind == i)
				uiToggleTab[i].value = true;
		}
	}

	public void OnClickTab(int tab)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (tab < 0 || tab >= (int)Versus.eRankKind.Max || onChangeRankTab == null || currentTab == tab)
			return;

		onChangeRankTab(tab);
	}
}
