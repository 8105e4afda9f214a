// Stands in for Unity's engine API: UnityEngine.Networking.UnityWebRequest and its handlers.
// Only file:// paths and loopback http (127.0.0.1, localhost) are served; any other host answers an
// error at once, with no network traffic.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	// One transfer: finished on a worker thread (http) or at once (file, refused host).
	internal sealed class WebTransfer
	{
		static readonly HttpClient s_Client = new HttpClient();

		public volatile bool done;
		public byte[] data;
		public string error;
		public long code;
		public bool networkError;
		public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public Action onDone;

		void Finish()
		{
			done = true;
			Action a = onDone;
			if (a != null) EngineLoop.Post(a);
		}

		void Fail(string message)
		{
			networkError = true;
			error = message;
			data = new byte[0];
			Finish();
		}

		public static WebTransfer Begin(string url, string method, byte[] body, string contentType, Dictionary<string, string> headers, int timeoutSeconds, Action onDone)
		{
			var t = new WebTransfer();
			t.onDone = onDone;
			Uri uri;
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) { t.Fail("Invalid URL"); return t; }
			if (uri.IsFile)
			{
				try { t.data = File.ReadAllBytes(uri.LocalPath); t.code = 200; t.Finish(); }
				catch (Exception) { t.Fail("Cannot open file " + uri.LocalPath); }
				return t;
			}
			if ((uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) || !uri.IsLoopback)
			{
				t.Fail("Cannot resolve destination host");
				return t;
			}
			Task.Run(async () =>
			{
				try
				{
					using (var req = new HttpRequestMessage(new HttpMethod(method ?? "GET"), uri))
					using (var cts = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource())
					{
						if (body != null)
						{
							req.Content = new ByteArrayContent(body);
							if (contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
						}
						if (headers != null)
							foreach (KeyValuePair<string, string> h in headers)
								if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						using (HttpResponseMessage resp = await s_Client.SendAsync(req, cts.Token))
						{
							foreach (var h in resp.Headers) t.responseHeaders[h.Key] = string.Join(", ", h.Value);
							foreach (var h in resp.Content.Headers) t.responseHeaders[h.Key] = string.Join(", ", h.Value);
							t.data = await resp.Content.ReadAsByteArrayAsync();
							t.code = (long)resp.StatusCode;
							if (t.code >= 400) t.error = "HTTP/1.1 " + t.code + " " + resp.ReasonPhrase;
						}
					}
					t.Finish();
				}
				catch (Exception)
				{
					t.Fail("Cannot connect to destination host");
				}
			});
			return t;
		}
	}

	public class DownloadHandler : IDisposable
	{
		internal WebTransfer m_Transfer;
		public bool isDone { get { return m_Transfer != null && m_Transfer.done; } }
		public byte[] data { get { return isDone ? m_Transfer.data : null; } }
		public string text
		{
			get
			{
				byte[] d = data;
				if (d == null) return null;
				using (var r = new StreamReader(new MemoryStream(d), Encoding.UTF8, true)) return r.ReadToEnd();
			}
		}
		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data { get { return m_Data; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { m_Data = data; }
	}

	public sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError,
			DataProcessingError
		}

		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";
		public const string kHttpVerbPUT = "PUT";
		public const string kHttpVerbHEAD = "HEAD";
		public const string kHttpVerbDELETE = "DELETE";

		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		WebTransfer m_Transfer;
		UnityWebRequestAsyncOperation m_Operation;

		public UnityWebRequest() : this(null, kHttpVerbGET) { }
		public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		{
			this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Post(string uri, string postData)
		{
			// The string goes out as plain UTF-8 bytes with no URL encoding, which Unity applies
			// to the post data of this overload.
			var up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? ""));
			up.contentType = "application/x-www-form-urlencoded";
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
		}

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public bool disposeDownloadHandlerOnDispose { get; set; } = true;
		public bool disposeUploadHandlerOnDispose { get; set; } = true;

		public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }
		public string GetResponseHeader(string name)
		{
			string v;
			return isDone && m_Transfer.responseHeaders.TryGetValue(name, out v) ? v : null;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second call returns the first operation and starts nothing, where Unity throws
			// InvalidOperationException for a request sent twice.
			if (m_Operation != null) return m_Operation;
			m_Operation = new UnityWebRequestAsyncOperation();
			m_Operation.webRequest = this;
			UnityWebRequestAsyncOperation op = m_Operation;
			byte[] body = uploadHandler == null ? null : uploadHandler.data;
			string type = uploadHandler == null ? null : uploadHandler.contentType;
			m_Transfer = WebTransfer.Begin(url, method, body, type, m_Headers, timeout, () => { _ = op.isDone; });
			if (downloadHandler != null) downloadHandler.m_Transfer = m_Transfer;
			op.m_Poll = () => m_Transfer.done;
			return op;
		}

		public AsyncOperation Send() { return SendWebRequest(); }

		public bool isDone { get { return m_Transfer != null && m_Transfer.done; } }
		public bool isNetworkError { get { return isDone && m_Transfer.networkError; } }
		public bool isHttpError { get { return isDone && !m_Transfer.networkError && m_Transfer.code >= 400; } }
		public bool isError { get { return isNetworkError || isHttpError; } }
		public string error { get { return isDone ? m_Transfer.error : null; } }
		public long responseCode { get { return isDone ? m_Transfer.code : 0; } }
		/// <summary>
		/// Only -1 before sending, 0 while running and 1 when done, never a fraction as Unity
		/// reports while bytes arrive.
		/// </summary>
		public float downloadProgress { get { return isDone ? 1f : m_Transfer == null ? -1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : m_Transfer == null ? -1f : 0f; } }
		public ulong downloadedBytes { get { return isDone && m_Transfer.data != null ? (ulong)m_Transfer.data.Length : 0; } }

		public Result result
		{
			get
			{
				if (!isDone) return Result.InProgress;
				if (m_Transfer.networkError) return Result.ConnectionError;
				return m_Transfer.code >= 400 ? Result.ProtocolError : Result.Success;
			}
		}

		/// <summary>
		/// An empty body here: the transfer keeps running and finishes as if never aborted, where
		/// Unity's Abort stops it and ends the request with an error.
		/// </summary>
		public void Abort() { }

		public void Dispose()
		{
			if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
			if (disposeUploadHandlerOnDispose && uploadHandler != null) uploadHandler.Dispose();
		}
	}
}
