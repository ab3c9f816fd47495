/*
 * Windows Forms toolbar bound to a SharpGraph control. Init builds 16-pixel and 24-pixel image
 * lists and the buttons, and the constructor tags each command button with a UICommand.
 * OnButtonClick passes the clicked button's tag to the control's DoCommand and shows any exception
 * in a message box. Setting Control enables the command buttons only when a control is assigned.
 * IsLargeButtons switches between the two image lists.
 */
namespace DataDynamics.SharpGraph.Windows
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	[ToolboxBitmap(typeof(SharpGraph), "sharpgraph-icon-toolbox.ico")]
	public sealed class Toolbar : ToolBar
	{
		#region Constructors

		public Toolbar()
		{
			Init();

			// OnButtonClick reads these tags back; separators carry no tag and are ignored on
			// click.
			m_btnNew.Tag = UICommand.New;
			m_btnOpen.Tag = UICommand.OpenXml;
			m_btnSave.Tag = UICommand.SaveXml;
			m_btnDesigner.Tag = UICommand.Designer;
			m_btnCopy.Tag = UICommand.Copy;
			m_btnPrintPreview.Tag = UICommand.PrintPreview;

			// Assigning through the property disables all six command buttons until a control is
			// set.
			Control = null;
		}

		#endregion

		#region Properties

		[Category("Appearance")]
		[DefaultValue(false)]
		public bool IsLargeButtons
		{
			// This is true only while the 24-pixel list is the current image list.
			get {return ImageList == m_il24;}
			set
			{
				ImageList = (value ? m_il24 : m_il16);
			}
		}

		[Category("Behavior")]
		[TypeConverter(typeof(ReferenceConverter))]
		public SharpGraph Control
		{
			get {return m_ctrl;}
			set
			{
				// This array has to list every command button, or some would stay enabled without
				// a control.
				ToolBarButton[] bl = new ToolBarButton[]{m_btnNew,m_btnOpen,m_btnSave,m_btnDesigner,m_btnCopy,m_btnPrintPreview};
				foreach(ToolBarButton b in bl)
				{
					b.Enabled = (value != null);
				}

				m_ctrl = value;
			}
		}

		[Browsable(false)]
		public new ImageList ImageList
		{
			get {return base.ImageList;}
			set {base.ImageList = value;}
		}
		
		[Browsable(false)]
		public new ToolBarTextAlign TextAlign
		{
			// The getter always reports Underneath, and the setter ignores the given value and
			// forces Underneath.
			get {return ToolBarTextAlign.Underneath;}
			set {base.TextAlign=ToolBarTextAlign.Underneath;}
		}
		
		[Browsable(false)]
		public new ToolBar.ToolBarButtonCollection Buttons
		{
			get {return base.Buttons;}
		}
		
		/// <summary>
		/// ButtonSize is hidden from the property grid and is not written out by the designer
		/// serializer.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Size ButtonSize
		{
			get {return base.ButtonSize;}
			set {base.ButtonSize=value;}
		}
		
		#endregion

		#region methods

		/// <summary>
		/// Target of every button command; while null, clicks run no command.
		/// </summary>
		private SharpGraph m_ctrl=null;

		#endregion

		#region Designer Generated Code

		private ImageList m_il16;
		private ImageList m_il24;
		private ToolBarButton m_btnNew;
		private ToolBarButton m_btnOpen;
		private ToolBarButton m_btnSave;
		private ToolBarButton m_btnPrintPreview;
		private ToolBarButton m_btnCopy;
		private ToolBarButton m_btnDesigner;
		private ToolBarButton m_bsep1;
		private ToolBarButton m_bsep2;
		private System.ComponentModel.IContainer components;

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes both image lists created in it.
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		private void Init()
		{
			components = new Container();
			// Both image streams are loaded by name from the resources tied to the Toolbar type.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Toolbar));
			m_il16 = new System.Windows.Forms.ImageList(components);
			m_il24 = new System.Windows.Forms.ImageList(components);
			m_btnNew = new System.Windows.Forms.ToolBarButton();
			m_btnOpen = new System.Windows.Forms.ToolBarButton();
			m_btnSave = new System.Windows.Forms.ToolBarButton();
			m_btnPrintPreview = new System.Windows.Forms.ToolBarButton();
			m_btnCopy = new System.Windows.Forms.ToolBarButton();
			m_btnDesigner = new System.Windows.Forms.ToolBarButton();
			m_bsep1 = new System.Windows.Forms.ToolBarButton();
			m_bsep2 = new System.Windows.Forms.ToolBarButton();
			
			m_il16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			m_il16.ImageSize = new System.Drawing.Size(16, 16);
			m_il16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images16.ImageStream", System.Globalization.CultureInfo.CurrentCulture)));
			m_il16.TransparentColor = System.Drawing.Color.Transparent;
			
			m_il24.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			m_il24.ImageSize = new System.Drawing.Size(24, 24);
			m_il24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images24.ImageStream", System.Globalization.CultureInfo.CurrentCulture)));
			m_il24.TransparentColor = System.Drawing.Color.Transparent;
			
			// Image indices 0 to 5 must match the image order in both streams, because either list
			// may be active.
			m_btnNew.ImageIndex = 0;
			m_btnNew.ToolTipText = "New chart";
			
			m_btnOpen.ImageIndex = 1;
			m_btnOpen.ToolTipText = "Open file";
			
			m_btnSave.ImageIndex = 2;
			m_btnSave.ToolTipText = "Save as...";
			
			m_btnPrintPreview.ImageIndex = 3;
			m_btnPrintPreview.ToolTipText = "Print preview";
			
			m_btnCopy.ImageIndex = 4;
			m_btnCopy.ToolTipText = "Copy to clipboard";
			
			m_btnDesigner.ImageIndex = 5;
			m_btnDesigner.ToolTipText = "Chart designer";
			
			m_bsep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			
			m_bsep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			
			Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]{m_btnNew,m_btnOpen,m_btnSave,m_btnPrintPreview,m_bsep1,m_btnCopy,m_btnDesigner,m_bsep1});
			// The toolbar starts with small buttons, which matches the false default of
			// IsLargeButtons.
			ImageList = m_il16;
			Size = new System.Drawing.Size(424, 39);
		}
		#endregion
		
		#region Overridden methods

		protected override void OnButtonClick(ToolBarButtonClickEventArgs e)
		{
			// Clicks on untagged buttons, or clicks made while no control is set, skip the
			// command. base.OnButtonClick still runs afterwards in every case, even after a failed
			// command.
			if (e.Button.Tag != null && m_ctrl != null)
			{
				try
				{
					m_ctrl.DoCommand((UICommand)e.Button.Tag);
				}
				catch (Exception ex)
				{
					// Errors from the command are shown to the user and not rethrown, so the
					// ButtonClick event is still raised.
					MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			
			base.OnButtonClick (e);
		}
		#endregion
	}
}
