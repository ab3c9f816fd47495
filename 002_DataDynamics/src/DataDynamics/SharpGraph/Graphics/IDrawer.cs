/*
 * Public drawing contract: draw one shape or a collection of shapes, and measure a Text shape,
 * which returns MeasureTextInfo.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using DataDynamics.SharpGraph.Graphics.Shapes;
using System.Runtime.CompilerServices;
using DataDynamics.SharpGraph.Windows;
namespace DataDynamics.SharpGraph.Graphics
{
	public interface IDrawer
	{
		void Draw(DataDynamics.SharpGraph.Graphics.Shapes.Shape s);
		void Draw(ICollection s);
		MeasureTextInfo MeasureText(DataDynamics.SharpGraph.Graphics.Shapes.Text textShape);
	}
}
