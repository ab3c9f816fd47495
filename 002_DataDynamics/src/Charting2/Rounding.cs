namespace Charting2
{
	/// <summary>
	/// Names stand for the digits 0 to 9.
	/// </summary>
	internal enum Rounding
	{
		Zero,
		One,
		Two,
		Three,
		Four,
		Five,
		Six,
		Seven,
		Eight,
		Nine
	}
}
