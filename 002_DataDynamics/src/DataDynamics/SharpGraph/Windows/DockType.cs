/*
 * Four docking sides: Top 0, Bottom 1, Left 2 and Right 3.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum DockType
	{
		Top,
		Bottom,
		Left,
		Right
	}
}
