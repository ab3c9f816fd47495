using System.Drawing.Design;

namespace DataDynamics.SharpGraph.Windows.Editors
{
	/// <summary>
	/// Property-grid editor of the chart's data source; the source is chosen from the list of
	/// the data source converter.
	/// </summary>
	public class BindingEditor : UITypeEditor
	{
	}
}
