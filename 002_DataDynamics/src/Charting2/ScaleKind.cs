using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
namespace Charting2
{
	internal enum ScaleKind
	{
		Linear,
		Logarithmic,
		Date,
		Category
	}
}
