using System.Collections.Generic;

namespace Garlania.Service.Patch
{
    /// <summary>
    /// serverConfig: the named server settings, and which of them this build uses.
    /// </summary>
    public class ServerConfigJson
    {
        public class ServerConfig
        {
            public string name;
            /// <summary>
            /// HIVE zone: sandbox, test or real.
            /// </summary>
            public string zone;
            public string serverID;
            public bool useLog;
            public string serverAddress;
            public string serverPort;
            /// <summary>
            /// Where patched asset bundles are fetched from; empty for the CDN root.
            /// </summary>
            public string patchRootURL;
        }

        public string selected_config;
        public List<ServerConfig> configs;

        /// <summary>
        /// Null when no setting has the name.
        /// </summary>
        public ServerConfig GetConfig(string name)
        {
            if (configs == null)
                return null;

            for (int i = 0; i < configs.Count; ++i)
            {
                if (configs[i].name == name)
                    return configs[i];
            }
            return null;
        }
    }
}
