/*
 * Two point shapes: Polygon (0) and Cone (1).
 */
using DataDynamics.SharpGraph.Graphics.Shapes;
namespace Charting2
{
	internal enum PointShape
	{
		Polygon,
		Cone
	}
}
