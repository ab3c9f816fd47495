/*
 * Supplies localized UI strings for the chart control. ResourceKeys names the entries of a string
 * resource. The two attributes turn a category or description key into localized text by prefixing
 * "Category_" or "Description_" and asking StringResourceLoader. That loader lazily creates a
 * single shared ResourceManager over the "strings" resource of this namespace in the containing
 * assembly, and every lookup goes through it. When the loader cannot be created, its methods
 * return null instead of throwing.
 */
using System;

namespace DataDynamics.SharpGraph.Windows.Globalization
{
	#region ResourceKeys
	
	/// <summary>
	/// Each constant's value is a resource entry name, not display text, and is passed to
	/// StringResourceLoader to fetch the localized string.
	/// </summary>
	internal sealed class ResourceKeys
	{
		public const string Chart = "Chart";
		public const string TitleTextItem = "Title_TextItem";
		public const string ChartArea = "ChartArea";
		public const string ChartAreaChartBox = "ChartArea_ChartBox";
		public const string Layout = "Layout";
		/// <summary>
		/// Holds the same value as LegendItemMarkerName, so both constants read one resource entry.
		/// </summary>
		public const string LegendItemMarkerKey = "LegendItem_Marker";
		public const string WallRange = "WallRange";
		public const string SharpGraphBackdrop = "SharpGraph_Backdrop";
		public const string SharpGraphBorder = "SharpGraph_Border";
		public const string SharpGraphTitles = "SharpGraph_Titles";
		public const string SharpGraphSeries = "SharpGraph_Series";
		public const string SharpGraphDataSource = "SharpGraph_DataSource";
		public const string SharpGraphChartAreas = "SharpGraph_ChartAreas";
		public const string SharpGraphGridLayout = "SharpGraph_GridLayout";
		public const string SharpGraphLegends = "SharpGraph_Legends";
		public const string SharpGraphAutoRefresh = "SharpGraph_AutoRefresh";
		public const string SharpGraphUIOptions = "SharpGraph_UIOptions";
		public const string SharpGraphDeviceMode = "SharpGraph_DeviceMode";
		public const string SharpGraphColorPalette = "SharpGraph_ColorPalette";
		public const string AxisTickOffset = "Axis_TickOffset";
		public const string AxisPosition = "Axis_Position";
		public const string AxisSmartLabels = "Axis_SmartLabels";
		public const string AxisArrow = "Axis_Arrow";
		public const string AxisAxisType = "Axis_AxisType";
		public const string AxisMin = "Axis_Min";
		public const string AxisMax = "Axis_Max";
		public const string AxisTitle = "Axis_Title";
		public const string AxisTitleFont = "Axis_TitleFont";
		public const string AxisMajorTick = "Axis_MajorTick";
		public const string AxisMinorTick = "Axis_MinorTick";
		public const string AxisLine = "Axis_Line";
		public const string AxisLabelFont = "Axis_LabelFont";
		public const string AxisLabelsGap = "Axis_LabelsGap";
		public const string AxisLabelFormat = "Axis_LabelFormat";
		public const string AxisLabels = "Axis_Labels";
		public const string AxisLabelsInside = "Axis_LabelsInside";
		public const string AxisLabelsVisible = "Axis_LabelsVisible";
		public const string AxisScale = "Axis_Scale";
		public const string AxisDisplayScale = "Axis_DisplayScale";
		public const string AxisVisible = "Axis_Visible";
		public const string AxisStaggerLabels = "Axis_StaggerLabels";
		public const string AxisScroll = "Axis_Scroll";
		/// <summary>
		/// These scroll keys use the "AxisScroll_" prefix while the constant names start with
		/// "Axis".
		/// </summary>
		public const string AxisScrollPosition = "AxisScroll_ScrollPosition";
		public const string AxisScrollLength = "AxisScroll_ScrollLength";
		public const string AxisScrollStepSize = "AxisScroll_ScrollStepSize";
		public const string AxisScrollVisible = "AxisScroll_Visible";
		public const string AxisScrollEnabled = "AxisScroll_Enabled";
		public const string AxisScrollBackColor = "AxisScroll_BackColor";
		public const string AxisScrollButtonColor = "AxisScroll_ButtonColor";
		public const string AxisScrollOutlineColor = "AxisScroll_OutlineColor";
		public const string AxisScrollWidth = "AxisScroll_Width";
		public const string BorderLine = "Border_Line";
		public const string BorderShadowWeight = "Border_ShadowWeight";
		public const string BorderShadowColor = "Border_ShadowColor";
		public const string ChartAreaBackdrop = "ChartArea_Backdrop";
		public const string ChartAreaBorder = "ChartArea_Border";
		public const string ChartAreaZDepthRatio = "ChartArea_ZDepthRatio";
		public const string ChartAreaWallXZ = "ChartArea_WallXZ";
		public const string ChartAreaWallXY = "ChartArea_WallXY";
		public const string ChartAreaWallYZ = "ChartArea_WallYZ";
		public const string ChartAreaProjection = "ChartArea_Projection";
		public const string ChartAreaLight = "ChartArea_Light";
		public const string ChartAreaViewPoint = "ChartArea_ViewPoint";
		public const string ChartAreaAxes = "ChartArea_Axes";
		public const string ChartAreaWallRanges = "ChartArea_WallRanges";
		public const string DataPointProperties = "DataPoint_Properties";
		public const string DataPointIsEmpty = "DataPoint_IsEmpty";
		public const string DataPointXValue = "DataPoint_XValue";
		public const string DataPointYValues = "DataPoint_YValues";
		public const string DataPointDisplayInLegend = "DataPoint_DisplayInLegend";
		public const string DataPointLegendText = "DataPoint_LegendText";
		public const string FontInfoColor = "FontInfo_Color";
		public const string FontInfoAngle = "FontInfo_Angle";
		public const string FontInfoFont = "FontInfo_Font";
		public const string GridLayoutColumns = "GridLayout_Columns";
		public const string GridLayoutRows = "GridLayout_Rows";
		public const string ItemAntiAliasMode = "Item_AntiAliasMode";
		public const string ItemName = "Item_Name";
		public const string ItemContextMenu = "Item_ContextMenu";
		public const string LabelBorder = "Label_Border";
		public const string LabelBackdrop = "Label_Backdrop";
		public const string LabelFont = "Label_Font";
		public const string LabelFormat = "Label_Format";
		public const string LabelAlignment = "Label_Alignment";
		public const string LegendBackdrop = "Legend_Backdrop";
		public const string LegendBorder = "Legend_Border";
		public const string LegendVisible = "Legend_Visible";
		public const string LegendHeader = "Legend_Header";
		public const string LegendFooter = "Legend_Footer";
		public const string LegendLabelsFont = "Legend_LabelsFont";
		public const string LegendLegendItems = "Legend_LegendItems";
		public const string LegendAlignment = "Legend_Alignment";
		public const string LegendMarginX = "Legend_MarginX";
		public const string LegendMarginY = "Legend_MarginY";
		public const string LegendDockInsideArea = "Legend_DockInsideArea";
		public const string LegendDockArea = "Legend_DockArea";
		public const string LegendGridLayout = "Legend_GridLayout";
		public const string LegendItemText = "LegendItem_Text";
		public const string LegendItemStyle = "LegendItem_Style";
		public const string LegendItemLine = "LegendItem_Line";
		public const string LegendItemBackdrop = "LegendItem_Backdrop";
		public const string LegendItemBorder = "LegendItem_Border";
		public const string LegendItemMarkerName = "LegendItem_Marker";
		public const string LightType = "Light_Type";
		public const string LightSource = "Light_Source";
		public const string LightDirectionalRatio = "Light_DirectionalRatio";
		public const string MarkerSize = "Marker_Size";
		public const string MarkerStyle = "Marker_Style";
		public const string MarkerBackdrop = "Marker_Backdrop";
		public const string MarkerLine = "Marker_Line";
		public const string MarkerLabel = "Marker_Label";
		public const string WallWidth = "Wall_Width";
		public const string WallBackdrop = "Wall_Backdrop";
		public const string WallVisible = "Wall_Visible";
		public const string ProjectionType = "Projection_Type";
		public const string ProjectionDX = "Projection_DX";
		public const string ProjectionDY = "Projection_DY";
		public const string ProjectionHorizontalRotation = "Projection_HorizontalRotation";
		public const string ProjectionVerticalRotation = "Projection_VerticalRotation";
		public const string SeriesValueMemberX = "Series_ValueMemberX";
		public const string SeriesValueMembersY = "Series_ValueMembersY";
		public const string SeriesType = "Series_Type";
		public const string SeriesAxisX = "Series_AxisX";
		public const string SeriesAxisY = "Series_AxisY";
		public const string SeriesZOrder = "Series_ZOrder";
		public const string SeriesVisible = "Series_Visible";
		public const string SeriesChartArea = "Series_ChartArea";
		public const string SeriesLegend = "Series_Legend";
		public const string SeriesProperties = "Series_Properties";
		public const string SeriesPoints = "Series_Points";
		public const string SeriesAnnotations = "Series_Annotations";
		public const string SeriesColorPalette = "Series_ColorPalette";
		public const string SeriesDisplayInLegend = "Series_DisplayInLegend";
		public const string SeriesLegendText = "Series_LegendText";
		public const string SeriesName = "Series_Name";
		public const string TickLine = "Tick_Line";
		public const string TickGridLine = "Tick_GridLine";
		public const string TickStep = "Tick_Step";
		public const string TickLength = "Tick_Length";
		public const string TickVisible = "Tick_Visible";
		public const string TitleText = "Title_Text";
		public const string TitleBackdrop = "Title_Backdrop";
		public const string TitleVisible = "Title_Visible";
		public const string TitleDocking = "Title_Docking";
		public const string TitleDockArea = "Title_DockArea";
		public const string TitleBorder = "Title_Border";
		public const string TitleFont = "Title_Font";
		public const string TitleAlignment = "Title_Alignment";
		public const string TitleName = "Title_Name";
		public const string WallRangeAdjacentAxes = "WallRange_AdjacentAxes";
		public const string WallRangePrimaryAxis = "WallRange_PrimaryAxis";
		public const string WallRangeDrawOnTopOfGridLines = "WallRange_DrawOnTopOfGridLines";
		public const string WallRangeStartValue = "WallRange_StartValue";
		public const string WallRangeEndValue = "WallRange_EndValue";
		public const string WallRangeBackdrop = "WallRange_Backdrop";
		public const string WallRangeVisible = "WallRange_Visible";
		public const string WallRangeBorder = "WallRange_Border";

