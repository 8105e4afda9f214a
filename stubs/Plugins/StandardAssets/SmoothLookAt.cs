// Stand-in for the Standard Assets script SmoothLookAt, as Match/GameCamera.cs uses it: each frame it turns
// its object towards the target plus the offset, by the damping (a rate per second).
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public int camNo;

	// Properties, not fields, so that no placeholder wiring gives the camera a target it was not handed.
	public Transform target { get; private set; }
	public Vector3 offset { get; private set; }
	public float damping { get; private set; }

	public void SetTarget(GameObject go)
	{
		target = go == null ? null : go.transform;
	}

	public void SetOffset(Vector3 value)
	{
		offset = value;
	}

	public void SetDamping(float value)
	{
		damping = value;
	}

	void LateUpdate()
	{
		if (target == null)
			return;
		Quaternion look = Quaternion.LookRotation(target.position + offset - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, look, Time.deltaTime * damping);
	}
}
