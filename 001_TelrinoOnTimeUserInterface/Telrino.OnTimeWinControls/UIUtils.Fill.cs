using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	public static partial class UIUtils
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
		/// Fills a list with the rows of a view: each shows its textField and stands for the
		/// integer of its idField.
		/// </summary>
		public static void FillCombo( DataComboBox comboBox, DataView view, string idField, string textField )
		{
			comboBox.Items.Clear();
			foreach( DataRowView row in view )
			{
				comboBox.Items.Add( new DataComboBox.DataComboBoxItem( row[textField].ToString(), Convert.ToInt32( row[idField] ) ) );
			}
		}

		/// <summary>
		/// Fills a list with the values of an enum that the string table names (Utils.FindEnumResourceString),
		/// each showing that string and standing for the value's number.
		/// </summary>
		public static void FillComboFromEnum( DataComboBox comboBox, Type enumType, ResourceManager rm )
		{
			comboBox.Items.Clear();
			foreach( Enum value in Enum.GetValues( enumType ) )
			{
				string text = Utils.FindEnumResourceString( rm, value );
				if( text != null )
				{
					comboBox.Items.Add( new DataComboBox.DataComboBoxItem( text, Convert.ToInt32( value ) ) );
				}
			}
		}

		/// <summary>
		/// Calls the handler whenever the user changes a value in a control or any control in it:
		/// text of a text box, check of a check box or radio button, selection of a list.
		/// </summary>
		public static void HookChangeEvent( Control control, EventHandler handler )
		{
			if( control is TextBoxBase )
				control.TextChanged += handler;
			else if( control is CheckBox )
				( ( CheckBox )control ).CheckedChanged += handler;
			else if( control is RadioButton )
				( ( RadioButton )control ).CheckedChanged += handler;
			else if( control is ComboBox )
				( ( ComboBox )control ).SelectedIndexChanged += handler;
			foreach( Control child in control.Controls )
			{
				HookChangeEvent( child, handler );
			}
		}

		/// <summary>
		/// Binds a list to the rows of a table: each shows the string whose key its textField
		/// holds, and its valueField is the list's SelectedValue; the table's default view filters
		/// the rows and sort orders them.
		/// </summary>
		public static void FillListFromDataSetResource( ComboBox comboBox, DataTable table, string textField, string valueField, string sort )
		{
			ResourceManager rm = Utils.GetResourceManager();
			DataTable list = new DataTable();
			list.Columns.Add( "DisplayText", typeof( string ) );
			list.Columns.Add( valueField, table.Columns[valueField].DataType );
			foreach( DataRowView row in new DataView( table, table.DefaultView.RowFilter, sort, DataViewRowState.CurrentRows ) )
			{
				list.Rows.Add( Utils.GetResourceString( rm, row[textField].ToString(), null ), row[valueField] );
			}
			comboBox.DataSource = null;
			comboBox.DisplayMember = "DisplayText";
			comboBox.ValueMember = valueField;
			comboBox.DataSource = list;
		}

		/// <summary>
		/// Builds a tree's nodes from the rows of a table: each shows its textField, is tagged with
		/// its tagField and hangs under the node of the row its parentField names. Rows whose
		/// parent is rootParentId, or not in the table, are at the top, under a root node showing
		/// rootText when showRoot is set.
		/// </summary>
		public static void FillDataTreeView( DataTreeView tree, DataTable table, string tagField, string textField, string parentField, int rootParentId, string rootText, bool showRoot )
		{
			tree.DataTableSource = table;
			tree.DataTagField = tagField;
			tree.DataTextField = textField;
			tree.DataParentField = parentField;
			tree.RootNodeText = rootText;
			tree.ShowRootParent = showRoot;
			tree.RefreshDataTree();
		}

		/// <summary>
		/// Fills a tree combo box with the projects of the table that the user's role reaches:
		/// first a "Favorites" header (tagged -1) with the user's favourite projects (rows with a
		/// FavoriteId above 0), then the project tree, under an "All projects" item (tagged 0)
		/// when showAllProjects is set; the selected project is then selected in that tree. The
		/// combo box gets a copy of the rows, disposed with it.
		/// </summary>
		public static void FillProjectFavoritesComboBox( TreeViewComboBox comboBox, User user, DataSet projects, bool showAllProjects, int selectedProjectId )
		{
			DataTable table = projects.Tables[0];
			DataTable visible = table.Clone();
			foreach( DataRow row in table.Select( string.Empty, "Name" ) )
			{
				if( user.Permissions.HasProjectAccess( ( int )row["ProjectId"] ) )
				{
					visible.ImportRow( row );
				}
			}
			ResourceManager rm = Utils.GetResourceManager();
			if( comboBox.CleanupDataWhenDisposed && comboBox.DataTableSource != null )
			{
				comboBox.DataTableSource.Dispose();
			}
			comboBox.DataTableSource = visible;
			comboBox.DataIdField = "ProjectId";
			comboBox.DataParentField = "ParentId";
			comboBox.DataTextField = "Name";
			comboBox.RootItemText = rm.GetString( "allProjects" );
			comboBox.ShowRootItem = showAllProjects;
			comboBox.RefreshDataTree();

			TreeNode favorites = new TreeNode( rm.GetString( "favorites" ) );
			favorites.Tag = -1;
			if( visible.Columns.Contains( "FavoriteId" ) )
			{
				foreach( DataRow row in visible.Select( "FavoriteId > 0", "Name" ) )
				{
					TreeNode node = new TreeNode( row["Name"].ToString() );
					node.Tag = ( int )row["ProjectId"];
					favorites.Nodes.Add( node );
				}
			}
			comboBox.ToolStripTreeViewDropDown.ToolStripTreeView.TreeView.Nodes.Insert( 0, favorites );
			comboBox.RefreshItemsFromTree();
			comboBox.SelectItemByValue( selectedProjectId, 1 );
		}
	}
}
