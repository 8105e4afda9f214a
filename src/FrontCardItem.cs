/*
 * Front face of a player card: it draws the player into a child PlayerBaseUI and sets the
 * background, lock icon, selection frame and background effect sprites. Apply fills everything in
 * and resets the selection and condition display. Adjust, after the base ID check passes, redraws
 * only the player, background and lock. The Match.Player variants also push the match's
 * realOverall onto the card. Touch handling keeps an isPress flag so that a long press suppresses
 * the click that follows it.
 */
using UnityEngine;
using Unit;

[RequireComponent(typeof(PlayerBaseUI))]
public class FrontCardItem : CardUI
{
	[SerializeField]
	private UISprite sprite_CardBG;
	[SerializeField]
	private UISprite sprite_Lock;
	[SerializeField]
	private UISprite sprite_SelectBG;

	public bool isSelected
    {
        get
        {
            return (selectType != Card.SelectType.None);
        }
    }
	public Card.SelectType selectType{ get; private set; }

	public bool isPress{ get; private set; }

	/// <summary>
	/// Searched for among the children on every access rather than cached.
	/// </summary>
	public PlayerBaseUI unit_PlayerBase
    {
        get
        {
            PlayerBaseUI curPlayer =
                        GameObjectUtil.FindChildInComponent<PlayerBaseUI>(this.transform);
            return curPlayer;
        }
    }

	public override void Init()
    {
		base.Init();
    }

    public override void Clear()
    {
		base.Clear();
    }

    public override void Apply(PlayerBase player = null)
    {
		base.Apply(player);

		// base.Apply has already stored the null player before this check, so the card ends up
		// holding no player while its visuals are left unchanged.
		if (player == null)
		{
			Debug.LogError("CardUI Apply error player null");
			return;
		}

		this.SetCardUI(this.playerBase);
        
        this.SetSelected(false);
        this.SetConditionActive(false);

        this.SetNameOption(playerBase);
        
        SetCardEffectBG(playerBase);
    }

    public override bool Adjust(PlayerBase player)
    {
        // Only the core visuals are redrawn; selection, condition and name option keep their
        // current state.
        if (base.Adjust(player) == true)
        {
            this.SetCardUI(player);

            return true;
        }

        return false;
    }

	public override void Apply(Match.Player player)
	{
		base.Apply(player);

		if (player == null)
		{
			Debug.LogError("CardUI Apply error player null " + player);
			return;
		}

		this.SetCardUI(player);
        this.SetSelected(false);
        this.SetConditionActive(false);

        this.SetNameOption(playerBase);

        SetCardEffectBG(playerBase);
    }

    public override bool Adjust(Match.Player player)
    {
        if (base.Adjust(player) == true)
        {
            this.SetCardUI(player);

            return true;
        }

        return false;
    }

