/*
 * Shows reports in the upper pane and the selected report's shortcuts in the lower one, plus the
 * two modal dialogs opened to add or edit them. Selecting a report reloads its shortcuts, and
 * every reload ends by enabling the buttons to match the selection. The dialogs save to the
 * database themselves and return OK; the window then reloads, reselects the saved item by id and
 * raises ReportsChanged.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;

namespace Telrino.OnTime.Reports.Designer
{
	/// <summary>
	/// The reports and the shortcuts of the selected report: add, edit, rename in place and delete.
	/// A modeless window; every change raises ReportsChanged, so the host rebuilds its report menus.
	/// Inactive reports are greyed.
	/// </summary>
	public sealed class ManageReports : BaseForm
	{
		private SplitContainer splitContainer;
		private ToolStrip reportsToolStrip;
		private ToolStripButton addReportButton;
		private ToolStripButton editReportButton;
		private ToolStripButton deleteReportButton;
		private ListView reportsListView;
		private ToolStrip shortcutsToolStrip;
		private ToolStripButton addShortcutButton;
		private ToolStripButton editShortcutButton;
		private ToolStripButton deleteShortcutButton;
		private ListView shortcutsListView;
		private Panel buttonPanel;
		private Button closeButton;

		/// <summary>
		/// Raised after each successful add, edit, rename or delete, and not when a dialog is
		/// cancelled.
		/// </summary>
		public event EventHandler ReportsChanged;

		public ManageReports()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The key of the report type's menu text, which names it in the lists.
		/// </summary>
		internal static string ReportTypeKey( Report.ReportTypes reportType )
		{
			// The array is indexed by the enum's integer value, so its order must follow
			// Report.ReportTypes and the value must be 0 to 7; e.g. 2 gives
			// "main_Menu_Reports_Tasks".
			string[] keys = { "Defects", "Features", "Tasks", "Incidents", "Items", "Projects", "WorkLog", "Other" };
			return "main_Menu_Reports_" + keys[( int )reportType];
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Fills the report list with nothing selected, which also empties the shortcut pane
			// and disables the buttons that need a selection.
			RefreshReports( 0 );
		}

		private void OnReportsChanged()
		{
			if( ReportsChanged != null )
			{
				ReportsChanged( this, EventArgs.Empty );
			}
		}

		private static int SelectedId( ListView list )
		{
			// Returns the id kept in the item's Tag when exactly one item is selected, otherwise
			// 0; callers treat 0 or below as no selection.
			return list.SelectedItems.Count == 1 ? ( int )list.SelectedItems[0].Tag : 0;
		}

		private void RefreshReports( int selectedId )
		{
			reportsListView.Items.Clear();
			using( DataSet ds = new DataLayer.Reports().GetAllDataSet() )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					ListViewItem item = reportsListView.Items.Add( new ListViewItem( new[] { ( string )row["Name"], _rm.GetString( ReportTypeKey( ( Report.ReportTypes )( int )row["ReportType"] ) ) } ) );
					item.Tag = ( int )row["ReportId"];
					// Convert.ToBoolean accepts the column whether it arrives as a bool or a
					// number; inactive reports are drawn in grey.
					item.ForeColor = Convert.ToBoolean( row["IsActive"] ) ? SystemColors.WindowText : SystemColors.GrayText;
					// Reselects the item whose id was passed, such as the report just added or
					// edited; callers pass 0 on first load and after a delete.
					item.Selected = ( int )item.Tag == selectedId;
				}
			}
			// This runs even when the selection did not change, so the shortcut pane and the
			// buttons always match the reloaded list.
			RefreshShortcuts( 0 );
		}

		private void RefreshShortcuts( int selectedId )
		{
			shortcutsListView.Items.Clear();
			// With no single report selected, this asks for report id 0.
			using( DataSet ds = new ReportShortcuts().GetByReportId( SelectedId( reportsListView ) ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					// ToString turns a NULL filter (DBNull) into empty text, where a string cast
					// would throw.
					ListViewItem item = shortcutsListView.Items.Add( new ListViewItem( new[] { ( string )row["Name"], row["ParametersSql"].ToString() } ) );
					item.Tag = ( int )row["ReportShortcutId"];
					item.Selected = ( int )item.Tag == selectedId;
				}
			}
			RefreshButtons();
		}

		private void RefreshButtons()
		{
			// Editing or deleting a report and adding a shortcut need exactly one report; the
			// shortcut buttons need exactly one shortcut.
			editReportButton.Enabled = deleteReportButton.Enabled = addShortcutButton.Enabled = reportsListView.SelectedItems.Count == 1;
			editShortcutButton.Enabled = deleteShortcutButton.Enabled = shortcutsListView.SelectedItems.Count == 1;
		}

		private void reportsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			RefreshShortcuts( 0 );
		}

		private void shortcutsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			RefreshButtons();
		}

		/// <summary>
		/// A report or shortcut renamed in place keeps its old name when the new one is empty.
		/// </summary>
		private void listView_AfterLabelEdit( object sender, LabelEditEventArgs e )
		{
			// Label is null when the text was left unchanged or the edit was cancelled, so that
			// case is handled like an empty name.
			string name = e.Label == null ? string.Empty : e.Label.Trim();
			if( name.Length == 0 )
			{
				e.CancelEdit = true;
				return;
			}
			// One handler serves both lists; the sender decides which table the name is written
			// to.
			int id = ( int )( ( ListView )sender ).Items[e.Item].Tag;
			if( sender == reportsListView )
			{
				DataLayer.Reports reports = new DataLayer.Reports();
				// The stored record is read again and only its name replaced, so its other fields
				// keep their stored values.
				Report report = reports.GetByReportId( id );
				report.Name = name;
				reports.UpdateReport( report );
			}
			else
			{
				ReportShortcuts shortcuts = new ReportShortcuts();
				ReportShortcut shortcut = shortcuts.GetByReportShortcutId( id );
				shortcut.Name = name;
				shortcuts.UpdateReportShortcut( shortcut );
			}
			OnReportsChanged();
		}

		private void addReportButton_Click( object sender, EventArgs e )
		{
			using( AddEditReportForm form = new AddEditReportForm( 0 ) )
			{
				if( form.ShowDialog( this ) == DialogResult.OK )
				{
					// form.ReportId is the saved report's id, so the new report comes back
					// selected.
					RefreshReports( form.ReportId );
					OnReportsChanged();
				}
			}
		}

		private void editReportButton_Click( object sender, EventArgs e )
		{
			int id = SelectedId( reportsListView );
			// This also runs on ItemActivate, so it guards against having no single selection.
			if( id <= 0 )
			{
				return;
			}
			using( AddEditReportForm form = new AddEditReportForm( id ) )
			{
				if( form.ShowDialog( this ) == DialogResult.OK )
				{
					RefreshReports( id );
					OnReportsChanged();
				}
			}
		}

		private void deleteReportButton_Click( object sender, EventArgs e )
		{
			int id = SelectedId( reportsListView );
			// The || short-circuits, so the confirmation appears only when a report is selected;
			// any answer but Yes leaves everything as it was.
			if( id <= 0 || MessageBox.Show( this, _rm.GetString( "manageReports_DeleteReportConfirm" ), _rm.GetString( "main_Message_ConfirmDelete" ), MessageBoxButtons.YesNo ) != DialogResult.Yes )
			{
				return;
			}
			new DataLayer.Reports().Delete( id );
			RefreshReports( 0 );
			OnReportsChanged();
		}

		private void addShortcutButton_Click( object sender, EventArgs e )
		{
			int reportId = SelectedId( reportsListView );
			if( reportId <= 0 )
			{
				return;
			}
			// A shortcut id of 0 tells the dialog to create a new shortcut for reportId.
			using( AddEditReportShortcutForm form = new AddEditReportShortcutForm( reportId, 0 ) )
			{
				if( form.ShowDialog( this ) == DialogResult.OK )
				{
					RefreshShortcuts( form.ReportShortcutId );
					OnReportsChanged();
				}
			}
		}

		private void editShortcutButton_Click( object sender, EventArgs e )
		{
			int id = SelectedId( shortcutsListView );
			if( id <= 0 )
			{
				return;
			}
			// The report id matters only for a new shortcut; when editing, the dialog loads the
			// shortcut with its own ReportId.
			using( AddEditReportShortcutForm form = new AddEditReportShortcutForm( SelectedId( reportsListView ), id ) )
			{
				if( form.ShowDialog( this ) == DialogResult.OK )
				{
					RefreshShortcuts( id );
					OnReportsChanged();
				}
			}
		}

		private void deleteShortcutButton_Click( object sender, EventArgs e )
		{
			int id = SelectedId( shortcutsListView );
			if( id <= 0 || MessageBox.Show( this, _rm.GetString( "manageReports_DeleteShortcutConfirm" ), _rm.GetString( "main_Message_ConfirmDelete" ), MessageBoxButtons.YesNo ) != DialogResult.Yes )
			{
				return;
			}
			new ReportShortcuts().Delete( id );
			RefreshShortcuts( 0 );
			OnReportsChanged();
		}

		private void closeButton_Click( object sender, EventArgs e )
		{
			Close();
		}

		private ListView CreateList( string name, EventHandler selectedIndexChanged, EventHandler activate, params string[] columns )
		{
			ListView list = new ListView();
			list.Name = name;
			list.Dock = DockStyle.Fill;
			list.View = System.Windows.Forms.View.Details;
			list.FullRowSelect = true;
			// With HideSelection off, the selected report stays highlighted while focus is in the
			// shortcut list.
			list.HideSelection = false;
			list.MultiSelect = false;
			list.LabelEdit = true;
			foreach( string column in columns )
			{
				list.Columns.Add( column, 250 );
			}
			list.SelectedIndexChanged += selectedIndexChanged;
			// Activating an item by double-click or Enter opens the same edit dialog as the edit
			// button.
			list.ItemActivate += activate;
			list.AfterLabelEdit += listView_AfterLabelEdit;
			return list;
		}

		private static ToolStripButton CreateButton( string name, string text, Image image, EventHandler click )
		{
			ToolStripButton button = new ToolStripButton( text, image, click, name );
			button.ImageTransparentColor = Color.Magenta;
			return button;
		}

		/// <summary>
		/// Each list is added before its tool strip, and the split container before the button
		/// panel, because WinForms docks the last-added control first, so the Fill controls take
		/// only the space the strip and panel leave. The container's 440 height is the 480 client
		/// height minus the 40-pixel panel. SplitterDistance is set last, once the sizes exist. The
		/// Close button at x 522 (609 − 75 − 12) is anchored right and is also the Cancel button,
		/// so Escape closes the window.
		/// </summary>
		private void InitializeComponent()
		{
			reportsListView = CreateList( "reportsListView", reportsListView_SelectedIndexChanged, editReportButton_Click, "res_manageReports_Name", "res_manageReports_Type" );
			shortcutsListView = CreateList( "shortcutsListView", shortcutsListView_SelectedIndexChanged, editShortcutButton_Click, "res_manageReports_Name", "res_manageReports_Filter" );
			addReportButton = CreateButton( "addReportButton", "res_manageReports_AddReport", Resources.add2, addReportButton_Click );
			editReportButton = CreateButton( "editReportButton", "res_manageReports_EditReport", Resources.edit, editReportButton_Click );
			deleteReportButton = CreateButton( "deleteReportButton", "res_manageReports_DeleteReport", Resources.delete2, deleteReportButton_Click );
			// Items added to the strip (Mono's ToolStrip(items) leaves them without their owner, undrawn).
			reportsToolStrip = new ToolStrip();
			reportsToolStrip.Items.AddRange( new ToolStripItem[] { addReportButton, editReportButton, deleteReportButton } );
			reportsToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			addShortcutButton = CreateButton( "addShortcutButton", "res_manageReports_AddShortcut", Resources.add2, addShortcutButton_Click );
			editShortcutButton = CreateButton( "editShortcutButton", "res_manageReports_EditShortcut", Resources.edit, editShortcutButton_Click );
			deleteShortcutButton = CreateButton( "deleteShortcutButton", "res_manageReports_DeleteShortcut", Resources.delete2, deleteShortcutButton_Click );
			shortcutsToolStrip = new ToolStrip();
			shortcutsToolStrip.Items.AddRange( new ToolStripItem[] { addShortcutButton, editShortcutButton, deleteShortcutButton } );
			shortcutsToolStrip.GripStyle = ToolStripGripStyle.Hidden;

			splitContainer = new SplitContainer();
			splitContainer.Size = new Size( 609, 440 );
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Orientation = Orientation.Horizontal;
			splitContainer.Panel1.Controls.Add( reportsListView );
			splitContainer.Panel1.Controls.Add( reportsToolStrip );
			splitContainer.Panel2.Controls.Add( shortcutsListView );
			splitContainer.Panel2.Controls.Add( shortcutsToolStrip );

			closeButton = new Button();
			closeButton.Name = "closeButton";
			closeButton.Text = "res_close_Button";
			closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			closeButton.SetBounds( 522, 8, 75, 23 );
			closeButton.Click += closeButton_Click;
			buttonPanel = new Panel();
			buttonPanel.Size = new Size( 609, 40 );
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Controls.Add( closeButton );

			ClientSize = new Size( 609, 480 );
			Controls.Add( splitContainer );
			Controls.Add( buttonPanel );
			CancelButton = closeButton;
			MinimumSize = new Size( 400, 300 );
			Name = "ManageReports";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "res_manageReports_Title";
			splitContainer.SplitterDistance = 220;
		}
	}

	/// <summary>
	/// Adds a report, or edits one: its name, type, the SQL of its rows (empty: the list of its
	/// item kind) and whether it is offered. OK stays off while the name is empty.
	/// </summary>
	public sealed class AddEditReportForm : BaseForm
	{
		private TextBox nameTextBox;
		private ComboBox reportTypeComboBox;
		private CheckBox activeCheckBox;
		private TextBox sqlTextBox;
		private Button okButton;

		private readonly Report _report;

		public AddEditReportForm( int reportId )
		{
			InitializeComponent();
			_report = reportId == 0 ? new Report() : new DataLayer.Reports().GetByReportId( reportId );
			Text = reportId == 0 ? "res_manageReports_AddReport" : "res_manageReports_EditReport";
			// Items are added in enum order, so a combo index equals a report type's integer
			// value, which the constructor and okButton_Click cast both ways.
			foreach( Report.ReportTypes reportType in Enum.GetValues( typeof( Report.ReportTypes ) ) )
			{
				reportTypeComboBox.Items.Add( _rm.GetString( ManageReports.ReportTypeKey( reportType ) ) );
			}
			nameTextBox.Text = _report.Name;
			reportTypeComboBox.SelectedIndex = ( int )_report.ReportType;
			activeCheckBox.Checked = _report.IsActive;
			sqlTextBox.Text = _report.ReportSql;
			// Setting the text may not fire TextChanged when it stays empty, so the OK state is
			// set once here.
			RefreshOkButton( this, EventArgs.Empty );
		}

		public int ReportId
		{
			get { return _report.ReportId; }
		}

		private void RefreshOkButton( object sender, EventArgs e )
		{
			okButton.Enabled = nameTextBox.Text.Trim().Length > 0;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			_report.Name = nameTextBox.Text.Trim();
			_report.ReportType = ( Report.ReportTypes )reportTypeComboBox.SelectedIndex;
			_report.IsActive = activeCheckBox.Checked;
			_report.ReportSql = sqlTextBox.Text.Trim();
			// Id 0 means the report has not been stored yet, so it is added; otherwise it is
			// updated.
			if( _report.ReportId == 0 )
			{
				new DataLayer.Reports().AddReport( _report );
			}
			else
			{
				new DataLayer.Reports().UpdateReport( _report );
			}
			// This is set only after the save, so if the save throws, the dialog stays open;
			// setting it closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Adds a labelled control, the label's text a "res_" key, on the row at top.
		/// </summary>
		internal static T AddField<T>( Form form, T control, string name, string label, int top, int height ) where T : Control
		{
			Label fieldLabel = new Label();
			fieldLabel.Text = label;
			// The label sits 3 pixels lower than its control to line up the text; every row puts
			// the label at x 12 (110 wide) and the control at x 128 (344 wide).
			fieldLabel.SetBounds( 12, top + 3, 110, 20 );
			control.Name = name;
			control.SetBounds( 128, top, 344, height );
			form.Controls.Add( fieldLabel );
			form.Controls.Add( control );
			return control;
		}

		/// <summary>
		/// Adds the OK and Cancel buttons on the row at top and makes the form a fixed dialog
		/// that ends there; returns the OK button.
		/// </summary>
		internal static Button AddButtons( Form form, int top, EventHandler okClick )
		{
			Button okButton = new Button();
			okButton.Name = "okButton";
			okButton.Text = "res_ok_Button";
			okButton.SetBounds( 316, top, 75, 23 );
			okButton.Click += okClick;
			Button cancelButton = new Button();
			cancelButton.Text = "res_cancel_Button";
			// Cancel closes the dialog through its DialogResult alone; OK has none, so the dialog
			// closes only when OK's handler sets DialogResult.
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds( 397, top, 75, 23 );
			form.Controls.AddRange( new Control[] { okButton, cancelButton } );
			form.AcceptButton = okButton;
			form.CancelButton = cancelButton;
			// The height is the button row plus 35, that is 23 for the buttons and 12 below them;
			// e.g. top 222 gives 257.
			form.ClientSize = new Size( 484, top + 35 );
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
			return okButton;
		}

		private void InitializeComponent()
		{
			nameTextBox = AddField( this, new TextBox(), "nameTextBox", "res_manageReports_Name", 12, 20 );
			nameTextBox.MaxLength = 255;
			nameTextBox.TextChanged += RefreshOkButton;
			reportTypeComboBox = AddField( this, new ComboBox(), "reportTypeComboBox", "res_manageReports_Type", 38, 21 );
			reportTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			activeCheckBox = AddField( this, new CheckBox(), "activeCheckBox", "res_manageReports_Active", 64, 20 );
			sqlTextBox = AddField( this, new TextBox(), "sqlTextBox", "res_manageReports_Sql", 90, 120 );
			sqlTextBox.Multiline = true;
			sqlTextBox.ScrollBars = ScrollBars.Vertical;
			sqlTextBox.AcceptsReturn = true;
			okButton = AddButtons( this, 222, okButton_Click );
		}
	}

	/// <summary>
	/// Adds a shortcut to a report, or edits one: its name, its filter (a condition on the
	/// report's rows) and whether everyone has it or only the user. OK stays off while the name is
	/// empty.
	/// </summary>
	public sealed class AddEditReportShortcutForm : BaseForm
	{
		private TextBox nameTextBox;
		private TextBox filterTextBox;
		private CheckBox everyoneCheckBox;
		private Button okButton;

		private readonly ReportShortcut _shortcut;

		public AddEditReportShortcutForm( int reportId, int reportShortcutId )
		{
			InitializeComponent();
			_shortcut = reportShortcutId == 0 ? new ReportShortcut { ReportId = reportId } : new ReportShortcuts().GetByReportShortcutId( reportShortcutId );
			Text = reportShortcutId == 0 ? "res_manageReports_AddShortcut" : "res_manageReports_EditShortcut";
			nameTextBox.Text = _shortcut.Name;
			filterTextBox.Text = _shortcut.ParametersSql;
			// UserId 0 is the everyone marker that GetWithReportsByUserId's query also matches.
			everyoneCheckBox.Checked = _shortcut.UserId == 0;
			RefreshOkButton( this, EventArgs.Empty );
		}

		public int ReportShortcutId
		{
			get { return _shortcut.ReportShortcutId; }
		}

		private void RefreshOkButton( object sender, EventArgs e )
		{
			okButton.Enabled = nameTextBox.Text.Trim().Length > 0;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			_shortcut.Name = nameTextBox.Text.Trim();
			_shortcut.ParametersSql = filterTextBox.Text.Trim();
			// Checking everyone, or having no signed-in user, stores 0; otherwise the shortcut
			// belongs to the current user only.
			_shortcut.UserId = everyoneCheckBox.Checked || _currentUser == null ? 0 : _currentUser.UserId;
			if( _shortcut.ReportShortcutId == 0 )
			{
				new ReportShortcuts().AddReportShortcut( _shortcut );
			}
			else
			{
				new ReportShortcuts().UpdateReportShortcut( _shortcut );
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Uses the same layout helpers as AddEditReportForm; with three rows 26 pixels apart, the
		/// buttons sit at 96 and the client height becomes 131.
		/// </summary>
		private void InitializeComponent()
		{
			nameTextBox = AddEditReportForm.AddField( this, new TextBox(), "nameTextBox", "res_manageReports_Name", 12, 20 );
			nameTextBox.MaxLength = 255;
			nameTextBox.TextChanged += RefreshOkButton;
			filterTextBox = AddEditReportForm.AddField( this, new TextBox(), "filterTextBox", "res_manageReports_Filter", 38, 20 );
			everyoneCheckBox = AddEditReportForm.AddField( this, new CheckBox(), "everyoneCheckBox", "res_manageReports_Everyone", 64, 20 );
			okButton = AddEditReportForm.AddButtons( this, 96, okButton_Click );
		}
	}
}
