using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// One entry of the image map: the device area an item covered and who handles its mouse
	/// events.
	/// </summary>
	internal class HitTestResult
	{
		public Region Region;
		public IMouseHandler Handler;
		public RectangleF Bounds;
		public DrawParams DrawParams;
		/// <summary>
		/// Maps device points back into the plane the item was drawn in; null when the item has
		/// no coordinate mapper.
		/// </summary>
		public Matrix InverseMatrix;
	}
}
