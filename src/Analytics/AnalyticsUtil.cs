/*
 * Passes an analytics event name straight to the SimpleGA Tracker.
 */
using Belravio.SimpleGA;

namespace ZigZagNyampoo.Analytics
{
	public static class AnalyticsUtil
	{
		public static void SendAnalytics(string eventName)
		{
			Tracker.SendEvent(eventName);
		}
	}
}
