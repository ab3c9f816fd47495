using System;
using System.Collections;
using System.Drawing;

using DataDynamics.SharpGraph.Graphics;

using Charting;

namespace Charting2
{
	/// <summary>
	/// Base class for chart page elements.
	/// </summary>
	internal class ChartElement : CoreItem, ISizeProvider, IBorderOwner
	{
		public BorderElement Border2
		{
			get
			{
				return _frameElement;
			}
			set
			{
				_frameElement = value;
			}
		}
		/// <summary>
		/// An overlay replaces Border2 as the frame for both layout and drawing.
		/// </summary>
		public InsettableElement ActiveFrame
		{
			get
			{
				if (Overlay == null) return Border2;
				return clipping;
			}
		}
		public CoreBackdrop Backdrop
		{
			get
			{
				return _backdropElement;
			}
			set
			{
				_backdropElement = value;
			}
		}
		public LegendLayout Container { get { return Elements; } set { Elements = value; } }
		/// <summary>
		/// The font and colour of the element's text.
		/// </summary>
		public TextStyleData TextFormat = new TextStyleData();
		public LegendLayout Elements
		{
			get
			{
				return _layoutManager;
			}
			set
			{
				_layoutManager = value;
			}
		}
		public virtual SizeF MeasuredSize
		{
			get
			{
				return size;
			}
		}

		// The layout sums these as the stretch weights of the stacking direction.
		float ISizeProvider.Width { get { return ExpandsHeight; } }
		float ISizeProvider.Height { get { return ExpandsWidth; } }
		SizeF ISizeProvider.Size { get { return MeasuredSize; } }
		IBorderDrawer IBorderOwner.Border { get { return Overlay; } set { Overlay = value; } }

		private SizeF size = SizeF.Empty;
		private BorderElement _frameElement = null;
		private CoreBackdrop _backdropElement = null;
		private LegendLayout _layoutManager = null;

		public ChartElement()
		{
		}
		
		/// <summary>
		/// Paint order is backdrop, floating items, fixed items, then the frame on top.
		/// </summary>
		protected override void draw(Device device)
		{
			if (Backdrop != null)
			{
				Backdrop.Draw(device);
			}

			if (Elements != null)
			{
				ArrayList dockables = new ArrayList();
				// Draw all elements that are not fixed.
				foreach (CoreItem element in Elements.Items)
				{
					if (element.IsCreated == false)  continue; // why draw if space won't accommodate?

					// Writing !(x > 0) also skips NaN sizes.
					if (!(element.LayoutRect.Width > 0f)) continue; // invisible.
					if (!(element.LayoutRect.Height > 0f)) continue; // invisible.

					if (Elements.IsFixed(element))
					{
						dockables.Add(element);
						continue;
					}
					
					element.Draw(device);
				}

				// draw all fixed elements last to ensure that they are not overlapped by other elements.
				foreach (CoreItem dock in dockables)
				{
					dock.Draw(device);
				}
			}

			if (ActiveFrame != null)
			{
				ActiveFrame.Draw(device);
			}
		}

		/// <summary>
		/// The frame gets the full rectangle; the backdrop and child items get what remains inside
		/// it.
		/// </summary>
		public override void SetBoundRect(Device device, RectangleF rc)
		{
			// Setup the frame element first.
			if (ActiveFrame != null)
			{
				ActiveFrame.SetBoundRect(device, rc);
				ActiveFrame.RecalcBoundRect(ref rc, true);
			}
			if (Backdrop != null)
			{
				Backdrop.SetBoundRect(device, rc);
			}
			
			base.SetBoundRect(device, rc);
			if (Elements != null)
			{
				Elements.Arrange(device, m_boundRect);
			}
		}

		/// <summary>
		/// Measures content, floors it, widens it to the layout's needs, then grows it by the
		/// frame. Inner 80x40 with border 1 and shadow 2 gives 84x44.
		/// </summary>
		public override void Prepare(Device device)
		{
			SizeF internalSize = calcInternalSize(device);

			internalSize.Width = (float)Math.Floor(internalSize.Width);
			internalSize.Height = (float)Math.Floor(internalSize.Height);

			if (Elements != null)
			{
				// Prepare all graphs inside of the element
				Elements.PrepareComponents(device);

				SizeF layoutDimension = Elements.Size2;

				// Use the greatest size
				internalSize.Width = Math.Max(internalSize.Width, layoutDimension.Width);
				internalSize.Height = Math.Max(internalSize.Height, layoutDimension.Height);
			}

			if (ActiveFrame != null)
			{
				RectangleF rc = new RectangleF(new PointF(0, 0), internalSize);
				ActiveFrame.RecalcBoundRect(ref rc, false);

				internalSize = rc.Size;
			}

			size = internalSize;
		}
		/// <summary>
		/// Default content size when a subclass measures nothing.
		/// </summary>
		protected virtual SizeF calcInternalSize(Device device)
		{
			return new SizeF(10, 10);
		}


		public virtual float ContentWidth
		{
			get
			{
				if (Elements != null)
					return Elements.PrimaryExtent;

				return 0;
			}
		}

		public virtual float ContentHeight
		{
			get
			{
				if (Elements != null)
					return Elements.SecondaryExtent;

				return 0;
			}
		}

		/// <summary>
		/// A panel stretches as its content does: by the sum of its items along the direction they
		/// are stacked in, by the least of them across it. An element without items stretches by
		/// its end factor in width and its start factor in height.
		/// </summary>
		public override float ElasticityX
		{
			get { return Elements != null && Elements.Items.Count > 0 ? ContentHeight : EndFactor; }
		}

		public override float ElasticityY
		{
			get { return Elements != null && Elements.Items.Count > 0 ? ContentWidth : StartFactor; }
		}

		public IBorderDrawer Overlay 
		{
			get
			{
				return m_overlapElement;
			}
			// Each assignment builds a fresh frame wrapper; null brings back Border2 as the frame.
			set
			{
				m_overlapElement = value;
				if (m_overlapElement != null)
				{
					clipping = new BorderElement2(m_overlapElement);
				}
				else
				{
					clipping = null;
				}
			}
		}
		private IBorderDrawer m_overlapElement = null;
		private BorderElement2 clipping = null;
	}
}
