using System;
using System.Collections.Generic;
using UnityEngine;

namespace Club
{
    /// <summary>
    /// Shared helpers of the club: ranks and their rights, the emblem (key packing, icons, colors,
    /// skins), buff bonuses, the member list's filter and sort, occupation sorts and names, and
    /// the server's times.
    /// </summary>
    public static class Utility
    {
        // Emblem textures, one per id (icon) or per resource name (icon, skin).
        const string EMBLEM_ICON_PATH = "UserInterface/Texture2D/ClubEmblem/Icon";
        const string EMBLEM_SKIN_PATH = "UserInterface/Texture2D/ClubEmblem/Skin";

        // Pattern colors by id, from 1. No color table ships with the game's data, so the ids
        // walk this set in order and wrap round.
        static readonly Color[] EMBLEM_COLORS =
        {
            new Color(0.80f, 0.16f, 0.16f),
            new Color(0.91f, 0.47f, 0.12f),
            new Color(0.96f, 0.80f, 0.16f),
            new Color(0.36f, 0.70f, 0.20f),
            new Color(0.12f, 0.55f, 0.40f),
            new Color(0.16f, 0.60f, 0.85f),
            new Color(0.15f, 0.27f, 0.70f),
            new Color(0.45f, 0.25f, 0.70f),
            new Color(0.85f, 0.35f, 0.60f),
            new Color(0.45f, 0.30f, 0.18f),
            new Color(0.50f, 0.50f, 0.50f),
            new Color(0.12f, 0.12f, 0.12f),
        };

        // Join menu labels, as the search list labels its join button.
        const int STRING_JOIN_AUTO = 970009;
        const int STRING_JOIN_SIGNUP = 970010;

        static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// How the member list can be ordered.
        /// </summary>
        public enum SortType
        {
            WeekExp = 0,
            AccExp,
            Overall,
        }

        #region Time
        /// <summary>
        /// The server sends times as seconds since 1970-01-01 UTC; this turns them into local time.
        /// </summary>
        public static DateTime GetLocalTime(int spanSec)
        {
            return UNIX_EPOCH.AddSeconds(spanSec).ToLocalTime();
        }
        #endregion

        #region Rank
        /// <summary>
        /// The rank's name from the authority table; empty for a rank the table lacks.
        /// </summary>
        public static string GetAuthName(ClubMemberLevel authLevel)
        {
            ClubAuthData data = ClubAuthorityTBL.GetData((int)authLevel);
            if (data == null)
                return string.Empty;

            return Manage.Utility.GetString(data.nameID);
        }

        /// <summary>
        /// Shows the rank's icon; a rank the table lacks clears the sprite.
        /// </summary>
        public static void SetAuthImage(UISprite sprite, ClubMemberLevel authLevel, bool makePixelPerfect = true)
        {
            if (sprite == null)
                return;

            ClubAuthData data = ClubAuthorityTBL.GetData((int)authLevel);
            UIUtil.SetSprite(sprite, data != null ? data.iconName : string.Empty, makePixelPerfect);
        }

        /// <summary>
        /// Whether the rank holds this right.
        /// </summary>
        public static bool IsAuth(ClubAuthority authority, ClubMemberLevel authLevel)
        {
            return ClubAuthorityTBL.IsAuthority((int)authLevel, authority);
        }

        /// <summary>
        /// How many members of the own club hold the rank; 0 outside a club.
        /// </summary>
        public static int GetAuthMemberCount(ClubMemberLevel authLevel)
        {
            Users members = Singleton<ClubManager>.Inst.members;
            return members != null ? members.GetAuthLevelCount(authLevel) : 0;
        }
        #endregion

        #region Join / Access
        /// <summary>
        /// Auto and Signup (Apply) have their menu text; the others show their own name.
        /// </summary>
        public static string GetJoinTypeName(JoinType joinType)
        {
            switch (joinType)
            {
                case JoinType.Auto: return Manage.Utility.GetString(STRING_JOIN_AUTO);
                case JoinType.Signup: return Manage.Utility.GetString(STRING_JOIN_SIGNUP);
            }
            return joinType.ToString();
        }

        public static string GetAccessTypeName(AccessType accessType)
        {
            return accessType.ToString();
        }
        #endregion

        #region Emblem
        /// <summary>
        /// Packs the four emblem ids into one key, a byte each: icon lowest, then pattern, pattern
        /// color and skin highest.
        /// </summary>
        public static int MakeEmblemKey(byte iconID, byte designID, byte designColorID, byte skinID)
        {
            return iconID | (designID << 8) | (designColorID << 16) | (skinID << 24);
        }

        /// <summary>
        /// Unpacks a key made by MakeEmblemKey.
        /// </summary>
        public static void MakeEmblemIDs(int key, out byte iconID, out byte designID, out byte designColorID, out byte skinID)
        {
            iconID = (byte)(key & 0xFF);
            designID = (byte)((key >> 8) & 0xFF);
            designColorID = (byte)((key >> 16) & 0xFF);
            skinID = (byte)((key >> 24) & 0xFF);
        }

        /// <summary>
        /// The icon texture of an icon id, named by the id.
        /// </summary>
        public static Texture2D GetEmblemIcon(byte iconID)
        {
            return GetEmblemIcon(iconID.ToString());
        }

        public static Texture2D GetEmblemIcon(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
                return null;

            return AssetLoader.LoadAsset<Texture2D>(EMBLEM_ICON_PATH, rescName);
        }

