using UnityEngine;

/// <summary>
/// 클럽 랭킹 아이템.
/// </summary>
public class ClubTopRankItemUI : UIBase
{
    /// <summary>
    /// 클럽 랭킹 정보 적용
    /// </summary>
    /// <param name="clubRank">The club rank.</param>
    public void Apply (Club.ClubRank clubRank)
    {
        // A null rank changes nothing, so the previous rank, labels and button state stay on
        // screen.
        if (clubRank != null)
        {
            // OnEnter and OnMember read this field without a null check, so Apply must have run
            // with a non-null rank before either button is used.
            this.clubRank = clubRank;

            if (unit_ClubBase != null)
            {
                unit_ClubBase.Apply (clubRank.clubBase);
            }

            if (label_Rank != null)
            {
                // A rank of zero or below is shown as "-" instead of a number.
                UIUtil.SetLabel (label_Rank, 0 < clubRank.rank ? clubRank.rank.ToString () : "-");
            }

            if (button_Enter != null)
            {
                // Entering another club is offered only while the player is not in a club.
                UIUtil.SetButtonEnable (button_Enter, !Singleton<ClubManager>.Inst.isJoin, null, null);
            }

            ApplyStrings ();
        }
    }

    /// <summary>
    /// 문자 정보 갱신
    /// </summary>
    void ApplyStrings()
    {
        // 클럽 소속 Tier
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970008);

        // 클럽 대회 순위
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970047);

        // 클럽 대회 손위 보상
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970053);

        // 획득 점수
        Unit.StringUIs.SetLabel(unit_Strings, 3, 970054);

        // 리그
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970050);

        // 보드상 이동
        Unit.StringUIs.SetLabel(unit_Strings, 5, 970052);
    }

    /// <summary>
    /// 입장 클릭 하기
    /// </summary>
    public void OnEnter()
    {
        // The enter box is built from the club stored by the last Apply.
        ClubEnterBoxUI.SetInfo setInfo = new ClubEnterBoxUI.SetInfo(clubRank.clubBase);
        ClubEnterBoxUI.Open (setInfo);
    }

    /// <summary>
    /// 클럽원 클릭 하기
    /// </summary>
    public void OnMember()
    {
        ClubInterface.OnMemberView(clubRank.clubKey);
    }

    /// <summary>
    /// 버튼 클릭 사운드
    /// </summary>
    public void OnOKSound()
    {
        AppSound.PlayUISound (UIEffectSound.Ok, true, 0, 0);
    }

    /// <summary>
    /// 취소 클릭 사운드
    /// </summary>
    public void OnCancelSound()
    {
        AppSound.PlayUISound (UIEffectSound.Cancel, true, 0, 0);
    }

    // UIs
    [SerializeField]
    Unit.StringUIs unit_Strings = null;
    [SerializeField]
    Unit.ClubBaseUI unit_ClubBase = null;
    [SerializeField]
    UILabel label_Rank = null;
    [SerializeField]
    UIButtonEx button_Enter = null;

    // Ref
    Club.ClubRank clubRank = null;
}
