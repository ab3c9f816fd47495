namespace Charting
{
	/// <summary>
	/// The order differs from PointShape: Square is 0 here.
	/// </summary>
	internal enum MarkerShape
	{
		Square,
		Circle,
		Triangle,
		Diamond,
		Cross
	}
}
