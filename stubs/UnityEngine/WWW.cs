// Stand-in for UnityEngine's WWW and WWWForm: real HTTP (HttpClient) sent to Engine.ServerUrl keeping path and query; no server (or one not on this machine) => error "offline".
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<(byte[] body, string error)> request;
		byte[] body = new byte[0];
		string err;
		bool finished;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		/// <summary>
		/// Unlike Unity, which fetches the URL as given, only the URL's path and query go to
		/// Engine.ServerUrl; without a loopback server the request ends at once with error
		/// "offline".
		/// </summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			string target = Engine.ServerUrl == null ? null : Rewrite(url);
			if (target == null || !Uri.TryCreate(target, UriKind.Absolute, out Uri t) || !t.IsLoopback) { err = "offline"; finished = true; return; }
			request = Task.Run(() => Send(target, postData, headers));
		}

		static string Rewrite(string url)
		{
			string server = Engine.ServerUrl.TrimEnd('/');
			if (Uri.TryCreate(url, UriKind.Absolute, out Uri u)) return server + u.PathAndQuery;
			return server + "/" + url.TrimStart('/');
		}

		static async Task<(byte[], string)> Send(string target, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				var msg = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (postData != null)
				{
					msg.Content = new ByteArrayContent(postData);
					msg.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
					{
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && msg.Content != null)
						{
							msg.Content.Headers.Remove("Content-Type");
							msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using HttpResponseMessage resp = await client.SendAsync(msg);
				byte[] bytes = await resp.Content.ReadAsByteArrayAsync();
				return (bytes, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase);
			}
			catch (Exception e) { return (new byte[0], e is TaskCanceledException ? "Request timeout" : e.Message); }
		}

		/// <summary>Reading the result waits for the reply (at most 10 s) so runs are deterministic.</summary>
		void Wait()
		{
			if (finished) return;
			finished = true;
			if (!request.Wait(TimeSpan.FromSeconds(10))) { err = "Request timeout"; return; }
			(body, err) = request.Result;
		}

		/// <summary>
		/// Unlike Unity, where isDone stays false until the reply, reading it here blocks until the
		/// reply comes (at most 10 s) and then gives true.
		/// </summary>
		public bool isDone { get { Wait(); return true; } }

		public override bool keepWaiting { get { return !isDone; } }

		public string error { get { Wait(); return err; } }

		public string text { get { Wait(); return Encoding.UTF8.GetString(body); } }

		public string data { get { return text; } }

		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				LoadImageIntoTexture(tex);
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { Wait(); if (body.Length > 0) tex.LoadImage(body); }

		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}

	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0) fields.Append('&');
			fields.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
