/*
 * Three axes numbered zero to two; X, Y, Z and Bottom are aliases, so Bottom equals Horizontal.
 */
namespace Charting2
{
	internal enum FillMode
	{
		Horizontal,
		Vertical,
		Depth,
		X = Horizontal,
		Y = Vertical,
		Z = Depth,
		Bottom = Horizontal
	}
}
