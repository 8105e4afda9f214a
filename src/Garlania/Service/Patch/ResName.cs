namespace Garlania.Service.Patch
{
    /// <summary>
    /// Bundles that the client looks up by name in the resources list.
    /// </summary>
    public enum ResName
    {
        MetaData,
    }
}
