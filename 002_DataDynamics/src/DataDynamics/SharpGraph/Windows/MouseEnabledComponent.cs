/*
 * Base for named chart items that take mouse events. It holds a name, an optional context menu and
 * seven mouse events. Each On* method raises its matching event with this item as sender, but only
 * when a handler is attached. NeedMouseHandling reports whether any event has a handler or a
 * context menu is set. The IMouseEnabled interface reaches it through an explicit implementation
 * that forwards to the protected virtual, so subclass overrides apply there too.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Named item that receives the mouse events of the area it draws and passes them on to its
	/// event subscribers.
	/// </summary>
	public abstract class MouseEnabledComponent : DrawCustomizableItem, IMouseHandler, IMouseEnabled, INamedComponent
	{
		/// <summary>
		/// Starts empty rather than null.
		/// </summary>
		private string m_name = string.Empty;
		private ContextMenu m_contextMenu;

		public virtual string Name
		{
			get { return m_name; }
			set
			{
				// Only a real change notifies, so setting the same name twice raises one
				// notification.
				if (m_name != value)
				{
					m_name = value;
					NotifyOnAnyPropertyChange(value);
				}
			}
		}

		/// <summary>
		/// Hidden from the property grid; setting it raises no change notification, unlike Name.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public ContextMenu ContextMenu
		{
			get { return m_contextMenu; }
			set { m_contextMenu = value; }
		}

		public event GraphMouseEventHandler MouseMove;
		public event GraphMouseEventHandler MouseDown;
		public event GraphMouseEventHandler MouseEnter;
		public event GraphMouseEventHandler MouseHover;
		public event GraphMouseEventHandler MouseLeave;
		public event GraphMouseEventHandler MouseUp;
		public event GraphMouseEventHandler MouseWheel;

		/// <summary>
		/// Whether the item's area goes into the image map: only when someone listens.
		/// </summary>
		protected virtual bool NeedMouseHandling()
		{
			// A context menu alone is enough for the item to take mouse handling.
			return MouseMove != null || MouseDown != null || MouseEnter != null || MouseHover != null ||
				MouseLeave != null || MouseUp != null || MouseWheel != null || m_contextMenu != null;
		}

		bool IMouseEnabled.NeedMouseHandling()
		{
			// Forwards to the virtual method, so a subclass override also decides the interface's
			// answer.
			return NeedMouseHandling();
		}

		public virtual void OnMouseMove(GraphMouseEventArgs e)
		{
			// The null check skips raising the event when no handler is attached, which would
			// otherwise throw.
			if (MouseMove != null)
				MouseMove(this, e);
		}

		public virtual void OnMouseDown(GraphMouseEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(this, e);
		}

		public virtual void OnMouseEnter(GraphMouseEventArgs e)
		{
			if (MouseEnter != null)
				MouseEnter(this, e);
		}

		public virtual void OnMouseHover(GraphMouseEventArgs e)
		{
			if (MouseHover != null)
				MouseHover(this, e);
		}

		public virtual void OnMouseLeave(GraphMouseEventArgs e)
		{
			if (MouseLeave != null)
				MouseLeave(this, e);
		}

		public virtual void OnMouseUp(GraphMouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(this, e);
		}

		public virtual void OnMouseWheel(GraphMouseEventArgs e)
		{
			if (MouseWheel != null)
				MouseWheel(this, e);
		}
	}
}
