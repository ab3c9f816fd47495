using System.Drawing.Design;

namespace DataDynamics.SharpGraph.Windows.Editors
{
	/// <summary>
	/// Property-grid editor of the Y values of a data point; the values are edited as text
	/// through the type's converter.
	/// </summary>
	public class DoubleArrayEditor : UITypeEditor
	{
	}
}
