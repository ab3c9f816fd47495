/*
 * Signature for graph mouse events, taking the sender and GraphMouseEventArgs.
 */
namespace DataDynamics.SharpGraph.Windows
{
	public delegate void GraphMouseEventHandler(object sender, GraphMouseEventArgs e);
}
