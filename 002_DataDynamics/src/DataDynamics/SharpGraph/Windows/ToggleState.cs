namespace DataDynamics.SharpGraph.Windows
{
	internal enum ToggleState
	{
		Collapsed,
		Expanded
	}
}
