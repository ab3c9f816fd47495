/*
 * Draws one wall of a 3D chart, spanned by two primary axes. First comes the backdrop, drawn
 * either as a box with depth or as a flat rectangle, and tick strips along the box's visible
 * edges. If the wall faces the observer, it then draws wall lines meant to go below the ticks,
 * tick strips for both axes and any grid axes, and finally wall lines meant to go on top. Each
 * draw call sets the device plane before drawing in that plane's coordinates. The axis setters
 * reject non-primary axes.
 */
using System;
using System.Drawing;
using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;
using Charting;


namespace Charting2
{
	/// <summary>
	/// ¬ыполн€ет отображение стен 3d-графика.
	/// </summary>
	internal class Wall : CoreItem
	{
		public CoreBackdrop Grid
		{
			get {return grid;}
			set {grid = value;}
		}

		public ChartAxis FirstAxis
		{
			get {return firstAxis;}
			set
			{
				// A null value throws here, so the constructor needs two non-null axes, while the
				// grid axis setters accept null.
				if(!value.IsPrimary)
					throw new System.ArgumentException("Wall.Axis should be primary axis");

				firstAxis = value;
			}
		}

		public ChartAxis SecondAxis
		{
			get {return secondAxis;}
			set
			{
				if(!value.IsPrimary)
					throw new System.ArgumentException("Wall.Axis should be primary axis");

				secondAxis = value;
			}
		}
		/// <summary>
		/// Null or empty means no wall lines are drawn; lines are used only if their innermost axis
		/// is one of this wall's two axes.
		/// </summary>
		internal WallLineCollection	wallLines = null;

		public ChartAxis FirstGridAxis
		{
			get {return firstGridAxis;}
			set 
			{
				if(value != null && !value.IsPrimary)
					throw new System.ArgumentException("Wall.Axis should be primary axis");

				firstGridAxis = value;
			}
		}

		public ChartAxis SecondGridAxis
		{
			get {return secondGridAxis;}
			set 
			{
				if(value != null && !value.IsPrimary)
					throw new System.ArgumentException("Wall.Axis should be primary axis");

				secondGridAxis = value;
			}
		}


		/// <summary>
		/// ѕолучает или устанавливает толщину 3d-плоскости графика.
		/// </summary>
		public float GridLineWidth
		{
			// This value is the backdrop box depth and the length of the edge tick strips; 0 or
			// less gives a flat wall.
			get {return thickness;}
			set {thickness = value;}
		}

		private ChartAxis	firstAxis = null;
		private ChartAxis	secondAxis = null;
		private ChartAxis	firstGridAxis = null;
		private ChartAxis	secondGridAxis = null;
		private float	thickness = 10f;
		private CoreBackdrop	grid = null;

		public Wall(ChartAxis axis1, ChartAxis axis2)
		{
			FirstAxis = axis1;
			SecondAxis = axis2;
		}


		public override void Prepare(Device device)
		{
		}

