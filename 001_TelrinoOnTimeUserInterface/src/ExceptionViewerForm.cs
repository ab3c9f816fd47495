/*
 * Shows the text of the file at ExceptionManager.LogPath in a read-only, unwrapped monospace box.
 * The box is loaded when the form loads and reloaded after the user confirms deleting the file
 * with Clear.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telrino.Common.ExceptionManagement;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Shows the error log ExceptionManager.Publish writes on this machine; Clear empties it.
	/// </summary>
	public sealed class ExceptionViewerForm : BaseForm
	{
		private TextBox logTextBox;
		private Button clearButton;
		private Button closeButton;

		public ExceptionViewerForm()
		{
			InitializeComponent();
		}

		public User CurrentUser { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RefreshLog();
		}

		private void RefreshLog()
		{
			// A missing file shows the localized no-errors message. An existing but empty file
			// shows an empty box.
			logTextBox.Text = File.Exists(ExceptionManager.LogPath) ? File.ReadAllText(ExceptionManager.LogPath) : _rm.GetString("exceptionViewer_NoErrors");
			// Clear is enabled only while there is a file to delete.
			clearButton.Enabled = File.Exists(ExceptionManager.LogPath);
		}

		private void clearButton_Click(object sender, EventArgs e)
		{
			// Any answer but Yes, including closing the message box, leaves the log file in place.
			if(MessageBox.Show(this, _rm.GetString("exceptionViewer_ClearConfirm"), Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			File.Delete(ExceptionManager.LogPath);
			RefreshLog();
		}

		private void InitializeComponent()
		{
			logTextBox = new TextBox();
			clearButton = new Button();
			closeButton = new Button();
			SuspendLayout();
			logTextBox.Name = "logTextBox";
			logTextBox.Multiline = true;
			logTextBox.ReadOnly = true;
			logTextBox.ScrollBars = ScrollBars.Both;
			logTextBox.WordWrap = false;
			logTextBox.Font = new Font(FontFamily.GenericMonospace, 8.25F);
			logTextBox.Location = new Point(12, 12);
			logTextBox.Size = new Size(660, 400);
			logTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			clearButton.Name = "clearButton";
			clearButton.Text = "res_exceptionViewer_Clear";
			clearButton.Location = new Point(12, 422);
			clearButton.Size = new Size(110, 23);
			clearButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			clearButton.Click += clearButton_Click;
			closeButton.Name = "closeButton";
			closeButton.Text = "res_close_Button";
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new Point(597, 422);
			closeButton.Size = new Size(75, 23);
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			CancelButton = closeButton;
			ClientSize = new Size(684, 457);
			Controls.Add(logTextBox);
			Controls.Add(clearButton);
			Controls.Add(closeButton);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_exceptionViewer_Title";
			ResumeLayout(false);
		}
	}
}
