using System;
namespace Charting2
{
	[Flags]
	internal enum Sides
	{
		/// <summary>
		/// TopLeft is Left | Top (3); All is Left | Top | Right (7) and leaves out a bottom side.
		/// </summary>
		None = 0,
		Left = 1,
		Top = 2,
		Right = 4,
		TopLeft = 3,
		All = 7
	}
}
