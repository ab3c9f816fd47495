/*
 * Event data that gives handlers the IDrawer to paint with; the drawer is fixed when the object is
 * built.
 */
using System;

using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	public sealed class CustomDrawEventArgs : EventArgs
	{        
		private IDrawer m_drawer;

		private CustomDrawEventArgs()
		{
		}

		public CustomDrawEventArgs(IDrawer drawer)
		{
			m_drawer = drawer;
		}

		public IDrawer Drawer
		{
			get { return m_drawer; }
		}
	}
}
