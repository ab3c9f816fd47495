using System;
using System.Data;

namespace Telrino.WinControls
{
	/// <summary>
	/// A DataComboBox that shows the rows of a table as a tree: the rows under ParentItemId
	/// first, each followed by its children, indented one step per level (a plain list when
	/// DataParentField is empty).
	/// </summary>
	public class HierarchyComboBox : DataComboBox
	{
		public string DataParentField { get; set; }
		public int ParentItemId { get; set; }

		public new void RefreshDataComboBox()
		{
			if( string.IsNullOrEmpty( DataParentField ) )
			{
				// Without a parent field the rows have no tree: they are listed as they come.
				base.RefreshDataComboBox();
				return;
			}
			BeginUpdate();
			Items.Clear();
			if( ShowRootItem )
			{
				Items.Add( new DataComboBoxItem( RootItemText, RootItemValue ) );
			}
			if( DataTableSource != null )
			{
				AddChildren( ParentItemId, 0 );
			}
			EndUpdate();
		}

		private void AddChildren( int parentId, int level )
		{
			foreach( DataRowView row in DataTableSource.DefaultView )
			{
				if( Convert.ToInt32( row[DataParentField] ) == parentId )
				{
					int id = Convert.ToInt32( row[DataIdField] );
					Items.Add( new DataComboBoxItem( new string( ' ', level * 4 ) + row[DataTextField], id ) );
					if( id != parentId )
					{
						AddChildren( id, level + 1 );
					}
				}
			}
		}
	}
}
