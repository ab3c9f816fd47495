/*
 * Default is 0 and Filtered 1, so HuffmanOnly follows at 2.
 */
namespace Compression
{
	internal enum CompressionStrategy
	{
		Filtered = 1,
		HuffmanOnly,
		Default = 0
	}
}