		protected override void draw(Device device)
		{
			if(!Visible)
				return;

			Point3d	normalDirection = firstAxis.AxisVector ^ secondAxis.AxisVector;
			if(device.IsLeftHandWorld)
				normalDirection = -normalDirection;


			// ≈сли плоскость направлена вдоль координаты Z, то вывод стен не делаем.
			bool	slopeInRectangle = (normalDirection.Z != 0 || device.Projection != ProjectionType.Identical);


			// The scope registers the backdrop and edge strips with this wall's mouse handler; the
			// later grid lines and tick strips are outside it.
			using(new ChartUtilities.DrawScope(this, device))
			{
				if(grid != null)
					grid.Backdrop.IsInvertedY = true;

				// The axes are scaled by their lengths, so the unit rectangle (0, 0, 1, 1) below
				// covers the whole wall.
				device.SetPlane(ChartAxis.OriginVector, firstAxis.AxisVector * firstAxis.Length, secondAxis.AxisVector * secondAxis.Length);


				float slope = 0f;
				if(grid != null)
				{
					Shape	shape = null;
					// A box is used only for positive thickness under a non-identical projection.
					// Under orthogonal projection, when the axes' ^ product dotted with the Z axis
					// is non-zero, the depth is divided by 1 + sqrt(DX² + DY²); for example, DX 3
					// and DY 4 turn 10 into 10 / 6 ≈ 1.67. Otherwise a flat rectangle is drawn
					// only when slopeInRectangle holds.
					if(thickness > 0 && device.Projection != ProjectionType.Identical)
					{
						BackdropBox	slopingBkShape = new BackdropBox(null, grid.Backdrop, new RectangleF(0, 0, 1, 1));
						slope = this.thickness;
						
						bool	isPlaneDirectionScalar = ((this.firstAxis.AxisVector ^ this.secondAxis.AxisVector) * ChartAxis.ZAxisVector != 0);
						
						if(device.Projection == ProjectionType.Orthogonal)
						{
							if(isPlaneDirectionScalar)
								slope /= 1.0f + (float)Math.Sqrt(device.DX * device.DX + device.DY * device.DY);
						}
						slopingBkShape.Depth = slope;
						shape = slopingBkShape;
					}
					else if(slopeInRectangle)
						shape = new DataDynamics.SharpGraph.Graphics.Shapes.Rectangle(null, grid.Backdrop, new RectangleF(0, 0, 1, 1));

					if(shape != null)
						shape.Draw(device);
				}
			

				// slope is positive only when the box path ran, so the edge strips are drawn only
				// for walls with depth, and only on the edges IsPlaneOrientedToObserver reports as
				// facing the viewer.
				if(slope > 0 && device.Projection != ProjectionType.Identical)
				{
					Point3d	normal2 = this.secondAxis.AxisVector ^ this.firstAxis.AxisVector;
					if(device.IsLeftHandWorld)
						normal2 = -normal2;

					if(device.IsPlaneOrientedToObserver(this.secondAxis.AxisVector, -normal2))
					{
						device.SetPlane(this.firstAxis.AxisVector * this.firstAxis.Length, this.secondAxis.AxisVector, normal2);
						drawWall(device, this.secondAxis, slope, true);
					}

					if(device.IsPlaneOrientedToObserver(this.firstAxis.AxisVector, normal2))
					{
						device.SetPlane(this.secondAxis.AxisVector * this.secondAxis.Length, this.firstAxis.AxisVector, normal2);
						drawWall(device, this.firstAxis, slope, true);
					}
				}
			}


			// Walls that fail slopeInRectangle or do not face the observer stop here, after the
			// backdrop, without grid lines or tick strips.
			if(!slopeInRectangle || !Chart3dView.IsWallFacingObserver(device, this))
				return;

			// Unlike the backdrop plane, this one uses unscaled axis vectors, so the grid code
			// below works in world units along each axis.
			device.SetPlane(ChartAxis.OriginVector, this.firstAxis.AxisVector, this.secondAxis.AxisVector);
			drawGridLines(device, false);

			if(this.firstAxis != null && this.secondAxis != null)
			{
				// Strips along the first axis use the second axis's EndOffset as their length, and
				// the reverse for the second axis; the grid axes reuse the same lengths.
				drawWall(device, this.firstAxis, this.secondAxis.EndOffset, true);

				if(this.firstGridAxis != null)
					drawWall(device, this.firstGridAxis, this.secondAxis.EndOffset, true);

				drawWall(device, this.secondAxis, this.firstAxis.EndOffset, false);

				if(this.secondGridAxis != null)
					drawWall(device, this.secondGridAxis, this.firstAxis.EndOffset, false);
			}

			drawGridLines(device, true);
		}

