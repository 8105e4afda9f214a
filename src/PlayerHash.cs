using UnityEngine;

/// <summary>
/// A player's ID and the model object made for him.
/// </summary>
public class PlayerHash
{
	public int nPlayerID;
	public GameObject go;

	public PlayerHash(int nPlayerID, GameObject go)
	{
		this.nPlayerID = nPlayerID;
		this.go = go;
	}
}
