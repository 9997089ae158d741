namespace Belravio.iOSRelease
{
	public static class IOSRelease
	{
		/// <summary>
		/// Only an iOS build has a review phase; this Android build counts as released.
		/// </summary>
		public static bool IsReleased()
		{
			return true;
		}
	}
}
