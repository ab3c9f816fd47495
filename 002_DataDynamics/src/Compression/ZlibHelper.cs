/*
 * Compresses or decompresses whole byte arrays: each method wraps the input in a MemoryStream,
 * runs ZlibStream with 4096-byte buffers into a second MemoryStream, and returns that stream's
 * bytes.
 */
using System.IO;
namespace Compression
{
	internal class ZlibHelper
	{
		public static byte[] Compress(byte[] data, int level)
		{
			MemoryStream memoryStream = new MemoryStream(data);
			memoryStream.Position = 0L;
			MemoryStream memoryStream2 = new MemoryStream();
			ZlibStream zlibStream = new ZlibStream();
			ZlibResultCode result = zlibStream.CompressStream(memoryStream, memoryStream2, level, 4096);
			// Any result other than Ok or StreamEnd yields null instead of an exception, so
			// callers must check the return value.
			if (result != ZlibResultCode.Ok && result != ZlibResultCode.StreamEnd)
			{
				memoryStream2.Close();
				memoryStream.Close();
				return null;
			}
			// Reassigning the parameter leaves the caller's input array unchanged.
			data = memoryStream2.ToArray();
			memoryStream2.Close();
			memoryStream.Close();
			return data;
		}
		public static byte[] Decompress(byte[] data)
		{
			MemoryStream memoryStream = new MemoryStream(data);
			memoryStream.Position = 0L;
			MemoryStream memoryStream2 = new MemoryStream();
			ZlibStream zlibStream = new ZlibStream();
			ZlibResultCode result = zlibStream.DecompressStream(memoryStream, memoryStream2, 4096);
			// As in Compress, a failing result returns null after both streams are closed.
			if (result != ZlibResultCode.Ok && result != ZlibResultCode.StreamEnd)
			{
				memoryStream2.Close();
				memoryStream.Close();
				return null;
			}
			data = memoryStream2.ToArray();
			memoryStream2.Close();
			memoryStream.Close();
			return data;
		}
	}
}
