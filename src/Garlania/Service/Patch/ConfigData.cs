using System.Collections.Generic;
using LitJson;

namespace Garlania.Service.Patch
{
    /// <summary>
    /// Holds the login settings (server, market, app, white list) read from their JSON text, one
    /// object per kind. A later text of the same kind replaces the earlier one.
    /// </summary>
    public class ConfigData
    {
        private Dictionary<E_CONFIG_JSON, object> dicConfig = new Dictionary<E_CONFIG_JSON, object>();

        /// <summary>
        /// Reads the text as the class that belongs to the kind.
        /// </summary>
        public void SetJson(E_CONFIG_JSON type, string json)
        {
            switch (type)
            {
                case E_CONFIG_JSON.WhiteListJson:    SetJson<WhiteListJson>(type, json); break;
                case E_CONFIG_JSON.MarketConfigJson: SetJson<MarketConfigJson>(type, json); break;
                case E_CONFIG_JSON.ServerConfigJson: SetJson<ServerConfigJson>(type, json); break;
                case E_CONFIG_JSON.AppConfigJson:    SetJson<AppConfigJson>(type, json); break;
            }
        }

        public void SetJson<T>(E_CONFIG_JSON type, string json)
        {
            dicConfig[type] = JsonMapper.ToObject<T>(json);
        }

        /// <summary>
        /// Null when no text of the kind was read.
        /// </summary>
        public T GetConfigJson<T>(E_CONFIG_JSON type) where T : class
        {
            object config = null;
            dicConfig.TryGetValue(type, out config);
            return config as T;
        }
    }
}
