/*
 * Flags in which AutoScale combines AutoMinimum and AutoMaximum (3); SmartLabels is a separate
 * bit, 4.
 */
using System;
namespace Charting2
{
	[Flags]
	internal enum Sides
	{
		None = 0,
		AutoMinimum = 1,
		AutoMaximum = 2,
		AutoScale = AutoMinimum | AutoMaximum,
		SmartLabels = 4,
		AutoMin = AutoMinimum,
		AutoMax = AutoMaximum
	}
}
