using System;
using System.Data;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A combo box filled from the rows of a table: each item shows the text field of a row and
	/// stands for its id field, after a root item ("None", ...) when ShowRootItem is set.
	/// </summary>
	public class DataComboBox : ComboBox
	{
		public DataTable DataTableSource { get; set; }
		public string DataIdField { get; set; }
		public string DataTextField { get; set; }
		public bool ShowRootItem { get; set; }
		public string RootItemText { get; set; }
		public int RootItemValue { get; set; }

		/// <summary>
		/// Fills the items again from the rows of the table's default view, in its sort order.
		/// No item is selected afterwards.
		/// </summary>
		public void RefreshDataComboBox()
		{
			BeginUpdate();
			Items.Clear();
			if( ShowRootItem )
			{
				Items.Add( new DataComboBoxItem( RootItemText, RootItemValue ) );
			}
			if( DataTableSource != null )
			{
				foreach( DataRowView row in DataTableSource.DefaultView )
				{
					Items.Add( new DataComboBoxItem( row[DataTextField].ToString(), Convert.ToInt32( row[DataIdField] ) ) );
				}
			}
			EndUpdate();
		}

		/// <summary>
		/// Selects the item that stands for the value; with none, no item is selected.
		/// </summary>
		public void SelectItemByValue( int value )
		{
			for( int i = 0; i < Items.Count; i++ )
			{
				if( ( ( DataComboBoxItem )Items[i] ).Value == value )
				{
					SelectedIndex = i;
					return;
				}
			}
			SelectedIndex = -1;
		}

		/// <summary>
		/// The value of the selected item; -1 when none is selected.
		/// </summary>
		public int GetSelectedItemValue()
		{
			DataComboBoxItem item = SelectedItem as DataComboBoxItem;
			return item == null ? -1 : item.Value;
		}

		/// <summary>
		/// The text of the selected item; empty when none is selected.
		/// </summary>
		public string GetSelectedItemText()
		{
			return SelectedItem == null ? string.Empty : SelectedItem.ToString();
		}

		public sealed class DataComboBoxItem
		{
			public readonly string Text;
			public readonly int Value;

			public DataComboBoxItem( string text, int value )
			{
				Text = text;
				Value = value;
			}

			public override string ToString()
			{
				return Text;
			}
		}
	}
}
