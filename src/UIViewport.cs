using UnityEngine;

/// <summary>
/// Viewport camera mode makes it possible to have a viewport rectangle that is always at the same place on the screen,
/// no matter the aspect ratio or resolution. Useful in situations where the game is displayed on multiple platforms, such
/// as the web player, or when you have a split-screen setup.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose viewport will be used and synchronized by this script.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left rectangle that restricts the viewport. Coordinates are world-based.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Bottom-right rectangle that restricts the viewport. Coordinates are world-based.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Orthographic size of the game when the area is completely visible.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// With either corner unset, the camera keeps its last rect, size and enabled state.
		if (topLeft != null && bottomRight != null)
		{
			// Deactivating the topLeft object hides this camera.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 v0, v1;

				// Convert the coordinates to screen coordinates
				v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen y grows upward, so the rect's y comes from bottomRight and its x from
				// topLeft. Example: on a 1000x500 screen, v0 (100,400) and v1 (600,100) give (0.1,
				// 0.2, 0.5, 0.6).
				Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
				// The orthographic size shrinks with the rect's height, e.g. a height of 0.6 gives
				// 0.6 * fullSize.
				float size = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
