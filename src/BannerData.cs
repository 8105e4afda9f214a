using UnityEngine;

/// <summary>
/// One direct-charge event banner as the server sends it: the scene it opens on, the scene its
/// buy button moves to and when it ends.
/// </summary>
public class BannerData
{
	/// <summary>
	/// Tells whether a banner belongs to the scene being opened.
	/// </summary>
	public interface IOpenCheck
	{
		bool IsEqualScene(BannerData data);
	}

	public int uIDx;
	public string bannername = string.Empty;
	public short openSceneCode;
	public short openSceneSubCode;
	public short moveSceneCode;
	public short moveSceneSubCode;
	public ExpireTimer expireTimer = new ExpireTimer();

	/// <summary>
	/// The banner's image (null when there is none of that name).
	/// </summary>
	public Texture2D GetTexture()
	{
		if (string.IsNullOrEmpty(bannername))
			return null;
		return AssetLoader.LoadAsset<Texture2D>(bannername);
	}
}
