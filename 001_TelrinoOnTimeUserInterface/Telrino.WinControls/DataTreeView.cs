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
			if( DataTableSource != null )
			{
				Dictionary<int, TreeNode> nodes = new Dictionary<int, TreeNode>();
				foreach( DataRowView row in DataTableSource.DefaultView )
				{
					TreeNode node = new TreeNode( row[DataTextField].ToString() );
					node.Tag = Convert.ToInt32( row[DataTagField] );
					if( !string.IsNullOrEmpty( ToolTipField ) )
					{
						node.ToolTipText = GetToolTip != null ? GetToolTip( row.Row ) : row[ToolTipField].ToString();
					}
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
			ShowNodeToolTips = !string.IsNullOrEmpty( ToolTipField );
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

		/// <summary>
		/// With a tool tip field set, nodes show tool tips: the text GetToolTip makes of the row,
		/// or else the field's value.
		/// </summary>
		public string ToolTipField { get; set; }
		public Func<DataRow, string> GetToolTip { get; set; }

		/// <summary>
		/// Collapses the nodes tagged with the ids given and selects the node tagged with the
		/// selected id (no node when no node has it).
		/// </summary>
		public void SetTreeState( int selectedTag, List<int> collapsedTags )
		{
			TreeNode selected = null;
			foreach( TreeNode node in AllNodes( Nodes ) )
			{
				if( collapsedTags != null && node.Tag is int && collapsedTags.Contains( ( int )node.Tag ) )
				{
					node.Collapse();
				}
				if( selected == null && node.Tag is int && ( int )node.Tag == selectedTag )
				{
					selected = node;
				}
			}
			SelectedNode = selected;
		}

		/// <summary>
		/// The tags of the nodes with children that are collapsed.
		/// </summary>
		public List<int> GetCollapsedNodes()
		{
			List<int> tags = new List<int>();
			foreach( TreeNode node in AllNodes( Nodes ) )
			{
				if( node.Nodes.Count > 0 && !node.IsExpanded && node.Tag is int )
				{
					tags.Add( ( int )node.Tag );
				}
			}
			return tags;
		}
	}
}
