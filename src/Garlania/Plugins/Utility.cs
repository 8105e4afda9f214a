namespace Garlania.Plugins
{
    /// <summary>
    /// The device utilities the game asks for (free disk space, toast message, logs, phone number),
    /// passed on to the build's native utility plugin.
    /// </summary>
    public class Utility : IUtil
    {
        public void InitPlugins()
        {
            // The native utility plugin needs no set-up call; the first request reaches it.
        }

        public long _GetFreeDiskSize()          { return PluginUtilityCYVERA._GetFreeDiskSize(); }
        public void _ShowToastMsg(string msg)   { PluginUtilityCYVERA._ShowToastMsg(msg); }
        public void _Log(string msg)            { PluginUtilityCYVERA._Log(msg); }
        public void _LogWarning(string msg)     { PluginUtilityCYVERA._LogWarning(msg); }
        public void _LogError(string msg)       { PluginUtilityCYVERA._LogError(msg); }
        public string _GetPhoneNumber()         { return PluginUtilityCYVERA._GetPhoneNumber(); }
    }
}
