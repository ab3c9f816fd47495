/*
 * Declares a single read-write float Scale property.
 */
using DataDynamics.SharpGraph.Windows;
namespace Axes
{
	internal interface IScalable
	{
		float Scale
		{
			get;
			set;
		}
	}
}
