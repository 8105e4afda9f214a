/*
 * Fills a small player info box from a PlayerBase. The basic panel is updated if it is assigned.
 * Both rank panels are then updated, and only the one that fits the player's role is left visible.
 * The rank panels are created on the first Apply with a player and kept in fields for later calls.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDetailInfoUI
{
    public enum InfoType
    {
        Equip           = 0,
        Skill           = 1,
        Grow            = 2,
        Price             = 3,
    }
}

/// <summary>
/// プレイヤー情報の小窓のマネージャー的な.
/// </summary>
[System.Serializable]
public class PlayerInfoBoxUI : UIBase
{
    [SerializeField]
    private Unit.PlayerBaseUI uiPlayerBase;

    [SerializeField]
    private GameObject goRootBatterPosRank;

    [SerializeField]
    private GameObject goRootPitchRank;

    private Unit.PlayerPositionRankUI uiPositionRank;
    private Unit.PlayerPitchRankUI uiPitchRank;

    public void Apply(PlayerBase player)
    {
        // With no player, no panel is touched; only the card icon atlas helper runs on this object
        // before returning.
        if (player == null)
        {
            Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
            return;
        }

        SetPlayerBaseUI(player);
        SetPositionRankUI(player);
        SetPitchRankUI(player);
    }
    /// <summary>
    /// 基本情報UIの初期化.
    /// </summary>
    private void SetPlayerBaseUI(PlayerBase player)
    {
        if (uiPlayerBase != null)
        {
            uiPlayerBase.Apply(player);
        }
    }
    /// <summary>
    /// ポジションランク情報UIの初期化.
    /// </summary>
    private void SetPositionRankUI(PlayerBase player)
    {
        if (uiPositionRank == null)
        {
            // Created once under goRootBatterPosRank; if GetPrefab yields null, the field stays
            // null and creation is tried again on the next Apply.
            uiPositionRank = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(goRootBatterPosRank, new UIResc(UIRescourceType.PlayerPositionRank.ToString()), true);
        }

        if (uiPositionRank != null)
        {
            uiPositionRank.Apply(player);
            // Hidden for pitchers; SetPitchRankUI uses the opposite test, so at most one rank
            // panel is visible.
            uiPositionRank.SetActive(!player.isPitcher);
        }
    }
    /// <summary>
    /// 投手ランクUIの初期化.
    /// </summary>
    private void SetPitchRankUI(PlayerBase player)
    {
        if (uiPitchRank == null)
        {
            uiPitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(goRootPitchRank, new UIResc(UIRescourceType.PlayerPitchRank.ToString()), true);
        }

        if (uiPitchRank != null)
        {
            uiPitchRank.Apply(player);
            uiPitchRank.SetActive(player.isPitcher);
        }
    }
}
