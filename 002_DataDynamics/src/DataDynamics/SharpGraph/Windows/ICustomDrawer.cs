/*
 * Public PreDraw and PostDraw events using CustomDrawEventHandler, in parallel with IDrawNotifier.
 */
namespace DataDynamics.SharpGraph.Windows
{
	public interface ICustomDrawer
	{
		event CustomDrawEventHandler PreDraw;
		event CustomDrawEventHandler PostDraw;
	}
}
