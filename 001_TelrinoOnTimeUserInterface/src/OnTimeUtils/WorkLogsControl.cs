/*
 * Shows the work-log list of a main tab and keeps its filters, grouping, sort and column layout in
 * the current user's settings. Filter and sort clicks write those settings and then reread the
 * rows from the database through WorkLogs.GetPage. Grouping and column changes reuse the cached
 * DataSet and only rebuild the ListView. The users menu and the menu checks are set up on the
 * first list fill, not in OnLoad. Grid settings are reloaded from the user's settings whenever the
 * columns are rebuilt, so every change to them is saved first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	/// <summary>
	/// The Work logs tab: the work logged on the items of the selected project, filtered by item
	/// kind, user and date range, grouped and sorted, with the columns the user picks; the
	/// selected entry's description below the list.
	/// </summary>
	public sealed class WorkLogsControl : MainTabControl
	{
		#region Members
		private readonly ToolStrip workLogsToolStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
		private readonly ToolStripButton refreshToolStripButton = new ToolStripButton( null, Resources.data_refresh ) { DisplayStyle = ToolStripItemDisplayStyle.Image };
		private readonly ToolStripDropDownButton columnsToolStripDropDownButton = new ToolStripDropDownButton( "res_toolTipEditColumns", Resources.row_preferences ) { DisplayStyle = ToolStripItemDisplayStyle.Image };
		private readonly ToolStripDropDownButton groupToolStripDropDownButton = new ToolStripDropDownButton( "res_auditTrails_Menu_Group", Resources.branch );
		private readonly ToolStripLabel filterToolStripLabel = new ToolStripLabel( "res_auditTrails_Menu_Filter" );
		private readonly ToolStripDropDownButton filterItemTypeToolStripDropDownButton = new ToolStripDropDownButton( "res_workLogsControl_Menu_ItemType", Resources.cubes_funnel );
		/// <summary>
		/// Tag -1 marks "All"; the other items carry their ItemTypes value as an int, which the
		/// click handler turns into UseItemType and ItemType.
		/// </summary>
		private readonly ToolStripMenuItem filterItemTypeAllToolStripMenuItem = new ToolStripMenuItem( "res_workLogsControl_All" ) { Tag = -1 };
		private readonly ToolStripMenuItem filterItemTypeDefectsToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_ItemType_Defects" ) { Tag = ( int )DataLayer.Items.ItemTypes.Defect };
		private readonly ToolStripMenuItem filterItemTypeFeaturesToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_ItemType_Features" ) { Tag = ( int )DataLayer.Items.ItemTypes.Feature };
		private readonly ToolStripMenuItem filterItemTypeTasksToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_ItemType_Tasks" ) { Tag = ( int )DataLayer.Items.ItemTypes.Task };
		private readonly ToolStripMenuItem filterItemTypeIncidentsToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_ItemType_Incidents" ) { Tag = ( int )DataLayer.Items.ItemTypes.Incident };
		private readonly ToolStripDropDownButton filterUserToolStripDropDownButton = new ToolStripDropDownButton( "res_auditTrails_Menu_User", Resources.funnel );
		private readonly ToolStripDropDownButton filterDateRangeToolStripDropDownButton = new ToolStripDropDownButton( "res_workLogsControl_Menu_DateRange", Resources.calendar_funnel );
		private readonly ToolStripMenuItem filterDateRangeAllToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_All" ) { Tag = DateRangeFilters.All };
		private readonly ToolStripMenuItem filterDateRangeTodayToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_Today" ) { Tag = DateRangeFilters.Today };
		private readonly ToolStripMenuItem filterDateRangeYesterdayToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_Yesterday" ) { Tag = DateRangeFilters.Yesterday };
		private readonly ToolStripMenuItem filterDateRangeThisWeekToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_ThisWeek" ) { Tag = DateRangeFilters.ThisWeek };
		private readonly ToolStripMenuItem filterDateRangeLastWeekToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_LastWeek" ) { Tag = DateRangeFilters.LastWeek };
		private readonly ToolStripMenuItem filterDateRangeLast10DaysToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_Last10Days" ) { Tag = DateRangeFilters.Last10Days };
		private readonly ToolStripMenuItem filterDateRangeLast30DaysToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_Last30Days" ) { Tag = DateRangeFilters.Last30Days };
		private readonly ToolStripMenuItem filterDateRangeCustomToolStripMenuItem = new ToolStripMenuItem( "res_auditTrails_Menu_DateRange_Custom" ) { Tag = DateRangeFilters.Custom };
		private readonly SplitContainer mainSplitContainer = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
		private readonly AxoListView workLogsListView = new AxoListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, AllowColumnReorder = true };
		private readonly TextBox descriptionTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

		/// <summary>
		/// Rows last read by RefreshWorkLogsDataSet, with three display columns added; this control
		/// disposes it when reloading or resetting, and null forces the next fill to read again.
		/// </summary>
		private DataSet _workLogsDataSet;
		/// <summary>
		/// Item type names, looked up by ItemType through Rows.Find when the display columns are
		/// filled; loaded in OnLoad.
		/// </summary>
		private DataTable _itemTypesTable;
		/// <summary>
		/// Column order, visibility, widths and groupability; reloaded from the user's settings
		/// every time PrepareGridColumns runs.
		/// </summary>
		private WorkLogsGridSettings _gridSettings;
		/// <summary>
		/// True while PrepareGridColumns rebuilds the columns, so the reorder and width handlers do
		/// not save the layout being restored.
		/// </summary>
		private bool _preparingGridColumns;
		/// <summary>
		/// Set once the first list fill has built the users menu and checked the saved filter
		/// items.
		/// </summary>
		private bool _controlDataLoaded;
		#endregion

		#region Constructor
		public WorkLogsControl()
		{
			filterItemTypeToolStripDropDownButton.DropDownItems.AddRange( new ToolStripItem[] { filterItemTypeAllToolStripMenuItem, new ToolStripSeparator(), filterItemTypeDefectsToolStripMenuItem,
				filterItemTypeFeaturesToolStripMenuItem, filterItemTypeTasksToolStripMenuItem, filterItemTypeIncidentsToolStripMenuItem } );
			filterDateRangeToolStripDropDownButton.DropDownItems.AddRange( new ToolStripItem[] { filterDateRangeAllToolStripMenuItem, new ToolStripSeparator(), filterDateRangeTodayToolStripMenuItem,
				filterDateRangeYesterdayToolStripMenuItem, new ToolStripSeparator(), filterDateRangeThisWeekToolStripMenuItem, filterDateRangeLastWeekToolStripMenuItem, new ToolStripSeparator(),
				filterDateRangeLast10DaysToolStripMenuItem, filterDateRangeLast30DaysToolStripMenuItem, new ToolStripSeparator(), filterDateRangeCustomToolStripMenuItem } );
			// Separators are wired too; these handlers ignore any sender that is not a menu item.
			foreach( ToolStripItem item in filterItemTypeToolStripDropDownButton.DropDownItems ) item.Click += filterItemTypeMenuButtonItem_Click;
			foreach( ToolStripItem item in filterDateRangeToolStripDropDownButton.DropDownItems ) item.Click += filterDateRangeMenuButtonItem_Click;
			refreshToolStripButton.Click += delegate { RefreshWorkLogsList(); };
			workLogsToolStrip.Items.AddRange( new ToolStripItem[] { refreshToolStripButton, columnsToolStripDropDownButton, groupToolStripDropDownButton, new ToolStripSeparator(), filterToolStripLabel,
				filterItemTypeToolStripDropDownButton, filterUserToolStripDropDownButton, filterDateRangeToolStripDropDownButton } );
			workLogsListView.SelectedIndexChanged += delegate { RefreshWorkLogDetails(); };
			workLogsListView.ColumnClick += workLogsListView_ColumnClick;
			workLogsListView.ColumnReordered += workLogsListView_ColumnReordered;
			workLogsListView.ColumnWidthChanged += workLogsListView_ColumnWidthChanged;
			mainSplitContainer.Panel1.Controls.Add( workLogsListView );
			mainSplitContainer.Panel2.Controls.Add( descriptionTextBox );
			// The Fill-docked container is added before the Top-docked strip, so the strip takes
			// its band first and the split container fills what remains.
			Controls.Add( mainSplitContainer );
			Controls.Add( workLogsToolStrip );
			_mainTab = MainTabs.Worklogs;
		}
		#endregion

		#region Properties
		protected override SplitContainer _splitContainer
		{
			get { return mainSplitContainer; }
		}

		protected override ToolStripSplitButton _refreshToolStripSplitButton
		{
			// This tab refreshes through the plain refreshToolStripButton, so it gives the base
			// class no split button.
			get { return null; }
		}
		#endregion

		#region Initialize
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Nothing past here runs in the designer, where no user settings or data are read.
			if( DesignMode ) { return; }
			_itemTypesTable = Telrino.OnTime.Settings.Items.GetItemTypeNames( _gs );
			_gridSettings = new WorkLogsGridSettings();
			// PrepareGridColumns fills _gridSettings from the saved settings, which
			// FillGroupByMenu then reads for the groupable columns.
			PrepareGridColumns();
			FillGroupByMenu();
			// Replaces the texts that start with "res_", such as the captions given in the field
			// initializers.
			Telrino.Common.Utilities.Utils.LocalizeControls( this, _rm, "res_", GlobalSettings.Get().ItemTypeReplacementStrings );
			groupToolStripDropDownButton.Enabled = Telrino.Common.Utilities.Utils.OSSupportsGrouping;
		}
		#endregion

		#region Refresh Methods
		private static void UncheckMenuItems( ToolStripDropDownButton dropDown )
		{
			// Separators are skipped; only menu items carry a check.
			foreach( ToolStripItem item in dropDown.DropDownItems )
			{
				if( item is ToolStripMenuItem ) ( ( ToolStripMenuItem )item ).Checked = false;
			}
		}

		/// <summary>
		/// Checks the item of the drop-down whose Tag equals the value.
		/// </summary>
		private static void CheckMenuItem( ToolStripDropDownButton dropDown, object tag )
		{
			// It never unchecks anything, so items that were already checked stay checked.
			foreach( ToolStripItem item in dropDown.DropDownItems )
			{
				if( item is ToolStripMenuItem && item.Tag != null && item.Tag.Equals( tag ) ) ( ( ToolStripMenuItem )item ).Checked = true;
			}
		}

		/// <summary>
		/// Rebuilds the user filter menu: "All" with Tag 0 first, then a separator and one item per
		/// user tagged with its UserId, only when the query returns users.
		/// </summary>
		private void LoadUsersMenu()
		{
			Telrino.Common.Utilities.Utils.ClearToolStripItemCollection( filterUserToolStripDropDownButton.DropDownItems );
			filterUserToolStripDropDownButton.DropDownItems.Add( new ToolStripMenuItem( _rm.GetString( "auditTrails_Menu_User_All" ), null, filterUserMenuButtonItem_Click ) { Tag = 0 } );
			using( DataSet data = new Users().GetUserNames() )
			{
				if( data != null && data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0 )
				{
					filterUserToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );
					foreach( DataRow rowUser in data.Tables[0].Rows )
					{
						filterUserToolStripDropDownButton.DropDownItems.Add( new ToolStripMenuItem( rowUser["Name"].ToString(), null, filterUserMenuButtonItem_Click ) { Tag = rowUser["UserId"] } );
					}
				}
			}
			// The menu's enabled state depends on the tree tab, so it is set again after every
			// rebuild.
			RestoreUsersMenuSettings();
		}

		/// <summary>
		/// The user filter is off while the users tree is showing: its selected user filters the list.
		/// </summary>
		public void RestoreUsersMenuSettings()
		{
			filterUserToolStripDropDownButton.Enabled = !( _currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.Users );
		}

		/// <summary>
		/// Checks the menu items that match the saved filters and grouping; a filter that is off
		/// maps to the "All" tags, -1 for item type and 0 for user.
		/// </summary>
		private void RestoreUserSettings()
		{
			WorkLogsFilterSettings filter = _currentUser.Settings.WorkLogsFilterSettings;
			CheckMenuItem( filterItemTypeToolStripDropDownButton, filter.UseItemType ? ( int )filter.ItemType : -1 );
			CheckMenuItem( filterUserToolStripDropDownButton, filter.UseUserId ? filter.UserId : 0 );
			CheckMenuItem( filterDateRangeToolStripDropDownButton, filter.WorkDateRange.DateRange );
			CheckMenuItem( groupToolStripDropDownButton, _currentUser.Settings.WorkLogsGroupByField );
		}

		/// <summary>
		/// Rebuilds the columns (and the columns menu) from the saved grid settings; the rows go.
		/// </summary>
		private void PrepareGridColumns()
		{
			_preparingGridColumns = true;
			// Reloads the layout from the user's settings, so any change not yet saved through
			// SaveUserSettings is dropped here.
			_gridSettings.SetSettings( _currentUser.Settings.WindowSettings.WorkLogsGridSettings );
			workLogsListView.BeginUpdate();
			workLogsListView.ClearItems();
			workLogsListView.Groups.Clear();
			workLogsListView.Columns.Clear();
			RefreshGridSettingsMenu();
			foreach( ColumnSetting gridSetting in _gridSettings.ColumnSettings )
			{
				if( gridSetting.IsVisible )
				{
					// Hidden columns are left out, so the ListView holds only visible columns; a
					// saved width under 10, such as 0, is shown as 10 pixels.
					workLogsListView.Columns.Add( gridSetting.HeaderName, Math.Max( 10, gridSetting.Size ) );
				}
			}
			workLogsListView.EndUpdate();
			_preparingGridColumns = false;
		}

		/// <summary>
		/// Lists every column, hidden ones too, so they can be turned back on; each item's Tag is
		/// its index in ColumnSettings and its check is the visibility.
		/// </summary>
		private void RefreshGridSettingsMenu()
		{
			Telrino.Common.Utilities.Utils.ClearToolStripItemCollection( columnsToolStripDropDownButton.DropDownItems );
			for( int i = 0; i < _gridSettings.ColumnSettings.Count; i++ )
			{
				columnsToolStripDropDownButton.DropDownItems.Add( new ToolStripMenuItem( _gridSettings.ColumnSettings[i].HeaderName, null, columnsToolStripDropDownButton_Click ) { Tag = i, Checked = _gridSettings.ColumnSettings[i].IsVisible } );
			}
		}

		/// <summary>
		/// Offers the groupable columns, each tagged with its field to group by, and a last item
		/// tagged with an empty string that turns grouping off; without OS grouping the menu stays
		/// empty.
		/// </summary>
		private void FillGroupByMenu()
		{
			Telrino.Common.Utilities.Utils.ClearToolStripItemCollection( groupToolStripDropDownButton.DropDownItems );
			if( !Telrino.Common.Utilities.Utils.OSSupportsGrouping ) { return; }
			foreach( ColumnSetting gridGrouping in _gridSettings.ColumnSettings )
			{
				if( gridGrouping.IsGroupable )
				{
					groupToolStripDropDownButton.DropDownItems.Add( new ToolStripMenuItem( gridGrouping.HeaderName, null, groupToolStripDropDownButton_Click ) { Tag = gridGrouping.DataGroupName } );
				}
			}
			groupToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );
			groupToolStripDropDownButton.DropDownItems.Add( new ToolStripMenuItem( _rm.GetString( "groupByNone" ), null, groupToolStripDropDownButton_Click ) { Name = "ungroupToolStripMenuItem", Tag = string.Empty } );
		}

		public void RefreshWorkLogsList()
		{
			// Always rereads from the database.
			RefreshWorkLogsList( true );
		}

		/// <summary>
		/// Fills the list; false reuses the rows read last (grouping or hiding a column).
		/// </summary>
		public void RefreshWorkLogsList( bool hitDatabase )
		{
			// First fill only: the users menu and the saved checks are built here rather than in
			// OnLoad.
			if( !_controlDataLoaded )
			{
				LoadUsersMenu();
				RestoreUserSettings();
				_controlDataLoaded = true;
			}
			// A null DataSet, as left by ResetDatasets, forces a read even when reuse was asked
			// for.
			if( hitDatabase || _workLogsDataSet == null )
			{
				RefreshWorkLogsDataSet();
			}
			string groupByField = _currentUser.Settings.WorkLogsGroupByField;
			workLogsListView.BeginUpdate();
			workLogsListView.ClearItems();
			workLogsListView.Groups.Clear();
			// An empty field, set by the "none" group item, turns groups off, and no row gets a
			// group.
			workLogsListView.ShowGroups = !string.IsNullOrEmpty( groupByField );
			foreach( DataRow dr in _workLogsDataSet.Tables[0].Rows )
			{
				AddWorkLogToListView( dr, groupByField );
			}
			workLogsListView.EndUpdate();
			// Refilled rows have no selection, so the old description is cleared.
			descriptionTextBox.Clear();
		}

		/// <summary>
		/// Replaces the cached rows with a fresh read; the filters and sort in the user's settings
		/// reach the query through _currentUser.
		/// </summary>
		private void RefreshWorkLogsDataSet()
		{
			if( _workLogsDataSet != null )
			{
				_workLogsDataSet.Dispose();
			}
			// With the users tree showing, the page is read by item lists, otherwise by project.
			PageIdType pageIdType = _currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.Users ? PageIdType.ItemLists : PageIdType.Project;
			_workLogsDataSet = new WorkLogs().GetPage( pageIdType, _currentUser );

			// The display columns the grid shows and groups by, filled in after the query.
			DataTable table = _workLogsDataSet.Tables[0];
			table.Columns.Add( "ItemTypeName", typeof( string ) );
			table.Columns.Add( "WorkDate", typeof( string ) );
			table.Columns.Add( "Duration", typeof( string ) );
			foreach( DataRow row in table.Rows )
			{
				// Looks the type up in _itemTypesTable by its key and stores its ResourceName.
				row["ItemTypeName"] = _itemTypesTable.Rows.Find( ( int )row["ItemType"] )["ResourceName"].ToString();
				row["WorkDate"] = ( ( DateTime )row["WorkDateTime"] ).ToShortDateString();
				// For example a WorkDuration of 1.5 with abbreviation h gives "1.5 h", 2 gives "2
				// h", and an empty abbreviation leaves "2" after Trim.
				row["Duration"] = string.Format( "{0:0.##} {1}", Convert.ToDouble( row["WorkDuration"] ), row["TimeUnitAbbreviation"] ).Trim();
			}
		}

		/// <summary>
		/// Adds one ListViewItem with a text per visible column and the DataRow as Tag, which
		/// RefreshWorkLogDetails reads; DBNull shows as empty.
		/// </summary>
		private void AddWorkLogToListView( DataRow dr, string groupByField )
		{
			string[] itemProps = new string[workLogsListView.Columns.Count];
			for( int i = 0; i < workLogsListView.Columns.Count; i++ )
			{
				// Visible columns come first in the settings, so a column's display index is its setting.
				object value = dr[_gridSettings.ColumnSettings[workLogsListView.Columns[i].DisplayIndex].DataFieldName];
				itemProps[i] = value == DBNull.Value ? string.Empty : value.ToString();
			}
			ListViewItem lvi = new ListViewItem( itemProps ) { Tag = dr };
			// Rows that lack the grouping field stay ungrouped.
			if( !string.IsNullOrEmpty( groupByField ) && dr.Table.Columns.Contains( groupByField ) )
			{
				string groupText;
				// Id fields group by the id but show the matching name as header, so two users
				// with the same name still get separate groups.
				switch( groupByField )
				{
					case "UserId": groupText = dr["UserName"].ToString(); break;
					case "ItemType": groupText = dr["ItemTypeName"].ToString(); break;
					case "WorkLogTypeId": groupText = dr["WorkLogTypeName"].ToString(); break;
					case "ProjectId": groupText = dr["ProjectName"].ToString(); break;
					default: groupText = dr[groupByField].ToString(); break;
				}
				lvi.Group = GetListViewGroup( dr[groupByField].ToString(), groupText );
			}
			workLogsListView.Items.Add( lvi );
		}

		/// <summary>
		/// The group whose Tag is the key, made with the header when there is none yet.
		/// </summary>
		private ListViewGroup GetListViewGroup( string groupValue, string groupText )
		{
			foreach( ListViewGroup lvg in workLogsListView.Groups )
			{
				// Groups are matched by the key string, not by the header.
				if( lvg.Tag.ToString() == groupValue ) return lvg;
			}
			// An empty header falls back to the noneGroupHeader resource.
			ListViewGroup listViewGroup = new ListViewGroup { Tag = groupValue, Header = string.IsNullOrEmpty( groupText ) ? _rm.GetString( "noneGroupHeader" ) : groupText };
			workLogsListView.AddGroup( listViewGroup, null, false );
			return listViewGroup;
		}

		/// <summary>
		/// Shows the Description of the single selected row, read from the DataRow kept in the
		/// item's Tag; anything other than exactly one selection clears the box.
		/// </summary>
		private void RefreshWorkLogDetails()
		{
			descriptionTextBox.Text = workLogsListView.SelectedItems.Count == 1 ? ( ( DataRow )workLogsListView.SelectedItems[0].Tag )["Description"].ToString() : string.Empty;
		}

		/// <summary>
		/// Copies the current layout into the user's settings and writes all of them through
		/// Users.UpdateUserSettings; PrepareGridColumns reloads from that copy.
		/// </summary>
		public void SaveUserSettings()
		{
			_currentUser.Settings.WindowSettings.WorkLogsGridSettings = _gridSettings.GetSettings();
			new Users().UpdateUserSettings( _currentUser );
		}
		#endregion

		#region Overriden/Protected Methods
		public override void RefreshData()
		{
			RefreshWorkLogsList();
		}

		public override void ResetDatasets()
		{
			if( _workLogsDataSet != null )
			{
				_workLogsDataSet.Dispose();
				_workLogsDataSet = null;
			}
		}

		protected override void ItemUpdatedRefreshData( ItemUpdatedEventArgs ea )
		{
			// Items are updated on background threads; the list is refilled on the UI thread.
			BeginInvoke( new MethodInvoker( RefreshWorkLogsList ) );
		}

		/// <summary>
		/// Drops the cached rows so the next fill reads again, even one that asks to reuse them.
		/// </summary>
		protected override void ItemUpdatedResetData( ItemUpdatedEventArgs ea )
		{
			ResetDatasets();
		}
		#endregion

		#region Event Handlers
		private void filterItemTypeMenuButtonItem_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
			if( selectedItem == null ) return;
			UncheckMenuItems( filterItemTypeToolStripDropDownButton );
			selectedItem.Checked = true;
			int itemType = ( int )selectedItem.Tag;
			// Tag -1 ("All") turns the filter off and stores 0 as the type; every other item
			// stores its own type.
			_currentUser.Settings.WorkLogsFilterSettings.UseItemType = itemType >= 0;
			_currentUser.Settings.WorkLogsFilterSettings.ItemType = ( DataLayer.Items.ItemTypes )Math.Max( 0, itemType );
			// The filter applies in the query, so the rows are reread.
			RefreshWorkLogsList();
		}

		private void filterUserMenuButtonItem_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem selectedItem = ( ToolStripMenuItem )sender;
			UncheckMenuItems( filterUserToolStripDropDownButton );
			selectedItem.Checked = true;
			// Tag 0 is the "All" item; the others hold the user's UserId.
			_currentUser.Settings.WorkLogsFilterSettings.UseUserId = ( int )selectedItem.Tag != 0;
			_currentUser.Settings.WorkLogsFilterSettings.UserId = ( int )selectedItem.Tag;
			RefreshWorkLogsList();
		}

		private void filterDateRangeMenuButtonItem_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem selectedItem = sender as ToolStripMenuItem;
			if( selectedItem == null ) return;
			UncheckMenuItems( filterDateRangeToolStripDropDownButton );
			selectedItem.Checked = true;
			DateRangeSettings range = _currentUser.Settings.WorkLogsFilterSettings.WorkDateRange;
			range.DateRange = ( DateRangeFilters )selectedItem.Tag;
			if( range.DateRange == DateRangeFilters.Custom )
			{
				// Custom opens the picker with the bounds saved before.
				using( DateRangeForm datePicker = new DateRangeForm() )
				{
					datePicker.ResourceManager = _rm;
					datePicker.UseFromDate = range.UseFromDate;
					datePicker.FromDate = range.FromDate;
					datePicker.UseToDate = range.UseToDate;
					datePicker.ToDate = range.ToDate;
					// Cancelled: Custom stays with the bounds it had.
					if( datePicker.ShowDialog() == DialogResult.OK )
					{
						range.UseFromDate = datePicker.UseFromDate;
						// The start is cut to midnight so its whole day counts; likewise, an end
						// picked at 14:00 becomes 23:59:59 of that day below.
						range.FromDate = datePicker.FromDate.Date;
						range.UseToDate = datePicker.UseToDate;
						// The last day is included up to its last second.
						range.ToDate = datePicker.ToDate.Date.AddDays( 1 ).AddSeconds( -1 );
					}
				}
			}
			RefreshWorkLogsList();
		}

		private void groupToolStripDropDownButton_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem tsmGroup = ( ToolStripMenuItem )sender;
			UncheckMenuItems( groupToolStripDropDownButton );
			tsmGroup.Checked = true;
			// The Tag is the field to group by, or empty for no grouping; the cached rows are only
			// regrouped, not reread.
			_currentUser.Settings.WorkLogsGroupByField = tsmGroup.Tag.ToString();
			RefreshWorkLogsList( false );
		}

		private void columnsToolStripDropDownButton_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem tsmi = ( ToolStripMenuItem )sender;
			// The menu check still shows the old visibility, so its inverse is the new one; the
			// rebuilt menu then shows the change.
			_gridSettings.ColumnSettings[( int )tsmi.Tag].IsVisible = !tsmi.Checked;
			// Saved before PrepareGridColumns, which reloads the settings and would otherwise drop
			// the toggle.
			SaveUserSettings();
			PrepareGridColumns();
			// The cached rows are refilled into the new set of columns.
			RefreshWorkLogsList( false );
		}

		/// <summary>
		/// A new column sorts ascending, the same one again toggles descending.
		/// </summary>
		private void workLogsListView_ColumnClick( object sender, ColumnClickEventArgs ea )
		{
			string fieldName = _gridSettings.ColumnSettings[workLogsListView.Columns[ea.Column].DisplayIndex].DataFieldName;
			string sortField = _currentUser.Settings.WorkLogsSortStrings[0];
			// Clicking the column already sorted gives "Field DESC"; clicking it again compares
			// "Field DESC" with "Field", so the sort turns back to ascending.
			sortField = sortField == fieldName ? fieldName + " DESC" : fieldName;
			_currentUser.Settings.WorkLogsSortStrings = new[] { sortField };
			// Sorting is done by the query, so the rows are reread.
			RefreshWorkLogsList();
		}

		private void workLogsListView_ColumnReordered( object sender, ColumnReorderedEventArgs ea )
		{
			// Ignored while columns are being rebuilt, so restoring a layout does not save over
			// it.
			if( _preparingGridColumns ) { return; }
			// Moves the setting to follow the column, then rebuilds the columns menu to show the
			// new order.
			_gridSettings.UpdateColumnDisplayOrder( ea.OldDisplayIndex, ea.NewDisplayIndex );
			SaveUserSettings();
			RefreshGridSettingsMenu();
		}

		private void workLogsListView_ColumnWidthChanged( object sender, ColumnWidthChangedEventArgs ea )
		{
			if( _preparingGridColumns ) { return; }
			// The width goes to the setting at the column's display index, the same mapping
			// AddWorkLogToListView uses, and is saved on every change.
			_gridSettings.ColumnSettings[workLogsListView.Columns[ea.ColumnIndex].DisplayIndex].Size = workLogsListView.Columns[ea.ColumnIndex].Width;
			SaveUserSettings();
		}
		#endregion
	}
}
