// Stand-in for the analytics SDK: prints each event it would send.
using System;

namespace Belravio.SimpleGA
{
	public static class Tracker
	{
		public static void SendEvent(string eventName)
		{
			Console.WriteLine("[analytics] " + eventName);
		}
	}
}
