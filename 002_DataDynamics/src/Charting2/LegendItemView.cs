using System.Drawing;

namespace Charting2
{
	internal partial class LegendItemView
	{
		/// <summary>
		/// The marker box of a row of the given height: a square, twice as wide for a line.
		/// </summary>
		private void calcMarkerSize(int height)
		{
			int side = (int)(height*0.7f);
			if (itemData.Pattern == ScaleKind.None && itemData.Marker == null)
				MarkerSize = Size.Empty;
			else if (itemData.Pattern == ScaleKind.Line)
				MarkerSize = new Size(2*side, side);
			else
				MarkerSize = new Size(side, side);
		}

		/// <summary>
		/// The area of the item inside its frame.
		/// </summary>
		private RectangleF ContentBounds
		{
			get
			{
				RectangleF bounds = m_boundRect;
				if (Border2 != null)
					Border2.RecalcBoundRect(ref bounds, true);
				return bounds;
			}
		}
	}
}