        /// <summary>
        /// Keys for messages, menu items and designer verbs rather than property names.
        /// </summary>
        public const string StringNoChartAreas = "String_NoChartAreas";
        public const string ContextMenuCustomize = "ContextMenu_Customize";
        /// <summary>
        /// A composite format string rather than a plain key: string.Format with "Legend" yields
        /// "Class.Name.Legend".
        /// </summary>
        public const string ClassNameFormat = "Class.Name.{0}";
        public const string DesignerVerbLoad = "Designer_Verb_Load";
		public const string DesignerVerbSaveAs = "Designer_Verb_SaveAs";
		public const string DesignerVerbChartDesigner = "Designer_Verb_ChartDesigner";
		public const string DesignerVerbWizard = "Designer_Verb_Wizard";
		public const string DesignerVerbClear = "Designer_Verb_Clear";
		/// <summary>
		/// Keys for exception message text.
		/// </summary>
		public const string ExceptionArgumentInvalidRange = "Exception_Argument_InvalidRange";
		public const string ExceptionArgumentInvalidValueNegative = "Exception_Argument_InvalidValueNegative";
		public const string ExceptionArgumentInvalidAxisScaleValue = "Exception_Argument_InvalidAxisScaleValue";
		public const string ExceptionGridLayoutMaxCount = "Exception_GridLayout_MaxCount";
		public const string ExceptionArgumentNotNullString = "Exception_Argument_NotNullString";
		public const string ExceptionRequiresAxisCategory = "Exception_Requires_Axis_Category";
		public const string ExceptionRequiresAxisNumerical = "Exception_Requires_Axis_Numerical";
		public const string ExceptionInvalidValueMember = "Exception_Invalid_ValueMember";
        public const string ExceptionInvalidFormat = "Exception_Invalid_Format";
		public const string ExceptionNonUniqueName = "Exception_NonUniqueName";
        public const string ExceptionCantRemoveStandardAxis = "Exception_CantRemoveStandardAxis";
        public const string ExceptionCantSetStandardAxis = "Exception_CantSetStandardAxis";
        public const string ExceptionCantInsertStandardAxis = "Exception_CantInsertStandardAxis";
        
