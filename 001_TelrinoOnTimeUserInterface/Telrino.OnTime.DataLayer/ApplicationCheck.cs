using System;

namespace Telrino.OnTime.DataLayer
{
	public static class ApplicationCheck
	{
		private static readonly string _lockSessionId = Guid.NewGuid().ToString( "N" );

		/// <summary>
		/// The session this run of the program holds its locks under.
		/// </summary>
		public static string LockSessionId
		{
			get { return _lockSessionId; }
		}
	}
}
