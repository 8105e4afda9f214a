// Stands in for Unity's engine API: WWW. Only file:// paths and loopback http are served (see
// UnityWebRequest.cs); any other host answers an error at once, with no network traffic.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebTransfer m_Transfer;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_Transfer = WebTransfer.Begin(url, postData == null ? "GET" : "POST", postData,
				postData == null ? null : "application/x-www-form-urlencoded", headers, 0, null);
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Transfer.done; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? m_Transfer.error : null; } }
		public byte[] bytes { get { return isDone && m_Transfer.data != null ? m_Transfer.data : new byte[0]; } }
		public string text
		{
			get { using (var r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) return r.ReadToEnd(); }
		}
		public Dictionary<string, string> responseHeaders
		{
			get { return isDone ? new Dictionary<string, string>(m_Transfer.responseHeaders) : new Dictionary<string, string>(); }
		}

		public void Dispose() { }
	}
}
