// Stands in for Unity's engine API: TextAsset (a text file from Resources: its text and bytes).
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }

		public byte[] bytes { get { return m_Bytes; } }

		// Decoded as UTF-8; a leading byte order mark is dropped.
		public string text
		{
			get { using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd(); }
		}

		public override string ToString() { return text; }
	}
}
