/*
 * A fixed dialog that asks for one line of text. The caller sets Title, HeaderLabel and
 * InputLabel, which write straight through to the caption and labels, shows the dialog modally and
 * reads ReturnValue when the result is OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Asks for one line of text under a header; OK gives it back as ReturnValue.
	/// </summary>
	public class SingleInputForm : Form
	{
		private readonly Label headerLabel = new Label();
		private readonly Label inputLabel = new Label();
		private readonly TextBox inputTextBox = new TextBox();
		private readonly Button okButton = new Button();
		private readonly Button cancelButton = new Button();

		public SingleInputForm()
		{
			headerLabel.SetBounds( 12, 12, 360, 20 );
			headerLabel.Font = new Font( Font, FontStyle.Bold );
			inputLabel.SetBounds( 12, 42, 120, 20 );
			inputTextBox.Name = "inputTextBox";
			inputTextBox.SetBounds( 136, 40, 236, 20 );
			okButton.Name = "okButton";
			okButton.Text = "OK";
			// Because both buttons carry a DialogResult, a click closes the modal dialog without
			// any Click handler; AcceptButton and CancelButton make Enter and Escape do the same.
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds( 216, 76, 75, 23 );
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds( 297, 76, 75, 23 );
			Controls.AddRange( new Control[] { headerLabel, inputLabel, inputTextBox, okButton, cancelButton } );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size( 384, 111 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string HeaderLabel
		{
			get { return headerLabel.Text; }
			set { headerLabel.Text = value; }
		}

		public string InputLabel
		{
			get { return inputLabel.Text; }
			set { inputLabel.Text = value; }
		}

		public string ReturnValue
		{
			// The text is trimmed on each read, so input made only of spaces gives an empty
			// string.
			get { return inputTextBox.Text.Trim(); }
		}
	}
}
