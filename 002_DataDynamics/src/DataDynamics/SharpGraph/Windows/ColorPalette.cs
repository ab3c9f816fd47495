/*
 * Ten palettes: None (0), Default (1), then named palettes 2 through 9.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	[Serializable]
	public enum ColorPalette
	{
		None,
		Default,
		Cascade,
		Springtime,
		Iceburg,
		Confetti,
		Greens,
		Berries,
		Autumn,
		Murphy
	}
}
