/// <summary>
/// The log lines and the size texts of the patch.
/// </summary>
public partial class PatchResources
{
    /// <summary>
    /// In the two list-read lines, {0} receives a bundle count.
    /// </summary>
    const string DEBUG_DOWNLOAD_CDN_DATA_DONE = "[Patch] CDN resources list read: {0} bundles";
    const string DEBUG_LOCAL_DATA_READ_DONE = "[Patch] Local resources list read: {0} bundles";
    /// <summary>
    /// A changed bundle is logged under either the crc32 message or the crc message, with the
    /// bundle in {0}.
    /// </summary>
    const string DEBUG_ASSET_BUNDLE_NEED_UPDATE = "[Patch] Bundle changed (crc32): {0}";
    const string DEBUG_ASSET_CRC_CHANGE = "[Patch] Bundle changed (crc): {0}";
    const string DEBUG_ASSET_ADD = "[Patch] New bundle: {0}";
    const string DEBUG_NEED_SIZE = "[Patch] Bundles to download: {0}";
    const string DEBUG_ASSET_BUNDLE_DOWNLOAD_FAILED = "[Patch] Download failed: {0}";
    /// <summary>
    /// {0} is the total download time in seconds.
    /// </summary>
    const string DEBUG_ASSET_BUNDLE_DOWNLOAD_ALL = "[Patch] All bundles downloaded in {0} s";
    const string DEBUG_SAVE_ASSET_BUNDLE = "[Patch] Saving bundle: {0}";
    const string DEBUG_DELETE_ASSET_BUNDLE = "[Patch] Deleting bundle: {0}";

    /// <summary>
    /// The KB, MB and GB texts are numeric formats with two decimals. For example, 1.5 formatted
    /// with "0.00" gives "1.50", and TEXT_FORMAT_MB turns that into "1.50MB".
    /// </summary>
    const string TEXT_KB = "0.00";
    const string TEXT_MB = "0.00";
    const string TEXT_GB = "0.00";
    /// <summary>
    /// The byte size is placed as it is, with no decimal format.
    /// </summary>
    const string TEXT_FORMAT_BYTES = "{0}Bytes";
    const string TEXT_FORMAT_KB = "{0}KB";
    const string TEXT_FORMAT_MB = "{0}MB";
    const string TEXT_FORMAT_GB = "{0}GB";
}
