/*
 * Draws a small player card on top of CardUI and tracks its selection and press state. Apply takes
 * a PlayerBase or a Match.Player and lets the base class store it. It then fills the child
 * PlayerBaseUI, the card background, the lock icon and an effect background, and finally clears
 * selection and condition marks. Adjust redraws the same parts only when the base reports a
 * change. The click and long-press handlers share the isPress flag, so a long press can swallow
 * the click that follows it.
 */
using UnityEngine;
using Card;
using Match;
using Unit;

/// <summary>
/// A PlayerBaseUI is required on this GameObject. The unit_PlayerBase property looks one up through
/// GameObjectUtil anew on every read, so each null check and call in this class repeats that
/// lookup.
/// </summary>
[RequireComponent(typeof(PlayerBaseUI))]
public class SmallCardItem : CardUI
{
	#region fields
	[SerializeField]
		UISprite sprite_CardBG;
	
	[SerializeField]
		UISprite sprite_SelectMark;

	[SerializeField]
		UISprite sprite_SelectBG;

	[SerializeField]
		UISprite sprite_Lock;

	#endregion

	#region property

	/// <summary>
	/// 選択状態の種類
	/// </summary>
	public SelectType selectType { get; private set; }

	/// <summary>
	/// 選択済み判定
	/// </summary>
	/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
	public bool isSelected { get { return selectType != SelectType.None; } }

	/// <summary>
	/// 押下判定
	/// </summary>
	public bool isPress { get; private set; }
	
	/// <summary>
	/// 所属プレイヤーの背表示
	/// </summary>
	/// <value>The player base.</value>
    public PlayerBaseUI unit_PlayerBase { get { return GameObjectUtil.FindChildInComponent<PlayerBaseUI>( transform ); } }
	#endregion

	#region method

	#region public
    /// <summary>
    /// 初期化
    /// </summary>
	public override void Init()
	{
		base.Init();

		// Every card starts deselected. With isActive false, selectType becomes None, while the
		// Dest branch still sets the blue mark colours.
		SetSelected( false, SelectType.Dest);
	}

    /// <summary>
    /// クリア
    /// </summary>
	public override void Clear()
	{
		base.Clear();
	}
	
	/// <summary>
	/// 反映
	/// </summary>
	/// <param name="player">Player.</param>
	public override void Apply( PlayerBase player = null)
	{
		base.Apply( player );

		// Tests playerBase as set by base.Apply, not the argument, and skips all drawing when it
		// is null.
		if( playerBase == null )
		{
			Debug.LogError( "nullのPlayerBaseが入力された : " + player );
			return;
		}

		SetCardUI( playerBase );
		SetCardEffectBG( playerBase );
		// Runs after drawing, so a reapplied card never keeps an earlier selection or condition
		// mark.
		ResetUI( playerBase );
		Card.Utility.AllSetPlayerCardIconAtlas(gameObject);

	}
	
	/// <summary>
	/// 反映
	/// </summary>
	/// <param name="player">Player.</param>
	public override bool Adjust( PlayerBase player  )
	{
		// The card and effect background are redrawn only when base.Adjust returns true. Unlike
		// Apply, selection and condition marks are left as they were.
		if( base.Adjust( player ) )
		{
			SetCardUI( playerBase );
			SetCardEffectBG( playerBase );
			return true;
		}
		return false;
	}


	/// <summary>
	/// 反映
	/// </summary>
	/// <param name="player">Player.</param>
	public override void Apply(Match.Player player = null)
	{
		base.Apply( player );

		if( playerBase == null )
		{
			Debug.LogError( "nullのPlayerが入力された : " + player );
			return;
		}

		// The Match.Player overload of SetCardUI also pushes realOverall to the overall display.
		SetCardUI( player );
		SetCardEffectBG( player.playerBase );
		ResetUI( player.playerBase );
		Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
		
	}
	
	/// <summary>
	/// 反映
	/// </summary>
	/// <param name="player">Player.</param>
	public override bool Adjust( Match.Player player  )
	{
		if( base.Adjust( player ) )
		{
			SetCardUI( player );
			SetCardEffectBG( player.playerBase );
			return true;
		}
		return false;
	}

    /// <summary>
    /// 選択状態の設定
    /// </summary>
    /// <param name="type"></param>
	public override void SetSelected( bool isActive, SelectType type = SelectType.Dest )
	{
		// The base class always receives Dest, whatever type was passed; the passed type is kept
		// only in selectType here.
		base.SetSelected( isActive, SelectType.Dest);

		
		
		UIUtil.SetActive( sprite_SelectMark, isActive );
		UIUtil.SetActive( sprite_SelectBG, isActive );
		selectType = isActive ? type : SelectType.None;

		// Colours follow type even on deselect: SetSelected(false, Src) hides the marks but leaves
		// them orange with Color_13. Any other type keeps the previous colours.
		if( type == SelectType.Dest )
		{
			sprite_SelectBG.color = CustomColor.Color_21;
			UIUtil.SetSprite( sprite_SelectMark, "Card/Card_ico_check_blue" );
		}
		else if( type == SelectType.Src )
		{
			sprite_SelectBG.color = CustomColor.Color_13;
			UIUtil.SetSprite( sprite_SelectMark, "Card/Card_ico_check_orange");
		}
		
	}

