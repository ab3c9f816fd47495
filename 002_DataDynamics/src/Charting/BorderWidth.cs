namespace Charting
{
	internal enum BorderWidth
	{
		/// <summary>
		/// Values are widths in units; Medium is 4.
		/// </summary>
		Thin = 1,
		Medium = 4,
		Thick = 5
	}
}
