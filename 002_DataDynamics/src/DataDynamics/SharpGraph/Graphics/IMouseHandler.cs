/*
 * Receives seven mouse notifications, each carrying GraphMouseEventArgs: move, down, enter, hover,
 * leave, up and wheel. This is the same set of events that IMouseEnabled declares.
 */
namespace DataDynamics.SharpGraph.Graphics
{
	internal interface IMouseHandler
	{
		void OnMouseMove(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
		void OnMouseDown(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
		void OnMouseEnter(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
		void OnMouseHover(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
		void OnMouseLeave(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
		void OnMouseUp(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
		void OnMouseWheel(DataDynamics.SharpGraph.Windows.GraphMouseEventArgs e);
	}
}
