/*
 * Reveals the cards of a draft one at a time. Apply stores the draft info, and ApplyInit spawns
 * the card at idx with its price and opening effect. Update then waits for the add animation to
 * stop and calls OnResult, which advances idx and shows how many cards remain. OnClickNext hides
 * the result and runs ApplyInit again after a short delay, or calls onPlayEnd once every card has
 * been shown.
 */
using System;
using UnityEngine;
using Manage;
using Net;

public class MegaCardDraft_Init : UIBase
{
	#region delegate
	public dgOnUIEvent onPlayEnd = null;
	#endregion

	#region SerializeField
	[SerializeField] private GameObject goOpening = null;
	[SerializeField] private GameObject goResult = null;
	[SerializeField] private GameObject goEffectGood = null;
	[SerializeField] private Animation anim_Add = null;
	[SerializeField] private GameObject goCardRoot = null;
	[SerializeField] private GameObject goCard_Prefeb = null;
	[SerializeField] private UILabel label_Price = null;
	[SerializeField] private UILabel label_Count = null;
	[SerializeField] private UILabel label_Click = null;
	[SerializeField] private UISprite sprite_Count = null;
	#endregion

	DualCardItem uiCardItem = null;
	DraftAgentInfo info = null;

	int idx = 0;

	/// <summary>
	/// Set when a card is shown and cleared in OnResult, so Update runs the result step only once
	/// per card.
	/// </summary>
	bool isCheckAnim = false;

	public override void Init ()
	{
		base.Init ();

		idx = 0;
		isCheckAnim = false;

		UIUtil.SetActive (goOpening, false);
		UIUtil.SetActive (goResult, false);
		UIUtil.SetActive (goCardRoot, false);
		UIUtil.SetActive (label_Count, false);
		UIUtil.SetActive (sprite_Count, false);
	}

	public override void Clear ()
	{
		idx = 0;
		isCheckAnim = false;

		// base element

		UIUtil.SetActive (this, false);
		UIUtil.SetActive (goCardRoot, false);

		base.Clear ();
	}

	public void Apply(DraftAgentInfo i)
	{
		info = i;

		UIUtil.SetActive (this, true);
		UIUtil.SetActive (label_Count, false);
		UIUtil.SetActive (sprite_Count, false);
		UIUtil.SetActive (goOpening, false);
		UIUtil.SetActive (goResult, false);

		ApplyInit ();
	}
	void ApplyInit()
	{
		UIUtil.SetActive (goCardRoot, true);

		PlayerBase pb = info.agentCards [idx];

		uiCardItem = UIUtil.GetPrefab<DualCardItem> (goCardRoot, goCard_Prefeb);
		if (null != uiCardItem) {
			uiCardItem.Apply (pb);

			// 카드 가격
			UIUtil.SetLabel (label_Price, Manage.Utility.GetMoneyText (pb.price));

			// plat effect, click
			UIUtil.SetActive (goOpening, true);
			UIUtil.SetActive (goResult, false);

			// good effect
			UIUtil.SetActive (goEffectGood, pb.isGoodCard);

			isCheckAnim = true;
		}
	}
	void Update()
	{
		if (null != anim_Add) {
			if (isCheckAnim) {
				if (false == anim_Add.isPlaying) {
					OnResult ();
				}
			}
		}
	}
	void OnResult()
	{
		// 연출 나온 후
		UIUtil.SetActive (goResult, true);

		// 남은 카드 갯수 count
		UIUtil.SetActive (label_Count, true);
		UIUtil.SetActive (sprite_Count, true);
		bool isGood = false;
		bool isLast = true;
		if (idx + 1 < info.agentCards.Count) {
			PlayerBase pb = info.agentCards [idx + 1];
			isGood = pb.isGoodCard;
			isLast = false;
		}

		// After this line idx counts the cards shown, so with 3 cards the label reads 2 after the
		// first result and 0 after the last.
		idx += 1;
		isCheckAnim = false;

		UIUtil.SetLabel (label_Count, (info.agentCards.Count - idx).ToString ());

		// next check msg
		UIUtil.SetLabel (label_Click, 936578);
	}

	public void OnClickNext()
	{
		// idx reaches the card count only after the last OnResult, and that is the point where
		// onPlayEnd runs.
		if (idx >= info.agentCards.Count && null != onPlayEnd) {
			onPlayEnd ();
			return;
		}

		AppSound.PlayUISound (UIEffectSound.Card_Draft_Open);

		UIUtil.SetActive (goOpening, false);
		UIUtil.SetActive (goResult, false);

		// Invoke finds the method by its name string, so renaming ApplyInit breaks this call.
		Invoke ("ApplyInit", 0.1f);
	}
}
