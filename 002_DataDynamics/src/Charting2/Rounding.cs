/*
 * Ten placement values from 0 to 9; every member after BottomRight is an alias, so Top, layoutTop
 * and TopCenter are all 2.
 */
namespace Charting2
{
	internal enum Rounding
	{
		Default = 0,
		Center = 1,
		TopCenter = 2,
		BottomCenter = 3,
		MiddleLeft = 4,
		MiddleRight = 5,
		TopLeft = 6,
		TopRight = 7,
		BottomLeft = 8,
		BottomRight = 9,
		Top = TopCenter,
		Bottom = BottomCenter,
		CenterLeft = MiddleLeft,
		CenterRight = MiddleRight,
		/// <summary>
		/// undefined shares 0 with Default, so the two cannot be told apart once stored.
		/// </summary>
		undefined = Default,
		layoutTop = TopCenter,
		layoutBottom = BottomCenter,
		layoutLeft = MiddleLeft,
		layoutRight = MiddleRight,
		layoutTopLeft = TopLeft,
		layoutTopRight = TopRight,
		layoutBottomLeft = BottomLeft,
		layoutBottomRight = BottomRight
	}
}
