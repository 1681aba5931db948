// Stand-in for Unity's engine: WWW and WWWForm, real HTTP requests made with System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// The request starts at once (a GET, or a POST when there is data); isDone turns true when
	// the answer is in. EngineLoop.Frame waits for requests in flight before running the scripts.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		internal readonly Task task;
		byte[] mBytes = new byte[0];
		string mError;
		readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			task = Send(url, postData, headers);
			EngineLoop.requests.Add(this);
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(mBytes) : string.Empty; } }

		// null on success; otherwise the HTTP status ("404 Not Found") or what went wrong.
		public string error { get { return isDone ? mError : null; } }

		// Header names in upper case, as Unity gives them, with "STATUS" the status line.
		public Dictionary<string, string> responseHeaders { get { return isDone ? mHeaders : new Dictionary<string, string>(); } }

		async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					mBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					mHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
						mHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
						mHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (!response.IsSuccessStatusCode)
						mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0)
				fields.Append('&');
			fields.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
		}

		// The fields, URL-encoded (application/x-www-form-urlencoded).
		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
