/*
 * A base for main-window tab controls that hold a split container and an auto-refresh split
 * button. The current user is read from the AppDomain slot "CurrentUser", and each tab's splitter
 * distance is saved to and restored from that user's main window settings. On load the control
 * subscribes to the add/edit form's static item-updated event and builds the auto-refresh menu;
 * Dispose removes the subscription. Subclasses supply the split container, the refresh button and
 * the data refresh and reset methods.
 */
using System;
using System.Windows.Forms;

using Telrino.Common.Utilities;
using Telrino.WinControls;
using Telrino.OnTimeWinControls;
using Telrino.OnTime.DataLayer;


namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	[System.CLSCompliant( false )]
	public abstract class MainTabControl : UserControl, ISplittable
	{
		protected static User _currentUser
		{
			get
			{
				return ( User )AppDomain.CurrentDomain.GetData( "CurrentUser" );
			}
		}
		protected static GlobalSettings _gs
		{
			get
			{
				return GlobalSettings.Get();
			}
		}
		protected readonly System.Resources.ResourceManager _rm = Utils.GetResourceManager();
		protected MainTabs _mainTab;

		protected EventHandler<ItemUpdatedEventArgs> _addEditItemForm_ItemUpdated;

		public MainTabControl()
		{
			_addEditItemForm_ItemUpdated = AddEditItemForm_ItemUpdated;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// The static event keeps a reference to this control until Dispose removes the same
			// delegate.
			BaseAddEditItemForm.ItemUpdated += _addEditItemForm_ItemUpdated;

			FillRefreshToolStripMenu();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				BaseAddEditItemForm.ItemUpdated -= _addEditItemForm_ItemUpdated;
			}

			base.Dispose( disposing );
		}

		protected abstract SplitContainer _splitContainer
		{
			get;
		}
		/// <summary>
		/// Does nothing without a current user, and never moves the splitter on the Work tab.
		/// </summary>
		public void UpdateGroupBoxSize()
		{
			if( _currentUser != null )
			{
				if( _mainTab != MainTabs.Work )
				{
					Telrino.OnTime.Settings.MainWindowSettings mainWindowSettings = _currentUser.Settings.WindowSettings.MainWindow;
					_splitContainer.SplitterDistance = mainWindowSettings.GetSplitWindowHeight( _mainTab );
				}
			}
		}

		public int GroupHeight
		{
			set
			{
				if( _splitContainer == null )
				{
					return;
				}

				// The value is the height of the lower panel. For example, a container 600 high
				// given 200 gets SplitterDistance 400, and that distance is stored for this tab.
				_splitContainer.SplitterDistance = _splitContainer.Height - value;
				_currentUser.Settings.WindowSettings.MainWindow.SetSplitWindowHeight( _mainTab, _splitContainer.SplitterDistance );
			}
		}

		/// <summary>
		/// Set on a dock change so the next resize can reapply the saved splitter distance once the
		/// layout has settled.
		/// </summary>
		private bool _dockChanged;
		protected override void OnDockChanged( EventArgs e )
		{
			base.OnDockChanged( e );

			if( _splitContainer == null )
			{
				return;
			}

			_dockChanged = true;
			if( Dock == DockStyle.None )
			{
				// Undocking saves the current distance before the control's size changes.
				_currentUser.Settings.WindowSettings.MainWindow.SetSplitWindowHeight( _mainTab, _splitContainer.SplitterDistance );
			}
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );

			if( !_dockChanged || _splitContainer == null )
			{
				return;
			}

			if( Dock == DockStyle.Fill )
			{
				// Only a Fill dock restores the saved distance. The flag is then cleared either
				// way, so later plain resizes leave the splitter alone.
				_splitContainer.SplitterDistance = _currentUser.Settings.WindowSettings.MainWindow.GetSplitWindowHeight( _mainTab );
			}
			_dockChanged = false;
		}

		public void RefreshSplitLayout()
		{
			if( _splitContainer == null )
			{
				return;
			}

			_splitContainer.SplitterDistance = _currentUser.Settings.WindowSettings.MainWindow.GetSplitWindowHeight( _mainTab );
		}

		public void ToolStripRefresh()
		{
			Cursor currentCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				// The cache is cleared before RefreshData so the refresh reads fresh data; the
				// finally block restores the cursor even if RefreshData throws.
				Cache.ResetAll();
				RefreshData();
			}
			finally
			{
				Cursor = currentCursor;
			}
		}

		protected abstract ToolStripSplitButton _refreshToolStripSplitButton
		{
			get;
		}

		protected void FillRefreshToolStripMenu()
		{
			if( _refreshToolStripSplitButton == null || _currentUser == null )
			{
				return;
			}

			// Adds four entries whose Tags are minutes: 0 (off), 5, 30 and 60. The entry equal to
			// the user's AutoRefresh is checked, and its text is shown on the button. If no entry
			// matches, none is checked and the button text is unchanged.
			ToolStripMenuItem tsmi = new ToolStripMenuItem( _rm.GetString( "dashboard_AutoRefresh_Off" ) );
			tsmi.Tag = 0;
			tsmi.Checked = _currentUser.Settings.WindowSettings.AutoRefresh == 0;
			if( tsmi.Checked )
			{
				_refreshToolStripSplitButton.Text = tsmi.Text;
			}
			_refreshToolStripSplitButton.DropDownItems.Add( tsmi );
			tsmi.Click += refreshToolStripMenuItem_Click;

			tsmi = new ToolStripMenuItem( _rm.GetString( "dashboard_AutoRefresh_5min" ) );
			tsmi.Tag = 5;
			tsmi.Checked = _currentUser.Settings.WindowSettings.AutoRefresh == 5;
			if( tsmi.Checked )
			{
				_refreshToolStripSplitButton.Text = tsmi.Text;
			}
			_refreshToolStripSplitButton.DropDownItems.Add( tsmi );
			tsmi.Click += refreshToolStripMenuItem_Click;

			tsmi = new ToolStripMenuItem( _rm.GetString( "dashboard_AutoRefresh_30min" ) );
			tsmi.Tag = 30;
			tsmi.Checked = _currentUser.Settings.WindowSettings.AutoRefresh == 30;
			if( tsmi.Checked )
			{
				_refreshToolStripSplitButton.Text = tsmi.Text;
			}
			_refreshToolStripSplitButton.DropDownItems.Add( tsmi );
			tsmi.Click += refreshToolStripMenuItem_Click;

			tsmi = new ToolStripMenuItem( _rm.GetString( "dashboard_AutoRefresh_1hr" ) );
			tsmi.Tag = 60;
			tsmi.Checked = _currentUser.Settings.WindowSettings.AutoRefresh == 60;
			if( tsmi.Checked )
			{
				_refreshToolStripSplitButton.Text = tsmi.Text;
			}
			_refreshToolStripSplitButton.DropDownItems.Add( tsmi );
			tsmi.Click += refreshToolStripMenuItem_Click;
		}

		public void ResetRefreshToolStripMenu()
		{
			SelectRefreshToolStripMenu( _currentUser.Settings.WindowSettings.AutoRefresh );
		}

		public void SelectRefreshToolStripMenu( int autoRefresh )
		{
			if( _refreshToolStripSplitButton == null )
			{
				return;
			}

			// The loop casts each drop-down entry to ToolStripMenuItem and its Tag to int, as
			// FillRefreshToolStripMenu builds them. If no Tag matches, every entry stays
			// unchecked.
			UncheckAllMenuItems( _refreshToolStripSplitButton.DropDownItems );
			foreach( ToolStripMenuItem tsmi in _refreshToolStripSplitButton.DropDownItems )
			{
				if( ( ( int )tsmi.Tag ) == autoRefresh )
				{
					tsmi.Checked = true;
					_refreshToolStripSplitButton.Text = tsmi.Text;
					break;
				}
			}
		}

		private void refreshToolStripMenuItem_Click( object sender, EventArgs eventArgs )
		{
			// Clears all checks before the clicked entry is checked, so at most one interval shows
			// as selected. Its Tag, in minutes, becomes the user's AutoRefresh.
			UncheckAllMenuItems( _refreshToolStripSplitButton.DropDownItems );

			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if( tsmi == null )
			{
				return;
			}

			tsmi.Checked = true;
			_currentUser.Settings.WindowSettings.AutoRefresh = ( int )tsmi.Tag;
			_refreshToolStripSplitButton.Text = tsmi.Text;

			OnAutoRefreshChanged();
		}

		private static void UncheckAllMenuItems( ToolStripItemCollection itemCollection )
		{
			foreach( ToolStripItem tsi in itemCollection )
			{
				ToolStripMenuItem tsmi = tsi as ToolStripMenuItem;

				if( tsmi != null )
				{
					tsmi.Checked = false;
				}
			}
		}

		protected void AddEditItemForm_ItemUpdated( object sender, ItemUpdatedEventArgs ea )
		{
			// The visible tab refreshes at once; other tabs only reset their data.
			if( _currentUser.Settings.SelectedMainTab == _mainTab )
			{
				ItemUpdatedRefreshData( ea );
			}
			else
			{
				ItemUpdatedResetData( ea );
			}
		}

		public abstract void RefreshData();
		public abstract void ResetDatasets();
		protected abstract void ItemUpdatedRefreshData( ItemUpdatedEventArgs ea );
		protected abstract void ItemUpdatedResetData( ItemUpdatedEventArgs ea );

		public event EventHandler AutoRefreshChanged;
		public void OnAutoRefreshChanged()
		{
			// Copying the handler to a local means a handler removed between the null check and
			// the call cannot cause a null call.
			EventHandler handler = AutoRefreshChanged;
			if( handler != null )
			{
				handler( this, EventArgs.Empty );
			}
		}
	}
}
