using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// A tab of an AxoTabStrip: its tag (the caller's tab value), title, the control it shows,
	/// whether it is shown in the strip, and its image in the strip's image list.
	/// </summary>
	public class AxoCustomTab
	{
		public AxoCustomTab( int tag, string text, Control control, bool isVisible, int imageIndex )
		{
			Tag = tag;
			Text = text;
			Control = control;
			IsVisible = isVisible;
			ImageIndex = imageIndex;
		}

		public int Tag { get; private set; }
		public string Text { get; set; }
		public Control Control { get; private set; }
		public bool IsVisible { get; internal set; }
		public int ImageIndex { get; set; }
	}

	public class AxoCustomTabEventArgs : EventArgs
	{
		public AxoCustomTabEventArgs( AxoCustomTab tabPage )
		{
			TabPage = tabPage;
		}

		public AxoCustomTab TabPage { get; private set; }
	}

	/// <summary>
	/// A tab moved from one place among the shown tabs to another (indexes count shown tabs only).
	/// </summary>
	public class TabPageMovedEventArgs : EventArgs
	{
		public TabPageMovedEventArgs( int oldIndex, int newIndex )
		{
			OldIndex = oldIndex;
			NewIndex = newIndex;
		}

		public int OldIndex { get; private set; }
		public int NewIndex { get; private set; }
	}

	/// <summary>
	/// A strip of tabs, each showing its control when selected. The drop-down beside the tabs lists
	/// every tab, checked while shown: the user closes a tab or shows it again there (it comes back
	/// last), and with ShowCloseButton closes the selected tab by its button too; tabs are
	/// reordered by dragging one onto another; the toggle buttons show or hide the icons and the
	/// titles.
	/// </summary>
	public class AxoTabStrip : UserControl
	{
		private readonly List<AxoCustomTab> _pages = new List<AxoCustomTab>();
		private readonly ToolStrip _strip = new ToolStrip();
		private readonly ToolStripButton _closeButton = new ToolStripButton( "\u00d7" );
		private readonly ToolStripDropDownButton _hiddenTabsButton = new ToolStripDropDownButton( "+" );
		private readonly ToolStripButton _iconsButton = new ToolStripButton( "I" );
		private readonly ToolStripButton _textButton = new ToolStripButton( "T" );
		private AxoCustomTab _selected;
		private AxoCustomTab _dragged;
		private bool _showCloseButton, _showIconTextToggleButtons, _showTabIcons = true, _showTabText = true;

		public event EventHandler<AxoCustomTabEventArgs> SelectingTabPage;
		public event EventHandler<AxoCustomTabEventArgs> SelectedTabPageChanged;
		public event EventHandler<AxoCustomTabEventArgs> TabPageVisibleChanged;
		public event EventHandler<TabPageMovedEventArgs> TabPageMoved;

		public AxoTabStrip()
		{
			_strip.Dock = DockStyle.Fill;
			_strip.GripStyle = ToolStripGripStyle.Hidden;
			foreach( ToolStripItem item in new ToolStripItem[] { _closeButton, _hiddenTabsButton, _textButton, _iconsButton } )
			{
				item.Alignment = ToolStripItemAlignment.Right;
				item.DisplayStyle = ToolStripItemDisplayStyle.Text;
				item.Overflow = ToolStripItemOverflow.Never;
				_strip.Items.Add( item );
			}
			_closeButton.Click += delegate { if( _selected != null ) SetTabPageVisible( _selected.Tag, false ); };
			_iconsButton.Click += delegate { ShowTabIcons = !ShowTabIcons; };
			_textButton.Click += delegate { ShowTabText = !ShowTabText; };
			Controls.Add( _strip );
			RefreshStrip();
		}

		/// <summary>
		/// Whether the strip shows the selected tab's control and hides the others'.
		/// </summary>
		public bool HandleTabChangeEvent { get; set; } = true;

		public ImageList ImageList
		{
			get { return _strip.ImageList; }
			set { _strip.ImageList = value; RefreshStrip(); }
		}

		/// <summary>
		/// The string table of the tool tips of the strip's own buttons.
		/// </summary>
		public ResourceManager ResourceManager { get; set; }

		public bool ShowCloseButton { get { return _showCloseButton; } set { _showCloseButton = value; RefreshStrip(); } }
		public bool ShowIconTextToggleButtons { get { return _showIconTextToggleButtons; } set { _showIconTextToggleButtons = value; RefreshStrip(); } }
		public bool ShowTabIcons { get { return _showTabIcons; } set { _showTabIcons = value || !_showTabText; RefreshStrip(); } }
		public bool ShowTabText { get { return _showTabText; } set { _showTabText = value || !_showTabIcons; RefreshStrip(); } }

		/// <summary>
		/// The tag of the selected tab. Setting a tag that is not shown selects the first shown tab.
		/// </summary>
		public int SelectedTabPageTag
		{
			get { return _selected == null ? 0 : _selected.Tag; }
			set
			{
				AxoCustomTab page = _pages.Find( p => p.Tag == value && p.IsVisible ) ?? _pages.Find( p => p.IsVisible );
				if( page != null )
				{
					Select( page );
				}
			}
		}

		/// <summary>
		/// The tags of the shown tabs, in their order.
		/// </summary>
		public List<int> VisibleTabPageTags
		{
			get { return _pages.FindAll( p => p.IsVisible ).ConvertAll( p => p.Tag ); }
		}

		public void ClearTabPages()
		{
			_pages.Clear();
			_selected = null;
			RefreshStrip();
		}

		public void AddTabPage( AxoCustomTab page )
		{
			_pages.RemoveAll( p => p.Tag == page.Tag );
			_pages.Add( page );
			if( page.Control != null && HandleTabChangeEvent )
			{
				// The strip lays its pages out: the page shown fills what the strip leaves free.
				page.Control.Dock = DockStyle.Fill;
				page.Control.Visible = page == _selected;
			}
			RefreshStrip();
		}

		public void AddTabPagesRange( IEnumerable<AxoCustomTab> pages )
		{
			foreach( AxoCustomTab page in pages )
			{
				AddTabPage( page );
			}
		}

		public bool ContainsTabPage( int tag )
		{
			return _pages.Exists( p => p.Tag == tag );
		}

		/// <summary>
		/// Closes a tab or shows it again (after the shown ones). The last shown tab stays.
		/// </summary>
		public void SetTabPageVisible( int tag, bool visible )
		{
			AxoCustomTab page = _pages.Find( p => p.Tag == tag );
			if( page == null || page.IsVisible == visible || ( !visible && VisibleTabPageTags.Count == 1 ) )
			{
				return;
			}
			_pages.Remove( page );
			_pages.Insert( visible ? _pages.FindLastIndex( p => p.IsVisible ) + 1 : _pages.Count, page );
			page.IsVisible = visible;
			TabPageVisibleChanged?.Invoke( this, new AxoCustomTabEventArgs( page ) );
			if( visible || page == _selected )
			{
				Select( visible ? page : _pages.Find( p => p.IsVisible ) );
			}
			RefreshStrip();
		}

		/// <summary>
		/// Moves the shown tab at one place among the shown tabs to another.
		/// </summary>
		public void MoveTabPage( int oldIndex, int newIndex )
		{
			List<AxoCustomTab> shown = _pages.FindAll( p => p.IsVisible );
			if( oldIndex == newIndex || oldIndex < 0 || newIndex < 0 || oldIndex >= shown.Count || newIndex >= shown.Count )
			{
				return;
			}
			AxoCustomTab page = shown[oldIndex];
			shown.RemoveAt( oldIndex );
			shown.Insert( newIndex, page );
			_pages.RemoveAll( p => p.IsVisible );
			_pages.InsertRange( 0, shown );
			TabPageMoved?.Invoke( this, new TabPageMovedEventArgs( oldIndex, newIndex ) );
			RefreshStrip();
		}

		private void Select( AxoCustomTab page )
		{
			if( page == _selected )
			{
				return;
			}
			SelectingTabPage?.Invoke( this, new AxoCustomTabEventArgs( page ) );
			_selected = page;
			if( HandleTabChangeEvent )
			{
				foreach( AxoCustomTab p in _pages )
				{
					if( p.Control != null )
					{
						p.Control.Visible = p == page;
					}
				}
			}
			RefreshStrip();
			SelectedTabPageChanged?.Invoke( this, new AxoCustomTabEventArgs( page ) );
		}

		private string GetString( string key, string text )
		{
			return ResourceManager == null ? text : ResourceManager.GetString( key ) ?? text;
		}

		private void RefreshStrip()
		{
			_strip.SuspendLayout();
			for( int i = _strip.Items.Count - 1; i >= 0; i-- )
			{
				if( _strip.Items[i].Tag is AxoCustomTab )
				{
					_strip.Items.RemoveAt( i );
				}
			}
			int index = 0;
			foreach( AxoCustomTab page in _pages.FindAll( p => p.IsVisible ) )
			{
				ToolStripButton button = new ToolStripButton( page.Text ) { Tag = page, Checked = page == _selected, ToolTipText = page.Text };
				if( ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < ImageList.Images.Count )
				{
					button.ImageIndex = page.ImageIndex;
				}
				button.DisplayStyle = _showTabIcons && _showTabText ? ToolStripItemDisplayStyle.ImageAndText : _showTabIcons ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
				button.Click += delegate { _strip.OverflowButton.HideDropDown(); Select( page ); };
				button.MouseDown += delegate { _dragged = page; };
				button.MouseUp += TabButton_MouseUp;
				_strip.Items.Insert( index++, button );
			}
			_hiddenTabsButton.DropDownItems.Clear();
			foreach( AxoCustomTab page in _pages )
			{
				AxoCustomTab tab = page;
				( ( ToolStripMenuItem )_hiddenTabsButton.DropDownItems.Add( page.Text, null, delegate { SetTabPageVisible( tab.Tag, !tab.IsVisible ); } ) ).Checked = page.IsVisible;
			}
			_closeButton.Visible = _showCloseButton;
			_hiddenTabsButton.Visible = _pages.Count > 1;
			_iconsButton.Visible = _textButton.Visible = _showIconTextToggleButtons;
			_iconsButton.Checked = _showTabIcons;
			_textButton.Checked = _showTabText;
			_closeButton.ToolTipText = GetString( "axoTabStrip_CloseTab", "Close the tab" );
			_hiddenTabsButton.ToolTipText = GetString( "axoTabStrip_ShowHideTabs", "Show or hide tabs" );
			_iconsButton.ToolTipText = GetString( "userOptions_ShowMainTabsIcon", "Show tab icons" );
			_textButton.ToolTipText = GetString( "userOptions_ShowMainTabsText", "Show tab text" );
			_strip.ResumeLayout();
			// Mono's resumed layout leaves new image-and-text buttons as wide as their text alone.
			_strip.PerformLayout();
		}

		/// <summary>
		/// A tab dragged onto another takes its place.
		/// </summary>
		private void TabButton_MouseUp( object sender, MouseEventArgs e )
		{
			AxoCustomTab dragged = _dragged;
			_dragged = null;
			ToolStripItem target = _strip.GetItemAt( _strip.PointToClient( Control.MousePosition ) );
			if( dragged == null || target == null || !( target.Tag is AxoCustomTab ) )
			{
				return;
			}
			List<AxoCustomTab> shown = _pages.FindAll( p => p.IsVisible );
			MoveTabPage( shown.IndexOf( dragged ), shown.IndexOf( ( AxoCustomTab )target.Tag ) );
		}
	}
}
