namespace Garlania.Service.Patch
{
    /// <summary>
    /// Where the patch keeps its files, under the app's data folder.
    /// </summary>
    public static class PatchDir
    {
        /// <summary>
        /// The list of bundles already patched, with their CRCs.
        /// </summary>
        public static string resourcesJsonPath { get { return System.IO.Path.Combine(Config.dataPath, "resources.json"); } }

        public static string assetBundleDir { get { return System.IO.Path.Combine(Config.dataPath, "AssetBundles"); } }
    }
}
