/*
 * Three label placements, None, Filled and Outline, numbered zero to two.
 */
namespace Charting2
{
	internal enum LabelPosition
	{
		None,
		Filled,
		Outline
	}
}
