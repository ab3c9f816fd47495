/*
 * Lays out and draws a three-dimensional chart from five axes, three walls, overlay lines and a
 * collection of series layers. Prepare pushes the view settings to the device, auto-scales the
 * axes from series data through CollectAxisData and CalculateAxisRanges, and then prepares axes,
 * walls and overlays. CalculateRegion searches for the input box size and output origin whose
 * projection fills the element's bounds less a 12-pixel margin, and stores them in regionSize and
 * regionOrigin for calcInternalSize and draw to read. draw renders walls in two passes around the
 * series and finishes with the main axes. ElasticElement is a separate element with a fixed
 * elasticity and an empty preferred size.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using Charting;
using Axes;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Devices;
using Rectangle = System.Drawing.Rectangle;

namespace Charting2
{
	/// <summary>
	/// Three-dimensional view of a chart with its axes, walls and series.
	/// </summary>
	internal sealed class Chart3dView : ChartElement
	{
		#region Member Data

		/// <summary>
		/// Depth of the box as a fraction of its smaller front side, used only when Projection is
		/// not Identical: a 500 by 400 region gets a depth of 400 × 0.4 = 160.
		/// </summary>
		private float depthRatio       = 0.4f;     
		private float rotationAngleX   = 0;
		private float rotationAngleY   = 0;
		private ProjectionType projection = ProjectionType.Identical;
		/// <summary>
		/// dx and dy are handed to the device unchanged by ApplyViewSettings.
		/// </summary>
		private float dx               = 0.1f;
		private float dy               = 0.2f;

		/// <summary>
		/// Each wall is spanned by two of the axes: base by X and Y, side by Y and Z, back by Z and
		/// X; the property setters keep those links in step.
		/// </summary>
		private Wall  baseWall         = null;        
		private Wall  sideWall         = null;
		private Wall  backWall         = null;

		private ChartAxis xAxis        = null;        
		private ChartAxis yAxis        = null;
		private ChartAxis zAxis        = null;

		/// <summary>
		/// Opposite axes are hidden by the constructor and serve as grid axes of the walls.
		/// </summary>
		private ChartAxis xAxisOpposite = null;
		private ChartAxis yAxisOpposite = null;

		private float lightRatio       = 0;
		private bool  infiniteLight    = true;
		private Point3d lightPosition  = new Point3d(1, -1, 100);

        private LayerCollection layers    = null;
        private WallLineCollection overlays = null;

        /// <summary>
        /// Box size and output origin found by CalculateRegion; calcInternalSize and draw read them
        /// after that call.
        /// </summary>
        private Point3d regionSize     = new Point3d(0, 0, 0);
        private Point3d regionOrigin   = new Point3d(0, 0, 0);
        private bool  hideWalls        = false;
        private bool  isLeftHandWorld  = false;

		#endregion

		#region Public properties
        /// <summary>
        /// Gets/sets flag that determines whether to enable left-hand reference system.
        /// </summary>
        public bool IsLeftHandWorld
        {
            get { return isLeftHandWorld; }
            set { isLeftHandWorld = value; }
        }
        /// <summary>
        /// Gets reference to the collection of <see cref="ChartLayer"/> objects.
        /// </summary>
        public LayerCollection Series
        {
            get { return layers; }
        }
        /// <summary>
        /// Gets/sets the projection type
        /// </summary>
        public ProjectionType Projection
        {
            get { return projection; }
            set { projection = value; }
        }
        /// <summary>
        /// Gets/sets the rotation angle around the X axis
        /// </summary>
        public float RotationAngleX
        {
            get { return rotationAngleX; }
            set { rotationAngleX = value; }
        }
        /// <summary>
        /// Gets/sets the rotation angle around the Y axis
        /// </summary>
        public float RotationAngleY
        {
            get { return rotationAngleY; }
            set { rotationAngleY = value; }
        }
        /// <summary>
        /// Gets/sets the scaling factor
        /// </summary>
        public float DX
        {
            get { return dx; }
            set { dx = value; }
        }
        /// <summary>
        /// Gets/sets the scaling factor
        /// </summary>
        public float DY
        {
            get { return dy; }
            set { dy = value; }
        }
        /// <summary>
        /// Gets/sets the thickness of the graph
        /// </summary>
        public float DepthRatio
        {
            get { return depthRatio; }
            set { depthRatio = value; }
        }
        /// <summary>
        /// Gets/sets the X axics of the graph
        /// </summary>
        public ChartAxis XAxis
        {
            get { return xAxis; }
            set
            {
                xAxis = value;
                // The X axis spans the base wall together with Y and the back wall together with
                // Z, so both walls are relinked.
                SetWallAxes(BaseWall, xAxis, yAxis);
                SetWallAxes(BackWall, zAxis, xAxis);
            }
        }
        /// <summary>
        /// Gets/sets the Y axics of the graph
        /// </summary>
        public ChartAxis YAxis
        {
            get { return yAxis; }
            set
            {
                yAxis = value;
                SetWallAxes(BaseWall, xAxis, yAxis);
                SetWallAxes(SideWall, yAxis, zAxis);
            }
        }
        /// <summary>
        /// Gets/sets the opposite X axis of the graph
        /// </summary>
        public ChartAxis XAxisOpposite
        {
            get { return xAxisOpposite; }
            set
            {
                xAxisOpposite = value;
                // The walls are read through their properties and are not null-checked here, so
                // the walls must exist before an opposite axis is assigned.
                if (BaseWall.FirstGridAxis != xAxisOpposite)
                {
                    BaseWall.FirstGridAxis = xAxisOpposite;
                }
                if (BackWall.SecondGridAxis != xAxisOpposite)
                {
                    BackWall.SecondGridAxis = xAxisOpposite;
                }
            }
        }
        /// <summary>
        /// Gets/sets the opposite Y axis of the graph
        /// </summary>
        public ChartAxis YAxisOpposite
        {
            get { return yAxisOpposite; }
            set
            {
                yAxisOpposite = value;
                if (BaseWall.SecondGridAxis != yAxisOpposite)
                {
                    BaseWall.SecondGridAxis = yAxisOpposite;
                }
                if (SideWall.FirstGridAxis != yAxisOpposite)
                {
                    SideWall.FirstGridAxis = yAxisOpposite;
                }
            }
        }
        /// <summary>
        /// Gets/sets the Z axis of the graph
        /// </summary>
        public ChartAxis ZAxis
        {
            get { return zAxis; }
            set
            {
                zAxis = value;
                SetWallAxes(BackWall, zAxis, xAxis);
                SetWallAxes(SideWall, yAxis, zAxis);
            }
        }
        public bool HideWalls
        {
            get { return hideWalls; }
            set { hideWalls = value; }
        }

        /// <summary>
        /// Relinks a wall to its two axes, writing a property only when it differs; a null wall is
        /// ignored, which lets the axis setters run before the walls exist.
        /// </summary>
        private void SetWallAxes(Wall wall, ChartAxis axis1, ChartAxis axis2)
        {
            if (wall != null)
            {
                if (wall.FirstAxis != axis1)
                {
                    wall.FirstAxis = axis1;
                }
                if (wall.SecondAxis != axis2)
                {
                    wall.SecondAxis = axis2;
                }
            }
        }
        /// <summary>
        /// Gets/sets the front wall of the graph
        /// </summary>
        public Wall BaseWall
        {
            get { return baseWall; }
            set
            {
                baseWall = value;
                // Besides its two axes, a newly assigned base wall takes both opposite axes as its
                // grid axes.
                SetWallAxes(baseWall, XAxis, YAxis);
                if (baseWall != null && baseWall.SecondGridAxis != YAxisOpposite)
                {
                    baseWall.SecondGridAxis = YAxisOpposite;
                }
                if (baseWall != null && baseWall.FirstGridAxis != XAxisOpposite)
                {
                    baseWall.FirstGridAxis = XAxisOpposite;
                }

            }
        }
        /// <summary>
        /// Gets/sets the right wall of the graph
        /// </summary>
        public Wall SideWall
        {
            get { return sideWall; }
            set
            {
                sideWall = value;
                SetWallAxes(sideWall, YAxis, ZAxis);
                if (sideWall != null && sideWall.FirstGridAxis != YAxisOpposite)
                {
                    sideWall.FirstGridAxis = YAxisOpposite;
                }
            }
        }
        /// <summary>
        /// Gets/sets the bottom wall of the graph
        /// </summary>
        public Wall BackWall
        {
            get { return backWall; }
            set
            {
                backWall = value;
                SetWallAxes(backWall, ZAxis, XAxis);
                if (backWall != null && backWall.SecondGridAxis != XAxisOpposite)
                {
                    backWall.SecondGridAxis = XAxisOpposite;
                }
            }
        }

        /// <summary>
        /// Gets/sets the collection of wall lines
        /// </summary>
        public WallLineCollection Overlays
        {
            get { return overlays; }
            set { overlays = value; }
        }

        public float LightRatio
        {
            get { return lightRatio; }
            set { lightRatio = value; }
        }
        public bool InfiniteLight
        {
            get { return infiniteLight; }
            set { infiniteLight = value; }
        }
        public Point3d LightPosition
        {
            get { return lightPosition; }
            set { lightPosition = value; }
        }
        #endregion

        /// <summary>
        /// Order matters: all axes are created before the walls so that the wall setters can link
        /// the walls to them.
        /// </summary>
        public Chart3dView()
        {
            layers = new LayerCollection(this);

			// The X axis is an AxisLayer, which CalculateAxisRanges scales by point count from 0;
			// the other four are LogarithmicAxis objects scaled from data values.
			xAxis = new AxisLayer(this, FillMode.Horizontal, 0, 1.0f);
			xAxisOpposite = new LogarithmicAxis(this, FillMode.Horizontal, 0, 1.0f);			
			yAxis = new LogarithmicAxis(this, FillMode.Vertical, 0, 1.0f);
			yAxisOpposite = new LogarithmicAxis(this, FillMode.Vertical, 0, 1.0f);
			zAxis = new LogarithmicAxis(this, FillMode.Depth, 0, 1.0f);            

			// Assigning through the properties rather than the fields runs the setters that attach
			// the grid axes.
			BaseWall = new Wall(XAxis, YAxis);
			SideWall = new Wall(YAxis, ZAxis);
			BackWall = new Wall(ZAxis, XAxis);

			xAxisOpposite.Visible = yAxisOpposite.Visible = false;

            overlays = new WallLineCollection();
        }
        
        #region Update
        /// <summary>
        /// synchronizes internal data structures with the data given to it
        /// </summary>
        public void Update()
        {
            // Only the axis ranges are recomputed; layout and drawing happen in Prepare and draw.
            CalculateAxisRanges();
        }
        #endregion Update

        #region Public Advanced Rendering

        public override void Prepare(Device device)
        {
            // Everything set on the device below is undone by PopState before base.Prepare runs.
            device.PushState();
            {
                ApplyViewSettings(device);

                // Fixed nominal regions and axis offsets of 0 to 1000 are enough for preparation;
                // draw later replaces them with the real region sizes.
                device.InputRegion  = new Bar(100, 100, 100);
                device.OutputRegion = new Rectangle(0, 0, 100, 100);

                // An axis starts past the grid line thickness of the wall it meets when that wall
                // is visible, and at 0 when it is not.
                xAxis.BaseMargin = backWall.Visible ? backWall.GridLineWidth : 0;
                yAxis.BaseMargin = sideWall.Visible ? sideWall.GridLineWidth : 0;
                zAxis.SetOffsets(0, 1000);
                xAxis.SetOffsets(0, 1000);
                yAxis.SetOffsets(0, 1000);
                xAxisOpposite.SetOffsets(0, 1000);
                yAxisOpposite.SetOffsets(0, 1000);

                // Ranges are computed before the alternate-offset test because the test reads
                // ActualMin and ActualMax.
                CalculateAxisRanges();

                // An axis crosses its neighbour at its Spacing value only when Spacing is a number
                // inside the other axis's range and not equal to its minimum; for a Y range of -10
                // to 50, a Spacing of 0 qualifies and -10 does not.
                xAxis.UseAlternateOffset = !double.IsNaN(xAxis.Spacing) && ChartUtilities.IsBetween(xAxis.Spacing, yAxis.ActualMin, yAxis.ActualMax) && xAxis.Spacing != yAxis.ActualMin;
                yAxis.UseAlternateOffset = !double.IsNaN(yAxis.Spacing) && ChartUtilities.IsBetween(yAxis.Spacing, xAxis.ActualMin, xAxis.ActualMax) && yAxis.Spacing != xAxis.ActualMin;

                xAxis.Prepare(device);
                xAxisOpposite.Prepare(device);
                yAxis.Prepare(device);
                yAxisOpposite.Prepare(device);
                zAxis.Prepare(device);


                baseWall.Prepare(device);
                sideWall.Prepare(device);
                backWall.Prepare(device);

                foreach(WallLine series in overlays)
                    series.Prepare(device);
            }
            device.PopState();

            base.Prepare(device);
        }

        /// <summary>
        /// Copies the view and lighting settings onto the device; both Prepare and draw call it
        /// before any projection is measured.
        /// </summary>
        private void ApplyViewSettings(Device device)
        {
            device.RotationAngleX = RotationAngleX;
            device.RotationAngleY = RotationAngleY;
            device.DX = dx;
            device.DY = dy;
            device.Projection = projection;
            device.DirectionalLightRatio = lightRatio;
            device.InfiniteLightSource = infiniteLight;
            device.LightSource = lightPosition;
            device.IsLeftHandWorld = isLeftHandWorld;
        }

        // collects the data sources of every auto-scaled axis
        private void CollectAxisData(Hashtable autoScaleAxes)
        {   
            // create Hashtable of axes used to draw all the series
            foreach(ChartLayer series in layers)
            {
                // Hidden series add nothing to any axis range.
                if(!series.Visible)
                    continue;
                    
                // An axis whose Layout is 0 has none of the auto flags and is left out; a series
                // with two such axes is skipped entirely.
                if(series.AxisX.Layout == 0 && series.AxisY.Layout == 0)
                    continue;

                ArrayList axes = new ArrayList(2);
                
                if(series.AxisX.Layout != 0)
                    axes.Add(series.AxisX);
                if(series.AxisY.Layout != 0)
                    axes.Add(series.AxisY);

                foreach(ChartAxis axis in axes)
                {
                    AxisData data = null;

                    // Decides which index set of the renderer supplies this axis's values.
                    AxisPosition seriesRole = axis == series.AxisX ? AxisPosition.X : AxisPosition.Y;

                    // One AxisData is created per axis and shared by every series using that axis.
                    if(!autoScaleAxes.Contains(axis))
                        autoScaleAxes.Add(axis, new AxisData());
                    data = autoScaleAxes[axis] as AxisData;

                    // add values
                    IEnumerable seriesCollection = series.Renderer.GetFilteredSeriesColl(series.DataSets);
                    foreach(Series2 columnValues in seriesCollection)
                    {
                        // Series with fewer data sources than the renderer's base index are
                        // skipped.
                        if(columnValues.DataSources.Count < series.Renderer.SeriesIndex(AxisPosition.Base))
                            continue;
                        
                        int[] indices = series.Renderer.SeriesIndexA(seriesRole);
                        if(indices == null)
                        {
                            // With no index for this role only an AxisLayer still counts, using
                            // data source 0, since it needs only point counts.
                            if(!(axis is AxisLayer))
                                continue;
                            
                            indices = new int[]{0};
                        }

                        foreach(int index in indices)
                        {
                            StatisticalDataSource item = columnValues.DataSources[index];
                            // A data source is stored once per axis even if reached twice; the map
                            // entry for its index is overwritten, so the last series that reaches
                            // it is kept.
                            int i = data.Points.IndexOf(item);
                            if(i < 0)
                                i = data.Points.Add(item);
                            data.AxisSeriesMap[i] = series;
                        }
                    }
                }
            }
        }
        
        #region calc axes minimum and maximum
        /// <summary>
        /// Rounds a positive value to 1, 2, 5 or 10 times its power of ten and reports that
        /// multiplier in roundedFraction; non-positive input yields 1.
        /// </summary>
        private double RoundToNiceNumber(double x, bool round, out int roundedFraction)
        {
            if(x <= 0)
            {
                roundedFraction = 1;
                return 1;
            }

            int powerOf10 = (int)Math.Floor(Math.Log10(x));
            // frac is the mantissa in [1, 10): 370 gives powerOf10 = 2 and frac = 3.7, and 0.07
            // gives -2 and 7.
            double frac = x / Math.Pow(10, powerOf10);

            double roundedFrac;
            if(round)
            {
                // Rounding to the nearest step: 3.7 becomes 5, so 370 yields 500, and 0.07 (frac
                // 7) becomes 10, yielding 0.1.
                if(frac < 1.5)
                    roundedFrac = 1;
                else if (frac < 3)
                    roundedFrac = 2;
                else if(frac < 7)
                    roundedFrac = 5;
                else
                    roundedFrac = 10;
            }
            else
            {
                // Rounding up to the next step: 370 again yields 500, while 94 (frac 9.4) yields
                // 100.
                if(frac <= 1)
                    roundedFrac = 1;
                else if(frac <= 2)
                    roundedFrac = 2;
                else if(frac <= 5)
                    roundedFrac = 5;
                else
                    roundedFrac = 10;
            }

            roundedFraction = (int)roundedFrac;

            return (roundedFrac * Math.Pow(10, powerOf10));
        }

        /// <summary>
        /// Picks a nice tick step, snaps the axis ends to whole steps and builds a label format;
        /// Percentage is read as the wanted number of tick marks along the span.
        /// </summary>
        private void ApplyAutoScale(LogarithmicAxis axis, double min, double max)
        {           
            int roundedFraction;
            int a = axis.Percentage;
            // Worked case for min 3, max 97, Percentage 11: delta rounds 94 up to 100, and
            // smallDelta rounds 100 / 10 = 10 to 10 with a multiplier of 1.
            double delta = RoundToNiceNumber(max - min, false, out roundedFraction),
                smallDelta = RoundToNiceNumber(delta / (a - 1), true, out roundedFraction);

            if(axis.MajorTicks != null)
                axis.MajorTicks.Interval = smallDelta;
            if(axis.MinorTicks != null)
                axis.MinorTicks.Interval = smallDelta / roundedFraction;

            // The ends are widened to whole steps: 3 to 97 with step 10 becomes 0 to 100.
            axis.MinimumValue = Math.Floor(min / smallDelta) * smallDelta;
            axis.MaximumValue = Math.Ceiling(max / smallDelta) * smallDelta;

            double f = 1;
            // Steps more than two decades away from 1 are shown scaled: step 0.0002 gives f =
            // 10^ceil(-3.7) = 0.001, so labels carry the value divided by f.
            if(Math.Abs(Math.Log10(smallDelta)) > 2)
            {
                f = Math.Pow(10, Math.Ceiling(Math.Log10(smallDelta)));
            }
            // Number of decimals the scaled step needs: 0.0002 / 0.001 = 0.2 needs 1, step 0.05
            // needs 2, step 10 needs none.
            int d1 = (int)Math.Max(-Math.Floor(Math.Log10(smallDelta / f)), 0);
            StringBuilder sb = new StringBuilder("0");
            if(d1 > 0)
            {
                sb.Append('.');
                sb.Append('#', d1);
            }
            // Step 0.05 yields the format {0:0.##} and step 10 yields {0:0}.
            axis.UnitText = "{0:" + sb.ToString() + "}";
            axis.LabelScale = f;
        }

        /// <summary>
        /// Sets the minimum and maximum of every auto-scaled axis from the data gathered by
        /// CollectAxisData; axes with no auto flag are not touched.
        /// </summary>
        private void CalculateAxisRanges()
        {
            Hashtable autoScaleAxes = new Hashtable(4);
            CollectAxisData(autoScaleAxes);
        
            foreach(ChartAxis axis in autoScaleAxes.Keys)
            {
                AxisData axData = autoScaleAxes[axis] as AxisData;
                double min, max, minV, maxV;
                
                max = minV = maxV = double.MinValue;
                min  = double.MaxValue;

                // Category axis: the range runs from 0 to the largest point count over its data
                // sources unless the layout fixes either end.
                if(axis is AxisLayer)
                {
                    maxV = min = 0;
                    // calculate max count
                    foreach(StatisticalDataSource item in axData.Points)
                        maxV = Math.Max(maxV, item.PointCount);

                    if((axis.Layout & Sides.AutoMinimum) == 0)
                        min = axis.MinimumValue;
                    if((axis.Layout & Sides.AutoMaximum) == 0)
                        maxV = axis.MaximumValue;

                    axis.MinimumValue = min;
                    // A fixed maximum below the minimum collapses the range to the minimum.
                    axis.MaximumValue = Math.Max(min, maxV);
                    continue;
                }
                    
                // group values for every axis
                Hashtable groupMin = new Hashtable(Series.Count);
                Hashtable groupMax = new Hashtable(Series.Count);

                // initialize values
                foreach(ChartLayer s in Series)
                    groupMin[s] = groupMax[s] = 0.0;

                for(int i = 0; i < axData.Points.Count; i++)
                {
                    ChartLayer series = axData.AxisSeriesMap[i] as ChartLayer;
                    // A renderer may supply its own extent calculation; otherwise the data
                    // source's own minimum and maximum are used.
                    IRangeCalculator mnmx = series.Renderer as IRangeCalculator;
                    if(mnmx != null)
                        mnmx.CalcMinMaxValue(axData.Points[i], out minV, out maxV);
                    else
                        axData.Points[i].GetMinMax(out minV, out maxV);

                    // Stacked series add negative minima and positive maxima across their points:
                    // values from -2 to 5 and -1 to 3 give -3 to 8.
                    if(series.Renderer is StackedSeries)
                    {
                        if(minV < 0)
                            groupMin[series] = (double)groupMin[series] + minV;
                        if(maxV > 0)
                            groupMax[series] = (double)groupMax[series] + maxV;
                    }
                    else
                    {
                        groupMin[series] = Math.Min((double)groupMin[series], minV);
                        groupMax[series] = Math.Max((double)groupMax[series], maxV);
                    }
                }

                foreach(double theMin in groupMin.Values)
                    min = Math.Min(min, theMin);
                
                foreach(double theMax in groupMax.Values)
                    max = Math.Max(max, theMax);

                // Guards against an empty result that left min above max by falling back to a
                // range of 0 to 0.
                if(min > max)
                    min = max = 0;

                // add 1% to min and max
				double delta = Math.Abs(max - min) * 0.01;
				// A 1% margin is added; a minimum of exactly 0 stays at 0. With -50 to 150, delta
				// is 2 and the range becomes -52 to 152.
				if(min != 0)
					min -= delta;
				max += delta;

                // Ends the layout does not mark as automatic keep the axis's current values,
                // overriding the computed ones.
                if((axis.Layout & Sides.AutoMinimum) == 0)
                    min = axis.MinimumValue;
                if((axis.Layout & Sides.AutoMaximum) == 0)
                    max = axis.MaximumValue;
                if((axis.Layout & Sides.AutoScale) != 0)
                {
                    ApplyAutoScale(axis as LogarithmicAxis, min, max);
                }
                else
                {
                    //force the visible part of axes to look 'nice'
                    double delta1 = 1;
                    if(axis.MajorTicks != null && axis.MajorTicks.Interval > 0)
                        delta1 = axis.MajorTicks.Interval;

                    axis.MinimumValue = Math.Floor(min / delta1) * delta1;
                    axis.MaximumValue = Math.Ceiling(max / delta1) * delta1;
                }
            }
            
            autoScaleAxes.Clear();
        }

        #endregion
        #region Size

        /// <summary>
        /// Measures the chart for a 1000 by 1000 area and returns the projected bounds of a 20 by
        /// 10 box plus axis space, with 12 pixels added on each side to match the margin
        /// CalculateRegion removes.
        /// </summary>
        protected override SizeF calcInternalSize(Device device)
        {
            device.PushState();

            // calculate render region based on desired size
            Device2d device2d = device as Device2d;
            // Only 2D devices can be measured.
            if(device2d == null)
                throw new InvalidOperationException("no code devices other then Device2D");

            CalculateRegion(device, new RectangleF(0, 0, 1000, 1000));           
            
            device.InputRegion = new Bar((int)regionSize.X, (int)regionSize.Y, (int)regionSize.Z);

            Point3d spaceOrigin = new Point3d(0, 0, 0);
            // The box depth follows depthRatio here even for the Identical projection.
            Point3d spaceSize   = new Point3d(20, 10, 20 * depthRatio);
            
            device.OutputRegion = new Rectangle((int)regionOrigin.X, (int)regionOrigin.Y, (int)regionSize.X, (int)regionSize.Y);
            RectangleF bounds = CalculateBounds(device2d, ref spaceOrigin, ref spaceSize);

            device.PopState();

            return new SizeF(
                Math.Max(0, bounds.Width)  + 12 * 2,
                Math.Max(0, bounds.Height) + 12 * 2
                );
        }

        #endregion
        #endregion

        #region Layout

        #region calc render region
        /// <summary>
        /// Finds regionSize and regionOrigin so that the projected chart, axis space included,
        /// fills bounds deflated by 12 pixels.
        /// </summary>
        private void CalculateRegion(Device device, RectangleF bounds)
        {
            // in the beginning based upon the client rectangle
            RectangleF clientRect = bounds;
            // deflate by 12 pixels
            clientRect.Inflate(-12, -12);

            Device2d device2d = device as Device2d;
            if(device2d == null)
                throw new InvalidOperationException("there's no code to calculate transformation for this kind of devices");

            device.PushState();

            // calculate input region based upon the size of the area
            regionSize = new Point3d(400, 400, 400 * (Projection != ProjectionType.Identical ? depthRatio : 0));
            // Five secant steps: each iteration measures the projected width at size S and S+10
            // and extrapolates linearly to the target width, and the same for height.
            for(int i = 0; i < 5; i++)
            {
                // we resize the graph rect to fit associated area
                Point3d sizeA = (Point3d)regionSize.Clone();
                Point3d originA = new Point3d(0, 0, 0);
                device.InputRegion = new Bar((int)sizeA.X, (int)sizeA.Y, (int)sizeA.Z);
                device.OutputRegion = new Rectangle(0, 0, (int)regionSize.X, (int)regionSize.Y);
                RectangleF rectA = CalculateBounds(device2d, ref originA, ref sizeA);

                // inflate input region and reobtain output region
                Point3d sizeB = (Point3d)regionSize.Clone();
                sizeB.X += 10;
                sizeB.Y += 10;
                // Depth follows the smaller front side, and is 0 under the Identical projection.
                sizeB.Z = Math.Min(sizeB.X, sizeB.Y) * (Projection != ProjectionType.Identical ? depthRatio : 0);
                    
                Point3d originB = new Point3d(0, 0, 0);
                device.InputRegion = new Bar((int)sizeB.X, (int)sizeB.Y, (int)sizeB.Z);
                device.OutputRegion = new Rectangle(0, 0, (int)sizeB.X, (int)sizeB.Y);
                RectangleF rectB = CalculateBounds(device2d, ref originB, ref sizeB);
                    
                // try to achieve inflation performed on step #3
                regionSize.X += ((clientRect.Width - rectA.Width) / (rectB.Width - rectA.Width + 0.001f)) * 10;
                regionSize.Y += ((clientRect.Height - rectA.Height) / (rectB.Height - rectA.Height + 0.001f)) * 10;
                regionSize.Z = Math.Min(regionSize.X, regionSize.Y) * (Projection != ProjectionType.Identical ? depthRatio : 0);
            }

            // make graph to be within the center of the client area
            device.InputRegion = new Bar((int)regionSize.X, (int)regionSize.Y, (int)regionSize.Z);

            // The origin is solved the same way: bounds are measured at output origin 50,50 and at
            // 60,60, and the shift is extrapolated so the projected left and top edges reach
            // clientRect.X and clientRect.Y.
            regionOrigin = new Point3d(50, 50, 0);

            Point3d inRegOrigin = (Point3d)regionSize.Clone();
            Point3d inRegSize   = new Point3d(0, 0, 0);
            
            device.OutputRegion = new Rectangle((int)regionOrigin.X, (int)regionOrigin.Y, (int)regionSize.X, (int)regionSize.Y);
            // Both measurements use a zero origin and a copy of regionSize as the box size.
            RectangleF rectA1 = CalculateBounds(device2d, ref inRegSize, ref inRegOrigin);

            inRegOrigin = (Point3d)regionSize.Clone();
            inRegSize   = new Point3d(0, 0, 0);
            
            device.OutputRegion = new Rectangle(10 + (int)regionOrigin.X, 10 + (int)regionOrigin.Y, (int)regionSize.X, (int)regionSize.Y);
            RectangleF rectB1 = CalculateBounds(device2d, ref inRegSize, ref inRegOrigin);
            
            regionOrigin.X += ((clientRect.X - rectA1.X) / (rectB1.X - rectA1.X + 0.001f)) * 10;
            regionOrigin.Y += ((clientRect.Y - rectA1.Y) / (rectB1.Y - rectA1.Y + 0.001f)) * 10;

            // Results are rounded to whole pixels after adding 0.5 because the device regions take
            // integers.
            regionOrigin.X = (float)Math.Round(regionOrigin.X + 0.5, 0);
            regionOrigin.Y = (float)Math.Round(regionOrigin.Y + 0.5, 0);
            regionSize.X = (float)Math.Round(regionSize.X + 0.5, 0);
            regionSize.Y = (float)Math.Round(regionSize.Y + 0.5, 0);
            regionSize.Z = (float)Math.Round(regionSize.Z + 0.5, 0);

            device.PopState();
        }
        #endregion
        #region Bounds


        // calculates graph's bounds resulted from specified view parameters
        private RectangleF CalculateBounds(Device2d device, ref Point3d spaceOrigin, ref Point3d spaceSize)
        {
            // A degenerate output region gives an empty rectangle, and the box is not enlarged.
            if(device.OutputRegion.Width <= 1 || device.OutputRegion.Height <= 1)
                return RectangleF.Empty;
                        
            ChartAxis axA;

            if(!hideWalls)
            {
                // In a left-hand world X and Y trade sides, so the axis that grows the X extent is
                // chosen by IsLeftHandWorld.
                axA = IsLeftHandWorld ? XAxis : YAxis;
                if(axA.Visible)
                {
                    // marker + font
                    spaceOrigin.X -= axA.RequiredSpace;
                    spaceSize.X   += axA.RequiredSpace;
                    spaceSize.Y   += GetTickSpace(axA);
                }

                axA = IsLeftHandWorld ? XAxisOpposite : YAxisOpposite;
                if(axA.Visible)
                {
                    // Opposite axes extend only the far side, so the origin stays where it is.
                    spaceSize.X += axA.RequiredSpace;
                    spaceSize.Y += GetTickSpace(axA);
                }
                axA = IsLeftHandWorld ? YAxis : XAxis;
                if(axA.Visible)
                {
                    spaceOrigin.Y -= axA.RequiredSpace;
                    spaceSize.Y   += axA.RequiredSpace;
                    spaceSize.X   += GetTickSpace(axA);
                }
                axA = IsLeftHandWorld ? YAxisOpposite : XAxisOpposite;
                if(axA.Visible)
                {
                    spaceSize.Y += axA.RequiredSpace;
                    spaceSize.X += GetTickSpace(axA);
                }

                // Only in a projected view does the base wall's grid line thickness add depth.
                if(Projection != ProjectionType.Identical ? BaseWall.Visible : false)
                {
                    spaceOrigin.Z -= BaseWall.GridLineWidth;
                    spaceSize.Z   += BaseWall.GridLineWidth;
                }
            }

            PointF[] front = new PointF[] {
                                              new PointF(spaceOrigin.X, spaceOrigin.Y), 
                                              new PointF(spaceOrigin.X + spaceSize.X, spaceOrigin.Y), 
                                              new PointF(spaceOrigin.X + spaceSize.X, spaceOrigin.Y + spaceSize.Y), 
                                              new PointF(spaceOrigin.X, spaceOrigin.Y + spaceSize.Y) };
            PointF[] back = front.Clone() as PointF[];

            // The front face lies on the plane at z = spaceOrigin.Z and the back face at the far
            // depth; both are transformed into device points.
            device.SetPlane(new Point3d(0, 0, spaceOrigin.Z), ChartAxis.XAxisVector, ChartAxis.YAxisVector);
            device.GetPlaneTransform().TransformPoints(front);

            device.SetPlane(new Point3d(0, 0, spaceOrigin.Z + spaceSize.Z), ChartAxis.XAxisVector, ChartAxis.YAxisVector);
            device.GetPlaneTransform().TransformPoints(back);

            PointF[] points = new PointF[8];
            front.CopyTo(points, 0);
            back.CopyTo(points, 4);

            float minX, minY, maxX, maxY;
            minX = float.MaxValue;
            maxX = float.MinValue;
            minY = float.MaxValue;
            maxY = float.MinValue;
            foreach(PointF p in points)
            {
                minX = Math.Min(minX, p.X);
                maxX = Math.Max(maxX, p.X);
                minY = Math.Min(minY, p.Y);
                maxY = Math.Max(maxY, p.Y);
            }

            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Room for the tick marks of a primary axis: 3 × max(weight, 2) × 1.9, so a weight of 1
        /// gives 11.4; non-primary axes get 0.
        /// </summary>
        private float GetTickSpace(ChartAxis axis)
        {
            float result = 0;
            if(axis.IsPrimary)
                result = 3 * Math.Max(axis.AxisLine.Weight, 2); 
            return result * 1.9f;
        }

        #endregion
        #region drawing

        protected override void draw(Device device)
        {
            // Drawing order: view settings, region fitting, axis sizing, walls for which
            // IsWallFacingObserver is true, series, remaining walls, then the main axes.
            base.draw (device);

            device.PushState();

            try
            {
                ApplyViewSettings(device);
                CalculateRegion(device, m_boundRect);

                // A region size over 10000 raises a ChartException, which the catch below absorbs,
                // so the chart simply draws nothing more.
                if(regionSize.X > 10000 || regionSize.Y > 10000 || regionSize.Z > 10000)
                    throw new ChartException("calcTransformation failed");

                // calculate line length
                float w = regionSize.X, h = regionSize.Y;
                // swap X and Y lengths for a left-hand world
                if(isLeftHandWorld)
                {
                    float tmpf = h;
                    h = w;
                    w = tmpf;
                }
                xAxis.SetOffsets(0, w);
                yAxis.SetOffsets(0, h);
                xAxisOpposite.SetOffsets(0, w);
                yAxisOpposite.SetOffsets(0, h);
                zAxis.SetOffsets(0, regionSize.Z);
                
                xAxis.Prepare(device);
                yAxis.Prepare(device);
                zAxis.Prepare(device);
                xAxisOpposite.Prepare(device);
                yAxisOpposite.Prepare(device);

                // Axes of 20 units or less abort drawing through a ChartException.
                if(!(yAxis.Length > 20 && xAxis.Length > 20))
                    throw new ChartException("draw chart, NaN (axes)");     // smth wrong with block size

                // The crossing point found in Prepare is converted from a data value to a world
                // position on the other axis.
                if(xAxis.UseAlternateOffset)
                    xAxis.AlternateOffset = yAxis.ToWorldFromValue(xAxis.Spacing);
                if(yAxis.UseAlternateOffset)
                    yAxis.AlternateOffset = xAxis.ToWorldFromValue(yAxis.Spacing);

                device.InputRegion = new Bar((int)regionSize.X, (int)regionSize.Y, (int)regionSize.Z);
                device.OutputRegion = new Rectangle((int)regionOrigin.X, (int)regionOrigin.Y, (int)regionSize.X, (int)regionSize.Y);

                // draw base
                if(!hideWalls)
                {
                    // Overlays are attached to the walls only for this first pass and detached
                    // afterwards, so the second pass renders the walls without wallLines.
                    sideWall.wallLines = baseWall.wallLines = backWall.wallLines = overlays;
                    // A base wall drawn in this pass brings the two opposite axes along with it.
                    if(IsWallFacingObserver(device, baseWall))
                    {
                        baseWall.Render(device);
                        DrawAxis(device, xAxisOpposite, yAxis, true);
                        DrawAxis(device, yAxisOpposite, xAxis, true);
                    }
                    if(IsWallFacingObserver(device, backWall))
                    {
                        backWall.Render(device);
                    }
                    if(IsWallFacingObserver(device, sideWall))
                    {
                        sideWall.Render(device);
                    }
                    sideWall.wallLines = baseWall.wallLines = backWall.wallLines = null;
                }

                // draw area
                RectangleF clipBounds = m_boundRect;
                clipBounds.Inflate(-12, -12);
                device.SetClip(clipBounds);

                // get all series and sort them by the axis order
                ArrayList series = new ArrayList();
                foreach(ChartLayer s in layers)
                {
                    if(s.Visible)
                        series.Add(s);
                }
                // Visible series are sorted before drawing so that their depth slices are laid out
                // in order.
                series.Sort(new ChartLayer.LayerComparer(true));
                
                // draw series
                {
                    // Each series receives the depth gap since the previous one: ZDepth values 10
                    // and 30 give slices of 10 and 20.
                    float offset = 0;
                    foreach(ChartLayer s in series)
                    {
                        s.Draw(device, s.ZDepth - offset, regionSize.Z);
                        offset = s.ZDepth;
                    }
                }

                clipBounds = m_boundRect;
                device.SetClip(clipBounds);

                if(!hideWalls)
                {
                    // The same test, negated, picks the walls not drawn before the series.
                    if(!IsWallFacingObserver(device, baseWall))
                    {
                        baseWall.Render(device);
                        DrawAxis(device, xAxisOpposite, yAxis, true);
                        DrawAxis(device, yAxisOpposite, xAxis, true);
                    }
                    if(!IsWallFacingObserver(device, backWall))
                    {
                        backWall.Render(device);
                    }
                    if(!IsWallFacingObserver(device, sideWall))
                    {
                        sideWall.Render(device);
                    }
                }

                DrawAxis(device, xAxis, yAxis, false);
                DrawAxis(device, yAxis, xAxis, false);
            }
            catch(Exception ex)
            {
                // ChartException ends drawing quietly; any other exception is thrown again.
                if(!(ex is ChartException))
                    throw ex;
            }
            finally
            {
                // Runs on every path so that the clip and the pushed device state never leak to
                // the next element.
                device.SetClip(RectangleF.Empty);
                device.PopState();
            }
        }

        /// <summary>
        /// Renders one axis on a plane anchored at a wall edge; with invertInsideValue, Reversed is
        /// flipped for this call only and put back afterwards.
        /// </summary>
        private void DrawAxis(Device device, ChartAxis axis, ChartAxis adjacentAxis, bool invertInsideValue)
        {
            if(hideWalls)
                return;
            if(axis == null || adjacentAxis == null)
                return;

            if(invertInsideValue)
                axis.Reversed = !axis.Reversed;

            bool isMainAxis = (axis != xAxisOpposite) && (axis != yAxisOpposite);

            // Main axes lie on the plane at full depth; an opposite axis lies at the far Y edge
            // when it is the X opposite in a right-hand world (true ^ false), otherwise at the far
            // X edge, and the two cases swap in a left-hand world.
            Point3d axisPoint = isMainAxis ? ChartAxis.ZAxisVector * regionSize.Z : (axis == xAxisOpposite ^ isLeftHandWorld) ? ChartAxis.YAxisVector * regionSize.Y : ChartAxis.XAxisVector * regionSize.X;

            // The second plane vector points along the adjacent axis when the axis is reversed and
            // against it otherwise.
            device.SetPlane(axisPoint, axis.AxisVector, axis.Reversed ? adjacentAxis.AxisVector : - adjacentAxis.AxisVector);
            axis.Render(device);
            
            if(invertInsideValue)
                axis.Reversed = !axis.Reversed;
        }

        /// <summary>
        /// Determines whether the wall faces the observer
        /// </summary>
        public static bool IsWallFacingObserver(Device device, Wall wall)
        {
            // A wall's orientation is taken from the two axis vectors that span it.
            return device.IsPlaneOrientedToObserver(wall.FirstAxis.AxisVector, wall.SecondAxis.AxisVector);
        }

        #endregion

        public override float ElasticityX
        {
            get
            {
                return 1;
            }
        }
        public override float ElasticityY
        {
            get
            {
                // ElasticityY evaluates to 2, twice ElasticityX.
                return 1 + 1;
            }
        }

        /// <summary>
        /// Per-axis scratch data: Points holds each data source once, and AxisSeriesMap maps an
        /// index in Points to the ChartLayer that owns it.
        /// </summary>
        class AxisData
        {
            public DataSourceCollection Points = new DataSourceCollection();
            public Hashtable AxisSeriesMap = new Hashtable();
        }
        #endregion
    }
	
	/// <summary>
	/// Chart element with a fixed elasticity.
	/// </summary>
	internal class ElasticElement : ChartElement
	{
        private float elasticityX, elasticityY;

        #region Constructor
        public ElasticElement()
            : this(1)
        {
        }

        public ElasticElement(float elasticity)
        {
            // Both directions share the one value passed in; the parameterless constructor passes
            // 1.
            elasticityX = elasticityY = elasticity;
        }
        #endregion


        #region coefficient of resistive force
        /// <summary>
        /// Coefficient of resistive force in X axis direction
        /// </summary>
        public override float ElasticityX
        {
            get
            {
                return elasticityX;
            }
        }
        /// <summary>
        /// Coefficient of resistive force in Y axis direction
        /// </summary>
        public override float ElasticityY
        {
            get
            {
                return elasticityY;
            }
        }
        #endregion

        public override SizeF PreferredSize
        {
            get
            {
                // An empty preferred size leaves the space this element gets to its elasticity.
                return SizeF.Empty;
            }
        }
	}
}
