/*
 * Wraps Unity's logging so debug, warning and error messages are printed only in development
 * builds and dropped in release builds.
 */
using UnityEngine;

namespace Belravio.Util
{
	public static class Log
	{
		public static void D (object message)
		{
			if (Debug.isDebugBuild) {
				Debug.Log(message);
			}
		}

		public static void W (object message)
		{
			if (Debug.isDebugBuild) {
				Debug.LogWarning(message);
			}
		}

		public static void E (object message)
		{
			if (Debug.isDebugBuild) {
				Debug.LogError(message);
			}
		}
	}
}
