namespace Garlania.Service.Patch
{
    /// <summary>
    /// whiteList: kept from the CDN at login; no field of it is read.
    /// </summary>
    public class WhiteListJson
    {
    }
}
