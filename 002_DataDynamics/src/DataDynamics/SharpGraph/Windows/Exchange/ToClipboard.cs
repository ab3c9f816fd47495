/*
 * Copies the chart to the clipboard as a picture. The chart is drawn into an EMF+ dual metafile
 * sized to the control, built against the control's device context. The finished metafile's handle
 * then goes to the Win32 clipboard in the enhanced-metafile format. If the clipboard cannot be
 * opened, nothing is copied and no error is raised.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DataDynamics.SharpGraph.Windows.Exchange
{
	/// <summary>
	/// Puts the chart on the clipboard as a picture (enhanced metafile).
	/// </summary>
	internal static class ToClipboard
	{
		/// <summary>
		/// The standard Win32 clipboard format number for enhanced metafiles.
		/// </summary>
		private const int CF_ENHMETAFILE = 14;

		public static void CopyWmf(SharpGraph chart)
		{
			// Each side is at least 1 pixel, so a control with zero size still gives the metafile
			// a valid frame.
			Rectangle bounds = new Rectangle(0, 0, Math.Max(chart.Width, 1), Math.Max(chart.Height, 1));
			Metafile metafile;
			using (System.Drawing.Graphics reference = chart.CreateGraphics())
			{
				// The device context is borrowed only to create the metafile, and the finally
				// block always releases it.
				IntPtr hdc = reference.GetHdc();
				try
				{
					metafile = new Metafile(hdc, bounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
				}
				finally
				{
					reference.ReleaseHdc(hdc);
				}
			}
			// The recording Graphics is disposed before the handle is taken, which ends the
			// recording.
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(metafile))
				chart.DrawContent(graphics, bounds);
			IntPtr handle = metafile.GetHenhmetafile();
			if (NativeClipboard.OpenClipboard(chart.Handle))
			{
				try
				{
					// Emptying the clipboard makes this window its owner before the data is set.
					NativeClipboard.EmptyClipboard();
					NativeClipboard.SetClipboardData(CF_ENHMETAFILE, handle);
				}
				finally
				{
					NativeClipboard.CloseClipboard();
				}
			}
			metafile.Dispose();
		}
	}
}
