/*
 * Declares five axis positions, X, Y, HX, Value and Base, numbered zero to four.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
namespace Axes
{
	internal enum AxisPosition
	{
		X,
		Y,
		HX,
		Value,
		Base
	}
}
