/*
 * Prints a SharpGraph chart through one PrintDocument, which is created on first use and shared by
 * the page setup, preview and print dialogs. OnPrintPage draws each page: it scales the chart to
 * fit the margins and renders it through a GDI device. It maps colours to black and white when
 * Mode has that flag, which is set by default. Dispose releases the document only if it was
 * created.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Devices;


namespace DataDynamics.SharpGraph.Windows
{
	public sealed class PrintingManager : IDisposable
	{
		private SharpGraph m_chart = null;
		private PrintDocument m_printDocument = null;
		private DeviceModes m_mode = DeviceModes.BlackWhite;

		private PrintingManager() {}

        public PrintingManager(SharpGraph chart)
        {
            if(chart == null)
            {
                throw new ArgumentNullException("Valid SharpGraph object must be provided");
            }

            m_chart = chart;
        }

        public void Dispose()
        {
            if(m_printDocument !=null)
            {
                m_printDocument.Dispose();
            }
        }

		public DeviceModes Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}
		
		public void PageSetup()
		{
			PageSetupDialog dlg = new PageSetupDialog();
			dlg.Document = PrintDocument;

			dlg.ShowDialog();
		}
		
		public void PrintPreview()
		{
			PrintPreviewDialog dlg = new PrintPreviewDialog();
			dlg.Document = PrintDocument;
			
			dlg.ShowDialog();
		}

		public void Print(bool showPrintDialog)
		{	
			if (showPrintDialog) 
			{
				PrintDialog dlg = new PrintDialog();
				dlg.Document = PrintDocument;
			
				// Printing goes ahead only on OK or Yes. Any other result, such as Cancel, returns
				// without printing.
				switch(dlg.ShowDialog()) 
				{
					case DialogResult.OK:
					case DialogResult.Yes:
						break;
					default:
						return;
				}
			}

			PrintDocument.Print();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PrintDocument PrintDocument
		{
			get 
			{
				// Created lazily with OnPrintPage hooked once, so every dialog and Print work on
				// the same document and its settings.
				if(m_printDocument == null)
				{
					m_printDocument = new PrintDocument();

					m_printDocument.PrintPage +=new PrintPageEventHandler(OnPrintPage);
				}

				return m_printDocument; 
			}
		}

		
		private void OnPrintPage(object sender, PrintPageEventArgs ev)
		{
			// The page stays blank when the chart has no positive size, which also keeps the
			// divisions below from using a zero divisor.
			if(m_chart == null || m_chart.Width<=0 || m_chart.Height <=0) 
			{
				return;
			}

			float scaleFactorX = (float)ev.MarginBounds.Width / (float)m_chart.Width;
			float scaleFactorY = (float)ev.MarginBounds.Height / (float)m_chart.Height;

			// The smaller factor keeps the aspect ratio and fits both margins. With 650x900
			// margins and a 500x300 chart, X is 1.3 and Y is 3.0, so the chart is drawn at 650x390
			// from the margin corner.
			float scaleFactor = Math.Min(scaleFactorX,scaleFactorY);

			Rectangle bounds = new System.Drawing.Rectangle(ev.MarginBounds.Location,
										new Size(m_chart.Width,m_chart.Height));

			bounds.Width = (int)(scaleFactor*bounds.Width);
			bounds.Height = (int)(scaleFactor*bounds.Height);

			
			Device device = new DeviceGdi(ev.Graphics);
			device.ColorMapper = ((Mode & DeviceModes.BlackWhite)!=0) ? new BlackWhiteColorMapper() : null;

			m_chart.RenderToDevice(device,bounds,Charting.BorderWidth.Graph);			
		}
	}
}