	/// <summary>
	/// 選択状態の変更(選択状態の時 isActive = true
	/// </summary>
	/// <param name="isActive"></param>
	public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
	{
		base.SetSelected(isActive, type);
		UIUtil.SetActive(sprite_SelectBG, isActive);
        // Deselecting stores None, which makes isSelected false whatever type is passed.
        this.selectType = isActive == true ? type : Card.SelectType.None;
        // The frame colour follows the type even when deselecting; any type other than Src or Dest
        // keeps the current colour.
        if (type == Card.SelectType.Src)
        {
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_13);
        }
        else if (type == Card.SelectType.Dest)
        {
            UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_21);
        }
	}

    /// <summary>
    /// ロックON/OFF変更
    /// </summary>
    /// <param name="isActive"></param>
    public override void SetLockActive(bool isActive)
	{
		if (sprite_Lock != null)
		{
			Card.Utility.SetCardIcon(sprite_Lock, Card.Utility.GetLockIconName(isActive), true);
		}
	}

    /// <summary>
    /// カード常駐Eff表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public override void SetConditionActive(bool isActive)
    {
        this.unit_PlayerBase.SetActiveCondition(isActive);
    }

    /// <summary>
    /// カード下部の選手の詳細を表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public override void SetDetailActive(bool isActive)
	{
		base.SetDetailActive(isActive);
	}

    /// <summary>
    /// カードのOveral表示更新(表面のみ)
    /// </summary>
    /// <param name="overall"></param>
    public override void SetOverall(int overall)
    {
        if (unit_PlayerBase != null)
        {
			unit_PlayerBase.SetPlayerOverall(overall);
        }
    }

    public void SetPlayerBaseUI(PlayerBase player)
    {
        if (this.unit_PlayerBase != null)
        {
			unit_PlayerBase.Apply(player);
			// PlayerBaseUI is reset to white here, so any earlier tint is cleared whenever the
			// card is redrawn.
			unit_PlayerBase.SetPlayerPosition(player.mainPosition, true);
            unit_PlayerBase.SetTextureColor(Color.white);
        }
    }

    public void SetNameOption(PlayerBase player)
    {
        // The name label changes only when the kind table has an entry for this card kind.
        PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if (data != null)
        {
            unit_PlayerBase.SetNameOption(data.frontLabel);
        }
    }

    private void SetCardUI(PlayerBase player)
    {
        this.SetPlayerBaseUI(player);
        this.SetCardBG(player);
        this.SetLockActive(player.isLock);
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    private void SetCardUI(Match.Player player)
    {
        this.SetCardUI(player.playerBase);
        // Set after SetCardUI so the match's realOverall replaces whatever overall the
        // PlayerBaseUI showed from the PlayerBase.
        this.SetOverall(player.realOverall);
    }

    /// <summary>
    /// カードの背景画像を変更する
    /// </summary>
    /// <param name="player"></param>
    private void SetCardBG(PlayerBase player)
    {
        if (this.sprite_CardBG != null)
        {
            Card.Utility.SetCardBG(this.sprite_CardBG, Card.Utility.GetFrontBG(player), true);
        }
    }

    /// <summary>
    /// カード演出背景
    /// </summary>
    /// <param name="player"></param>
    private void SetCardEffectBG(PlayerBase player)
    {
        if (sprite_CardBG != null)
        {
            SetCardEffectBG(sprite_CardBG.gameObject, player);
        }
    }

    private void SetCardEffectBG(GameObject root, PlayerBase player)
    {
        if (root == null) return;
        if (player == null) return;
        EffectPlayerCardBGUI cardEffUI = default(EffectPlayerCardBGUI);
        // The effect prefab is loaded as a child of the background sprite's object and configured
        // by card kind; if loading returns null, nothing further happens.
        cardEffUI = UIUtil.GetPrefab<EffectPlayerCardBGUI>(root, Card.Utility.GetEffectCardBG(false), false);
        if (cardEffUI == null) return;
        cardEffUI.Apply(player.cardKind);
    }

	/// <summary>
	/// 詳細表示が消えている時はDrag判定も行わない。
	/// </summary>
	public void OnCardClick()
	{
		// A long press sets isPress, so the click that follows it is swallowed once and the flag
		// cleared; the next click fires normally.
		if(isPress)
		{
			isPress = false;
			return;
		}

		if(this.onClick != null)
		{
			// onClick receives the player ID, while onClickUID receives the unique ID.
			this.onClick(this.playerID);
		}

		if(onClickUID != null)
		{
			onClickUID(uniqueID);
		}
	}

	/// <summary>
	/// Marks the press so the next OnCardClick is ignored, notifies onPressEvent with uniqueID,
	/// then re-applies the current selection state. When not selected, this passes false and None,
	/// which hides the frame and leaves its colour unchanged.
	/// </summary>
	public void OnLongPress()
	{
		isPress = true;

		if(onPressEvent != null)
		{
			onPressEvent(uniqueID);
		}

		//if override selected
		SetSelected(isSelected, selectType);
	}

	/// <summary>
	/// Release does not clear isPress; that is left to the next OnCardClick.
	/// </summary>
	public void OnLongPressRelease()
	{
		if(onReleaseEvent != null)
		{
			onReleaseEvent(uniqueID);
		}
		//if override selected
		SetSelected(isSelected, selectType);
	}
	
	public void OnClickDetailInfo()
	{
	}

	public override void SetTextureColor(Color inputColor)
	{
		if(unit_PlayerBase == null)
			return;

		this.unit_PlayerBase.SetTextureColor(inputColor);
	}

	public void ResetSpriteAlpha()
	{
		// An alpha of 1 makes the background fully opaque again.
		sprite_CardBG.alpha = 1;
	}
}
