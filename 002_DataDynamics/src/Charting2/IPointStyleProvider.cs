/*
 * Supplies a LegendEntry holding the style of the point at index i.
 */
using DataDynamics.SharpGraph.Graphics.Shapes;
namespace Charting2
{
	internal interface IPointStyleProvider
	{
		LegendEntry GetPointStyle(int i);
	}
}
