/*
 * Nine placements numbered 0 to 8, top row first and left to right, in the same order as
 * TextAnchor.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows.Annotations
{
	[Serializable]
	public enum AnchorPlacementType
	{
		TopLeft = 0,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}
}
