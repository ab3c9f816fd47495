/*
 * Flags with None as 0 and BlackWhite as the single bit 1.
 */
using System;

namespace DataDynamics.SharpGraph.Windows
{
	[Flags]
    public enum DeviceModes
	{
		None,
		BlackWhite
	}
}
