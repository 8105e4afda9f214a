/*
 * Base view for a single player card: it holds the PlayerBase the card shows and offers virtual
 * display hooks that subclasses fill in. Apply either builds a PlayerBase from an ID through
 * PlayerFactory or takes one directly, and in every case ends by storing it in playerBase. Adjust
 * swaps in a fresh PlayerBase only when it refers to the same card, matched by both unique ID and
 * player ID, so a card is not repointed to another player. Most display hooks here have empty
 * bodies, so calling them on a plain CardUI does nothing.
 */
using Unit;
using UnityEngine;

public class CardUI : UIBase
{
    public delegate void dgOnClickCard(int uID);
    /// <summary>
    /// Click and press callbacks; FrontCardItem calls onClick with playerID and the other three
    /// with uniqueID.
    /// </summary>
    public dgOnClickCard onClick = null;
    public dgOnClickCard onClickUID = null;
    public dgOnClickCard onPressEvent = null;
    public dgOnClickCard onReleaseEvent = null;
    public PlayerBase playerBase { get; protected set; }
    /// <summary>
    /// Both IDs read 0 while no player is applied, and Adjust relies on this when it compares.
    /// </summary>
    public int uniqueID { get { return playerBase == null ? 0 : playerBase.uniqueID; } }
    public int playerID { get { return playerBase == null ? 0 : playerBase.playerID; } }
    /// <summary>
    /// Looked up with GetComponent on every access, so it reflects the collider currently on the
    /// GameObject and is null when none is attached.
    /// </summary>
    public BoxCollider boxCollider { get { return gameObject.GetComponent<BoxCollider>(); } }

    protected PlayerBase GetPlayerBase(int _playerUID, byte _enchant = 1, byte _rank = 0)
    {
        return PlayerFactory.BuildNewCard(_playerUID, _enchant, _rank);
    }

    protected PlayerBase GetPlayerBase(int _PlayerUID, PlayStyle playStyle)
    {
        return PlayerFactory.BuildNewCard(_PlayerUID, playStyle);
    }

    /// <summary>
    /// _playerUID : PlayerMaster.data.ID ローカルでしか使わないPlayerのグローバルID (現状プレイヤーの種類として扱っている)
    /// _enchant : プレイヤーを使うタイプ　初期状態は１、これに Kindデータで取得できるPlayer(professional)の
    ///            最大覚醒値を掛けて実際のアルカナレベル決める。
    /// _rank : プレイヤーのランク
    /// </summary>
    public virtual void Apply(
        int _playerUID,
        byte _enchant = 1,
        byte _rank = 0)
    {
        // ID-based overloads build the PlayerBase first and then route through Apply(PlayerBase),
        // so a subclass overriding that overload also handles this path.
        var player = GetPlayerBase(_playerUID, _enchant, _rank);
        this.Apply(player);
    }

    public virtual void Apply(PlayerBase player = null)
    {
        // Stores the player as given, including null, without drawing anything; drawing is left to
        // subclass overrides.
        this.playerBase = player;
    }

    public virtual void Apply(Match.Player player = null)
    {
        // A null match player clears the card, just like Apply(null).
        this.playerBase = player == null ? null : player.playerBase;
    }

    /// <summary>
    /// カードのプレイヤーを変更する
	/// change card player
    /// </summary>
    /// <param name="_playerUID"> 画像種類 </param>
    /// <param name="enchant"> 覚醒値 </param>
    /// <param name="rank"> 階級 </param>
    public virtual bool Adjust(
        int _playerUID,
        byte enchant = 1,
        byte rank = 0)
    {
        var player = GetPlayerBase(_playerUID, enchant, rank);
        return this.Adjust(player);
    }

    public virtual bool Adjust(PlayerBase player)
    {
        if (player == null)
        {
            return false;
        }

        // Both IDs must match. For example, a card showing uniqueID 5 and playerID 10 accepts only
        // a PlayerBase with 5 and 10, while a card with no player (both 0) accepts only one whose
        // IDs are also 0. On a mismatch the old player stays and false is returned.
        if (this.uniqueID != player.uniqueID || this.playerID != player.playerID)
        {
            Debug.LogWarningFormat(
                "before uid={0} self uid={1} before playerId={2} player.playerId={3}",
                this.uniqueID,
                player.uniqueID,
                this.playerID,
                player.playerID);

            return false;
        }

        this.playerBase = player;

        return true;
    }

    public virtual bool Adjust(Match.Player player)
    {
        if (player == null)
        {
            return false;
        }

        // Same check as the PlayerBase overload, but the player ID is read from the match player
        // while the unique ID comes from its playerBase.
        if (this.uniqueID != player.playerBase.uniqueID || this.playerID != player.playerID)
        {
            Debug.LogWarningFormat(

                        "before uid={0} self uid={1} before playerId={2} player.playerId={3}",
                        this.uniqueID,
                        player.playerBase.uniqueID,
                        this.playerID,
                        player.playerID);
            return false;
        }

        this.playerBase = player.playerBase;

        return true;
    }

    /// <summary>
    /// 選択状態の変更(選択状態の時 isActive = true
    /// </summary>
    /// <param name="isActive"></param>
    public virtual void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
    }

    /// <summary>
    /// カードUIのboxCollider設定
    /// </summary>
    /// <param name="bActive"></param>
    public virtual void SetEnableCollider(bool bActive)
    {
        // Cards without a BoxCollider are left untouched.
        if (boxCollider == null)
        {
            return;
        }

        boxCollider.enabled = bActive;
    }

    /// <summary>
    /// ロックON/OFF変更
    /// </summary>
    /// <param name="btLock"></param>
    public void SetLockActive(byte btLock)
    {
        // A byte lock flag maps 0 to unlocked and any other value to locked.
        SetLockActive((btLock <= 0) ? false : true);
    }
    public virtual void SetLockActive(bool isActive)
    {
    }

    /// <summary>
    /// 査定カードの表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public virtual void SetCheckActive(bool isActive)
    {
    }

    /// <summary>
    /// カード常駐Eff表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public virtual void SetConditionActive(bool isActive)
    {
    }

    /// <summary>
    /// カードのoveallを変更
    /// </summary>
    /// <param name="overall"></param>
    public virtual void SetOverall(int overall)
    {
    }

    /// <summary>
    /// カード下部の選手の詳細を表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public virtual void SetDetailActive(bool isActive)
    {
    }

    public virtual void SetSlotNo(int index)
    {

    }

    /// <summary>
    /// カードの表示を初期化
    /// </summary>
    public virtual void ResetCardActive()
    {
    }

    /// <summary>
    /// カード一括カラー変更
    /// </summary>
    /// <param name="inputColor"> カードの色変更 white = 色変更なし </param>
    public virtual void SetTextureColor(Color inputColor)
    {
    }

    /// <summary>
    /// 練習中の表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public virtual void SetTrainingActive(bool isActive)
    {
    }
}
