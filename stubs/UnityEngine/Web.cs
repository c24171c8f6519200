// Engine stand-in: WWW and WWWForm over one HttpClient; completion is seen on the frame-loop thread.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static HttpClient http = new HttpClient();
		Task<Tuple<byte[], string>> task;
		byte[] data = new byte[0];
		string err;
		bool done;

		public WWW(string url) { this.url = url; task = send(new HttpRequestMessage(HttpMethod.Get, url)); }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, url);
			req.Content = new ByteArrayContent(postData ?? new byte[0]);
			if (headers != null)
				foreach (DictionaryEntry h in headers)
					if (!req.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString()))
					{
						req.Content.Headers.Remove(h.Key.ToString());
						req.Content.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString());
					}
			task = send(req);
		}

		static async Task<Tuple<byte[], string>> send(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage res = await http.SendAsync(req))
				{
					byte[] body = await res.Content.ReadAsByteArrayAsync();
					return Tuple.Create(body, res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase);
				}
			}
			catch (Exception e) { return Tuple.Create(new byte[0], e.Message); }
		}

		public string url { get; private set; }
		public bool isDone
		{
			get
			{
				if (!done && task.IsCompleted) { data = task.Result.Item1; err = task.Result.Item2; done = true; }
				return done;
			}
		}
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public sealed class WWWForm
	{
		public Hashtable headers { get; } = new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };
	}
}
