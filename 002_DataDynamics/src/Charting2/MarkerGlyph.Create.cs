using System.Drawing;

namespace Charting2
{
	internal partial class MarkerGlyph
	{
		/// <summary>
		/// A marker of the symbol, centred on the point, size pixels across.
		/// </summary>
		public MarkerGlyph(Marker2.MarkerSymbol symbol, PointF center, int size)
		{
			this.symbol = symbol;
			this.center = center;
			this.size = size;
		}
	}
}
