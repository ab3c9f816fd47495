using System.Drawing.Design;

namespace DataDynamics.SharpGraph.Styling
{
	/// <summary>
	/// Property-grid editor of the styled items (backdrops, fonts).
	/// </summary>
	public class StyleEditor : UITypeEditor
	{
	}
}