    /// <summary>
    /// ロック状態か
    /// </summary>
    /// <param name="isActive"></param>
	public override void SetLockActive( bool isActive )
	{

		base.SetLockActive( isActive );
		// The lock sprite is optional; without it, only the base class is told the lock state.
		if( sprite_Lock != null )
		{
			Card.Utility.SetCardIcon( sprite_Lock, Card.Utility.GetLockIconName( isActive ) );
		}
	}
    /// <summary>
    /// 条件を満たしているか
    /// </summary>
    /// <param name="isActive"></param>
	public override void SetConditionActive( bool isActive )
	{
		// Condition and overall bypass the base class and only reach the PlayerBaseUI, so they do
		// nothing when none is found.
		if( unit_PlayerBase != null )
		{
			unit_PlayerBase.SetActiveCondition( isActive );
		}
	}
    /// <summary>
    /// チェック状態か
    /// </summary>
    /// <param name="isActive"></param>
	public override void SetCheckActive( bool isActive )
	{
		base.SetCheckActive( isActive );
	}

    /// <summary>
    /// オーバルの設定
    /// </summary>
    /// <param name="overall"></param>
	public override void SetOverall( int overall )
	{
		if( unit_PlayerBase != null )
		{
			unit_PlayerBase.SetPlayerOverall( overall );
		}
	}

	#endregion

	#region private
    /// <summary>
    /// カードの表示を反映
    /// </summary>
	void SetCardUI( PlayerBase player )
	{
		SetPlayerBaseUI( player);
		SetCardBG( sprite_CardBG, player, true );
        SetLockActive(player.isLock);
	}
    /// <summary>
    /// カードの表示を反映
    /// </summary>
    void SetCardUI(Match.Player player)
    {
        SetCardUI(player.playerBase);
        
        SetOverall( player.realOverall);
        
    }
    /// <summary>
    /// 表示リセットする
    /// </summary>
	void ResetUI( PlayerBase player )
	{
        SetSelected(false, SelectType.Dest);
        SetConditionActive( false );
	}

    /// <summary>
    /// プレイヤー名のオプションを設定する
    /// カード種ごとの略称
    /// </summary>
    /// <param name="player"></param>
	public void SetNameOption( PlayerBase player )
	{
		PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData( player.cardKind );

		// A card kind with no table entry leaves the name option as it was.
		if( kindData != null )
		{
			unit_PlayerBase.SetNameOption( kindData.smallLabel );
		}
	}
    /// <summary>
    /// カードの背景を設定
    /// </summary>
    /// <param name="ui"></param>
    /// <param name="player"></param>
	UISprite SetCardBG( UISprite ui, PlayerBase player ,bool bSmall )
	{
		// bSmall is passed through to GetFrontBG; SetCardUI always passes true.
		return Card.Utility.SetCardBG( ui, Card.Utility.GetFrontBG( player , bSmall ) );

	}
    /// <summary>
    /// カードの演出使用背景を設定
    /// </summary>
    /// <param name="player"></param>
	void SetCardEffectBG( PlayerBase player  )
	{
		if( sprite_CardBG != null && player != null )
		{
			SetCardEffectBG( sprite_CardBG.gameObject, player  );
		}

	}
    /// <summary>
    /// カードの演出使用背景を設定
    /// </summary>
    /// <param name="root"></param>
    /// <param name="player"></param>
    void SetCardEffectBG(GameObject root, PlayerBase player)
    {

        EffectPlayerCardBGUI eff = null;

        if (root != null)
        {
            if (eff == null)
            {
                // Obtains the effect background component for root from the prefab path
                // GetEffectCardBG(true), then sets it to the card kind; a null player skips that
                // update.
                eff = UIUtil.GetPrefab<EffectPlayerCardBGUI>( root, Card.Utility.GetEffectCardBG(true), false);
            }
            if (player != null)
            {
                eff.Apply( player.cardKind );
            }
        }
    }
    /// <summary>
    /// カードの背表示を反映
    /// </summary>
	public void SetPlayerBaseUI( PlayerBase player)
	{
		if( unit_PlayerBase != null )
		{
            unit_PlayerBase.Apply( player );
            // The position is set from mainPosition after the base data is applied.
            unit_PlayerBase.SetPlayerPosition(player.mainPosition);
		}
	}


	//イベント
	#region event

    /// <summary>
    /// クリックした際の処理
    /// </summary>
	public void OnCardClick()
	{
        // A click is ignored while isPress is true. Otherwise the select sound plays once, then
        // onClick gets playerID and onClickUID gets uniqueID, each if set.
        if (!isPress && (onClick != null || onClickUID != null))
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0);

            if (onClick != null)
            {
                onClick(playerID);
            }

            if (onClickUID != null)
            {
                onClickUID(uniqueID);
            }
        }

        // isPress is cleared in every case, so at most one click after a long press is suppressed.
        isPress = false;
	}
    /// <summary>
    /// 長押しした際の処理を行わせる
    /// </summary>
	public void OnLongPress()
	{
        // When onPressEvent is set, the release path runs at once and resets isPress to false.
        // With no handler, isPress stays true until the next release or click.
        isPress = true;

        if (onPressEvent != null)
        {
            onPressEvent(uniqueID);
            OnLongPressRelease();
        }

		// Reapplies the current selection so marks and colours match selectType; with selectType
		// None, neither colour branch runs.
		SetSelected( isSelected, selectType );
	}
    /// <summary>
    /// 長押し解除した際の処理を行わせる
    /// </summary>
	public void OnLongPressRelease()
	{
        if (onReleaseEvent != null)
        {
            onReleaseEvent(uniqueID);
        }

        isPress = false;

		SetSelected( isSelected, selectType );
	}
    #endregion

	#endregion
	#endregion	
}
