/*
 * Delegate for draw callbacks that receives the source object and the Device to draw on.
 */
using DataDynamics.SharpGraph.Graphics;
namespace Charting
{
	internal delegate void DrawEventHandler(object source, Device device);
}
