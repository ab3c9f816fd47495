/*
 * Shared drawing defaults kept as compile-time constants, covering line widths, dash spacing, tick
 * count limit, label scale and padding, shadow offset, precision, arrow, border and connector
 * sizes, distance, font size and gap.
 */
namespace Charting
{
	/// <summary>
	/// The class is abstract and has only constants, so it is never instantiated and its values are
	/// read as ChartDefaults.Name.
	/// </summary>
	internal abstract class ChartDefaults
	{
		internal const float MinorLineWidth = 1.5f;
		internal const float MajorLineWidth = 2;
		internal const float HeavyLineWidth = 3;

		internal const float DashSpacing = 0.4f;
		internal const int MaxTickCount = 10;
		internal const float LabelScale = 1.4f;
		internal const float LabelPadding = 0.6f;
		internal const float ShadowOffset = 1.2f;

		internal const int DefaultPrecision = 5;
		internal const int MinimumCount = 1;
		internal const float ArrowSize = 0.45f;
		internal const float BorderWidth = 1.5f;

		internal const float ConnectorWidth = 1.5f;
		internal const float DefaultDistance = 50;
		internal const float DefaultFontSize = 12;
		internal const float DefaultGap = 4;
	}
}
