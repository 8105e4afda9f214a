/*
 * Cycles a single notice line through the goods flagged as notices in the Hot goods category.
 * ApplyNotice rebuilds the list. Whenever no notice is playing, Update writes the next item's name
 * into the label and restarts its alpha tween. OnFinishNotice clears the playing flag so that the
 * following item can appear.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class MainShopNoticeUI : UIBase
{
	public UILabel label_Notice;

	private List<GoodsData> lstNotice;

	private int currGoodsIndex;

	private bool bPlayNotice;

	private ExpireTimer mTimer;

	public override void Init()
	{
		base.Init();
		lstNotice = new List<GoodsData>();
		currGoodsIndex = 0;
	}

	public override void Clear()
	{
		currGoodsIndex = 0;
		lstNotice.Clear();
		lstNotice = null;
		base.Clear();
	}

	private void Update()
	{
		if (!bPlayNotice && lstNotice != null)
		{
			UpdateNoticeString();
		}
	}

	public void ApplyNotice()
	{
		if (lstNotice != null)
		{
			lstNotice.Clear();
		}
		else
		{
			lstNotice = new List<GoodsData>();
		}
		List<GoodsData> goodsList = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Hot);
		foreach (GoodsData item in goodsList)
		{
			if (item.isNotice)
			{
				lstNotice.Add(item);
			}
		}
		// Keeps the index valid after the list shrinks; for example, index 3 with two items resets
		// to 0.
		if (currGoodsIndex >= lstNotice.Count)
		{
			currGoodsIndex = 0;
		}
	}

	private void UpdateNoticeString()
	{
		// An empty list still sets an empty label and starts the tween, so the cycle waits for
		// OnFinishNotice. The index wraps: with three items, index 2 returns to 0.
		int count = lstNotice.Count;
		string text = string.Empty;
		GoodsData goodsData = null;
		if (0 < count)
		{
			goodsData = lstNotice[currGoodsIndex];
			if (goodsData == null)
			{
				return;
			}
			string newLineLastText = Utility.GetItemName(goodsData.itemUID, 0L, true);
			newLineLastText = Utility.SetNotUseNewLineText(newLineLastText);
			text = Utility.GetStringFormat(900947, newLineLastText);
			if (count == currGoodsIndex + 1)
			{
				currGoodsIndex = 0;
			}
			else
			{
				currGoodsIndex++;
			}
		}
		UIUtil.SetLabel(label_Notice, text);
		bPlayNotice = true;
		label_Notice.GetComponent<TweenAlpha>().enabled = true;
		label_Notice.GetComponent<TweenAlpha>().ResetToBeginning();
	}

	/// <summary>
	/// Clearing bPlayNotice lets the next Update show the following item.
	/// </summary>
	public void OnFinishNotice()
	{
		bPlayNotice = false;
		UIUtil.SetLabel(label_Notice, string.Empty);
	}
}
