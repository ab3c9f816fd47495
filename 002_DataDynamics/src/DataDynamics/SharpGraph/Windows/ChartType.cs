/*
 * Twenty-six chart types numbered in declaration order, from Area (0) to StackedBar3D100Pct (25).
 * Inserting a member shifts every later value, including values already stored as numbers.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum ChartType
	{
		Area,
		Area3D,
		Bar2D,
		Bar3D,
		Bezier,
		Bubble,
		BubbleXY,
		Candle,
		ClusteredBar,
		Doughnut,
		Doughnut3D,
		HiLo,
		HiLoOpenClose,
		HorizontalBar,
		HorizontalBar3D,
		Line,
		Line3D,
		LineXY,
		PlotXY,
		Scatter,
		StackedArea,
		StackedBar,
		StackedBar3D,
		StackedArea100Pct,
		StackedBar100Pct,
		StackedBar3D100Pct
	}
}
