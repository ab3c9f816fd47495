/*
 * Three directions; Both is its own value (2), not Forward combined with Backward.
 */
namespace Charting2
{
	internal enum Direction
	{
		Forward,
		Backward,
		Both
	}
}
