/*
 * Undefined is -1, so NoFlush starts at 0 and Finish ends at 4.
 */
namespace Compression
{
	internal enum FlushMode
	{
		Undefined = -1,
		NoFlush,
		PartialFlush,
		SyncFlush,
		FullFlush,
		Finish
	}
}
