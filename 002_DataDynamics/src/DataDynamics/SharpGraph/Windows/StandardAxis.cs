/*
 * Five standard axes; AxisY follows AxisX2, so AxisY is 2, not 1.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum StandardAxis
	{
		AxisX = 0,
		AxisX2,
		AxisY,
		AxisY2,
		AxisZ
	}
}