        public const string StyleEditorItemNew = "StyleEditor_Item_New";
		public const string StyleEditorItemEdit = "StyleEditor_Item_Edit";

		/// <summary>
		/// Private so the class only serves as a holder of constants.
		/// </summary>
		private ResourceKeys()
		{
		}
	}

	#endregion
	#region CategoryLocalizedAttribute
	
	/// <summary>
	/// Allowed on all listed targets; AllowMultiple and Inherited keep their defaults of false and
	/// true.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly|
		AttributeTargets.Module|
		AttributeTargets.Class|
		AttributeTargets.Constructor|
		AttributeTargets.Delegate|
		AttributeTargets.Enum|
		AttributeTargets.Event|
		AttributeTargets.Field|
		AttributeTargets.Interface|
		AttributeTargets.Method|
		AttributeTargets.Parameter|
		AttributeTargets.Property|
		AttributeTargets.ReturnValue|
		AttributeTargets.Struct)]
	internal sealed class CategoryLocalizedAttribute : 	System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// The argument is the untranslated category key, kept by CategoryAttribute until Category
		/// is first read.
		/// </summary>
		public CategoryLocalizedAttribute(string category):base(category)
		{
		}
		
		/// <summary>
		/// CategoryAttribute calls this the first time Category is read. The base returns text for
		/// its built-in categories and null otherwise; only then is "Category_" plus the key looked
		/// up, so "Axis" reads "Category_Axis". A null result leaves CategoryAttribute using the
		/// key itself.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			string result = base.GetLocalizedString(value);
			if( result == null )
				result = StringResourceLoader.GetString("Category_"+value);
			return result;
		}
	}

	#endregion
	#region LocalizedDescriptionAttribute
	
	[AttributeUsage(AttributeTargets.Assembly|
		AttributeTargets.Module|
		AttributeTargets.Class|
		AttributeTargets.Constructor|
		AttributeTargets.Delegate|
		AttributeTargets.Enum|
		AttributeTargets.Event|
		AttributeTargets.Field|
		AttributeTargets.Interface|
		AttributeTargets.Method|
		AttributeTargets.Parameter|
		AttributeTargets.Property|
		AttributeTargets.ReturnValue|
		AttributeTargets.Struct)]
	internal class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		/// <summary>
		/// Makes the resource lookup happen only once per attribute instance.
		/// </summary>
		private bool descriptionLoaded;

        public LocalizedDescriptionAttribute(string description)
            : base(description)
		{
			descriptionLoaded =false;
		}
		
		public override string Description 
		{
			get 
			{
				// On the first read, base.Description still returns the constructor text, so that
				// key prefixed with "Description_" is looked up. The result, null when no such
				// entry exists, replaces DescriptionValue and is what later reads return.
				if( !descriptionLoaded )
				{
					descriptionLoaded = true;
					base.DescriptionValue = StringResourceLoader.GetString("Description_"+base.Description);
				}
				return base.Description;
			}
		}
	}

	#endregion
	#region StringResourceLoader
	
	/// <summary>
	/// Lazily created single instance; all access goes through the static methods.
	/// </summary>
	internal sealed class StringResourceLoader
	{

		private System.Resources.ResourceManager resourceManager;

		private StringResourceLoader()
		{
			// The base name comes from the namespace, giving
			// "DataDynamics.SharpGraph.Windows.Globalization.strings" in the assembly that holds
			// this type.
			string baseName = this.GetType().Namespace + ".strings";
			resourceManager = new System.Resources.ResourceManager(baseName, this.GetType().Module.Assembly);
		}

		/// <summary>
		/// Checks for the instance, locks on the type object, checks again and creates it. Before
		/// and after, it traces the current UI and formatting cultures.
		/// </summary>
		private static StringResourceLoader GetLoader()
		{
            if (loader == null)
			{
				System.Diagnostics.Trace.WriteLine(
					string.Format("Begin GetLoader (loader==null, CurrentUICulture:[{0}], CurrentCulture:[{1}])",
					System.Globalization.CultureInfo.CurrentUICulture,
					System.Globalization.CultureInfo.CurrentCulture));
				Type type;
				string s = "<none>";
                
				// The type object is kept in a local so the same object is passed to Monitor.Exit.
				System.Threading.Monitor.Enter(type=typeof(StringResourceLoader));
				
				try
				{
                    if (loader == null) loader = new StringResourceLoader();
				}
				catch(Exception e)
				{
					// The failure is captured for the trace instead of rethrown, so loader stays
					// null and callers return null.
					s = e.ToString();
				}
				finally
				{
					System.Threading.Monitor.Exit(type);

					System.Diagnostics.Trace.WriteLine(
						string.Format("End GetLoader (loader==null, CurrentUICulture:[{0}], CurrentCulture:[{1}], ExceptionString=[{2}])",
						System.Globalization.CultureInfo.CurrentUICulture,
						System.Globalization.CultureInfo.CurrentCulture,
						s));
				}
			}

            return loader;
		}
		
		/// <summary>
		/// A null culture makes ResourceManager use the current UI culture.
		/// </summary>
		public static string GetFormattedString(string name,params object[] args)
		{
			return GetFormattedStringForCulture(null,name,args);
		}
		
		public static string GetFormattedStringForCulture(System.Globalization.CultureInfo culture,string name,params object[] args)
		{
			StringResourceLoader l = GetLoader();
			if( l == null )
				return null;
			string val = l.resourceManager.GetString(name,culture);
			// Formats only when arguments are given, so with none the raw resource text is
			// returned and braces in it stay literal. A resource "Value {0} too large" with
			// argument 5 becomes "Value 5 too large".
			if( args != null && args.Length > 0 )
				return string.Format(val,args);
			return val;
		}
		
		public static string GetString(string name)
		{
			return GetStringForCulture(null,name);
		}
		
		/// <summary>
		/// Returns null when the loader could not be created or when no entry with that name
		/// exists.
		/// </summary>
		public static string GetStringForCulture(System.Globalization.CultureInfo culture,string name)
		{
			StringResourceLoader l = GetLoader();
			if( l == null )
				return null;
			return l.resourceManager.GetString(name, culture);
		}
		
		/// <summary>
		/// Shared by all callers and set once by GetLoader; it stays null until construction
		/// succeeds.
		/// </summary>
		private static StringResourceLoader loader = null;
	}

	#endregion
}
