/*
 * A small dialog that returns an optional from date and an optional to date, with each tick box
 * turning its picker on or off. Callers set UseFromDate, FromDate, UseToDate and ToDate before
 * showing it and read them back after OK. The dates come back whether ticked or not, so the Use
 * flags decide which ones count. Captions come from ResourceManager when the form loads.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;

namespace Telrino.WinControls
{
	/// <summary>
	/// Asks for a date range: a from and a to date, each used only when ticked.
	/// </summary>
	public class DateRangeForm : Form
	{
		private readonly CheckBox fromCheckBox = new CheckBox { Location = new Point( 12, 14 ), AutoSize = true };
		private readonly DateTimePicker fromDateTimePicker = new DateTimePicker { Location = new Point( 110, 12 ), Format = DateTimePickerFormat.Short, Width = 140 };
		private readonly CheckBox toCheckBox = new CheckBox { Location = new Point( 12, 46 ), AutoSize = true };
		private readonly DateTimePicker toDateTimePicker = new DateTimePicker { Location = new Point( 110, 44 ), Format = DateTimePickerFormat.Short, Width = 140 };
		/// <summary>
		/// Its DialogResult closes the dialog with OK without any handler, and the dates are
		/// returned as picked, in whatever order.
		/// </summary>
		private readonly Button okButton = new Button { Location = new Point( 94, 84 ), DialogResult = DialogResult.OK };
		private readonly Button cancelButton = new Button { Location = new Point( 175, 84 ), DialogResult = DialogResult.Cancel };

		public DateRangeForm()
		{
			// The default source of captions; a caller may swap it before the form loads, and it
			// must not be null at that point.
			ResourceManager = Utils.GetResourceManager();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 262, 119 );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			fromCheckBox.CheckedChanged += delegate { fromDateTimePicker.Enabled = fromCheckBox.Checked; };
			toCheckBox.CheckedChanged += delegate { toDateTimePicker.Enabled = toCheckBox.Checked; };
			// Pickers start disabled to match the unticked boxes; ticking a box through
			// UseFromDate or UseToDate fires the handler and enables its picker.
			fromDateTimePicker.Enabled = false;
			toDateTimePicker.Enabled = false;
			Controls.AddRange( new Control[] { fromCheckBox, fromDateTimePicker, toCheckBox, toDateTimePicker, okButton, cancelButton } );
		}

		public ResourceManager ResourceManager { get; set; }

		public bool UseFromDate
		{
			get { return fromCheckBox.Checked; }
			set { fromCheckBox.Checked = value; }
		}

		public DateTime FromDate
		{
			get { return fromDateTimePicker.Value; }
			// Dates before the picker's lowest allowed date, such as DateTime.MinValue, are
			// replaced with today instead of being passed to the picker.
			set { fromDateTimePicker.Value = value < fromDateTimePicker.MinDate ? DateTime.Today : value; }
		}

		public bool UseToDate
		{
			get { return toCheckBox.Checked; }
			set { toCheckBox.Checked = value; }
		}

		public DateTime ToDate
		{
			get { return toDateTimePicker.Value; }
			// Same guard as FromDate, against this picker's own lowest date.
			set { toDateTimePicker.Value = value < toDateTimePicker.MinDate ? DateTime.Today : value; }
		}

		protected override void OnLoad( EventArgs e )
		{
			// Texts are set before base.OnLoad so that Load handlers already see the captions.
			Text = ResourceManager.GetString( "dateRange_Title" );
			fromCheckBox.Text = ResourceManager.GetString( "dateRange_From" );
			toCheckBox.Text = ResourceManager.GetString( "dateRange_To" );
			okButton.Text = ResourceManager.GetString( "okButton" );
			cancelButton.Text = ResourceManager.GetString( "cancelButton" );
			base.OnLoad( e );
		}
	}
}
