// Stand-in for the engine's WWW download.
namespace UnityEngine
{
	public class WWW
	{
		public WWW(string url)
		{
		}

		public bool isDone { get; private set; }

		public string error { get; private set; }

		public string text { get; private set; }
	}
}
