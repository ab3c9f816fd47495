/*
 * Implements a Windows Forms chart control that keeps its titles, legends, chart areas and series
 * in a shared property holder and turns them into a tree of core layout elements that a
 * ChartRenderer draws. Property setters, resizes and data refreshes mark the holder dirty.
 * Painting checks that flag and, when it is set, rebuilds the core layout through UpdateCoreLayout
 * before drawing. An opaque chart is cached in a bitmap, while a transparent one is drawn
 * directly. Painting the graph part also refills an image map, which HitTest, the mouse overrides
 * and the nested Designer use to route input to chart items. A data timestamp counter is passed to
 * every GetCoreObject call during a rebuild.
 */
namespace DataDynamics.SharpGraph.Windows
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;	
	using System.Collections;
	using System.Xml;
	using System.Threading;
	using Charting;
	using Charting2;
	using Layout;
	using DataDynamics.SharpGraph;
	using DataDynamics.SharpGraph.Graphics;
	using System.Runtime.CompilerServices;
	using DataDynamics.SharpGraph.Windows.Exchange;
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// These attributes give the control its toolbox bitmap, its design-time Designer and its
	/// license provider. The control also implements ISupportInitialize. Between BeginInit and
	/// EndInit, dirty marking is suppressed and DataSource assignments skip validation and
	/// rebinding.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(SharpGraph), "sharpgraph-icon-toolbox.ico")]
	[Designer(typeof(SharpGraph.Designer))]
	[LicenseProvider(typeof(DataDynamics.SharpGraph.Windows.InternalC.SharpGraphLicenseProvider))]
	public sealed class SharpGraph : Control, ISupportInitialize
	{
		/// <summary>
		/// Static, so one lock is shared by every instance. It guards the license state in
		/// Initialize and SetLicense, and the licensed decision at the end of UpdateCoreLayout.
		/// </summary>
		private static readonly object syncRoot = new object();

		// RegKeys
		private const string regKey= "SOFTWARE\\Data Dynamics\\SharpGraph for .NET\\Windows";
		/// <summary>
		/// Read by IsAutoWizard from the registry key above under LocalMachine. A missing value
		/// counts as 1, which means the wizard runs.
		/// </summary>
		private const string regValAutoWizard= "AutoRunWizard";
		private const string regValLicenceHash="LicenceHash";

		/// <summary>
		/// Holds every chart property and the dirty flag. Most public properties forward to it.
		/// InitializeDefaults replaces it with a new instance, which discards all earlier settings.
		/// </summary>
		private SharpGraphPropertyHolder m_graphPropHolder;
		
		// coreengine
		private ChartRenderer m_coreEngine = new ChartRenderer();

		//m_customBorderDrawer
		private ICustomBorderDrawer m_customBorderDrawer = null;
		/// <summary>
		/// Set through AreaCustomBorderDrawer, whose setter also marks the holder dirty.
		/// </summary>
		private ICustomBorderDrawer m_customAreaBorderDrawer = null;

		// DataSource
		private object m_datasource = null;

		// Version
		private int m_dataTimeStamp = 1;

		/// <summary>
		/// Set by SetDesignMode and by the CurrentDesigner setter, and read through IsDesignMode.
		/// </summary>
		private bool m_isDesignMode=false;

		// UId
		private Designer m_currentDesigner = null;

		// ToolTip
		private System.Windows.Forms.ToolTip m_toolTip = null;

		// BitMap 
		private Bitmap m_backImage = null;
		// ImageMap
		private ImageMapStore m_imageMap = null;

		/// <summary>
		/// When true, UpdateCoreLayout marks the renderer licensed whatever m_license holds.
		/// SetDesignMode copies the design-mode flag into it.
		/// </summary>
		private bool m_designTimeLicense = false;
		/// <summary>
		/// Handler of the chart item currently under the mouse, as found in the image map, with its
		/// event args in the next field. While the control has mouse capture, mouse events go to
		/// this pair instead of a fresh hit test.
		/// </summary>
		private IMouseHandler m_focusedHandler = null;
		private GraphMouseEventArgs m_focusedArgs = null;
		
		/// <summary>
		/// Enabled for 500 ms when the pointer enters a new item. OnHoverTimerTick disables it
		/// again before raising hover, so hover fires once per entry.
		/// </summary>
		private System.Windows.Forms.Timer m_hoverTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Filled by LicenseManager.IsValid in Initialize, or created by SetLicense. Its key is
		/// compared in UpdateCoreLayout.
		/// </summary>
		private License m_license=null;
		private string m_licenseKeyCore;

		/// <summary>
		/// Backing delegate for SetDirtyFired. It is changed only through the synchronized add and
		/// remove accessors.
		/// </summary>
		private EventHandler onDirtySet=null;

		public SharpGraph()
		{
			// UpdateStyles applies these flags before InitializeDefaults assigns Color.Transparent
			// to the base BackColor. WinForms rejects a transparent back color unless
			// SupportsTransparentBackColor is on, so this order is required. ResizeRedraw makes
			// every resize invalidate the whole control.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();		

			// init Property Value
			this.InitializeDefaults();
			// Asks the LicenseManager for a license under the shared lock. Any exception it throws
			// is swallowed.
			this.Initialize();

			// The hover timer starts disabled. Only OnMouseMove enables it, when the pointer
			// enters a different handler.
			this.m_hoverTimer.Enabled = false;
			this.m_hoverTimer.Tick += new System.EventHandler(OnHoverTimerTick);

			// With ShowAlways false, the standard tooltip appears only while the control's form is
			// active. Text is set through SetToolTipText.
			this.m_toolTip = new System.Windows.Forms.ToolTip();
			this.m_toolTip.Active = true;
			this.m_toolTip.ShowAlways = false;

		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Only the cached paint bitmap is released here. The base control then performs
				// its own cleanup.
				if ( m_backImage != null )
					m_backImage.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates a new property holder first, because every property setter below forwards to it.
		/// It then assigns fresh collections and default settings, so any earlier titles, series,
		/// areas and legends are dropped. The constructor and the Clear, New and OpenXml commands
		/// call it before loading a template or file.
		/// </summary>
		internal void InitializeDefaults()
		{
			this.m_graphPropHolder = new SharpGraphPropertyHolder( this );

			// Assigned on the base directly, because the overridden BackColor setter ignores every
			// assignment.
			base.BackColor = Color.Transparent;

			m_graphPropHolder.Titles	= new TitlesCollection();
			this.Backdrop				= new BackdropItem();
			this.Border					= new Border();
			m_graphPropHolder.Series = new SeriesCollection();
			m_graphPropHolder.ChartAreas = new ChartAreasCollection();
			m_graphPropHolder.Legends	= new LegendsCollection();
			this.AutoRefresh					= true;
			this.GridLayout					= new GridLayout();
			this.UIOptions						= UIOptions.None;
			this.DeviceMode					= DeviceModes.None;
			this.ColorPalette = ColorPalette.Default;
		}

		//
		// Public helpers
		//
		public void RefreshData()
		{
			// The incremented counter is passed to every GetCoreObject and core series call during
			// the next rebuild. Axes are reset and the holder is marked dirty, so the next paint
			// or render rebuilds the layout from the new data.
			++m_dataTimeStamp;

			Series.ResetAllAxes(null);

			((IGraphItem)m_graphPropHolder).IsDirty = true;
		}

		internal void SetToolTipText(string text)
		{
			// Sets one standard tooltip text for the whole control rather than for a region of it.
			this.m_toolTip.SetToolTip(this,text);
		}

		/// <summary>
		/// Draws the graph onto a Graphics supplied by the caller. No image map is attached here,
		/// so hit testing keeps using the map from the last screen paint.
		/// </summary>
		public void DrawContent(System.Drawing.Graphics graphics, System.Drawing.Rectangle rectangle)
		{
			Device deviceContext = new DataDynamics.SharpGraph.Graphics.Devices.DeviceGdi(graphics);
			// In black-and-white device mode, colors pass through a BlackWhiteColorMapper.
			// Otherwise no mapper is set.
			deviceContext.ColorMapper = ((this.DeviceMode & DeviceModes.BlackWhite) == 0) ? null : new BlackWhiteColorMapper();
			this.RenderToDevice(deviceContext,rectangle,BorderWidth.Graph);
		}

		/// <summary>
		/// Maps the rectangle's size onto the device, rebuilds the core layout only when the holder
		/// is dirty, and then draws the requested parts. An exception from the rebuild or the
		/// drawing is caught and drawn as an error inside the rectangle, so a bad setting shows on
		/// screen instead of breaking the paint. The dirty flag is cleared only after a rebuild
		/// succeeds, so a failing layout is tried again on the next render.
		/// </summary>
		internal void RenderToDevice(Device deviceContext, System.Drawing.Rectangle rectangle, BorderWidth drawnItems) 
		{
			deviceContext.InputRegion = new Bar(rectangle.Width,rectangle.Height,100);
			// Only the rectangle's width and height are used for the output region, which is
			// anchored at 0,0.
			deviceContext.OutputRegion = new System.Drawing.Rectangle(0,0,rectangle.Width, rectangle.Height);

			// The renderer is shared, so the device set here stays attached until the next render.
			this.m_coreEngine.Device = deviceContext;

			try
			{
				if ( ((IGraphItem)m_graphPropHolder).IsDirty )
				{
					this.UpdateCoreLayout(this.m_coreEngine);
					((IGraphItem)this.m_graphPropHolder).IsDirty = false;
				}

				this.m_coreEngine.DrawItems(rectangle, drawnItems);
			} 
			catch(Exception exp)
			{
				this.m_coreEngine.DrawError(exp,rectangle);
			}

		}
		//
		// private helpers
		//
		private void PaintOnGraphics(System.Drawing.Graphics graphics, System.Drawing.Rectangle rectangle, BorderWidth drawItems)
		{
			// When the graph itself is drawn, the image map is created or emptied and handed to
			// the device, so that this pass refills it with the regions just drawn. A pass that
			// draws only HelpText leaves the previous map in place for hit testing.
			DataDynamics.SharpGraph.Graphics.Devices.DeviceGdi deviceContext = new DataDynamics.SharpGraph.Graphics.Devices.DeviceGdi(graphics);

			if ((drawItems & BorderWidth.Graph) != 0 )
			{
				if ( this.m_imageMap == null )
				{
					this.m_imageMap = new ImageMapStore();
				}
				else
				{
					m_imageMap.Clear();
				}
				deviceContext.ImageMap= this.m_imageMap;
			}

			deviceContext.ColorMapper = ((this.DeviceMode & DeviceModes.BlackWhite) == 0) ? null : new BlackWhiteColorMapper();

			this.RenderToDevice(deviceContext,rectangle,drawItems);
		
		}

		/// <summary>
		/// Follows one of two paths. A transparent backdrop lets the base paint first, then draws
		/// the graph and help text straight onto the screen on every paint. An opaque backdrop
		/// renders into a cached bitmap that is rebuilt only when it is missing or the holder is
		/// dirty, and then copies that bitmap to the screen. On the cached path, a plain repaint
		/// neither recalculates the layout nor refills the image map.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// if it has dirty Transparent Color, change style.
			if(this.GetStyle( ControlStyles.DoubleBuffer) != this.Backdrop.HasTransparency)
				this.SetStyle( ControlStyles.DoubleBuffer , this.Backdrop.HasTransparency );

			if ( this.Backdrop.HasTransparency)
			{
				// Paint parent background if the backdrop has transparency

				base.OnPaint (pe);
				this.PaintOnGraphics(pe.Graphics, base.ClientRectangle, (BorderWidth.Graph | BorderWidth.HelpText ) );
				return;
			}

			// Read before painting, because RenderToDevice clears the flag during the rebuild
			// below.
			bool prepareNeeded = ((IGraphItem)m_graphPropHolder).IsDirty;

			//
			//	Cache By Bitmap
			//
			if ( m_backImage == null || prepareNeeded )
			{
				//	1. Make Cache Bitmap
				if( m_backImage == null || 
					m_backImage.Width < base.ClientRectangle.Width  ||
					m_backImage.Height < base.ClientRectangle.Height )
				{
					// The bitmap is replaced only when it is missing or smaller than the client
					// area. When the control shrinks, the larger bitmap is kept and its overflow
					// falls outside the client area. Creating it from pe.Graphics matches the
					// screen's resolution.
					if( m_backImage != null)
						m_backImage.Dispose();

					m_backImage = new Bitmap(
						base.ClientRectangle.Width,
						base.ClientRectangle.Height,
						pe.Graphics);
				}
				//	2. Use Bitmap as a Buffer. and force to repaint all items
				System.Drawing.Graphics bitmapGraphic = System.Drawing.Graphics.FromImage(m_backImage);
				
				// True for a picture backdrop that has no picture, or whose picture is neither
				// stretched nor tiled and so may not cover the whole area. The reused bitmap is
				// then filled first with the parent's back color, or the system Control color when
				// there is no parent, so pixels from the previous frame do not show through.
				bool mixBackground = 
					this.Backdrop.Style == BackdropStyle.Picture &&
					(this.Backdrop.Picture == null  ||
					(this.Backdrop.PictureAlignment != PicturePutStyle.Stretched &&
					this.Backdrop.PictureAlignment != PicturePutStyle.Tiled));

				if (mixBackground)
				{
					// when we paint the image of different size to the graphics
					// when it is smaller it will be stretched, and when it is 
					// larger it will be reset to default size.
					// so we have to paint each parts' background when border or
					// backdrop have transparence or both of them have.
					using(System.Drawing.Brush brush = new SolidBrush(
													  this.Parent != null
													  ? this.Parent.BackColor
													  : Color.FromKnownColor(KnownColor.Control)))
					{
						bitmapGraphic.FillRectangle(brush, this.ClientRectangle);
					}/*using*/
				}

				//	3. then paint all items on the graphics
				this.PaintOnGraphics( bitmapGraphic , base.ClientRectangle,BorderWidth.Graph);
			}

			// 4. it do not need rebuild image map or calculating.
			pe.Graphics.DrawImage(this.m_backImage,0,0);

			// Custom tooltips are drawn on the screen graphics after the cached bitmap is copied,
			// so they are never part of the cache.
			if ( (this.UIOptions & UIOptions.UseCustomTooltips) != 0 )
				this.PaintOnGraphics( pe.Graphics , base.ClientRectangle , BorderWidth.HelpText);

		}// OnPaint

		/// <summary>
		/// With an opaque backdrop, background erasing is skipped because the cached bitmap covers
		/// the client area. With transparency, the base paints the parent background.
		/// </summary>
		protected override void OnPaintBackground( System.Windows.Forms.PaintEventArgs pe )
		{
			if ( this.Backdrop.HasTransparency )
				base.OnPaintBackground(pe);
		}

		/// <summary>
		/// Marks the holder dirty before the base call, which invalidates the control because
		/// ResizeRedraw is set. The following paint therefore rebuilds both the layout and the
		/// bitmap for the new size.
		/// </summary>
		protected override void OnResize( System.EventArgs e )
		{
			((IGraphItem)this.m_graphPropHolder).IsDirty = true;

			base.OnResize (e);
		}

		/// <summary>
		/// Rebuilds the core scene in a fixed order: backdrop and border, then titles and legends
		/// that belong to no area, then the chart area grid inside the region they leave, then
		/// legends docked inside that region. Each LayoutDockedItems call returns the inner region
		/// that the next step fills, so the calls cannot be reordered. Area series and legend
		/// series lists are cleared before ConfigureAreaSeries refills them, so a rebuild does not
		/// add duplicates.
		/// </summary>
		internal void UpdateCoreLayout(ChartRenderer coreEngine)
		{				
			coreEngine.Scene.Backdrop = (CoreBackdrop)this.Backdrop.GetCoreObject(m_dataTimeStamp);
			coreEngine.Scene.Border2 = this.Border.GetCoreBorder(m_dataTimeStamp);
			// Wraps the chart-level custom border drawer in an adapter and installs it as the
			// scene overlay.
			if (ChartCustomBorderDrawer != null)
			{
				coreEngine.Scene.Overlay = new CustomBorderDrawerAdapter(ChartCustomBorderDrawer);
			}

			// this is temporary objects
			ChartElement mainRegion = null;

			// Titles with no owner area are laid out around the whole scene first. Legends then go
			// inside the region the titles leave, so titles end up outside legends.
			this.LayoutDockedItems(Titles,null, coreEngine.Scene,out mainRegion);
			this.LayoutDockedItems(Legends,null, mainRegion,out mainRegion);
			
			// add new grid points
			this.BuildChartAreaLayout(mainRegion);

			// Legends docked inside with no DockArea are placed over the main region, which
			// BuildChartAreaLayout has just given a layout.
			this.AttachDockedLegends(null, mainRegion);

			// clear and build
			foreach(ChartArea chartArea in ChartAreas)
			{
				// Every area's layers are cleared before any area is configured, because
				// ConfigureAreaSeries adds new layers to them.
				Chart3dView coreChartArea = (Chart3dView)chartArea.GetCoreObject(m_dataTimeStamp);

				// clear serie
				coreChartArea.Series.Clear();
			}

			foreach(Legend legend in Legends)
			{
				// A legend's core object is a region. FindCoreObject picks out its Legend2 child,
				// whose series list ConfigureAreaSeries refills from each series' Legend.
				Legend2 coreLegend = (Legend2)FindCoreObject(legend.GetCoreObject(m_dataTimeStamp) as ChartElement,typeof(Legend2));
				coreLegend.Series.Clear();
			}

			foreach(ChartArea chartArea in ChartAreas)
			{
				// build topology
				this.ConfigureAreaSeries(chartArea);
			}

			// take a decision
			lock(SharpGraph.syncRoot)
				coreEngine.Licensed = m_designTimeLicense || (this.m_license != null && IsValidLicenseKey(this.m_license.LicenseKey) );
		}

		
		#region Designner
		/// <summary>
		/// Lays out chart areas in a grid of GridLayout.Columns by GridLayout.Rows cells, filling
		/// column by column. With no chart areas at all, the holder instead shows the
		/// no-chart-areas text between two elastic spacers. Areas beyond Columns × Rows get no
		/// cell. Each placed area also gets its own docked titles and legends, and has its walls
		/// hidden when it holds only doughnut series.
		/// </summary>
		internal void BuildChartAreaLayout(ChartElement chartAreasHolder)
		{
			// areas holding only doughnut series
			ArrayList doughnutAreas = new ArrayList();
			// The first pass collects areas with any visible doughnut series. The second pass
			// removes areas that also hold a visible non-doughnut series. What is left are areas
			// whose visible series are all doughnuts.
			foreach(Series chartSerie in this.Series)
			{
				if ( chartSerie.Visible && chartSerie.ChartArea != null &&
					(chartSerie.Type == ChartType.Doughnut || chartSerie.Type == ChartType.Doughnut3D) &&
					!doughnutAreas.Contains(chartSerie.ChartArea) )
				{
					doughnutAreas.Add(chartSerie.ChartArea);
				}
			}
			foreach(Series chartSerie in this.Series)
			{
				if ( chartSerie.Visible && chartSerie.ChartArea != null &&
					chartSerie.Type != ChartType.Doughnut && chartSerie.Type != ChartType.Doughnut3D &&
					doughnutAreas.Contains(chartSerie.ChartArea) )
				{
					doughnutAreas.Remove(chartSerie.ChartArea);
				}
			}

			if ( ChartAreas.Count == 0 )
			{
				chartAreasHolder.Container = new LegendLayout(LegendLayout.LegendOrientation.Vertical);
				TextLabel noAreasLabel = new TextLabel();
				noAreasLabel.Text = Globalization.StringResourceLoader.GetString("String_NoChartAreas");
				noAreasLabel.Inverted = false;
				noAreasLabel.Visible = true;
				noAreasLabel.Alignment = Rounding.Center;
				chartAreasHolder.Container.SetAlignment(new ElasticElement(), LegendLayout.LegendEdge.None);
				chartAreasHolder.Container.SetAlignment(noAreasLabel, LegendLayout.LegendEdge.None);
				chartAreasHolder.Container.SetAlignment(new ElasticElement(), LegendLayout.LegendEdge.None);
				return;
			}

			// The holder becomes a horizontal row of column elements, and each column is a
			// vertical stack of panels.
			chartAreasHolder.Container = new LegendLayout(LegendLayout.LegendOrientation.Horizontal);

			for(int i = 0; i < GridLayout.Columns; i++ )
			{
				ChartElement column = new ElasticElement();
				chartAreasHolder.Container.SetAlignment(column, LegendLayout.LegendEdge.None);
				column.Container = new LegendLayout(LegendLayout.LegendOrientation.Vertical);

				for(int j = 0; j < GridLayout.Rows;j++)
				{
					ChartElement panel = new ElasticElement();

					// Gives column-major order. With Columns 2 and Rows 3, column 0 holds areas 0,
					// 1 and 2, and column 1 holds areas 3 and 4 plus one empty panel (index 5 is
					// not below a count of 5).
					int result = i * GridLayout.Rows + j;

					if(  result < ChartAreas.Count)
					{
						ChartArea chartArea = ChartAreas[result];

						panel.Container = new LegendLayout(LegendLayout.LegendOrientation.Vertical);

						ChartElement coreObject = (ChartElement)chartArea.GetCoreObject(m_dataTimeStamp);

						Chart3dView chartAreaContainer = coreObject as Chart3dView;
						// Set on every placed area at each rebuild. ConfigureAreaSeries later
						// reads it to put all series of a wall-less area at one z-order.
						chartAreaContainer.HideWalls = doughnutAreas.Contains(chartArea);

						// This area's titles and legends are laid out around a fresh holder. If
						// none are docked to the area, LayoutDockedItems returns the holder
						// itself, with no layout.
						ChartElement layerHolder =	new ChartElement();

						ChartElement innerColumn=null;

						// one more spine to contain legends and titles
						LayoutDockedItems(Titles,chartArea, layerHolder,out innerColumn);
						LayoutDockedItems(Legends,chartArea, innerColumn,out innerColumn);

						// With no titles or legends docked around this area and none docked inside
						// it, the core area goes straight into the panel. Otherwise it becomes the
						// only item of the innermost region, which gets a new vertical layout
						// here. That layout is needed because LayoutDockedItems leaves the
						// returned inner region without one.
						if ( (layerHolder == innerColumn) && !HasDockedLegend(chartArea))
						{
							panel.Container.SetAlignment(coreObject, LegendLayout.LegendEdge.None);
						}
						else
						{
							innerColumn.Container  = new LegendLayout(LegendLayout.LegendOrientation.Vertical);
							// put chart area container into spine
							innerColumn.Container.SetAlignment(coreObject, LegendLayout.LegendEdge.None);
							panel.Container.SetAlignment(layerHolder, LegendLayout.LegendEdge.None);
						}
						
						// add new dock gridpoints for legends
						this.AttachDockedLegends(chartArea, innerColumn);

					}

					column.Container.SetAlignment( panel, LegendLayout.LegendEdge.None );
				}
			}
		}//void BuildChartAreaLayout

		/// <summary>
		/// Configures the Legend2 inside a legend's core region. Grid columns take priority over
		/// rows. With neither set, a horizontal legend gets 2 items per column and a vertical one
		/// gets 2 columns. Unless the legend docks inside an area, the region is wrapped in a panel
		/// with elastic spacers of 50 along the dock edge. Top alignments drop the leading spacer,
		/// bottom alignments drop the trailing spacer, and other alignments keep spacers on both
		/// sides.
		/// </summary>
		internal CoreItem CreateLegendRegion(Legend legend,ChartElement coreObject, bool isHorizontal)
		{
			Legend2 coreLegend = FindCoreObject(coreObject , typeof(Legend2)) as Legend2;

			coreLegend.Interleaved = isHorizontal;
			if ( legend . GridLayout.Columns > 0 )
			{
				coreLegend.Columns = legend . GridLayout.Columns;
				coreLegend.ItemsPerColumn = 0;
			}
			else if ( legend.GridLayout.Rows > 0 )
			{
				coreLegend.ItemsPerColumn = legend.GridLayout.Rows;
				coreLegend.Columns = 0;
			}
			else
			{
				coreLegend.ItemsPerColumn = coreLegend.Interleaved ? 2 : 0;
				coreLegend.Columns = coreLegend.Interleaved ? 0 : 2;
			}

			// A legend docked inside an area returns the core region itself, which
			// AttachDockedLegends positions with its alignment and margins.
			if ( legend.DockInsideArea ) 
				return coreObject;

			ChartElement legendPanel = new ChartElement();

			legendPanel.Container = new LegendLayout(isHorizontal ? LegendLayout.LegendOrientation.Horizontal : LegendLayout.LegendOrientation.Vertical);
			if ( legend.Alignment != Alignment.TopRight && legend.Alignment != Alignment.TopLeft )
				legendPanel.Container.SetAlignment(new ElasticElement(50f), LegendLayout.LegendEdge.None);

			legendPanel.Container.SetAlignment(coreObject, LegendLayout.LegendEdge.None);

			if ( legend.Alignment != Alignment.BottomRight && legend.Alignment != Alignment.BottomLeft )
				legendPanel.Container.SetAlignment(new ElasticElement(50f), LegendLayout.LegendEdge.None);

			legendPanel.Visible= legend.Visible;

			return legendPanel;
		}// CreateLegendRegion

		/// <summary>
		/// Passing null matches inside-docked legends that have no DockArea.
		/// </summary>
		internal bool HasDockedLegend(ChartArea areaDocked)
		{
			foreach(Legend legend in Legends)
			{
				if (legend.DockInsideArea && legend.DockArea == areaDocked )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Adds each legend docked inside the given area (or inside the whole chart when areaDocked
		/// is null) to the container. Each is placed at a LabelPosition2 built from the legend's
		/// alignment and X and Y margins. Callers give the container a layout before calling this
		/// whenever a matching legend can exist.
		/// </summary>
		internal void AttachDockedLegends(
			ChartArea areaDocked,
			ChartElement container)
		{
			foreach(Legend legend in Legends)
			{
				if ( legend.DockInsideArea && legend.DockArea == areaDocked )
				{
					CoreItem coreLegendItem = (CoreItem)legend.GetCoreObject(m_dataTimeStamp);
					IChartAreaOwner dockable = legend;
					// Top and bottom docks lay the legend out horizontally, matching what
					// LayoutDockedItems passes for the same docks.
					coreLegendItem = CreateLegendRegion(legend,coreLegendItem as ChartElement,dockable.DockType == DockType.Top || dockable.DockType == DockType.Bottom);
					container.Container.SetAlignment( coreLegendItem as ChartElement , new LabelPosition2((Rounding)legend.Alignment,legend.MarginX,legend.MarginY));
				}
			}
		}

		/// <summary>
		/// Stacks the titles or legends owned by areaDocked around region, and returns in
		/// innerRegion the element left for the content. Consecutive items with the same
		/// orientation share one layout. When the orientation changes, the current layout is closed
		/// with a new empty panel, and that panel becomes the region for the next group. For
		/// example, with title A docked Top and title B docked Left, A and panel1 form a vertical
		/// layout, B and panel2 form panel1's horizontal layout, and panel2 is returned. With no
		/// matching items, region comes back with its container cleared.
		/// </summary>
		internal void LayoutDockedItems(
			System.Collections.ICollection objects,
			ChartArea areaDocked,
			ChartElement region,
			out ChartElement innerRegion
			)
		{

			// Init
			LegendLayout.LegendOrientation prevType = (LegendLayout.LegendOrientation) (-1);
			ChartElement currentChageWithDocType = region;
			// Any layout region held from a previous rebuild is discarded here.
			currentChageWithDocType.Container = null;

			// Object Ordering
			ArrayList outerArray = new ArrayList();
			Hashtable objectOrderTable = new Hashtable();

			// Store objects in new layouts
			// for example						 DOCK FILL
			//		[ Title1][Title2][Title3]								[Title1]
			//[Title1 ][Title2 ][ Title3]	=>[Title2]
			//										[Title3]
			// or				DOCK LEFT      DOCK LEFT      DOCK FILL
			//		[Title1 ][Legend1]					      [Title1]   [Legend1]
			//[Title1 ][Title2 ][Title3]	=> [Title2 ]  => [Title2]	[Legend2]
			//										[Title3]
			//	 creates this layouts.
			//	[O]=Outer	[I]=Inner

			foreach(IChartAreaOwner titleOrLegend in objects)
			{
				if ( titleOrLegend.OwnerArea == areaDocked)
				{
					// Inside-docked legends are skipped here because AttachDockedLegends places
					// them.
					if( titleOrLegend is Legend && (titleOrLegend as Legend).DockInsideArea )
						continue;

					// Top and Bottom items stack vertically. Left, Right and any other dock stack
					// horizontally.
					LegendLayout.LegendOrientation LayoutType = 
						titleOrLegend.DockType == DockType.Top ||
						titleOrLegend.DockType == DockType.Bottom 
						?
						LegendLayout.LegendOrientation.Vertical
						:
						LegendLayout.LegendOrientation.Horizontal;

					DrawCustomizableItem coreObjectContainer = titleOrLegend as DrawCustomizableItem;
					CoreItem  coreObject = (CoreItem)coreObjectContainer.GetCoreObject(m_dataTimeStamp);

					if ( coreObject is TextLabel )
					{
						TextLabel coreJackObject = coreObject as TextLabel;
						// Titles are marked Inverted when they sit in a horizontal, side-by-side
						// layout.
						coreJackObject.Inverted = LayoutType == LegendLayout.LegendOrientation.Horizontal;
					}
					else if ( titleOrLegend is Legend )
					{
						coreObject  = CreateLegendRegion(titleOrLegend as Legend,
							coreObject as ChartElement , LayoutType == LegendLayout.LegendOrientation.Vertical );
					}

					// Layout change
					if ( prevType != LayoutType )
					{
						// The first group only creates its layout. Later changes of orientation
						// close the current group with a middle panel and continue inside it.
						if ( currentChageWithDocType.Container != null )
						{
							ChartElement tempPanel = new ChartElement();
							outerArray.Add(tempPanel);
							objectOrderTable[tempPanel] = 1;

							AddRegionsInOrder(currentChageWithDocType.Container, outerArray,objectOrderTable);

							outerArray.Clear();
							objectOrderTable.Clear();

							currentChageWithDocType = tempPanel;
						}
						currentChageWithDocType.Container = new LegendLayout(LayoutType);
						prevType = LayoutType;
					}

					// Top and Left items get order 0 and come before the middle panel (order 1).
					// Any other dock gets 2 and comes after it.
					outerArray.Add(coreObject);
					objectOrderTable[coreObject] = titleOrLegend.DockType == DockType.Top || titleOrLegend.DockType == DockType.Left
						? 0
						: 2;
				}
			}/*foreach*/

				// fill the rest area.
			if ( currentChageWithDocType.Container != null )
			{
				// Closes the last group with a filler panel in the middle. That panel is the inner
				// region returned to the caller.
				ChartElement fillerPanel = new ChartElement();
				outerArray.Add(fillerPanel);
				objectOrderTable[fillerPanel] = 1;

				AddRegionsInOrder(currentChageWithDocType.Container, outerArray,objectOrderTable);

				outerArray.Clear();
				objectOrderTable.Clear();

				currentChageWithDocType = fillerPanel;
			}

			innerRegion = currentChageWithDocType;
		}
		/// <summary>
		/// Groups the visible series of one area into core layers keyed by X axis, Y axis, chart
		/// type and z-order. A layer is created the first time a key appears, and each series then
		/// adds its own data view to it. The area's axes are swapped for horizontal bars when every
		/// visible series in the area has the same horizontal bar type. Annotations, anti-alias
		/// level, X-axis point names and legend entries are merged per layer, and the layers are
		/// sorted at the end.
		/// </summary>
		internal void ConfigureAreaSeries(ChartArea areaBound)
		{
			Chart3dView coreArea = (Chart3dView)areaBound.GetCoreObject(m_dataTimeStamp);
			Hashtable serieContainerAgent = new Hashtable();

			ChartType baseChartType;
			// True when all visible series in this area share one type. With no visible series it
			// is also true.
			bool mustBeSplittedByChartType = this.isAxisGroupSingleChartType(areaBound,out baseChartType);

			if ( this.IsBar(areaBound) )
			{
				// For horizontal bars, the X axes run vertically, the Y axes run horizontally, and
				// the area switches to a left-hand world.
				coreArea.XAxis.Orientation = FillMode.Vertical;
				coreArea.XAxisOpposite.Orientation = FillMode.Vertical;
				coreArea.YAxis.Orientation = FillMode.Horizontal;
				coreArea.YAxisOpposite.Orientation = FillMode.Horizontal;
				coreArea.IsLeftHandWorld = true;
			}
			else
			{
				coreArea.XAxis.Orientation = FillMode.Horizontal;
				coreArea.XAxisOpposite.Orientation = FillMode.Horizontal;
				coreArea.YAxis.Orientation = FillMode.Vertical;
				coreArea.YAxisOpposite.Orientation = FillMode.Vertical;
				coreArea.IsLeftHandWorld = false;
			}
			for(int n=0;n<Series.Count;++n)
			{
				Series chartSerie = Series[n];
				// A hidden series has its dirty flag cleared on each area's pass, including areas
				// it does not belong to.
				if ( !chartSerie.Visible )
				{
					((IGraphItem)chartSerie).IsDirty = false;
					continue;
				}

				if ( chartSerie.ChartArea != areaBound )
					continue;

				// bar/horz bar combination => change serie.type into regular one with orientation 
				ChartType serieType = chartSerie.Type;
				// Only an area with mixed types maps horizontal bars to Bar2D or Bar3D. An area
				// holding only horizontal bars keeps the type and gets the swapped axes set above
				// instead.
				if ( mustBeSplittedByChartType == false )
				{
					if ( serieType == ChartType.HorizontalBar)
						serieType = ChartType.Bar2D;
					else if ( serieType == ChartType.HorizontalBar3D )
						serieType = ChartType.Bar3D;
				}

				// areas without walls put all series on one z-order
				float zOrder = coreArea.HideWalls ? 0.5f : chartSerie.ZOrder;

				// search chart containers which are attatched to the same axis and chart type.
				SeriesGroupKey container = new SeriesGroupKey(
					chartSerie.AxisX,
					chartSerie.AxisY,
					serieType,
					zOrder
					);

				// Lookup relies on SeriesGroupKey equality. For example, two column series on the
				// same axes with z-order 1 share one layer, and a third with z-order 2 gets its
				// own layer. In a wall-less area all three use 0.5 and share one layer.
				ChartLayer chartContainer = (ChartLayer)serieContainerAgent[container];

				// making it if container not exist.
				if ( chartContainer == null )
				{
					// The layer is created by the first series that maps to this key, and is added
					// to the area once.
					chartContainer = chartSerie.CreateCoreSeries(this,m_dataTimeStamp);
					chartContainer.ZDepth = zOrder;

					// put into chart area
					coreArea.Series.AddLayer( chartContainer );
					serieContainerAgent[container] = chartContainer;
				}

				// setting me up on his container
				chartSerie.InstallMeOnContainer(chartContainer);

				// setting Annotation.
				if ( chartSerie.Annotations != null )
				{
					AnnotationHolder seAnno = chartSerie.Annotations.GetCoreAnnotations(m_dataTimeStamp);
					if ( seAnno != null )
					{
						// The first series with annotations supplies the layer overlay.
						// Annotations from later series in the same layer are appended to its
						// items.
						if ( chartContainer.Overlay == null )
						{
							chartContainer.Overlay = seAnno;
						}
						else
						{
							chartContainer.Overlay.Items.AddRange(seAnno.Items.ToArray());
						}
					}
				}
						
				// setting values
				Series2 coreSerie = chartSerie.GetCoreSeriesView(m_dataTimeStamp, n);
				// Each series adds its own data view to the shared layer. n is the series' index
				// in the whole Series collection.
				chartContainer.DataSets.Add(coreSerie);

				AxisLayer coreAxis = chartSerie.AxisX.GetCoreObject(m_dataTimeStamp) as AxisLayer;
				// The X axis takes its point names from the first series that reaches it while
				// PointNames is still null.
				if ( coreAxis != null && coreAxis.PointNames == null)
					coreAxis.PointNames = coreSerie.CurveFitter;

				// antialias flags
				if ( chartContainer.AntiAliasMode == AntiAliasMode.Graphics &&
					  chartSerie.AntiAliasMode == AntiAliasMode.Text )
					chartContainer.AntiAliasMode = AntiAliasMode.Both;

				// Higher AA level finds.
				else if (chartSerie.AntiAliasMode > chartContainer.AntiAliasMode )
					chartContainer.AntiAliasMode = chartSerie.AntiAliasMode;

				// for DockFill Legend
				if ( chartSerie.Legend != null )
				{
					// A series with a Legend is listed in that legend's Legend2. UpdateCoreLayout
					// cleared that list before the areas were configured.
					Legend2 coreLegend = FindCoreObject(
						chartSerie.Legend.GetCoreObject(m_dataTimeStamp) as ChartElement, typeof(Legend2)) as Legend2;

					// setting values
					coreLegend.Series.Add(coreSerie);
				}
			}

			// Sorted once every series of the area has been added to its layer.
			coreArea.Series.Sort();
		}

		/// <summary>
		/// True only when the area's visible series all share one horizontal bar type, 2D or 3D. An
		/// area with no visible series returns false, because the reported type is then
		/// (ChartType)(-1).
		/// </summary>
		private bool IsBar(ChartArea coreChartArea)
		{
			ChartType baseChartType;
			bool mustBeSplittedByChartType = this.isAxisGroupSingleChartType(coreChartArea ,out baseChartType);
			return mustBeSplittedByChartType &&
				((baseChartType == ChartType.HorizontalBar ) 
				||( baseChartType == ChartType.HorizontalBar3D ));
		}

		/// <summary>
		/// Adds the items to the layout in three passes, orders 0, 1 and 2, keeping list order
		/// within each pass. For example, the list B(2), T(0), panel(1) is added as T, panel, B.
		/// Every item needs an entry in orderMap, since a missing key unboxes null and throws.
		/// </summary>
		internal void AddRegionsInOrder(
			LegendLayout layout,
			System.Collections.ArrayList objectList,
			Hashtable orderMap
			)
		{
			for (int order = 0; order < 3; ++order)
			{
				foreach(ChartElement item in objectList)
				{
					if ((int)orderMap[item] == order)
					{
						layout.SetAlignment( item , LegendLayout.LegendEdge.None );
					}
				}
			}// for order
		}// void AddRegionsInOrder

		/// <summary>
		/// Returns the first direct child of region's layout whose runtime type is exactly type, so
		/// subclasses do not match. Returns null when region has no layout or no child matches.
		/// </summary>
		internal object FindCoreObject(ChartElement region, Type type)
		{
			if ( region.Container == null )
				return null;

			foreach(object child in region.Container.Items)
			{
				if(child.GetType() == type)
					return child;
			}
			return null;
		}

		/// <summary>
		/// Returns true when every visible series in the area has the same type, and reports that
		/// type in chartType. It stops at the first differing type, leaving the first type
		/// reported. With no visible series it returns true with chartType set to (ChartType)(-1).
		/// </summary>
		private bool isAxisGroupSingleChartType(ChartArea areaBound, out ChartType chartType)
		{
			bool result= true;
			ChartType baseChartType = (ChartType)(-1);
			for (int n=0; n < this.Series.Count ; ++n)
			{
				Series chartSerie = this.Series[n];
				if ( !chartSerie.Visible )
					continue;
				if ( chartSerie.ChartArea != areaBound )
					continue;
				if ( (int)baseChartType < 0 )
				{
					baseChartType = chartSerie.Type;
				}
				else if ( baseChartType != chartSerie.Type )
				{
					result = false;
					break;
				}
			}

			chartType = baseChartType;
			return result;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Backdrop, Border and the collections below only forward to the property holder.
		/// InitializeDefaults replaces the holder, so references taken before a Clear, New or
		/// OpenXml command still point at the old objects.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(typeof(BackdropItem),"(Default)")]
		public BackdropItem Backdrop
		{
			get { return m_graphPropHolder.Backdrop;}
			set { m_graphPropHolder.Backdrop = value; }
		}

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(typeof(Border),"(Default)")]
		public Border Border
		{
			get { return m_graphPropHolder.BorderItem; }
			set { m_graphPropHolder.BorderItem = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TitlesCollection Titles
		{
			get { return m_graphPropHolder.Titles; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SeriesCollection Series
		{
			get	{ return m_graphPropHolder.Series; }
		}

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(null)]
		[TypeConverter(typeof(SharpGraph.DataSourceConverter))]
		[Editor(typeof(DataDynamics.SharpGraph.Windows.Editors.BindingEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object DataSource
		{
			get
			{
				return m_datasource;
			}
			// Assigning the same reference does nothing. Outside BeginInit and EndInit, the value
			// is checked by BindingUtil.CheckDataSource and each series rebinds. If a series
			// throws ArgumentException, the previous source is restored and the exception is
			// rethrown to the caller. Tooltip and marker-label bindings that fail against the new
			// source fall back to the {Value} format. During initialization the value is only
			// stored. Both paths end with RefreshData.
			set
			{
				if(m_datasource == value)
					return;

				if( !m_graphPropHolder.suppressDirty)
				{
					// throw Exception when Invalid DataSource
					BindingUtil.CheckDataSource(value);

					object prevSource= m_datasource;

					try // fill data to DataSource
					{
						m_datasource = value;

						// update all reference ptrs init axes
						foreach(Series chartSerie in this.Series )
							chartSerie.ResetDataBinding();

					}
					catch (ArgumentException ae)
					{
						// if failed to bind a new ds, restore old one.
						m_datasource = prevSource;
						throw ae;
					}

					// after update all axes, update tooltip, labels formating
					foreach(Series chartSerie in this.Series)
					{
						// if it failed to bind a placeholder to a new ds,
						// set {Value} to default format.

						if( chartSerie.Tooltip != null)
						{
							try
							{
								chartSerie.Tooltip.ResetDataBinding();
							}
							catch(ArgumentException)
							{
								chartSerie.Tooltip.Format = "{Value}";
							}
						}

						if( chartSerie.Marker != null && chartSerie.Marker.Label != null)
						{
							try
							{
								chartSerie.Marker.Label.ResetDataBinding();
							}
							catch(ArgumentException)
							{
								chartSerie.Marker.Label.Format = "{Value}";
							}
						}
					}
				}
				else
				{
					m_datasource = value;
				}

				// re-create all cores.
				this.RefreshData();
			}
		}// DataSource
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartAreasCollection ChartAreas
		{
			get	{ return m_graphPropHolder.ChartAreas; }
		}

		[DefaultValue(typeof(GridLayout),"1; 1")]
		public GridLayout GridLayout
		{
			// Columns and Rows drive the chart area grid built in BuildChartAreaLayout.
			get { return m_graphPropHolder.Layout; }
			set { m_graphPropHolder.Layout = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LegendsCollection Legends
		{
			get { return m_graphPropHolder.Legends; }
		}

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(true)]
		public bool AutoRefresh
		{
			get { return m_graphPropHolder.Enabled;}
			set { m_graphPropHolder.Enabled = value; }
		} 

		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(UIOptions.None)]
		public UIOptions UIOptions
		{
			get { return m_graphPropHolder.UserInterface; }
			set 
			{
				// Only an actual change bumps the data timestamp. Assigning the current value does
				// not.
				if(m_graphPropHolder.UserInterface != value)
					++m_dataTimeStamp;
				m_graphPropHolder.UserInterface = value; 
			}
		}

		[DefaultValue(DeviceModes.None)]
		[RefreshProperties(RefreshProperties.All)]
		public DeviceModes DeviceMode
		{
			set{m_graphPropHolder.DeviceMode = value;}
			get{return m_graphPropHolder.DeviceMode;}
		}

		[DefaultValue(null)]
		[Browsable(false)]
		public ICustomBorderDrawer ChartCustomBorderDrawer
		{
			set
			{
				((IGraphItem)m_graphPropHolder).IsDirty = true;
				m_customBorderDrawer =  value;
			}
			get
			{
				return m_customBorderDrawer;
			}
		}

		[DefaultValue(null)]
		[Browsable(false)]
		public ICustomBorderDrawer AreaCustomBorderDrawer
		{
			set
			{
				((IGraphItem)m_graphPropHolder).IsDirty = true;
				m_customAreaBorderDrawer = value;
			}
			get
			{
				return m_customAreaBorderDrawer;
			}
		}

		[DefaultValue(typeof(ColorPalette), "Default")]
		[RefreshProperties(RefreshProperties.All)]
		public ColorPalette ColorPalette
		{
			set
			{
				// As with UIOptions, only a different palette bumps the data timestamp.
				if(m_graphPropHolder.Palette != value)
					++m_dataTimeStamp;
				m_graphPropHolder.Palette = value;
			}
			get { return m_graphPropHolder.Palette; }
		}

		#endregion

		#region Misc

		internal bool IsDesignMode
		{
			get { return m_isDesignMode; }
		}

		public void SetDesignMode(bool isDesignMode)
		{
			// Also sets the design-time license flag, so an instance in design mode is rendered as
			// licensed.
			this.m_isDesignMode = isDesignMode;

			this.m_designTimeLicense = m_isDesignMode;
		}

		internal Designer CurrentDesigner
		{
			get	{return m_currentDesigner;}
			set
			{
				m_currentDesigner  = value;
				// Attaching a designer turns design mode on and null turns it off.
				// m_designTimeLicense is left as it was.
				m_isDesignMode  = null != m_currentDesigner;
			}
		}

		#endregion
        
		#region Override Methods for Design Time

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BackColor
		{
			// Reports Transparent whenever the backdrop has transparency, because painting then
			// happens over the parent's region.
			get
			{
				// paint fromparent
				if ( Backdrop != null && Backdrop.HasTransparency )
				{
					// because we will paint on parent region
					return Color.Transparent;
				}
				return base.BackColor;
			}
			// Empty setter, so assignments from code or designers are dropped. InitializeDefaults
			// writes to base.BackColor directly.
			set
			{
			}
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public string AccessibleDescription
		{
			// This and the following members hide base properties from the property grid and code
			// editors. Reads and writes go straight to the base control.
			get { return base.AccessibleDescription; }
			set	{ base.AccessibleDescription = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public string AccessibleName
		{
			get	{ return base.AccessibleName; }
			set	{ base.AccessibleName = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public AccessibleRole AccessibleRole
		{
			get	{ return base.AccessibleRole;}
			set	{ base.AccessibleRole = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Image BackgroundImage
		{
			get	{ return base.BackgroundImage; }
			set	{ base.BackgroundImage = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set	{ base.ForeColor = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override RightToLeft RightToLeft
		{
			get { return base.RightToLeft; }
			set { base.RightToLeft = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return base.Text; }
			set	{ base.Text = value; }
		}

		/// <summary>
		/// Overridden without the hiding attributes, so Cursor stays visible in the property grid.
		/// </summary>
		override public Cursor Cursor
		{
			get	{ return base.Cursor; }
			set { base.Cursor = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}

		// Hide Some Properties
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new bool CausesValidation
		{
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}

		#endregion

		#region Methods

		public void WriteXml(XmlElement controlNode)
		{
			Persistence.ToXml(this, controlNode, true);
		}

		public void ReadXml(XmlElement controlNode)
		{
			// Loads on top of the current settings. Unlike the OpenXml and New commands,
			// InitializeDefaults is not called first.
			Persistence.FromXml(this, controlNode);	
		}

		/// <summary>
		/// Serializes the control to XML in memory, then writes a 4-byte length prefix followed by
		/// the XML bytes. For example, 300 bytes of XML are written as the Int32 300 and then those
		/// 300 bytes. QuickLoad reads this same layout back, so the two methods must stay in step.
		/// </summary>
		public void QuickSave(BinaryWriter binWriter)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("SharpGraph");
			document.AppendChild(root);
			Persistence.ToXml(this,root, true);
			MemoryStream stream = new MemoryStream();
			document.Save(stream);
			byte[] buffer = stream.ToArray();

			int size = buffer.Length;
			binWriter.Write(size);
			binWriter.Write(buffer);
		}

		public void QuickLoad(BinaryReader binReader)
		{
			XmlDocument document = new XmlDocument();
		
			// Reads the Int32 length prefix written by QuickSave, then that many bytes.
			int size = binReader.ReadInt32();
			byte[] buffer = binReader.ReadBytes(size);

			MemoryStream stream = new MemoryStream(buffer);
			document.Load(stream);
			XmlElement controlNode = document.FirstChild as XmlElement;
			Persistence.FromXml(this, controlNode);	
		}

		internal System.ComponentModel.Design.IDesignerHost GetDesignerHost()
		{
			// Returns null when the control is not sited, as outside a designer host.
			return this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
		}

		#endregion

		/// <summary>
		/// Reads AutoRunWizard from LocalMachine. A stored 0 disables the wizard, and any other
		/// integer enables it. A missing value, a missing key (where OpenSubKey returns null), a
		/// non-integer value or a denied access all end in the default true.
		/// </summary>
		private bool IsAutoWizard()
		{
			bool autoWizard = true;
			try
			{
				autoWizard= 0 != (int)Microsoft.Win32.Registry.LocalMachine.
					OpenSubKey(regKey).GetValue(regValAutoWizard,(int)0x1);
			}
			catch
			{
				// do nothing:
				//  1) No access
				//  2) No key
			}

			return autoWizard;
		}

		#region DO COMMAND

		/// <summary>
		/// Runs a UI command. Clear, New, OpenXml, Designer and Wizard raise the designer's
		/// changing notification first when a designer is attached. The finally block then raises
		/// changed even if the command throws, so the design surface always gets a matching pair.
		/// SaveXml, Copy and PrintPreview raise neither notification. An unknown command throws
		/// InvalidEnumArgumentException.
		/// </summary>
		public void DoCommand(UICommand command,params object[] parameters)
		{
			bool raiseChangingCalled = false;

			try
			{
				switch(command)
				{
					case UICommand.Clear:			
						if( CurrentDesigner !=null)
						{
							CurrentDesigner.RaiseChanging();
							raiseChangingCalled= true;
						}
						// Clear only resets to defaults and does not load the default template.
						InitializeDefaults();
						break;
					case UICommand.New:

						if( CurrentDesigner !=null)
						{
							CurrentDesigner.RaiseChanging();
							raiseChangingCalled= true;
						}

						//
						// Note:
						//		1) Call InitializeDefaults() -> for new object
						//		2) Call FromXml -> for new template
						//		3) if the auto wizard is enabled, then call Wizard (only new )
						System.String spaceName = this.GetType().Namespace;
						System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
						// The default template is the defaultTemplate string in the
						// ControlTemplates resource under the control's namespace, looked up for
						// the current culture.
						System.Resources.ResourceManager resMgr					= new System.Resources.ResourceManager(spaceName + ".Control.ControlTemplates",assembly);
						System.String resInfo = resMgr.GetString("defaultTemplate", System.Globalization.CultureInfo.CurrentCulture);
				
						XmlDocument document = new XmlDocument();
						System.IO.StringReader reader = new System.IO.StringReader(resInfo);
						document.Load(reader);
					
						// Defaults are reset before the template is applied, so the template
						// builds on an empty chart.
						this.InitializeDefaults();
						Persistence.FromXml(this,document.DocumentElement);

						// The wizard starts automatically only here, for New, and only when the
						// registry setting allows it.
						if( this.IsAutoWizard() == true)
						{
							DesignerDialogHost wizardHost = new DesignerDialogHost(this, null);
							wizardHost.DoWizard();
						}
					
						break;
					case UICommand.OpenXml:

						if( CurrentDesigner !=null)
						{
							CurrentDesigner.RaiseChanging();
							raiseChangingCalled= true;
						}

						OpenFileDialog openXml = new OpenFileDialog();
						openXml.Filter="XML files (*.xml)|*.xml|All files (*.*)|*.*";
						// Cancelling the dialog leaves the chart unchanged, although the changing
						// and changed notifications are still raised.
						if(openXml.ShowDialog() == DialogResult.OK)
						{
							this.InitializeDefaults();
							Persistence.FromXml(this, openXml.FileName);	
						}
						break; 
					case UICommand.SaveXml:
						SaveFileDialog saveXml = new SaveFileDialog();
						saveXml.Filter="XML files (*.xml)|*.xml|All files (*.*)|*.*";
						if(saveXml.ShowDialog() == DialogResult.OK)
						{
							bool inside = true;
							Persistence.ToXml(this,saveXml.FileName, inside);
						}
						break;
					case UICommand.Copy:
						ToClipboard.CopyWmf(this);
						break;
					case UICommand.PrintPreview:
						// The printing manager is disposed once the preview returns.
						using(PrintingManager printingDlg =	new PrintingManager(this))
							printingDlg.PrintPreview();
						break;
					case UICommand.Designer:
						if( CurrentDesigner !=null)
						{
							CurrentDesigner.RaiseChanging();
							raiseChangingCalled= true;
						}
						DesignerDialogHost designer = new DesignerDialogHost(this, null);
						// parameters are passed unchanged to the designer dialog, and to the
						// wizard in the next case.
						designer.DoDesigner(parameters);
						break;
					case UICommand.Wizard:

						if( CurrentDesigner !=null)
						{
							CurrentDesigner.RaiseChanging();
							raiseChangingCalled= true;
						}

						designer = new DesignerDialogHost(this, null);
						designer.DoWizard(parameters);

						break;
					default:
						throw new System.ComponentModel.InvalidEnumArgumentException("command",(int)command, typeof(UICommand));
				}
			}
			finally
			{
				if (raiseChangingCalled)
					this.CurrentDesigner.RaiseChanged();
			}
		}// DoCommand

		#endregion

		#region Mouse handling

		/// <summary>
		/// Uses the image map from the last graph paint. Returns null before the first paint, when
		/// nothing is hit, or when the hit handler is not an Item. The index is -1 when the hit
		/// carries no draw parameters.
		/// </summary>
		public HitTest HitTest(int x, int y)
		{
			HitTest hitTest = null;
			if ( m_imageMap != null )
			{
				HitTestResult result = m_imageMap.Find(x, y);
				if ( result != null )
				{
					int itemIndex = -1;
					Item item = result.Handler as Item;
					if ( result.DrawParams != null )
						itemIndex = result.DrawParams.Index;
					if ( item != null )
						hitTest = new HitTest(item, itemIndex);
				}
			}
			return hitTest;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Under capture with a focused item, moves are sent to that item with its original
			// shape area, so a drag keeps reaching the item even off its shape.
			if ( this.Capture && m_focusedHandler != null && m_focusedArgs != null )
			{
				GraphMouseEventArgs capturedArgs = new GraphMouseEventArgs(e, m_focusedArgs.ShapeArea, this);
				m_focusedHandler.OnMouseMove(capturedArgs);
			}
			else if ( m_imageMap != null )
			{
				IMouseHandler handler = null;
				// Otherwise the image map is hit-tested, the move is forwarded to the handler
				// found, and focus is updated. The focused args are replaced on every move, so
				// hover later reports the latest position.
				HitTestResult result = m_imageMap.Find(e.X, e.Y);
				GraphMouseEventArgs args = null;
				if ( result != null )
				{
					args = new GraphMouseEventArgs(e, result, this);
					handler = result.Handler;
					if ( result.DrawParams != null )
						args.ItemCount = result.DrawParams.Index;
					handler.OnMouseMove(args);
				}

				IMouseHandler prevHandler = m_focusedHandler;
				GraphMouseEventArgs prevArgs = m_focusedArgs;
				if ( result != null )
				{
					m_focusedHandler = handler;
					m_focusedArgs = args;
				}
				else
				{
					m_focusedHandler = null;
					m_focusedArgs = null;
				}

				// Handlers are compared by reference, so moving between points served by the same
				// handler fires no leave and enter pair. A real change sends leave to the old
				// handler, enter to the new one, and restarts the 500 ms hover timer.
				if ( handler != prevHandler )
				{
					if ( prevHandler != null )
						prevHandler.OnMouseLeave(prevArgs);
					if ( handler != null )
					{
						handler.OnMouseEnter(args);
						m_hoverTimer.Interval = 500;
						m_hoverTimer.Enabled = true;
					}
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Routes to the focused item under capture, otherwise to whatever the image map finds
			// at the point. Focus is not changed here.
			if ( this.Capture && m_focusedHandler != null && m_focusedArgs != null )
			{
				GraphMouseEventArgs capturedArgs = new GraphMouseEventArgs(e, m_focusedArgs.ShapeArea, this);
				m_focusedHandler.OnMouseDown(capturedArgs);
			}
			else if ( m_imageMap != null )
			{
				HitTestResult result = m_imageMap.Find(e.X, e.Y);
				if ( result != null )
				{
					IMouseHandler handler = result.Handler;
					GraphMouseEventArgs args = new GraphMouseEventArgs(e, result, this);
					if ( result.DrawParams != null )
						args.ItemCount = result.DrawParams.Index;
					handler.OnMouseDown(args);
				}
			}
			base.OnMouseDown(e);
		}

		private void OnHoverTimerTick(object sender, EventArgs e)
		{
			// Disabled first so the hover fires once. It uses the args of the last move, not those
			// of the entry point.
			m_hoverTimer.Enabled = false;
			if ( m_focusedHandler != null && m_focusedArgs != null )
				m_focusedHandler.OnMouseHover(m_focusedArgs);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Same routing as OnMouseDown, for the button release.
			if ( this.Capture && m_focusedHandler != null && m_focusedArgs != null )
			{
				GraphMouseEventArgs capturedArgs = new GraphMouseEventArgs(e, m_focusedArgs.ShapeArea, this);
				m_focusedHandler.OnMouseUp(capturedArgs);
			}
			else if ( m_imageMap != null )
			{
				HitTestResult result = m_imageMap.Find(e.X, e.Y);
				if ( result != null )
				{
					IMouseHandler handler = result.Handler;
					GraphMouseEventArgs args = new GraphMouseEventArgs(e, result, this);
					if ( result.DrawParams != null )
						args.ItemCount = result.DrawParams.Index;
					handler.OnMouseUp(args);
				}
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Same routing as OnMouseDown, for the wheel.
			if ( this.Capture && m_focusedHandler != null && m_focusedArgs != null )
			{
				GraphMouseEventArgs capturedArgs = new GraphMouseEventArgs(e, m_focusedArgs.ShapeArea, this);
				m_focusedHandler.OnMouseWheel(capturedArgs);
			}
			else if ( m_imageMap != null )
			{
				HitTestResult result = m_imageMap.Find(e.X, e.Y);
				if ( result != null )
				{
					IMouseHandler handler = result.Handler;
					GraphMouseEventArgs args = new GraphMouseEventArgs(e, result, this);
					if ( result.DrawParams != null )
						args.ItemCount = result.DrawParams.Index;
					handler.OnMouseWheel(args);
				}
			}
			base.OnMouseWheel(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Under capture, focus is kept so a drag that leaves the control still reaches its
			// item.
			if ( this.Capture && m_focusedHandler != null && m_focusedArgs != null )
			{
				base.OnMouseLeave(e);
				return;
			}

			if ( m_focusedHandler != null )
			{
				IMouseHandler handler = m_focusedHandler;
				GraphMouseEventArgs args = m_focusedArgs;
				// Focus is cleared before the old handler's OnMouseLeave runs, so any mouse event
				// raised from inside it sees no focused item.
				m_focusedHandler = null;
				m_focusedArgs = null;
				handler.OnMouseLeave(args);
			}
			base.OnMouseLeave(e);
		}

		#endregion
		
		[EditorBrowsable(EditorBrowsableState.Never),Browsable(false)]
		public event EventHandler SetDirtyFired
		{
			// Synchronized accessors lock the control instance while the delegate is combined or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{onDirtySet += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{onDirtySet -= value;}
		}

		internal void RaiseSetDirty(bool f)
		{
			// Raises SetDirtyFired only when f is true. Without subscribers nothing happens.
			if(f && onDirtySet != null)
				onDirtySet(this,new EventArgs());
		}

		#region ISupportInitialize Members

		public void BeginInit()
		{
			// Also makes the DataSource setter skip validation and rebinding until EndInit.
			m_graphPropHolder.suppressDirty = true;
		}

		public void EndInit()
		{
			// Clears the suppression and marks the holder dirty, so the first paint after
			// initialization rebuilds the layout.
			m_graphPropHolder.suppressDirty = false;
            ((IGraphItem)m_graphPropHolder).IsDirty = true;
		}

		#endregion

		/// <summary>
		/// Replaces references to areas, axes and legends that are not in this control's own
		/// collections with the members of the same name that are. A series' X and Y axes are
		/// remapped by name only when its chart area itself was remapped.
		/// </summary>
		internal void RepairReferences()
		{
			foreach(Legend legend in Legends)
			{
				if(legend.DockArea != null && !ChartAreas.Contains(legend.DockArea))
				{
					// Fixes ref-error.
					legend.DockArea = ChartAreas[legend.DockArea.Name];
				}
			}

			foreach(Title title in Titles)
			{
				if( title.DockArea != null && !ChartAreas.Contains(title.DockArea))
				{
					// Fixes ref-error.
					title.DockArea = ChartAreas[title.DockArea.Name];
				}
			}

			foreach(Series series in this.Series)
			{
				if( series.ChartArea != null && !ChartAreas.Contains(series.ChartArea))
				{
					// Fixes ref-error.
					AxisBase prevAxisX = series.AxisX;
					AxisBase prevAxisY = series.AxisY;
					series.ChartArea = ChartAreas[series.ChartArea.Name];
					if(!series.ChartArea.Axes.Contains(prevAxisX))
						series.AxisX = series.ChartArea.Axes[prevAxisX.Name];
					if(!series.ChartArea.Axes.Contains(prevAxisY))
						series.AxisY = series.ChartArea.Axes[prevAxisY.Name];
				}

				if( series.Legend != null && !Legends.Contains(series.Legend))
				{
					// Fixes ref-error.
					series.Legend = Legends[series.Legend.Name];
				}
			}
		}

		internal ChartArea GetFirstChartArea()
		{
			// Returns null for an empty collection. GetFirstLegend below works the same way for
			// Legends.
			return ChartAreas.Count <= 0 ? null : ChartAreas[0];
		}

		internal Legend GetFirstLegend()
		{
			return Legends.Count <= 0 ? null : Legends[0];
		}

		/// <summary>
		/// Calls to this method are compiled only in DEBUG builds. It collects a message for each
		/// reference that points outside this control's collections, covering legend and title dock
		/// areas, series areas, axes and legends, and wall range axes.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		private void DEBUG_ValidateBindingItems()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			foreach(Legend legend in Legends)
			{
				if(legend.DockArea != null && !ChartAreas.Contains(legend.DockArea))
				{
					sb.Append("wrong legend.DockArea reference\n");
				}
			}

			foreach(Title title in Titles)
			{
				if( title.DockArea != null && !ChartAreas.Contains(title.DockArea))
				{
					sb.Append("wrong title.DockArea reference\n");
				}
			}

			foreach(Series series in this.Series)
			{
				if( series.ChartArea != null && !ChartAreas.Contains(series.ChartArea))
				{
					sb.Append("wrong series.ChartArea reference\n");
				}

				if(!series.ChartArea.Axes.Contains(series.AxisX))
				{
					sb.Append("wrong series.AxisX reference\n");
				}

				if(!series.ChartArea.Axes.Contains(series.AxisY))
				{
					sb.Append("wrong series.AxisY reference\n");
				}

				if( series.Legend != null && !Legends.Contains(series.Legend))
				{
					sb.Append("wrong series.Legend reference\n");
				}
			}

			foreach(ChartArea chartArea in ChartAreas)
			{
				foreach(WallRange range in chartArea.WallRanges)
				{
					if(range.PrimaryAxis != null && !chartArea.Axes.Contains(range.PrimaryAxis))
					{
						sb.Append("wrong range.PrimaryAxis reference\n");
					}

					foreach(Axis adjacentAxis in range.AdjacentAxes)
					{
						if(!chartArea.Axes.Contains(adjacentAxis))
						{
							sb.Append("wrong range.AdjacentAxis reference\n");
						}
					}
				}
			}
		}

		#region classes

		/// <summary>
		/// Hashtable key used by ConfigureAreaSeries. Two keys are equal when they hold the same X
		/// and Y axis objects, the same chart type and the same z-order, with two NaN z-orders
		/// counted as equal.
		/// </summary>
		private class SeriesGroupKey
		{
			private AxisBase m_axisX;
			private AxisBase m_axisY;
			private ChartType m_chartType;
			private float  m_zOrder;

			private SeriesGroupKey()
			{
			}

			public SeriesGroupKey(AxisBase axisX,
				AxisBase axisY,
				ChartType chartType,
				float zOrder)
			{
				m_axisX = axisX;
				m_axisY = axisY;
				m_chartType = chartType;
				m_zOrder = zOrder;
			}

			public override bool Equals(object obj)
			{
				SeriesGroupKey other = obj as SeriesGroupKey;
				
				if (obj == null)
					return base.Equals(obj);

				return
					this.m_axisX == other.m_axisX &&
					this.m_axisY == other.m_axisY &&
					this.m_chartType == other.m_chartType &&
					(this.m_zOrder == other.m_zOrder || 
					float.IsNaN(this.m_zOrder) && float.IsNaN(other.m_zOrder));
			}

			public override int GetHashCode()
			{
				int result = m_chartType.GetHashCode() ^ m_zOrder.GetHashCode();

				if (m_axisY != null)
					result ^= m_axisY.GetHashCode();

				if (m_axisY != null)
					result ^= m_axisY.GetHashCode();

				return result;
			}
		}

		/// <summary>
		/// Designer for the SharpGraph control.
		/// </summary>
		public sealed class Designer : System.Windows.Forms.Design.ControlDesigner
		{
			// associated SharpGraph instance
			private SharpGraph m_sharpGraph;

			/// <summary>
			/// Creates an instance of Designer.
			/// </summary>
			public Designer()
			{
				// Each verb calls one DoCommand command through the handlers below, and its label
				// comes from string resources.
				System.ComponentModel.Design.DesignerVerb[] verbs = new System.ComponentModel.Design.DesignerVerb[]
				{
					new System.ComponentModel.Design.DesignerVerb(Globalization.StringResourceLoader.GetString("Designer_Verb_Load"),   new EventHandler(OnLoad)),
					new System.ComponentModel.Design.DesignerVerb(Globalization.StringResourceLoader.GetString("Designer_Verb_SaveAs"),     new EventHandler(OnSaveAs)),
					new System.ComponentModel.Design.DesignerVerb(Globalization.StringResourceLoader.GetString("Designer_Verb_ChartDesigner"), new EventHandler(OnDesigner)),
	  				new System.ComponentModel.Design.DesignerVerb(Globalization.StringResourceLoader.GetString("Designer_Verb_Wizard"), new EventHandler(OnWizard)),
					new System.ComponentModel.Design.DesignerVerb(Globalization.StringResourceLoader.GetString("Designer_Verb_Clear"), new EventHandler(OnClear))
				};
				Verbs.AddRange(verbs);
			}

			/// <summary>
			/// Initializes the associated designed SharpGraph instance.
			/// </summary>
			/// <param name="component">The component to be designed (it is a SharpGraph instance);</param>
			public override void Initialize(System.ComponentModel.IComponent component)
			{
				// Links the control back to this designer before base initialization, which turns
				// design mode on. It then subscribes to component change and removal events so
				// that bindings are refreshed when the component used as the control's data source
				// changes.
				m_sharpGraph = (SharpGraph)component;
				m_sharpGraph.CurrentDesigner = this;
				base.Initialize (component);

				System.ComponentModel.Design.IComponentChangeService changeService = 
					(System.ComponentModel.Design.IComponentChangeService)
					GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
				changeService.ComponentChanged += new System.ComponentModel.Design.ComponentChangedEventHandler(this.OnComponentChanged);
				changeService.ComponentRemoved += new System.ComponentModel.Design.ComponentEventHandler(this.OnComponentRemoved);
			}

			/// <summary>
			/// Applies default size to the designed control.
			/// </summary>
			public override void OnSetComponentDefaults()
			{
				// Gives a newly created control a size of 250 by 150 and runs the New command,
				// which loads the default template and may start the wizard.
				m_sharpGraph.Size = new Size(250,150);
				
				DoNew();
			}

			/// <summary>
			/// Disposes of the resources, other than memory, used by the Designer.
			/// </summary>
			/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources</param>
			protected override void Dispose(bool disposing)
			{
				// don't take any chances that this object might call in managed code (d-tor).
				if (disposing)
				{
					// Clearing the reference makes OnComponentChanged ignore change events that
					// arrive after disposal.
					m_sharpGraph = null;
				}
				base.Dispose (disposing);
			}
			
			private void OnLoad(object sender, System.EventArgs e)
			{
				m_sharpGraph.DoCommand(UICommand.OpenXml);
			}

			private void OnSaveAs(object sender, System.EventArgs e)
			{
				m_sharpGraph.DoCommand(UICommand.SaveXml);
			}

			private void OnDesigner(object sender, System.EventArgs e)
			{
				m_sharpGraph.DoCommand(UICommand.Designer);
			}

			private void OnWizard(object sender, System.EventArgs e)
			{
				m_sharpGraph.DoCommand(UICommand.Wizard);
			}

			private void OnClear(object sender, System.EventArgs e)
			{
				m_sharpGraph.DoCommand(UICommand.Clear);
			}

			protected override void OnContextMenu(int x, int y)
			{
				if( m_sharpGraph.m_imageMap != null)
				{
					DesignerDialogHost designer  = new DesignerDialogHost(m_sharpGraph,null);
					HitTestResult hitResult = m_sharpGraph.m_imageMap.Find(x, y);
					if( hitResult != null)
					{
						Item item = hitResult.Handler as Item;
						if(item != null)
						{
							designer.QuickEditItem = item; 
						}
						else
						{
							designer.QuickEditItem= null;
						}
					}
					else
					{
						designer.QuickEditItem= null;
					}
				}
				base.OnContextMenu(x, y);
			}

			private void DoNew()
			{
				m_sharpGraph.DoCommand(UICommand.New);
			}

			public void RaiseChanging()
			{
				// Passing null as the member reports that the whole component may change.
				// DoCommand pairs this with RaiseChanged around its bulk edits.
				this.RaiseComponentChanging(null);
			}

			public void RaiseChanged()
			{
				this.RaiseComponentChanged(null, 1, null);
			}

			private void OnComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs e)
			{
				// Only a change to the component that is currently the control's DataSource
				// triggers rebinding.
				if(m_sharpGraph != null && e.Component == m_sharpGraph.DataSource)
				{
					this.ResetDataBinding();
				}
			}
			private void OnComponentRemoved(object sender, System.ComponentModel.Design.ComponentEventArgs e)
			{
				if(m_sharpGraph != null && e.Component == m_sharpGraph.DataSource)
				{
					object ds = m_sharpGraph.m_datasource ;
					m_sharpGraph.m_datasource = null;
					this.ResetDataBinding();
					m_sharpGraph.m_datasource = ds;
					m_sharpGraph.m_datasource = null;
				}
			}


			/// <summary>
			/// For each series, validates its value members against the control and resets its
			/// bindings if that throws ArgumentException. Tooltip and marker-label placeholders
			/// that no longer bind fall back to {Value}. Unlike the DataSource setter, failures
			/// here are absorbed rather than thrown.
			/// </summary>
			private void ResetDataBinding()
			{
				foreach(Series chartSerie in m_sharpGraph.Series )
				{
					try // fill data to DataSource
					{
						// update all reference ptrs init axes
						chartSerie.ValidateValueMembers(m_sharpGraph, 0);
					}
					catch (ArgumentException)
					{
						chartSerie.ResetBindings();
					}

					// after update all axes, update tooltip, labels formating
					// if it failed to bind a placeholder to a new ds,
					// set {Value} to default format.

					if( chartSerie.Tooltip != null)
					{
						try
						{
							chartSerie.Tooltip.ResetDataBinding();
						}
						catch(ArgumentException)
						{
							chartSerie.Tooltip.Format = "{Value}";
						}
					}

					if( chartSerie.Marker != null && chartSerie.Marker.Label != null)
					{
						try
						{
							chartSerie.Marker.Label.ResetDataBinding();
						}
						catch(ArgumentException)
						{
							chartSerie.Marker.Label.Format = "{Value}";
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts between a data source and the text shown in the property grid. A plain
		/// component is shown by its site name, and a DataTable as the DataSet's site name, " - ",
		/// then the table name. ConvertTo writes "(none)" for null, which ConvertFrom turns back
		/// into null because its comparison ignores case.
		/// </summary>
		public class DataSourceConverter : TypeConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
					return true;
				
				return base.CanConvertFrom(context, sourceType);
			}
			
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				if ((value is string)) 
				{
					string s = (string) value;
					
					// Empty text or "(None)" in any letter case clears the data source.
					if (s.Length == 0 || string.Compare(s,"(None)",true,culture) == 0) 
					{
						return null;
					}
					
					int separatorIndex = s.IndexOf("-");
					
					if (separatorIndex == -1) 
					{
						//not a typed dataset
						string dataSourceName = s.Trim();

						// Names are resolved among the components of the design container, so this
						// path needs a context with a Container. A name that is not found throws
						// ArgumentException.
						IComponent dataSource = context.Container.Components[dataSourceName];
						if (dataSource == null)
							throw new ArgumentException("Can't find Data Source "+dataSourceName);

						BindingUtil.CheckDataSource(dataSource);
						return dataSource;

					}
					else
					{
						//typed dataset
						string dataSourceName = s.Substring(0, separatorIndex - 1).Trim();
						// The table name is the trimmed text after the first '-'. For example,
						// "sales - Orders" gives "Orders".
						string tableName = s.Substring(separatorIndex + 1).Trim();
						
						DataSet dataSource = context.Container.Components[dataSourceName] as DataSet;
						if(dataSource == null)
							throw new ArgumentException("Can't find DataSet "+dataSourceName);
						
						DataTable table = dataSource.Tables[tableName];
						if( table == null)
							throw new ArgumentException("Can't find DataTable "+tableName);
						
						return table;
					}
				}
				return base.ConvertFrom(context, culture, value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == typeof(string))
				{
					if (value == null)
						return "(none)";

					if(value is DataTable)
					{
						// typed dataset
						DataTable table = (DataTable) value;
						DataSet dataSource = table.DataSet;
						
						return dataSource.Site.Name + " - " + table.TableName;
					}
					else
					{
						// simple component
						IComponent dataSource = (IComponent)value;

						// A component with no site becomes an empty string, which ConvertFrom
						// turns back into null.
						if (dataSource.Site == null)
							return "";
						else
							return dataSource.Site.Name;
					}

				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion

		/// <summary>
		/// Stores the key under the shared lock. A runtime license is created only when none exists
		/// yet and the key passes the provider's app-settings check. Whenever no license existed
		/// before the call, the holder is marked dirty, so the next render re-evaluates the
		/// licensed flag.
		/// </summary>
		public void SetLicense(string val)
		{
			object syncRoot = SharpGraph.syncRoot;

			lock(syncRoot)
			{
				// license keys passes from here
				m_licenseKeyCore = val;

				if ( m_license == null )
				{
					if ( DataDynamics.SharpGraph.Windows.InternalC.SharpGraphLicenseProvider.ValidateAppSettingsKey(m_licenseKeyCore))
					{
						m_license = new DataDynamics.SharpGraph.Windows.InternalC.SharpGraphLicenseProvider.RuntimeRegLicense(null, InternalC.SharpGraphLicenseProvider.KValue);
					}

					((IGraphItem)m_graphPropHolder).IsDirty = true;
				}
			}
		}

		private static bool IsValidLicenseKey(string key)
		{
			// Ordinal string comparison against the provider's key value.
			return key == DataDynamics.SharpGraph.Windows.InternalC.SharpGraphLicenseProvider.KValue;
		}

		private void Initialize()
		{
			object syncRoot = SharpGraph.syncRoot;

			lock(syncRoot)
			{
				try 
				{
					// With no valid license, m_license may stay null. UpdateCoreLayout then
					// reports the renderer as unlicensed unless the design-time flag is set.
					System.ComponentModel.LicenseManager.IsValid(
						typeof(SharpGraph),this, out m_license);
				}
				catch(Exception)
				{
					// Silently ignore when the Manager starts scanning for licences
				}
			}
		}
	}
}
