namespace DataDynamics.SharpGraph.Windows
{
	internal enum ToggleState
	{
		VB_NET
	}
}
