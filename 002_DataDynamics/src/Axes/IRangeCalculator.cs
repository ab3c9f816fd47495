/*
 * Declares one method that reports a series' minimum and maximum through out parameters.
 */
using Charting;
namespace Axes
{
	internal interface IRangeCalculator
	{
		void CalcMinMaxValue(IDataSeries dataProvider, out double minValue, out double maxValue);
	}
}
