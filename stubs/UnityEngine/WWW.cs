// Stand-in for the engine's WWW: a real GET of the URL, started when it is made. The setting
// WWW_HOSTS ("host=address:port", comma-separated) sends the requests for a host to that
// address on this machine, over plain http.
using System;
using System.Net.Http;
using System.Threading;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly CancellationTokenSource cancel = new CancellationTokenSource();

		volatile bool done;

		public WWW(string url)
		{
			Fetch(Redirect(new Uri(url)));
		}

		public bool isDone { get { return done; } }

		public string error { get; private set; }

		public string text { get; private set; }

		/// <summary>
		/// Stops the request if it is still running.
		/// </summary>
		public void Dispose()
		{
			cancel.Cancel();
		}

		static Uri Redirect(Uri uri)
		{
			foreach (var entry in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',')) {
				var parts = entry.Trim().Split('=', ':');
				if (parts.Length == 3 && parts[0] == uri.Host) {
					return new UriBuilder(uri) { Scheme = "http", Host = parts[1], Port = int.Parse(parts[2]) }.Uri;
				}
			}
			return uri;
		}

		async void Fetch(Uri uri)
		{
			try {
				using (var response = await client.GetAsync(uri, cancel.Token)) {
					text = await response.Content.ReadAsStringAsync(cancel.Token);
					if (!response.IsSuccessStatusCode) {
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error = e.Message;
			}
			done = true;
		}
	}
}
