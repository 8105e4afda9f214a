/*
 * Kinds of JSON config, numbered zero to three in the order declared.
 */
namespace Garlania.Service.Patch
{
    public enum E_CONFIG_JSON
    {
        WhiteListJson = 0,
        MarketConfigJson,
        ServerConfigJson,
        AppConfigJson,
    }
}
