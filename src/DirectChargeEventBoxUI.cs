/*
 * Shows purchase-event banners one at a time in a popup, taken from a queue that the static Open
 * builds for a given scene. Open refuses when the popup is already up or a tutorial is running.
 * Otherwise it asks BannerManager for banners whose open scene matches through OpenSceneCheck,
 * then activates the UI and hands the list to Apply. Closing, disabling and Shuts all go through
 * OnClickClose, which moves to the next banner that has a texture and hides the popup only when
 * none remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirectChargeEventBoxUI : UIBase
{
	[SerializeField]
	private UITexture texture_Image;

	[SerializeField]
	private UIToggle toggle_Disable;

	[SerializeField]
	private UILabel label_Disable;

	/// <summary>
	/// Consumed from the front, and it is the same list object Open received, so the removals
	/// change the caller's list too.
	/// </summary>
	private List<BannerData> goodsList;
	private BannerData goodsInfo;

	public override void Init()
	{
		UIUtil.SetLabel(label_Disable, 900939);
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClickClose();
		return true;
	}

	public void Apply(List<BannerData> goodsList)
	{
		if (toggle_Disable != null)
		{
			toggle_Disable.value = false;
		}

		this.goodsList = goodsList;
		goodsInfo = null;

		// Hides at once when no entry in the list has a texture.
		if (!ApplyNextGoods())
		{
			goodsInfo = null;
			goodsList = null;
			SetActive(false);
		}
	}

	private bool ApplyNextGoods()
	{
		if (goodsList == null)
		{
			return false;
		}

		if (goodsList.Count <= 0)
		{
			return false;
		}

		// The entry is removed before its texture is checked, so a banner without a texture is
		// dropped rather than retried. For example, [A without texture, B with one] removes A,
		// recurses, then shows B and leaves the list empty.
		goodsInfo = goodsList[0];
		goodsList.Remove(goodsInfo);

		if (ApplyGoods(goodsInfo))
		{
			return true;
		}

		return ApplyNextGoods();
	}

	private bool ApplyGoods(BannerData goods)
	{
		Texture2D texture = goods.GetTexture();

		if (texture != null)
		{
			UIUtil.SetTexture(texture_Image, texture);
			return true;
		}

		return false;
	}

	public void OnClickBuy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (goodsInfo != null)
		{
			SetActive(false);
			AppMove.Action(goodsInfo.moveSceneCode, goodsInfo.moveSceneSubCode);
		}
	}

	public void OnClickDisable()
	{
		if (goodsInfo != null)
		{
			// The current banner is reported before OnClickClose replaces goodsInfo with the next
			// one.
			Singleton<BannerManager>.Inst.OnTodayDisiable(goodsInfo.uIDx);
		}

		if (toggle_Disable != null)
		{
			toggle_Disable.value = false;
		}

		OnClickClose();
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		if (ApplyNextGoods())
		{
			return;
		}

		goodsInfo = null;
		goodsList = null;
		SetActive(false);
	}

	public static DirectChargeEventBoxUI Open(SceneType scene, int subScene = 0)
	{
		if (MainUI.IsActiveUI(UI.DirectChargeEventBox) == true)
		{
			return null;
		}

		if (Singleton<TutorialManager>.Inst.IsTutorial() == true)
		{
			return null;
		}

		List<BannerData> gList;

		if (Singleton<BannerManager>.Inst.GetGoodsList(new OpenSceneCheck(scene, subScene), out gList) == false)
		{
			return null;
		}

		DirectChargeEventBoxUI directChargeEventBoxUI = MainUI.ActiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox, new UIResc("UI/POPUP/POPUP_ItEventBoxUI"));

		if (directChargeEventBoxUI != null)
		{
			directChargeEventBoxUI.Apply(gList);
		}

		return directChargeEventBoxUI;
	}

	/// <summary>
	/// Deactivates directly and skips the queue advance done in OnClickClose.
	/// </summary>
	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<DirectChargeEventBoxUI>(UI.DirectChargeEventBox);
	}

	private struct OpenSceneCheck : BannerData.IOpenCheck
	{
		private SceneType scene;
		private int subScene;

		public OpenSceneCheck(SceneType scene, int subScene)
		{
			this.scene = scene;
			this.subScene = subScene;
		}

		public bool IsEqualScene(BannerData data)
		{
			return AppMove.IsEqualScene(data.openSceneCode, data.openSceneSubCode, scene, subScene);
		}
	}
}
