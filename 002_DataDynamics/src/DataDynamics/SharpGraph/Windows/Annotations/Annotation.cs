using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows.Annotations
{
	/// <summary>
	/// A note drawn over a series, placed in the series' axis coordinates.
	/// </summary>
	public abstract class Annotation : MouseEnabledComponent
	{
		/// <summary>
		/// Draws the annotation; x and y map axis values to the plane of the series.
		/// </summary>
		internal abstract void Draw(Device device, Charting2.ChartAxis x, Charting2.ChartAxis y);
	}
}
