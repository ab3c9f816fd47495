/*
 * Thirty custom property kinds numbered upward from 1000 in declaration order, so Line is 1001 and
 * MaxValue is 1029. Adding a member partway through the list renumbers every later member.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Design;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum CustomPropertyType
	{
		Backdrop = 1000,
		Line,
		Marker,
		Tooltip,
		Gap,
		ExplodeFactor,
		OutsideLabels,
		HoleSize,
		StartAngle,
		LineBackdrop,
		BorderLine,
		Thickness,
		Width,
		BarType,
		BarTopPercent,
		VertexNumber,
		RotationAngle,
		PointBarDepth,
		BodyDownswingBackdrop,
		BodyUpswingBackdrop,
		WickLine,
		BodyWidth,
		CloseLine,
		OpenLine,
		HiloLine,
		TickLen,
		Shape,
		MaxSizeFactor,
		MinValue,
		MaxValue
	}
}
