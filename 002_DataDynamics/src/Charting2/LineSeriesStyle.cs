using System;
using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	/// <summary>
	///  ласс, представл€ющий стиль бара.
	/// </summary>
	internal class LineSeriesStyle : LineStyle
	{
		/// <summary>
		/// Opacity is clamped to the range 0 to 1, so out-of-range values are stored as the nearest
		/// bound.
		/// </summary>
		public float Opacity
		{
			get {return opacity;}
			set {opacity = Math.Max(0, Math.Min(1, value));}
		}

		public float Brightness
		{
			get {return brightness;}
			// Brightness is clamped to 0..1 in the same way as opacity.
			set { brightness = Math.Max(0, Math.Min(1, value)); }
		}

		public bool IsVisible
		{
			get {return isVisible;}
			set {isVisible = value;}
		}

		/// <summary>
		/// ¬озвращает или устанавливает количество вращени€ угла в образце бара.
		/// </summary>
		public float Rotation
		{
			get {return rotation;}
			// The angle is reduced by the IEEE remainder of 2π, so it lands in [-π, π]; for
			// example 4 becomes about -2.28.
			set {rotation = (float)Math.IEEERemainder(value, 2 * Math.PI);}
		}

		private float	brightness = 0;
		private bool	isVisible = true; 

		private float	rotation = 0;
		private float	opacity = 0;
	}
}
