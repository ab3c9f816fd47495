namespace DataDynamics.SharpGraph
{
	/// <summary>
	/// Defines mouse event handlers and context menu property of graph item.
	/// </summary>
	public interface IMouseEnabled
	{
		/// <summary>
		/// mouse event handlers
		/// </summary>
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseMove;
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseDown;
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseEnter;
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseHover;
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseLeave;
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseUp;
		event DataDynamics.SharpGraph.Windows.GraphMouseEventHandler MouseWheel;

		/// <summary>
		/// Gets or sets the shortcut menu for the graph item.
		/// </summary>
		System.Windows.Forms.ContextMenu ContextMenu{get;set;}

		/// <summary>
		/// Determines whether graph item needs some work on mouse events or not.
		/// </summary>
		/// <returns>true if mouse events respond the changes.</returns>
		bool NeedMouseHandling();
	}
}
