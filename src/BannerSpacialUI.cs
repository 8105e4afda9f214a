/*
 * Shows a special-shop banner with a live countdown while its BannerSpacialData exists and has not
 * expired. ApplySpacialShop stores the data, sets the title and registers a Shop_Close refresh
 * that reactivates the banner. Null or expired data hides the group and unregisters that refresh.
 * Each UpdateBanner call starts a coroutine that waits, redraws the countdown and schedules itself
 * again one second later, so the chain runs until the data is null or expired. SetDepth and
 * SetScale adjust the panel depth and the scale used on the main menu.
 */
using UnityEngine;
using System;
using System.Collections;
using Manage;

public class BannerSpacialUI : UIBase
{
	[SerializeField] private GameObject group_SpacialShop;
	[SerializeField] private UIPanel panel;
	[SerializeField] private UILabel label_SpacialShopTitle;
	[SerializeField] private UILabel label_SpacialShopExpire;
	[SerializeField] private UILabel label_SpacialShopExpireSec;

	public BannerSpacialData bannerData;

	/// <summary>
	/// Panel depth captured in Init, so it stays zero when no panel is assigned; SetDepth restores
	/// it when given a negative value.
	/// </summary>
	public int defDepth { get; private set; }

	public override void Init()
	{
		base.Init();

		if (panel != null)
			defDepth = panel.depth;
	}

	void OnEnable()
	{
		UpdateBanner(0f);
	}

	IEnumerator doUpdateBanner(float fSecond)
	{
		yield return new WaitForSeconds(fSecond);

		// Visibility is rechecked after the wait because the public bannerData may have expired or
		// been replaced in the meantime.
		UIUtil.SetActive(group_SpacialShop, bannerData != null && !bannerData.expireTimer.isExpire);

		if (bannerData != null && !bannerData.expireTimer.isExpire)
		{
			UIUtil.SetLabel(label_SpacialShopExpire, bannerData.expireTimer.ToStringMin());

			// With a day or more left only the minute text is shown; under a day the seconds label
			// also appears.
			if (bannerData.expireTimer.days > 0)
			{
				UIUtil.SetActive(label_SpacialShopExpireSec, false);
			}
			else
			{
				UIUtil.SetActive(label_SpacialShopExpireSec, true);
				UIUtil.SetLabel(label_SpacialShopExpireSec, bannerData.expireTimer.ToStringSec());
			}

			UpdateBanner(1f);
		}
	}

	public void UpdateBanner(float t = 1f)
	{
		StartCoroutine(doUpdateBanner(t));
	}

	void onRefresh()
	{
		Active(true);
	}

	void SetTitle()
	{
		string title = string.Empty;

		// An empty titleName leaves the title label blank instead of showing the suffix text on
		// its own.
		if (!bannerData.titleName.Equals(string.Empty))
		{
			title = string.Format("{0} {1}", bannerData.titleName, Utility.GetString(936521));
		}

		UIUtil.SetLabel(label_SpacialShopTitle, title);
	}

	public void ApplySpacialShop(BannerSpacialData data)
	{
		bannerData = data;

		if (data == null || data.expireTimer.isExpire)
		{
			UIUtil.SetActive(group_SpacialShop, false);
			RefreshUI.Remove("BannerSpacialUI");
			return;
		}

		UIUtil.SetActive(group_SpacialShop, true);
		SetTitle();
		// Uses the same key as the Remove above, so a later null or expired apply unregisters this
		// callback.
		RefreshUI.Register("BannerSpacialUI", RefreshType.Shop_Close, new Action(onRefresh), false);
		UpdateBanner(1f);
	}

	public void Active(bool bActive)
	{
		if (bannerData == null || bannerData.expireTimer.isExpire)
		{
			UIUtil.SetActive(group_SpacialShop, false);
			return;
		}

		UIUtil.SetActive(group_SpacialShop, bActive);

		if (bActive)
			UpdateBanner(1f);
	}

	public void OnClickSpacialProduct()
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BIGSALE_LIST(0);
	}

	public void SetDepth(int depth = -1)
	{
		if (panel != null)
		{
			// Any negative depth, including the default -1, restores defDepth.
			if (depth < 0)
				panel.depth = defDepth;
			else
				panel.depth = depth;
		}
	}

	public void SetScale(bool isMainMenu)
	{
		if (group_SpacialShop != null)
		{
			if (isMainMenu)
			{
				group_SpacialShop.transform.localScale = new Vector3(0.7f, 0.7f);
				label_SpacialShopExpire.transform.localScale = new Vector3(1.2f, 1.2f);
				label_SpacialShopExpireSec.transform.localScale = new Vector3(1.3f, 1.3f);
			}
			else
			{
				group_SpacialShop.transform.localScale = Vector3.one;
				label_SpacialShopExpire.transform.localScale = Vector3.one;
				label_SpacialShopExpireSec.transform.localScale = Vector3.one;
			}
		}
	}
}
