namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The data the client keeps between reads: the global settings.
	/// </summary>
	public static class Cache
	{
		/// <summary>
		/// Whether what is read is kept between reads; when off, every read goes to the database.
		/// </summary>
		public static bool EnableCache { get; set; } = true;

		public static void ResetAll()
		{
			GlobalSettings.ResetCache();
		}
	}
}
