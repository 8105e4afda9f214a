// Stands in for Unity's engine API: Renderer, Material, Texture, Texture2D and Light. Nothing is
// drawn; each keeps the values set on it.
using System.Collections.Generic;
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		// Each set replaces the table rather than changing it, so a copy made by Instantiate
		// (a member-wise clone) and its original never share a change.
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		static Dictionary<string, T> With<T>(Dictionary<string, T> table, string name, T value)
		{
			var copy = new Dictionary<string, T>(table);
			copy[name] = value;
			return copy;
		}

		public void SetColor(string name, Color value) { m_Colors = With(m_Colors, name, value); }
		public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetTexture(string name, Texture value) { m_Textures = With(m_Textures, name, value); }
		public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
		public void SetTextureOffset(string name, Vector2 value) { m_Offsets = With(m_Offsets, name, value); }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 value) { m_Scales = With(m_Scales, name, value); }
		public Vector2 GetTextureScale(string name) { Vector2 v; return m_Scales.TryGetValue(name, out v) ? v : Vector2.one; }
	}

	public class Renderer : Component
	{
		Material m_Material;

		public bool enabled { get; set; } = true;
		// Nothing is drawn, so nothing is visible.
		public bool isVisible { get { return false; } }

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material();
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class Light : Behaviour
	{
	}
}
