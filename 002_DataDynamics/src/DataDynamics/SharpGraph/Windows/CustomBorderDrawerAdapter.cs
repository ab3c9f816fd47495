/*
 * Lets a public ICustomBorderDrawer act as the chart's internal IBorderDrawer. Drawing calls are
 * forwarded unchanged, and the BorderSizes it measures are converted to Charting.Padding.
 */
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	internal class CustomBorderDrawerAdapter : Charting.IBorderDrawer
	{
        private ICustomBorderDrawer m_extender = null;

		private CustomBorderDrawerAdapter()
		{}

        public CustomBorderDrawerAdapter(ICustomBorderDrawer handler)
		{
			m_extender = handler;
		}
        
		public void DrawBorder(RectangleF drawSpace, Device device) 
		{
            m_extender.DrawBorder(drawSpace, device);
		}

        /// <summary>
        /// The handler's result goes straight into ToNative, so MeasureBorder must not return null.
        /// </summary>
        public Charting.Padding MeasureBorder()
        {
            return m_extender.MeasureBorder().ToNative();
        }
	}
}
