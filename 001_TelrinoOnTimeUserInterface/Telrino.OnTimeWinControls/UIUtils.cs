using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	public static class UIUtils
	{
		/// <summary>
		/// Fills a list with the rows of a table: each shows the string whose key its textField
		/// holds and stands for the integer of its idField; sort orders the rows (empty for
		/// table order).
		/// </summary>
		public static void FillDataComboBoxFromDataSetResource( DataComboBox comboBox, DataTable table, string textField, string idField, string sort )
		{
			ResourceManager rm = Utils.GetResourceManager();
			comboBox.Items.Clear();
			foreach( DataRowView row in new DataView( table, string.Empty, sort, DataViewRowState.CurrentRows ) )
			{
				comboBox.Items.Add( new DataComboBox.DataComboBoxItem( Utils.GetResourceString( rm, row[textField].ToString(), null ), Convert.ToInt32( row[idField] ) ) );
			}
		}

		/// <summary>
		/// Binds a list to the rows of a table: each shows the string whose key its textField
		/// holds, and its valueField is the list's SelectedValue; sort orders the rows.
		/// </summary>
		public static void FillListFromDataSetResource( ComboBox comboBox, DataTable table, string textField, string valueField, string sort )
		{
			ResourceManager rm = Utils.GetResourceManager();
			DataTable list = new DataTable();
			list.Columns.Add( "DisplayText", typeof( string ) );
			list.Columns.Add( valueField, table.Columns[valueField].DataType );
			foreach( DataRowView row in new DataView( table, string.Empty, sort, DataViewRowState.CurrentRows ) )
			{
				list.Rows.Add( Utils.GetResourceString( rm, row[textField].ToString(), null ), row[valueField] );
			}
			comboBox.DataSource = null;
			comboBox.DisplayMember = "DisplayText";
			comboBox.ValueMember = valueField;
			comboBox.DataSource = list;
		}

		/// <summary>
		/// Asks for one line of text in a dialog titled title, with header above the message.
		/// The value is the text entered on OK, and defaultValue otherwise.
		/// </summary>
		public static DialogResult InputBox( string title, string header, string message, string defaultValue, out string value )
		{
			using( Form form = new Form() )
			using( Label headerLabel = new Label() )
			using( Label messageLabel = new Label() )
			using( TextBox textBox = new TextBox() )
			using( Button okButton = new Button() )
			using( Button cancelButton = new Button() )
			{
				headerLabel.Text = header;
				headerLabel.Font = new Font( headerLabel.Font, FontStyle.Bold );
				headerLabel.SetBounds( 8, 8, 300, 16 );
				messageLabel.Text = message;
				messageLabel.SetBounds( 8, 28, 300, 16 );
				textBox.Name = "inputTextBox";
				textBox.Text = defaultValue;
				textBox.SetBounds( 8, 48, 300, 20 );
				okButton.Text = Utils.GetResourceString( Utils.GetResourceManager(), "ok_Button", null );
				okButton.DialogResult = DialogResult.OK;
				okButton.SetBounds( 152, 76, 75, 23 );
				cancelButton.Text = Utils.GetResourceString( Utils.GetResourceManager(), "cancel_Button", null );
				cancelButton.DialogResult = DialogResult.Cancel;
				cancelButton.SetBounds( 233, 76, 75, 23 );
				form.Text = title;
				form.ClientSize = new Size( 316, 107 );
				form.Controls.AddRange( new Control[] { headerLabel, messageLabel, textBox, okButton, cancelButton } );
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
				form.AcceptButton = okButton;
				form.CancelButton = cancelButton;
				DialogResult result = form.ShowDialog();
				value = result == DialogResult.OK ? textBox.Text : defaultValue;
				return result;
			}
		}
	}
}
