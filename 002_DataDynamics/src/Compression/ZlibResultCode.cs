/*
 * Ok 0, StreamEnd 1, NeedDictionary 2; error codes run downward from -1 to -6.
 */
namespace Compression
{
	internal enum ZlibResultCode
	{
		Ok,
		StreamEnd,
		NeedDictionary,
		FileError = -1,
		StreamError = -2,
		DataError = -3,
		InsufficientMemory = -4,
		BufferError = -5,
		IncompatibleVersion = -6
	}
}
