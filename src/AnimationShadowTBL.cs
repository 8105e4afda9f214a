using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animation states during which a player's shadow follows the animation, by player type,
/// filled from the AnimationShadow table: a row a state (type, state name).
/// </summary>
public class AnimationShadowTBL : Singleton<AnimationShadowTBL>, ITable
{
	private Dictionary<AnimationShadowType, HashSet<string>> dicData;

	public AnimationShadowTBL()
	{
		dicData = new Dictionary<AnimationShadowType, HashSet<string>>();
	}

	public override string ToString()
	{
		return string.Format("AnimationShadowTBL Count:{0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Preset/", "AnimationShadow");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		string[] s;

		if (reader.Open(path, file) == false)
			return false;

		while (reader.ReadLine(out s))
		{
			AnimationShadowType type = (AnimationShadowType)int.Parse(s[0]);
			HashSet<string> states;
			if (dicData.TryGetValue(type, out states) == false)
			{
				states = new HashSet<string>();
				dicData[type] = states;
			}
			states.Add(s[1]);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Whether the shadow follows the state of that short name for a player of that type.
	/// </summary>
	public static bool IsUseShadowUpdate(AnimationShadowType type, string stateName)
	{
		HashSet<string> states;
		if (string.IsNullOrEmpty(stateName) || Singleton<AnimationShadowTBL>.Inst.dicData.TryGetValue(type, out states) == false)
			return false;

		return states.Contains(stateName);
	}
}
