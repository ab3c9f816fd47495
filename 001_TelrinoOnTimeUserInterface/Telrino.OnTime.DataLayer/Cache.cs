namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The data the client keeps between reads: the global settings.
	/// </summary>
	public static class Cache
	{
		public static void ResetAll()
		{
			GlobalSettings.ResetCache();
		}
	}
}
