/*
 * One row of the weekly rank list. Apply fills the rank number and its background colour, team
 * symbol, nation icon, name, points and previous rank, then shows the change in rank with up or
 * down arrows. A click requests that user's lineup over the global protocol, using the stored
 * userRank.
 */
using UnityEngine;

public class VersusModeWeeklyRankItemUI : UIBase {
    [SerializeField]
    UILabel label_RankNo;

    [SerializeField]
    UISprite sprite_RankNoBG;

    [SerializeField]
    UISprite sprite_TeamSymbol;

    [SerializeField]
    UISprite sprite_National;

    [SerializeField]
    UILabel label_UserName;

    [SerializeField]
    UILabel label_UserRankPoint;

    [SerializeField]
    UILabel label_PrevRank;

    [SerializeField]
    UILabel label_CompareRank;

    [SerializeField]
    GameObject goUpArrow;

    [SerializeField]
    GameObject goDownArrow;

    public Versus.UserRankInfo userRank;

    public override void Init()
    {
        base.Init();
    }

    public void Apply( Versus.UserRankInfo _userRank )
    {
        // Stored before the null check, so Apply(null) clears the lineup target while the visuals
        // keep their previous values.
        this.userRank = _userRank;

        if ( _userRank == null )
            return;

        UIUtil.SetLabel( this.label_RankNo, Manage.Utility.GetMoneyText( _userRank.ranking ) );
        UIUtil.SetColor( this.sprite_RankNoBG, (Color)this.GetColorByRankBG( _userRank.ranking ) );

        var _teamData = TeamListTBL.GetDataFromTeamNO( _userRank.userTeamNo );

        if ( _teamData != null )
        {
            UIUtil.SetSprite( Manage.Utility.GetTeamSymbolAtlas_64( this.sprite_TeamSymbol ), _teamData.teamLogo_Temp01 );
        }

        this.SetUserNation( _userRank.userNational );

        UIUtil.SetLabel( this.label_UserName, _userRank.userTeamName );
        UIUtil.SetLabel( this.label_UserRankPoint, Manage.Utility.GetStringFormat( 913051, Manage.Utility.GetMoneyText( _userRank.rankPoint ) ) );

        // A prevRanking of 0 or less means there is no previous rank, and a fixed text id is shown
        // instead of a number.
        if ( 0 < _userRank.prevRanking )
        {
            UIUtil.SetLabel( this.label_PrevRank, Manage.Utility.GetStringFormat( 913061, Manage.Utility.GetMoneyText( _userRank.prevRanking ) ) );
        }
        else
        {
            UIUtil.SetLabel( this.label_PrevRank, 913062 );
        }

        // The difference is prevRanking minus ranking: previous 5 and now 2 gives 3, previous 2
        // and now 5 gives -3. When they are equal, localized text replaces the number 0.
        bool isNoChange = ( _userRank.prevRanking - _userRank.ranking == 0 );
        // The change label is hidden entirely when there is no previous rank, whatever text it was
        // given.
        UIUtil.SetActive( this.label_CompareRank, ( 0 < _userRank.prevRanking ) );

        UIUtil.SetLabel( this.label_CompareRank, !isNoChange ? Manage.Utility.GetMoneyText( _userRank.prevRanking - _userRank.ranking ) : Module_localization.GetText( 3541404818u ) );

        // A lower rank number is better, so ranking < prevRanking means the user climbed. Both
        // arrows stay hidden when the rank is unchanged or there is no previous rank.
        UIUtil.SetActive( this.goUpArrow, ( _userRank.ranking < _userRank.prevRanking && 0 < _userRank.prevRanking ) );
        UIUtil.SetActive( this.goDownArrow, ( _userRank.ranking > _userRank.prevRanking && 0 < _userRank.prevRanking ) );
    }

    private void SetUserNation( int nationID, bool bPixelPerfect = true )
    {
        // Outside CYVERA the nation is always treated as absent, whatever the server sends.
        if ( Config.isCYVERA == false )
        {
            nationID = 0;
        }

        if ( this.sprite_National == null )
            return;

        // A nonzero nation shows its icon, sized pixel-perfect when bPixelPerfect is true. Zero
        // falls back to a placeholder sprite.
        if ( nationID != 0 )
        {
            Manage.Utility.SetNationIcon( this.sprite_National, nationID, true );

            if ( bPixelPerfect )
            {
                this.sprite_National.MakePixelPerfect();
            }
        } else {
            UIUtil.SetSprite( this.sprite_National, "ui_courtesy_letter_03_bg", true );
            // The placeholder branch sets the width to 2 directly and ignores bPixelPerfect.
            this.sprite_National.width = 2;
        }
    }

    /// <summary>
    /// Ranks 1, 2 and 3 each get their own colour; every other value, including 0 or a negative
    /// rank, shares the last colour.
    /// </summary>
    private UIColor GetColorByRankBG( int rank )
    {
        if ( rank == 1 )
        {
            return CustomColor.Color_08;
        }

        if ( rank == 2 )
        {
            return CustomColor.Color_04;
        }

        if ( rank == 3 )
        {
            return new UIColor( 132, 68, 53 );
        }

        return new UIColor( 170, 141, 83 );
    }

    public void OnClickLineupView()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if ( this.userRank == null )
            return;

        // The sound plays before the null check, so clicking an empty row still sounds.
        // userDevision is narrowed to a byte for the request.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP( this.userRank.userIndex, (byte)this.userRank.userDevision );
    }
}
