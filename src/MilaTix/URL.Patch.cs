using Garlania.Service.Patch;

namespace MilaTix
{
//****************************************************
// CDN addresses of the patched asset bundles: under the server setting's patch root when it has
// one, else under the CDN root.

public partial class URL
{
	static public string resourcesDirURL
	{
		get
		{
			ServerConfigJson.ServerConfig config = LoginStateCDNCheck.serverConfig;
			if (config != null && string.IsNullOrEmpty(config.patchRootURL) == false)
				return config.patchRootURL;

			return rootURL + "AssetBundles/";
		}
	}

	static public string resourcesJsonURL	{ get { return resourcesDirURL + "resources.json"; } }
}
}
