using System;
using DataDynamics.SharpGraph.Graphics;
using Charting;

namespace Charting2
{
	/// <summary>
	/// ѕредставл€ет образец пузырька.
	/// </summary>
	internal class BubbleSeriesStyle : LineStyle
	{
		/// <summary>
		/// ¬озвращает или устанавливает форму пузырька.
		/// </summary>
		public Marker2.MarkerSymbol Shape
		{
			get {return shape;}
			set {shape = value;}
		}

		/// <summary>
		/// ¬озвращает или устанавливает размер пузырька.
		/// </summary>
		public float Size
		{
			get {return size;}
			// Size is clamped to 0..1, and the default is a quarter.
			set {size = Math.Max(0, Math.Min(1, value));}
		}

		/// <summary>
		/// ¬озвращает или устанавливает максимальное значение параметра "третье измерение".
		/// </summary>
		public double ReferenceValue
		{
			get {return referenceValue;}
			set {referenceValue = value;}
		}

		/// <summary>
		/// ¬озвращает или устанавливает минимальное значение параметра "третье измерение" дл€ пузырьков.
		/// </summary>
		public double Offset
		{
			get {return offset;}
			set {offset = value;}
		}


		private Marker2.MarkerSymbol	shape = Marker2.MarkerSymbol.None;
		private float	size = 0.25f;
		/// <summary>
		/// NaN means no reference value has been set.
		/// </summary>
		private double  referenceValue = double.NaN;
		private double	offset = 0;

		public BubbleSeriesStyle()
		{
			
		}
		
		/// <summary>
		/// Copies the given line style through the base constructor and then sets the bubble shape.
		/// </summary>
		public BubbleSeriesStyle(LineStyle seriesStyle, Marker2.MarkerSymbol bubbleShape) : base(seriesStyle)
		{
			Shape = bubbleShape;
		}
	}
}
