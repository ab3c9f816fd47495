using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;

namespace Telrino.OnTimeWinControls
{
	public static partial class UIUtils
	{
		/// <summary>
		/// The innermost control among the controls and their children that has the focus; null when
		/// none has.
		/// </summary>
		public static Control GetFocusedControl( Control.ControlCollection controls )
		{
			foreach( Control control in controls )
			{
				if( control.ContainsFocus )
				{
					Control inner = GetFocusedControl( control.Controls );
					return inner ?? control;
				}
			}
			return null;
		}

		/// <summary>
		/// The drag's KeyState (1 left, 2 right, 16 middle button; 4 Shift, 8 Ctrl, 32 Alt). Mono
		/// reports none (0) while a drag runs: the left button is then the one held, with the
		/// modifier keys that are down.
		/// </summary>
		public static int GetDragKeyState( DragEventArgs ea )
		{
			Keys keys = Control.ModifierKeys;
			return ea.KeyState != 0 ? ea.KeyState : 1 | ( ( keys & Keys.Shift ) != 0 ? 4 : 0 ) | ( ( keys & Keys.Control ) != 0 ? 8 : 0 ) | ( ( keys & Keys.Alt ) != 0 ? 32 : 0 );
		}

		/// <summary>
		/// Asks for one line of text with OK and Cancel buttons. The value is the text typed on
		/// OK and the default value on Cancel.
		/// </summary>
		public static DialogResult InputBox( string title, string header, string prompt, string defaultValue, out string value )
		{
			return InputBox( title, header, prompt, defaultValue, out value, "res_ok_Button", "res_cancel_Button", 0 );
		}

		public static DialogResult InputBox( string title, string header, string prompt, string defaultValue, out string value, string okText, string cancelText )
		{
			return InputBox( title, header, prompt, defaultValue, out value, okText, cancelText, 0 );
		}

		/// <summary>
		/// As above, with the texts of the two buttons ("res_" keys are looked up) and the
		/// longest text that may be typed (0 for no limit).
		/// </summary>
		public static DialogResult InputBox( string title, string header, string prompt, string defaultValue, out string value, string okText, string cancelText, int maxLength )
		{
			Color color = Color.Empty;
			return ShowInputBox( title, header, prompt, defaultValue, out value, false, ref color, okText, cancelText, maxLength );
		}

		/// <summary>
		/// As above, with a colour that the user can pick too (Color.Empty for none); it is
		/// changed on OK only.
		/// </summary>
		public static DialogResult InputBox( string title, string header, string prompt, string defaultValue, out string value, ref Color color, string okText, string cancelText )
		{
			return ShowInputBox( title, header, prompt, defaultValue, out value, true, ref color, okText, cancelText, 0 );
		}

		private static DialogResult ShowInputBox( string title, string header, string prompt, string defaultValue, out string value, bool pickColor, ref Color color, string okText, string cancelText, int maxLength )
		{
			using( InputBoxForm form = new InputBoxForm( pickColor ) )
			{
				form.Text = title;
				form.headerLabel.Text = header;
				form.headerLabel.Visible = !string.IsNullOrEmpty( header );
				form.promptLabel.Text = prompt;
				form.valueTextBox.Text = defaultValue;
				form.valueTextBox.MaxLength = maxLength > 0 ? maxLength : 32767;
				form.okButton.Text = okText;
				form.cancelButton.Text = cancelText;
				form.Color = color;
				Utils.LocalizeControls( form, Utils.GetResourceManager(), "res_" );
				DialogResult result = form.ShowDialog();
				value = result == DialogResult.OK ? form.valueTextBox.Text : defaultValue;
				if( result == DialogResult.OK )
				{
					color = form.Color;
				}
				return result;
			}
		}
	}

	/// <summary>
	/// The dialog of UIUtils.InputBox: a header, a prompt, the text box, a colour button when a
	/// colour is asked for, and OK and Cancel.
	/// </summary>
	internal sealed class InputBoxForm : Form
	{
		internal readonly Label headerLabel = new Label();
		internal readonly Label promptLabel = new Label();
		internal readonly TextBox valueTextBox = new TextBox();
		internal readonly Button colorButton = new Button();
		internal readonly ColorDialog colorDialog = new ColorDialog();
		internal readonly Button okButton = new Button();
		internal readonly Button cancelButton = new Button();
		private Color _color;

		public InputBoxForm( bool pickColor )
		{
			headerLabel.Font = new Font( Font, FontStyle.Bold );
			headerLabel.SetBounds( 8, 8, 320, 18 );
			promptLabel.SetBounds( 8, 30, 320, 18 );
			valueTextBox.SetBounds( 8, 50, pickColor ? 280 : 320, 20 );
			colorButton.SetBounds( 296, 49, 32, 22 );
			colorButton.Text = "...";
			colorButton.Visible = pickColor;
			colorButton.Click += new EventHandler( colorButton_Click );
			okButton.SetBounds( 172, 82, 75, 23 );
			okButton.DialogResult = DialogResult.OK;
			cancelButton.SetBounds( 253, 82, 75, 23 );
			cancelButton.DialogResult = DialogResult.Cancel;
			Controls.AddRange( new Control[] { headerLabel, promptLabel, valueTextBox, colorButton, okButton, cancelButton } );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size( 336, 113 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// The colour picked; the colour button shows it.
		/// </summary>
		public Color Color
		{
			get { return _color; }
			set
			{
				_color = value;
				colorButton.BackColor = value.IsEmpty ? SystemColors.Control : value;
			}
		}

		private void colorButton_Click( object sender, EventArgs e )
		{
			colorDialog.Color = Color;
			if( colorDialog.ShowDialog( this ) == DialogResult.OK )
			{
				Color = colorDialog.Color;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				colorDialog.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
