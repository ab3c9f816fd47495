using System.Collections;
using Charting2;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Windows.Annotations;

namespace Layout
{
	/// <summary>
	/// The annotations drawn over a chart layer.
	/// </summary>
	internal class AnnotationHolder
	{
		private ArrayList m_items = new ArrayList();

		public ArrayList Items
		{
			get { return m_items; }
		}

		/// <summary>
		/// Draws the annotations in the plane of the layer's axes.
		/// </summary>
		public void setupDirectionalLightSource(Device device, ChartAxis axisX, ChartAxis axisY)
		{
			foreach (Annotation annotation in m_items)
			{
				if (annotation != null)
					annotation.Draw(device, axisX, axisY);
			}
		}
	}
}
