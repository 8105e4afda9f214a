/*
 * Static UI settings: a simul-lineup flag that Initialize resets to false, and emoticon textures
 * loaded by name.
 */
using UnityEngine;

public class GameUISetting
{
    public static bool isSimulLineup = false;

    public static void Initialize()
    {
        isSimulLineup = false;
    }

    public static Texture2D GetEmoticonTexture(string name)
    {
        // A null or empty name returns null before any asset load.
        if (string.IsNullOrEmpty(name))
            return null;

        return AssetLoader.LoadAsset<Texture2D>(
            string.Format(UISetting.PATHS.MATCH_EMOTICON_TEXTURE, name));
    }
}
