/*
 * Six values numbered zero to five, whose members name aggregates such as maximum, minimum and
 * sums.
 */
namespace Charting
{
	internal enum MarkerShape
	{
		none,
		maximum,
		minimum,
		sum,
		positiveSum,
		sum_except_na
	}
}
