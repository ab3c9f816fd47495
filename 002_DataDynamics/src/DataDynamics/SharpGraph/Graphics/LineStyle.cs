/*
 * Six line styles, from None (0) through DashDotDot (5).
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Graphics
{
	public enum LineStyle
	{
		None,
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot
	}
}
