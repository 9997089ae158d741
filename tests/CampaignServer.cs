using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
	/// <summary>
	/// The campaign's static file on this machine: Body at its path (404 while null), with the
	/// given status, after the given delay.
	/// </summary>
	public static class CampaignServer
	{
		public static readonly int Port;
		public static string Body;
		public static int Status;
		public static int Delay;
		public static int Requests;
		public static int Answered;

		static CampaignServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Start();
			new Thread(() => {
				while (true) {
					var context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(_ => Answer(context));
				}
			}) { IsBackground = true }.Start();
		}

		static void Answer(HttpListenerContext context)
		{
			Interlocked.Increment(ref Requests);
			Thread.Sleep(Delay);
			bool found = Body != null && context.Request.Url.AbsolutePath == "/info/campaign_android.json";
			context.Response.StatusCode = found ? Status : 404;
			var bytes = Encoding.UTF8.GetBytes(found ? Body : "");
			try {
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			} catch (HttpListenerException) {
				// the request was stopped before its answer
			}
			Interlocked.Increment(ref Answered);
		}
	}
}
