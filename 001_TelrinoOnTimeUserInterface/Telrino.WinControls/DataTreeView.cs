using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A tree view filled from the rows of a table: each row is a node showing its text field and
	/// tagged with its id field, under the node of the row whose id its parent field holds. Rows
	/// whose parent is not in the table are at the top, or under a root node (tagged 0) when
	/// ShowRootParent is set.
	/// </summary>
	public class DataTreeView : TreeView
	{
		public DataTable DataTableSource { get; set; }
		public string DataParentField { get; set; }
		public string DataTagField { get; set; }
		public string DataTextField { get; set; }
		public bool ShowRootParent { get; set; }
		public string RootNodeText { get; set; }

		/// <summary>
		/// Builds the nodes again from the rows of the table's default view, in its sort order.
		/// </summary>
		public void RefreshDataTree()
		{
			BeginUpdate();
			Nodes.Clear();
			TreeNodeCollection top = Nodes;
			if( ShowRootParent )
			{
				TreeNode root = new TreeNode( RootNodeText );
				root.Tag = 0;
				Nodes.Add( root );
				top = root.Nodes;
			}
			ShowNodeToolTips = !string.IsNullOrEmpty( ToolTipField ) && GetToolTip != null;
			if( DataTableSource != null )
			{
				Dictionary<int, TreeNode> nodes = new Dictionary<int, TreeNode>();
				foreach( DataRowView row in DataTableSource.DefaultView )
				{
					TreeNode node = new TreeNode( row[DataTextField].ToString() );
					node.Tag = Convert.ToInt32( row[DataTagField] );
					node.ToolTipText = ShowNodeToolTips ? GetToolTip( row.Row ) : string.Empty;
					nodes[( int )node.Tag] = node;
				}
				foreach( DataRowView row in DataTableSource.DefaultView )
				{
					TreeNode node = nodes[Convert.ToInt32( row[DataTagField] )];
					TreeNode parent;
					if( nodes.TryGetValue( Convert.ToInt32( row[DataParentField] ), out parent ) && parent != node )
					{
						parent.Nodes.Add( node );
					}
					else
					{
						top.Add( node );
					}
				}
			}
			EndUpdate();
		}

		/// <summary>
		/// Checks the node tagged with the id, at any level; an id no node has is ignored.
		/// </summary>
		public void CheckNodeByTag( int tag )
		{
			foreach( TreeNode node in AllNodes( Nodes ) )
			{
				if( node.Tag is int && ( int )node.Tag == tag )
				{
					node.Checked = true;
					return;
				}
			}
		}

		/// <summary>
		/// The tags of the checked nodes of every level, in tree order.
		/// </summary>
		public List<object> GetCheckedTags()
		{
			List<object> tags = new List<object>();
			foreach( TreeNode node in AllNodes( Nodes ) )
			{
				if( node.Checked )
				{
					tags.Add( node.Tag );
				}
			}
			return tags;
		}

		/// <summary>
		/// With a tool tip field set, each node shows the tool tip GetToolTip makes of its row.
		/// </summary>
		public string ToolTipField { get; set; }
		public Func<DataRow, string> GetToolTip { get; set; }

		/// <summary>
		/// The tags of the nodes with subnodes that are collapsed.
		/// </summary>
		public List<int> GetCollapsedNodes()
		{
			List<int> tags = new List<int>();
			foreach( TreeNode node in AllNodes( Nodes ) )
			{
				if( node.Nodes.Count > 0 && !node.IsExpanded && node.Tag is int && !tags.Contains( ( int )node.Tag ) )
				{
					tags.Add( ( int )node.Tag );
				}
			}
			return tags;
		}

		/// <summary>
		/// Collapses the nodes tagged with the collapsed tags and selects the first node tagged
		/// with the selected one.
		/// </summary>
		public void SetTreeState( int selectedTag, List<int> collapsedTags )
		{
			TreeNode selected = null;
			foreach( TreeNode node in AllNodes( Nodes ) )
			{
				int tag = node.Tag is int ? ( int )node.Tag : -1;
				if( collapsedTags != null && collapsedTags.Contains( tag ) )
				{
					node.Collapse( true );
				}
				if( selected == null && tag == selectedTag )
				{
					selected = node;
				}
			}
			if( selected != null )
			{
				SelectedNode = selected;
			}
		}

		protected static IEnumerable<TreeNode> AllNodes( TreeNodeCollection nodes )
		{
			foreach( TreeNode node in nodes )
			{
				yield return node;
				foreach( TreeNode child in AllNodes( node.Nodes ) )
				{
					yield return child;
				}
			}
		}
	}
}
