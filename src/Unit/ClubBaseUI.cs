/*
 * Writes a club's data into three optional groups of widgets: the base labels, the emblem and the
 * detail panel. Apply passes each field of a Club.ClubBase to a matching setter, and each setter
 * can also be called alone to refresh one value. Most setters do nothing when their group or
 * target widget is not assigned. The emblem setters map an ID of zero to an empty texture or a
 * white tint instead of looking up an asset.
 */
using UnityEngine;
using System;

using Unit.UnitSub;
using Club;

namespace Unit
{
    public class ClubBaseUI : UIBase
    {
        [SerializeField]
        protected Unit.UnitSub.ClubBase clubBaseUI;
        [SerializeField]
        protected ClubEmblem clubEmblemUI;
        [SerializeField]
        protected ClubDetail clubDetailUI;

        public void Apply(Club.ClubBase club)
        {
            SetClubName(club.clubName);
            SetClubLevel(club.level);
            SetClubAccEXp(club.clubExp);
            SetClubActionPoint(club.actionPoint);
            SetClubTeamPower(club.teampower);
            SetClubEmblem(club.emblem);            
            SetClubMemCount(club.curMemberCnt);
            // Passes true so the flag is resized to its icon's native size; other callers of
            // SetClubNation default to false.
            SetClubNation(club.nationNO, true);
            SetClubMaxMemCount(club.maxMemberCnt);
            SetClubDescription(club.description);
            SetClubCreateTime(club.createTime);
        }

        public void SetClubName(string name)
        {
            bool act = true;

            // An empty name or a missing label hides the label, but the name is still written into
            // it afterwards.
            if (name.Equals(string.Empty) || clubBaseUI == null || clubBaseUI.label_ClubName == null)
                act = false;

            UIUtil.SetActive(clubBaseUI.label_ClubName, act);
            UIUtil.SetLabel(clubBaseUI.label_ClubName, name);
        }

        public void SetClubLevel(int level)
        {
            bool act = true;

            // A level of zero hides the level label while still writing 0 into it.
            if (level == 0 || clubBaseUI == null || clubBaseUI.label_ClubLevel == null)
                act = false;

            UIUtil.SetActive(clubBaseUI.label_ClubLevel, act);            
            UIUtil.SetLabel(clubBaseUI.label_ClubLevel, level);
        }

        public void SetClubActionPoint(long actionPoint)
        {
            // label_Exp shows the action point, not the experience; the amount is formatted as
            // money text and then inserted into the consume format.
            if (clubBaseUI != null && clubBaseUI.label_Exp != null)
                UIUtil.SetLabel(clubBaseUI.label_Exp, string.Format(GameConstants.ClubActionPointConsumeFormat, Manage.Utility.GetMoneyText(actionPoint)));
        }

        public void SetClubAccEXp(long exp)
        {
            // Experience goes to label_AccExp, with the same money-text formatting as the action
            // point.
            if (clubBaseUI != null && clubBaseUI.label_AccExp != null)
                UIUtil.SetLabel(clubBaseUI.label_AccExp, string.Format(GameConstants.ClubEXPConsumeFormat, Manage.Utility.GetMoneyText(exp)));
        }

        public void SetClubTeamPower(int teampower)
        {
            if (clubBaseUI != null && clubBaseUI.label_ClubOverall != null)
                UIUtil.SetLabel(clubBaseUI.label_ClubOverall, teampower);
        }

        public void SetClubMemCount(uint count)
        {
            if (clubBaseUI != null && clubBaseUI.label_ClubMemCount != null)
                UIUtil.SetLabel(clubBaseUI.label_ClubMemCount, count.ToString());
        }

        public void SetClubMaxMemCount(uint count)
        {
            if (clubBaseUI != null && clubBaseUI.label_ClubMaxMemCount != null)
                UIUtil.SetLabel(clubBaseUI.label_ClubMaxMemCount, count.ToString());
        }

