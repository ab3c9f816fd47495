using System;
using System.Data;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A drop-down list of the rows of a table, each shown by its DataTextField and standing for
	/// the integer of its DataIdField, optionally headed by a root item of value 0.
	/// </summary>
	public class DataComboBox : ComboBox
	{
		public bool ShowRootItem { get; set; }
		public string RootItemText { get; set; }
		public DataTable DataTableSource { get; set; }
		public string DataIdField { get; set; }
		public string DataTextField { get; set; }

		/// <summary>
		/// Fills the list again from DataTableSource.
		/// </summary>
		public void RefreshDataComboBox()
		{
			Items.Clear();
			if( ShowRootItem )
			{
				Items.Add( new DataComboBoxItem( RootItemText, 0 ) );
			}
			if( DataTableSource != null )
			{
				foreach( DataRow row in DataTableSource.Rows )
				{
					Items.Add( new DataComboBoxItem( row[DataTextField].ToString(), Convert.ToInt32( row[DataIdField] ) ) );
				}
			}
		}

		/// <summary>
		/// Selects the item of a value; the selection stays as it is when no item has it.
		/// </summary>
		public void SelectItemByValue( int value )
		{
			for( int i = 0; i < Items.Count; i++ )
			{
				DataComboBoxItem item = Items[i] as DataComboBoxItem;
				if( item != null && item.Value == value )
				{
					SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// The value of the selected item, 0 when none is selected.
		/// </summary>
		public int GetSelectedItemValue()
		{
			DataComboBoxItem item = SelectedItem as DataComboBoxItem;
			return item == null ? 0 : item.Value;
		}

		public class DataComboBoxItem
		{
			public DataComboBoxItem( string text, int value )
			{
				Text = text;
				Value = value;
			}

			public string Text { get; }
			public int Value { get; }

			public override string ToString()
			{
				return Text;
			}
		}
	}
}
