using System;
using System.Data;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A DataTreeView whose table marks rows as favourites (FavoriteId above 0, and
	/// FavoriteIncludeChildren). The favourites are shown again, first, under a favourites node
	/// (tagged -1): then the favourites node is the first top node and the tree the second.
	/// </summary>
	public class FavoritesTreeView : DataTreeView
	{
		public int FavoriteImageIndex { get; set; }
		public int FavoritesNodeImageIndex { get; set; }
		public string FavoritesNodeText { get; set; }

		private TreeNode FavoritesNode
		{
			get { return Nodes.Count > 1 && Nodes[0].Tag is int && ( int )Nodes[0].Tag == -1 ? Nodes[0] : null; }
		}

		public new void RefreshDataTree()
		{
			BeginUpdate();
			base.RefreshDataTree();
			if( DataTableSource != null )
			{
				foreach( DataRowView row in DataTableSource.DefaultView )
				{
					if( Convert.ToInt32( row["FavoriteId"] ) > 0 )
					{
						AddFavorite( row.Row, Convert.ToBoolean( row["FavoriteIncludeChildren"] ) );
					}
				}
			}
			EndUpdate();
		}

		/// <summary>
		/// Adds a copy of the node, with its subnodes when asked, to the favourites.
		/// </summary>
		public void AddFavorite( TreeNode node, bool includeChildren )
		{
			if( node == null )
			{
				return;
			}
			TreeNode favorites = FavoritesNode;
			if( favorites == null )
			{
				favorites = new TreeNode( FavoritesNodeText );
				favorites.Tag = -1;
				favorites.ImageIndex = favorites.SelectedImageIndex = FavoritesNodeImageIndex;
				Nodes.Insert( 0, favorites );
			}
			TreeNode copy = ( TreeNode )node.Clone();
			if( !includeChildren )
			{
				copy.Nodes.Clear();
			}
			copy.ImageIndex = FavoriteImageIndex;
			favorites.Nodes.Add( copy );
			favorites.Expand();
		}

		/// <summary>
		/// Adds the node of the row to the favourites, as AddFavorite(TreeNode, bool).
		/// </summary>
		public void AddFavorite( DataRow row, bool includeChildren )
		{
			int tag = Convert.ToInt32( row[DataTagField] );
			foreach( TreeNode node in AllNodes( Nodes[Nodes.Count - 1].Nodes ) )
			{
				if( ( int )node.Tag == tag )
				{
					AddFavorite( node, includeChildren );
					return;
				}
			}
		}

		/// <summary>
		/// Takes the node tagged with the tag out of the favourites, and the favourites node away
		/// when it is empty then.
		/// </summary>
		public void RemoveFavorite( int tag )
		{
			TreeNode favorites = FavoritesNode;
			if( favorites == null )
			{
				return;
			}
			foreach( TreeNode node in favorites.Nodes )
			{
				if( ( int )node.Tag == tag )
				{
					node.Remove();
					break;
				}
			}
			if( favorites.Nodes.Count == 0 )
			{
				favorites.Remove();
			}
		}

		public bool IsSelectedNodeFavorite()
		{
			TreeNode node = SelectedNode;
			while( node != null && node.Parent != null )
			{
				node = node.Parent;
			}
			return node != null && node == FavoritesNode;
		}

		/// <summary>
		/// Selects the first node tagged with the tag under the top node given (0: the favourites,
		/// 1: the tree; the tree when there are no favourites).
		/// </summary>
		public void SelectNodeByTag( int tag, int topNodeIndex )
		{
			if( Nodes.Count == 0 )
			{
				return;
			}
			TreeNode top = Nodes[Math.Min( topNodeIndex, Nodes.Count - 1 )];
			if( top.Tag is int && ( int )top.Tag == tag )
			{
				SelectedNode = top;
				return;
			}
			foreach( TreeNode node in AllNodes( top.Nodes ) )
			{
				if( node.Tag is int && ( int )node.Tag == tag )
				{
					SelectedNode = node;
					return;
				}
			}
		}
	}
}
