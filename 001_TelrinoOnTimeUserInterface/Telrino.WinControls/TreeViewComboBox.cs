using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A combo box whose drop-down is a tree of the rows of a table (DataTreeView: text, id and
	/// parent id fields, an optional root item tagged 0). Its items are the tree's nodes in tree
	/// order, so the selection is a node; the native list is kept one pixel high
	/// (DropDownHeight) and the tree drops down in its place, at least MinDropDownItems rows high.
	/// </summary>
	public class TreeViewComboBox : ComboBox
	{
		private readonly ToolStripTreeViewDropDown _dropDown = new ToolStripTreeViewDropDown();

		public TreeViewComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			_dropDown.ItemClicked += new ToolStripItemClickedEventHandler( dropDown_ItemClicked );
		}

		public DataTable DataTableSource { get; set; }
		public string DataIdField { get; set; }
		public string DataParentField { get; set; }
		public string DataTextField { get; set; }
		public string RootItemText { get; set; }
		public bool ShowRootItem { get; set; }
		public int MinDropDownItems { get; set; }

		/// <summary>
		/// Whether the table is disposed with the combo box (when it was made for it alone).
		/// </summary>
		public bool CleanupDataWhenDisposed { get; set; }

		public ToolStripTreeViewDropDown ToolStripTreeViewDropDown
		{
			get { return _dropDown; }
		}

		private DataTreeView Tree
		{
			get { return _dropDown.ToolStripTreeView.TreeView; }
		}

		/// <summary>
		/// Builds the tree from the table again, and the items from the tree.
		/// </summary>
		public void RefreshDataTree()
		{
			Tree.DataTableSource = DataTableSource;
			Tree.DataTagField = DataIdField;
			Tree.DataTextField = DataTextField;
			Tree.DataParentField = DataParentField;
			Tree.RootNodeText = RootItemText;
			Tree.ShowRootParent = ShowRootItem;
			Tree.RefreshDataTree();
			RefreshItemsFromTree();
		}

		/// <summary>
		/// Makes the items the tree's nodes again, after nodes were added to the tree.
		/// </summary>
		public void RefreshItemsFromTree()
		{
			BeginUpdate();
			Items.Clear();
			AddItems( Tree.Nodes );
			EndUpdate();
			Tree.ExpandAll();
		}

		private void AddItems( TreeNodeCollection nodes )
		{
			foreach( TreeNode node in nodes )
			{
				Items.Add( new TreeViewComboBoxItem( node ) );
				AddItems( node.Nodes );
			}
		}

		/// <summary>
		/// Selects the node tagged with the value under the root node of that index (itself
		/// included); nothing is selected when there is no such node.
		/// </summary>
		public void SelectItemByValue( int value, int rootIndex )
		{
			TreeNode found = rootIndex >= 0 && rootIndex < Tree.Nodes.Count ? FindNode( Tree.Nodes[rootIndex], value ) : null;
			SelectedIndex = found == null ? -1 : IndexOfNode( found );
		}

		private static TreeNode FindNode( TreeNode node, int value )
		{
			if( node.Tag is int && ( int )node.Tag == value )
			{
				return node;
			}
			foreach( TreeNode child in node.Nodes )
			{
				TreeNode found = FindNode( child, value );
				if( found != null )
				{
					return found;
				}
			}
			return null;
		}

		private int IndexOfNode( TreeNode node )
		{
			for( int i = 0; i < Items.Count; i++ )
			{
				if( ( ( TreeViewComboBoxItem )Items[i] ).Node == node )
				{
					return i;
				}
			}
			return -1;
		}

		public string GetSelectedItemText()
		{
			TreeViewComboBoxItem item = SelectedItem as TreeViewComboBoxItem;
			return item == null ? string.Empty : item.Node.Text;
		}

		/// <summary>
		/// The tag of the selected node; -1 when none is selected.
		/// </summary>
		public int GetSelectedItemValue()
		{
			TreeViewComboBoxItem item = SelectedItem as TreeViewComboBoxItem;
			return item == null ? -1 : ( int )item.Node.Tag;
		}

		protected override void OnSelectedIndexChanged( EventArgs e )
		{
			TreeViewComboBoxItem item = SelectedItem as TreeViewComboBoxItem;
			Tree.SelectedNode = item == null ? null : item.Node;
			base.OnSelectedIndexChanged( e );
		}

		protected override void OnDropDown( EventArgs e )
		{
			base.OnDropDown( e );
			DroppedDown = false;
			int rows = Math.Max( MinDropDownItems, Math.Min( Math.Max( Items.Count, 1 ), MaxDropDownItems ) );
			_dropDown.ToolStripTreeView.Size = new Size( Width, rows * Tree.ItemHeight + 4 );
			_dropDown.Show( this, new Point( 0, Height ) );
			Tree.Focus();
		}

		private void dropDown_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
		{
			if( Tree.SelectedNode != null )
			{
				SelectedIndex = IndexOfNode( Tree.SelectedNode );
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				_dropDown.Dispose();
				if( CleanupDataWhenDisposed && DataTableSource != null )
				{
					DataTableSource.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// An item of the list: a node of the tree, showing its text.
		/// </summary>
		private sealed class TreeViewComboBoxItem
		{
			public readonly TreeNode Node;

			public TreeViewComboBoxItem( TreeNode node )
			{
				Node = node;
			}

			public override string ToString()
			{
				return Node.Text;
			}
		}
	}
}
