using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player tool's body-type panel: puts a ScaleDataTBL body type on the shown player's bones
/// and puts the bones back as they were.
/// </summary>
public class ScaleTool : MonoBehaviour
{
	public Match.Player player;

	/// <summary> Whether one body type is being edited on its own. </summary>
	public bool bSolo { get; private set; }

	private bool bKeepOrig;
	private Dictionary<Transform, Vector3[]> dicOrig = new Dictionary<Transform, Vector3[]>();

	/// <summary> With bKeep, each bone's scale and position are noted before a body type changes them. </summary>
	public void SetOrig(bool bKeep)
	{
		bKeepOrig = bKeep;
		if (bKeep == false)
			dicOrig.Clear();
	}

	/// <summary> Puts every changed bone back as it was noted. </summary>
	public void ResetScale()
	{
		foreach (var pair in dicOrig)
		{
			if (pair.Key == null)
				continue;
			pair.Key.localScale = pair.Value[0];
			pair.Key.localPosition = pair.Value[1];
		}
	}

	public void EndEdit(bool bReset)
	{
		bSolo = false;
		if (bReset)
			ResetScale();
	}

	/// <summary> Puts body type nScaleID on the player's bones; bEdit starts editing it on its own. </summary>
	public void SetScaleData(int nScaleID, bool bEdit)
	{
		bSolo = bEdit;
		ResetScale();

		ScaleData data = ScaleDataTBL.GetData(nScaleID);
		if (data == null || player == null || player.playerObject == null)
			return;

		Dictionary<string, Transform> bones = new Dictionary<string, Transform>();
		foreach (Transform t in player.playerObject.GetComponentsInChildren<Transform>(true))
		{
			if (bones.ContainsKey(t.name) == false)
				bones[t.name] = t;
		}

		for (int i = 0; i < data.szName.Length; ++i)
		{
			Transform bone;
			if (bones.TryGetValue(data.szName[i], out bone) == false)
				continue;

			if (bKeepOrig && dicOrig.ContainsKey(bone) == false)
				dicOrig[bone] = new Vector3[] { bone.localScale, bone.localPosition };

			bone.localScale = data.localScale[i];
			bone.localPosition = data.localPos[i];
		}
	}
}
