using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DataDynamics.SharpGraph.Graphics
{
	public partial class Backdrop
	{
		/// <summary>
		/// Computes the cached drawing parameters (colours with alpha, gradient ends, radial centre
		/// and radius, picture sample and its placement) for the area spanned by the corners.
		/// </summary>
		public void FitToRectangle(PointF[] corners)
		{
			RectangleF bounds = Device.GetBoundingRectangle(corners);
			isDirty = false;

			_graphicsBackdropStyle = backgroundStyle;
			_graphicsColor1 = ApplyAlpha(backgroundColor);
			_graphicsColor2 = ApplyAlpha(backgroundColor2);
			_graphicsColorBlend = null;
			if (backgroundStyle == BackdropStyle.Transparent)
				_graphicsColor1 = _graphicsColor2 = Color.Transparent;

			float top = _isInvertedY ? bounds.Bottom : bounds.Top;
			float bottom = _isInvertedY ? bounds.Top : bounds.Bottom;
			float middleX = bounds.Left + bounds.Width/2f;
			float middleY = bounds.Top + bounds.Height/2f;
			switch (backgroundGradient)
			{
				case GradientType.Horizontal:
					_graphicsLinearStartPoint = new PointF(bounds.Left, middleY);
					_graphicsLinearEndPoint = new PointF(bounds.Right, middleY);
					break;
				case GradientType.Vertical:
					_graphicsLinearStartPoint = new PointF(middleX, top);
					_graphicsLinearEndPoint = new PointF(middleX, bottom);
					break;
				case GradientType.DiagonalUp:
					_graphicsLinearStartPoint = new PointF(bounds.Left, bottom);
					_graphicsLinearEndPoint = new PointF(bounds.Right, top);
					break;
				default:
					_graphicsLinearStartPoint = new PointF(bounds.Left, top);
					_graphicsLinearEndPoint = new PointF(bounds.Right, bottom);
					break;
			}
			// A zero-size area would give a gradient without direction.
			if (_graphicsLinearStartPoint == _graphicsLinearEndPoint)
				_graphicsLinearEndPoint = new PointF(_graphicsLinearStartPoint.X + 1f, _graphicsLinearStartPoint.Y + 1f);

			float diagonal = (float)Math.Sqrt(bounds.Width*bounds.Width + bounds.Height*bounds.Height);
			if (backgroundGradient == GradientType.FromCorner)
			{
				_graphicsRadialCenter = new PointF(bounds.Left, top);
				_graphicsRadialRadius = (int)Math.Ceiling(diagonal);
			}
			else
			{
				_graphicsRadialCenter = new PointF(middleX, middleY);
				_graphicsRadialRadius = (int)Math.Ceiling(diagonal/2f);
			}

			if (_graphicsSampleMatrix != null)
				_graphicsSampleMatrix.Dispose();
			_graphicsSampleMatrix = new Matrix();
			_graphicsPicture = backgroundPicture;
			if (backgroundPicture != null)
			{
				_graphicsSampleSizeX = backgroundPicture.Width;
				_graphicsSampleSizeY = backgroundPicture.Height;
				if (backgroundPictureAlignment == PicturePutStyle.Stretched && backgroundPicture.Width > 0 && backgroundPicture.Height > 0)
				{
					// The texture is scaled to cover the area once.
					_graphicsSampleMatrix.Scale(bounds.Width/backgroundPicture.Width, bounds.Height/backgroundPicture.Height);
					_graphicsSampleSizeX = (int)Math.Ceiling(bounds.Width);
					_graphicsSampleSizeY = (int)Math.Ceiling(bounds.Height);
				}
			}
			else
			{
				_graphicsSampleSizeX = 0;
				_graphicsSampleSizeY = 0;
			}
		}

		/// <summary>
		/// The colour with the backdrop's alpha laid over its own.
		/// </summary>
		private Color ApplyAlpha(Color color)
		{
			if (color.IsEmpty)
				return color;
			return Color.FromArgb(color.A*backgoundAlpha/255, color);
		}

		/// <summary>
		/// Hands the engine fill what it draws with beyond the backdrop itself; the fill holds
		/// nothing more yet.
		/// </summary>
		private void SaveCoreInfo(Charting2.CoreBackdrop coreBackdrop)
		{
		}

		private bool compareAA(Backdrop other)
		{
			return AntiAliasMode == other.AntiAliasMode;
		}
	}
}