        /// <summary>
        /// The pattern color of a color id; id 0 and below give white.
        /// </summary>
        public static Color GetEmblemBGColor(byte colorID)
        {
            if (colorID <= 0)
                return Color.white;

            return EMBLEM_COLORS[(colorID - 1) % EMBLEM_COLORS.Length];
        }

        /// <summary>
        /// The background texture of a skin id, by the skin table's resource name; null for an id
        /// the table lacks.
        /// </summary>
        public static Texture2D GetEmblemBGSKin(byte skinID)
        {
            EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData(skinID);
            return data != null ? GetEmblemBGSKin(data.rescName) : null;
        }

        public static Texture2D GetEmblemBGSKin(string rescName)
        {
            if (string.IsNullOrEmpty(rescName))
                return null;

            return AssetLoader.LoadAsset<Texture2D>(EMBLEM_SKIN_PATH, rescName);
        }
        #endregion

        #region Buff
        /// <summary>
        /// Whether a buff of this type sits in one of the own club's slots and has time left.
        /// </summary>
        public static bool IsUseBuff(ClubBuffType buffType)
        {
            return GetUseBuff(buffType) != null;
        }

        /// <summary>
        /// The amount the running buff of this type adds to baseCount: a percentage of it (effect
        /// type 1) or a fixed amount (effect type 2). 0 when no such buff runs.
        /// </summary>
        public static long CalcBuff_Discount(long baseCount, ClubBuffType buffType)
        {
            ClubBuffData data = GetUseBuff(buffType);
            if (data == null)
                return 0L;

            switch (data.buffEffType)
            {
                case 1: return baseCount * data.buffValue / 100L;
                case 2: return data.buffValue;
            }
            return 0L;
        }

        static ClubBuffData GetUseBuff(ClubBuffType buffType)
        {
            Buffs buffs = Singleton<ClubManager>.Inst.buffs;
            if (buffs == null)
                return null;

            for (int i = 0; i < buffs.buffSlot.Count; ++i)
            {
                BuffSlot slot = buffs.buffSlot[i];
                if (slot == null || !slot.isEqiup || slot.expireTimer.isExpire)
                    continue;

                ClubBuffData data = ClubBuffTBL.GetData(slot.buffID);
                if (data != null && data.buffType == buffType)
                    return data;
            }
            return null;
        }
        #endregion

        #region Member list
        /// <summary>
        /// A new list of the members of one rank; None keeps every member.
        /// </summary>
        public static List<User> FliterList(List<User> members, ClubMemberLevel authLevel)
        {
            if (authLevel == ClubMemberLevel.None)
                return new List<User>(members);

            return members.FindAll(user => user.authLevel == authLevel);
        }

        /// <summary>
        /// Sorts in place by the chosen value, highest first when isHigh; ties go by rank (higher
        /// rank first), then by name.
        /// </summary>
        public static void MultiCompare(List<User> members, SortType sortType, bool isHigh)
        {
            members.Sort((left, right) =>
            {
                int result = GetSortValue(left, sortType).CompareTo(GetSortValue(right, sortType));
                if (isHigh)
                    result = -result;
                if (result == 0)
                    result = ((int)left.authLevel).CompareTo((int)right.authLevel);
                if (result == 0)
                    result = string.CompareOrdinal(left.userName, right.userName);
                return result;
            });
        }

        static long GetSortValue(User user, SortType sortType)
        {
            switch (sortType)
            {
                case SortType.WeekExp: return user.weekEXP;
                case SortType.AccExp: return user.accExp;
                case SortType.Overall: return user.teamPower;
            }
            return 0L;
        }
        #endregion

        #region Mission
        /// <summary>
        /// Missions whose reward waits come first, then those in progress, then the finished ones;
        /// each group by id.
        /// </summary>
        public static int CompareClubMission(IMission left, IMission right)
        {
            int result = ((int)left.state).CompareTo((int)right.state);
            if (result == 0)
                result = left.uID.CompareTo(right.uID);
            return result;
        }
        #endregion

        #region Occupy
        /// <summary>
        /// The name of a stadium's field (fieldIdx from 0); empty when the stadium or the field is
        /// not in the table.
        /// </summary>
        public static string GetFieldName(int stadiumID, int fieldIdx)
        {
            ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData(stadiumID);
            if (data == null || data.fieldNameID == null || fieldIdx < 0 || data.fieldNameID.Length <= fieldIdx)
                return string.Empty;

            return Manage.Utility.GetString(data.fieldNameID[fieldIdx]);
        }

        /// <summary>
        /// Party members by points, highest first; ties by slot.
        /// </summary>
        public static int CompareByOccupyParty(OccupyUser left, OccupyUser right)
        {
            int result = right.userPoint.CompareTo(left.userPoint);
            if (result == 0)
                result = left.slotIdx.CompareTo(right.slotIdx);
            return result;
        }

        /// <summary>
        /// Fields by points, highest first; ties by field number.
        /// </summary>
        public static int CompareByOccupyField(OccupyField left, OccupyField right)
        {
            int result = right.fieldPoint.CompareTo(left.fieldPoint);
            if (result == 0)
                result = left.fieldIdx.CompareTo(right.fieldIdx);
            return result;
        }

        /// <summary>
        /// The stadium the user chose first, then the rest by stadium id.
        /// </summary>
        public static int CompareByOccupyStadium(Occupy left, Occupy right)
        {
            int result = right.isUserOccupy.CompareTo(left.isUserOccupy);
            if (result == 0)
                result = left.stadiumID.CompareTo(right.stadiumID);
            return result;
        }
        #endregion
    }
}
