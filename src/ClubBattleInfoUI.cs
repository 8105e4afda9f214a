using UnityEngine;

public class ClubBattleInfoUI : UIBase
{
    #region UI Variables
    [SerializeField] GameObject goBattleActive;
    [SerializeField] UISprite sprite_BattleIcon;
    #endregion

    #region Properties
    /// <summary>
    /// Resolved from the singleton on every access rather than cached, so each Refresh reads the
    /// manager's current club war state.
    /// </summary>
    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    #endregion

    #region Event Methods
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Apply only delegates to Refresh, so both calls leave the panel in the same state.
    /// </summary>
    public void Apply()
    {
        Refresh();
    }

    public void Refresh()
    {
        bool isOpenedClubWar = clubMgr.clubWarInfo.isOpenedClubWar;

        // The active marker and the icon tint below are both driven by this one flag, so they
        // switch together.
        UIUtil.SetActive(goBattleActive, isOpenedClubWar);

        UIColor clColor;
        if (isOpenedClubWar)
        {
            clColor = ContentsColorTBL.GetColor(ContentsColorTBL.CONTENTS_COLOR_TBL.ClubWar);
        }
        else
        {
            clColor = ContentsColorTBL.GetColor(ContentsColorTBL.CONTENTS_COLOR_TBL.NotActive);
        }

        UIUtil.SetColor(sprite_BattleIcon, clColor);
    }
    #endregion
}
