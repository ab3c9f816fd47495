using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	public static partial class UIUtils
	{
		/// <summary>
		/// Puts the selected rows of the list on the clipboard, a line per row, the cells
		/// separated by tabs.
		/// </summary>
		public static void CopyItemsToClipboard( AxoListView listView )
		{
			StringBuilder text = new StringBuilder();
			foreach( ListViewItem item in listView.SelectedItems )
			{
				List<string> cells = new List<string>();
				foreach( ListViewItem.ListViewSubItem subItem in item.SubItems ) cells.Add( subItem.Text );
				text.AppendLine( string.Join( "\t", cells ) );
			}
			if( text.Length > 0 ) Clipboard.SetText( text.ToString() );
		}

		/// <summary>
		/// Writes the rows of the view as CSV with the visible columns, a header line first; HTML
		/// detail texts as plain text unless htmlDetails. False when the file cannot be written.
		/// </summary>
		public static bool ExportDataView( DataView view, List<ColumnSetting> columns, ResourceManager rm, string fileName, bool htmlDetails )
		{
			List<ColumnSetting> visible = columns.FindAll( c => c.IsVisible && view.Table.Columns.Contains( c.DataFieldName ) );
			StringBuilder csv = new StringBuilder();
			csv.AppendLine( string.Join( ",", visible.ConvertAll( c => Quote( c.HeaderNameIsResource ? rm.GetString( c.HeaderName ) : c.HeaderName ) ) ) );
			foreach( DataRowView row in view )
			{
				csv.AppendLine( string.Join( ",", visible.ConvertAll( c =>
				{
					string value = row[c.DataFieldName].ToString();
					return Quote( htmlDetails ? value : TextHelper.ConvertHtmlToText( value ) );
				} ) ) );
			}
			try
			{
				File.WriteAllText( fileName, csv.ToString(), Encoding.UTF8 );
				return true;
			}
			catch( IOException err )
			{
				MessageBox.Show( err.Message );
				return false;
			}
		}

		private static string Quote( string value )
		{
			return "\"" + ( value ?? string.Empty ).Replace( "\"", "\"\"" ) + "\"";
		}

		/// <summary>
		/// The projects the user sees as a tree (node Tag: ProjectId), under a root node (Tag 0).
		/// </summary>
		public static void FillProjectFavoritesTreeView( TreeView treeView, User user, DataSet projects )
		{
			FillTree( treeView, projects.Tables[0], "ProjectId", "ParentId", Utils.GetResourceManager().GetString( "allProjects" ) );
		}

		/// <summary>
		/// The releases as a tree (node Tag: ReleaseId), under a root node (Tag -1).
		/// </summary>
		public static void FillReleaseFavoritesTreeView( TreeView treeView, User user, DataSet releases )
		{
			FillTree( treeView, releases.Tables[0], "ReleaseId", "ParentReleaseId", Utils.GetResourceManager().GetString( "allReleases" ) );
			if( treeView.Nodes.Count > 0 ) treeView.Nodes[0].Tag = -1;
		}

		private static void FillTree( TreeView treeView, DataTable table, string idField, string parentField, string rootText )
		{
			treeView.Nodes.Clear();
			TreeNode root = new TreeNode( rootText ?? string.Empty ) { Tag = 0 };
			treeView.Nodes.Add( root );
			AddChildren( root.Nodes, table, idField, parentField, 0 );
			root.Expand();
		}

		private static void AddChildren( TreeNodeCollection nodes, DataTable table, string idField, string parentField, int parentId )
		{
			foreach( DataRow row in table.Select( parentField + " = " + parentId, "Name" ) )
			{
				TreeNode node = new TreeNode( row["Name"].ToString() ) { Tag = ( int )row[idField] };
				nodes.Add( node );
				AddChildren( node.Nodes, table, idField, parentField, ( int )row[idField] );
			}
		}
	}
}
