/*
 * Declares serializable groups of UI widget references and enum settings for team, player card,
 * user, club, team ability, trophy and staff displays. [Serializable] lets Unity store each group
 * inside a component's serialized fields and show its parts in the Inspector. Two groups add
 * behaviour: StatOptions turns its array of stat types into a Bit32Flag, and TeamAbilityInfo looks
 * up an effect texture under its active background on demand. No group checks its references, so
 * an unassigned field stays null until something fills it.
 */
using System;
using Manage;
using Unit;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Unit.UnitSub
{
    /// <summary>
    /// Pairs the main background texture with the BG_TYPE value kept alongside it.
    /// </summary>
    [Serializable]
    public class MainTexture
    {
        public UITexture        texture_MainBG;
        /// <summary>
        /// New instances start at BG_1. A value saved in a scene or prefab replaces this default
        /// when Unity deserializes the group.
        /// </summary>
        public BG_TYPE          enum_Type = BG_TYPE.BG_1;
    }

    [Serializable]
    public class TeamBase
    {
        public UnitEnum.Length          enum_TeamName;                      // 팀명
        public UILabel                  label_TeamName;                     // 팀 이름
        public UnitEnum.TeamSymbol      enum_Symbol;
        public UISprite                 sprite_TeamSymbol;                  // 팀 문장
        public UnitEnum.TeamEmblem      enum_Emblem;
        public UITexture                texture_TeamEmblem;
        public UIWidget                 widget_TeamColor;                   // 팀 문장&엠블럼 배경 컬러
        public UIWidget                 widget_TeamSubColor;                // 팀 문장&엠블럼 배경2 컬러
        public UIWidget                 widget_TeamSymbolColor;             // 팀 문장&엠블럼 아이콘 컬러
        /// <summary>
        /// Like enum_Type in MainTexture, Korean is only the starting value for new instances.
        /// </summary>
        public UnitEnum.Language        enum_Language       = UnitEnum.Language.Korean;
    }
    
    /// <summary>
    /// Like PlayerPosition and StaffPosition, this group carries a UnitEnum.Language next to its
    /// label. Unlike TeamBase, these groups have no initializer, so new instances hold the enum's
    /// zero value until the Inspector or code sets one.
    /// </summary>
    [Serializable]
    public class PlayerName
    {
        public UnitEnum.Language        enum_Language;
        public UnitEnum.NameType        enum_NameType;
        public UILabel                  label_Name;
    }

    /// <summary>
    /// PlayerYear, PlayerEnchant, PlayerCard, PlayerMonthly, PlayStyle and StaffGrade each store a
    /// UnitEnum.Size beside their widgets. None of them sets a default, so each starts at the
    /// enum's zero value.
    /// </summary>
    [Serializable]
    public class PlayerYear
    {
        public UnitEnum.Size            enum_YearSize;
        public UILabel                  label_Year;
        public UISprite                 sprite_YearBG;
    }

    [Serializable]
    public class PlayerPosition
    {
        public UnitEnum.Language        enum_Language;
        public UnitEnum.PositionType    enum_PosType;
        public UILabel                  label_Position;
        public UILabel                  label_SlotIndex;         // 소속 라인업 몇번!
    }

    [Serializable]
    public class PlayerEnchant
    {
        public UnitEnum.Size            enum_EnchantSize;
        public UILabel                  label_Enchant;
        public UISprite                 sprite_EnchantBG;
        public UISprite                 sprite_EnchantBorder;
        public UISprite                 sprite_Training;
    }

    [Serializable]
    public class PlayerRank
    {
        public UILabel                  label_Rank;
        public UISprite                 sprite_RankBG;
        public UISprite                 sprite_RankBorder;
        public UISprite                 sprite_RankStar;
        public UITexture                texture_Signature;          // 시그니처
        public UITexture                texture_SignatureEff;          // 시그니처 이펙트
    }

    [Serializable]
    public class PlayerCard
    {
        public UnitEnum.Size            enum_PictureSize;
        public UITexture                texture_Picture;
        public UILabel                  label_Overall;
        public UISprite                 sprite_Condition;
        public UILabel                  label_Hands;
        public UILabel                  label_Level;
        public UISprite                 sprite_SpecialMotion;       // 스페셜 모션
    }

    [Serializable]
    public class PlayerCardKind
    {
        public UnitEnum.CardKind        enum_CardKind;
        public UISprite                 sprite_KindDeco;
        public UISprite                 sprite_ThemeEmblem;
        public UISprite                 sprite_KindBar;
    }

    [Serializable]
    public class PlayerLiveOverall
    {
        public UILabel                  label_Overall;
        public UISprite                 sprite_liveIcon;
    }

    [Serializable]
    public class PlayerMonthly
    {
        public UnitEnum.Size            enum_MonthlySize;
        public UISprite                 sprite_MonthlyIcon;
        public UILabel                  label_MonthlyNo;
        public GameObject               go_MonthlyEffect;
    }

    [Serializable]
    public class TeamUniform
    {
        public GameObject               sp_Uniformicon;
    }

    [Serializable]
    public class StatOptions
    {
        /// <summary>
        /// Get passes each entry's integer value to Bit32Flag.Active. A null array makes Get throw,
        /// while an empty array returns a new Bit32Flag on which Active was never called.
        /// </summary>
        public UnitEnum.PlayerStatType[]        enum_StatOption;

        /// <summary>
        /// Builds a new flag on every call rather than caching one, so changes to enum_StatOption
        /// show up on the next call. For example, entries with values 2 and 5 lead to Active(2) and
        /// then Active(5). A duplicate entry calls Active again with the same value.
        /// </summary>
        public Bit32Flag Get()
        {
            var flag = new Bit32Flag();
            for (var i = 0; i < enum_StatOption.Length; ++i)
                flag.Active((int)enum_StatOption[i]);

            return flag;
        }
    }

    // UserProfile
    [Serializable]
    public class UserBase
    {
        public UILabel                  label_UserName;
        public UISprite                 sprite_Nation;
        public GameObject               object_IsUserTeam;
    }

    /// <summary>
    /// Every club value, the counts and experience included, is held as a UILabel, so numbers reach
    /// this group only as text set on those labels.
    /// </summary>
    [Serializable]
    public class ClubBase
    {
        public UILabel                      label_ClubName;
        public UILabel                      label_ClubLevel;
        public UILabel                      label_Exp;
        public UILabel                      label_AccExp;
        public UILabel                      label_ClubOverall;
        public UILabel                      label_ClubMemCount;
        public UILabel                      label_ClubMaxMemCount;
        public UISprite                     sprite_Nation;
        public UILabel                      label_Ranking;
    }

    [Serializable]
    public class ClubEmblem
    {
        public UISprite                     sprite_Color;
        public UITexture                    texture_BG;
        public UITexture                    texture_Icon;
    }

    [Serializable]
    public class ClubDetail
    {
        public UILabel                      label_ClubDesc;
        public UILabel                      label_CreateTime;
    }

    [Serializable]
    public class ClubMember
    {
        public UILabel                      label_UserName;
        public UISprite                     sprite_TeamSymbol;
        public UISprite                     sprite_Nation;
        public UILabel                      label_AuthName;
        public UISprite                     sprite_AuthIcon;
        public UILabel                      label_WeekExp;
        public UILabel                      label_ClubGold;
        public UILabel                      label_Overall;
    }

    [Serializable]
    public class RetiredIcon
    {
        public GameObject go_RetiredIcon;
    }

    // OwnTeamAbility
    [Serializable]
    public class TeamAbilityInfo
    {
        /// <summary>
        /// Mixes widgets with plain GameObjects and one computed property. texture_ActiveEff is not
        /// stored with the other fields, because Unity serializes fields and not properties.
        /// </summary>
        public UILabel                      label_Name;
        public UILabel                      label_Desc;
        public UISprite                     sprite_Frame;
        public UISprite                     sprite_IconBG;
        public UISprite                     sprite_Icon;
        public UISprite                     sprite_BG;
        public UISprite         sprite_ActiveBG;
        public UnityEngine.GameObject go_EquipEff;
        /// <summary>
        /// An array, so its length is whatever the Inspector or code assigns; nothing here fixes a
        /// count.
        /// </summary>
        public GameObject[]                 go_rank;
        /// <summary>
        /// Looked up on each read rather than stored: FindChildComponentByName searches the
        /// transform of sprite_ActiveBG for a UITexture named EffectPanel_Sprite. sprite_ActiveBG
        /// must be assigned, or the read fails with an exception before any search happens.
        /// </summary>
        public UITexture texture_ActiveEff
        {
            get
            {
                return sprite_ActiveBG.transform.FindChildComponentByName<UITexture>("EffectPanel_Sprite");
            }
        }
    }

    [Serializable]
    public class TeamAbilityAddStat
    {
        public UILabel label_Addstat;
    }

    [Serializable]
    public class TeamPowerInfo
    {
        public UIProgressBar uiProgressInfo;
        public UILabel label_TeamPowerGrade;
        public UILabel label_TeamPowerPoint;
        public UISprite label_TeamPowerColor;

        public UILabel label_BatterPowerInfo;
        public UILabel label_PitcherPowerInfo;
    }

    [Serializable]
    public class TrophyInfo
    {
        public UITexture    texture_TrophyIcon;
        public UILabel label_Count;
        public UILabel      label_Name;
        public UILabel      label_Desc;
    }

    [Serializable]
    public class StaffPosition
    {
        public UnitEnum.Language        enum_Language;
        public UISprite                 sprite_Position;
        public UILabel                  label_Position;
    }

    [Serializable]
    public class PlayStyle
    {
        public UnitEnum.Size        enum_Size;
        public UILabel              label_Style;
        public UISprite             sprite_Style;
    }

    [Serializable]
    public class StaffGrade
    {
        public UnitEnum.Size            enum_Size;
        public UILabel                  label_Grade;
        public UISprite                 sprite_GradeBG;
        public UISprite                 sprite_GradeMark;
        public UISprite                 sprite_GradeBorder;
    }
}
