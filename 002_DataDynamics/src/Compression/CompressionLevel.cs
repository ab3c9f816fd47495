/*
 * Compression levels: NoCompression 0, BestSpeed 1, BestCompression 9, and Default -1.
 */
namespace Compression
{
	internal enum CompressionLevel
	{
		NoCompression,
		BestSpeed,
		BestCompression = 9,
		Default = -1
	}
}
