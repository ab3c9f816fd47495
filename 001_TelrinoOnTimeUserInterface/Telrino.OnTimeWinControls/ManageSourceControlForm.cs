using System.Drawing;
using System.Windows.Forms;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// Stand-in for the source control (SCM) set-up of a project, which works with source control
	/// servers that are not part of this program: it shows the project the set-up is for and
	/// closes with OK or Cancel, so that OK tells the item screens the settings changed.
	/// </summary>
	public class ManageSourceControlForm : BaseForm
	{
		private readonly Label projectLabel = new Label { Location = new Point( 12, 15 ), AutoSize = true };
		private readonly Label pathLabel = new Label { Location = new Point( 12, 40 ), AutoSize = true };
		private readonly Button okButton = new Button { Location = new Point( 174, 76 ), Text = "res_okButton", DialogResult = DialogResult.OK };
		private readonly Button cancelButton = new Button { Location = new Point( 255, 76 ), Text = "res_cancelButton", DialogResult = DialogResult.Cancel };

		public ManageSourceControlForm()
		{
			Text = "res_main_ContextMenu_Projects_ManageSCM";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 342, 111 );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Controls.AddRange( new Control[] { projectLabel, pathLabel, okButton, cancelButton } );
		}

		public int ProjectId { get; set; }
		public int UserId { get; set; }

		public string ProjectName
		{
			get { return projectLabel.Text; }
			set { projectLabel.Text = value; }
		}

		public string ProjectPath
		{
			get { return pathLabel.Text; }
			set { pathLabel.Text = value; }
		}
	}
}
