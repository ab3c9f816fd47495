/*
 * Nine anchors in row order, top row first and left to right, so the value divided by three gives
 * the row and the remainder gives the column.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Graphics
{
	public enum TextAnchor
	{
		TopLeft,
		TopMiddle,
		TopRight,
		MiddleLeft,
		Center,
		MiddleRight,
		BottomLeft,
		BottomMiddle,
		BottomRight
	}
}
