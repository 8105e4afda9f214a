using UnityEngine;

/// <summary>
/// What a collider of the stadium is (ground, fence, pole, a target...) for the ball that hits
/// it, and which target it is.
/// </summary>
public class Attribute : MonoBehaviour
{
	public MeshAttribute m_MeshAttrib = MeshAttribute.Max;
	public int targetID;
}
