/*
 * An options dialog whose result leaves through an out parameter. The constructor hands the caller
 * its ProjectDetailedCopyOptions object before the dialog is shown. That object is written only
 * when OK passes its name check, so after Cancel it keeps its defaults. The subprojects box is
 * enabled only when the project exists and has children.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Asks what a detailed copy of a project takes along: the copy's name, its subprojects (when
	/// it has any) and its items of each kind. OK fills the options handed out by the constructor.
	/// </summary>
	public class DetailedCopyOptionsForm : BaseForm
	{
		private readonly Label nameLabel = new Label { Location = new Point( 12, 15 ), AutoSize = true, Text = "res_detailedCopy_Name" };
		private readonly TextBox nameTextBox = new TextBox { Location = new Point( 110, 12 ), Width = 220 };
		private readonly CheckBox subprojectsCheckBox = new CheckBox { Location = new Point( 12, 44 ), AutoSize = true, Text = "res_detailedCopy_Subprojects" };
		private readonly CheckBox defectsCheckBox = new CheckBox { Location = new Point( 12, 68 ), AutoSize = true, Text = "res_detailedCopy_Defects" };
		private readonly CheckBox featuresCheckBox = new CheckBox { Location = new Point( 12, 92 ), AutoSize = true, Text = "res_detailedCopy_Features" };
		private readonly CheckBox tasksCheckBox = new CheckBox { Location = new Point( 12, 116 ), AutoSize = true, Text = "res_detailedCopy_Tasks" };
		private readonly Button okButton = new Button { Location = new Point( 174, 148 ), Text = "res_okButton" };
		private readonly Button cancelButton = new Button { Location = new Point( 255, 148 ), Text = "res_cancelButton", DialogResult = DialogResult.Cancel };
		/// <summary>
		/// This is the same instance the caller receives, so its values must be read after
		/// ShowDialog returns OK.
		/// </summary>
		private readonly ProjectDetailedCopyOptions _options = new ProjectDetailedCopyOptions();

		public DetailedCopyOptionsForm( out ProjectDetailedCopyOptions options, string projectName, int projectId )
		{
			// The out parameter is assigned first; the caller holds the reference while the form
			// fills it later.
			options = _options;
			Text = "res_copyProjectDetailed";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 342, 183 );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			okButton.Click += okButton_Click;
			Controls.AddRange( new Control[] { nameLabel, nameTextBox, subprojectsCheckBox, defectsCheckBox, featuresCheckBox, tasksCheckBox, okButton, cancelButton } );
			// The copy's name starts as the source project's name, which the user may change.
			nameTextBox.Text = projectName;
			Project project = new Projects().GetByProjectId( projectId );
			// A missing project (null) disables the box too. It stays unchecked, so
			// CopySubprojects is false in that case.
			subprojectsCheckBox.Enabled = project != null && project.HasChildren;
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			// A blank or all-space name is refused and the dialog stays open. The options object
			// stays untouched.
			if( nameTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( _rm.GetString( "addEditProjects_Error_NameRequired" ), _rm.GetString( "addEditProjects_Error_InvalidData" ) );
				return;
			}
			// The name is stored trimmed, the same way it was checked.
			_options.Name = nameTextBox.Text.Trim();
			_options.CopySubprojects = subprojectsCheckBox.Checked;
			_options.CopyDefects = defectsCheckBox.Checked;
			_options.CopyFeatures = featuresCheckBox.Checked;
			_options.CopyTasks = tasksCheckBox.Checked;
			DialogResult = DialogResult.OK;
		}
	}
}
