using System;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.DataLayer
{
	public static class DataTools
	{
		/// <summary>
		/// The connection string of the AppSettings that the application published in its
		/// AppDomain under the name "AppSettings".
		/// </summary>
		public static string GetConnectionString()
		{
			AppSettings settings = AppDomain.CurrentDomain.GetData( "AppSettings" ) as AppSettings;
			return settings == null ? null : settings.ConString;
		}
	}
}
