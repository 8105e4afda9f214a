using System.Collections.Generic;
using LitJson;

namespace Garlania.Service.Patch
{
    /// <summary>
    /// The resources list: every asset bundle with its folder, size and CRCs, read from and written
    /// to JSON. Bundles are found by index or by name (null when missing).
    /// </summary>
    public class ResourcesData
    {
        public class AssetBundleData
        {
            public string bundleName;
            public string targetDirName;
            public int bytes;
            public string crc;
            /// <summary>
            /// CRC-32 of the bundle file as a decimal string; null when the list gives none.
            /// </summary>
            public string crc32;
        }

        public class ResourcesJson
        {
            public List<AssetBundleData> assetBundleList = new List<AssetBundleData>();
        }

        public ResourcesJson resourcesJson { get; private set; }

        public int count { get { return resourcesJson.assetBundleList.Count; } }

        public AssetBundleData this[int index] { get { return resourcesJson.assetBundleList[index]; } }

        public AssetBundleData this[string bundleName]
        {
            get
            {
                List<AssetBundleData> lst = resourcesJson.assetBundleList;
                for (int i = 0; i < lst.Count; ++i)
                {
                    if (lst[i].bundleName == bundleName)
                        return lst[i];
                }
                return null;
            }
        }

        public ResourcesData()
        {
            resourcesJson = new ResourcesJson();
        }

        public ResourcesData(string json)
        {
            resourcesJson = JsonMapper.ToObject<ResourcesJson>(json);
            if (resourcesJson.assetBundleList == null)
                resourcesJson.assetBundleList = new List<AssetBundleData>();
        }

        public bool HasBundleName(string bundleName)
        {
            return this[bundleName] != null;
        }

        public void Add(AssetBundleData data)
        {
            resourcesJson.assetBundleList.Add(data);
        }

        public void Remove(string bundleName)
        {
            resourcesJson.assetBundleList.RemoveAll(data => data.bundleName == bundleName);
        }
    }
}
