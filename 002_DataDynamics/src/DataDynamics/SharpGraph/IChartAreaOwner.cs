/*
 * Exposes the owning ChartArea and its DockType, both read-only.
 */
namespace DataDynamics.SharpGraph
{
	internal interface IChartAreaOwner
	{
		DataDynamics.SharpGraph.Windows.ChartArea OwnerArea
		{
			get;
		}

		DataDynamics.SharpGraph.Windows.DockType DockType
		{
			get;
		}
	}
}
