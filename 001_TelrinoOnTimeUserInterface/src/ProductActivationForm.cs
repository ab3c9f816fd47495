using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Takes an activation key to activate the product. No key is accepted: every key entered is
	/// refused and the program keeps its built-in evaluation licence, so the dialog never closes
	/// with OK. With allowCancel it can be closed without a key.
	/// </summary>
	public class ProductActivationForm : Form
	{
		private readonly ResourceManager _rm = Utils.GetResourceManager();
		private readonly Label keyLabel = new Label();
		private readonly TextBox keyTextBox = new TextBox();
		private readonly Button activateButton = new Button();
		private readonly Button cancelButton = new Button();

		public AppSettings Settings { get; set; }

		public ProductActivationForm( bool allowCancel )
		{
			keyLabel.Text = "res_productActivation_Key";
			keyLabel.SetBounds( 8, 11, 120, 18 );
			keyTextBox.SetBounds( 132, 8, 216, 20 );
			activateButton.Text = "res_productActivation_Activate";
			activateButton.SetBounds( 192, 42, 75, 23 );
			activateButton.Click += new EventHandler( activateButton_Click );
			cancelButton.Text = "res_cancel_Button";
			cancelButton.SetBounds( 273, 42, 75, 23 );
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Visible = allowCancel;
			Controls.Add( keyLabel );
			Controls.Add( keyTextBox );
			Controls.Add( activateButton );
			Controls.Add( cancelButton );
			AcceptButton = activateButton;
			CancelButton = cancelButton;
			Text = "res_productActivation_Title";
			ClientSize = new Size( 356, 73 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Utils.LocalizeControls( this, _rm, "res_" );
		}

		private void activateButton_Click( object sender, EventArgs e )
		{
			MessageBox.Show( this, _rm.GetString( "productActivation_KeyRefused" ), Text );
		}
	}
}
