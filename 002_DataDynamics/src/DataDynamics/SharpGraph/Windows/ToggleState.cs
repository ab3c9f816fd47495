/*
 * Two states, Collapsed 0 and Expanded 1; VB_NET is an alias for Expanded.
 */
namespace DataDynamics.SharpGraph.Windows
{
	internal enum ToggleState
	{
		Collapsed,
		Expanded,
		VB_NET = Expanded
	}
}
