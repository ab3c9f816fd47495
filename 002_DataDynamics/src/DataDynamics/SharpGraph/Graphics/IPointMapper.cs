/*
 * Converts a point in device coordinates into user coordinates, both given as Point2d.
 */
using Charting;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Design;
namespace DataDynamics.SharpGraph.Graphics
{
	internal interface IPointMapper
	{
		Point2d devicePointsToUserPoints(Point2d devicePoints);
	}
}
