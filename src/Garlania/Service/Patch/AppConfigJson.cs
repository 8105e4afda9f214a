namespace Garlania.Service.Patch
{
    /// <summary>
    /// appConfig: the app settings kept on the CDN. Login only needs it to be there.
    /// </summary>
    public class AppConfigJson
    {
    }
}
