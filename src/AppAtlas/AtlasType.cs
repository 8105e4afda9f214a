public static partial class AppAtlas
{
    /// <summary>
    /// Kinds of atlas, numbered from zero in the order declared.
    /// </summary>
    public enum AtlasType
    {
        TeamSymbol = 0,
        CardIcon,
        CardBackGround,
        RankIcon,
        BannerMain,
        BannerEvent,
    }
}
