/*
 * Four scale kinds numbered zero to three: None, Line, Bar and Area.
 */
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
namespace Charting2
{
	internal enum ScaleKind
	{
		None,
		Line,
		Bar,
		Area
	}
}
