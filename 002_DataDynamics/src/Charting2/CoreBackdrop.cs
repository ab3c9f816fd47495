/*
 * Paints a Backdrop fill over an element's bound rectangle. SetBoundRect stores the rectangle and
 * fits the backdrop to it. draw then paints one borderless rectangle with that backdrop. When
 * RegisteredRedraw is set, the painting is wrapped in the device's registered-draw calls and that
 * handler is passed on.
 */
using System;

using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	internal class CoreBackdrop : GraphElement, ICloneable
	{
		private Backdrop m_backdrop = null;

		public CoreBackdrop(Backdrop backdrop)
		{
			Backdrop = backdrop;
		}

		/// <summary>
		/// Reached only from inside the class; every outside caller must supply a Backdrop.
		/// </summary>
		private CoreBackdrop() { }

		public override void Prepare(Device device)
		{
		}

		public Backdrop Backdrop
		{
			get
			{
				return m_backdrop;
			}
			set
			{
				m_backdrop = value;
			}
		}

		protected override void draw(Device device)
		{
			// A picture backdrop without a picture has nothing to paint, so it is skipped like a
			// missing backdrop.
			if (m_backdrop == null || 
				(m_backdrop.Style == BackdropStyle.Picture && m_backdrop.GraphicsPicture == null)
				)
			{
				return;
			}
			if (RegisteredRedraw != null)
			{
				device.RegisteredDrawStart();
			}
			device.Draw(new DataDynamics.SharpGraph.Graphics.Shapes.Rectangle(null, m_backdrop, 
				m_boundRect.X, m_boundRect.Y, m_boundRect.Width, m_boundRect.Height));
			if (RegisteredRedraw != null)
			{
				device.RegisteredDrawEnd(RegisteredRedraw);
			}
		}

		public override void SetBoundRect(Device device, System.Drawing.RectangleF rc)
		{
			base.SetBoundRect(device, rc);

			m_backdrop.FitToRectangle(m_boundRect);
		}

		#region ICloneable Members

		public object Clone()
		{
			// MemberwiseClone is shallow, so the copy shares the same Backdrop object with the
			// original.
			return base.MemberwiseClone ();
		}

		#endregion
	}
}
