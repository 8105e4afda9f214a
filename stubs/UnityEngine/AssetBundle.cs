// Stands in for Unity's engine API: AssetBundle. Nothing real is read: every bundle loads, and its
// assets are blank placeholders as Resources gives for assets that are not there.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get { return asset == null ? new Object[0] : new Object[] { asset }; } }
	}

	public sealed class AssetBundle : Object
	{
		static AssetBundle Make(string name)
		{
			var b = new AssetBundle();
			b.name = name;
			return b;
		}

		/// <summary>
		/// The file is never opened, so even a missing path gives a bundle; Unity's LoadFromFile
		/// returns null when the bundle cannot be loaded.
		/// </summary>
		public static AssetBundle LoadFromFile(string path) { return Make(Path.GetFileName(path)); }
		public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path); }
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) { return LoadFromFile(path); }
		public static AssetBundle LoadFromMemory(byte[] binary) { return Make("memory"); }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return LoadFromMemory(binary); }

		static AssetBundleCreateRequest Request(AssetBundle b)
		{
			var r = new AssetBundleCreateRequest();
			r.assetBundle = b;
			r.Complete();
			return r;
		}
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return Request(LoadFromFile(path)); }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return Request(LoadFromFile(path)); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Request(LoadFromMemory(binary)); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return Request(LoadFromMemory(binary)); }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			string n = Path.GetFileNameWithoutExtension((name ?? "").Replace('\\', '/'));
			return Resources.Placeholder("bundle|" + this.name + "|" + (name ?? "").ToLowerInvariant(), type, n);
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			var r = new AssetBundleRequest();
			r.asset = LoadAsset(name, type);
			r.Complete();
			return r;
		}

		/// <summary>
		/// Always empty, while Contains always returns true; in Unity both reflect what the bundle
		/// actually holds.
		/// </summary>
		public string[] GetAllAssetNames() { return new string[0]; }
		public bool Contains(string name) { return true; }
		public void Unload(bool unloadAllLoadedObjects) { }
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
	}
}
