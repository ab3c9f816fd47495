using System.Collections.Generic;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A drop-down holding a tree view. Clicking a node selects it, raises ItemClicked (with the
	/// tree's host as the item) and closes the drop-down, unless the node's tag is one of
	/// IgnoreNodes (headers that are no choice).
	/// </summary>
	public class ToolStripTreeViewDropDown : ToolStripDropDown
	{
		private readonly ToolStripTreeView _toolStripTreeView = new ToolStripTreeView();
		private readonly List<int> _ignoreNodes = new List<int>();

		public ToolStripTreeViewDropDown()
		{
			Padding = Padding.Empty;
			Items.Add( _toolStripTreeView );
			_toolStripTreeView.TreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler( TreeView_NodeMouseClick );
		}

		public ToolStripTreeView ToolStripTreeView
		{
			get { return _toolStripTreeView; }
		}

		public List<int> IgnoreNodes
		{
			get { return _ignoreNodes; }
		}

		private void TreeView_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
		{
			if( e.Button != MouseButtons.Left || e.Node.Tag is int && _ignoreNodes.Contains( ( int )e.Node.Tag ) )
			{
				return;
			}
			_toolStripTreeView.TreeView.SelectedNode = e.Node;
			OnItemClicked( new ToolStripItemClickedEventArgs( _toolStripTreeView ) );
			Close( ToolStripDropDownCloseReason.ItemClicked );
		}
	}

	/// <summary>
	/// The tree view of a ToolStripTreeViewDropDown, as a tool strip item.
	/// </summary>
	public class ToolStripTreeView : ToolStripControlHost
	{
		public ToolStripTreeView() : base( new DataTreeView() )
		{
			AutoSize = false;
			TreeView.BorderStyle = BorderStyle.None;
			TreeView.HideSelection = false;
		}

		public DataTreeView TreeView
		{
			get { return ( DataTreeView )Control; }
		}
	}
}
