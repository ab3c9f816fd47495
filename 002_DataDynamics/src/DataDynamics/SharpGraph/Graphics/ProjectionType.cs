/*
 * Two projection types: Identical (0) and Orthogonal (1).
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Graphics
{
	public enum ProjectionType
	{
		Identical,
		Orthogonal
	}
}
