/*
 * Public counterpart of IBorderDrawer: it measures as BorderSizes and draws through an IDrawer.
 */
namespace DataDynamics.SharpGraph.Windows
{
	public interface ICustomBorderDrawer
	{
		BorderSizes MeasureBorder();
		void DrawBorder(System.Drawing.RectangleF drawSpace, DataDynamics.SharpGraph.Graphics.IDrawer drawer);
	}
}
