using UnityEngine;

/// <summary>
/// One row of CameraDataTBL: where a camera of a type and level stands and what it shows.
/// </summary>
public class CameraData : ICameraData
{
	public int no;
	public string name;
	public CameraType type;
	public CameraLevel level;
	public Vector3 position;
	public Vector3 rotation;
	public float fov;
	public float near;
	public float far;
	public CameraActionType action;
	public Vector3 offset;
	public float damping;
	public bool activeName;
	public bool activeCatcherArm;
	public string animationClip;

	public bool isValid
	{
		get { return true; }
	}

	public CameraType getType
	{
		get { return type; }
	}

	public CameraData getData
	{
		get { return this; }
	}
}
