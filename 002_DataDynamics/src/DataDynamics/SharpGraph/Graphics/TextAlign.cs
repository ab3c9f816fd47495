using System.Drawing;

namespace DataDynamics.SharpGraph.Graphics
{
	/// <summary>
	/// Text alignment type.
	/// </summary>
	public enum TextAlign 
	{
		/// <summary>
		/// Left align text
		/// </summary>
		Left,
		/// <summary>
		/// Center align text.
		/// </summary>
		Center,
		/// <summary>
		/// Right align text.
		/// </summary>
		Right
	}
}
