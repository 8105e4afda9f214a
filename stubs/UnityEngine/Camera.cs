// Stands in for Unity's engine API: Camera. Nothing is rendered; the camera keeps its settings,
// and points map between world and screen through a plain perspective projection, or an
// orthographic one (a UI camera's) when the camera is orthographic.
using System.Collections.Generic;
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();

		public Camera() { s_All.Add(this); }

		// The first active camera tagged "MainCamera"; as no scene sets that tag here, else the
		// first active camera.
		public static Camera main
		{
			get
			{
				s_All.RemoveAll(c => c == null);
				Camera first = null;
				foreach (Camera c in s_All)
				{
					if (!c.isActiveAndEnabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// Camera-space point: x right, y up, z forward (distance from the camera), from the
		// camera's transform (scale is ignored, as Unity's view matrix does).
		Vector3 ToCamera(Vector3 world)
		{
			Transform t = transform;
			return t == null ? world : Quaternion.Inverse(t.rotation) * (world - t.position);
		}
		Vector3 FromCamera(Vector3 local)
		{
			Transform t = transform;
			return t == null ? local : t.rotation * local + t.position;
		}

		// Half the view's height at a distance in front of the camera: an orthographic camera's is
		// the same at every distance.
		float HalfHeightAt(float depth)
		{
			if (orthographic) return orthographicSize;
			return depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = ToCamera(position);
			float pixelW = rect.width * Screen.width, pixelH = rect.height * Screen.height;
			float half = HalfHeightAt(p.z);
			if (half == 0f) return new Vector3(rect.x * Screen.width + pixelW * 0.5f, rect.y * Screen.height + pixelH * 0.5f, p.z);
			float aspect = pixelW / pixelH;
			float vx = 0.5f + p.x / (half * aspect) * 0.5f;
			float vy = 0.5f + p.y / half * 0.5f;
			return new Vector3(rect.x * Screen.width + vx * pixelW, rect.y * Screen.height + vy * pixelH, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float pixelW = rect.width * Screen.width, pixelH = rect.height * Screen.height;
			float vx = (position.x - rect.x * Screen.width) / pixelW;
			float vy = (position.y - rect.y * Screen.height) / pixelH;
			float half = HalfHeightAt(position.z);
			float aspect = pixelW / pixelH;
			Vector3 local = new Vector3((vx - 0.5f) * 2f * half * aspect, (vy - 0.5f) * 2f * half, position.z);
			return FromCamera(local);
		}
	}
}