		/// <summary>
		/// Called twice per wall, with false before the tick strips and true after them, so each
		/// WallLine draws once, in the pass matching its DrawsOnTop.
		/// </summary>
		private void drawGridLines(Device device, bool drawOnTopOfGrid)
		{
			if(wallLines == null || wallLines.Count == 0)
				return;

			foreach(WallLine gridV in wallLines)
			{
				if((Object)gridV.innermostAxis != (Object)firstAxis && (Object)gridV.innermostAxis != (Object)secondAxis)
					continue;

				if(drawOnTopOfGrid != gridV.DrawsOnTop)
					continue;

				// Lines span the other wall axis. When a line names child axes, only those whose
				// PlacementAxis chain ends at that other axis are used, and each gets its own
				// rectangle.
				ChartAxis	anotherAxis = ((Object)gridV.innermostAxis == (Object)firstAxis ? secondAxis : firstAxis);
				ChartAxisCollection	anotherAxisList = new ChartAxisCollection();
				if(gridV.ChildAxes.Count > 0)
				{
					foreach(ChartAxis axis in gridV.ChildAxes)
					{
						ChartAxis	axisi = axis;
						while(axisi.PlacementAxis != null)
							axisi = axisi.PlacementAxis;

						if((Object)axisi == (Object)anotherAxis)
							anotherAxisList.Add(axis);
					}
				}
				else
					anotherAxisList.Add(anotherAxis);


				// StartValue and EndValue may come in either order; world positions 40 and 10 give
				// a start of 10 and a width of 30. A NaN position skips the line.
				float	minSlopeX = gridV.TargetAxis.ToWorldFromValue(gridV.StartValue);
				float	maxSlopeX = gridV.TargetAxis.ToWorldFromValue(gridV.EndValue);
				float	dSlopeX = Math.Min(minSlopeX, maxSlopeX);
				float	widthX = Math.Abs(maxSlopeX - minSlopeX);

				if(float.IsNaN(dSlopeX) || float.IsNaN(widthX))
					continue;

				using(new ChartUtilities.DrawScope(gridV, device))
				{
					foreach(ChartAxis axis in anotherAxisList)
					{
						RectangleF	rect = RectangleF.Empty;
						// Lines whose innermost axis is the first axis run along the second
						// coordinate, with the target range on X; otherwise X and Y swap.
						if((Object)gridV.innermostAxis == (Object)firstAxis)
							rect = new RectangleF(dSlopeX, axis.StartOffset, widthX, axis.Length);
						else
							rect = new RectangleF(axis.StartOffset, dSlopeX, axis.Length, widthX);

						gridV.SetBoundRect(device, rect);
						gridV.Render(device);
					}
				}
			}
		}

		/// <summary>
		/// An invisible axis skips its child axes too. Children are drawn before the parent, and
		/// minor ticks before major ones, so major strips land on top.
		/// </summary>
		private void drawWall(Device device, ChartAxis axis, float gridLineWidth, bool isAxis1)
		{
			if(!axis.Visible)
				return;

			if(axis.ChildAxes != null)
			{
				foreach(ChartAxis axis0 in axis.ChildAxes)
					drawWall(device, axis0, gridLineWidth, isAxis1);
			}

			drawGridStrips(device, axis.MinorTicks, axis, gridLineWidth, isAxis1);
			drawGridStrips(device, axis.MajorTicks, axis, gridLineWidth, isAxis1);
		}

		private void drawGridStrips(Device device, AxisTick tick, ChartAxis axis, float gridLineWidth, bool isAxis1)
		{
			// Hidden ticks, a non-positive interval, a zero weight, a None style or a transparent
			// colour draw nothing; the positive interval also guarantees the loop below advances.
			if(!tick.Visible || tick.Interval <= 0 || tick.TickLine.Weight <= 0 || tick.TickLine.Style == DataDynamics.SharpGraph.Graphics.LineStyle.None || tick.TickLine.Color == Color.Transparent)
				return;


			DataDynamics.SharpGraph.Graphics.Shapes.Line	line = new DataDynamics.SharpGraph.Graphics.Shapes.Line(tick.TickLine, PointF.Empty, PointF.Empty);
			if(line == null || line.Style == null)
				return;

			int	f1;
			double	sTickValue;

			axis.GetFirstTick(tick, out sTickValue, out f1);

			// Starting at float.MinValue makes the first tick always draw. Positions are rounded
			// to whole units, and a tick less than 2 units from the last drawn one is skipped; for
			// example, 100.0 then 101.4 rounds to 101 and is dropped.
			float	previousX = float.MinValue;

			while(sTickValue <= axis.ActualMax)
			{
				float	currentX = (float)Math.Round(axis.ToWorldFromValue(sTickValue), 0);
				if(Math.Abs(currentX - previousX) < 2)
				{
					sTickValue += tick.Interval;
					continue;
				}

				previousX = currentX;

				// First-axis strips run from 0 to gridLineWidth along the plane's second
				// coordinate, and second-axis strips along its first coordinate.
				if(isAxis1)
				{
					line.StartPoint = new PointF(currentX, 0);
					line.EndPoint = new PointF(currentX, gridLineWidth);
				}
				else
				{
					line.StartPoint = new PointF(0, currentX);
					line.EndPoint = new PointF(gridLineWidth, currentX);
				}
				device.Draw(line);

				sTickValue += tick.Interval;
			}
		}


		/// <summary>
		/// Uses the same unscaled plane as the grid pass in draw.
		/// </summary>
		protected override void PreparePlaneSettings(Device device)
		{
			device.SetPlane(ChartAxis.OriginVector, firstAxis.AxisVector, secondAxis.AxisVector);
		}
	}
}
