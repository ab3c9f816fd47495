using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The backdrop of the whole chart.
	/// </summary>
	public class BackdropItem : Backdrop
	{
	}
}
