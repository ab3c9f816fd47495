/*
 * Pairs measuring a border as Padding with drawing it into a rectangle on a Device.
 */
namespace Charting
{
	internal interface IBorderDrawer
	{
		Padding MeasureBorder();
		void DrawBorder(System.Drawing.RectangleF drawSpace, DataDynamics.SharpGraph.Graphics.Device device);
	}
}
