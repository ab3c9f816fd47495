/*
 * Shows a filterable, groupable list of audit-trail rows in the upper pane and the details of the
 * selected row in the lower pane. Toolbar menus write the chosen filters straight into the current
 * user's settings and then call RefreshAuditTrailsList, which fetches a page of rows, adds display
 * columns to it and rebuilds the list view from the cached DataSet. Column visibility, order and
 * width live in a grid-settings object that is saved back to the user on every change and reloaded
 * from the user whenever the columns are rebuilt. Everything runs on the UI thread; item-update
 * notifications are handed over through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	public sealed partial class AuditTrailsControl : MainTabControl
	{
		#region Members
		/// <summary>
		/// Cached page of audit rows, with the five display columns added by
		/// RefreshAuditTrailsDataSet; a refresh without a database hit reuses it, and a null value
		/// forces a new fetch.
		/// </summary>
		private DataSet _auditTrailsDataSet;
		/// <summary>
		/// Lookup tables loaded once in LoadControl and searched with Rows.Find by code, so each
		/// must have a primary key on the code column.
		/// </summary>
		private DataTable _itemTypesTable;
		private DataTable _auditTypesTable;
		private DataTable _auditSourcesTable;
		/// <summary>
		/// Working copy of the column layout; PrepareGridColumns overwrites it from the user's
		/// saved settings, so edits must be saved before that call.
		/// </summary>
		private AuditTrailsGridSettings _gridSettings;
		/// <summary>
		/// Set while PrepareGridColumns rebuilds the columns, so that the reorder and width events
		/// fired by the rebuild are not taken as user edits.
		/// </summary>
		private bool _preparingGridColumns;
		/// <summary>
		/// Makes the users menu and the restored filter checks load only once, on the first list
		/// refresh.
		/// </summary>
		private bool _controlDataLoaded;
		private bool _hitDatabaseOnNextRefresh;
		#endregion

		#region Constructor
		public AuditTrailsControl()
		{
			InitializeComponent();
			// The designer gave these items string tags; the handler casts the tag to int and then
			// to DateRangeFilters, so each value here must equal the enum member its item stands
			// for.
			filterDateRangeAllToolStripMenuItem.Tag = 0;
			filterDateRangeTodayToolStripMenuItem.Tag = 2;
			filterDateRangeYesterdayToolStripMenuItem.Tag = 3;
			filterDateRangeThisWeekToolStripMenuItem.Tag = 4;
			filterDateRangeLastWeekToolStripMenuItem.Tag = 5;
			filterDateRangeLast10DaysToolStripMenuItem.Tag = 6;
			filterDateRangeLast30DaysToolStripMenuItem.Tag = 7;
			filterDateRangeCustomToolStripMenuItem.Tag = 1;
			_mainTab = MainTabs.AuditTrails;
		}
		#endregion

		#region Properties
		private readonly System.Resources.ResourceManager _rm = Telrino.Common.Utilities.Utils.GetResourceManager();
		/// <summary>
		/// Stores a flag that nothing in this class reads; refreshes are driven by the hitDatabase
		/// argument instead.
		/// </summary>
		public bool HitDatabaseOnNextRefresh { set { _hitDatabaseOnNextRefresh = value; } }
		/// <summary>
		/// These static setters write straight into the shared current user's filter settings and
		/// need no instance of the control.
		/// </summary>
		public static string DefectProjectFilter { set { _currentUser.Settings.AuditTrailsFilterSettings.DefectProjectFilter = value; } }
		public static string FeatureProjectFilter { set { _currentUser.Settings.AuditTrailsFilterSettings.FeatureProjectFilter = value; } }
		public static string TaskProjectFilter { set { _currentUser.Settings.AuditTrailsFilterSettings.TaskProjectFilter = value; } }
		public static string IncidentProjectFilter { set { _currentUser.Settings.AuditTrailsFilterSettings.IncidentProjectFilter = value; } }

		protected override SplitContainer _splitContainer
		{
			get
			{
				return mainSplitContainer;
			}
		}

		/// <summary>
		/// This tab supplies no refresh split button; refreshing goes through
		/// refreshToolStripButton and RefreshData.
		/// </summary>
		protected override ToolStripSplitButton _refreshToolStripSplitButton
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region CurrentUser interactions
		/// <summary>
		/// Checks the toolbar menu items that match the saved filters, grouping and splitter
		/// height. It must run after LoadUsersMenu, because the user items it searches are built
		/// there; RefreshControlData keeps that order.
		/// </summary>
		private void RestoreUserSettings()
		{
			if(_currentUser.Settings.AuditTrailsFilterSettings.UseItemType)
			{
				switch(_currentUser.Settings.AuditTrailsFilterSettings.ItemType)
				{
					case Telrino.OnTime.DataLayer.Items.ItemTypes.Defect:
						filterItemTypeDefectsToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.Items.ItemTypes.Feature:
						filterItemTypeFeaturesToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.Items.ItemTypes.Incident:
						filterItemTypeIncidentsToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.Items.ItemTypes.Task:
						filterItemTypeTasksToolStripMenuItem.Checked = true;
						break;
				}
			}
			else
			{
				filterItemTypeAllToolStripMenuItem.Checked = true;
			}

			if(_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource)
			{
				switch(_currentUser.Settings.AuditTrailsFilterSettings.AuditSource)
				{
					case Telrino.OnTime.DataLayer.AuditSources.Auto:
						filterAuditSourceAutoToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditSources.Email:
						filterAuditSourceEmailToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditSources.Import:
						filterAuditSourceImportToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditSources.Manual:
						filterAuditSourceManualToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditSources.Portal:
						filterAuditSourcePortalToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditSources.Workflow:
						filterAuditSourceWorkflowToolStripMenuItem.Checked = true;
						break;
				}
			}
			else
			{
				filterAuditSourceAllToolStripMenuItem.Checked = true;
			}

			if(_currentUser.Settings.AuditTrailsFilterSettings.UseAuditType)
			{
				switch(_currentUser.Settings.AuditTrailsFilterSettings.AuditType)
				{
					case Telrino.OnTime.DataLayer.AuditTypes.Changed:
						filterAuditTypeChangedToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditTypes.Deleted:
						filterAuditTypeDeletedToolStripMenuItem.Checked = true;
						break;
					case Telrino.OnTime.DataLayer.AuditTypes.New:
						filterAuditTypeCreatedToolStripMenuItem.Checked = true;
						break;
				}
			}
			else
			{
				filterAuditTypeAllToolStripMenuItem.Checked = true;
			}

			// A date filter is restored only when one of its bounds is enabled; otherwise no date
			// item gets checked. Preset ranges are worked out again from today, so a saved "Today"
			// always means the current day.
			if(_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate ||
				_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate)
			{
				switch(_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.DateRange)
				{
					case DateRangeFilters.All:
						filterDateRangeAllToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = false;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = false;
						break;
					case DateRangeFilters.Custom:
						filterDateRangeCustomToolStripMenuItem.Checked = true;
						break;
					case DateRangeFilters.Last10Days:
						filterDateRangeLast10DaysToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = DateTime.Today.AddDays(-10);
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = false;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						break;
					case DateRangeFilters.Last30Days:
						filterDateRangeLast30DaysToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = DateTime.Today.AddDays(-30);
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = false;
						break;
					case DateRangeFilters.LastWeek:
						filterDateRangeLastWeekToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						// DayOfWeek counts from Sunday = 0. On a Wednesday (3) this goes back 3
						// days to Sunday and then 7 more, giving the previous week's Sunday;
						// ToDate ends 1 ms before this week's Sunday.
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = (DateTime.Today.AddDays(-1 * ((int)DateTime.Today.DayOfWeek))).AddDays(-7);
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.ToDate = _currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate.AddDays(7).AddMilliseconds(-1);
						break;
					case DateRangeFilters.ThisWeek:
						filterDateRangeThisWeekToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						// On a Wednesday this gives the Sunday 3 days back at midnight; ToDate is
						// that date plus 7 days minus 1 ms, which is Saturday at 23:59:59.999.
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = DateTime.Today.AddDays(-1 * ((int)DateTime.Today.DayOfWeek));
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.ToDate = _currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate.AddDays(7).AddMilliseconds(-1);
						break;
					case DateRangeFilters.Today:
						filterDateRangeTodayToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = DateTime.Today;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = false;
						break;
					case DateRangeFilters.Yesterday:
						filterDateRangeYesterdayToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = DateTime.Today.AddDays(-1);
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = true;
						// Yesterday runs from midnight one day back up to 1 ms before today's
						// midnight.
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.ToDate = DateTime.Today.AddMilliseconds(-1);
						break;
					// An unknown stored range falls back to the last-10-days setting and checks
					// that item.
					default:
						filterDateRangeLast10DaysToolStripMenuItem.Checked = true;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = DateTime.Today.AddDays(-10);
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = false;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = true;
						break;
				}
			}

			// Zero means "all users", which matches the Tag of the All item added first in
			// LoadUsersMenu.
			int userId = _currentUser.Settings.AuditTrailsFilterSettings.UseUserId ? _currentUser.Settings.AuditTrailsFilterSettings.UserId : 0;
			
			foreach(var item in filterUserToolStripDropDownButton.DropDownItems)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				// The null Tag check skips the separator. Tags hold boxed ints: the 0 set in
				// LoadUsersMenu, or the UserId cell value.
				if(menuItem != null && menuItem.Tag != null && (int)menuItem.Tag == userId)
				{
					menuItem.Checked = true; break;
				}
			}

			if(_currentUser.Settings.IncludeArchived)
			{
				filterArchivedShowToolStripMenuItem.Checked = true;
			}
			else
			{
				filterArchivedHideToolStripMenuItem.Checked = true;
			}

			if(!String.IsNullOrEmpty(_currentUser.Settings.AuditTrailsGroupByField))
			{
				auditTrailsListView.ShowGroups = true;
				foreach(var item in groupToolStripDropDownButton.DropDownItems)
				{
					// Separators have no Tag and are skipped. The "none" item has an empty tag,
					// but this branch only runs for a non-empty field, so it is never matched
					// here.
					if(((ToolStripItem)item).Tag != null && ((ToolStripItem)item).Tag.ToString() == _currentUser.Settings.AuditTrailsGroupByField)
					{
						((ToolStripMenuItem)item).Checked = true;
						break;
					}
				}
			}
			else
			{
				auditTrailsListView.ShowGroups = false;
			}

			// Restores the list pane height that SaveUserSettings stored from the splitter.
			mainSplitContainer.SplitterDistance = _currentUser.Settings.WindowSettings.MainWindow.AuditTrailsListViewHeight;
		}
		#endregion

		#region Initialize
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// this ensures all controls and the InitializeComponent are not ran under the designer
			if(this.DesignMode) { return; }
			LoadControl();
			Localize();
			if(!Telrino.Common.Utilities.Utils.OSSupportsGrouping)
			{
				groupToolStripDropDownButton.Enabled = false;
			}
		}

		private void LoadControl()
		{
			// Replaces the designer's Flow layout at run time, so extra buttons go to an overflow
			// menu and the toolbar does not wrap.
			auditTrailsToolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			_itemTypesTable = Items.GetItemTypeNames(_gs);
			_auditTypesTable = AuditTrails.GetAuditTypes();
			_auditSourcesTable = AuditTrails.GetAuditSources();

			_gridSettings = new AuditTrailsGridSettings();
			// _gridSettings must exist before PrepareGridColumns and FillGroupByMenu, since both
			// read its ColumnSettings.
			_gridSettings.SetSettings(_currentUser.Settings.WindowSettings.AuditTrailsGridSettings);
			PrepareGridColumns();
			FillGroupByMenu();
		}

		private void Localize()
		{
			if(_gs != null)
			{
				OnTimeApplication.LocalizeControl(this);

				// localize the grid columns
				foreach(ColumnHeader col in auditTrailsListView.Columns)
				{
					// Headers such as "res_X" have the four-character prefix removed, and "X" is
					// looked up with the item-type replacement strings. Headers without the prefix
					// stay as they are.
					if(col.Text.StartsWith("res_")) { col.Text = Telrino.Common.Utilities.Utils.GetResourceString(_rm, col.Text.Remove(0, 4), _gs.ItemTypeReplacementStrings); }
				}
				OnTimeApplication.LocalizeMenuItems(auditTrailsToolStrip.Items);
			}
		}
		#endregion


		#region Refresh Methods
		private void UncheckMenuItems(ToolStripDropDownButton dropDown)
		{
			// Only menu items carry a check state; separators in the same collection are skipped.
			foreach(ToolStripItem item in dropDown.DropDownItems)
			{
				if(item is ToolStripMenuItem)
				{
					((ToolStripMenuItem)item).Checked = false;
				}
			}
		}

		/// <summary>
		/// Rebuilds the user filter menu: an "All" item with Tag 0, then one item per user whose
		/// Tag is the row's UserId.
		/// </summary>
		private void LoadUsersMenu()
		{
			Telrino.Common.Utilities.Utils.ClearToolStripItemCollection(filterUserToolStripDropDownButton.DropDownItems);

			// add the all
			var newMenuItem = new ToolStripMenuItem(_rm.GetString("auditTrails_Menu_User_All"));
			newMenuItem.Tag = 0;
			newMenuItem.Click += filterUserMenuButtonItem_Click;
			filterUserToolStripDropDownButton.DropDownItems.Add(newMenuItem);

			using(var data = new Users().GetUserNames())
			{
				if(data != null && data.Tables.Count > 0)
				{
					var toolStripMenuItems = new List<ToolStripMenuItem>(data.Tables[0].Rows.Count);
					foreach(DataRow rowUser in data.Tables[0].Rows)
					{
						newMenuItem = new ToolStripMenuItem(rowUser["Name"].ToString());
						newMenuItem.Tag = rowUser["UserId"];
						newMenuItem.Click += filterUserMenuButtonItem_Click;
						// The new items are collected in a list and added only after the loop, so
						// Count stays 1 for the whole loop. The separator is therefore added once,
						// and only when at least one user row exists.
						if(filterUserToolStripDropDownButton.DropDownItems.Count == 1)
						{
							filterUserToolStripDropDownButton.DropDownItems.Add(new ToolStripSeparator());
						}
						toolStripMenuItems.Add(newMenuItem);
					}
					filterUserToolStripDropDownButton.DropDownItems.AddRange(toolStripMenuItems.ToArray());
				}
			}
			RestoreUsersMenuSettings();
		}

		public void RestoreUsersMenuSettings()
		{
			// The user filter is disabled while the item-lists tab is selected, and enabled for
			// every other tab.
			filterUserToolStripDropDownButton.Enabled = !(_currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.ItemLists);
		}

		/// <summary>
		/// Rebuilds the list columns from the user's saved grid settings. This clears all rows and
		/// groups, so the list must be filled again afterwards.
		/// </summary>
		public void PrepareGridColumns()
		{
			if(_currentUser == null) { return; }
			_preparingGridColumns = true;
			_gridSettings.SetSettings(_currentUser.Settings.WindowSettings.AuditTrailsGridSettings);

			auditTrailsListView.BeginUpdate();
			auditTrailsListView.ClearItems();
			auditTrailsListView.Groups.Clear();
			auditTrailsListView.ShowGroups = false;
			auditTrailsListView.Columns.Clear();

			RefreshGridSettingsMenu();

			for(int i = 0; i < _gridSettings.ColumnSettings.Count; i++)
			{
				ColumnSetting gridSetting = _gridSettings.ColumnSettings[i];

				if(gridSetting.IsVisible)
				{
					var newColumn = new ColumnHeader();
					newColumn.Text = gridSetting.HeaderNameIsResource ?
						_rm.GetString(gridSetting.HeaderName) :
						gridSetting.HeaderName;
					// Widths are clamped to at least 10, so a saved width of 0 still gives a
					// column the user can grab and widen.
					newColumn.Width = Math.Max(10, gridSetting.Size);
					auditTrailsListView.Columns.Add(newColumn);
				}

			}
			auditTrailsListView.EndUpdate();
			_preparingGridColumns = false;
		}

		/// <summary>
		/// Lists every column setting, visible or not. Each item's Tag is its index in
		/// ColumnSettings, which the click handler uses to toggle that setting.
		/// </summary>
		private void RefreshGridSettingsMenu()
		{
			Telrino.Common.Utilities.Utils.ClearToolStripItemCollection(columnsToolStripDropDownButton.DropDownItems);

			for(int i = 0; i < _gridSettings.ColumnSettings.Count; i++)
			{
				ColumnSetting gridSetting = _gridSettings.ColumnSettings[i];

				var newMenuItem = new ToolStripMenuItem(
					(gridSetting.HeaderNameIsResource ? _rm.GetString(gridSetting.HeaderName) : gridSetting.HeaderName),
					null,
					columnsToolStripDropDownButton_Click) { Tag = i };

				// mark if visible
				if(gridSetting.IsVisible)
				{
					newMenuItem.Checked = true;
				}

				columnsToolStripDropDownButton.DropDownItems.Add(newMenuItem);
			}
		}

		public void RefreshControlData()
		{
			LoadUsersMenu();
			RestoreUserSettings();
		}

		public void RefreshAuditTrailsList()
		{
			RefreshAuditTrailsList(true);
		}

		/// <summary>
		/// Without a database hit the cached DataSet is reused; this is enough for a change that
		/// only affects display, such as grouping.
		/// </summary>
		public void RefreshAuditTrailsList(bool hitDatabase)
		{
			if(!_controlDataLoaded)
			{
				RefreshControlData();
				_controlDataLoaded = true;
			}

			// to minimize database hits, this should only be called when the reload flag is specified
			if(hitDatabase || _auditTrailsDataSet == null)
			{
				// Fetching again disposes the old DataSet and rebuilds the display columns.
				RefreshAuditTrailsDataSet();
			}

			// populate the list view rows
			auditTrailsListView.BeginUpdate();
			auditTrailsListView.ClearItems();
			auditTrailsListView.Groups.Clear();
			foreach(DataRow dr in _auditTrailsDataSet.Tables[0].Rows)
			{
				AddAuditTrailsToListView(dr);
			}
			auditTrailsListView.EndUpdate();

			// Rebuilding the items drops the selection, so the details pane is cleared to match.
			mainHistoryControl.Clear();
		}

		private void RefreshAuditTrailsDataSet()
		{
			if(_auditTrailsDataSet != null)
			{
				_auditTrailsDataSet.Dispose();
			}
			// Zero is left in place when the selected tab is none of the three handled below.
			PageIdType pageIdType = 0;
			// figure out what our current page will be
			switch(_currentUser.Settings.UserView.SelectedTreeViewTab)
			{
				case UserSettings.TreeViewTabs.Releases:
					pageIdType = PageIdType.Releases;
					break;
				case UserSettings.TreeViewTabs.Customers:
					// A customer id of 0 selects the page for all customers instead of a single
					// one.
					pageIdType = _currentUser.Settings.UserView.SelectedCustomerId == 0 ? PageIdType.CustomersAll : PageIdType.Customers;
					break;
				case UserSettings.TreeViewTabs.ItemLists:
					pageIdType = PageIdType.ItemLists;
					break;
			}

			_auditTrailsDataSet = new AuditTrails().GetPage(pageIdType, _currentUser);

			if(_auditTrailsDataSet != null && _auditTrailsDataSet.Tables.Count > 0)
			{
				// These string columns hold display text derived from the codes, so list columns
				// and grouping can bind to them by name.
				_auditTrailsDataSet.Tables[0].Columns.Add(new DataColumn("ItemTypeName", typeof(string)));
				_auditTrailsDataSet.Tables[0].Columns.Add(new DataColumn("AuditTypeName", typeof(string)));
				_auditTrailsDataSet.Tables[0].Columns.Add(new DataColumn("AuditSourceName", typeof(string)));
				_auditTrailsDataSet.Tables[0].Columns.Add(new DataColumn("AuditDate", typeof(string)));
				_auditTrailsDataSet.Tables[0].Columns.Add(new DataColumn("AuditTime", typeof(string)));

				foreach(DataRow rowAuditTrail in _auditTrailsDataSet.Tables[0].Rows)
				{
					// Rows.Find returns null for a code that is not in the lookup table, so every
					// code in the page must exist there. The item-type name is stored as the
					// resource name itself, while the audit type and source names are passed
					// through the resource manager.
					rowAuditTrail["ItemTypeName"] = _itemTypesTable.Rows.Find((int)rowAuditTrail["ItemType"])["ResourceName"].ToString();
					rowAuditTrail["AuditTypeName"] = _rm.GetString(_auditTypesTable.Rows.Find((int)rowAuditTrail["AuditType"])["ResourceName"].ToString());
					rowAuditTrail["AuditSourceName"] = _rm.GetString(_auditSourcesTable.Rows.Find((int)rowAuditTrail["AuditSource"])["ResourceName"].ToString());
					// Date and time are formatted with the current culture's short patterns when
					// the row is fetched, not when it is shown.
					rowAuditTrail["AuditDate"] = ((DateTime)rowAuditTrail["AuditDateTime"]).ToShortDateString();
					rowAuditTrail["AuditTime"] = ((DateTime)rowAuditTrail["AuditDateTime"]).ToShortTimeString();
				}
			}
		}

		private void RefreshAuditTrailDetails()
		{
			if(auditTrailsListView.SelectedItems.Count == 1)
			{
				// The Tag holds the AuditTrailId set in AddAuditTrailsToListView; the designer
				// turns MultiSelect off, so at most one item is selected.
				mainHistoryControl.ShowAuditTrailDetails((int)auditTrailsListView.SelectedItems[0].Tag);
			}
			else
			{
				mainHistoryControl.Clear();
			}
		}

		/// <summary>
		/// Builds one text value per visible column, in list-column order, then files the row under
		/// a group when a group-by field is set and exists in the table.
		/// </summary>
		private void AddAuditTrailsToListView(DataRow dr)
		{
			string[] itemProps = new string[auditTrailsListView.Columns.Count];
			int i;
			for(i = 0; i < auditTrailsListView.Columns.Count; i++)
			{
				// The column setting is found through the header's DisplayIndex, which links the
				// on-screen position to the order of ColumnSettings.
				ColumnSetting columnSetting = _gridSettings.ColumnSettings[auditTrailsListView.Columns[i].DisplayIndex];

				object objValue = dr[columnSetting.DataFieldName];
				// Nulls, and DateTime values at or before OnTimeConstants.MinValidDate, show as
				// blank cells.
				if(objValue == DBNull.Value ||
					dr.Table.Columns[columnSetting.DataFieldName].DataType == typeof(DateTime) && (DateTime)objValue <= OnTimeConstants.MinValidDate)
				{
					itemProps[i] = string.Empty;
				}
				else
				{
					if(!String.IsNullOrEmpty(columnSetting.FormatString))
					{
						// FormatString is a composite format that receives the raw cell value as
						// argument 0.
						itemProps[i] = String.Format(columnSetting.FormatString, objValue);
					}
					else
					{
						itemProps[i] = objValue.ToString();
					}
				}
			}

			var lvi = new ListViewItem(itemProps);
			lvi.Tag = (int)dr["AuditTrailId"];

			string auditTrailsGroupByField = _currentUser.Settings.AuditTrailsGroupByField;

			// Grouping is skipped when the field is empty or not a column of the page, and such
			// rows are added without a group.
			if(!String.IsNullOrEmpty(auditTrailsGroupByField) && dr.Table.Columns.Contains(auditTrailsGroupByField))
			{
				auditTrailsListView.ShowGroups = true;
				string groupText;
				// groupValue keys the group and groupText is its header; most cases keep the raw
				// value as the key and look up a readable header.
				string groupValue = dr[auditTrailsGroupByField].ToString();
				switch(auditTrailsGroupByField)
				{
					case "AuditDate":
						groupText = ((DateTime)dr["AuditDateTime"]).ToShortDateString();
						break;
					case "AuditType":
						groupText = _rm.GetString(_auditTypesTable.Rows.Find(dr["AuditType"])["ResourceName"].ToString());
						break;
					case "AuditSource":
						groupText = _rm.GetString(_auditSourcesTable.Rows.Find(dr["AuditSource"])["ResourceName"].ToString());
						break;
					case "ItemType":
						groupText = _itemTypesTable.Rows.Find(dr["ItemType"])["ResourceName"].ToString();
						break;
					case "UserId":
						groupText = dr["ChangedBy"].ToString();
						// The key joins the user type and the id, so the same id under two types
						// makes two groups, for example "1,5" and "2,5".
						groupValue = dr["UserType"] + "," + groupValue;
						break;
					case "ItemProjectId":
						groupText = dr["ProjectName"].ToString();
						break;
					case "ItemReleaseId":
						groupText = dr["ReleaseName"].ToString();
						break;
					default:
						groupText = groupValue;
						break;
				}
				var listViewGroup = GetListViewGroup(groupValue, groupText);
				if(listViewGroup != null)
				{
					lvi.Group = listViewGroup;
				}
			}
			auditTrailsListView.Items.Add(lvi);
		}

		/// <summary>
		/// Finds the group whose Tag equals the key, or creates and adds one. The search is linear,
		/// so filling the list costs about rows times groups.
		/// </summary>
		private ListViewGroup GetListViewGroup(string groupValueField, string groupDisplayField)
		{
			if(String.IsNullOrEmpty(groupDisplayField))
			{
				// Rows with an empty header are gathered under the localized "none" header, but
				// they are still keyed by their own value.
				groupDisplayField = _rm.GetString("noneGroupHeader");
			}

			ListViewGroup listViewGroup = null; bool groupFound = false;
			foreach(ListViewGroup lvg in auditTrailsListView.Groups)
			{
				if(lvg.Tag.ToString() == groupValueField)
				{
					listViewGroup = lvg; groupFound = true; break;
				}
			}

			if(!groupFound)
			{
				listViewGroup = new ListViewGroup();
				listViewGroup.Tag = groupValueField;
				listViewGroup.Header = groupDisplayField;

				auditTrailsListView.AddGroup(listViewGroup, null, false);
			}
			return listViewGroup;
		}

		/// <summary>
		/// Copies the column layout and the splitter height into the user and writes them to the
		/// database. Every column resize, reorder or visibility toggle calls this.
		/// </summary>
		public void SaveUserSettings()
		{
			_currentUser.Settings.WindowSettings.AuditTrailsGridSettings = _gridSettings.GetSettings();
			_currentUser.Settings.WindowSettings.MainWindow.AuditTrailsListViewHeight = mainSplitContainer.SplitterDistance;
			new Users().UpdateUserSettings(_currentUser);
		}

		#endregion

		#region Overriden/Protected Methods
		public override void RefreshData()
		{
			RefreshAuditTrailsList();
		}

		public override void ResetDatasets()
		{
			// Setting the field to null forces the next refresh to fetch again, even when it was
			// called without a database hit.
			if(_auditTrailsDataSet != null)
			{
				_auditTrailsDataSet.Dispose();
				_auditTrailsDataSet = null;
			}
		}

		/// <summary>
		/// BeginInvoke queues the refresh and returns at once, so the notifying thread does not
		/// wait for the list to be rebuilt.
		/// </summary>
		protected override void ItemUpdatedRefreshData(ItemUpdatedEventArgs ea)
		{
			// this method runs on background threads.  It must be synchronized with the UI thread first.
			this.BeginInvoke(new MethodInvoker(RefreshAuditTrailsList));
		}

		protected override void ItemUpdatedResetData(ItemUpdatedEventArgs ea)
		{
			ResetDatasets();
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Each filter handler unchecks the sibling items, checks the clicked one, maps its
		/// designer Tag to a filter setting and reloads from the database. A tag with no matching
		/// case leaves the settings unchanged but still refreshes.
		/// </summary>
		private void filterItemTypeMenuButtonItem_Click(object sender, System.EventArgs ea)
		{
			var selectedItem = (ToolStripMenuItem)sender;
			UncheckMenuItems(filterItemTypeToolStripDropDownButton);
			selectedItem.Checked = true;

			switch(selectedItem.Tag.ToString())
			{
				case "All":
					_currentUser.Settings.AuditTrailsFilterSettings.UseItemType = false;
					break;
				case "Defects":
					_currentUser.Settings.AuditTrailsFilterSettings.UseItemType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.ItemType = DataLayer.Items.ItemTypes.Defect;
					break;
				case "Features":
					_currentUser.Settings.AuditTrailsFilterSettings.UseItemType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.ItemType = DataLayer.Items.ItemTypes.Feature;
					break;
				case "Tasks":
					_currentUser.Settings.AuditTrailsFilterSettings.UseItemType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.ItemType = DataLayer.Items.ItemTypes.Task;
					break;
				case "Incidents":
					_currentUser.Settings.AuditTrailsFilterSettings.UseItemType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.ItemType = DataLayer.Items.ItemTypes.Incident;
					break;
			}

			RefreshAuditTrailsList();
		}

		private void filterAuditTypeMenuButtonItem_Click(object sender, System.EventArgs ea)
		{
			var selectedItem = (ToolStripMenuItem)sender;
			UncheckMenuItems(filterAuditTypeToolStripDropDownButton);
			selectedItem.Checked = true;

			switch(selectedItem.Tag.ToString())
			{
				case "All":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditType = false;
					break;
				case "Changed":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditType = DataLayer.AuditTypes.Changed;
					break;
				// The "Created" menu item maps to AuditTypes.New.
				case "Created":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditType = DataLayer.AuditTypes.New;
					break;
				case "Deleted":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditType = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditType = DataLayer.AuditTypes.Deleted;
					break;
			}

			RefreshAuditTrailsList();
		}

		private void filterAuditSourceMenuButtonItem_Click(object sender, System.EventArgs ea)
		{
			var selectedItem = (ToolStripMenuItem)sender;
			UncheckMenuItems(filterAuditSourceToolStripDropDownButton);
			selectedItem.Checked = true;

			switch(selectedItem.Tag.ToString())
			{
				case "All":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = false;
					break;
				case "Auto":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditSource = DataLayer.AuditSources.Auto;
					break;
				case "Import":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditSource = DataLayer.AuditSources.Import;
					break;
				case "Manual":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditSource = DataLayer.AuditSources.Manual;
					break;
				case "Workflow":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditSource = DataLayer.AuditSources.Workflow;
					break;
				case "Portal":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditSource = DataLayer.AuditSources.Portal;
					break;
				case "Email":
					_currentUser.Settings.AuditTrailsFilterSettings.UseAuditSource = true;
					_currentUser.Settings.AuditTrailsFilterSettings.AuditSource = DataLayer.AuditSources.Email;
					break;
			}

			RefreshAuditTrailsList();
		}

		private void filterUserMenuButtonItem_Click(object sender, System.EventArgs ea)
		{
			var selectedItem = (ToolStripMenuItem)sender;
			UncheckMenuItems(filterUserToolStripDropDownButton);
			selectedItem.Checked = true;

			// The All item's Tag is the int 0, whose text is "0"; any other tag is unboxed as the
			// user's id.
			switch(selectedItem.Tag.ToString())
			{
				case "0":
					_currentUser.Settings.AuditTrailsFilterSettings.UseUserId = false;
					break;
				default:
					_currentUser.Settings.AuditTrailsFilterSettings.UseUserId = true;
					_currentUser.Settings.AuditTrailsFilterSettings.UserId = (int)selectedItem.Tag;
					break;
			}

			RefreshAuditTrailsList();
		}

		private void filterDateRangeMenuButtonItem_Click(object sender, System.EventArgs ea)
		{
			var selectedItem = (ToolStripMenuItem)sender;
			UncheckMenuItems(filterDateRangeToolStripDropDownButton);
			selectedItem.Checked = true;

			// For preset ranges only the range choice is stored here; the From/To bounds for
			// presets are set in RestoreUserSettings.
			_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.DateRange = (DateRangeFilters)((int)selectedItem.Tag);

			if(_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.DateRange == DateRangeFilters.Custom)
			{
				// The dialog opens with the current bounds. Cancelling keeps them, but the range
				// stays marked as Custom and the list is still refreshed.
				using(var datePicker = new WinControls.DateRangeForm())
				{
					datePicker.ResourceManager = _rm;
					datePicker.UseFromDate = _currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate;
					datePicker.FromDate = _currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate;
					datePicker.UseToDate = _currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate;
					datePicker.ToDate = _currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.ToDate;
					if(datePicker.ShowDialog() == DialogResult.OK)
					{
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseFromDate = datePicker.UseFromDate;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.FromDate = datePicker.FromDate.Date;
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.UseToDate = datePicker.UseToDate;
						// Bounds are stretched to whole days: picking a To date of the 14th stores
						// the 14th at 23:59:59, and FromDate becomes midnight of its day.
						_currentUser.Settings.AuditTrailsFilterSettings.AuditDateRange.ToDate = datePicker.ToDate.Date.AddDays(1).AddSeconds(-1);
					}
				}
			}

			RefreshAuditTrailsList();
		}

		private void filterArchivedMenuButtonItem_Click(object sender, System.EventArgs ea)
		{
			var selectedItem = (ToolStripMenuItem)sender;
			UncheckMenuItems(filterArchivedToolStripDropDownButton);
			selectedItem.Checked = true;

			// Only the "ShowArchived" tag turns archived items on; any other tag hides them.
			_currentUser.Settings.IncludeArchived = selectedItem.Tag.ToString() == "ShowArchived";

			RefreshAuditTrailsList();
		}

		/// <summary>
		/// Builds the group-by menu from the groupable column settings, sorted by their display
		/// text, followed by a separator and a "none" item whose empty Tag turns grouping off. When
		/// the OS cannot group, the menu is left empty.
		/// </summary>
		private void FillGroupByMenu()
		{
			Telrino.Common.Utilities.Utils.ClearToolStripItemCollection(groupToolStripDropDownButton.DropDownItems);
			if(!Telrino.Common.Utilities.Utils.OSSupportsGrouping) { return; }

			ToolStripMenuItem groupByMenuItem = null;
			var toolStripMenuItems = new List<ToolStripMenuItem>(_gridSettings.ColumnSettings.Count);
			foreach(ColumnSetting gridGrouping in _gridSettings.ColumnSettings)
			{
				if(gridGrouping.IsGroupable)
				{
					groupByMenuItem = new ToolStripMenuItem(gridGrouping.HeaderNameIsResource ?
						_rm.GetString(gridGrouping.HeaderName) : gridGrouping.HeaderName);

					groupByMenuItem.Tag = gridGrouping.DataGroupName;
					groupByMenuItem.Click += groupToolStripDropDownButton_Click;
					toolStripMenuItems.Add(groupByMenuItem);
				}
			}

			// CompareTo on strings uses the current culture, so the order follows localized text
			// rather than code points.
			toolStripMenuItems.Sort((mi1, mi2) => mi1.Text.CompareTo(mi2.Text));
			groupToolStripDropDownButton.DropDownItems.AddRange(toolStripMenuItems.ToArray());
			groupToolStripDropDownButton.DropDownItems.Add(new ToolStripSeparator());
			groupByMenuItem = new ToolStripMenuItem(_rm.GetString("groupByNone"))
			{
				Name = "ungroupToolStripMenuItem",
				Tag = string.Empty
			};
			groupByMenuItem.Click += groupToolStripDropDownButton_Click;
			groupToolStripDropDownButton.DropDownItems.Add(groupByMenuItem);
		}

		private void groupToolStripDropDownButton_Click(object sender, EventArgs ea)
		{
			var tsmGroup = sender as ToolStripMenuItem;
			if(tsmGroup == null)
			{
				return;
			}

			UncheckMenuItems(groupToolStripDropDownButton);
			// The Tag is the column's DataGroupName, or empty for "none"; AddAuditTrailsToListView
			// reads this setting for each row.
			_currentUser.Settings.AuditTrailsGroupByField = tsmGroup.Tag.ToString();
			tsmGroup.Checked = true;

			if(tsmGroup.Tag.ToString() == string.Empty)
			{
				auditTrailsListView.ShowGroups = false;
			}
			// Grouping is done in the client, so the cached rows are regrouped without a database
			// hit.
			RefreshAuditTrailsList(false);
		}

		private void refreshToolStripButton_Click(object sender, System.EventArgs ea)
		{
			RefreshAuditTrailsList();
		}

		/// <summary>
		/// Toggles one column's visibility. The change is saved first because PrepareGridColumns
		/// reloads _gridSettings from the user settings, so an unsaved toggle would be lost.
		/// </summary>
		private void columnsToolStripDropDownButton_Click(object sender, System.EventArgs ea)
		{
			var tsmi = sender as ToolStripMenuItem;
			if(tsmi == null) { return; }

			// update checked state
			tsmi.Checked = !tsmi.Checked;
			_gridSettings.ColumnSettings[(int)tsmi.Tag].IsVisible = tsmi.Checked;

			// save current settings
			SaveUserSettings();

			// update grid columns to reflect the change
			PrepareGridColumns();
			// A database hit happens only when a column was just shown; hiding a column reuses the
			// cached rows.
			RefreshAuditTrailsList(tsmi.Checked);
		}

		private void auditTrailsListView_SelectedIndexChanged(object sender, System.EventArgs ea)
		{
			RefreshAuditTrailDetails();
		}

		/// <summary>
		/// Sorting cycles on the clicked field: a new field sorts ascending, a second click appends
		/// " DESC", and a third removes it again. For example, "AuditDate" becomes "AuditDate DESC"
		/// and then "AuditDate".
		/// </summary>
		private void auditTrailsListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs ea)
		{
			// determine the columnsetting for the selected item
			var fieldName = _gridSettings.ColumnSettings[auditTrailsListView.Columns[ea.Column].DisplayIndex].DataFieldName;
			if(string.IsNullOrEmpty(fieldName))
			{
				return;
			}

			// handle specific processing for the first sort
			string sortField = _currentUser.Settings.AuditTrailsSortStrings[0];
			if(!sortField.StartsWith(fieldName))
			{
				// make sure there is a default sort
				sortField = fieldName;
			}
			else if(sortField.EndsWith(" DESC"))
			{
				// already descending now must remove descending from the sort
				sortField = sortField.Substring(0, sortField.Length - 5);
			}
			else
			{
				// sort on current sort
				sortField += " DESC";
			}

			// The sort list is replaced by this single entry, so any earlier secondary sorts are
			// dropped.
			_currentUser.Settings.AuditTrailsSortStrings = new string[] { sortField };
			RefreshAuditTrailsList();
		}

		private void auditTrailsListView_ColumnReordered(object sender, System.Windows.Forms.ColumnReorderedEventArgs ea)
		{
			// Events fired while the columns are being rebuilt are ignored, so the saved layout is
			// not rewritten from a half-built list.
			if(_preparingGridColumns) { return; }

			// update our current grid setting settings instance
			_gridSettings.UpdateColumnDisplayOrder(ea.OldDisplayIndex, ea.NewDisplayIndex);
			SaveUserSettings();
			// Rebuilds the column menu after the reorder has been saved.
			RefreshGridSettingsMenu();
		}

		private void auditTrailsListView_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs ea)
		{
			if(_preparingGridColumns) { return; }

			// update our current grid setting settings instance
			_gridSettings.ColumnSettings[auditTrailsListView.Columns[ea.ColumnIndex].DisplayIndex].Size = auditTrailsListView.Columns[ea.ColumnIndex].Width;
			SaveUserSettings();
		}
		#endregion
	}
}
