/*
 * Edits the database-wide GlobalSettings held in _gs. The constructor builds the controls and then
 * copies the settings into them. OK checks that no item type name is blank, records what changed
 * against the still-unsaved values, writes every control back, saves, and resets the
 * GlobalSettings cache. The two flags are set only by OK, so callers read them after the dialog
 * returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The options every user of the database shares (GlobalSettings): the names of the item
	/// types and which of their tabs show, the item screens' options, locks and wiki comments.
	/// OK saves them; LabelsChanged and HtmlEditorChanged tell the main window what to reload.
	/// </summary>
	public class SystemOptionsForm : Telrino.WinControls.BaseForm
	{
		private GroupBox itemTypesGroupBox;
		private Label defectLabel;
		private Label featureLabel;
		private Label taskLabel;
		private Label incidentLabel;
		private TextBox defectsTextBox;
		private TextBox featuresTextBox;
		private TextBox tasksTextBox;
		private TextBox incidentsTextBox;
		private CheckBox showDefectsTabCheckBox;
		private CheckBox showFeaturesTabCheckBox;
		private CheckBox showTasksTabCheckBox;
		private CheckBox showIncidentsTabCheckBox;
		private GroupBox generalGroupBox;
		private CheckBox useHtmlDetailFieldsCheckBox;
		private CheckBox stampAtBottomCheckBox;
		private CheckBox hideCompleteTaskCheckBoxesCheckBox;
		private CheckBox useVotingCheckBox;
		private CheckBox includeInactiveUsersCheckBox;
		private CheckBox showDatabaseInformationCheckBox;
		private GroupBox locksGroupBox;
		private Label lockTimeoutLabel;
		private NumericUpDown lockTimeoutNumericUpDown;
		private CheckBox autoRefreshLockCheckBox;
		private GroupBox wikiGroupBox;
		private CheckBox askForCommentCheckBox;
		private CheckBox requireCommentCheckBox;
		private Button okButton;
		private Button cancelButton;

		/// <summary>
		/// Both stay false unless OK gets past the blank-name check.
		/// </summary>
		private bool _labelsChanged;
		private bool _htmlEditorChanged;

		public SystemOptionsForm()
		{
			InitializeComponent();
			// LoadSettings needs the controls that InitializeComponent creates, so these two calls
			// must run in this order.
			LoadSettings();
		}

		/// <summary>
		/// Whether OK changed the name of any item type.
		/// </summary>
		public bool LabelsChanged
		{
			get { return _labelsChanged; }
		}

		/// <summary>
		/// Whether OK changed the choice of the HTML editor for detail fields.
		/// </summary>
		public bool HtmlEditorChanged
		{
			get { return _htmlEditorChanged; }
		}

		private void LoadSettings()
		{
			defectsTextBox.Text = _gs.DefectPluralString;
			featuresTextBox.Text = _gs.FeaturePluralString;
			tasksTextBox.Text = _gs.TaskPluralString;
			incidentsTextBox.Text = _gs.IncidentPluralString;
			showDefectsTabCheckBox.Checked = _gs.MainTabSettings.ShowDefectsTab;
			showFeaturesTabCheckBox.Checked = _gs.MainTabSettings.ShowFeaturesTab;
			showTasksTabCheckBox.Checked = _gs.MainTabSettings.ShowTasksTab;
			showIncidentsTabCheckBox.Checked = _gs.MainTabSettings.ShowIncidentsTab;
			useHtmlDetailFieldsCheckBox.Checked = _gs.UseHTMLDetailFields;
			stampAtBottomCheckBox.Checked = _gs.StampAtBottom;
			hideCompleteTaskCheckBoxesCheckBox.Checked = _gs.HideCompleteTaskCheckBoxes;
			useVotingCheckBox.Checked = _gs.UseVoting;
			includeInactiveUsersCheckBox.Checked = _gs.IncludeInactiveUsers;
			showDatabaseInformationCheckBox.Checked = _gs.ShowDatabaseInformation;
			// NumericUpDown throws when Value falls outside Minimum..Maximum, so the stored
			// timeout is first clamped into 1..1440: 0 shows as 1 and 2000 as 1440, and OK then
			// saves the clamped value.
			lockTimeoutNumericUpDown.Value = Math.Max( lockTimeoutNumericUpDown.Minimum, Math.Min( lockTimeoutNumericUpDown.Maximum, _gs.LockTimeout ) );
			autoRefreshLockCheckBox.Checked = _gs.AutoRefreshLock;
			askForCommentCheckBox.Checked = _gs.AskForCommentSaveWikiPages;
			requireCommentCheckBox.Checked = _gs.RequireCommentSaveWikiPages;
		}

		/// <summary>
		/// Keeps the dialog open while an item type has no name; otherwise saves the settings and
		/// notes what changed.
		/// </summary>
		private void okButton_Click( object sender, EventArgs e )
		{
			// The OK button has no DialogResult of its own, so returning here keeps the dialog
			// open with focus on the first blank box.
			foreach( TextBox textBox in new[] { defectsTextBox, featuresTextBox, tasksTextBox, incidentsTextBox } )
			{
				if( textBox.Text.Trim().Length == 0 )
				{
					MessageBox.Show( this, _rm.GetString( "systemOptions_EmptyLabel" ), Text );
					textBox.Focus();
					return;
				}
			}

			// Names are compared after trimming, so changing "Bugs" to " Bugs " counts as no
			// change; this has to run before the values are written back below.
			_labelsChanged = _gs.DefectPluralString != defectsTextBox.Text.Trim() || _gs.FeaturePluralString != featuresTextBox.Text.Trim() ||
				_gs.TaskPluralString != tasksTextBox.Text.Trim() || _gs.IncidentPluralString != incidentsTextBox.Text.Trim();
			_htmlEditorChanged = _gs.UseHTMLDetailFields != useHtmlDetailFieldsCheckBox.Checked;

			_gs.DefectPluralString = defectsTextBox.Text.Trim();
			_gs.FeaturePluralString = featuresTextBox.Text.Trim();
			_gs.TaskPluralString = tasksTextBox.Text.Trim();
			_gs.IncidentPluralString = incidentsTextBox.Text.Trim();
			_gs.MainTabSettings.ShowDefectsTab = showDefectsTabCheckBox.Checked;
			_gs.MainTabSettings.ShowFeaturesTab = showFeaturesTabCheckBox.Checked;
			_gs.MainTabSettings.ShowTasksTab = showTasksTabCheckBox.Checked;
			_gs.MainTabSettings.ShowIncidentsTab = showIncidentsTabCheckBox.Checked;
			_gs.UseHTMLDetailFields = useHtmlDetailFieldsCheckBox.Checked;
			_gs.StampAtBottom = stampAtBottomCheckBox.Checked;
			_gs.HideCompleteTaskCheckBoxes = hideCompleteTaskCheckBoxesCheckBox.Checked;
			_gs.UseVoting = useVotingCheckBox.Checked;
			_gs.IncludeInactiveUsers = includeInactiveUsersCheckBox.Checked;
			_gs.ShowDatabaseInformation = showDatabaseInformationCheckBox.Checked;
			_gs.LockTimeout = ( int )lockTimeoutNumericUpDown.Value;
			_gs.AutoRefreshLock = autoRefreshLockCheckBox.Checked;
			_gs.AskForCommentSaveWikiPages = askForCommentCheckBox.Checked;
			_gs.RequireCommentSaveWikiPages = requireCommentCheckBox.Checked;
			// ResetCache comes after Save, so the cache is cleared only once the new values are
			// stored.
			_gs.Save();
			GlobalSettings.ResetCache();

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// A check box at the given place in a group box.
		/// </summary>
		private static CheckBox AddCheckBox( GroupBox groupBox, string name, string text, int x, int y, int width )
		{
			// Every check box is 20 pixels high and belongs to the given group box; the caller
			// keeps the returned reference in its field.
			CheckBox checkBox = new CheckBox();
			checkBox.Name = name;
			checkBox.Text = text;
			checkBox.Location = new Point( x, y );
			checkBox.Size = new Size( width, 20 );
			groupBox.Controls.Add( checkBox );
			return checkBox;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The item-type rows are built in a loop, 26 pixels apart, with names made from the
		/// arrays; for example, row 3 gives "incidentsTextBox" and "showIncidentsTabCheckBox" at y
		/// 102. The array entries are then copied to the named fields that LoadSettings and OK use.
		/// </summary>
		private void InitializeComponent()
		{
			itemTypesGroupBox = new GroupBox();
			generalGroupBox = new GroupBox();
			locksGroupBox = new GroupBox();
			wikiGroupBox = new GroupBox();
			lockTimeoutLabel = new Label();
			lockTimeoutNumericUpDown = new NumericUpDown();
			okButton = new Button();
			cancelButton = new Button();
			itemTypesGroupBox.SuspendLayout();
			generalGroupBox.SuspendLayout();
			locksGroupBox.SuspendLayout();
			wikiGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(lockTimeoutNumericUpDown)).BeginInit();
			SuspendLayout();
			//
			// itemTypesGroupBox: the name of each item type and whether its tab shows
			//
			itemTypesGroupBox.Location = new Point( 8, 8 );
			itemTypesGroupBox.Name = "itemTypesGroupBox";
			itemTypesGroupBox.Size = new Size( 424, 136 );
			itemTypesGroupBox.Text = "res_systemOptions_ItemTypes";
			Label[] labels = new Label[4];
			TextBox[] textBoxes = new TextBox[4];
			CheckBox[] checkBoxes = new CheckBox[4];
			string[] names = { "defect", "feature", "task", "incident" };
			string[] keys = { "Defect", "Feature", "Task", "Incident" };
			for( int i = 0; i < 4; i++ )
			{
				labels[i] = new Label();
				labels[i].Name = names[i] + "Label";
				labels[i].Text = "res_systemOptions_" + keys[i] + "Label";
				labels[i].Location = new Point( 12, 27 + i * 26 );
				labels[i].Size = new Size( 100, 18 );
				textBoxes[i] = new TextBox();
				textBoxes[i].Name = names[i] + "sTextBox";
				textBoxes[i].Location = new Point( 116, 24 + i * 26 );
				textBoxes[i].Size = new Size( 176, 20 );
				textBoxes[i].MaxLength = 50;
				itemTypesGroupBox.Controls.Add( labels[i] );
				itemTypesGroupBox.Controls.Add( textBoxes[i] );
				checkBoxes[i] = AddCheckBox( itemTypesGroupBox, "show" + keys[i] + "sTabCheckBox", "res_systemOptions_ShowTab", 304, 24 + i * 26, 112 );
			}
			defectLabel = labels[0];
			featureLabel = labels[1];
			taskLabel = labels[2];
			incidentLabel = labels[3];
			defectsTextBox = textBoxes[0];
			featuresTextBox = textBoxes[1];
			tasksTextBox = textBoxes[2];
			incidentsTextBox = textBoxes[3];
			showDefectsTabCheckBox = checkBoxes[0];
			showFeaturesTabCheckBox = checkBoxes[1];
			showTasksTabCheckBox = checkBoxes[2];
			showIncidentsTabCheckBox = checkBoxes[3];
			//
			// generalGroupBox
			//
			generalGroupBox.Location = new Point( 8, 152 );
			generalGroupBox.Name = "generalGroupBox";
			generalGroupBox.Size = new Size( 424, 174 );
			generalGroupBox.Text = "res_systemOptions_General";
			useHtmlDetailFieldsCheckBox = AddCheckBox( generalGroupBox, "useHtmlDetailFieldsCheckBox", "res_systemOptions_UseHTMLDetailFields", 12, 22, 400 );
			stampAtBottomCheckBox = AddCheckBox( generalGroupBox, "stampAtBottomCheckBox", "res_systemOptions_StampAtBottom", 12, 46, 400 );
			hideCompleteTaskCheckBoxesCheckBox = AddCheckBox( generalGroupBox, "hideCompleteTaskCheckBoxesCheckBox", "res_systemOptions_HideCompleteTaskCheckBoxes", 12, 70, 400 );
			useVotingCheckBox = AddCheckBox( generalGroupBox, "useVotingCheckBox", "res_systemOptions_UseVoting", 12, 94, 400 );
			includeInactiveUsersCheckBox = AddCheckBox( generalGroupBox, "includeInactiveUsersCheckBox", "res_systemOptions_IncludeInactiveUsers", 12, 118, 400 );
			showDatabaseInformationCheckBox = AddCheckBox( generalGroupBox, "showDatabaseInformationCheckBox", "res_systemOptions_ShowDatabaseInformation", 12, 142, 400 );
			//
			// locksGroupBox
			//
			locksGroupBox.Location = new Point( 8, 334 );
			locksGroupBox.Name = "locksGroupBox";
			locksGroupBox.Size = new Size( 424, 76 );
			locksGroupBox.Text = "res_systemOptions_Locks";
			lockTimeoutLabel.Location = new Point( 12, 25 );
			lockTimeoutLabel.Name = "lockTimeoutLabel";
			lockTimeoutLabel.Size = new Size( 200, 18 );
			lockTimeoutLabel.Text = "res_systemOptions_LockTimeout";
			lockTimeoutNumericUpDown.Location = new Point( 216, 22 );
			lockTimeoutNumericUpDown.Name = "lockTimeoutNumericUpDown";
			lockTimeoutNumericUpDown.Size = new Size( 64, 20 );
			lockTimeoutNumericUpDown.Minimum = 1;
			lockTimeoutNumericUpDown.Maximum = 1440;
			locksGroupBox.Controls.Add( lockTimeoutLabel );
			locksGroupBox.Controls.Add( lockTimeoutNumericUpDown );
			autoRefreshLockCheckBox = AddCheckBox( locksGroupBox, "autoRefreshLockCheckBox", "res_systemOptions_AutoRefreshLock", 12, 48, 400 );
			//
			// wikiGroupBox
			//
			wikiGroupBox.Location = new Point( 8, 418 );
			wikiGroupBox.Name = "wikiGroupBox";
			wikiGroupBox.Size = new Size( 424, 76 );
			wikiGroupBox.Text = "res_systemOptions_Wiki";
			askForCommentCheckBox = AddCheckBox( wikiGroupBox, "askForCommentCheckBox", "res_systemOptions_AskForCommentSaveWikiPages", 12, 22, 400 );
			requireCommentCheckBox = AddCheckBox( wikiGroupBox, "requireCommentCheckBox", "res_systemOptions_RequireCommentSaveWikiPages", 12, 46, 400 );
			//
			// okButton
			//
			okButton.Location = new Point( 276, 504 );
			okButton.Name = "okButton";
			okButton.Size = new Size( 75, 23 );
			okButton.Text = "res_ok_Button";
			okButton.Click += new EventHandler( okButton_Click );
			//
			// cancelButton
			//
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point( 357, 504 );
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size( 75, 23 );
			cancelButton.Text = "res_cancel_Button";
			//
			// SystemOptionsForm
			//
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size( 440, 536 );
			Controls.Add( itemTypesGroupBox );
			Controls.Add( generalGroupBox );
			Controls.Add( locksGroupBox );
			Controls.Add( wikiGroupBox );
			Controls.Add( okButton );
			Controls.Add( cancelButton );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SystemOptionsForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_systemOptions_Title";
			itemTypesGroupBox.ResumeLayout( false );
			itemTypesGroupBox.PerformLayout();
			generalGroupBox.ResumeLayout( false );
			locksGroupBox.ResumeLayout( false );
			wikiGroupBox.ResumeLayout( false );
			((System.ComponentModel.ISupportInitialize)(lockTimeoutNumericUpDown)).EndInit();
			ResumeLayout( false );
		}

		#endregion
	}
}
