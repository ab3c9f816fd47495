/*
 * Progress callback taking the sender and progress arguments; ZlibStream does not read its int
 * result.
 */
namespace Compression
{
	internal delegate int ProgressHandler(object sender, ProgressEventArgs eventArgs);
}
