/*
 * Dialog that links one item, or each item in ItemList, to a single other item chosen by kind and
 * number under a relation type. Save checks that the other item exists through OnTimeItems. It
 * then writes one ItemRelations row per source item with a parameterised MySQL insert, placing the
 * source on side 1 and the chosen item on side 2. It derives from Form directly and fetches its
 * messages from Utils.GetResourceManager().
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Relates the item (or each of the items) to another item: the relation type, the other
	/// item's kind and id (table ItemRelations).
	/// </summary>
	public class AddEditItemRelationForm : Form
	{
		private readonly ComboBox _relationTypeComboBox = new ComboBox { Name = "relationTypeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 10, Width = 210 };
		private readonly ComboBox _itemTypeComboBox = new ComboBox { Name = "itemTypeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 40, Width = 120 };
		private readonly TextBox _itemIdTextBox = new TextBox { Name = "itemIdTextBox", Left = 100, Top = 70, Width = 70 };
		private readonly Button _okButton = new Button { Name = "okButton", Text = "OK", Left = 155, Top = 100 };
		private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 235, Top = 100 };

		public AddEditItemRelationForm()
		{
			Text = "Link items";
			ClientSize = new System.Drawing.Size( 320, 130 );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Controls.AddRange( new Control[] { new Label { Text = "Relation type:", Left = 10, Top = 13, Width = 90 }, new Label { Text = "Item kind:", Left = 10, Top = 43, Width = 90 },
				new Label { Text = "Number:", Left = 10, Top = 73, Width = 90 }, _relationTypeComboBox, _itemTypeComboBox, _itemIdTextBox, _okButton, _cancelButton } );
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			_relationTypeComboBox.DataSource = new ItemRelationTypes().GetAllDataSet().Tables[0];
			_relationTypeComboBox.DisplayMember = "Name";
			_relationTypeComboBox.ValueMember = "ItemRelationTypeId";
			_itemTypeComboBox.DataSource = new[] { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task, ItemTypes.Incident };
			_okButton.Click += delegate { Save(); };
		}

		public User CurrentUser { get; set; }
		public ItemTypes ItemType { get; set; }
		public ItemIdHelper ItemId { get; set; }
		/// <summary>
		/// When set, ItemList replaces ItemId as the set of source items, and every one of them is
		/// recorded with ItemType.
		/// </summary>
		public List<ItemIdHelper> ItemList { get; set; }

		private void Save()
		{
			int otherId;
			// With no relation type selected, e.g. when none are defined, the click leaves the
			// dialog open without a message.
			if( _relationTypeComboBox.SelectedValue == null ) return;
			// A non-numeric number and a number with no item of the chosen kind get the same
			// not-found message.
			if( !int.TryParse( _itemIdTextBox.Text, out otherId ) || OnTimeItems.GetOnTimeItems( ( ItemTypes )_itemTypeComboBox.SelectedItem ).GetByItemId( otherId ) == null )
			{
				MessageBox.Show( this, Utils.GetResourceManager().GetString( "addEditItemRelation_Error_ItemNotFound" ), Utils.GetResourceManager().GetString( "error_Header" ), MessageBoxButtons.OK );
				return;
			}
			// With ItemList null, a one-element list holding ItemId is used. Rows are inserted one
			// at a time, so a failure partway leaves the earlier links in place.
			foreach( ItemIdHelper item in ItemList ?? new List<ItemIdHelper> { ItemId } )
			{
				SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "INSERT INTO ItemRelations (ItemRelationTypeId, ItemType1, ItemId1, ItemType2, ItemId2) VALUES (@type, @t1, @i1, @t2, @i2)",
					new MySqlParameter( "@type", _relationTypeComboBox.SelectedValue ), new MySqlParameter( "@t1", ( int )ItemType ), new MySqlParameter( "@i1", item.ItemId ),
					new MySqlParameter( "@t2", ( int )( ItemTypes )_itemTypeComboBox.SelectedItem ), new MySqlParameter( "@i2", otherId ) );
			}
			DialogResult = DialogResult.OK;
		}
	}
}
