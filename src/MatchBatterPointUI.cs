/*
 * Drives the batter's aiming marker: a contact box sized from the batter's contact stat against
 * the current pitcher's hand, a star gauge for batting power, and a bat sprite tilted by the
 * marker's height. Entering PitchAndSteal stores the projected strike-zone center as a screen
 * anchor and refreshes both gauges. Later Refresh calls offset the marker from that anchor by
 * touch delta. Visibility is chosen per state from flags read live through GameManager and
 * GameInfo.
 */
using DG.Tweening;
using Match;
using UnityEngine;

/// <summary>
/// 타자 스트라이크 존(노란 네모), 방향 키 (BatPoint, BatPointUpDown)
/// </summary>
public class MatchBatterPointUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    private GameObject  object_Bat;
    [SerializeField]
    private UISprite    sprite_ContactBox;
    [SerializeField]
    private UISprite[]  sprite_PowerPoints;

    // 스크린 좌표로서 사용
    Vector2 sZoneScreenPos = Vector2.zero;

    #region Get Game Data

    /// <summary>
    /// These accessors go through Match.Instance on every read, so batter and pitcher always
    /// reflect the current at-bat.
    /// </summary>
    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    Player batter { get { return gameMgr.attackTeam.curBatter; } }   
    Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }

    #endregion

    #region 

    public override void Init ()
	{
        base.Init();
    }

    public override void Clear ()
	{
        base.Clear();
    }

    /// <summary>
    /// 별 파워에 대한 표시
    /// </summary>
    public void RefreshPowerPoint()
    {
        if ( sprite_PowerPoints != null && sprite_PowerPoints.Length > 0 )
        {  
            float BPower = batter.playerStatus.GetStatus(PlayerStatusType.B_Power);
            // Every star is hidden first so that exactly one sprite ends up shown.
            for (int star = 0; star < sprite_PowerPoints.Length; star++)
            {
                UIUtil.SetActive(sprite_PowerPoints[star], false);
            }

            // Thresholds are exclusive: 60 gives index 0, 90 gives 2, 130 gives 3, 131 gives 4.
            // The array therefore needs as many entries as the highest index reached.
            int nStar = 0;
            if( BPower > 60 )
            {
                if( BPower > 80 )
                {
                    if( BPower > 100 )
                    {
                        if ( BPower <= 130 )
                            nStar = 3;
                        else
                            nStar = 4;
                    }
                    else
                        nStar = 2;
                }
                else
                    nStar = 1;
            }

            UIUtil.SetActive(sprite_PowerPoints[nStar], true);
        }
    }

    /// <summary>
    /// 컨택 박스 (변경되는 시점 : 등판 시, 등판자에게서 우,좌투수를 비교해 결정 되니 SetPitcher 되는 시점에 갱신이 필요하다.)
    /// </summary>
    public void RefreshContactBox()
    {
        if (sprite_ContactBox == null)
            return;

        // Only visibility depends on the home-run flag; the box is still resized below.
        UIUtil.SetActive(sprite_ContactBox, gameMgr.isHomerun == false);

        // 타자 컨택 능력치(투수에게 만나는 좌우별 비율)에 따른 TopLeft RightBottom을 얻어낸다. (스크린 좌표)
        float stat = batter.playerStatus.GetStatus(pitcher.isLeftHand ? PlayerStatusType.B_ContactR : PlayerStatusType.B_ContactL);
        // f places the stat between the global status limits and is used as the Lerp factor.
        // Mathf.Lerp clamps it, so extDiff stays within the configured min and max, and f = 0.5
        // gives their midpoint.
        float f = Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, stat);
        float min = GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin);
        float max = GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax);
        float extDiff = Mathf.Lerp(min, max, f);

        // These corners describe a square of side extDiff centered on the world origin. Projecting
        // both corners and subtracting gives its on-screen span.
        Vector2 topLeft = new Vector3(extDiff * -0.5f, extDiff * -0.5f);       
        Vector2 rightBottom = new Vector3(extDiff * 0.5f, extDiff * 0.5f);

        // 스크린 좌표 > 월드 좌표계 방식으로 결정       
        Vector2 size = (Vector2)(Match.GameUtil.GameWorldToScreen(topLeft) - Match.GameUtil.GameWorldToScreen(rightBottom)) * Match.GameUtil.resolutionToWorld;
        // Abs is needed because the subtraction order can make either component negative,
        // depending on the projection.
        sprite_ContactBox.width = Mathf.RoundToInt(Mathf.Abs(size.x));
        sprite_ContactBox.height = Mathf.RoundToInt(Mathf.Abs(size.y));
    }

    #endregion


    #region MatchBatterPointUI

    /// <summary>
    /// 조작에 대한 변경사항 업데이트 후, 리포지션 하는 역활
    /// </summary>
    public void Refresh(Vector2 deltaPosition)
    {
        // 터치 이동량만큼 UI를 이동한다(화면에 표시되는 UI이므로 Screen 포지션 사용)
        transform.position = Match.GameUtil.ScreenToNGUIWorld(sZoneScreenPos + (deltaPosition * Match.GameUtil.resolutionToNGUI));

        if ( object_Bat )
        {
            // 배트의 방향에 대한 각도를 표현
            Vector3 b = Match.GameUtil.NGUIWorldToWorld(transform.position);

            // The z tilt grows with the distance of the marker's world y from 0.82. For a
            // right-handed batter, y = 1.02 gives a z component of 0.1. Left-handed batters get
            // the opposite sign, composed with a half-turn about z.
            if (batter.isLeftHand)
                object_Bat.transform.rotation = new Quaternion(0f, 0f, (0.82f - b.y) * 0.5f, 1f) * new Quaternion(0f, 0f, 1f, 0f);
            else
                object_Bat.transform.rotation = new Quaternion(0f, 0f, (b.y - 0.82f) * 0.5f, 1f);
        }
    }

    /// <summary>
    /// 타자 방향 조작키 등장 여부
    /// </summary>
    public void SetZoneBatting(bool bZoneBatting)
    {
        // 스트라이크 존을 조정하지 않을 시 방향 UI 등장
        SetActive(!bZoneBatting);

        // The anchor is recomputed only when the marker is being shown.
        if (bZoneBatting == false)
            Reposition();
    }

    public void Reposition()
    {
        sZoneScreenPos = Match.GameUtil.GameWorldToScreen(Utility.strikeZoneCenter);
    }

    #endregion

    #region IGameStateUI

    public void OnEnter(StateType state)
    {
        // Visibility is decided before the marker is positioned and its gauges refreshed.
        SetActive(state);

        if (state == StateType.PitchAndSteal)
        {
            sZoneScreenPos = Match.GameUtil.GameWorldToScreen(Utility.strikeZoneCenter);

            Reposition();
            // A zero delta puts the marker exactly on the new anchor and resets the bat angle to
            // match.
            Refresh(Vector2.zero);

            RefreshPowerPoint();
            RefreshContactBox();
        }
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// 투구, 주루 단계 또는 스윙 시
    /// </summary>
    public void SetActive(StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
                // Hidden during auto-tracking, after a Balls result, or while a bunt is readied.
                bActive = gameMgr.isAutoTracking == false && gameInfo.hitResult != HitResult.Balls && gameInfo.isBuntReady == false;
                sprite_ContactBox.alpha = 1f;
                break;
            case StateType.ThrowStart:
            case StateType.Throw:
                bActive = gameMgr.isAutoTracking == false && gameInfo.hitResult != HitResult.Balls && gameInfo.isBuntReady == false;
                sprite_ContactBox.alpha = 0.5f;
                break;

            case StateType.ThrowEnd:
                if (gameInfo.hitResult == HitResult.Ball || gameInfo.hitResult == HitResult.Strike)
                    bActive = gameMgr.isAutoTracking == false;
                if (gameInfo.isBuntReady || gameInfo.isSwing)
                    bActive = false;
                break;

            // TurnEnd keeps the current visibility; any unlisted state hides the marker.
            case StateType.TurnEnd: bActive = isActive; break;
        }

        SetActive(bActive);
    }
    #endregion
}
