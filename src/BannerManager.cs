using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lobby banners as the server sends them: the direct-charge goods banners and the special shop
/// banners. A goods banner hidden for today stays hidden until the date changes.
/// </summary>
public class BannerManager : Singleton<BannerManager>
{
	List<BannerData> banners = new List<BannerData>();
	List<BannerSpacialData> spacialBanners = new List<BannerSpacialData>();

	const string TODAY_DISABLE_KEY = "BannerTodayDisable_";

	public void Initialize()
	{
		banners.Clear();
		spacialBanners.Clear();
	}

	/// <summary>
	/// Clears every banner, the special ones too.
	/// </summary>
	public void Clear()
	{
		banners.Clear();
		spacialBanners.Clear();
	}

	public void Add(BannerData data)
	{
		if (data != null)
			banners.Add(data);
	}

	public void Add(BannerSpacialData data)
	{
		if (data != null)
			spacialBanners.Add(data);
	}

	public void ClearSpacialBanner()
	{
		spacialBanners.Clear();
	}

	public void ClearSpacialBanner(BannerSpacialData.E_BANNER_TYPE type)
	{
		spacialBanners.RemoveAll(x => x.type == type);
	}

	/// <summary>
	/// The first special banner of that type that has not ended; false (and null) when none.
	/// </summary>
	public bool GetSpacialBannerData(BannerSpacialData.E_BANNER_TYPE type, out BannerSpacialData data)
	{
		data = spacialBanners.Find(x => x.type == type && x.expireTimer.isExpire == false);
		return data != null;
	}

	/// <summary>
	/// The goods banners of the scene that check names, not ended and not hidden for today; false
	/// when there is none.
	/// </summary>
	public bool GetGoodsList(BannerData.IOpenCheck check, out List<BannerData> list)
	{
		list = new List<BannerData>();
		for (int i = 0; i < banners.Count; ++i)
		{
			BannerData data = banners[i];
			if (data.expireTimer.isExpire)
				continue;
			if (check != null && check.IsEqualScene(data) == false)
				continue;
			if (IsTodayDisable(data.uIDx))
				continue;
			list.Add(data);
		}
		return list.Count > 0;
	}

	/// <summary>
	/// Hides the goods banner uIDx until the date changes.
	/// </summary>
	public void OnTodayDisiable(int uIDx)
	{
		PlayerPrefs.SetString(TODAY_DISABLE_KEY + uIDx, DateTime.Today.ToString("yyyyMMdd"));
		PlayerPrefs.Save();
	}

	bool IsTodayDisable(int uIDx)
	{
		return PlayerPrefs.GetString(TODAY_DISABLE_KEY + uIDx, string.Empty) == DateTime.Today.ToString("yyyyMMdd");
	}
}
