using UnityEngine;

public static partial class AppAtlas
{
    // Atlas names that the screens read from AppAtlas itself.
    public const string cardCommonAtlas_New = "cardCommonAtlas_New";
    public const string effect_Card = "effect_Card";

    /// <summary>
    /// The shared sprite atlases, each loaded by name from the atlas folder, and the sprites that
    /// show a win, loss or draw. The Set* helpers put an atlas and a sprite on a UISprite and tell
    /// whether both were there to set.
    /// </summary>
    public static class Utility
    {
        const string ATLAS_PATH = "Atlas";

        const string CARD_COMMON_ATLAS = "CardCommonAtlas";
        const string TEAM_SYMBOL_ATLAS = "TeamSymbolAtlas";
        const string TEAM_SYMBOL_ATLAS_64 = "TeamSymbolAtlas_64";
        const string SEASON_EMBLEM_ATLAS = "SeasonEmblemAtlas";
        const string GRADE_EMBLEM_ATLAS_64 = "GradeEmblemAtlas_64";
        const string GRADE_EMBLEM_ATLAS_128 = "GradeEmblemAtlas_128";
        const string EVENT_EMBLEM_ATLAS = "EventEmblemAtlas";
        const string MISSION_PACKAGE_EMBLEM_ATLAS = "MissionPackageEmblemAtlas";
        const string EVENT_BANNER_ATLAS = "EventBannerAtlas";
        const string MAIN_BANNER_ATLAS = "MainBannerAtlas";

        public const string WLSprite_Win = "icon_win";
        public const string WLSprite_Lose = "icon_lose";
        public const string WLSprite_Draw = "icon_draw";

        /// <summary>
        /// The atlas component of the named atlas prefab; null when it does not load.
        /// </summary>
        public static UIAtlas GetUIAtlas(string atlasName)
        {
            if (string.IsNullOrEmpty(atlasName))
                return null;

            GameObject obj = AssetLoader.LoadAsset<GameObject>(ATLAS_PATH, atlasName);
            if (obj == null)
                return null;

            return obj.GetComponent<UIAtlas>();
        }

        public static UIAtlas GetCardCommonAtlas()      { return GetUIAtlas(CARD_COMMON_ATLAS); }
        public static UIAtlas GetTeamSymbolAtlas()      { return GetUIAtlas(TEAM_SYMBOL_ATLAS); }
        public static UIAtlas GetTeamSymbolAtlas_64()   { return GetUIAtlas(TEAM_SYMBOL_ATLAS_64); }
        public static UIAtlas GetSeasonEmblemAtlas()    { return GetUIAtlas(SEASON_EMBLEM_ATLAS); }

        /// <summary>
        /// Puts the team symbol atlas on the sprite and hands the sprite back, so a symbol name
        /// can be set on it next.
        /// </summary>
        public static UISprite GetTeamSymbolAtlas(UISprite sprite)
        {
            if (sprite != null)
                sprite.atlas = GetTeamSymbolAtlas();

            return sprite;
        }

        /// <summary>
        /// A grade (class) emblem in the atlas of the icon size; 128 for IconSize_128, else 64.
        /// </summary>
        public static bool SetGradeEmblemAtlas(UISprite sprite, string spriteName, UnitEnum.IconSize iconSize)
        {
            string atlasName = iconSize == UnitEnum.IconSize.IconSize_128 ? GRADE_EMBLEM_ATLAS_128 : GRADE_EMBLEM_ATLAS_64;
            return SetAtlasSprite(sprite, atlasName, spriteName, false);
        }

        public static bool SetEventEmblemAtlas(UISprite sprite, string spriteName)
        {
            return SetAtlasSprite(sprite, EVENT_EMBLEM_ATLAS, spriteName, false);
        }

        public static bool SetMissionPackageEmblemAtlas(UISprite sprite, string spriteName)
        {
            return SetAtlasSprite(sprite, MISSION_PACKAGE_EMBLEM_ATLAS, spriteName, false);
        }

        public static bool SetEventBanner(UISprite sprite, string spriteName, bool makePixelPerfect)
        {
            return SetAtlasSprite(sprite, EVENT_BANNER_ATLAS, spriteName, makePixelPerfect);
        }

        public static bool SetMainBanner(UISprite sprite, string spriteName, bool makePixelPerfect)
        {
            return SetAtlasSprite(sprite, MAIN_BANNER_ATLAS, spriteName, makePixelPerfect);
        }

        /// <summary>
        /// False, leaving the sprite as it was, when there is no sprite, no name or no atlas.
        /// </summary>
        static bool SetAtlasSprite(UISprite sprite, string atlasName, string spriteName, bool makePixelPerfect)
        {
            if (sprite == null || string.IsNullOrEmpty(spriteName))
                return false;

            UIAtlas atlas = GetUIAtlas(atlasName);
            if (atlas == null)
                return false;

            sprite.atlas = atlas;
            UIUtil.SetSprite(sprite, spriteName, makePixelPerfect);
            return true;
        }
    }
}
