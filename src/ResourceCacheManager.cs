using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads and keeps the assets that dress a player model: the parts of uniforms and equipment (mesh,
/// materials and textures per graphic quality), the back number, the name texture and the special
/// pitching motions. Each asset is loaded once and handed out from the cache after that.
/// </summary>
public class ResourceCacheManager
{
	private Dictionary<int, Object> dicMesh = new Dictionary<int, Object>();
	private Dictionary<string, Material> dicMaterial = new Dictionary<string, Material>();
	private Dictionary<string, Texture2D> dicTexture = new Dictionary<string, Texture2D>();
	private Dictionary<int, Texture2D> dicBackNumber = new Dictionary<int, Texture2D>();
	private Dictionary<string, Texture2D> dicNameTexture = new Dictionary<string, Texture2D>();
	private Dictionary<string, AnimatorOverrideController> dicSpecialMotion = new Dictionary<string, AnimatorOverrideController>();
	// Parts asked for but not loaded yet; LoadParts loads them all.
	private List<int> listPreLoad = new List<int>();

	public void Initialize(bool tool)
	{
		Destroy();
	}

	public void Initialize_Viewer()
	{
		Destroy();
	}

	public void Destroy()
	{
		dicMesh.Clear();
		dicMaterial.Clear();
		dicTexture.Clear();
		dicBackNumber.Clear();
		dicNameTexture.Clear();
		dicSpecialMotion.Clear();
		listPreLoad.Clear();
	}

	/// <summary>
	/// The folder word of the current graphic quality, ending in '/'.
	/// </summary>
	public string GetOptionEndofWord()
	{
		return GameSetting.gQuality.ToString() + "/";
	}

	private int QualityIndex(int quality)
	{
		if (quality < 0 || quality >= (int)GameSetting.GrapicQuality.total)
			return (int)GameSetting.GrapicQuality.Middle;
		return quality;
	}

	public void PreLoadUniform(TeamUniformData uniform)
	{
		if (uniform == null)
			return;

		foreach (int partsID in uniform.GetPartsIDs())
			AddPreLoad(partsID);
	}

	/// <summary>
	/// Queues the player's default equipment; bMale leaves out the parts made only for the other sex.
	/// </summary>
	public void PreLoadPlayerDefaultParts(bool bMale, int[] equip)
	{
		if (equip == null)
			return;

		for (int i = 0; i < equip.Length; ++i)
		{
			if (equip[i] <= 0)
				continue;

			PartsItemData data = PlayerDefinePartsItemTBL.GetData(equip[i]);
			if (data == null)
				continue;
			if (data.nSex != -1 && data.nSex != (bMale ? 0 : 1))
				continue;

			AddPreLoad(equip[i]);
		}
	}

	public void PreLoadNameTexture(TeamUniformData uniform, string nameTexture)
	{
		if (uniform == null || string.IsNullOrEmpty(nameTexture))
			return;

		string key = string.Format("{0}_{1}", uniform.nTeamID, nameTexture);
		if (dicNameTexture.ContainsKey(key))
			return;

		dicNameTexture.Add(key, AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_NameTexturePath + key));
	}

	private void AddPreLoad(int partsID)
	{
		if (partsID == -1 || listPreLoad.Contains(partsID) || dicMesh.ContainsKey(partsID))
			return;
		listPreLoad.Add(partsID);
	}

	/// <summary>
	/// Loads every queued part.
	/// </summary>
	public void LoadParts()
	{
		for (int i = 0; i < listPreLoad.Count; ++i)
			LoadParts_PartsID(listPreLoad[i]);
		listPreLoad.Clear();
	}

	public void LoadParts_PartsID(int partsID)
	{
		PartsItemData data = PlayerDefinePartsItemTBL.GetData(partsID);
		if (data == null)
			return;

		int quality = (int)GameSetting.gQuality;
		LoadPartsMesh(data);
		LoadPartsMaterial(data, quality);
		LoadPartsTexture(data, quality);
	}

	public Object LoadPartsMesh(PartsItemData data)
	{
		Object mesh;
		if (dicMesh.TryGetValue(data.nPartsID, out mesh))
			return mesh;

		mesh = AssetLoader.LoadAsset<GameObject>(ResourcePathConfig.g_PartsMeshPath + data.szMesh);
		dicMesh.Add(data.nPartsID, mesh);
		return mesh;
	}

	public void LoadPartsMaterial(PartsItemData data, int quality)
	{
		if (data.option == null)
			return;

		PartsItemOption option = data.option[QualityIndex(quality)];
		if (option == null)
			return;

		LoadMaterial(option.szMaterial1);
		LoadMaterial(option.szNormal1);
		LoadMaterial(option.szCube1);
		if (option.nMaterialCount > 1)
		{
			LoadMaterial(option.szMaterial2);
			LoadMaterial(option.szNormal2);
			LoadMaterial(option.szCube2);
		}
	}

	public void LoadPartsTexture(PartsItemData data, int quality)
	{
		if (data.option == null)
			return;

		PartsItemOption option = data.option[QualityIndex(quality)];
		if (option == null)
			return;

		LoadTexture(option.szTexture1Path, option.szTexture1);
		if (option.nMaterialCount > 1)
			LoadTexture(option.szTexture2Path, option.szTexture2);
	}

	private void LoadMaterial(string name)
	{
		if (string.IsNullOrEmpty(name) || dicMaterial.ContainsKey(name))
			return;
		dicMaterial.Add(name, AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PartsMaterialPath, name));
	}

	private void LoadTexture(string path, string name)
	{
		if (string.IsNullOrEmpty(name))
			return;

		string key = string.IsNullOrEmpty(path) ? name : path.TrimEnd('/') + "/" + name;
		if (dicTexture.ContainsKey(key))
			return;
		dicTexture.Add(key, AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_PartsTexturePath, key));
	}

	public Object GetPartsMesh(int partsID)
	{
		Object mesh;
		if (!dicMesh.TryGetValue(partsID, out mesh))
		{
			PartsItemData data = PlayerDefinePartsItemTBL.GetData(partsID);
			if (data == null)
				return null;
			mesh = LoadPartsMesh(data);
		}
		return mesh;
	}

	/// <summary>
	/// Back number texture of a team (or uniform) ID.
	/// </summary>
	public Texture2D LoadBackNumber(int teamID)
	{
		Texture2D tex;
		if (dicBackNumber.TryGetValue(teamID, out tex))
			return tex;

		tex = AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_BackNumberPath + teamID);
		dicBackNumber.Add(teamID, tex);
		return tex;
	}

	/// <summary>
	/// The override controller of a special pitching motion, or null when there is none.
	/// </summary>
	public AnimatorOverrideController GetSpecialMotion(string motionID)
	{
		if (string.IsNullOrEmpty(motionID))
			return null;

		AnimatorOverrideController motion;
		if (dicSpecialMotion.TryGetValue(motionID, out motion))
			return motion;

		motion = AssetLoader.LoadAsset<AnimatorOverrideController>(ResourcePathConfig.g_SpecialMotionPath + motionID);
		dicSpecialMotion.Add(motionID, motion);
		return motion;
	}
}
