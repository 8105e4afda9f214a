using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// The match's particle effects: an effect is made from its prefab, placed, and kept until
	/// StopEffect clears them all.
	/// </summary>
	public class EffectManager
	{
		private const string EFFECT_PATH = "Battle/Effect/";

		private List<GameObject> playing = new List<GameObject>();

		public GameObject PlayEffect(EffectType type)
		{
			return PlayEffect(type, EFFECT_PATH + type.ToString());
		}

		/// <summary>
		/// Plays the effect of a type from a resource path (a stadium's own home run effects).
		/// </summary>
		public GameObject PlayEffect(EffectType type, string path)
		{
			GameObject prefab = string.IsNullOrEmpty(path) ? null : AssetLoader.LoadAsset<GameObject>(path);
			GameObject go = (prefab != null) ? (GameObject)Object.Instantiate(prefab) : new GameObject();
			go.name = type.ToString();
			go.SetActive(true);
			playing.Add(go);
			return go;
		}

		public GameObject PlayEffectByPos(EffectType type, Vector3 pos)
		{
			GameObject go = PlayEffect(type);
			go.transform.position = pos;
			return go;
		}

		public void StopEffect()
		{
			foreach (GameObject go in playing)
			{
				if (go != null)
					Object.Destroy(go);
			}
			playing.Clear();
		}
	}
}
