using DataDynamics.SharpGraph.Graphics;

namespace Charting
{
	/// <summary>
	/// —одержит внутреннюю информацию об отображении графика.
	/// </summary>
	internal class Padding
	{
		/// <summary>
		/// Each field is a separate side inset of the chart drawing area.
		/// </summary>
		public float	Left;

		/// <summary>
		/// —одержит вертикальный отступ от вершины графика до области хранения.
		/// </summary>
		public float	Top;

		public float	Right;

		public float	Bottom;
	}
}
