/*
 * Describes each chart type and the colours it gets. KeyValuePair records one custom property: its
 * name, value type, optional validator that also supplies a default, and whether single points may
 * override it. ChartTypeConfig gathers per-type facts, such as the XY flag, the number of value
 * sources per point, the renderer and style types, the palette handler and the property list.
 * ChartTypeConfigs builds one config for every ChartType value on the first lookup and serves
 * later lookups from that table. ColorPaletteHandler writes a palette colour into the properties a
 * type names. PaletteColorer hands out colours by index from lists chosen by
 * PaletteColorerFactory.
 */
using System;
using System.Collections;
using System.Drawing;
using Charting2;
using DataDynamics.SharpGraph.Graphics;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// A custom property a chart type declares: its key, value type and validator, and whether
	/// single data points may override it.
	/// </summary>
	public class KeyValuePair
	{
		private string m_key;
		/// <summary>
		/// Every AddProperty overload stores the property's value Type here, not an actual value.
		/// </summary>
		private object m_value;
		/// <summary>
		/// Null for plain properties. Ranged numbers and lines carry a validator whose
		/// GetAnyValidValue supplies the starting value.
		/// </summary>
		private ICustomPropertyValueValidator m_validator;
		private bool m_isPointOverridable;

		public KeyValuePair(string key, object value, ICustomPropertyValueValidator validator, bool isPointOverridable)
		{
			m_key = key;
			m_value = value;
			m_validator = validator;
			m_isPointOverridable = isPointOverridable;
		}

		public string Key { get { return m_key; } }
		public object Value { get { return m_value; } }
		public ICustomPropertyValueValidator Validator { get { return m_validator; } }
		public bool IsPointOverridable { get { return m_isPointOverridable; } }
	}

	/// <summary>
	/// What a chart type needs: its axes, its number of Y values, its custom properties, how the
	/// palette colours it, and the classes that draw it.
	/// </summary>
	public class ChartTypeConfig
	{
		private bool m_isXY;
		/// <summary>
		/// Filled with the yCount from CreateConfigs, the number of value sources a point needs.
		/// </summary>
		private int m_requiredSeriesCount;
		private Type m_coreRendererType;
		private Type m_coreStyleType;
		private ColorPaletteHandler m_colorPaletteHandler;
		/// <summary>
		/// KeyValuePair entries in the order they were added. PropertiesTypes returns this list
		/// itself as an ICollection.
		/// </summary>
		private ArrayList m_propertiesTypes = new ArrayList();

		internal ChartTypeConfig(bool isXY, int requiredSeriesCount, ColorPaletteHandler colorPaletteHandler, Type coreRendererType, Type coreStyleType)
		{
			m_isXY = isXY;
			m_requiredSeriesCount = requiredSeriesCount;
			m_colorPaletteHandler = colorPaletteHandler;
			m_coreRendererType = coreRendererType;
			m_coreStyleType = coreStyleType;
		}

		/// <summary>
		/// Whether the X axis is categorical (points in order) rather than numerical.
		/// </summary>
		public bool IsCategorical { get { return !m_isXY; } }
		public bool IsXY { get { return m_isXY; } }
		public int RequiredSeriesCount { get { return m_requiredSeriesCount; } }
		public Type CoreRendererType { get { return m_coreRendererType; } }
		public Type CoreStyleType { get { return m_coreStyleType; } }
		public ColorPaletteHandler ColorPaletteHandler { get { return m_colorPaletteHandler; } }
		public ICollection PropertiesTypes { get { return m_propertiesTypes; } }

		/// <summary>
		/// Adds a property with no validator; the caller chooses whether points may override it.
		/// </summary>
		internal void AddProperty(CustomPropertyType type, Type valueType, bool isPointOverridable)
		{
			m_propertiesTypes.Add(new KeyValuePair(ChartTypeConfigs.GetPropertyName(type), valueType, null, isPointOverridable));
		}

		/// <summary>
		/// A number of the series (not of its points) kept in [min, max], starting at its default.
		/// </summary>
		internal void AddProperty(CustomPropertyType type, Type valueType, double min, double max, double defaultValue)
		{
			// Ranged numbers are never point-overridable, because false is passed.
			m_propertiesTypes.Add(new KeyValuePair(ChartTypeConfigs.GetPropertyName(type), valueType, new DefaultedRange(min, max, defaultValue), false));
		}

		/// <summary>
		/// A line of the series and its points, starting black at the given weight.
		/// </summary>
		internal void AddLine(CustomPropertyType type, int weight)
		{
			// Lines are always point-overridable and always typed as Line.
			m_propertiesTypes.Add(new KeyValuePair(ChartTypeConfigs.GetPropertyName(type), typeof(Line), new DefaultedLine(weight), true));
		}

		private sealed class DefaultedLine : ICustomPropertyValueValidator
		{
			private int m_weight;

			public DefaultedLine(int weight)
			{
				m_weight = weight;
			}

			/// <summary>
			/// Accepts any value; no check is made.
			/// </summary>
			public void Validate(object value)
			{
			}

			public object GetAnyValidValue()
			{
				// Builds a new Line on each call, so callers never share one default instance.
				return new Line(Color.Black, m_weight);
			}
		}

		private sealed class DefaultedRange : ICustomPropertyValueValidator
		{
			private NumericRangeValidator m_range;
			private double m_default;

			public DefaultedRange(double min, double max, double defaultValue)
			{
				m_range = new NumericRangeValidator(min, max, true);
				m_default = defaultValue;
			}

			public void Validate(object value)
			{
				// The range check is delegated to NumericRangeValidator with the bounds given at
				// construction.
				m_range.Validate(value);
			}

			public object GetAnyValidValue()
			{
				// The default is returned as a boxed double whatever the property's type, so
				// VertexNumber's default 4 comes back as 4.0.
				return m_default;
			}
		}
	}

	/// <summary>
	/// The configuration of each chart type.
	/// </summary>
	internal static class ChartTypeConfigs
	{
		/// <summary>
		/// Null until the first lookup fills it.
		/// </summary>
		private static Hashtable m_configs;

		public static ChartTypeConfig GetConfigForChartType(ChartType type)
		{
			// The table is built once, on the first call, and reused afterwards.
			if (m_configs == null)
				m_configs = CreateConfigs();
			// Every enum value gets an entry, so a null result means a value outside ChartType.
			return (ChartTypeConfig)m_configs[type];
		}

		public static string GetPropertyName(CustomPropertyType type)
		{
			// The enum member's name is the property key: CustomPropertyType.Gap gives "Gap".
			return type.ToString();
		}

		private static Hashtable CreateConfigs()
		{
			Hashtable configs = new Hashtable();
			foreach (ChartType type in Enum.GetValues(typeof(ChartType)))
			{
				string name = type.ToString();
				// Exactly these four types have a numerical X axis.
				bool isXY = type == ChartType.BubbleXY || type == ChartType.LineXY || type == ChartType.PlotXY || type == ChartType.Scatter;
				// Substring tests on the enum name: any member containing "Bar" counts as a bar,
				// and a bar whose name also contains "3D" counts as a 3-D bar.
				bool isBar = name.IndexOf("Bar") >= 0;
				bool is3dBar = isBar && name.IndexOf("3D") >= 0;
				bool isLine = type == ChartType.Line || type == ChartType.LineXY || type == ChartType.Bezier || type == ChartType.PlotXY;
				bool isDoughnut = type == ChartType.Doughnut || type == ChartType.Doughnut3D;
				// Worked counts: HiLo is 2; BubbleXY is 3 with no increment; LineXY and Scatter
				// are 1 + 1 = 2; Candle is 4.
				int yCount = 1;
				if (type == ChartType.Bubble || type == ChartType.HiLo)
					yCount = 2;
				else if (type == ChartType.BubbleXY)
					yCount = 3;
				else if (type == ChartType.HiLoOpenClose || type == ChartType.Candle)
					yCount = 4;
				// XY types also take the X values as their first source.
				if (isXY && type != ChartType.BubbleXY)
					yCount++;
				// Tested in order: 3-D bar, then doughnut, Line3D, Candle, the price marks, the
				// bubbles, and Charting2.LineStyle for everything else.
				Type styleType = is3dBar ? typeof(SliceStyle) : isDoughnut ? typeof(LineSeriesStyle) : type == ChartType.Line3D ? typeof(ArrowStyle)
					: type == ChartType.Candle ? typeof(GridStyle) : type == ChartType.HiLoOpenClose || type == ChartType.HiLo ? typeof(WallStyle)
					: type == ChartType.Bubble || type == ChartType.BubbleXY ? typeof(BubbleSeriesStyle) : typeof(Charting2.LineStyle);
				// A ribbon and a price mark take the colour on each of their lines too.
				CustomPropertyType[] paletted = isLine ? new CustomPropertyType[] {CustomPropertyType.Line} : type == ChartType.Scatter ? new CustomPropertyType[] {CustomPropertyType.Marker}
					: type == ChartType.Line3D ? new CustomPropertyType[] {CustomPropertyType.LineBackdrop, CustomPropertyType.BorderLine}
					: type == ChartType.Candle ? new CustomPropertyType[] {CustomPropertyType.BodyUpswingBackdrop, CustomPropertyType.WickLine, CustomPropertyType.BorderLine}
					: type == ChartType.HiLoOpenClose || type == ChartType.HiLo ? new CustomPropertyType[] {CustomPropertyType.HiloLine, CustomPropertyType.OpenLine, CustomPropertyType.CloseLine}
					: new CustomPropertyType[] {CustomPropertyType.Backdrop};
				// The renderer type is looked up by the name "Axes." + name + "Renderer";
				// Type.GetType returns null when no such type is found.
				ChartTypeConfig config = new ChartTypeConfig(isXY, yCount, new ColorPaletteHandler(paletted), Type.GetType("Axes." + name + "Renderer"), styleType);
				// Five properties common to every chart type, all point-overridable.
				config.AddProperty(CustomPropertyType.Backdrop, typeof(Backdrop), true);
				config.AddProperty(CustomPropertyType.BorderLine, typeof(Line), true);
				config.AddProperty(CustomPropertyType.Line, typeof(Line), true);
				config.AddProperty(CustomPropertyType.Marker, typeof(Marker), true);
				config.AddProperty(CustomPropertyType.Tooltip, typeof(LabelInfo), true);
				if (isBar)
					config.AddProperty(CustomPropertyType.Gap, typeof(float), 0, 0.95, 0.3);
				if (is3dBar)
				{
					// BarType has no range and cannot be set per point.
					config.AddProperty(CustomPropertyType.BarType, typeof(BarType), false);
					config.AddProperty(CustomPropertyType.BarTopPercent, typeof(float), 0, 100, 100);
					// VertexNumber is typed int, but its range and default are checked and
					// returned as double.
					config.AddProperty(CustomPropertyType.VertexNumber, typeof(int), 3, 20, 4);
					config.AddProperty(CustomPropertyType.RotationAngle, typeof(float), -180, 180, 0);
					config.AddProperty(CustomPropertyType.PointBarDepth, typeof(float), 0, 1000, 100);
				}
				if (isDoughnut)
				{
					config.AddProperty(CustomPropertyType.ExplodeFactor, typeof(float), 0, 1, 0);
					// OutsideLabels is a plain flag that cannot be set per point.
					config.AddProperty(CustomPropertyType.OutsideLabels, typeof(bool), false);
					config.AddProperty(CustomPropertyType.HoleSize, typeof(float), 0, 0.9, 0.4);
					config.AddProperty(CustomPropertyType.StartAngle, typeof(float), -360, 360, 0);
				}
				if (type == ChartType.Line3D)
				{
					// LineBackdrop is added only for Line3D, which is the only type whose palette
					// targets it.
					config.AddProperty(CustomPropertyType.LineBackdrop, typeof(Backdrop), true);
					config.AddProperty(CustomPropertyType.Thickness, typeof(float), 0, 100, 2);
					config.AddProperty(CustomPropertyType.Width, typeof(float), 0, 100, 10);
				}
				if (type == ChartType.Candle)
				{
					// The two body fills can be set per point; the wick is a 2-wide line;
					// BodyWidth lies in [0, 100] and starts at 8.
					config.AddProperty(CustomPropertyType.BodyDownswingBackdrop, typeof(Backdrop), true);
					config.AddProperty(CustomPropertyType.BodyUpswingBackdrop, typeof(Backdrop), true);
					config.AddLine(CustomPropertyType.WickLine, 2);
					config.AddProperty(CustomPropertyType.BodyWidth, typeof(float), 0, 100, 8);
				}
				// Price marks draw their lines 2 wide, over the grid line through the middle of their
				// category; a high-low line is the mark without its open and close ticks.
				if (type == ChartType.HiLoOpenClose || type == ChartType.HiLo)
					config.AddLine(CustomPropertyType.HiloLine, 2);
				// The open and close lines and the tick length come after HiloLine and belong to
				// HiLoOpenClose only.
				if (type == ChartType.HiLoOpenClose)
				{
					config.AddLine(CustomPropertyType.CloseLine, 2);
					config.AddLine(CustomPropertyType.OpenLine, 2);
					config.AddProperty(CustomPropertyType.TickLen, typeof(float), 0, 100, 5);
				}
				if (type == ChartType.Bubble || type == ChartType.BubbleXY)
				{
					// Shape is a plain property, not per point; MaxSizeFactor lies in [0, 1] and
					// starts at 0.25.
					config.AddProperty(CustomPropertyType.Shape, typeof(MarkerStyle), false);
					config.AddProperty(CustomPropertyType.MaxSizeFactor, typeof(float), 0, 1, 0.25);
				}
				// Configs are keyed by the enum value that GetConfigForChartType looks up.
				configs[type] = config;
			}
			return configs;
		}
	}

	/// <summary>
	/// Colours a series with its palette colour: the line of line charts, the fill of the others.
	/// </summary>
	public class ColorPaletteHandler
	{
		/// <summary>
		/// The names of the properties to recolour, in the order they are applied.
		/// </summary>
		private CustomPropertyType[] m_targets;

		internal ColorPaletteHandler(CustomPropertyType[] targets)
		{
			m_targets = targets;
		}

		public void ApplyColor(CustomProperties properties, Color color)
		{
			foreach (CustomPropertyType target in m_targets)
			{
				// If the lookup yields null or an unhandled type, none of the is tests match and
				// the target is skipped.
				object value = properties[ChartTypeConfigs.GetPropertyName(target)];
				// A marker is recoloured through its backdrop, so the marker's outline keeps its
				// colour.
				if (value is Marker)
					value = ((Marker)value).Backdrop;
				if (value is Backdrop)
					((Backdrop)value).Color = color;
				else if (value is Line)
					((Line)value).Color = color;
			}
		}
	}

	/// <summary>
	/// The colours of a palette, handed out in turn.
	/// </summary>
	public class PaletteColorer
	{
		private Color[] m_colors;

		internal PaletteColorer(Color[] colors)
		{
			m_colors = colors;
		}

		public Color GetNextColor(int index)
		{
			// Math.Abs lets negative indices wrap as well. With six colours, index 7 gives colour
			// 1 and index -2 gives colour 2. Math.Abs throws OverflowException for int.MinValue.
			return m_colors[Math.Abs(index)%m_colors.Length];
		}
	}

	internal static class PaletteColorerFactory
	{
		public static PaletteColorer GetColorer(ColorPalette palette)
		{
			switch (palette)
			{
				case ColorPalette.None:
					// None gives no colourer, so callers must handle null.
					return null;
				case ColorPalette.Cascade:
					return Create(Color.SteelBlue, Color.CornflowerBlue, Color.LightSkyBlue, Color.PowderBlue, Color.CadetBlue, Color.LightSteelBlue);
				case ColorPalette.Springtime:
					return Create(Color.YellowGreen, Color.Pink, Color.Gold, Color.LightGreen, Color.Plum, Color.LightSalmon);
				case ColorPalette.Iceburg:
					return Create(Color.LightCyan, Color.PaleTurquoise, Color.LightBlue, Color.SkyBlue, Color.Lavender, Color.Silver);
				case ColorPalette.Confetti:
					return Create(Color.Red, Color.Gold, Color.LimeGreen, Color.DodgerBlue, Color.Orchid, Color.Orange);
				case ColorPalette.Greens:
					return Create(Color.DarkGreen, Color.ForestGreen, Color.SeaGreen, Color.MediumSeaGreen, Color.LightGreen, Color.PaleGreen);
				case ColorPalette.Berries:
					return Create(Color.DarkViolet, Color.MediumVioletRed, Color.Crimson, Color.DarkMagenta, Color.MediumPurple, Color.PaleVioletRed);
				case ColorPalette.Autumn:
					return Create(Color.DarkOrange, Color.Firebrick, Color.Goldenrod, Color.Sienna, Color.OliveDrab, Color.Peru);
				case ColorPalette.Murphy:
					return Create(Color.DimGray, Color.SlateGray, Color.DarkKhaki, Color.RosyBrown, Color.Tan, Color.Gray);
				// Any other palette value gets this eight-colour list.
				default:
					return Create(Color.RoyalBlue, Color.Orange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.HotPink);
			}
		}

		private static PaletteColorer Create(params Color[] colors)
		{
			return new PaletteColorer(colors);
		}
	}
}
