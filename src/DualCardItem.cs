/*
 * Two-sided card that holds a front and a back CardUI child, each built from a prefab, and flips
 * between them. Each Apply overload stores the player, creates the child cards on first use and
 * applies the same player to both. It then shows the front, hides the back and turns off the child
 * cards' BoxColliders. Clicks reach this item through OnCardClick, which reports the index set by
 * ApplyClickEvent and then flips the visible face. Methods that use frontCard or backCard without
 * a null check expect an Apply call to have created them first.
 */
using UnityEngine;
using Unit;
using System;

public class DualCardItem : CardUI
{
	/// <summary>
	/// Index passed to the click callback; it stays -1 until ApplyClickEvent sets it.
	/// </summary>
	int idx = -1;

	/// <summary>
	/// 個別タッチイベント
	/// </summary>
	private Action<int> onClickCard = null;

	// 表側のカードUI
	private CardUI frontCard = null;

	// 裏側のカードUI
	private CardUI backCard = null;

	/// <summary>
	/// プレイヤーの状態変更
	/// </summary>
	public override void Apply(PlayerBase player = null)
	{
		playerBase = player;

		// Child cards are created once and reused, so whichever Apply overload runs first decides
		// which prefab path is loaded.
		if (frontCard == null)
		{
			frontCard = UIUtil.GetPrefab<FrontCardItem>(gameObject, new UIResc("UICommon/Card/FrontCard_Prefab"), true);
		}
		frontCard.Apply(player);
		frontCard.SetActive(true);

		// Both child colliders are switched off on every Apply, not only when the children are
		// created.
		SetEnbale(ref frontCard, false);
		
		if (backCard == null)
		{
			backCard = UIUtil.GetPrefab<BackCardItem>(gameObject, new UIResc("UICommon/Card/BackCardItem_Prefab"), true);
		}
		backCard.Apply(player);
		backCard.SetActive(false);

		SetEnbale(ref backCard, false);
	}

	/// <summary>
	/// プレイヤーの状態変更
	/// </summary>
	public override void Apply(Match.Player player = null)
	{
		playerBase = player.playerBase;

		if (frontCard == null)
		{
			frontCard = UIUtil.GetPrefab<FrontCardItem>(gameObject, new UIResc("ClientCommon/Card/FrontCard_Prefab"), true);
		}
		frontCard.Apply(player);
		frontCard.SetActive(true);

		SetEnbale(ref frontCard, false);
		
		if (backCard == null)
		{
			backCard = UIUtil.GetPrefab<BackCardItem>(gameObject, new UIResc("ClientCommon/Card/BackCardItem_Prefab"), true);
		}
		backCard.Apply(player);
		backCard.SetActive(false);

		SetEnbale(ref backCard, false);
	}

	/// <summary>
	/// プレイヤーの状態変更
	/// </summary>
	/// <param name="_playerUID">Player UID.</param>
	public override void Apply(int _playerUID, byte _enchant = 1, byte _rank = 0)
	{
		var player = GetPlayerBase(_playerUID, _enchant, _rank);
		this.Apply(player);
	}

	/// <summary>
	/// Extra overload that builds the card from a play style instead of enchant and rank, then
	/// shows it through Apply(PlayerBase).
	/// </summary>
	public void Apply(int _playerUID, PlayStyle playStyle)
	{
		var player = GetPlayerBase(_playerUID, playStyle);
		this.Apply(player);
	}
	
    public override void SetTextureColor(Color inputColor)
    {
        frontCard.SetTextureColor(inputColor);
    }

    public override void SetConditionActive(bool isActive)
    {
        if (frontCard != null) frontCard.SetConditionActive(isActive);
        if (backCard != null) backCard.SetConditionActive(isActive);
    }

    /// <summary>
    /// カードのOveral表示更新(表面のみ)
    /// </summary>
    /// <param name="overall"></param>
    public override void SetOverall(int overall)
    {
        if (frontCard != null) frontCard.SetOverall(overall);
        if (backCard != null) backCard.SetOverall(overall);
    }

    /// <summary>
    /// クリックイベント設定
    /// </summary>
    /// <param name="_onclick"></param>
    public void ApplyClickEvent(Action<int> _onclick, int _idx)
    {
		idx = _idx;
        onClickCard = _onclick;
    }

    /// <summary>
    /// 選択状態の変更(選択状態の時 isActive = true
    /// </summary>
    /// <param name="isActive"></param>
    public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
        frontCard.SetSelected(isActive);
        // The back card always gets the default Dest selection type.
        backCard.SetSelected(isActive);
    }

    public void OnCardClick()
    {
        if (onClickCard != null)
        {
			// The callback fires before the flip, so it runs while the pre-click face is still
			// showing.
			onClickCard.Invoke(idx);
        }

        ///// カード反転命令
        OnSwitch();
    }

    /// <summary>
    /// 強制反転
    /// </summary>
    public void OnSwitch()
    {
        bool flg = true;
        if (frontCard != null)
        {
	        // XOR with true inverts each face's visibility. Each side is toggled on its own, so
	        // front and back stay opposite only if they started that way, as Apply and
	        // SetCardActive leave them.
	        frontCard.SetActive(frontCard.isActive ^ flg);
        }
        if (backCard != null)
        {
	        backCard.SetActive(backCard.isActive ^ flg);
        }
    }

    /// <summary>
    /// フロントカードの表示非表示設定
    /// </summary>
    /// <param name="isActive"></param>
    public void SetCardActive(bool isActive)
    {
        if (frontCard != null)
        {
			frontCard.SetActive(isActive);
		}
        if (backCard != null)
        {
        	// The back face is always set to the opposite of the front.
        	backCard.SetActive(!isActive);
		}
    }

    /// <summary>
    ///  カードのColliderのアクティベート
    /// </summary>
    /// <param name="cardUI"></param>
    /// <param name="bEnable"></param>
    private void SetEnbale(ref CardUI cardUI, bool bEnable)
    {
        BoxCollider boxCollier = cardUI.GetComponent<BoxCollider>();
        if (boxCollier != null)
        {
            boxCollier.enabled = bEnable;
        }
    }
}
