namespace MilaTix
{
//****************************************************
// CDN addresses of the login settings, under a root that the login may change.

public partial class URL
{
	private static string rootURL = "https://patch.example/";

	private const string _withdrawalJsonURL = "https://patch.example/withdrawal.json";

	static public void SetRootURL(string url) { rootURL = url; }

	static public string serverConfigURL	{ get { return rootURL + "serverConfig.json"; } }
	static public string whiteListURL		{ get { return rootURL + "whiteList.json"; } }
	static public string appConfigURL		{ get { return rootURL + "appConfig.json"; } }
	static public string marketConfigURL	{ get { return rootURL + "marketConfig.json"; } }
}
}
