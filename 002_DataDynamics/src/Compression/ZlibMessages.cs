/*
 * Maps result codes to text at index 2 minus the code, so NeedDictionary (2) is entry 0 and
 * IncompatibleVersion (-6) is entry 8.
 */
using System;
namespace Compression
{
	internal class ZlibMessages
	{
		private static string[] messages = new string[]
		{
			"Need Dictionary",
			"Stream End",
			"Ok",
			"File Error",
			"Stream Error",
			"Data Error",
			"Insufficient Memory",
			"Buffer Error",
			"Incompatible Version",
			""
		};
		public static string GetErrorMessage(ZlibResultCode acode)
		{
			return ZlibMessages.messages[2 - (int)acode];
		}
	}
}