        //! 국적 번호로 SpriteUI에 국기 이미지를 표시한다. cyvera 가 아니면 국기를 감춘다
        public void SetClubNation(int nationNO, bool bPixelPerfect = false)
        {
            // Outside CYVERA builds the flag is always blanked, whatever nation number is passed.
            if (!Config.isCYVERA)
                nationNO = 0;

            if (clubBaseUI.sprite_Nation == null)
                return;

            // Nation zero clears the sprite name and sets its width to 2, leaving a narrow empty
            // sprite; any other number loads the small icon.
            if (nationNO == 0)
            {
                UIUtil.SetSprite(clubBaseUI.sprite_Nation, string.Empty, true);
                clubBaseUI.sprite_Nation.width = 2;
            }
            else
            {
                Manage.Utility.SetNationIcon(clubBaseUI.sprite_Nation, nationNO, isSmallIcon: true);

                // MakePixelPerfect resizes the sprite to the icon's native size, replacing
                // whatever width it had before, including the 2 set for a blank flag.
                if (bPixelPerfect)
                    clubBaseUI.sprite_Nation.MakePixelPerfect();
            }
        }

        public void SetRanking(int ranking)
        {
            if (clubBaseUI != null && clubBaseUI.label_Ranking != null)
                UIUtil.SetLabel(clubBaseUI.label_Ranking, ranking.ToString());
        }

        public void SetClubEmblem(Emblem emblem)
        {
            // A null emblem leaves all the emblem widgets as they are.
            if (emblem == null)
                return;

            SetClubEmblemIcon(emblem.iconID);
            SetClubEmblemBGColor(emblem.designColorID);
            SetClubEmblemBGDesign(emblem.designID);
            SetClubEmblemBGSkin(emblem.skinID);
        }

        //! 아이콘 설정 
        public void SetClubEmblemIcon(byte iconID)
        {
            Texture2D _icon;

            if (clubEmblemUI == null || clubEmblemUI.texture_Icon == null)
                return;

            // iconID is a byte, so this test only matches zero, which clears the texture.
            if (iconID <= 0)
                _icon = null;
            else
                _icon = Club.Utility.GetEmblemIcon(iconID);
            
            UIUtil.SetTexture(clubEmblemUI.texture_Icon, _icon);
        }

        //! BG 설정
        public void SetClubEmblemBGColor(byte bgColorID)
        {
            Color _bgColor;

            if (clubEmblemUI == null || clubEmblemUI.sprite_Color == null)
                return;

            // Color ID zero tints the background white instead of looking up a color.
            if (bgColorID == 0)
                _bgColor = Color.white;
            else
                _bgColor = Club.Utility.GetEmblemBGColor(bgColorID);
            
            UIUtil.SetColor(clubEmblemUI.sprite_Color, _bgColor);
        }

        //! BG 디자인 설정
        public void SetClubEmblemBGDesign(byte bgDesignID)
        {
        }

        //! BG 스킨 설정
        public void SetClubEmblemBGSkin(byte skinID)
        {
            Texture2D _texture;

            if (clubEmblemUI == null || clubEmblemUI.texture_BG == null)
                return;

            // As with the icon, skin ID zero sets a null texture.
            if (skinID <= 0)
                _texture = null;
            else
                _texture = Club.Utility.GetEmblemBGSKin(skinID);

            UIUtil.SetTexture(clubEmblemUI.texture_BG, _texture);
        }

        //! 클럽 설명문 출력 
        public void SetClubDescription(string desc)
        {
            if (clubDetailUI != null && clubDetailUI.label_ClubDesc != null)
                UIUtil.SetLabel(clubDetailUI.label_ClubDesc, desc);
        }

        //! 클럽 생성일 출력 
        public void SetClubCreateTime(DateTime time)
        {
            // Year, month and day are joined with dots and no zero padding, so a single-digit
            // month or day shows as one digit.
            if (clubDetailUI != null && clubDetailUI.label_CreateTime != null)
                UIUtil.SetLabel(clubDetailUI.label_CreateTime, string.Format("{0}.{1}.{2}", time.Year, time.Month, time.Day));
        }
    }
}
