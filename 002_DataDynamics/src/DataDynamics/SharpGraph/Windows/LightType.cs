/*
 * Three light kinds, Ambient, InfiniteDirectional and FiniteDirectional, numbered zero to two.
 */
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	public enum LightType
	{
		Ambient,
		InfiniteDirectional,
		FiniteDirectional
	}
}
