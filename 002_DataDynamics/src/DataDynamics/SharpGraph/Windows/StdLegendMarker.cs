/*
 * Four legend marker kinds, from None (0) through Area (3).
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum StdLegendMarker
	{
		None,
		Line,
		Bar,
		Area
	}
}
