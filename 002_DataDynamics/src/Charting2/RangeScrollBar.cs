/*
 * Draws a horizontal scroll bar over a numeric range and changes a viewed window within it. The
 * range is held as lowestValue..highestValue. The window is Position with width VisibleSpan, kept
 * inside the range by ClampPosition and ExecuteCommand. Draw lays out arrow buttons, a thumb sized
 * and placed in proportion to the window, and track areas either side of it. Each part is passed
 * to RegisteredDrawEnd with its own nested mouse handler, so a click on it calls back into the
 * bar. Step clicks, page clicks and thumb drags all change Position, and every real change raises
 * PositionChanged.
 */
using System;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Windows;
using Shapes = DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting2
{
	internal class RangeScrollBar
	{
		internal delegate void PositionChangedHandler(object source, PositionChangedEventArgs e);

		/// <summary>
		/// Ordered by SetRange so lowestValue is never above highestValue.
		/// </summary>
		private double lowestValue = 0.0;
		private double highestValue = 0.0;

		private double position = 0.0;
		private double size = 0.0;

		/// <summary>
		/// Step used by arrow commands and as the grid Position snaps to; 0 disables snapping.
		/// </summary>
		private double smallStep = 0.0;

		private bool isVisible = false;
		/// <summary>
		/// Backs Enabled. When false, commands are ignored, ClampPosition shows the whole range,
		/// and Visible reports false.
		/// </summary>
		private bool isNecessary = false;

		/// <summary>
		/// Backs TrackColor, used to fill the track areas beside the thumb.
		/// </summary>
		private Color backgroundColor = Color.FromKnownColor(KnownColor.ControlDark);
		/// <summary>
		/// Backs ThumbColor, the fill of every button drawn by drawButton.
		/// </summary>
		private Color frameColor = Color.FromKnownColor(KnownColor.Control);
		/// <summary>
		/// Backs BorderColor, used for button outlines, grip marks, arrows and track outlines.
		/// </summary>
		private Color hintColor = Color.FromKnownColor(KnownColor.WindowFrame);

		/// <summary>
		/// Side length of the square arrow buttons and height of the thumb.
		/// </summary>
		private int buttonSize = 10;

		#region Button Classes

		/// <summary>
		/// Values are tested as bit flags in ExecuteCommand: the PageBack bit picks the page width
		/// as the step, and the StepForward bit picks the direction.
		/// </summary>
		internal enum ScrollCommand
		{
			/// <summary>
			/// Move position one step back
			/// </summary>
			StepBack = 0, 

			/// <summary>
			/// Move position one step forward
			/// </summary>
			StepForward = 1, 

			/// <summary>
			/// Decrease method for position
			/// </summary>
			Back = StepBack, 

			/// <summary>
			/// Move position by a whole page
			/// </summary>
			PageBack = 2
		}

		internal enum GripStyle
		{
			Bar = 0, 
			Grip = 1, 
			LeftArrow = 2, 
			RightArrow = 3
		}

		/// <summary>
		/// Handlers only need to supply OnMouseDown; every other mouse callback is a no-op unless
		/// overridden.
		/// </summary>
		private abstract class ScrollerMouseHandler : IMouseHandler
		{
			protected RangeScrollBar owner;

			/// <summary>
			/// Hidden so every handler is built with an owner to call back into.
			/// </summary>
			private ScrollerMouseHandler() {}

			public ScrollerMouseHandler(RangeScrollBar parent)
			{
				this.owner = parent;
			}

			#region IMouseHandler Members

			public virtual void OnMouseMove(GraphMouseEventArgs e) {}

			public void OnMouseEnter(GraphMouseEventArgs e) {}

			public void OnMouseHover(GraphMouseEventArgs e) {}

			public void OnMouseLeave(GraphMouseEventArgs e) {}

			public abstract void OnMouseDown(GraphMouseEventArgs e);

			public virtual void OnMouseUp(GraphMouseEventArgs e) {}

			public void OnMouseWheel(GraphMouseEventArgs e) {}

			#endregion
		}

		private class StepBackCommandHandler : ScrollerMouseHandler
		{
			public StepBackCommandHandler(RangeScrollBar parent) : base(parent) {}

			public override void OnMouseDown(GraphMouseEventArgs e)
			{
				owner.ExecuteCommand(ScrollCommand.StepBack);
			}
		}

		private class StepForwardCommandHandler : ScrollerMouseHandler
		{
			public StepForwardCommandHandler(RangeScrollBar parent) : base(parent) {}

			public override void OnMouseDown(GraphMouseEventArgs e)
			{
				owner.ExecuteCommand(ScrollCommand.StepForward);
			}
		}

		private class PageBackCommandHandler : ScrollerMouseHandler
		{
			public PageBackCommandHandler(RangeScrollBar parent) : base(parent) {}

			public override void OnMouseDown(GraphMouseEventArgs e)
			{
				owner.ExecuteCommand(ScrollCommand.PageBack);
			}
		}

		private class PageForwardCommandHandler : ScrollerMouseHandler
		{
			public PageForwardCommandHandler(RangeScrollBar parent) : base(parent) {}

			public override void OnMouseDown(GraphMouseEventArgs e)
			{
				// PageBack | StepForward gives 3, which ExecuteCommand reads as a page-sized move
				// forward.
				owner.ExecuteCommand(ScrollCommand.PageBack | ScrollCommand.StepForward);
			}
		}

		private class ThumbDragHandler : ScrollerMouseHandler
		{
			/// <summary>
			/// Set by a left-button press and cleared on release or on another button, so only a
			/// left-button drag moves the thumb.
			/// </summary>
			private bool dragMode = false;

			public ThumbDragHandler(RangeScrollBar parent) : base(parent) {}

			public override void OnMouseDown(GraphMouseEventArgs e)
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					dragMode = true;
				}
				else
				{
					dragMode = false;
				}
			}

			public override void OnMouseMove(GraphMouseEventArgs e)
			{
				if (dragMode)
				{
					double userPosition = e.UserX - owner.Position;

					// Maps the pointer x to a new start so the thumb stays centred under it, then
					// clamps it to the range.
					double newPosition = userPosition * (owner.highestValue - owner.lowestValue) / owner.VisibleSpan + owner.lowestValue - owner.VisibleSpan / 2.0;
					// With range 0..100 and VisibleSpan 20, the start is held within 0..80 so the
					// window never runs past either end.
					newPosition = Math.Max(owner.lowestValue, Math.Min(owner.highestValue - owner.VisibleSpan, newPosition));

					// IEEERemainder returns the signed distance to the nearest SmallStep multiple:
					// from lowest 0 with step 2, 5.3 gives -0.7, and subtracting it moves the
					// start to 6.
					double compenstation = owner.SmallStep > 0.0 ? Math.IEEERemainder(newPosition - owner.lowestValue, owner.SmallStep) : 0.0;
					if (compenstation > owner.SmallStep / 2.0)
					{
						newPosition += owner.SmallStep;
					}
					newPosition -= compenstation;

					// Skipping equal values avoids a redundant assignment on every mouse move.
					if (owner.Position != newPosition)
					{
						// this will raise the PositionChanged event
						owner.Position = newPosition;
					}
				}
			}

			public override void OnMouseUp(GraphMouseEventArgs e)
			{
				dragMode = false;
			}
		}

		#endregion Button Classes

		#region Properties

		public double Position
		{
			get
			{
				return position;
			}
			set
			{
				// NaN never equals itself, so the second test stops NaN-to-NaN assignments from
				// counting as a change.
				bool changed = (position != value) && !(Double.IsNaN(position) && Double.IsNaN(value));
				
				position = value;

				// The event fires after the field is updated and carries the new value.
				if (changed && PositionChanged != null)
				{
					// Raise PositionChanged event
					PositionChanged(this, new PositionChangedEventArgs(Position));
				}
			}
		}

		public double VisibleSpan
		{
			get
			{
				return size;
			}
			set
			{
				// Stored as a magnitude, so a negative width becomes positive.
				size = Math.Abs(value);
			}
		}

		public double EndPosition
		{
			get
			{
				return position + size;
			}
		}

		public double SmallStep
		{
			get
			{
				return smallStep;
			}
			set
			{
				smallStep = Math.Abs(value);
			}
		}

		public bool Visible
		{
			get
			{
				// The bar is hidden when it is switched off, when Enabled is false, or when
				// ButtonSize is 0.
				return isVisible && isNecessary && ButtonSize > 0;
			}
			set
			{
				isVisible = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return isNecessary;
			}
			set
			{
				isNecessary = value;
			}
		}

		public Color TrackColor
		{
			get
			{
				return backgroundColor;
			}
			set
			{
				backgroundColor = value;
			}
		}

		public Color ThumbColor
		{
			get
			{
				return frameColor;
			}
			set
			{
				frameColor = value;
			}
		}

		public Color BorderColor
		{
			get
			{
				return hintColor;
			}
			set
			{
				hintColor = value;
			}
		}

		public int ButtonSize
		{
			get
			{
				return buttonSize;
			}
			set
			{
				// Negative sizes become 0, which hides the bar through Visible.
				buttonSize = Math.Max(0, value);
			}
		}

		#endregion Properties

		#region Events

		internal class PositionChangedEventArgs : EventArgs
		{
			private double newPosition;

			private PositionChangedEventArgs() {}

			internal PositionChangedEventArgs(double newPosition)
			{
				this.newPosition = newPosition;
			}

			public double NewPosition
			{
				get
				{
					return newPosition;
				}
			}
		}

		public event PositionChangedHandler PositionChanged;

		#endregion Events

		private StepBackCommandHandler btnPositionDecrase;
		private StepForwardCommandHandler btnPositionIncrease;
		private PageBackCommandHandler btnZoomIn;
		private PageForwardCommandHandler btnZoomOut;
		private ThumbDragHandler btnMainFilter;

		public RangeScrollBar()
		{
			// One handler per clickable part, made once and passed to RegisteredDrawEnd on every
			// Draw.
			btnPositionDecrase = new StepBackCommandHandler(this);
			btnPositionIncrease = new StepForwardCommandHandler(this);
			btnZoomIn = new PageBackCommandHandler(this);
			btnZoomOut = new PageForwardCommandHandler(this);
			btnMainFilter = new ThumbDragHandler(this);
		}

		public void Draw(Device device, RectangleF rect, IPointMapper coordReverser)
		{
			// The negated tests also reject NaN sizes.
			if (!(rect.Width > 0) || !(rect.Height > 0) || !Visible)
			{
				return;
			}

			Line transLine = new Line(hintColor, 1);
			Backdrop transBackdrop = new Backdrop(backgroundColor);

			RectangleF buttonRect;

			// Draw 'Decrase' and 'Increase' buttons
			if (rect.Width > ButtonSize * 3)
			{
				buttonRect = rect;
				buttonRect.Width = buttonRect.Height = ButtonSize;
				device.RegisteredDrawStart();
				this.drawButton(device, buttonRect, GripStyle.LeftArrow);
				device.RegisteredDrawEnd(btnPositionDecrase);

				buttonRect.X = rect.Right - buttonRect.Width;
				device.RegisteredDrawStart();
				this.drawButton(device, buttonRect, GripStyle.RightArrow);
				device.RegisteredDrawEnd(btnPositionIncrease);

				// Adjust rect
				rect.Width -= ButtonSize * 2;
				rect.X += ButtonSize;
			}

			// Draw center button
			double totalSize = Math.Max(0.0, Math.Abs(lowestValue - highestValue));
			// An empty range (lowest equals highest) gets no thumb or track areas, which also
			// avoids dividing by zero.
			if (totalSize > 0.0)
			{
				buttonRect = rect;
				// With range 0..100, VisibleSpan 25, Position 50 and an 80-wide track, the thumb
				// is 20 wide and starts 40 in.
				buttonRect.Width = rect.Width * (float)(VisibleSpan / totalSize);
				buttonRect.X += rect.Width * (float)((Position - lowestValue) / totalSize);
				buttonRect.Height = ButtonSize;
				device.RegisteredDrawStart();
				this.drawButton(device, buttonRect, GripStyle.Grip);
				// The thumb handler also gets coordReverser.
				device.RegisteredDrawEnd(btnMainFilter, new DrawParams(-1, coordReverser));

				// The track left of the thumb pages back when clicked and the track right of it
				// pages forward; an end is drawn only when there is a gap there.
				if (buttonRect.X > rect.X)
				{
					Shapes.Rectangle shadowLeft = new Shapes.Rectangle(transLine, transBackdrop, 
						rect.X, rect.Y, buttonRect.X - rect.X, rect.Height);
					device.RegisteredDrawStart();
					device.Draw(shadowLeft);
					device.RegisteredDrawEnd(btnZoomIn);
				}
				if (buttonRect.Right < rect.Right)
				{
					Shapes.Rectangle shadowRight = new Shapes.Rectangle(transLine, transBackdrop, 
						buttonRect.Right, rect.Y, rect.Right - buttonRect.Right, rect.Height);
					device.RegisteredDrawStart();
					device.Draw(shadowRight);
					device.RegisteredDrawEnd(btnZoomOut);
				}
			}
		}

		private void drawButton(Device device, RectangleF rect, GripStyle type)
		{
			Line transLine = new Line(BorderColor, 1);

			Shapes.Rectangle btnRect = new Shapes.Rectangle(transLine, new Backdrop(ThumbColor), 
				rect.X, rect.Y, rect.Width, rect.Height);

			device.Draw(btnRect);

			// The guard tests the buttonSize field, not this rect, so a thumb narrower than 7
			// still gets grip marks when buttonSize is larger.
			if (buttonSize <= 6)
			{
				return;
			}

			switch (type)
			{
				case GripStyle.Bar:
				{
					Shapes.Line leftLine = new Shapes.Line(transLine, 
						new PointF(rect.X + 3, rect.Y + rect.Height / 2), 
						new PointF(rect.Right - 3, rect.Y + rect.Height / 2));

					device.Draw(leftLine);
				}
					break;
				case GripStyle.Grip:
				{
					Shapes.Line dragLine = new Shapes.Line(transLine, PointF.Empty, PointF.Empty);
					// Three vertical marks 3 units apart, centred on the button and inset 3 from
					// top and bottom.
					for (int i = 0; i < 3; i++)
					{
						dragLine.StartPoint = new PointF(rect.X + rect.Width / 2 + 3 * (i - 1), rect.Y + 3);
						dragLine.EndPoint = new PointF(rect.X + rect.Width / 2 + 3 * (i - 1), rect.Bottom - 3);
						device.Draw(dragLine);
					}
				}
					break;
				case GripStyle.LeftArrow:
				{
					// Arrow half-width from the button width: 10 gives floor(floor(3)/2) = 1, and
					// 20 gives floor(8/2) = 4; the arrow is twice as tall as it is wide.
					float arrowSize = (float)Math.Floor(Math.Floor((rect.Width - 4) / 2f) / 2);
					PointF[] arrowPoints = new PointF[3];
					// The open ends sit on the right and the tip on the left, so it points left.
					arrowPoints[0] = new PointF(rect.X + rect.Width / 2 + arrowSize, rect.Y + rect.Height / 2 - 2 * arrowSize);
					arrowPoints[1] = new PointF(rect.X + rect.Width / 2 - arrowSize, rect.Y + rect.Height / 2);
					arrowPoints[2] = new PointF(rect.X + rect.Width / 2 + arrowSize, rect.Y + rect.Height / 2 + 2 * arrowSize);

					Shapes.PolyLine arrowUpLine = new Shapes.PolyLine(arrowPoints);
					arrowUpLine.LineStyle = transLine;
					device.Draw(arrowUpLine);
				}
					break;
				case GripStyle.RightArrow:
				{
					float arrowSize = (float)Math.Floor(Math.Floor((rect.Width - 4) / 2f) / 2);
					PointF[] arrowPoints = new PointF[3];
					// Mirror image of the left arrow: the tip is on the right.
					arrowPoints[0] = new PointF(rect.X + rect.Width / 2 - arrowSize, rect.Y + rect.Height / 2 - 2 * arrowSize);
					arrowPoints[1] = new PointF(rect.X + rect.Width / 2 + arrowSize, rect.Y + rect.Height / 2);
					arrowPoints[2] = new PointF(rect.X + rect.Width / 2 - arrowSize, rect.Y + rect.Height / 2 + 2 * arrowSize);

					Shapes.PolyLine arrowUpLine = new Shapes.PolyLine(arrowPoints);
					arrowUpLine.LineStyle = transLine;
					device.Draw(arrowUpLine);
				}
					break;
			}
		}

		public void SetRange(double min, double max)
		{
			// Arguments may come in either order; the bounds are sorted here.
			lowestValue = Math.Min(min, max);
			highestValue = Math.Max(min, max);
		}

		/// <summary>
		/// Call after changing the range or window so the window fits inside the range again.
		/// </summary>
		public void ClampPosition()
		{
			// Total size of the range
			double totalSize = Math.Max(0.0, Math.Abs(lowestValue - highestValue));
			
			if (Enabled)
			{
				// new size of balance
				VisibleSpan = Math.Min(totalSize, VisibleSpan);

				// Max then Min: when the window is wider than the range, the final Min wins. Each
				// assignment can raise PositionChanged. With range 0..100 and VisibleSpan 150, the
				// span first drops to 100 and the position is then held at 0.
				Position = Math.Max(Position, lowestValue);
				Position = Math.Min(Position, highestValue - VisibleSpan);
			}
			else
			{
				// Zoom to view entire range
				VisibleSpan = totalSize;
				Position = lowestValue;
			}
		}

		public void ExecuteCommand(ScrollCommand cmd)
		{
			// A disabled bar ignores all clicks.
			if (!Enabled) return;

			// Calculate the dx : used with different commands
			double dx = ((cmd & ScrollCommand.PageBack) != 0) ? size : smallStep;

			if ((cmd & ScrollCommand.StepForward) != 0)
			{
				// With range 0..100, VisibleSpan 20, Position 75 and step 10, a step forward stops
				// at 80 rather than 85.
				Position = Math.Min(Position + dx, highestValue - VisibleSpan);
			}
			else
			{
				// Moving back stops at lowestValue, so from 5 with step 10 it lands on 0.
				Position = Math.Max(Position - dx, lowestValue);
			}

			// Compensate position from round error
			double compenstation = smallStep > 0.0 ? Math.IEEERemainder(Position - lowestValue, smallStep) : 0.0;
			if (compenstation > smallStep / 2.0)
			{
				Position += smallStep;
			}

			// Subtracting the remainder snaps Position to the nearest SmallStep multiple from
			// lowestValue. A zero SmallStep leaves Position unsnapped.
			Position -= compenstation;
		}
	}
}
