/*
 * Saves the current user's item-list view under a name. On OK the view settings for ItemType are
 * serialized to XML and inserted as a new row in Views, along with the user, the type, the trimmed
 * name and the private flag. Each save adds a row; nothing here updates an existing view.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Saves the current user's view of the item list of ItemType (the features list unless the tab
	/// gives its kind) under a name (table Views), private or seen by everyone.
	/// </summary>
	public class AddViewForm : Form
	{
		private readonly TextBox _nameTextBox = new TextBox { Name = "nameTextBox", Left = 10, Top = 10, Width = 250 };
		/// <summary>
		/// New views start out private.
		/// </summary>
		private readonly CheckBox _privateCheckBox = new CheckBox { Name = "privateCheckBox", Text = "Private", Left = 10, Top = 40, Checked = true };
		private readonly Button _okButton = new Button { Name = "okButton", Text = "OK", Left = 100, Top = 70 };
		private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 185, Top = 70 };

		public AddViewForm()
		{
			Text = "Save view";
			ClientSize = new System.Drawing.Size( 270, 100 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Controls.AddRange( new Control[] { _nameTextBox, _privateCheckBox, _okButton, _cancelButton } );
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			_okButton.Click += delegate { Save(); };
		}

		public Telrino.OnTime.DataLayer.Items.ItemTypes ItemType { get; set; } = Telrino.OnTime.DataLayer.Items.ItemTypes.Feature;

		private void Save()
		{
			// A blank name returns without a message and leaves the dialog open.
			if( _nameTextBox.Text.Trim().Length == 0 ) return;
			// The current user is read from the AppDomain data slot "CurrentUser".
			User user = ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO Views (UserId, ItemType, Name, Private, ViewXml) VALUES (@user, @type, @name, @private, @xml)",
				new MySqlParameter( "@user", user.UserId ), new MySqlParameter( "@type", ( int )ItemType ), new MySqlParameter( "@name", _nameTextBox.Text.Trim() ), new MySqlParameter( "@private", _privateCheckBox.Checked ), new MySqlParameter( "@xml", ViewXml( user.Settings.GetItemView( ItemType ) ) ) );
			DialogResult = DialogResult.OK;
		}

		private static string ViewXml( ViewData view )
		{
			System.IO.StringWriter writer = new System.IO.StringWriter();
			// The XML is written to a StringWriter, so the whole view ends up as a single string
			// for the ViewXml column.
			new System.Xml.Serialization.XmlSerializer( typeof( ViewData ) ).Serialize( writer, view );
			return writer.ToString();
		}
	}
}
