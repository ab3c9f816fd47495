/*
 * Shared behaviour for a tab that lists one type of work item: it loads rows from _itemsDataSet
 * into a list view, groups, sorts and colour-codes them, and shows the selected item's detail
 * tabs. Subclasses supply the concrete controls through abstract properties and implement loading,
 * view application and detail filling. This base class builds the toolbar menus (multi-edit, sort,
 * group, columns, filters, views, workflow, hyperlinks, colour coding) from field, filter and view
 * data. Item changes such as multi-edit, delete, workflow steps, portal visibility and inline text
 * edits first take locks from _lockManager, then save through _ontimeItems, and release the locks
 * in finally blocks before the list reloads. The list fill runs each row addition on the UI thread
 * through Invoke and coordinates with the rest of the class through _fillingListView,
 * _selectedItemId and _selectedItemIds.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Alerts;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;

#endregion

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	[global::System.CLSCompliant( false )]
	public abstract partial class BaseItemControl : MainTabControl
	{
		/// <summary>
		/// Column width handed to Utils.WrapString when the filter's description is appended to the
		/// toggle-filter tooltip in UpdateApplyFilterTooltip.
		/// </summary>
		private const int FilterTooltipWrapDelim = 150;

        private readonly System.Windows.Forms.ToolTip _filterToolTip = new System.Windows.Forms.ToolTip();
		/// <summary>
		/// Data-access object for the current item type, fetched once in the constructor; all
		/// loads, saves, deletes and project moves in this class go through it.
		/// </summary>
		protected readonly Telrino.OnTime.DataLayer.OnTimeItems _ontimeItems;
		protected readonly Telrino.OnTime.DataLayer.Items.ItemTypes _currentItemType;
		protected readonly Telrino.OnTime.DataLayer.LockTypes _lockType;
		protected readonly string _idFieldName;
		/// <summary>
		/// Shared lock manager. The inline text edit keeps its lock in _lockId, while multi-edit,
		/// delete, workflow and portal toggles take short-lived locks and release them in finally
		/// blocks.
		/// </summary>
		protected readonly Telrino.OnTime.DataLayer.LockManager _lockManager = new LockManager();
		/// <summary>
		/// Custom tab pages that RefreshDetailTabs creates for tab settings with no predefined
		/// page; both dictionaries are cleared and rebuilt on every detail-tab refresh.
		/// </summary>
		protected readonly Dictionary<TextTabPage, Telrino.OnTimeWinControls.HtmlTextEditControl> _customTextTabPages = new Dictionary<TextTabPage, Telrino.OnTimeWinControls.HtmlTextEditControl>();
		protected readonly Dictionary<CommentTabPage, CommentsControl> _customCommentTabPages = new Dictionary<CommentTabPage, CommentsControl>();
		/// <summary>
		/// Scratch list of selected item ids shared by several paths. GetSelectedItemIds fills it
		/// before multi-edit, vote and delete operations, and FillItemsListView reselects and then
		/// clears it after a reload, which is how RefreshData keeps the selection across a reload.
		/// </summary>
		protected readonly List<int> _selectedItemIds = new List<int>();
		/// <summary>
		/// Ids of the items in the current list, passed to the view and edit forms so they can step
		/// through the visible items.
		/// </summary>
		protected readonly List<int> _currentlyVisibleItemIds = new List<int>();
		/// <summary>
		/// Fires on the UI thread to refresh the inline-edit lock held in _lockId; StartLockTimer
		/// sets its interval.
		/// </summary>
		protected readonly System.Windows.Forms.Timer _lockTimer = new System.Windows.Forms.Timer();
		protected readonly Votes _votes = new Votes();
		private readonly Fields _fieldsClass = new Fields();
		/// <summary>
		/// Maps each normalized group key to its ListViewGroup for the current fill; cleared at the
		/// start of FillItemsListView and filled by AssignListViewGroups.
		/// </summary>
		private readonly Dictionary<object, ListViewGroup> _listViewGroupsDict = new Dictionary<object, ListViewGroup>();
		/// <summary>
		/// True on OS major version 6 or later. In that case the list gets an extra leading
		/// paperclip column and fractional-star vote images, and every column-index mapping in this
		/// class subtracts that one extra column.
		/// </summary>
		protected static readonly bool _vista = Environment.OSVersion.Version.Major >= 6;
		/// <summary>
		/// Fixed width of the leading paperclip column: the paperclip image width plus 6 pixels.
		/// The width-changed handler forces this width back whenever the user resizes that column.
		/// </summary>
		private readonly int _clippySize = Resources.paperclip_16.Width + 6;
		protected bool _selectionChanged;
		protected Telrino.OnTime.DataLayer.ActivationKey _ak;
		protected DataTable _searchStringsTable;
		protected OnTimeItem _currentItem;
		/// <summary>
		/// Lock id held while an item is edited inline in a text tab; 0 means no lock is held. It
		/// is acquired in htmlTextEditControl_Edit_Click, refreshed by the lock timer and released
		/// in CancelItemEdit.
		/// </summary>
		protected int _lockId;
		/// <summary>
		/// Set in OnLoad's finally block even when loading returns early or throws; ListFont checks
		/// it so it does not refresh the list before the control has loaded.
		/// </summary>
		protected bool _controlLoaded;
		/// <summary>
		/// Set while PrepareItemGridColumns rebuilds the columns, so the reorder and width-changed
		/// handlers ignore the events that the rebuild raises.
		/// </summary>
		protected bool _preparingGridColumns;
		protected bool _refreshingDetailsTabs;
		protected bool _applyingView;
		protected bool _changingColorCoding;
		/// <summary>
		/// These three are volatile because the list fill reads them from another thread.
		/// _fillingListView is true for the whole of FillItemsListView, and _selectedItemId decides
		/// which row the fill marks as selected.
		/// </summary>
		protected volatile Thread _listViewThread;
		protected volatile bool _fillingListView;
		protected volatile int _selectedItemId;
		/// <summary>
		/// The handlers are kept in fields so that OnLoad subscribes, and Dispose unsubscribes, the
		/// same delegates on the static events of BaseAddEditItemForm. A static event that still
		/// held them would keep this control reachable.
		/// </summary>
		private EventHandler<ItemUpdatedEventArgs> _addEditItemForm_ItemChanged;
		private EventHandler<VoteUpdatedEventArgs> _addEditItemForm_ItemVoteUpdated;
		/// <summary>
		/// True while the user edits an item inline in a custom text tab;
		/// htmlTextEditControl_Edit_Click toggles it and CancelItemEdit clears it.
		/// </summary>
		protected bool _editItemMode;
		protected bool _lockFailedValidation;
		/// <summary>
		/// Callback supplied by the owner that resets the items data set. ResetData invokes it, and
		/// nothing is reset when it is null.
		/// </summary>
		protected MethodInvoker _resetItemsDataSetFunction;
		protected Telrino.OnTime.DataLayer.GridSettings _gridSettings;
		protected DataSet _projectsDataSet;
		/// <summary>
		/// Loaded rows of the current list. Table 0 is searched with Rows.Find, so it needs a
		/// primary key on the item id. The field is volatile because the list fill reads it off the
		/// UI thread and it can be replaced in the meantime.
		/// </summary>
		protected volatile DataSet _itemsDataSet;
		protected DataSet _itemsCountDataSet;
		/// <summary>
		/// Tooltip of the toggle-filter button as first set up, captured in OnLoad so that filter
		/// descriptions are always appended to the plain text.
		/// </summary>
		private string _originalFilterTooltip;
		/// <summary>
		/// Index in the list image list of the first fractional-star image; the paperclip image
		/// sits just before it. GetFractionalStarIndex adds its offset to this base.
		/// </summary>
		private int _imageListStartIndex;
		private ImageList _listViewImageList;
		/// <summary>
		/// Measured width of the vote-average header text plus padding, and the fixed width the
		/// vote column is held to. Both are set when the image list or the columns are built.
		/// </summary>
		private int _voteAverageHeaderSize;
		private int _voteAverageColumnSize;
		/// <summary>
		/// List row currently highlighted as the drop target during a file drag; ResetDropTarget
		/// restores its colours.
		/// </summary>
		private ListViewItem _lastItem;
		/// <summary>
		/// Selection saved when a drag first passes over the list; DragLeave restores it if no drop
		/// happens.
		/// </summary>
		private ListViewItem[] _oldSelectedItems;
		/// <summary>
		/// Re-entry guard. Setting a column's Width inside the width-changed handler raises the
		/// event again, and this flag makes that nested call return at once.
		/// </summary>
		private bool _manualWidth;

		public delegate void ItemCopiedToDefectDelegate( Telrino.OnTime.DataLayer.Defect defect );
		public delegate void ItemCopiedToFeatureDelegate( Telrino.OnTime.DataLayer.Feature feature );
		public delegate void ItemCopiedToIncidentDelegate( Telrino.OnTime.DataLayer.Incident incident );
		public delegate void ItemCopiedToTaskDelegate( Telrino.OnTime.DataLayer.Task task );

		/// <summary>
		/// Kind of change PerformMultiEdit applies to each selected item. multiedit_Activate
		/// chooses it from the prefix of the clicked menu item's tag.
		/// </summary>
		private enum MultiEditType
		{
			Project = 0,
			Release = 1,
			Status = 2,
			Priority = 3,
			Severity = 4,
			Category = 5,
			ReportedBy = 6,
			RequestedBy = 7,
			AssignedTo = 8,
			Visible = 9,
			Archived = 10,
			Completed = 11,
			CustomField = 12,
		}

		#region Events

		public event EventHandler ItemsListRefreshing;
		public event EventHandler SelectedItemChanged;
		public event EventHandler<ViewAppliedEventArgs> ViewApplied;
		public event ItemCopiedToDefectDelegate ItemCopiedToDefect;
		public event ItemCopiedToFeatureDelegate ItemCopiedToFeature;
		public event ItemCopiedToTaskDelegate ItemCopiedToTask;
		public event ItemCopiedToIncidentDelegate ItemCopiedToIncident;
		public event EventHandler ItemEditStart;
		public event EventHandler ItemEditEnd;

		/// <summary>
		/// Each raiser copies the event into a local before the null check, so a handler removed on
		/// another thread between the check and the call cannot cause a null dereference.
		/// </summary>
		protected void OnItemsListRefreshing()
		{
			EventHandler handler = ItemsListRefreshing;
			if ( handler != null ) handler( this, EventArgs.Empty );
		}

		protected void OnSelectedItemChanged()
		{
			EventHandler handler = SelectedItemChanged;
			if ( handler != null ) handler( this, EventArgs.Empty );
		}

		protected void OnViewApplied( ViewAppliedEventArgs vaea )
		{
			EventHandler<ViewAppliedEventArgs> handler = ViewApplied;
			if ( handler != null ) handler( this, vaea );
		}

		protected void OnItemCopiedToDefect( Telrino.OnTime.DataLayer.Defect defect )
		{
			ItemCopiedToDefectDelegate handler = ItemCopiedToDefect;
			if ( handler != null ) handler( defect );
		}

		protected void OnItemCopiedToFeature( Telrino.OnTime.DataLayer.Feature feature )
		{
			ItemCopiedToFeatureDelegate handler = ItemCopiedToFeature;
			if ( handler != null ) handler( feature );
		}

		protected void OnItemCopiedToTask( Telrino.OnTime.DataLayer.Task task )
		{
			ItemCopiedToTaskDelegate handler = ItemCopiedToTask;
			if ( handler != null ) handler( task );
		}

		protected void OnItemCopiedToIncident( Telrino.OnTime.DataLayer.Incident incident )
		{
			ItemCopiedToIncidentDelegate handler = ItemCopiedToIncident;
			if ( handler != null ) handler( incident );
		}

		protected void OnItemEditStart()
		{
			EventHandler handler = ItemEditStart;
			if ( handler != null ) handler( this, EventArgs.Empty );
		}

		protected void OnItemEditEnd()
		{
			EventHandler handler = ItemEditEnd;
			if ( handler != null ) handler( this, EventArgs.Empty );
		}

		#endregion

		#region Abstract UI Properties

		/// <summary>
		/// Concrete controls supplied by each subclass. The base class reaches them only through
		/// these properties and mostly without null checks, so they must return live controls by
		/// the time OnLoad runs.
		/// </summary>
		public abstract int GridHeight { get; }
		protected abstract int _currentItemId { get; }
		protected abstract ToolStripComboBox _searchFieldToolStripComboBox { get; }
		protected abstract ToolStripComboBox _searchForToolStripComboBox { get; }
		protected abstract AxoListView _itemsListView { get; }
		protected abstract ToolStripDropDownButton _multiEditToolStripDropDownButton { get; }
		protected abstract ToolStripDropDownButton _filterToolStripDropDownButton { get; }
		protected abstract ToolStripDropDownButton _workflowToolStripDropDownButton { get; }
		protected abstract ToolStripDropDownButton _viewsToolStripDropDownButton { get; }
		protected abstract WorkLogControl _workLogControl { get; }
		protected abstract AlertsControl _alertsControl { get; }
		protected abstract NotificationListControl _notificationListControl { get; }
		protected abstract SCMFilesControl _scmFilesControl { get; }
		protected abstract HistoryControl _historyControl { get; }
		protected abstract AttachmentsControl _attachmentsControl { get; }
		protected abstract RelatedItemsControl _relatedItemsControl { get; }
		protected abstract EmailListControl _emailListControl { get; }
		protected abstract TabPage _workLogTabPage { get; }
		protected abstract TabPage _alertsTabPage { get; }
		protected abstract TabPage _notificationListTabPage { get; }
		protected abstract TabPage _scmFilesTabPage { get; }
		protected abstract TabPage _historyTabPage { get; }
		protected abstract TabPage _attachmentsTabPage { get; }
		protected abstract TabPage _relatedItemsTabPage { get; }
		protected abstract TabPage _emailListTabPage { get; }
		protected abstract AxoTabControl _detailsTabControl { get; }
		protected abstract ToolStripDropDownButton _groupToolStripDropDownButton { get; }
		protected abstract ToolStripDropDownButton _columnsToolStripDropDownButton { get; }
		protected abstract ToolStripDropDownButton _sortToolStripDropDownButton { get; }
		protected abstract ToolStripButton _toggleFilterToolStripButton { get; }
		protected abstract ToolStripButton _toggleArchivedToolStripButton { get; }
		protected abstract ToolStripMenuItem _voteContextToolStripMenuItem { get; }
		protected abstract ToolStripMenuItem _hyperlinksContextToolStripMenuItem { get; }
		protected abstract ToolStripDropDownButton _hyperlinksToolStripDropDownButton { get; }
		protected abstract GroupBox _detailsGroupBox { get; }
		protected abstract ToolStripDropDownButton _colorCodingToolStripDropDownButton { get; }
		protected abstract Telrino.OnTime.DataLayer.ViewData _currentSettingsView { get; }

		#endregion

		#region Abstract Methods

		/// <summary>
		/// Hooks each item type implements. OnLoad calls InitializeControl and then Localize, and
		/// every refresh path in this class ends in RefreshItemListView(bool, int).
		/// </summary>
		protected abstract void InitializeControl();
		protected abstract void Localize();
		public abstract void VerifyItemTabLeave( bool refreshDetailsOnCancel );
		protected abstract void RefreshItemDetailButtons( bool refreshToolbar );
		protected abstract void RefreshItemToolbar();
		protected abstract void FillItemDetails();
		public abstract void EditSelectedItem();
		protected abstract TabPage GetTabPageByName( string tabName );
		protected abstract void ApplyView( int viewId );
		protected abstract void AddEditItemForm_ItemChanged( object sender, ItemUpdatedEventArgs ea );
		public abstract void RefreshItemListView( bool hitDatabase, int selectedId );
		protected abstract void RefreshDetailTabNames();
		protected abstract void RefreshItemsStatusBar( bool loading );

		#endregion

		#region Properties

		public bool EditItemMode { get { return _editItemMode; } }

		public bool LockFailedValidation { get { return _lockFailedValidation; } }

		/// <summary>
		/// Font of the item list, or null when the subclass has no list.
		/// </summary>
		public Font ListFont
		{
			get
			{
				if ( _itemsListView == null ) return null;
				return _itemsListView.Font;
			}
			set
			{
				if ( _itemsListView != null ) _itemsListView.Font = value;
				// After a font change the list is refilled from the loaded data, without a
				// database hit. This happens only once the control has loaded, bold-my-items is on
				// and at least one row is present.
				if ( _controlLoaded && _currentSettingsView.BoldMyItems && _itemsDataSet != null && _itemsDataSet.Tables[0].Rows.Count > 0 )
				{
					RefreshItemListView( false );
				}
			}
		}

		public MethodInvoker ResetItemsDataSetFunction
		{
			get { return _resetItemsDataSetFunction; }
			set { _resetItemsDataSetFunction = value; }
		}

		public Telrino.OnTime.DataLayer.GridSettings GridSettings
		{
			get
			{
				// Runs LoadControl lazily when no settings are held; the getter then returns
				// whatever _gridSettings holds.
				if ( _gridSettings == null ) LoadControl();
				return _gridSettings;
			}
			set { _gridSettings = value; }
		}

		public DataSet ProjectsDataSet
		{
			get { return _projectsDataSet; }
			set { _projectsDataSet = value; }
		}

		public DataSet ItemsDataSet
		{
			get { return _itemsDataSet; }
			set { _itemsDataSet = value; }
		}

		public DataSet ItemsCountDataSet
		{
			get { return _itemsCountDataSet; }
			set { _itemsCountDataSet = value; }
		}

		/// <summary>
		/// Read afresh from the application domain's AppSettings slot on every access.
		/// </summary>
		protected static Telrino.OnTime.Settings.AppSettings _settings { get { return (Telrino.OnTime.Settings.AppSettings)AppDomain.CurrentDomain.GetData("AppSettings"); } }

		public DataSet FieldsDS { get { return _fields; } }

		/// <summary>
		/// Field definitions for the current item type, fetched through _fieldsClass on every
		/// access rather than kept in a field.
		/// </summary>
		protected DataSet _fields { get { return _fieldsClass.GetByItemType( _currentItemType ); } }

		private DataSet _groupFields
		{
			get
			{
				// Fields that can group the list: those of this item type's record type plus the
				// Error and Generic record types.
				return _fieldsClass.GetGroupFields( new[] { _ontimeItems.FieldRecordType, FieldRecordTypes.Error, FieldRecordTypes.Generic } );
			}
		}

		#endregion

		/// <summary>
		/// Derives the data-access object, main tab and lock type from the item type. idFieldName
		/// is the id column of the items table, used for row lookups and selection.
		/// </summary>
		protected BaseItemControl( Telrino.OnTime.DataLayer.Items.ItemTypes currentItemType, string idFieldName )
		{
			// The delegates are created once so that Dispose removes exactly what OnLoad adds.
			_addEditItemForm_ItemChanged = AddEditItemForm_ItemChanged;
			_addEditItemForm_ItemVoteUpdated = ItemVoteUpdated;

			_currentItemType = currentItemType;
			_idFieldName = idFieldName;
			_ontimeItems = OnTimeItems.GetOnTimeItems( currentItemType );

			_mainTab = Telrino.OnTime.DataLayer.Conversion.ToMainTab( currentItemType );
			_lockType = Telrino.OnTime.DataLayer.Conversion.ToLockType( currentItemType );

			_lockTimer.Tick += lockTimer_Tick;
		}

		#region Form Event Overrides

		/// <summary>
		/// Wires up the list and runs the subclass setup in a fixed order: drag-and-drop handlers,
		/// InitializeControl, the key handler, Localize, the tooltip capture, LoadControl, and last
		/// the subscriptions to item and vote changes raised by edit forms.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			try
			{
				// Nothing is set up in the designer or when no resource manager is present; the
				// finally block still sets _controlLoaded.
				if ( DesignMode || _rm == null ) return;

				_itemsListView.AllowDrop = true;
				_itemsListView.DragLeave += itemsListView_DragLeave;
				_itemsListView.DragOver += itemsListView_DragOver;
				_itemsListView.DragDrop += itemsListView_DragDrop;

				_itemsListView.ShowSubItemTooltips = true;

				// The subclass builds its controls here, so any use of its toolbar items has to
				// come after this call.
				InitializeControl();

				_itemsListView.KeyUp += itemsListView_KeyUp;

				Localize();

				if ( !Utils.OSSupportsGrouping ) _groupToolStripDropDownButton.Enabled = false;

				// Captured before anything can append a filter description, so
				// UpdateApplyFilterTooltip always rebuilds from the plain text.
				_originalFilterTooltip = _toggleFilterToolStripButton.ToolTipText;

				LoadControl();

				// These are static events, so any add/edit form that raises them reaches this
				// control until Dispose unsubscribes.
				BaseAddEditItemForm.ItemChanged += _addEditItemForm_ItemChanged;
				BaseAddEditItemForm.ItemVoteUpdated += _addEditItemForm_ItemVoteUpdated;
			}
			finally
			{
				_controlLoaded = true;
			}
		}

		/// <summary>
		/// Unsubscribes from the static edit-form events first, then stops the lock timer and frees
		/// the search table and the image list.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				BaseAddEditItemForm.ItemChanged -= _addEditItemForm_ItemChanged;
				BaseAddEditItemForm.ItemVoteUpdated -= _addEditItemForm_ItemVoteUpdated;

				if( _lockTimer != null )
				{
					_lockTimer.Stop();
					_lockTimer.Dispose();
				}

				if( _searchStringsTable != null )
				{
					_searchStringsTable.Dispose();
				}

				if( _listViewImageList != null )
				{
					// Walks backwards so that RemoveAt does not shift the indexes still to visit;
					// the using block disposes each image after it is removed.
					for( int i = _listViewImageList.Images.Count - 1; i >= 0; i-- )
					{
						using( _listViewImageList.Images[i] )
						{
							_listViewImageList.Images.RemoveAt( i );
						}
					}

					_listViewImageList.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		/// <summary>
		/// Builds the small image list for the list view. With the paperclip column it holds the
		/// paperclip drawn at full strength, followed by one star strip per tenth of a vote from
		/// 0.1 to 5.0. Otherwise it holds only the paperclip.
		/// </summary>
		private void CreateListViewImageList()
		{
			Bitmap star = Resources.star_yellow;
			Bitmap clip = Resources.paperclip_16;
			_listViewImageList = new ImageList{ColorDepth = ColorDepth.Depth32Bit};

			ColumnSetting setting = _gridSettings.FindSetting( "VoteAverage" );
			string headerString = setting.HeaderNameIsResource ? _rm.GetString( setting.HeaderName ) : setting.HeaderName;

			using( Graphics graphics = Graphics.FromHwnd( _itemsListView.Handle ) )
			{
				// The header text width plus 8 pixels, so the vote column is never narrower than
				// its own header.
				_voteAverageHeaderSize = (int)graphics.MeasureString( headerString, _itemsListView.Font ).Width + 8;
			}
			if( _vista )
			{
				// The column fits five stars or the header, whichever is wider. For example, a
				// 16-pixel star gives 80 pixels unless the header measures more.
				_voteAverageColumnSize = Math.Max( _voteAverageHeaderSize, star.Width * 5 );
				_listViewImageList.ImageSize = new Size( _voteAverageColumnSize, Math.Max( star.Height, clip.Height ) );
				// Image 0 is the paperclip, so _imageListStartIndex becomes 1.
				_listViewImageList.Images.Add( Votes.CreateFractionalStar( clip, 1m, _voteAverageColumnSize ) );
				_imageListStartIndex = _listViewImageList.Images.Count;
				// Decimal steps are exact, so the loop adds exactly 50 images and the last one is
				// for 5.0. GetFractionalStarIndex relies on this one-image-per-tenth layout.
				for( decimal amount = .1m; amount <= 5m; amount += .1m )
				{
					_listViewImageList.Images.Add( Votes.CreateFractionalStar( star, amount, _voteAverageColumnSize ) );
				}
			}
			else
			{
				// Without star images the list holds only the paperclip, at its own size.
				_listViewImageList.ImageSize = clip.Size;
				_listViewImageList.Images.Add( clip );
			}
			_itemsListView.SmallImageList = _listViewImageList;
		}

		#region Loading Methods

		public void LoadControl()
		{
			LoadControl( true );
		}

		/// <summary>
		/// Loads per-user state for the tab. The image list comes first and needs _gridSettings for
		/// the vote header. The activation key is read before RefreshDetailTabs, which does nothing
		/// while the key is null.
		/// </summary>
		public virtual void LoadControl( bool updateGridColumns )
		{
			if( DesignMode ) return;

			CreateListViewImageList();

			_ak = ActivationKey.Deserialize( null, null );

			RefreshDetailTabs();

            SetUserPreferences( updateGridColumns );

			RefreshViewsMenu();
			RefreshDetailTabNames();
		}

		/// <summary>
        /// Sets the user preferences selected for several UI tools
        /// </summary>
        /// <param name="updateGridColumns">If the column widths will be updated with those stored in the DB</param>
		protected abstract void SetUserPreferences( bool updateGridColumns );

		/// <summary>
		/// Convenience overload that also applies the stored column widths.
		/// </summary>
		protected void SetUserPreferences()
		{
			SetUserPreferences( true );
		}

		#endregion

		#region Edit Menu Methods

		/// <summary>
		/// Rebuilds the multi-edit drop-down from the multi-edit fields configured for this item
		/// type, skipping fields the user cannot edit or has hidden. Each entry's Tag drives
		/// multiedit_Activate: it is a tag string, the MultiEditField itself for form-based fields,
		/// or the entry holds a submenu of values.
		/// </summary>
		public void FillEditMenu()
		{
			if ( _multiEditToolStripDropDownButton == null || _multiEditToolStripDropDownButton.Owner == null ) return;

			Utils.ClearToolStripItemCollection( _multiEditToolStripDropDownButton.DropDownItems );

			if ( _currentUser == null || _fields == null ) return;

			List<Telrino.OnTime.DataLayer.MultiEditField> multiEditFields;
			// When no fields are configured for this item type, the menu stays empty.
			if ( !_gs.MultiEditFields.TryGetValue( _currentItemType, out multiEditFields ) ) return;

			_multiEditToolStripDropDownButton.Owner.SuspendLayout();

			// needsSeparator turns true after an entry is added. A separator is therefore inserted
			// only before a field flagged SeparatorBefore that follows at least one entry, never
			// at the top and never twice in a row.
			bool needsSeparator = false;
			const string multiEditGeneric = "multiEdit_Generic";
			const string multiEditGenericLimited = "multiEdit_Generic_Limited";

			foreach ( MultiEditField multiEditField in multiEditFields )
			{
				if ( needsSeparator && multiEditField.SeparatorBefore )
				{
					needsSeparator = false;
					_multiEditToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );
				}
				if ( !_currentUser.Permissions.HasMultiEditFieldAccess( _currentItemType, multiEditField.TableFieldNames, multiEditField.Name, _fields ) ||
					 _currentUser.Settings.GetHiddenMultiEditField( _currentItemType, multiEditField.Name ) != null ) continue;

				// Custom fields expand into one entry per eligible custom field; whether any were
				// added decides the next separator.
				if ( multiEditField.Name == "CustomFields" )
				{
					needsSeparator = BuildCustomFieldsMultiEditMenu( _multiEditToolStripDropDownButton, _ontimeItems.FieldRecordType );
					continue;
				}
				// Print never appears in this menu.
				if ( multiEditField.Name == "Print" ) continue;

				ToolStripMenuItem item = new ToolStripMenuItem();
				// Single-column fields get a generic caption built from the field's own label: the
				// full form when the values come in a submenu, the limited form otherwise.
				// Reschedule and multi-column fields use their own resource text.
				if ( multiEditField.TableFieldNames.Length == 1 && multiEditField.Name != "Reschedule" )
				{
					item.Text = String.Format( _rm.GetString( ( multiEditField.FillFromDataset ? multiEditGeneric : multiEditGenericLimited ) ),
											   GetFieldLabel( multiEditField.TableFieldNames[0] ) );
				}
				else
				{
					item.Text = _rm.GetString( "multiEdit_" + multiEditField.Name );
				}

				// Value submenus come from data. Other fields open the multi-edit form (the Tag is
				// the field), build the vote submenu, or just carry their name. Only entries with
				// a Tag get the click handler; the vote entry acts through its submenu.
				if ( multiEditField.FillFromDataset ) FillEditMenu( item, multiEditField.Name );
				else
				{
					if ( multiEditField.OpenMultiEditForm ) item.Tag = multiEditField;
					else if ( multiEditField.Name == "Vote" ) FillVoteMenu( item );
					else item.Tag = multiEditField.Name;
					if ( item.Tag != null ) item.Click += multiedit_Activate;
				}
				// A single & in a ToolStrip caption marks a mnemonic; doubling it shows the
				// character itself.
				if ( item.Text.IndexOf( '&' ) >= 0 )
				{
					item.Text = item.Text.Replace( "&", "&&" );
				}
				_multiEditToolStripDropDownButton.DropDownItems.Add( item );
				needsSeparator = true;
			}
			_multiEditToolStripDropDownButton.Owner.ResumeLayout();
		}

		/// <summary>
		/// Builds the vote submenu: a Clear entry tagged Edit_Vote_0, then ratings 1 to 5 tagged
		/// Edit_Vote_1 to Edit_Vote_5. multiedit_Activate saves the digit after the prefix as the
		/// vote on each selected item.
		/// </summary>
		private void FillVoteMenu( ToolStripMenuItem item )
		{
			ToolStripMenuItem clear = new ToolStripMenuItem( _rm.GetString( "contextMenu_Vote_Clear" ) );
			clear.Tag = "Edit_Vote_0";
			clear.Click += multiedit_Activate;
			item.DropDownItems.Add( clear );

			ToolStripSeparator sep = new ToolStripSeparator();
			item.DropDownItems.Add( sep );

			for( int i = 1; i <= 5; i++ )
			{
				ToolStripMenuItem voteValue = new ToolStripMenuItem( _rm.GetString( "contextMenu_Vote_" + i ) );
				voteValue.Tag = "Edit_Vote_" + i;
				voteValue.Click += multiedit_Activate;
				item.DropDownItems.Add( voteValue );					
			}
		}

		/// <summary>
		///   Fill a given menu with items from a dataset, preceded by a blank item. It
		///   appends items on to the menu each time this method is called.
		/// </summary>
		/// <param name="ds">Dataset to fill the menu out with.</param>
		/// <param name="idPrefix">
		///   Prefix to add on to the beginning of the tag value inside the
		///   menu item.
		/// </param>
		/// <param name="idSuffix">
		///   Field in dataset holding the id appended to the tag value inside
		///   the menu item.
		/// </param>
		/// <param name="textField">Field in dataset to get the menu label from.</param>
		/// <param name="mg">Menu to append items to.</param>
		private void FillMenuItemsFromDataSet( DataSet ds, string idPrefix, string idSuffix, string textField, ToolStripMenuItem mg )
		{
			ToolStripMenuItem newMenuItem = new ToolStripMenuItem( _rm.GetString( "multiEdit_Blank" ) );
			newMenuItem.Tag = idPrefix + "0";
			newMenuItem.Click += multiedit_Activate;
			mg.DropDownItems.Add( newMenuItem );
			// Iterates the default view rather than the rows, so a Sort set on the view, such as
			// DisplayOrder for pick lists, orders the menu. Tags are the prefix plus the id; for
			// example, Edit_Status_ with id 4 gives Edit_Status_4.
			foreach ( DataRowView dr in ds.Tables[0].DefaultView )
			{
				newMenuItem = new ToolStripMenuItem( dr[textField].ToString() );
				if ( newMenuItem.Text.IndexOf( '&' ) >= 0 )
				{
					newMenuItem.Text = newMenuItem.Text.Replace( "&", "&&" );
				}
				newMenuItem.Tag = idPrefix + dr[idSuffix].ToString();
				newMenuItem.Click += multiedit_Activate;
				mg.DropDownItems.Add( newMenuItem );
			}
		}

		private void FillEditMenuHierarchy( ToolStripMenuItem mg, int parentId, DataTable dt, string indent, string idField, string parentField, string tagName )
		{
			FillEditMenuHierarchy( mg, parentId, dt, indent, idField, parentField, tagName, "Name" );
		}

		/// <summary>
		/// Adds the rows whose parent column equals parentId, in sort order. Each row is followed
		/// at once by its own children with two more spaces of indent, so a flat menu shows the
		/// tree depth-first.
		/// </summary>
		private void FillEditMenuHierarchy( ToolStripMenuItem mg, int parentId, DataTable dt, string indent, string idField, string parentField, string tagName, string sortField )
		{
			string filter = parentField + " = " + parentId.ToString();

			foreach ( DataRow dr in dt.Select( filter, sortField ) )
			{
				ToolStripMenuItem newMenuItem = new ToolStripMenuItem( indent + dr["Name"] );
				if ( newMenuItem.Text.IndexOf( '&' ) >= 0 )
				{
					newMenuItem.Text = newMenuItem.Text.Replace( "&", "&&" );
				}
				newMenuItem.Tag = tagName + dr[idField];
				newMenuItem.Click += multiedit_Activate;
				mg.DropDownItems.Add( newMenuItem );
				FillEditMenuHierarchy( mg, (int)dr[idField], dt, indent + "  ", idField, parentField, tagName, sortField );
			}
		}

		/// <summary>
		/// Adds one multi-edit entry per custom field the user may edit, ordered by label. The
		/// filter admits single-select pick lists and the field types 0, 1, 2 and 5. Returns
		/// whether any entry was added.
		/// </summary>
		protected bool BuildCustomFieldsMultiEditMenu( ToolStripDropDownButton button, Telrino.OnTime.DataLayer.FieldRecordTypes itemType )
		{
			using ( DataSet customFields = new Fields().GetByRecordType( itemType ) )
			{
				if ( customFields == null || customFields.Tables.Count == 0 ) return false;

				DataRow[] rows = customFields.Tables[0].Select( "IsCustomField=1 AND ((FieldType=3 AND IsMultiSelect=0) OR FieldType IN (0,1,2,5))", "FieldLabel ASC" );
				if ( rows == null || rows.Length == 0 ) return false;

				bool added = false;

				foreach ( DataRow customRow in rows )
				{
					string tableFieldName = customRow["TableFieldName"].ToString();
					if ( !_currentUser.Permissions.HasMultiEditFieldAccess( _currentItemType, new[] { tableFieldName }, string.Empty, _fields ) ||
						 _currentUser.Settings.GetHiddenMultiEditField( _currentItemType, tableFieldName ) != null ) continue;

					// Fill menu
					string fieldId = customRow["FieldId"].ToString();
					ToolStripMenuItem item;
					var fieldType = (FieldTypes)customRow["FieldType"];
					// Selection and Boolean fields offer their values in a submenu and get the
					// generic caption; all other fields open a form and get the limited caption.
					switch ( fieldType )
					{
						case FieldTypes.Selection:
						case FieldTypes.Boolean:
							item = new ToolStripMenuItem( string.Format( _rm.GetString( "multiEdit_Generic" ), customRow["FieldLabel"] ) );
							break;
						default:
							item = new ToolStripMenuItem( string.Format( _rm.GetString( "multiEdit_Generic_Limited" ), customRow["FieldLabel"] ) );
							break;
					}
					switch ( fieldType )
					{
						case FieldTypes.Selection:	// Select from pick list
							using ( DataSet selectValues = new PickListValues().GetByPickListId( (int)customRow["PickListId"] ) )
							{
								if ( selectValues != null && selectValues.Tables.Count > 0 )
								{
									selectValues.Tables[0].DefaultView.Sort = "DisplayOrder";
									// Pick-list tags take the form Custom_{fieldId}_{valueId}. The
									// blank entry gets value 0, which PerformMultiEdit stores as
									// an empty string.
									FillMenuItemsFromDataSet( selectValues, string.Format( "Custom_{0}_", fieldId ), "PickListValueId", "Value", item );
								}
							}
							break;
						case FieldTypes.Boolean:
							ToolStripMenuItem boolItem = new ToolStripMenuItem( _rm.GetString( "multiEdit_Custom_True" ) );
							// These tags end in True or False, which multiedit_Activate reads with
							// bool.TryParse.
							boolItem.Tag = string.Format( "Custom_{0}_True", fieldId );
							boolItem.Click += multiedit_Activate;
							item.DropDownItems.Add( boolItem );

							boolItem = new ToolStripMenuItem( _rm.GetString( "multiEdit_Custom_False" ) );
							boolItem.Tag = string.Format( "Custom_{0}_False", fieldId );
							boolItem.Click += multiedit_Activate;
							item.DropDownItems.Add( boolItem );
							break;
						default:
							// A bare Custom_{fieldId} tag has only one underscore, which makes
							// multiedit_Activate open the multi-edit form for that field.
							item.Tag = "Custom_" + fieldId;
							item.Click += multiedit_Activate;
							break;
					}
					if ( item.Text.IndexOf( '&' ) >= 0 )
					{
						item.Text = item.Text.Replace( "&", "&&" );
					}
					button.DropDownItems.Add( item );
					added = true;
				}
				return added;
			}
		}

		/// <summary>
		/// Fills the value submenu for a data-backed multi-edit field. Project and release use a
		/// tree drop-down whose clicks go straight to PerformMultiEdit, with the node's Tag as the
		/// new id. The other kinds add tagged items that go through multiedit_Activate.
		/// </summary>
		protected void FillEditMenu( ToolStripMenuItem mg, string editItemType )
		{
			switch ( editItemType )
			{
				case "Project":
					using ( DataSet projects = new Projects().GetVisibleProjects( _currentUser.Permissions, _projectsDataSet, _currentUser.Settings.InactiveProjectsVisible ) )
					{
						ToolStripTreeViewDropDown tstv = new ToolStripTreeViewDropDown();
						Telrino.OnTimeWinControls.UIUtils.FillProjectFavoritesTreeView( tstv.ToolStripTreeView.TreeView, _currentUser, projects );
						tstv.IgnoreNodes.Add( -1 );
						tstv.IgnoreNodes.Add( 0 );
						tstv.ToolStripTreeView.TreeView.SelectedNode = null;
						tstv.ItemClicked += projectToolStripTreeView_ItemClick;
						mg.DropDown = tstv;
					}
					break;
				case "Release":
					using ( DataSet releases = new Releases().GetAllVisibleReleases( _currentUser.Settings.InactiveReleasesVisible, _currentUser.Settings.ReleasesSortString ) )
					{
						ToolStripTreeViewDropDown tstv = new ToolStripTreeViewDropDown();
						Telrino.OnTimeWinControls.UIUtils.FillReleaseFavoritesTreeView( tstv.ToolStripTreeView.TreeView, _currentUser, releases );
						tstv.IgnoreNodes.Add( -1 );
						tstv.ToolStripTreeView.TreeView.SelectedNode = null;
						tstv.ItemClicked += releaseToolStripTreeView_ItemClick;
						mg.DropDown = tstv;
					}
					break;
				case "Status":
					using ( DataSet li = new Telrino.OnTime.DataLayer.StatusTypes().GetAllDataSet() )
					{
						FillMenuItemsFromDataSet( li, "Edit_Status_", "StatusTypeId", "Name", mg );
					}
					break;
				case "Severity":
					using ( DataSet li = new SeverityTypes().GetAllDataSet() )
					{
						FillMenuItemsFromDataSet( li, "Edit_Severity_", "SeverityTypeId", "Name", mg );
					}
					break;
				case "Priority":
					using ( DataSet li = new PriorityTypes().GetAllDataSet() )
					{
						FillMenuItemsFromDataSet( li, "Edit_Priority_", "PriorityTypeId", "Name", mg );
					}
					break;
				case "Category":
					using ( DataSet li = new CategoryTypes().GetByOwnerId( _currentUser.UserId ) )
					{
						FillMenuItemsFromDataSet( li, "Edit_Category_", "CategoryTypeId", "Name", mg );
					}
					break;
				case "ReportedBy":
				// Both user fields share one list of user names; the tag prefix comes from the
				// field name, for example Edit_AssignedTo_12.
				case "AssignedTo":
					using ( DataSet li = new Users().GetUserNames( _gs.IncludeInactiveUsers ) )
					{
						FillMenuItemsFromDataSet( li, string.Format( "Edit_{0}_", editItemType ), "UserId", "Name", mg );
					}
					break;
				case "CustomerPortal":
					ToolStripMenuItem item = new ToolStripMenuItem( _rm.GetString( "multiEdit_CustomerPortal_Yes" ) );
					item.Tag = "Edit_CustomerPortal_1";
					item.Click += multiedit_Activate;
					mg.DropDownItems.Add( item );

					item = new ToolStripMenuItem( _rm.GetString( "multiEdit_CustomerPortal_No" ) );
					item.Tag = "Edit_CustomerPortal_0";
					item.Click += multiedit_Activate;
					mg.DropDownItems.Add( item );
					break;
				case "Archive":
					item = new ToolStripMenuItem( _rm.GetString( "multiEdit_Archive_Yes" ) );
					item.Tag = "Edit_Archive_1";
					item.Click += multiedit_Activate;
					mg.DropDownItems.Add( item );
                        
					item = new ToolStripMenuItem( _rm.GetString( "multiEdit_Archive_No" ) );
					item.Tag = "Edit_Archive_0";
					item.Click += multiedit_Activate;
					mg.DropDownItems.Add( item );
					break;
				case "IsCompleted":
					item = new ToolStripMenuItem( _rm.GetString( "multiEdit_Custom_True" ) );
					item.Tag = "Edit_IsCompleted_1";
					item.Click += multiedit_Activate;
					mg.DropDownItems.Add( item );

					item = new ToolStripMenuItem( _rm.GetString( "multiEdit_Custom_False" ) );
					item.Tag = "Edit_IsCompleted_0";
					item.Click += multiedit_Activate;
					mg.DropDownItems.Add( item );
					break;
				// Every multi-edit field marked FillFromDataset needs a case here, or building the
				// menu throws.
				default:
					throw new ArgumentOutOfRangeException( "editItemType" );
			}
		}

		#endregion

		/// <summary>
		/// True only when the user's field list for that project and record type contains exactly
		/// one row for fieldId.
		/// </summary>
		protected bool HasFieldAccess( int fieldId, int userId, int projectId, Telrino.OnTime.DataLayer.FieldRecordTypes recordType )
		{
			using ( DataSet fieldDS = new Fields().GetByUserAndProject( userId, projectId, recordType, false ) )
			{
				if ( fieldDS == null || fieldDS.Tables.Count == 0 ) return false;

				DataRow[] row = fieldDS.Tables[0].Select( "FieldId=" + fieldId.ToString() );
				return row != null && row.Length == 1;
			}
		}

		/// <summary>
		///   Get the field Id given the combined name of the table and field name.
		/// </summary>
		/// <param name="tableFieldName">String value in the form of "Tables.Fields" to be searched for.</param>
		/// <returns>
		///   Returns a non-zero FieldId if the field was found, 0 if the field was not
		///   found or no fields are available.
		/// </returns>
		protected int GetFieldIdByName( string tableFieldName )
		{
			if ( _fields == null ) return 0;

			// Matches both the table field name and the record type of the current item type;
			// anything other than exactly one match gives 0.
			DataRow[] dr = _fields.Tables[0].Select( string.Format( "TableFieldName='{0}' and RecordType={1}", tableFieldName,
																	(int)Telrino.OnTime.DataLayer.Conversion.ToFieldRecordType( _currentItemType ) ) );

			return dr != null && dr.Length == 1 ? (int)dr[0]["FieldId"] : 0;
		}

		/// <summary>
		/// Turns a pick-list value id into its display text for a custom field; multi-edit stores
		/// that text rather than the id. List pick lists look the value up directly and Disabled
		/// ones search the list's values. Any other pick-list type, an unknown field or a missing
		/// pick list gives an empty string.
		/// </summary>
		protected string GetPickListValue( int pickListValueId, int customFieldId )
		{
			if ( _fields == null ) return string.Empty;

			DataRow[] dr = _fields.Tables[0].Select( "FieldId=" + customFieldId.ToString() );
			if ( dr == null || dr.Length != 1 ) return string.Empty;
			if ( (int)dr[0]["PickListId"] <= 0 ) return string.Empty;

			PickList pl = new PickLists().GetByPickListId( (int)dr[0]["PickListId"] );
			if ( pl == null ) return string.Empty;

			switch ( pl.PickListType )
			{
				case PickLists.PickListTypes.List:
					PickListValue plv = new PickListValues().GetByPickListValueId( pickListValueId );
					return plv == null ? string.Empty : plv.Value;
				case PickLists.PickListTypes.Disabled:
					using ( DataSet ds = new PickListValues().GetByPickListId( pl.PickListId ) )
					{
						if ( ds == null || ds.Tables.Count == 0 ) return string.Empty;

						DataRow[] drc = ds.Tables[0].Select( "PickListValueId=" + pickListValueId.ToString() );
						return drc != null && drc.Length == 1 ? drc[0]["Value"].ToString() : string.Empty;
					}
				default:
					return string.Empty;
			}
		}

		#region Item List View Events and Methods

		protected void ResetDataAndRefreshListView()
		{
			ResetDataAndRefreshListView( 0 );
		}

		/// <summary>
		/// Resets the data sets, which first runs VerifyItemTabLeave, and then reloads from the
		/// database with selectedItemId passed on.
		/// </summary>
		protected void ResetDataAndRefreshListView( int selectedItemId )
		{
			ResetDatasets();
			RefreshItemListView( true, selectedItemId );
		}

		/// <summary>
		/// Handles every tagged multi-edit menu item. The Tag is either a string or a
		/// MultiEditField. Delete and Link are handled at once, and form-based fields open
		/// MultiEditForm. The remaining tags are parsed by prefix into a MultiEditType, a field id
		/// and a new value for PerformMultiEdit.
		/// </summary>
		protected void multiedit_Activate( object sender, EventArgs e )
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if ( item == null || _itemsListView.SelectedItems.Count == 0 ) return;

			// Takes a snapshot of the selection now; every branch below works on _selectedItemIds.
			GetSelectedItemIds();

			MultiEditField mef = null;
			// Form-based fields carry the MultiEditField itself, whose name stands in for the tag
			// string.
			string buttonValue = item.Tag as string;
			if ( buttonValue == null )
			{
				mef = (MultiEditField)item.Tag;
				buttonValue = mef.Name;
			}

			switch ( buttonValue )
			{
				case "Delete":
					DeleteSelectedItems();
					return;
				case "Link":
					if ( _currentUser.Permissions.HasFeatureAccess( Telrino.OnTime.DataLayer.SecuredFeatures.Links_View ) )
					{
						using ( AddEditItemRelationForm linkForm = new AddEditItemRelationForm() )
						{
							linkForm.ItemType = _currentItemType;
							linkForm.CurrentUser = _currentUser;
							// Several items are passed as a list and a single item as ItemId;
							// incidents also carry their incident number. Rows missing from the
							// loaded data are dropped, and if none remain, nothing opens.
							if ( _selectedItemIds.Count > 1 )
							{
								List<ItemIdHelper> itemList = new List<ItemIdHelper>( _selectedItemIds.Count );
								foreach ( int itemId in _selectedItemIds )
								{
									DataRow dr = _itemsDataSet.Tables[0].Rows.Find( itemId );
									if ( dr == null ) continue;
									if ( _currentItemType == ItemTypes.Incident )
									{
										itemList.Add( new ItemIdHelper( itemId, dr["IncidentNumber"].ToString() ) );
									}
									else
									{
										itemList.Add( new ItemIdHelper( itemId ) );
									}
								}
								if ( itemList.Count == 0 ) return;
								linkForm.ItemList = itemList;
							}
							else
							{
								int itemId = _selectedItemIds[0];
								DataRow dr = _itemsDataSet.Tables[0].Rows.Find( itemId );
								if ( dr == null ) return;
								if ( _currentItemType == ItemTypes.Incident )
								{
									linkForm.ItemId = new ItemIdHelper( itemId, dr["IncidentNumber"].ToString() );
								}
								else
								{
									linkForm.ItemId = new ItemIdHelper( itemId );
								}
							}
							linkForm.ShowDialog();
						}
						return;
					}
					MessageBox.Show( _rm.GetString( "error_PermissionDeniedMessage" ) );
					return;
			}

			// MultiEditForm edits form-based fields; the list reloads only when the form returns
			// OK.
			if ( mef != null )
			{
				if ( mef.OpenMultiEditForm )
				{
					using ( MultiEditForm mulForm = new MultiEditForm( _currentItemType, mef, _selectedItemIds ) )
					{
						if ( mulForm.ShowDialog() != DialogResult.OK ) return;
					}
					ResetDataAndRefreshListView();
					return;
				}
			}

			// newValue stays -1 unless a tag supplies a number. For a custom boolean it stays -1
			// and customFieldValue carries the value instead.
			MultiEditType multiEditType = 0;
			int fieldId = 0;
			int newValue = -1;
			bool customFieldValue = false;
			// Each Substring skips exactly its prefix; for example, Edit_Project_ is 13
			// characters, so Edit_Project_57 yields 57. int.Parse throws on a malformed suffix.
			if ( buttonValue.StartsWith( "Edit_Project_" ) )
			{
				multiEditType = MultiEditType.Project;
				newValue = int.Parse( buttonValue.Substring( 13 ) );
				fieldId = GetFieldIdByName( "ProjectId" );
			}
			else if ( buttonValue.StartsWith( "Edit_Release_" ) )
			{
				multiEditType = MultiEditType.Release;
				newValue = int.Parse( buttonValue.Substring( 13 ) );
				fieldId = GetFieldIdByName( "ReleaseId" );
			}
			else if ( buttonValue.StartsWith( "Edit_Status_" ) )
			{
				multiEditType = MultiEditType.Status;
				newValue = int.Parse( buttonValue.Substring( 12 ) );
				fieldId = GetFieldIdByName( "StatusTypeId" );
			}
			else if ( buttonValue.StartsWith( "Edit_Priority_" ) )
			{
				multiEditType = MultiEditType.Priority;
				newValue = int.Parse( buttonValue.Substring( 14 ) );
				fieldId = GetFieldIdByName( "PriorityTypeId" );
			}
			else if ( buttonValue.StartsWith( "Edit_Severity_" ) )
			{
				multiEditType = MultiEditType.Severity;
				newValue = int.Parse( buttonValue.Substring( 14 ) );
				fieldId = GetFieldIdByName( "SeverityTypeId" );
			}
			else if ( buttonValue.StartsWith( "Edit_Category_" ) )
			{
				multiEditType = MultiEditType.Category;
				newValue = int.Parse( buttonValue.Substring( 14 ) );
				fieldId = GetFieldIdByName( "CategoryTypeId" );
			}
			else if ( buttonValue.StartsWith( "Edit_ReportedBy_" ) )
			{
				multiEditType = MultiEditType.ReportedBy;
				newValue = int.Parse( buttonValue.Substring( 16 ) );
				fieldId = GetFieldIdByName( "ReportedById" );
			}
			else if ( buttonValue.StartsWith( "Edit_RequestedBy_" ) )
			{
				multiEditType = MultiEditType.RequestedBy;
				newValue = int.Parse( buttonValue.Substring( 17 ) );
				fieldId = GetFieldIdByName( "RequestedById" );
			}
			else if ( buttonValue.StartsWith( "Edit_AssignedTo_" ) )
			{
				multiEditType = MultiEditType.AssignedTo;
				newValue = int.Parse( buttonValue.Substring( 16 ) );
				fieldId = GetFieldIdByName( "AssignedToId" );
			}
			else if ( buttonValue.StartsWith( "Edit_CustomerPortal_" ) )
			{
				multiEditType = MultiEditType.Visible;
				newValue = int.Parse( buttonValue.Substring( 20 ) );
				fieldId = GetFieldIdByName( "PubliclyViewable" );
			}
			else if ( buttonValue.StartsWith( "Edit_Archive_" ) )
			{
				multiEditType = MultiEditType.Archived;
				newValue = int.Parse( buttonValue.Substring( 13 ) );
				fieldId = GetFieldIdByName( "Archived" );
			}
			else if ( buttonValue.StartsWith( "Edit_IsCompleted_" ) )
			{
				multiEditType = MultiEditType.Completed;
				newValue = int.Parse( buttonValue.Substring( 17 ) );
				fieldId = GetFieldIdByName( "IsCompleted" );
			}
			else if ( buttonValue.StartsWith( "Custom_" ) )
			{
				// For example, Custom_12_34 gives field 12 and, for a pick list, value 34.
				// Custom_12_True gives field 12 and true. Custom_12 gives field 12 and opens
				// MultiEditForm below.
				multiEditType = MultiEditType.CustomField;
				int firstUnderscore = buttonValue.IndexOf( '_' );
				int lastUnderscore = buttonValue.LastIndexOf( '_' );
				if ( firstUnderscore != lastUnderscore )
				{
					// Handle pick lists and booleans, which have format Custom_[FieldId]_[Value]
					int.TryParse( buttonValue.Substring( firstUnderscore + 1, lastUnderscore - firstUnderscore - 1 ), out fieldId );
				}
				else
				{
					// Handle other items, which have format Custom_[FieldId]
					int.TryParse( buttonValue.Substring( firstUnderscore + 1 ), out fieldId );
				}

				// Rows.Find needs the fields table to have a primary key on the field id; an
				// unknown id throws ArgumentException.
				DataRow dr = _fields.Tables[0].Rows.Find( fieldId );
				if ( dr == null ) throw new ArgumentException();

				switch ( (int)dr["FieldType"] )
				{
					case 3:	// Select from pick list
						int.TryParse( buttonValue.Substring( lastUnderscore + 1 ), out newValue );
						break;
					// Parses the text after the last underscore as a bool, so a True or False
					// suffix from the tag; newValue stays -1.
					case 5:
						bool.TryParse( buttonValue.Substring( lastUnderscore + 1 ), out customFieldValue );
						break;
					// Other custom fields take free input in MultiEditForm. The list reloads only
					// on OK, and PerformMultiEdit is not called.
					default:
						using ( MultiEditForm meForm = new MultiEditForm( _currentItemType, buttonValue, _selectedItemIds ) )
						{
							if ( meForm.ShowDialog() != DialogResult.OK ) return;
						}
						ResetDataAndRefreshListView();
						return;
				}
			}
			else if ( buttonValue.StartsWith( "Edit_Vote_" ) )
			{
				// Votes are saved directly, one per selected item, without taking item locks. The
				// Clear entry's tag gives rating 0.
				int rating = int.Parse( buttonValue.Substring( 10 ) );

				foreach( int itemId in _selectedItemIds )
				{
					Vote vote = new Vote();
					vote.VoteNumber = rating;
					vote.ItemId = itemId;
					vote.ItemType = Conversion.ToVoteItemType( _currentItemType );
					vote.UserId = _currentUser.UserId;
					vote.UserType = UserTypes.Standard;
					vote.VoteDate = DateTime.Now;
					_votes.Save( vote, null );					
				}
				// The reload happens only when a vote column or vote grouping is showing.
				UpdateListViewVoteUpdated( 0 );
				return;
			}
			else return;

			// Only the Edit_ prefixes above and the pick-list and boolean custom tags reach this
			// call; unrecognised tags have already returned.
			PerformMultiEdit( multiEditType, fieldId, newValue, customFieldValue );
		}

		/// <summary>
		/// Project tree clicks bypass multiedit_Activate: the node's Tag is the destination project
		/// id. The selection is collected the same way GetSelectedItemIds collects it.
		/// </summary>
		protected void projectToolStripTreeView_ItemClick( object sender, ToolStripItemClickedEventArgs e )
		{
			if ( e.ClickedItem == null || e.ClickedItem.Tag == null ) return;

			_selectedItemIds.Clear();
			_selectedItemIds.Capacity = _itemsListView.SelectedItems.Count;
			foreach ( ListViewItem li in _itemsListView.SelectedItems )
			{
				_selectedItemIds.Add( (int)li.Tag );
			}
			PerformMultiEdit( MultiEditType.Project, GetFieldIdByName( "ProjectId" ), (int)e.ClickedItem.Tag, false );
		}

		/// <summary>
		/// Same as the project handler, for the release tree.
		/// </summary>
		protected void releaseToolStripTreeView_ItemClick( object sender, ToolStripItemClickedEventArgs e )
		{
			if ( e.ClickedItem == null || e.ClickedItem.Tag == null ) return;

			_selectedItemIds.Clear();
			_selectedItemIds.Capacity = _itemsListView.SelectedItems.Count;
			foreach ( ListViewItem li in _itemsListView.SelectedItems )
			{
				_selectedItemIds.Add( (int)li.Tag );
			}
			PerformMultiEdit( MultiEditType.Release, GetFieldIdByName( "ReleaseId" ), (int)e.ClickedItem.Tag, false );
		}

		/// <summary>
		/// Applies one change to every selected item in two passes. The first pass loads each item,
		/// locks it and checks field access and project permissions; any failure shows a message
		/// and abandons the whole edit before anything is saved. The second pass updates each
		/// locked item while a progress form shows. The outer finally releases the locks on every
		/// path, but the list reloads only when the method runs to its end.
		/// </summary>
		private void PerformMultiEdit( MultiEditType multiEditType, int fieldId, int newValue, bool customFieldValue )
		{
			var lockIds = new Dictionary<OnTimeItem, int>( _selectedItemIds.Count );
			try
			{
				LockTypes lockType = Conversion.ToLockType( _currentItemType );
				// Check to make sure they have access to all items selected
				foreach ( int itemId in _selectedItemIds )
				{
					OnTimeItem item = _ontimeItems.GetByItemId( itemId );
					// Ids whose item can no longer be loaded are skipped and never locked.
					if ( item == null ) continue;

					string username;
					int lockId = _lockManager.AcquireLock( itemId, lockType, _currentUser.UserId, UserTypes.Standard,
														   ApplicationCheck.LockSessionId, _gs.LockTimeout, false,
														   out username );
					// A lock id of 0 means another user holds the item.
					if ( lockId == 0 )
					{
						MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdLocked" ), itemId.ToString() ) );
						return;
					}

					// Recorded before the permission checks so that the finally block also
					// releases the lock of an item that fails them.
					lockIds[item] = lockId;

					// Archiving is checked against the archive feature below instead of against
					// field access.
					if ( multiEditType != MultiEditType.Archived &&
						 !HasFieldAccess( fieldId, _currentUser.UserId, item.ProjectId, Telrino.OnTime.DataLayer.Conversion.ToFieldRecordType( _currentItemType ) ) )
					{
						MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdNoPermission" ), itemId.ToString() ) );
						return;
					}
					switch ( multiEditType )
					{
						case MultiEditType.Project:
							// Moving requires edit permission in both the item's current
							// project and the destination project, newValue.
							if ( !_currentUser.Permissions.HasProjectFeatureAccess( item.ProjectId, UserSecurityCache.EditPermission( _currentItemType ) ) ||
								 !_currentUser.Permissions.HasProjectFeatureAccess( newValue,
																					UserSecurityCache.EditPermission(
																						_currentItemType ) ) )
							{
								MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdNoPermission" ),
																itemId.ToString() ) );
								return;
							}
							break;
						case MultiEditType.Archived:
							if ( !_currentUser.Permissions.HasProjectFeatureAccess( item.ProjectId,
																					SecuredProjectFeatures.Features_Archive ) )
							{
								MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdNoPermission" ),
																itemId.ToString() ) );
								return;
							}
							break;
						default:
							if ( !_currentUser.Permissions.HasProjectFeatureAccess( item.ProjectId, UserSecurityCache.EditPermission( _currentItemType ) ) )
							{
								MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdNoPermission" ), itemId ) );
								return;
							}
							break;
					}
				}

				// Progress is the integer percentage of items done; with 3 items it reads 33, 66
				// and 100.
				using ( ProgressForm pf = new ProgressForm( _rm.GetString( "progressForm_Description" ), _rm.GetString( "progressForm_Title" ) ) )
				{
					try
					{
						pf.Show();
						int progressCurrentItem = 0;
						int progressTotalItems = lockIds.Count;

						// A project move goes through UpdateItemProject with the destination
						// project's workflow settings and its full workflow, or with a null
						// workflow when that project has none.
						if ( multiEditType == MultiEditType.Project )
						{
							ProjectWorkflowSettings projectWorkflowSettings = new ProjectWorkflowSettingsHandler().GetByProjectAndItemType(
								newValue, _currentItemType, _projectsDataSet );
							Workflow workflow = projectWorkflowSettings != null && projectWorkflowSettings.WorkflowId > 0 ? new Workflows().
								GetEntireWorkflow( projectWorkflowSettings.WorkflowId ) : null;
							foreach ( OnTimeItem item in lockIds.Keys )
							{
								pf.UpdateProgress( string.Format( Utils.GetResourceString( _rm, "progressForm_Edit" +
																						   _currentItemType.ToString(), _gs.ItemTypeReplacementStrings ), item.ItemId ),
												   ( ++progressCurrentItem * 100 ) / progressTotalItems );
								_ontimeItems.UpdateItemProject( item, newValue, projectWorkflowSettings, workflow, false, null );
							}
						}
						else
						{
							foreach ( OnTimeItem item in lockIds.Keys )
							{
								pf.UpdateProgress( string.Format( Utils.GetResourceString( _rm, "progressForm_Edit" +
																						   _currentItemType.ToString(), _gs.ItemTypeReplacementStrings ),
																  item.ItemId.ToString() ),
												   ( ++progressCurrentItem * 100 ) / progressTotalItems );
								// Most kinds set a typed property. Severity, category, completion
								// and custom fields go through SetValueByFieldId, using the field
								// id found in multiedit_Activate.
								switch ( multiEditType )
								{
									case MultiEditType.Release:
										item.ReleaseId = newValue;
										break;
									case MultiEditType.Status:
										item.StatusTypeId = newValue;
										break;
									case MultiEditType.Priority:
										item.PriorityTypeId = newValue;
										break;
									case MultiEditType.Severity:
										item.SetValueByFieldId( fieldId, newValue );
										break;
									case MultiEditType.Category:
										item.SetValueByFieldId( fieldId, newValue );
										break;
									case MultiEditType.ReportedBy:
										item.ReportedById = newValue;
										break;
									case MultiEditType.AssignedTo:
										item.AssignedToId = newValue;
										break;
									case MultiEditType.Visible:
										item.PubliclyViewable = ( newValue != 0 );
										break;
									case MultiEditType.Archived:
										item.Archived = ( newValue != 0 );
										break;
									// Completing an item also stamps CompletionDate with the
									// current time; reopening it sets CompletionDate to the
									// minimum valid date.
									case MultiEditType.Completed:
										item.SetValueByFieldId( fieldId, newValue == 1 );
										item.SetValueByFieldId( GetFieldIdByName( "CompletionDate" ),
																newValue == 1 ? DateTime.Now : OnTimeConstants.MinValidDate );
										break;
									// A newValue above -1 is a pick-list value id, stored as its
									// text, with 0 giving an empty string. Otherwise the boolean
									// from the tag is stored.
									case MultiEditType.CustomField:
										if ( newValue > -1 )
										{
											item.SetValueByFieldId( fieldId, newValue > 0 ? GetPickListValue( newValue, fieldId ) : string.Empty );
										}
										else
										{
											item.SetValueByFieldId( fieldId, customFieldValue );
										}
										break;
									// Kinds without a case here skip UpdateItem for that item.
									default:
										continue;
								}
								_ontimeItems.UpdateItem( item, AuditSources.Manual, false );
							}
						}
					}
					finally
					{
						pf.Close();
					}
				}
			}
			finally
			{
				foreach ( int lockId in lockIds.Values )
				{
					_lockManager.ReleaseLock( lockId );
				}
			}

			// Early returns from the checks leave through the finally block and skip this reload.
			ResetDataAndRefreshListView();
		}

		#endregion

		#region Context Menu

		/// <summary>
		/// Rebuilds the hyperlink entries in both the context menu and the toolbar drop-down: one
		/// pair per hyperlink field the user can access, ordered by label. When voting is off, the
		/// vote context entry is removed from its menu.
		/// </summary>
		public void FillContextMenu()
		{
			Utils.ClearToolStripItemCollection( _hyperlinksContextToolStripMenuItem.DropDownItems );
			Utils.ClearToolStripItemCollection( _hyperlinksToolStripDropDownButton.DropDownItems );

			if( !_gs.UseVoting )
			{
				Utils.ClearToolStripItemCollection( _voteContextToolStripMenuItem.DropDownItems );
				if( _voteContextToolStripMenuItem.Owner != null ) _voteContextToolStripMenuItem.Owner.Items.Remove( _voteContextToolStripMenuItem );
			}

			ToolStripMenuItem item;
			// Each menu gets its own item carrying its own Field built from the row;
			// hyperlinkContextMenu_Click reads that Field back from the Tag.
			foreach ( DataRow fieldRow in _fields.Tables[0].Select( string.Format("FieldType = {0} AND RecordType={1}", (int)FieldTypes.Hyperlink,
				(int)_currentItemType), "FieldLabel" ) )
			{
				if ( _currentUser.Permissions.HasFieldAccess( (int)fieldRow["FieldId"] ) )
				{
					item = new ToolStripMenuItem();
					item.Text = fieldRow["FieldLabel"].ToString();
					item.Tag = Field.FromDataRow( fieldRow );
					item.Click += hyperlinkContextMenu_Click;
					_hyperlinksContextToolStripMenuItem.DropDownItems.Add( item );

					item = new ToolStripMenuItem();
					item.Text = fieldRow["FieldLabel"].ToString();
					item.Tag = Field.FromDataRow( fieldRow );
					item.Click += hyperlinkContextMenu_Click;
					_hyperlinksToolStripDropDownButton.DropDownItems.Add( item );
				}
			}
		}

		public void hyperlinkContextMenu_Click( object sender, EventArgs ea )
		{
			// Acts only when exactly one row is selected; that row's Tag is the item id.
			if ( _itemsListView.SelectedItems.Count != 1 ) return;

			ToolStripMenuItem button = sender as ToolStripMenuItem;
			if ( button != null )
			{
				ProcessExternalLink( button.Tag as Field, (int)_itemsListView.SelectedItems[0].Tag );
			}
		}

		/// <summary>
		/// Loads only the columns that the link format's tokens refer to. The field then builds the
		/// target and its arguments from that row, and the target is started as a process. Start
		/// failures are published to the exception manager and shown to the user.
		/// </summary>
		private void ProcessExternalLink( Field field, int selectedItemId )
		{
			if ( field == null || selectedItemId == 0 ) return;

			using ( DataSet itemDS = _ontimeItems.GetByItemIdWithNames( selectedItemId,
																		Fields.BuildColumnsParameter(
																			Fields.ExtractHyperlinkFieldTokens( field.Format.Trim() ),
																			_gs.FieldsDS, _currentItemType, false ) ) )
			{
				if ( itemDS == null || itemDS.Tables.Count == 0 || itemDS.Tables[0].Rows.Count == 0 ) return;

				string file;
				string param;

				field.GetLinkInfo( itemDS.Tables[0].Rows[0], out file, out param );

				// An empty target means there is nothing to open.
				if ( string.IsNullOrEmpty( file ) ) return;
				try
				{
					Process.Start( new ProcessStartInfo { Arguments = param, FileName = file } );
				}
				catch ( Exception err )
				{
					Telrino.Common.ExceptionManagement.ExceptionManager.Publish( err );
					MessageBox.Show( err.Message );
				}
			}
		}

		#endregion

		#region Sort Menu Items

		/// <summary>
		/// Builds three sort-level submenus, each listing every visible column with ascending and
		/// descending entries, then a separator and a clear entry. CheckSortMenuButtonItem and
		/// sortitem_Activate find the level by position, so the three levels must stay first.
		/// </summary>
		public void FillSortMenu()
		{
			Utils.ClearToolStripItemCollection( _sortToolStripDropDownButton.DropDownItems );

			ToolStripMenuItem sortMenu = new ToolStripMenuItem( _rm.GetString( "menu_Sort_FirstColumn" ) );
			_sortToolStripDropDownButton.DropDownItems.Add( sortMenu );
			FillSortMenuDetails( sortMenu );
			sortMenu = new ToolStripMenuItem( _rm.GetString( "menu_Sort_SecondColumn" ) );
			_sortToolStripDropDownButton.DropDownItems.Add( sortMenu );
			FillSortMenuDetails( sortMenu );
			sortMenu = new ToolStripMenuItem( _rm.GetString( "menu_Sort_ThirdColumn" ) );
			_sortToolStripDropDownButton.DropDownItems.Add( sortMenu );
			FillSortMenuDetails( sortMenu );
			_sortToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );

			sortMenu = new ToolStripMenuItem( _rm.GetString( "menu_Sort_Clear" ) );
			sortMenu.Tag = "Sort_NoSort";
			sortMenu.Click += sortitem_Activate;
			_sortToolStripDropDownButton.DropDownItems.Add( sortMenu );
		}

		/// <summary>
		/// Ascending tags are the bare data field name and descending ones append " DESC". This is
		/// the same form stored in the view's SortStrings, so a tag compares directly with a stored
		/// sort.
		/// </summary>
		private void FillSortMenuDetails( ToolStripMenuItem item )
		{
			if ( _gridSettings == null ) return;

			ToolStripMenuItem li;
			ToolStripMenuItem lia;
			ToolStripMenuItem lid;
			foreach ( ColumnSetting csv in _gridSettings.ColumnSettings )
			{
				if ( csv.IsVisible )
				{
					if ( !_gs.UseVoting && ( csv.DataFieldName == "VoteAverage" || csv.DataFieldName == "VoteCount" ) ) continue;
					li = new ToolStripMenuItem();
					li.Text = ( csv.HeaderNameIsResource ? _rm.GetString( csv.HeaderName ) : csv.HeaderName );
					lia = new ToolStripMenuItem( _rm.GetString( "sortLinkAsc" ) );
					lia.Tag = csv.DataFieldName;
					lia.Click += sortitem_Activate;
					li.DropDownItems.Add( lia );
					lid = new ToolStripMenuItem( _rm.GetString( "sortLinkDesc" ) );
					lid.Tag = csv.DataFieldName + " DESC";
					lid.Click += sortitem_Activate;
					li.DropDownItems.Add( lid );
					item.DropDownItems.Add( li );
				}
			}
		}

		/// <summary>
		/// Rechecks the sort menu against the stored sort strings. Each of the first three
		/// drop-down items is a sort level, each of its children is a column, and each column has
		/// two children: the ascending and descending entries.
		/// </summary>
		protected void CheckSortMenuButtonItem( ToolStripDropDownButton sortToolStripDropDownButton )
		{
			string[] sorts = _currentUser.Settings.GetItemView( _currentItemType ).WindowsData.SortStrings;
			for ( int i = 0; i < 3; i++ )
			{
				ToolStripMenuItem li = (ToolStripMenuItem)sortToolStripDropDownButton.DropDownItems[i];
				li.Checked = false;
				foreach ( ToolStripMenuItem lia in li.DropDownItems )
				{
					CheckSortMenuButtonItem( lia, sorts, sortToolStripDropDownButton );
				}
			}
		}

		/// <summary>
		/// button is a column submenu; its OwnerItem is the level, whose position gives the index
		/// into sorts. For example, with sorts Name and ProjectId DESC, the second level's
		/// ProjectId entry and its descending child are checked and everything else in that level
		/// is unchecked.
		/// </summary>
		private void CheckSortMenuButtonItem( ToolStripMenuItem button, string[] sorts, ToolStripDropDownButton sortToolStripDropDownButton )
		{
			ToolStripMenuItem li = (ToolStripMenuItem)button.OwnerItem;
			ToolStripMenuItem lia = (ToolStripMenuItem)button.DropDownItems[0];
			ToolStripMenuItem lid = (ToolStripMenuItem)button.DropDownItems[1];

			int i = sortToolStripDropDownButton.DropDownItems.IndexOf( li );
			// Levels beyond the stored sorts are cleared.
			if ( i < sorts.Length )
			{
				if ( sorts[i] == lia.Tag as string )
				{
					li.Checked = true;
					button.Checked = true;
					lia.Checked = true;
					lid.Checked = false;
				}
				else if ( sorts[i] == lid.Tag as string )
				{
					li.Checked = true;
					button.Checked = true;
					lia.Checked = false;
					lid.Checked = true;
				}
				else
				{
					button.Checked = false;
					lia.Checked = false;
					lid.Checked = false;
				}
			}
			else
			{
				button.Checked = false;
				lia.Checked = false;
				lid.Checked = false;
			}
		}

		#endregion

		#region Group By Menu Items

		/// <summary>
		/// Builds the group-by menu: a first submenu for the item type, then one submenu per
		/// further record type holding that type's grouping fields, and last a separator and an
		/// ungroup entry. The field tagged with the current GroupByField is checked.
		/// </summary>
		protected void FillGroupByMenu()
		{
			Utils.ClearToolStripItemCollection( _groupToolStripDropDownButton.DropDownItems );
			if ( !Utils.OSSupportsGrouping ) return;

			string label = _gs.GetItemReplacementString( _currentItemType, true );
			ToolStripMenuItem primaryMenu = new ToolStripMenuItem( label );
			// Submenus are tagged with an int that later rows match against their record type.
			primaryMenu.Tag = (int)_currentItemType;
			_groupToolStripDropDownButton.DropDownItems.Add( primaryMenu );

			ToolStripMenuItem item = null;

			if ( _groupFields != null && _groupFields.Tables.Count > 0 )
			{
				using ( DataView dv = new DataView( _groupFields.Tables[0], String.Empty, "FieldLabel", DataViewRowState.CurrentRows ) )
				{
					FieldRecordTypes oldRecordType = (FieldRecordTypes)0;
					foreach ( DataRowView drv in dv )
					{
						// Rows are sorted by label only, so record types interleave. Whenever the
						// type changes, the matching submenu is looked up again and created only
						// if none exists yet.
						if ( oldRecordType != (FieldRecordTypes)drv["RecordType"] )
						{
							primaryMenu = null;
							foreach ( ToolStripMenuItem li in _groupToolStripDropDownButton.DropDownItems )
							{
								if ( (int)li.Tag == (int)drv["RecordType"] )
								{
									primaryMenu = li;
									break;
								}
							}
							if ( primaryMenu == null )
							{
								primaryMenu = new ToolStripMenuItem( _rm.GetString( "CustomRecordTypes." +
																				   Conversion.ToCustomRecordType(
																					   (FieldRecordTypes)drv["RecordType"] ) ) );
								primaryMenu.Tag = (int)drv["RecordType"];
								_groupToolStripDropDownButton.DropDownItems.Add( primaryMenu );
							}
						}
						oldRecordType = (FieldRecordTypes)drv["RecordType"];

						string fieldName = drv["TableFieldName"].ToString();
						// The vote-average field is left out when voting is off.
						if ( fieldName == "VoteAverage" && !_gs.UseVoting ) continue;

						item = new ToolStripMenuItem( drv["FieldLabel"].ToString(), null, groupToolStripDropDownButton_Click )
						{
							Tag = fieldName,
							Checked = _currentSettingsView.GroupByField.Equals( drv["TableFieldName"].ToString() )
						};
						primaryMenu.DropDownItems.Add( item );
					}
				}
			}

			_groupToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );

			item = new ToolStripMenuItem( _rm.GetString( "groupByNone" ) );
			item.Name = "ungroupToolStripMenuItem";
			item.Tag = "Ungroup";
			item.Click += ungroupToolStripMenuItem_Click;
			_groupToolStripDropDownButton.DropDownItems.Add( item );
		}

		/// <summary>
		/// Unchecks this item and, recursively, every menu item below it.
		/// </summary>
		protected void RemoveGroupByChecks( ToolStripMenuItem item )
		{
			if ( item == null ) return;
			item.Checked = false;

			if ( !item.HasDropDownItems ) return;

			foreach ( ToolStripMenuItem subItem in item.DropDownItems )
			{
				RemoveGroupByChecks( subItem );
			}
		}

		/// <summary>
		/// Clicking the checked field ungroups; clicking another field groups by its TableFieldName
		/// and checks it. GroupItemsBy clears all checks first, so the toggle always leaves the
		/// clicked item checked. The list then reloads from the database.
		/// </summary>
		protected void groupToolStripDropDownButton_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem menuButton = (ToolStripMenuItem)sender;

			if ( menuButton.Checked )
			{
				GroupItemsBy(string.Empty);
			}
			else
			{
				GroupItemsBy( menuButton.Tag.ToString() );
				menuButton.Checked = !menuButton.Checked;
			}
			RefreshItemListView( true );
		}

		/// <summary>
		/// Ungroups, marks the ungroup entry as the checked one, and reloads.
		/// </summary>
		protected void ungroupToolStripMenuItem_Click( object sender, EventArgs ea )
		{
			GroupItemsBy(string.Empty);
			((ToolStripMenuItem)sender).Checked = true;
			RefreshItemListView(true);
		}

		#endregion

		/// <summary>
		/// Returns the field's label, or the table field name itself when there is not exactly one
		/// match.
		/// </summary>
		protected string GetFieldLabel( string tableFieldName )
		{
			DataRow[] dr = _fields.Tables[0].Select( "TableFieldName='" + tableFieldName + "'" );
			return ( dr.Length == 1 ? dr[0]["FieldLabel"].ToString() : tableFieldName );
		}

		protected void RefreshDetailTabNames( string tableFieldName, TabPage tabPage )
		{
			string label = GetFieldLabel( tableFieldName );
			tabPage.Text = label;
		}

		protected void EnableTabPage( string tableFieldName, Telrino.OnTimeWinControls.HtmlTextEditControl textEdit )
		{
			EnableTabPage( tableFieldName, textEdit, null );
		}

		protected void EnableTabPage( string tableFieldName, Telrino.OnTimeWinControls.CommentsControl comments )
		{
			EnableTabPage( tableFieldName, null, comments );
		}

		/// <summary>
		/// Enables the text editor only when the field exists for this record type and the user may
		/// access it; with no matching field the editor is disabled.
		/// </summary>
		protected void EnableTabPage( string tableFieldName, Telrino.OnTimeWinControls.HtmlTextEditControl textEdit, Telrino.OnTimeWinControls.CommentsControl comments )
		{
			bool enabled = false;
			if ( _fields != null )
			{
				DataRow[] dr = _fields.Tables[0].Select( string.Format( "TableFieldName='{0}' AND RecordType={1}",
																		tableFieldName,
																		(int)_currentItemType ) );
				if ( dr != null && dr.Length > 0 )
				{
					enabled = _currentUser.Permissions.HasFieldAccess( (int)dr[0]["FieldId"] );
				}
			}
			if ( textEdit != null ) textEdit.SetEnabled( enabled );
		}

		public void RefreshItemListView()
		{
			RefreshItemListView( false );
		}

		/// <summary>
		/// Keeps the current item selected across the reload and shows the wait cursor meanwhile,
		/// restoring the previous cursor even on failure.
		/// </summary>
		public void RefreshItemListView( bool hitDatabase )
		{
			Cursor currCur = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				RefreshItemListView( hitDatabase, _currentItem != null ? _currentItem.ItemId : 0 );
			}
			finally
			{
				Cursor = currCur;
			}
		}

		/// <summary>
		/// Refills the list from _itemsDataSet. The Invoke calls run every list change on the UI
		/// thread, so this method can run on a worker thread. The order is: disable grouping, show
		/// the loading status and assign the groups; add each row; then restore the status,
		/// reselect, scroll to the selection and re-enable grouping. _fillingListView is true
		/// throughout.
		/// </summary>
		protected void FillItemsListView()
		{
			_fillingListView = true;
			try
			{
				// The group lookup starts empty for each fill, so keys from an earlier grouping
				// cannot collide in AssignListViewGroups.
				_listViewGroupsDict.Clear();

				if ( _itemsDataSet == null ) return;

				Field groupField = null;
				string groupByField = _currentSettingsView.GroupByField;
				if ( !string.IsNullOrEmpty( groupByField ) )
				{
					DataRow[] rows = _groupFields.Tables[0].Select( string.Format( "TableFieldName='{0}'", groupByField ) );
					if ( rows != null && rows.Length > 0 ) groupField = Field.FromDataRow( rows[0] );
				}

				// Groups are computed from the data before the list is touched. A group field that
				// is not among _groupFields leaves the list ungrouped.
				List<ListViewGroup> listViewGroups = groupField != null ? CreateListViewGroups( groupField ) : null;

				MethodInvoker in0 =
					delegate
					{
						DisableGrouping();
						RefreshItemsStatusBar( true );
						if ( listViewGroups != null ) AssignListViewGroups( listViewGroups );

						Application.DoEvents();
					};
				// The first invoke disables grouping, shows the loading status and assigns the new
				// groups before any row is added.
				Invoke( in0 );

				// Colour codings and display options are read once per fill, not once per row.
				ColorCoding[] colorCodings = ColorCoding.GetColorCodings( _currentUser, _currentItemType );
				bool boldMyItems = _currentSettingsView.BoldMyItems;
				ColorCodingType colorCodingFg = _currentSettingsView.ColorCodingForeground;
				ColorCodingType colorCodingBk = _currentSettingsView.ColorCodingBackground;
				// Checked again because the volatile field may have been reset while the UI thread
				// ran the first invoke.
				if ( _itemsDataSet == null ) return;

				foreach ( DataRow dr in _itemsDataSet.Tables[0].Rows )
				{
					// Stops the filling thread when the control has gone away partway through the
					// fill.
					if ( !Created || Disposing ) Thread.CurrentThread.Abort();

					// Compares against the volatile _selectedItemId at the moment each row is
					// added.
					bool isSelected = (int)dr[_idFieldName] == _selectedItemId;

					Invoke( new AddItemToListViewDelegate( AddItemToListView ), dr, groupField, isSelected, colorCodings, boldMyItems, colorCodingFg, colorCodingBk );
					// On a single-processor machine, Utils.SwitchToThread is called after each
					// row.
					if ( Environment.ProcessorCount == 1 ) Utils.SwitchToThread();
				}

				MethodInvoker mi =
					delegate
					{
						RefreshItemsStatusBar( false );
						// Ids collected before the reload, for example by RefreshData, are
						// reselected once and then cleared.
						if ( _selectedItemIds.Count > 0 )
						{
							ReselectItems();
							_selectedItemIds.Clear();
						}
						EnsureVisibleSelection();

						EnableGrouping();
						Application.DoEvents();
					};
				Invoke( mi );
			}
			finally
			{
				_fillingListView = false;
			}
		}

		/// <summary>
		/// Signature used to run AddItemToListView on the UI thread from FillItemsListView.
		/// </summary>
		private delegate void AddItemToListViewDelegate( DataRow dr, Field groupField, bool isSelected, ColorCoding[] colorCodings, bool boldMyItems, ColorCodingType foreColorType, ColorCodingType backColorType );

		/// <summary>
		/// Copies the current column settings into the user's view settings for this item type;
		/// does nothing if any of the three is null.
		/// </summary>
		public void SaveCurrentGridSettings( UserSettings us )
		{
			if ( us != null && _currentUser != null && _gridSettings != null )
			{
				us.GetItemView( _currentItemType ).WindowsData.GridSettings = _gridSettings.GetSettings();
			}
		}

		/// <summary>
		/// With verify set, VerifyItemTabLeave(false) runs first; the owner's reset callback then
		/// rebuilds the data sets.
		/// </summary>
		public void ResetData( bool verify )
		{
			if ( verify ) VerifyItemTabLeave();

			if ( _resetItemsDataSetFunction != null )
			{
				_resetItemsDataSetFunction.Invoke();
			}
		}

		public void VerifyItemTabLeave()
		{
			VerifyItemTabLeave( false );
		}

		#region Group By Methods

		/// <summary>
		/// Maps a raw cell value to the key rows are grouped by, so that values which display alike
		/// share a group. Null, DBNull, the empty string and dates at or before the minimum valid
		/// date all map to DBNull, which is the none group.
		/// </summary>
		private object NormalizeGroupKey( object groupObj, Field groupField )
		{
			if ( groupObj == null || groupObj == DBNull.Value || ReferenceEquals( groupObj, String.Empty ) ) return DBNull.Value;

			//Normalize date fields
			if ( groupField.FieldType == FieldTypes.Date )
			{
				DateTime dateTimeValue = (DateTime)groupObj;
				if ( dateTimeValue <= OnTimeConstants.MinValidDate ) return DBNull.Value;

				// Dates group by their display precision. {0:d} groups by day. {0:t} groups by
				// time of day on a fixed 1970-01-01 date, so 09:15 on any day shares one group.
				// Any other format groups by day plus hour and minute, dropping seconds.
				switch ( groupField.Format )
				{
					case "{0:d}":
						return dateTimeValue.Date;
					case "{0:t}":
						TimeSpan ts = dateTimeValue.TimeOfDay;
						return new DateTime( 1970, 1, 1, ts.Hours, ts.Minutes, 0 );
					default:
						TimeSpan tss = dateTimeValue.TimeOfDay;
						return new DateTime( dateTimeValue.Year, dateTimeValue.Month, dateTimeValue.Day, tss.Hours, tss.Minutes, 0 );
				}
			}

			//Normalize custom picklist fields
			if ( groupField.IsCustomField && groupField.FieldType == FieldTypes.Selection )
			{
				string valueString = groupObj as string;
				if ( valueString != null )
				{
					valueString = valueString.Trim();
					// Custom pick-list text is trimmed and lowercased, so 'High ' and 'high' share
					// a key; blank text joins the none group.
					return valueString.Length == 0 ? DBNull.Value : (object)valueString.ToLower();
				}
			}

			//Normalize decimal
			if ( groupField.TableFieldName == "VoteAverage" )
			{
				// Vote averages round to whole stars away from zero: 2.5 becomes 3 and 2.4 becomes
				// 2.
				return Math.Round( (decimal)groupObj, 0, MidpointRounding.AwayFromZero );
			}

			return groupObj;
		}

		/// <summary>
		/// Makes one ListViewGroup per distinct normalized key, in the order the keys first appear
		/// in the data. The header comes from the first row with that key, read from the field's
		/// display column and formatted with the field's format when it has one. Keys that
		/// normalize to DBNull, and headers that come out empty, use the none header.
		/// </summary>
		private List<ListViewGroup> CreateListViewGroups( Field groupField )
		{
			string fieldName = groupField.TableFieldName;
			string displayField = Fields.GetGroupDisplayField( fieldName );

			var listViewGroups = new List<ListViewGroup>();
			string noneGroupHeader = _rm.GetString( "noneGroupHeader" );

			// Get unique items into the dictionary
			var normalizedGroups = new Dictionary<object, object>();
			foreach ( DataRow dr in _itemsDataSet.Tables[0].Rows )
			{
				if ( !Created || Disposing )
					Thread.CurrentThread.Abort();

				object groupObj = NormalizeGroupKey( dr[fieldName], groupField );

				// The dictionary only records keys already seen; its values stay null.
				if ( !normalizedGroups.ContainsKey( groupObj ) )
				{
					string headerText = null;

					normalizedGroups.Add( groupObj, null );
					if ( groupObj != DBNull.Value )
					{
						// Vote-average groups get a rating header, with a separate no-votes header
						// for 0.
						if ( groupField.TableFieldName == "VoteAverage" )
						{
							decimal amount = (decimal)groupObj;
							if ( amount == 0 ) headerText = _rm.GetString( "vote_GroupHeader_NoVotes" );
							else headerText = string.Format( _rm.GetString( "vote_GroupHeader" ), amount );
						}
						else
						{
							headerText = !string.IsNullOrEmpty( groupField.Format )
											? String.Format( groupField.Format, dr[displayField] )
											: dr[displayField].ToString();
						}
					}
					if ( String.IsNullOrEmpty( headerText ) ) headerText = noneGroupHeader;
					var listViewGroup = new ListViewGroup( headerText ) { Tag = groupObj };
					listViewGroups.Add( listViewGroup );
				}
			}
			return listViewGroups;
		}

		/// <summary>
		/// Registers each group with the list inside one BeginUpdate/EndUpdate pair. Add throws on
		/// a duplicate key, which cannot occur: CreateListViewGroups emits one group per key, and
		/// the dictionary was cleared when the fill began.
		/// </summary>
		private void AssignListViewGroups( List<ListViewGroup> listViewGroups )
		{
			Dictionary<object, ListViewGroup> currentGroups = _listViewGroupsDict;

			_itemsListView.BeginUpdate();
			_itemsListView.ShowGroups = true;

			foreach ( ListViewGroup group in listViewGroups )
			{
				currentGroups.Add( group.Tag, group );
				_itemsListView.AddGroup( group, null, false );
			}
			_itemsListView.EndUpdate();
		}

		/// <summary>
		/// Maps an average to its star image; the images run in steps of 0.1, starting with 0.1 at
		/// the start index. For example, 2.35 gives (int)23.5 = 23, so start + 22, the 2.3 image;
		/// 5.0 gives start + 49, the last image. An average of 0 means no image (-1).
		/// </summary>
		private int GetFractionalStarIndex( decimal average )
		{
			if ( average == 0 ) return -1;
			return _imageListStartIndex + (int)( average/.1m ) - 1;
		}

		/// <summary>
		/// Clears every check in the group menu and switches group display on or off; an empty
		/// field also drops the list's groups. The choice is stored in the current view, which the
		/// next fill reads.
		/// </summary>
		protected void GroupItemsBy( string groupByField )
		{
			foreach ( ToolStripItem item in _groupToolStripDropDownButton.DropDownItems )
			{
				var li = item as ToolStripMenuItem;
				if ( li != null ) RemoveGroupByChecks( li );
			}

			_itemsListView.BeginUpdate();
			if ( String.IsNullOrEmpty( groupByField ) )
			{
				if ( _itemsListView.ShowGroups ) _itemsListView.ShowGroups = false;
				_itemsListView.Groups.Clear();
			}
			else
			{
				_itemsListView.ShowGroups = true;
			}
			_itemsListView.EndUpdate();

			_currentSettingsView.GroupByField = groupByField;
		}

		/// <summary>
		/// Called at the start of every fill; grouping and its toolbar button stay off until
		/// EnableGrouping runs at the end of the fill.
		/// </summary>
		protected void DisableGrouping()
		{
			if ( Utils.OSSupportsGrouping ) _groupToolStripDropDownButton.Enabled = false;
			_itemsListView.Groups.Clear();
			_itemsListView.ShowGroups = false;
		}

		/// <summary>
		/// Re-applies the stored group field and checks its menu entry; does nothing where the OS
		/// cannot group list views.
		/// </summary>
		protected void EnableGrouping()
		{
			if ( !Utils.OSSupportsGrouping ) return;

			_groupToolStripDropDownButton.Enabled = true;
			GroupItemsBy( _currentSettingsView.GroupByField );
			CheckMenuButtonItem( _groupToolStripDropDownButton, _currentSettingsView.GroupByField );
		}

		#endregion

		#region Status Bar Methods

		protected void RefreshItemsStatusBar()
		{
			RefreshItemsStatusBar( _fillingListView );
		}

		/// <summary>
		/// Builds the status text from the first row of the count data set. With 600 actual and 300
		/// remaining minutes, the figures are 10 and 5 hours and 10 / 15 = 0.667 complete, which
		/// the format shows as 67 %. A loading marker is appended while the list fills.
		/// </summary>
		protected string StatusBarText( ItemTypes itemType, bool isLoading )
		{
			if ( _itemsCountDataSet == null || _itemsCountDataSet.Tables.Count == 0 ) return string.Empty;

			DataRow dr = _itemsCountDataSet.Tables[0].Rows[0];

			/* 	{0} items
			 *	{1:#,##0.0} hours actual
			 *	{2:#,##0.0} hours remaining
			 *	{3:p0} complete
			 */
			string format = Utils.GetResourceString( _rm, "items_WorkSummary", null );

			int count = (int)dr["Count"];
			double actualHrs = 0d;
			double remainingHrs = 0d;
			double percentComplete = 0d;
			// With no items every figure stays 0. Percent complete is computed only when actual
			// hours are positive, and it is clamped to the range 0 to 1.
			if ( count > 0 )
			{
				actualHrs = (double)dr["TotalActualMinutes"] / 60d;
				remainingHrs = (double)dr["TotalRemainingMinutes"] / 60d;
				if ( actualHrs > 0d && remainingHrs >= 0d )
				{
					percentComplete = Math.Min( Math.Max( actualHrs / ( actualHrs + remainingHrs ), 0d ), 1d );
				}
			}

			StringBuilder sb = new StringBuilder( 80 );
			sb.AppendFormat( format, count, actualHrs, remainingHrs, percentComplete );
			if ( isLoading )
			{
				sb.Append( ' ' );
				sb.AppendFormat( Utils.GetResourceString( _rm, "message_Title_Loading", null ) );
			}
			return sb.ToString();
		}

		private void EnsureVisibleSelection()
		{
			if ( _itemsListView.SelectedIndices.Count > 0 ) _itemsListView.EnsureVisible( _itemsListView.SelectedIndices[0] );
		}

		#endregion

		/// <summary>
		/// Replaces _selectedItemIds with the list's current selection; each row's Tag is its item
		/// id.
		/// </summary>
		protected void GetSelectedItemIds()
		{
			_selectedItemIds.Clear();
			_selectedItemIds.Capacity = _itemsListView.SelectedItems.Count;
			foreach ( ListViewItem li in _itemsListView.SelectedItems )
			{
				_selectedItemIds.Add( (int)li.Tag );
			}
		}

		/// <summary>
		/// Selects the rows whose id is in _selectedItemIds; the fill calls this and clears the
		/// list afterwards.
		/// </summary>
		private void ReselectItems()
		{
			foreach ( ListViewItem li in _itemsListView.Items )
			{
				if ( _selectedItemIds.Contains( (int)li.Tag ) ) li.Selected = true;
			}
		}

		protected void SelectAllItems()
		{
			SelectAllItems( true );
		}

		/// <summary>
		/// With select false, every row is deselected; callers use this before selecting a single
		/// row.
		/// </summary>
		protected void SelectAllItems( bool select )
		{
			_itemsListView.BeginUpdate();
			foreach ( ListViewItem li in _itemsListView.Items )
			{
				li.Selected = select;
			}
			_itemsListView.EndUpdate();
		}

		/// <summary>
		/// Rebuilds all list columns from the user's stored grid settings for this item type. The
		/// list is emptied and ungrouped and the column menu rebuilt. The paperclip column, when
		/// used, is added first, then one column per visible setting in settings order, skipping
		/// vote columns when voting is off.
		/// </summary>
		public void PrepareItemGridColumns()
		{
			if ( _currentUser == null ) return;
			try
			{
				Cursor = Cursors.WaitCursor;
				// Suppresses the reorder and width handlers while columns are removed and added.
				_preparingGridColumns = true;

				_gridSettings.SetSettings( _currentUser.Settings.GetItemView( _currentItemType ).WindowsData.GridSettings );

				_itemsListView.BeginUpdate();
				_itemsListView.ClearItems();
				_itemsListView.Groups.Clear();
				_itemsListView.ShowGroups = false;
				_itemsListView.Columns.Clear();

				// Task lists show check boxes unless they are hidden globally, and in that case
				// the paperclip column is widened by the check-box width.
				if( _currentItemType == ItemTypes.Task ) _itemsListView.CheckBoxes = !_gs.HideCompleteTaskCheckBoxes;

				RefreshGridSettingsMenu();

				if ( _vista )
				{
					ColumnHeader paperClipHeader = new ColumnHeader {Text = string.Empty, Width = _clippySize};
					if ( _currentItemType == ItemTypes.Task && !_gs.HideCompleteTaskCheckBoxes ) paperClipHeader.Width += SystemInformation.MenuCheckSize.Width;
					_itemsListView.Columns.Add( paperClipHeader );
				}
				foreach ( Telrino.OnTime.DataLayer.ColumnSetting cs in _gridSettings.ColumnSettings )
				{
					if ( cs.IsVisible )
					{
						if ( !_gs.UseVoting && ( cs.DataFieldName == "VoteAverage" || cs.DataFieldName == "VoteCount" ) ) continue;

						ColumnHeader lvc = new ColumnHeader();
						lvc.Text = ( cs.HeaderNameIsResource ? _rm.GetString( cs.HeaderName ) : cs.HeaderName );
						if ( cs.DataFieldName == "VoteAverage" )
						{
							if ( _vista )
							{
								lvc.Width = _listViewImageList.ImageSize.Width;
							}
							else
							{
								// Without star images, the vote column's width is measured from
								// five of that character in a font two points larger than the list
								// font, and it is never narrower than the header.
								using( Graphics graphics = Graphics.FromHwnd( _itemsListView.Handle ) )
								using( Font font = new Font( "WingDings", _itemsListView.Font.Size + 2 ) )
								{
									SizeF size = graphics.MeasureString( new string( '«', 5 ), font );
									_voteAverageColumnSize = Math.Max( (int)Math.Ceiling( size.Width ), _voteAverageHeaderSize );
									lvc.Width = _voteAverageColumnSize;	
								}
							}
						}
						else
						{
							// Stored widths below 10 pixels are raised to 10 so that no column
							// disappears.
							lvc.Width = Math.Max( 10, cs.Size );
						}
						_itemsListView.Columns.Add( lvc );
					}
				}
				// Sub-item images (the star strips) are shown only when the vote column is
				// visible, voting is on and the paperclip layout is in use.
				_itemsListView.ShowSubItemImages = _gridSettings.FindSetting("VoteAverage").IsVisible && _gs.UseVoting && _vista;

				_itemsListView.EndUpdate();
				_preparingGridColumns = false;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Keeps the grid settings' column order in step when the user drags a header. The
		/// paperclip column can neither be moved nor displaced.
		/// </summary>
		protected void itemsListView_ColumnReordered( object sender, ColumnReorderedEventArgs ea )
		{
			if ( _preparingGridColumns ) return;

			if( _vista ) 
			{
				if ( ea.OldDisplayIndex == 0 || ea.NewDisplayIndex ==0 )
				{
					ea.Cancel = true;
					return;
				}
			}
			int offset = _vista ? 1 : 0;
			// Settings indices exclude the paperclip column, hence the offset; the hidden columns
			// keep their places among the settings.
			List<ColumnSetting> shown = GetShownColumnSettings();
			_gridSettings.UpdateColumnDisplayOrder( _gridSettings.ColumnSettings.IndexOf( shown[ea.OldDisplayIndex - offset] ), _gridSettings.ColumnSettings.IndexOf( shown[ea.NewDisplayIndex - offset] ) );
			RefreshGridSettingsMenu();
		}

		/// <summary>
		/// Stores a user-resized width in the column's setting. The paperclip and vote columns are
		/// snapped back to their fixed widths instead.
		/// </summary>
		protected void itemsListView_ColumnWidthChanged( object sender, ColumnWidthChangedEventArgs ea )
		{
			if ( _preparingGridColumns || _manualWidth ) return;
			if( _vista && ea.ColumnIndex == 0 )
			{
				_manualWidth = true;
				_itemsListView.Columns[ea.ColumnIndex].Width = _clippySize;
				_manualWidth = false;
				return;
			}
			int offset = _vista ? 1 : 0;
			// The event gives the column's creation index; its DisplayIndex, less the paperclip
			// offset, locates the setting among the shown ones.
			ColumnSetting cs = GetShownColumnSettings()[_itemsListView.Columns[ea.ColumnIndex].DisplayIndex - offset];
			if( cs.DataFieldName == "VoteAverage" )
			{
				_manualWidth = true;
				_itemsListView.Columns[ea.ColumnIndex].Width = _voteAverageColumnSize;
				_manualWidth = false;
				return;
			}
			cs.Size = _itemsListView.Columns[ea.ColumnIndex].Width;
		}

		private void itemsListView_KeyUp( object sender, KeyEventArgs ea )
		{
			// Only the copy keys copy: the numpad Divide key, and C, which the context menus show as
			// their Copy to clipboard shortcut; other Ctrl keys (Ctrl+A selects all) leave the
			// clipboard alone.
			if( _itemsListView.SelectedItems.Count > 0 && ea.Control && ( ea.KeyCode == Keys.Divide || ea.KeyCode == Keys.C ) ) //Ctrl-/ (on numpad) == Copy selected items to clipboard
			{
				UIUtils.CopyItemsToClipboard( _itemsListView );					
			}
		}

		/// <summary>
		/// Starts a drag of the selected items that are still in the loaded data, as a map from
		/// item type to an id array, allowing copy or move.
		/// </summary>
		protected void itemsListView_ItemDrag( object sender, ItemDragEventArgs ea )
		{
			List<int> itemIds = new List<int>( _itemsListView.SelectedItems.Count );
			for ( int i = 0; i < _itemsListView.SelectedItems.Count; i++ )
			{
				int itemId = (int)_itemsListView.SelectedItems[i].Tag;
				// The filter uses the item type's name plus Id as the column name, for example
				// DefectId.
				DataRow[] foundDR = _itemsDataSet.Tables[0].Select( _currentItemType + "Id = " + itemId );
				if( foundDR != null && foundDR.Length > 0 ) itemIds.Add( itemId );
			}
			if ( itemIds.Count == 0 ) return;
			Dictionary<ItemTypes, int[]> dict = new Dictionary<ItemTypes, int[]>();
			dict[_currentItemType] = itemIds.ToArray();
			_itemsListView.DoDragDrop( dict, DragDropEffects.Copy | DragDropEffects.Move );
		}

		/// <summary>
		/// The drag left the list without dropping: clear the highlight and restore the selection
		/// that DragOver saved.
		/// </summary>
		private void itemsListView_DragLeave( object sender, EventArgs ea )
		{
			ResetDropTarget();
			if ( _oldSelectedItems == null || _oldSelectedItems.Length == 0 ) return;

			foreach ( ListViewItem li in _oldSelectedItems )
			{
				li.Selected = true;
			}
			_oldSelectedItems = null;
		}

		/// <summary>
		/// Opens the attachment form for the row under the cursor with the dropped file names, then
		/// clears the highlight and leaves only that row selected. DragOver allows a drop only over
		/// a row whose project lets the user add attachments.
		/// </summary>
		private void itemsListView_DragDrop( object sender, DragEventArgs ea )
		{
			string[] fileNames = ea.Data.GetData( "FileDrop" ) as string[];
			Point clientPoint = _itemsListView.PointToClient( new Point( ea.X, ea.Y ) );
			ListViewItem li = _itemsListView.GetItemAt( clientPoint.X, clientPoint.Y );
			int itemId = (int)li.Tag;

			using ( AddEditAttachmentForm form = new AddEditAttachmentForm( itemId, Telrino.OnTime.DataLayer.Conversion.ToAttachmentSourceTypes( _currentItemType ) ) )
			{
				form.StartPosition = FormStartPosition.CenterParent;
				form.CurrentUser = _currentUser;
				form.FileNames = fileNames;
				form.ShowDialog();
			}
			ResetDropTarget();
			SelectAllItems( false );

			li.Selected = true;
			_oldSelectedItems = null;
		}

		/// <summary>
		/// Accepts only file drops, and only over a loaded row whose project lets the user add
		/// attachments; the effect is then Link and the row is painted in highlight colours. The
		/// first pass that finds a selection saves and clears it, so later passes find none and the
		/// saved copy survives until DragLeave or DragDrop.
		/// </summary>
		private void itemsListView_DragOver( object sender, DragEventArgs ea )
		{
			// Of the key-state bits 1, 2 and 16, exactly bit 1 must be set; any other combination
			// refuses the drop.
			if ( !ea.Data.GetDataPresent( "FileDrop" ) || ( UIUtils.GetDragKeyState( ea ) & ( 1 | 2 | 16 ) ) != 1 )
			{
				ea.Effect = DragDropEffects.None;
				return;
			}

			Point clientPoint = _itemsListView.PointToClient( new Point( ea.X, ea.Y ) );
			ListViewItem li = _itemsListView.GetItemAt( clientPoint.X, clientPoint.Y );
			if ( li == null )
			{
				ResetDropTarget();
				ea.Effect = DragDropEffects.None;
				return;
			}

			int itemId = (int)li.Tag;
			DataRow dr = _itemsDataSet.Tables[0].Rows.Find( itemId );
			if ( dr == null )
			{
				ea.Effect = DragDropEffects.None;
				return;
			}

			if ( _itemsListView.SelectedItems.Count > 0 )
			{
				_oldSelectedItems = new ListViewItem[_itemsListView.SelectedItems.Count];
				_itemsListView.SelectedItems.CopyTo( _oldSelectedItems, 0 );

				SelectAllItems( false );
			}

			int projectId = (int)dr["ProjectId"];
			if ( _currentUser.Permissions.HasProjectFeatureAccess( projectId, UserSecurityCache.AddAttachmentPermission( _currentItemType ) ) )
			{
				// Moving onto another row restores the previous row's colours first.
				if ( _lastItem != null && !_lastItem.Tag.Equals( li.Tag ) ) ResetDropTarget();

				_lastItem = li;
				ea.Effect = DragDropEffects.Link;
				li.BackColor = SystemColors.Highlight;
				li.ForeColor = SystemColors.HighlightText;
				return;
			}
			ea.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Opens the edit form or the view form, as the user's double-click setting says; any other
		/// setting does nothing.
		/// </summary>
		protected void itemsListView_DoubleClick( object sender, EventArgs ea )
		{
			switch ( _currentUser.Settings.DoubleClickAction )
			{
				case DoubleClickAction.EditItem:
					EditSelectedItem();
					return;
				case DoubleClickAction.ViewItem:
					ViewItem();
					return;
			}
		}

		/// <summary>
		/// Sorts by the clicked column alone. If that column is already the only sort and is
		/// ascending, it turns descending; anything else, including a descending single sort,
		/// becomes ascending. For example, Name goes to Name DESC and then back to Name.
		/// </summary>
		protected void itemsListView_ColumnClick( object sender, ColumnClickEventArgs e )
		{
			if ( e.Column == 0 && _vista ) return;  //paperclip column
			int offset = _vista ? 1 : 0;
			string fieldName = GetShownColumnSettings()[_itemsListView.Columns[e.Column].DisplayIndex - offset].DataFieldName;

			string[] sortStrings = _currentSettingsView.WindowsData.SortStrings;
			if ( sortStrings.Length == 1 && Utils.GetSortDisregardingDirection( sortStrings[0] ) == fieldName &&
				 Utils.IsSortAscending( sortStrings[0] ) ) fieldName += " DESC";

			_currentSettingsView.WindowsData.SortStrings = new[] { fieldName };

			RefreshItemListView( true );
		}

		private void ResetDropTarget()
		{
			if ( _lastItem == null ) return;

			_lastItem.ForeColor = SystemColors.WindowText;
			_lastItem.BackColor = SystemColors.Window;
			_lastItem = null;
		}

		/// <summary>
		/// Fills the search-field combo with one label per row of _searchStringsTable, in row
		/// order, so SetItemSearch can use the combo's SelectedIndex as a row index. The drop-down
		/// is widened to fit the widest label.
		/// </summary>
		protected void FillSearchCombo()
		{
			_searchFieldToolStripComboBox.Items.Clear();

			// The previous table is disposed before it is replaced.
			if ( _searchStringsTable != null ) _searchStringsTable.Dispose();
			List<FieldRecordTypes> types = new List<FieldRecordTypes>();
			types.Add( Conversion.ToFieldRecordType( _currentItemType ) );
			types.Add( FieldRecordTypes.Error );
			types.Add( FieldRecordTypes.Generic );

			using ( DataSet ds = new Fields().GetSearchFields( types.ToArray() ) )
			{
				if ( ds == null || ds.Tables.Count == 0 ) return;
				_searchStringsTable = ds.Tables[0];
			}

			int selectedSearchField = -1;
			using( Graphics graphics = Graphics.FromHwnd( _searchFieldToolStripComboBox.Owner.Handle ) )
			{
				float highestWidth = 0;
				string oldSearchString = _currentUser.Settings.GetItemView( _currentItemType ).SearchField;
				foreach( DataRow fcr in _searchStringsTable.Rows )
				{
					string fieldLabel = fcr["FieldLabel"].ToString();
					_searchFieldToolStripComboBox.Items.Add( fieldLabel );
					// Preselects the saved search field or, when none is saved, the row whose
					// FieldId is -1. Without a match the first entry is selected.
					if( fcr["TableFieldName"].ToString() == oldSearchString || ( string.IsNullOrEmpty( oldSearchString ) && (int)fcr["FieldId"] == -1 ) )
					{
						selectedSearchField = _searchFieldToolStripComboBox.Items.Count - 1;
					}
					float width = graphics.MeasureString( fieldLabel, _searchFieldToolStripComboBox.Font ).Width;
					if( width > highestWidth ) highestWidth = width;
				}
				_searchFieldToolStripComboBox.DropDownWidth = (int)Math.Ceiling( highestWidth );
			}
            if ( selectedSearchField < 0 ) selectedSearchField = 0;
			_searchFieldToolStripComboBox.SelectedIndex = selectedSearchField;
		}

		/// <summary>
		/// Selects the empty entry, adding it first if the history lacks one.
		/// </summary>
		protected void ClearSearchCombo()
		{
            if ( _searchForToolStripComboBox.FindStringExact( string.Empty ) == -1 )
            {
                _searchForToolStripComboBox.Items.Add( string.Empty );
            }
            _searchForToolStripComboBox.SelectedIndex = _searchForToolStripComboBox.FindStringExact( string.Empty );
		}

		protected void SetItemSearch()
		{
			SetItemSearch( true );
		}

		/// <summary>
		/// Adds the typed text to the combo history if it is new. With refreshListView set, the
		/// text and the field's TableFieldName are saved to the user's view and the list reloads
		/// from the database.
		/// </summary>
		protected void SetItemSearch( bool refreshListView )
		{
			if( _searchForToolStripComboBox.FindStringExact( _searchForToolStripComboBox.Text ) == -1 )
			{
				_searchForToolStripComboBox.Items.Add( _searchForToolStripComboBox.Text );
			}
			if( refreshListView )
			{
				if( _currentUser != null )
				{
					_currentUser.Settings.GetItemView( _currentItemType ).SearchString = _searchForToolStripComboBox.Text;
					_currentUser.Settings.GetItemView( _currentItemType ).SearchField = _searchStringsTable.Rows[_searchFieldToolStripComboBox.SelectedIndex]["TableFieldName"].ToString();
				}
				RefreshItemListView( true );
			}
		}

		/// <summary>
		/// Maps a table field name to the combo index of its label. Returns -1 when no table is
		/// loaded, nothing matches or the lookup throws.
		/// </summary>
		protected int FindSearchFieldIndexByTableFieldName( string tableFieldName )
		{
			if ( _searchStringsTable == null ) return -1;
			try
			{
				DataRow[] dr = _searchStringsTable.Select( string.Format( "TableFieldName='{0}'", tableFieldName ) );

				return dr != null && dr.Length > 0 ? _searchFieldToolStripComboBox.FindStringExact( dr[0]["FieldLabel"].ToString() ) : -1;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Lists private filters first, then the public ones after a separator, and checks the one
		/// the current view uses. Each Tag is the FilterId that filterToolStripDropDownButton_Click
		/// reads.
		/// </summary>
		public void RefreshItemFiltersMenu()
		{
			if ( _currentUser == null ) return;
			Utils.ClearToolStripItemCollection( _filterToolStripDropDownButton.DropDownItems );

			Filters filters = new Filters();
			using ( DataSet ds = filters.GetByUserAndFilterType( _currentUser.UserId, _ontimeItems.FilterType ) )
			{
				if ( ds == null || ds.Tables.Count == 0 ) return;

				foreach ( DataRow dr in ds.Tables[0].Select( "Private = 1" ) )
				{
					ToolStripMenuItem filterMI = new ToolStripMenuItem( dr["Name"].ToString() );
					filterMI.Click += filterToolStripDropDownButton_Click;
					filterMI.Tag = (int)dr["FilterId"];
					if ( (int)dr["FilterId"] == _currentSettingsView.FilterId )
						filterMI.Checked = true;
					_filterToolStripDropDownButton.DropDownItems.Add( filterMI );
				}

				// A separator is needed only when private filters were added and a public one
				// follows.
				bool needsSeperator = _filterToolStripDropDownButton.DropDownItems.Count > 0;
				foreach ( DataRow row in ds.Tables[0].Select( "Private = 0" ) )
				{
					ToolStripMenuItem filterMI = new ToolStripMenuItem( row["Name"].ToString() );
					if ( needsSeperator )
					{
						_filterToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );
						needsSeperator = false;
					}
					filterMI.Click += filterToolStripDropDownButton_Click;
					filterMI.Tag = (int)row["FilterId"];
					if ( (int)row["FilterId"] == _currentSettingsView.FilterId )
						filterMI.Checked = true;
					_filterToolStripDropDownButton.DropDownItems.Add( filterMI );
				}
			}
			UpdateApplyFilterTooltip();
		}

		/// <summary>
		/// Rebuilds the column chooser. Settings are sorted by header name and placed under a first
		/// submenu labelled with the item type's plural name, or under a submenu per other field
		/// type. Each entry is checked when its column is visible.
		/// </summary>
		protected void RefreshGridSettingsMenu()
		{
			Utils.ClearToolStripItemCollection( _columnsToolStripDropDownButton.DropDownItems );

			string primaryLabel = string.Empty;
			switch ( _currentItemType )
			{
				case ItemTypes.Defect:
					primaryLabel = _gs.DefectPluralString;
					break;
				case ItemTypes.Feature:
					primaryLabel = _gs.FeaturePluralString;
					break;
				case ItemTypes.Incident:
					primaryLabel = _gs.IncidentPluralString;
					break;
				case ItemTypes.Task:
					primaryLabel = _gs.TaskPluralString;
					break;
			}

			ToolStripMenuItem primaryMenu = new ToolStripMenuItem( primaryLabel );
			primaryMenu.Tag = (int)_currentItemType;
			_columnsToolStripDropDownButton.DropDownItems.Add( primaryMenu );

			FieldRecordTypes oldFieldType = (FieldRecordTypes)0;
			int subitemCount = 0;
			foreach ( ColumnSetting cs in GridSettings.GetSortedSettings( ( cs1, cs2 ) => cs1.HeaderName.CompareTo( cs2.HeaderName ) ) )
			{
				// The first setting always lands in the first submenu; later changes of field type
				// look up, or create, the submenu tagged with that type.
				if ( subitemCount > 0 && oldFieldType != cs.FieldType )
				{
					primaryMenu = null;
					foreach ( ToolStripMenuItem li in _columnsToolStripDropDownButton.DropDownItems )
					{
						if ( (int)li.Tag == (int)cs.FieldType )
						{
							primaryMenu = li;
						}
					}
					if ( primaryMenu == null )
					{
						primaryMenu = new ToolStripMenuItem( _rm.GetString( "CustomRecordTypes." + Conversion.ToCustomRecordType( cs.FieldType ) ) );
						primaryMenu.Tag = (int)cs.FieldType;
						_columnsToolStripDropDownButton.DropDownItems.Add( primaryMenu );
					}
				}
				oldFieldType = cs.FieldType;

				// Vote columns are left out when voting is off; this check comes after the submenu
				// bookkeeping for them.
				if ( !_gs.UseVoting && ( cs.DataFieldName == "VoteAverage" || cs.DataFieldName == "VoteCount" ) ) continue; 

				ToolStripMenuItem secondaryMenu = new ToolStripMenuItem( cs.HeaderName, null, columnsToolStripDropDownButton_Click );
				secondaryMenu.Tag = cs.DataFieldName;
				if ( cs.IsVisible ) secondaryMenu.Checked = true;
				primaryMenu.DropDownItems.Add( secondaryMenu );
				subitemCount++;
			}
		}

		/// <summary>
		/// Rebuilds the workflow drop-down for the single selected item from the steps its
		/// project's workflow allows this user, then checks the item's current step. Nothing
		/// changes unless exactly one item is selected and a current item is loaded. An item whose
		/// project has no workflow gets an emptied menu.
		/// </summary>
		public void RefreshItemsWorkflowMenu()
		{
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null )
			{
				return;
			}

			Utils.ClearToolStripItemCollection( _workflowToolStripDropDownButton.DropDownItems );

			ProjectWorkflowSettingsHandler pwsh = new ProjectWorkflowSettingsHandler();
			ProjectWorkflowSettings ps = pwsh.GetByProjectAndItemType( _currentItem.ProjectId, _currentItemType, _projectsDataSet );
			if ( ps == null || ps.WorkflowId <= 0 || _currentUser == null ) return;

			Workflows workflows = new Workflows();
			Workflow currentWorkflow = workflows.GetEntireWorkflow( ps.WorkflowId );
			if ( currentWorkflow == null ) return;
			WorkflowStep currentStep = currentWorkflow.WorkflowSteps.GetByWorkflowStepId( _currentItem.WorkflowStepId );

			WorkflowStepCollection steps = Workflows.GetAllowedSteps( currentWorkflow, _currentUser, currentStep, false );
		    using ( DataSet ds = steps.ToDataSet( true ) )
		    {
		        foreach ( DataRow step in ds.Tables[0].Rows )
		        {
		            // Steps that require a work-log entry are hidden from users who cannot add
		            // work logs in this project.
		            if ( (bool)step["RequireWorkLogEntry"] && !_currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId, UserSecurityCache.AddWorklogPermission( _currentItemType ) ) )
		            {
		                continue;
		            }
		            var m = new ToolStripMenuItem( step["StepName"].ToString().Replace( "&", "&&" ) );
		            m.Click += workflowToolStripDropDownButton_Click;
		            m.Tag = step["WorkflowStepId"];
		            _workflowToolStripDropDownButton.DropDownItems.Add( m );
		        }
		    }

		    // Admins also get an override submenu, built from the GetAllowedSteps overload without
		    // the false argument.
		    if ( _currentUser.Permissions.IsAdmin() )
		    {
		        _workflowToolStripDropDownButton.DropDownItems.Add( new ToolStripSeparator() );
		        var menuItem = new ToolStripMenuItem( _rm.GetString( "workflowToolBar_AdminOverride" ) );
		        WorkflowStepCollection allowedSteps = Workflows.GetAllowedSteps( currentWorkflow, _currentUser, currentStep );
		        using ( DataSet ds = allowedSteps.ToDataSet() )
		        {
		            foreach ( DataRow step in ds.Tables[0].Rows )
		            {
		                var m = new ToolStripMenuItem( step["StepName"].ToString().Replace( "&", "&&" ) );
		                m.Click += workflowToolStripDropDownButton_Click;
		                m.Tag = step["WorkflowStepId"];
		                menuItem.DropDownItems.Add( m );
		            }
		        }
		        _workflowToolStripDropDownButton.DropDownItems.Add( menuItem );
		    }

		    RefreshItemsWorkflowMenuItem( _workflowToolStripDropDownButton.DropDownItems );
		}

		/// <summary>
		/// Checks every entry whose Tag equals the current item's step id, recursing into submenus;
		/// entries without a Tag are skipped.
		/// </summary>
		private void RefreshItemsWorkflowMenuItem( ToolStripItemCollection menuItems )
		{
			int tag = 0;
			if ( _itemsListView.SelectedItems.Count == 1 && _currentItem != null )
			{
				tag = _currentItem.WorkflowStepId;
			}

			ToolStripMenuItem menuItem;
			foreach ( ToolStripItem item in menuItems )
			{
				menuItem = item as ToolStripMenuItem;
				if ( menuItem != null )
				{
					if ( menuItem.Tag != null )
					{
						menuItem.Checked = (int)menuItem.Tag == tag;
					}
					if ( menuItem.HasDropDownItems )
					{
						RefreshItemsWorkflowMenuItem( menuItem.DropDownItems );
					}
				}
			}
		}

		public void ShowWorkflowDropDown()
		{
			if ( _workflowToolStripDropDownButton.Enabled ) _workflowToolStripDropDownButton.ShowDropDown();
		}

		/// <summary>
		/// Rebuilds the saved-views menu below its first two fixed entries: private views, then a
		/// separator when both private and public views exist, then public views. The second fixed
		/// entry is shown only when the user has any views. Each Tag is the ViewId passed to
		/// ApplyView.
		/// </summary>
		public void RefreshViewsMenu()
		{
			if ( _currentUser == null ) return;

			while ( _viewsToolStripDropDownButton.DropDownItems.Count > 2 )
			{
				_viewsToolStripDropDownButton.DropDownItems.RemoveAt( _viewsToolStripDropDownButton.DropDownItems.Count - 1 );
			}

			using ( DataSet ds = new Views().GetByUserIdAndViewType( _currentUser.UserId, Telrino.OnTime.DataLayer.Conversion.ToViewType( _currentItemType ), Views.ViewSubType.UserView ) )
			{
				if ( ds != null && ds.Tables[0].Rows.Count > 0 )
				{
					List<ToolStripMenuItem> tsmis = new List<ToolStripMenuItem>();

					foreach ( DataRow dr in ds.Tables[0].Select( "Private=1" ) )
					{
						ToolStripMenuItem item = new ToolStripMenuItem( dr["Name"] as string );
						item.Tag = (int)dr["ViewId"];
						item.Click += ViewToolStripMenuItem_Click;
						tsmis.Add( item );
					}

					_viewsToolStripDropDownButton.DropDownItems.AddRange( tsmis.ToArray() );

					if ( tsmis.Count > 0 && tsmis.Count < ds.Tables[0].Rows.Count )
						_viewsToolStripDropDownButton.DropDownItems.Add( "-" );

					tsmis.Clear();
					foreach ( DataRow dr in ds.Tables[0].Select( "Private=0" ) )
					{
						ToolStripMenuItem item = new ToolStripMenuItem( dr["Name"] as string );
						item.Tag = (int)dr["ViewId"];
						item.Click += ViewToolStripMenuItem_Click;
						tsmis.Add( item );
					}

					_viewsToolStripDropDownButton.DropDownItems.AddRange( tsmis.ToArray() );

					_viewsToolStripDropDownButton.DropDownItems[1].Visible = true;
				}
				else
				{
					_viewsToolStripDropDownButton.DropDownItems[1].Visible = false;
				}
			}
		}

		/// <summary>
		/// Delegates menu construction to ColorCodingHelper; clicks come back to
		/// ColorCodingToolStripMenuItem_DropDownItemClicked.
		/// </summary>
		public void FillColorCodingMenu()
		{
			ColorCodingHelper.PopulateColorCodingMenu( _rm, _currentItemType, _currentSettingsView, _colorCodingToolStripDropDownButton.DropDownItems, ColorCodingToolStripMenuItem_DropDownItemClicked );
		}

		/// <summary>
		/// Unchecks the item and every child menu, which also hides the children's own entries.
		/// </summary>
		private static void UncheckColorCodingMenu( ToolStripMenuItem item )
		{
			// Uncheck subitems
			foreach ( ToolStripItem subitem in item.DropDownItems )
			{
				ToolStripMenuItem submenu = subitem as ToolStripMenuItem;
				if ( submenu != null ) CheckColorCodingSubMenu( submenu, false );
			}
			item.Checked = false;
		}

		/// <summary>
		/// Checking a submenu shows its children and opens it; unchecking hides them. Does nothing
		/// when the item is already in the requested state.
		/// </summary>
		private static void CheckColorCodingSubMenu( ToolStripMenuItem item, bool check )
		{
			if ( item.Checked == check ) return;
			foreach ( ToolStripItem subitem in item.DropDownItems )
			{
				ToolStripMenuItem submenu = subitem as ToolStripMenuItem;
				if ( submenu != null ) submenu.Visible = check;
			}
			item.Checked = check;
			if ( check && item.DropDownItems.Count > 0 ) item.ShowDropDown();
		}

		/// <summary>
		/// Flips the filter on or off, stores the state in the current view and updates the
		/// tooltip; the list reloads only when data has been loaded.
		/// </summary>
		public void ToggleFilter()
		{
			if ( _currentUser == null ) return;

			_toggleFilterToolStripButton.Checked = !_toggleFilterToolStripButton.Checked;
			_currentSettingsView.FilterEnabled = _toggleFilterToolStripButton.Checked;

			UpdateApplyFilterTooltip();
			if ( _itemsDataSet != null ) RefreshItemListView( true );
		}

		protected void ToggleArchived()
		{
			if ( _currentUser == null ) return;

			_toggleArchivedToolStripButton.Checked = !_toggleArchivedToolStripButton.Checked;
			_currentSettingsView.IncludeArchived = _toggleArchivedToolStripButton.Checked;

			if ( _itemsDataSet != null ) RefreshItemListView( true );
		}

		/// <summary>
		/// Moves the single selected item to the clicked workflow step. The step actions run on a
		/// copy. A step that requires editing opens the edit form with that step preselected and
		/// stops there. Otherwise the item is locked, a work-log entry may be collected, the lock
		/// is revalidated, the copy is saved as a workflow change and the lock released, and then
		/// the step's process runs and the list reloads.
		/// </summary>
		protected void workflowToolStripDropDownButton_Click( object sender, EventArgs ea )
		{
			// Does nothing while an edit form for the item is already open.
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null || IsSelectedItemLocked() ) return;
			try
			{
				Cursor = Cursors.WaitCursor;
				WorkflowStep step = null;

				int workflowStepId = (int)( (ToolStripMenuItem)sender ).Tag;
				step = new WorkflowSteps().GetWorkflowStepById( workflowStepId );
				// Choosing the step the item is already on does nothing.
				if ( step == null || step.WorkflowStepId == _currentItem.WorkflowStepId ) return;
				using ( WorkflowManager manager = new WorkflowManager() )
				{
					// The copy keeps the original's id and LastUpdated, so saving it updates the
					// same record and the lock validation below receives the item's timestamp.
					OnTimeItem clone = _currentItem.Copy( null );
					clone.ItemId = _currentItem.ItemId;
					clone.LastUpdated = _currentItem.LastUpdated;
					clone = manager.PerformItemWorkflowStepActions( clone, step );

					// For a step that requires editing, the form gets the step, the copy's project
					// and forced edit with workflow notifications. Nothing is locked or saved here
					// and the list does not reload.
					if ( step.RequireEdit )
					{
						using ( BaseAddEditItemForm form = BaseAddEditItemForm.GetEditItemForm( _currentItemType, clone.ItemId ) )
						{
							form.DefaultWorkflowStepId = step.WorkflowStepId;
							form.DefaultProjectId = clone.ProjectId;
							form.FullEdit = false;
							form.ForcedEdit = true;
							form.SendWorkflowNotifications = true;
							form.ShowDialog();
						}
						return;
					}

					string username;
					int lockId = _lockManager.AcquireLock( clone.ItemId, clone.LockType,
														   _currentUser.UserId, UserTypes.Standard,
														   ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out username );
					if ( lockId == 0 )
					{
						string text = !String.IsNullOrEmpty( username )
										? string.Format( _rm.GetString( "lockManager_LockFailed_Message_UserName" ), username )
										: _rm.GetString( "lockManager_LockFailed_Message" );
						MessageBox.Show( text, _rm.GetString( "lockManager_LockFailed_Header" ) );
						return;
					}
					try
					{
						// Pop up a work log form to collect required data
						if ( step.PromptWorkLogEntry )
						{
							WorkLog wl = new WorkLog();
							wl.UserId = _currentUser.UserId;
							wl.WorkDateTime = DateTime.Now;
							wl.ItemId = clone.ItemId;
							wl.ItemType = _currentItemType;
							using ( AddEditWorkLogForm form = new AddEditWorkLogForm( wl, clone.ProjectId ) )
							{
								DialogResult result = form.ShowDialog();
								// A required work log cannot be skipped: cancelling asks again
								// until the user saves or confirms abandoning the step.
								while ( result != DialogResult.OK && step.RequireWorkLogEntry )
								{
									if ( MessageBox.Show( _rm.GetString( "control_Message_WorkLogRequiredMessage" ),
														  _rm.GetString( "control_Message_WorkLogRequired" ),
														  MessageBoxButtons.OKCancel ) != DialogResult.OK )
									{
										return;
									}
									result = form.ShowDialog();
								}
								// Percent complete and the remaining estimate are copied onto the
								// item only when the user chose to update them.
								bool updateComplete = form.UpdatePercentComplete;
								bool updateRemaining = form.UpdateNewRemainingEstimate;
								byte? newPercentComplete = null;
								Duration newNewRemainingEstimate = Duration.Empty;
								if ( updateComplete ) newPercentComplete = form.NewPercentComplete;
								if ( updateRemaining ) newNewRemainingEstimate = form.NewRemainingEstimate;
								if ( updateComplete || updateRemaining )
								{
									if ( updateComplete ) clone.PercentComplete = newPercentComplete.Value;
									if ( updateRemaining )
									{
										clone.RemainingDuration = newNewRemainingEstimate.Time;
										clone.RemainingUnitTypeId = newNewRemainingEstimate.TimeUnitTypeId;
									}
								}
							}

							// Revalidation can return a different lock id through out. On failure
							// lockId is set to 0, so the finally block skips the release.
							if ( !_lockManager.ValidateLock( lockId, clone.ItemId, clone.LockType,
															 _currentUser.UserId, UserTypes.Standard,
															 ApplicationCheck.LockSessionId,
															 _gs.LockTimeout, clone.LastUpdated, true, out lockId,
															 out username ) )
							{
								lockId = 0;
								string text = !String.IsNullOrEmpty( username )
												? string.Format( _rm.GetString( "lockManager_LockFailed_Message_UserName" ), username )
												: _rm.GetString( "lockManager_LockFailed_Message" );
								MessageBox.Show( text, _rm.GetString( "lockManager_LockFailed_Header" ) );
								return;
							}

						    if ( step.UpdateTimeEstimate )
						    {
						        clone.UpdateActualTime();
						    }
						}

						// Steps without a work-log prompt are saved straight after locking,
						// without revalidation.
						_ontimeItems.UpdateItem( clone, AuditSources.Workflow, true );
					}
					finally
					{
						if ( lockId > 0 ) _lockManager.ReleaseLock( lockId );
					}

					// Runs after the lock is released; returns from the dialogs above skip both
					// this call and the reload.
					manager.PerformItemProcess( clone, step );
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}

			RefreshItemListView( true, _currentItem.ItemId );
		}

		#region ToolStrip Methods

		/// <summary>
		/// Toggles a column's visibility, saves the grid settings to the user, and rebuilds the
		/// columns and the sort menu. Then it reopens the column chooser at the submenu holding the
		/// clicked entry.
		/// </summary>
		protected void columnsToolStripDropDownButton_Click( object sender, EventArgs e )
		{
			ToolStripMenuItem button = sender as ToolStripMenuItem;
			if ( button == null ) return;

			button.Checked = !button.Checked;

			ColumnSetting column = _gridSettings.FindSetting( button.Tag.ToString() );
			if ( column != null ) column.IsVisible = button.Checked;
			SaveCurrentGridSettings( _currentUser.Settings );

			PrepareItemGridColumns();
			// Showing a column reloads from the database; hiding one only refills the list from
			// the loaded data.
			RefreshItemListView( button.Checked );
			FillSortMenu();

			foreach ( ToolStripMenuItem primaryButton in _columnsToolStripDropDownButton.DropDownItems )
			{
				if ( primaryButton.HasDropDownItems )
				{
					foreach ( ToolStripMenuItem secondaryButton in primaryButton.DropDownItems )
					{
						if ( secondaryButton.Tag == button.Tag )
						{
							_columnsToolStripDropDownButton.ShowDropDown();
							primaryButton.ShowDropDown();
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks only the clicked filter, makes it the view's filter, turns filtering on and
		/// reloads.
		/// </summary>
		private void filterToolStripDropDownButton_Click( object sender, EventArgs ea )
		{
			ToolStripMenuItem button = (ToolStripMenuItem)sender;
			foreach ( ToolStripItem li in _filterToolStripDropDownButton.DropDownItems )
			{
				ToolStripMenuItem lia = li as ToolStripMenuItem;
				if ( lia != null ) lia.Checked = false;
			}
			button.Checked = true;
			_currentSettingsView.FilterId = (int)button.Tag;
			_toggleFilterToolStripButton.Checked = true;
			_currentSettingsView.FilterEnabled = true;
			UpdateApplyFilterTooltip();
			RefreshItemListView( true );
		}

		/// <summary>
		/// Updates the stored sort strings after a sort menu click. Clear resets to a single sort
		/// on IncidentNumber for incidents, or on the type's id column otherwise, for example
		/// DefectId.
		/// </summary>
		protected void sortitem_Activate( object sender, EventArgs ea )
		{
			ToolStripMenuItem lia = sender as ToolStripMenuItem;

			string sort = lia.Tag as string;
			if ( sort == "Sort_NoSort" )
			{
				_currentUser.Settings.GetItemView( _currentItemType ).WindowsData.SortStrings =
					new[]
						{_currentItemType == ItemTypes.Incident ? "IncidentNumber" : string.Format( "{0}Id", _currentItemType )};
			}
			else
			{
				List<string> sortStrings = new List<string>( _currentUser.Settings.GetItemView( _currentItemType ).WindowsData.SortStrings );

				// The entry's owner is the column submenu and that submenu's owner is the level,
				// so i is 0, 1 or 2. A level beyond the stored sorts appends instead of replacing.
				int i = _sortToolStripDropDownButton.DropDownItems.IndexOf( lia.OwnerItem.OwnerItem );
				if ( i < sortStrings.Count )
				{
					sortStrings[i] = sort;
				}
				else
				{
					sortStrings.Add( sort );
				}

				// Removes later sorts on a field that is already sorted earlier, ignoring
				// direction, so the first occurrence wins. For example, Name, Status with level 2
				// set to Name DESC gives Name, Name DESC, which reduces to Name.
				for ( int j = 0; j < sortStrings.Count; )
				{
					string js = Utils.GetSortDisregardingDirection( sortStrings[j++] );
					for ( int k = j; k < sortStrings.Count;)
					{
						if ( Utils.GetSortDisregardingDirection( sortStrings[k] ) == js )
						{
							sortStrings.RemoveAt( k );
						}
						else
						{
							k++;
						}
					}
				}

				_currentUser.Settings.GetItemView( _currentItemType ).WindowsData.SortStrings = sortStrings.ToArray();
			}
			RefreshItemListView( true );
		}

		private void ViewToolStripMenuItem_Click( object sender, EventArgs ea )
		{
			ApplyView( (int)( (ToolStripMenuItem)sender ).Tag );
		}

		/// <summary>
		/// Handles the colour-coding menu. Bold-my-items toggles. A colour-coding type under the
		/// foreground or background submenu is switched on or off, and the Disabled entry turns its
		/// submenu off. The list reloads from the database only when something is switched on, with
		/// _changingColorCoding set during the refresh.
		/// </summary>
		protected void ColorCodingToolStripMenuItem_DropDownItemClicked( object sender, ToolStripItemClickedEventArgs ea )
		{
			if ( !( ea.ClickedItem is ToolStripMenuItem ) || ( (ToolStripMenuItem)ea.ClickedItem ).Tag == null ) return;

			bool doRefreshData = false;
			var li = (ToolStripMenuItem)ea.ClickedItem;
			var helper = (ColorCodingHelper)li.Tag;

			// Turning bold on needs fresh data; turning it off only refills from the loaded rows.
			if ( helper.SettingType == ColorCodingHelper.ColorCodingSettingType.BoldMyItems )
			{
				li.Checked = !li.Checked;
				_currentSettingsView.BoldMyItems = li.Checked;
				if ( li.Checked ) doRefreshData = true;
			}
			else if ( helper.ColorCodingType != ColorCodingType.Disabled )
			{
				var oldMenuItem = (ToolStripMenuItem)li.OwnerItem;
				// Clicking the active type turns that colour side off. Clicking another type
				// unchecks its siblings, checks it and its parent, and stores the type in the
				// view.
				if ( li.Checked )
				{
					UncheckColorCodingMenu( oldMenuItem );
					_colorCodingToolStripDropDownButton.HideDropDown();
					if ( helper.SettingType == ColorCodingHelper.ColorCodingSettingType.Foreground )
						_currentSettingsView.ColorCodingForeground = ColorCodingType.Disabled;
					else _currentSettingsView.ColorCodingBackground = ColorCodingType.Disabled;
				}
				else
				{
					UncheckColorCodingMenu( oldMenuItem );
					CheckColorCodingSubMenu( li, true );
					oldMenuItem.Checked = true;
					if ( helper.SettingType == ColorCodingHelper.ColorCodingSettingType.Foreground )
						_currentSettingsView.ColorCodingForeground = helper.ColorCodingType;
					else _currentSettingsView.ColorCodingBackground = helper.ColorCodingType;
					doRefreshData = true;
				}
			}
			else
			{
				// The Disabled entry acts only when it is checked; it then unchecks its own
				// children and turns that side off.
				if ( !li.Checked ) return;
				UncheckColorCodingMenu( li );
				_colorCodingToolStripDropDownButton.HideDropDown();
				if ( helper.SettingType == ColorCodingHelper.ColorCodingSettingType.Foreground )
					_currentSettingsView.ColorCodingForeground = ColorCodingType.Disabled;
				else _currentSettingsView.ColorCodingBackground = ColorCodingType.Disabled;
			}

			_changingColorCoding = true;
			try
			{
				RefreshItemListView( doRefreshData );
			}
			finally
			{
				_changingColorCoding = false;
			}
		}

		/// <summary>
		/// Saves the clicked rating, parsed from the item's Tag, as the user's vote on every
		/// selected item. The list then reloads, keeping the item selected when only one item was
		/// voted on.
		/// </summary>
		protected void voteToolStripMenuItem_DropDownItemClicked( object sender, ToolStripItemClickedEventArgs e )
		{
			if( _itemsListView.SelectedItems.Count == 0 ) return;
			GetSelectedItemIds();

			ToolStripItem li = e.ClickedItem;
			if( li.Tag == null ) return;

			foreach( int itemId in _selectedItemIds )
			{
				Vote vote = new Vote();
				vote.ItemType = Conversion.ToVoteItemType( _currentItemType );
				vote.ItemId = itemId;
				vote.UserId = _currentUser.UserId;
				vote.UserType = UserTypes.Standard;
				vote.VoteDate = DateTime.Now;
				vote.VoteNumber = int.Parse( li.Tag.ToString() );

				_votes.Save( vote, _currentItem );
			}
			UpdateListViewVoteUpdated( _selectedItemIds.Count == 1 ? _selectedItemIds[0] : 0 );
		}

		#endregion

		/// <summary>
		/// Depth-first search for the first menu item whose Tag string equals tag; it checks that
		/// item and stops, returning whether one was found. Other items are not unchecked here.
		/// </summary>
		protected bool CheckMenuButtonItem( ToolStripDropDownItem dropMenu, string tag )
		{
			foreach ( ToolStripItem li in dropMenu.DropDownItems )
			{
				ToolStripMenuItem lia = li as ToolStripMenuItem;
				if ( lia != null )
				{
					if ( lia.Tag as string == tag )
					{
						lia.Checked = true;
						{ return true; }
					}
					else if ( lia.HasDropDownItems )
					{
						if ( CheckMenuButtonItem( lia, tag ) ) { return true; }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// With filtering off the tooltip is the original text. With filtering on, a blank line and
		/// the filter's description are appended and the result is wrapped at
		/// FilterTooltipWrapDelim. A missing filter or any exception falls back to the original
		/// text.
		/// </summary>
		private void UpdateApplyFilterTooltip()
		{
			string tooltip;

			if ( !_currentSettingsView.FilterEnabled )
			{
				tooltip = _originalFilterTooltip;
			}
			else
			{
				try
				{
					Filter filter = new Filters().GetByFilterId( _currentSettingsView.FilterId );
					if ( filter == null )
					{
						tooltip = _originalFilterTooltip;
					}
					else
					{
						StringBuilder builder = new StringBuilder( _originalFilterTooltip );
						builder.Append( Environment.NewLine );
						builder.Append( Environment.NewLine );
						builder.Append( filter.GetDisplayString() );
						tooltip = Utils.WrapString( builder.ToString(), FilterTooltipWrapDelim );
					}
				}
				catch ( Exception )
				{
					tooltip = _originalFilterTooltip;
				}
			}
			_toggleFilterToolStripButton.ToolTipText = tooltip;
		}

		/// <summary>
		/// Selects and scrolls to the item named by itemText. For non-incident types the text is
		/// parsed as an id; for incidents it is matched as text and the id is read from the matched
		/// row. The lookup field must match exactly one loaded row or false is returned. True is
		/// returned once the row is found, even if no list row carries that id.
		/// </summary>
		public bool SelectItemById( string itemText, string lookupField )
		{
			int itemId = 0;
			if ( _currentItemType != ItemTypes.Incident )
			{
				if ( !int.TryParse( itemText, out itemId ) ) return false;
				if ( _itemsDataSet.Tables[0].Select(string.Format("{0}={1}", lookupField, itemId.ToString() ) ).Length != 1) return false;
			}
			else
			{
				DataRow[] rows = _itemsDataSet.Tables[0].Select(string.Format("{0}='{1}'", lookupField, itemText.ToString() ) );
				if ( rows.Length != 1 ) return false;
				itemId = (int)rows[0][_idFieldName];
			}
			SelectAllItems(false);
			_itemsListView.BeginUpdate();
			foreach(ListViewItem curItem in _itemsListView.Items)
			{
				if( (int)curItem.Tag == itemId )
				{
					curItem.Selected = true;
					_itemsListView.EnsureVisible( curItem.Index );
					break;
				}
			}
			_itemsListView.EndUpdate();
			return true;
		}

		#region Add Item Methods

		/// <summary>
		/// Opens a modeless new-item form prefilled from the tree selection: the project, plus the
		/// customer contact, assignee or release, depending on which tree tab is active. Closing
		/// the form refreshes the toolbar.
		/// </summary>
		public void AddItem()
		{
			if ( _currentUser == null ) LoadControl();
			BaseAddEditItemForm form = BaseAddEditItemForm.GetEditItemForm( _currentItemType );

			if ( _currentUser.Settings.UserView.SelectedProjectId > 0 ) form.DefaultProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			if ( _currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.CustomerMasterView )
			{
				if ( _currentUser.Settings.UserView.SelectedCustomerContactId > 0 ) form.DefaultCustomerContactId = _currentUser.Settings.UserView.SelectedCustomerContactId;
			}
			else if ( _currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.UserMasterView )
			{
				if ( _currentUser.Settings.UserView.SelectedUserId > 0 ) form.DefaultAssignedToId = _currentUser.Settings.UserView.SelectedUserId;
			}
			else if ( _currentUser.Settings.UserView.SelectedTreeViewTab == UserSettings.TreeViewTabs.ReleaseMasterView )
			{
				if ( _currentUser.Settings.UserView.SelectedReleaseId > 0 ) form.DefaultReleaseId = _currentUser.Settings.UserView.SelectedReleaseId;
			}

			form.Closed += itemForm_Closed;
			form.Show();
		}

		#endregion

		#region View Item Methods

		/// <summary>
		/// Opens a modeless view form for the current item, with the visible ids for navigation;
		/// vote changes made there reload the list through ItemVoteUpdated.
		/// </summary>
		public void ViewItem()
		{
			if ( _currentItem == null ) return;

			if ( _currentUser == null ) LoadControl();

			ViewItemForm vif = new ViewItemForm();
			vif.OnTimeItem = _currentItem;
			vif.VisibleItemIds = _currentlyVisibleItemIds;
			vif.ItemType = _currentItemType;
			vif.ItemVoteUpdated += new EventHandler<VoteUpdatedEventArgs>( ItemVoteUpdated );
			
			vif.Show();
		}

		#endregion

		#region Edit Item Methods

		/// <summary>
		/// Opens the edit form for the current item, or brings an already open one to the front. An
		/// inline text edit in progress is ended first through VerifyItemTabLeave.
		/// </summary>
		public void EditSelectedItem( bool fullEdit )
		{
			if ( _currentItem == null ) return;

			_selectionChanged = false;
			BaseAddEditItemForm addEditForm = GetSelectedSyncedItemForm();
			if ( addEditForm != null )
			{
				addEditForm.BringToFront();
				return;
			}

			if ( _editItemMode )
			{
				VerifyItemTabLeave();
				RefreshItemDetailButtons();
			}

			BaseAddEditItemForm form = BaseAddEditItemForm.GetEditItemForm( _currentItemType, _currentItem.ItemId );
			OnTimeItem onTimeItem = form.OnTimeItem;

			form.DefaultProjectId = onTimeItem.ProjectId;
			form.DefaultWorkflowStepId = onTimeItem.WorkflowStepId;
			form.FullEdit = fullEdit;
			// The form receives a snapshot array of the visible ids.
			form.ListOfItemIds = _currentlyVisibleItemIds.ToArray();

			form.Closed += itemForm_Closed;
			form.Show();
			RefreshItemToolbar();
		}

		/// <summary>
		/// Leaves inline edit mode: stops lock refreshing, releases the held lock, clears the
		/// failed-validation flag, redisplays the item and raises ItemEditEnd.
		/// </summary>
		protected void CancelItemEdit()
		{
			_editItemMode = false;
			_lockTimer.Stop();

			if ( _lockId != 0 )
			{
				_lockManager.ReleaseLock( _lockId );
				_lockId = 0;
			}
			_lockFailedValidation = false;

			FillItemDetails();
			OnItemEditEnd();
		}

		#endregion

		#region Duplicate Methods

		/// <summary>
		/// Duplicates the single selected item, asking whether to include its subitems when it is a
		/// top-level item that has some, then reloads with the copy selected. It needs the
		/// Links_View feature and add permission in the item's project; otherwise nothing happens.
		/// </summary>
		public void DuplicateItem()
		{
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null ) return;
			if ( _currentUser.Permissions.HasFeatureAccess( Telrino.OnTime.DataLayer.SecuredFeatures.Links_View ) &&
				 _currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId, UserSecurityCache.AddPermission( _currentItemType ) ) )
			{
				OnTimeItem newItem = _currentItem.Duplicate( _currentUser, _gs, ConfirmActionOnParentWithSubItems(_currentItem, _rm.GetString("gridContextMenu_Duplicate").ToLower()) );
				if ( newItem != null )
				{
					RefreshItemListView( true, newItem.ItemId );
				}
			}
		}

		#endregion

		#region Delete Methods

		/// <summary>
		/// Deletes all selected items after one confirmation. As in PerformMultiEdit, every item is
		/// first locked and checked for delete permission, and any failure abandons the delete
		/// before anything is removed. Each deleted row is also removed from the loaded data. The
		/// finally block releases the locks and clears the selection list.
		/// </summary>
		protected void DeleteSelectedItems()
		{
			if ( _itemsListView.SelectedItems.Count == 0 ||
				 MessageBox.Show( _rm.GetString( "multiEdit_DeleteConfirm" ), _rm.GetString( "multiEdit_Delete" ), MessageBoxButtons.YesNo ) != DialogResult.Yes )
				return;

			GetSelectedItemIds();
			var lockIds = new Dictionary<int, int>( _selectedItemIds.Count );
			try
			{
				LockTypes lockType = Conversion.ToLockType( _currentItemType );
				// Check to make sure they have access to all items selected
				foreach ( int itemId in _selectedItemIds )
				{
					string username;
					int lockId = _lockManager.AcquireLock( itemId, lockType, _currentUser.UserId, UserTypes.Standard,
														   ApplicationCheck.LockSessionId, _gs.LockTimeout, false,
														   out username );
					if ( lockId == 0 )
					{
						string itemText;
						if ( _currentItemType == ItemTypes.Incident )
							itemText = _itemsDataSet.Tables[0].Rows.Find( itemId )["IncidentNumber"].ToString();
						else itemText = itemId.ToString();
						MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdLocked" ), itemText ) );
						return;
					}

					lockIds[itemId] = lockId;

					// The row must be in the loaded data here; Rows.Find looks it up by primary
					// key.
					int projectId = (int)_itemsDataSet.Tables[0].Rows.Find( itemId )["ProjectId"];
					if ( !_currentUser.Permissions.HasProjectFeatureAccess( projectId, UserSecurityCache.DeletePermission( _currentItemType ) ) )
					{
						string itemText;
						if ( _currentItemType == ItemTypes.Incident )
							itemText = _itemsDataSet.Tables[0].Rows.Find( itemId )["IncidentNumber"].ToString();
						else itemText = itemId.ToString();
						MessageBox.Show( string.Format( _rm.GetString( "multiEdit_ItemIdNoPermission" ), itemText ) );
						return;
					}
				}

				using ( ProgressForm pf = new ProgressForm( _rm.GetString( "progressForm_Description" ), _rm.GetString( "progressForm_Title" ) ) )
				{
					try
					{
						pf.Show();
						int progressCurrentItem = 0;
						int progressTotalItems = _selectedItemIds.Count;

						foreach ( int itemId in _selectedItemIds )
						{
							pf.UpdateProgress( string.Format( Utils.GetResourceString( _rm, string.Format( "progressForm_Delete{0}", _currentItemType ), _gs.ItemTypeReplacementStrings ), itemId.ToString() ), ( ++progressCurrentItem * 100 ) / progressTotalItems );

							_ontimeItems.Delete( itemId );
							_itemsDataSet.Tables[0].Rows.Remove( _itemsDataSet.Tables[0].Rows.Find( itemId ) );
						}
					}
					finally
					{
						pf.Close();
					}
				}
			}
			finally
			{
				foreach ( int lockId in lockIds.Values )
				{
					_lockManager.ReleaseLock( lockId );
				}
				_selectedItemIds.Clear();
			}
			// Early returns from the checks skip this reload.
			RefreshItemListView( true );
		}

		/// <summary>
		/// Deletes the single selected item under a lock, after a confirmation showing its id or
		/// incident number. It then refills the list from the loaded data and selects the row at
		/// the same position. When several items are selected, DeleteSelectedItems handles them
		/// instead.
		/// </summary>
		public void DeleteSelectedItem()
		{
			if ( _itemsListView.SelectedItems.Count > 1 )
			{
				DeleteSelectedItems();
				return;
			}
			if ( _itemsListView.SelectedItems.Count != 1 || IsSelectedItemLocked() ) return;

			if ( !_currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId, UserSecurityCache.DeletePermission( _currentItemType ) ) )
			{
				MessageBox.Show( _rm.GetString( "error_PermissionDeniedMessage" ), _rm.GetString( "error_PermissionDenied" ) );
				return;
			}

			string promptMessage = string.Format( Utils.GetResourceString( _rm, string.Format( "{0}sControl_ConfirmDeleteMessage", _currentItemType.ToString().ToLower() ), _gs.ItemTypeReplacementStrings ), _currentItemType == ItemTypes.Incident ? ( (Telrino.OnTime.DataLayer.Incident)_currentItem ).IncidentNumber : _currentItem.ItemId.ToString() );
			string caption = _rm.GetString( string.Format( "{0}sControl_ConfirmDelete", _currentItemType.ToString().ToLower() ) );
			if ( MessageBox.Show( promptMessage, caption, MessageBoxButtons.YesNo ) != DialogResult.Yes ) return;

			// Remembered so the selection can move to the row now at this position, or to the last
			// row when the deleted row was last; deleting row 9 of 10 leaves 9 rows and selects
			// index 8.
			int rowIndex = _itemsListView.SelectedIndices[0];
			int itemId = (int)_itemsListView.SelectedItems[0].Tag;

			string username;
			int lockId = _lockManager.AcquireLock( itemId, Conversion.ToLockType( _currentItemType ),
												   _currentUser.UserId, UserTypes.Standard,
												   ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out username );
			if ( lockId == 0 )
			{
				promptMessage = !String.IsNullOrEmpty( username )
									? string.Format( _rm.GetString( "lockManager_LockFailed_Message_UserName" ), username )
									: _rm.GetString( "lockManager_LockFailed_Message" );
				MessageBox.Show( promptMessage, _rm.GetString( "lockManager_LockFailed_Header" ) );
				return;
			}

			try
			{
				_ontimeItems.Delete( itemId );
			}
			finally
			{
				_lockManager.ReleaseLock( lockId );
			}
			// The refill below reads the loaded data without a database hit, so the row is removed
			// from it here.
			_itemsDataSet.Tables[0].Rows.Remove( _itemsDataSet.Tables[0].Rows.Find( itemId ) );

			// RefreshItemListView clears previous selection
			RefreshItemListView();

			if ( _itemsListView.Items.Count == 0 ) return;
			if ( rowIndex >= _itemsListView.Items.Count ) rowIndex = _itemsListView.Items.Count - 1;
			if ( rowIndex < 0 ) return;

			_itemsListView.Items[rowIndex].Selected = true;
			_itemsListView.Items[rowIndex].Focused = true;
			_itemsListView.EnsureVisible( rowIndex );
		}

		#endregion

		public void EditItemFilters()
		{
			using ( ManageFiltersForm manageForm = new ManageFiltersForm() )
			{
				manageForm.SelectedFilterType = _ontimeItems.FilterType;
				manageForm.ShowDialog();
			}
			RefreshItemFiltersMenu();
			RefreshItemListView( true );
		}

		/// <summary>
		/// Opens a modeless email form addressed to email, with a subject built from a resource
		/// template; [ITEMID] is replaced by the placeholder {0} rather than by the id.
		/// </summary>
		public void SendEmail( string email )
		{
			SendEmailForm msgForm = new SendEmailForm();
			msgForm.ItemId = _currentItem.ItemId;
			msgForm.ItemType = _currentItem.ItemType;
			msgForm.ProjectId = _currentItem.ProjectId;

			Dictionary<string,string> replace = new Dictionary<string, string>(3);
			replace.Add( "[ITEMTYPE]", GlobalSettings.Get().GetItemReplacementString( _currentItem.ItemType, false ) );
			replace.Add( "[ITEMID]", "{0}" );
			replace.Add( "[ITEMNAME]", _currentItem.Name );
			msgForm.Subject = Utils.GetResourceString( _rm, "sendEmail_DetailedSubject", replace );

			msgForm.To = email;

			msgForm.Show();
		}

		protected void itemForm_Closed( object sender, EventArgs ea )
		{
			RefreshItemToolbar();
		}

		/// <summary>
		/// Ignores votes on other item types.
		/// </summary>
		private void ItemVoteUpdated( object sender, VoteUpdatedEventArgs ea )
		{
			if( Conversion.ToItemType( ea.VoteItem.VoteItemType ) != _currentItemType ) return;
			UpdateListViewVoteUpdated( ea.VoteItem.ItemId );
		}

		/// <summary>
		/// Reloads only when the vote column is shown or the list is grouped by vote average.
		/// BeginInvoke queues the reload on the UI thread and returns without waiting.
		/// </summary>
		protected void UpdateListViewVoteUpdated( int selectedItemId )
		{
			if ( !Votes.VoteColumnShowing( _currentUser ) && _currentUser.Settings.GroupField != "VoteAverage" ) return;

			MethodInvoker mi = new MethodInvoker( () => ResetDataAndRefreshListView( selectedItemId ) );
			BeginInvoke( mi );
		}

		#region Copy To Clipboard Methods

		/// <summary>
		/// Copies the web link to the current item; when the link comes back empty, the
		/// base-URL-required message is shown instead.
		/// </summary>
		protected void CopyItemLinkToClipboard()
		{
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null ) return;

			string link = NotificationServices.GetItemLink( UserTypes.Standard,
															new NotificationSettingsHandler().GetNotificationSettings(),
															Telrino.OnTime.DataLayer.Conversion.ToNotificationItemType( _currentItem.ItemType ),
															_currentItem.ItemId, ( _currentItem.ItemType == ItemTypes.Incident ? ( (Telrino.OnTime.DataLayer.Incident)_currentItem ).IncidentNumber : string.Empty ),
															Telrino.Plugins.Mail.MessageType.None );
			if ( string.IsNullOrEmpty( link ) )
			{
				MessageBox.Show( Uri.UnescapeDataString( _rm.GetString( "control_Message_BaseUrlRequiredMessage" ) ),
								 _rm.GetString( "control_Message_BaseUrlRequired" ) );
				return;
			}
			Clipboard.SetText( link, TextDataFormat.UnicodeText );
		}

		protected void CopyWinItemLinkToClipboard()
		{
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null ) return;

			// Copies a URI-style link: a fixed scheme, then the item type's numeric value and the
			// item id joined by an underscore.
			Clipboard.SetText( string.Format( "ontime:{0}_{1}", (int)_currentItem.ItemType, _currentItem.ItemId ) );
		}

		/// <summary>
		/// Same as CopyItemLinkToClipboard, but builds the link for portal users.
		/// </summary>
		protected void CopyItemPortalLinkToClipboard()
		{
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null ) return;

			string link = NotificationServices.GetItemLink( UserTypes.User,
															new NotificationSettingsHandler().GetNotificationSettings(),
															Telrino.OnTime.DataLayer.Conversion.ToNotificationItemType( _currentItem.ItemType ),
															_currentItem.ItemId, ( _currentItem.ItemType == ItemTypes.Incident ? ( (Telrino.OnTime.DataLayer.Incident)_currentItem ).IncidentNumber : string.Empty ),
															Telrino.Plugins.Mail.MessageType.None );
			if ( string.IsNullOrEmpty( link ) )
			{
				MessageBox.Show( Uri.UnescapeDataString( _rm.GetString( "control_Message_PortalBaseUrlRequiredMessage" ) ),
								 _rm.GetString( "control_Message_BaseUrlRequired" ) );
				return;
			}
			Clipboard.SetText( link, TextDataFormat.UnicodeText );
		}

		/// <summary>
		/// Toggles the current item's PubliclyViewable flag under a lock and saves it, then reloads
		/// with the item selected. Requires edit permission in the item's project.
		/// </summary>
		public void ShowItemInPortal()
		{
			if ( _itemsListView.SelectedItems.Count != 1 || _currentItem == null ) return;

			if ( !_currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId, UserSecurityCache.EditPermission( _currentItemType ) ) )
			{
				string label = _currentItemType.ToString().ToLower();
				MessageBox.Show( _rm.GetString( label + "sControl_Error_PermissionDeniedMessage" ), _rm.GetString( label + "sControl_Error_PermissionDenied" ) );
				return;
			}

			string username;
			int lockId = _lockManager.AcquireLock( _currentItem.ItemId, _currentItem.LockType, _currentUser.UserId, UserTypes.Standard,
												   ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out username );
			if ( lockId == 0 )
			{
				string text = !String.IsNullOrEmpty( username )
								? string.Format( _rm.GetString( "lockManager_LockFailed_Message_UserName" ), username )
								: _rm.GetString( "lockManager_LockFailed_Message" );
				MessageBox.Show( text, _rm.GetString( "lockManager_LockFailed_Header" ) );
				return;
			}

			try
			{
				_currentItem.PubliclyViewable = !_currentItem.PubliclyViewable;
				_ontimeItems.UpdateItem( _currentItem, AuditSources.Manual, false );
			}
			finally
			{
				_lockManager.ReleaseLock( lockId );
			}

			RefreshItemListView( true, _currentItem.ItemId );
		}

		#endregion


		#region Move Methods

		/// <summary>
		/// Asks whether to move items from one item type to another, naming both types by their
		/// display strings.
		/// </summary>
		protected bool ConfirmItemMove( ItemTypes fromItemType, ItemTypes toItemType )
		{
			string message = string.Format( _rm.GetString( "items_Confirm_MoveItemTypeMessage" ),
											_gs.GetItemReplacementString( fromItemType, false ),
											_gs.GetItemReplacementString( toItemType, false ) );
			return MessageBox.Show( message, _rm.GetString( "manageCustomersForm_ConfirmMove" ), MessageBoxButtons.YesNo ) == DialogResult.Yes;
		}

		/// <summary>
		/// Prompts only for a top-level item (ParentId 0) that has subitems; the answer says
		/// whether the action covers the subitems too. Any other item returns false without asking.
		/// </summary>
		protected bool ConfirmActionOnParentWithSubItems( OnTimeItem otItem, string action )
		{
			if ( otItem.ParentId == 0 && otItem.SubitemCount > 0 &&
				 MessageBox.Show( "Would you like to " + action + " all subitems of this item too?", "Confirm Action For SubItems",
								  MessageBoxButtons.YesNo ) == DialogResult.Yes )
				return true;
			return false;
		}

		#endregion

		#region Simple Item Methods

		/// <summary>
		/// Returns the open edit form for the single selected item, or null when no such form is
		/// open or the selection is not exactly one item.
		/// </summary>
		protected BaseAddEditItemForm GetSelectedSyncedItemForm()
		{
			if ( _itemsListView.SelectedItems.Count != 1 ) return null;

			int itemId = (int)_itemsListView.SelectedItems[0].Tag;

			return BaseAddEditItemForm.GetSyncedItemForm( _currentItemType, itemId );
		}

		/// <summary>
		/// Locked here means an edit form for the selected item is open in this application.
		/// </summary>
		protected bool IsSelectedItemLocked()
		{
			return ( GetSelectedSyncedItemForm() != null );
		}

		#endregion

		#region Event Methods

		/// <summary>
		/// Saves the chosen tab index unless the tabs are being rebuilt, then refreshes every
		/// detail tab. Each refresh loads content only when its tab is the selected one, but always
		/// updates its tab's Tag, which is non-null when the item has content of that kind.
		/// </summary>
		protected void detailsTabControl_SelectedIndexChanged( object sender, EventArgs ea )
		{
			if ( !_refreshingDetailsTabs ) _currentUser.Settings.GetItemView( _currentItemType ).DetailsTabIndex = _detailsTabControl.SelectedIndex;
			RefreshItemHistoryTab();
			RefreshItemRelatedItemsTab();
			RefreshItemNotificationListTab();
			RefreshItemAttachments();
			RefreshItemWorkLogTab();
			RefreshItemEmailsTab();
			RefreshItemAlertsTab();
			if (_currentItemType != ItemTypes.Incident)
			{
				RefreshItemSCMLinkTab();
			}
		}

		protected void RefreshItemComments( TabPage tp, CommentsControl commentsControl, int fieldId )
		{
			if ( _currentItem != null )
			{
				commentsControl.RefreshComments( Telrino.OnTime.DataLayer.Conversion.ToCommentItemType( _currentItem.ItemType ), _currentItem.ItemId,
												 _currentUser, _currentItem.ProjectId, fieldId, 0 );
			}
			else if ( commentsControl != null )
				commentsControl.RefreshComments( Comment.CommentItemType.Undefined, -1, null, -1, -1, -1 );
			// The Tag is non-null only when an item is shown and it has at least one comment.
			if ( tp != null ) tp.Tag = _currentItem != null && commentsControl.ItemCount > 0 ? new object() : null;
		}

		protected void RefreshItemAttachments()
		{
			if ( _detailsTabControl.SelectedTab == _attachmentsTabPage )
			{
				if ( _currentItem != null )
				{
					_attachmentsControl.SourceType = _currentItem.AttachmentSourceType;
					_attachmentsControl.ItemId = _currentItem.ItemId;
				}
				else
				{
					_attachmentsControl.ItemId = 0;
				}
			}
			_attachmentsTabPage.Tag = _currentItem != null && _currentItem.HasAttachments ? new object() : null;
		}

		/// <summary>
		/// Unlike the other tabs, this one leaves its Tag unchanged when an item is shown.
		/// </summary>
		protected void RefreshItemHistoryTab()
		{
			if ( _detailsTabControl.SelectedTab != _historyTabPage ) return;
			if ( _currentItem != null )
			{
				_historyControl.ShowItemHistory( _currentItemType, _currentItemId );
			}
			else
			{
				_historyControl.Clear();
				_historyTabPage.Tag = null;
			}
		}

		protected void RefreshItemRelatedItemsTab()
		{
			if ( _detailsTabControl.SelectedTab == _relatedItemsTabPage )
			{
				if ( _currentItem != null )
				{
					_relatedItemsControl.RelatedItemProjectId = _currentItem.ProjectId;
					_relatedItemsControl.RefreshItemsList( _currentItemType != ItemTypes.Incident
															? new ItemIdHelper( _currentItem.ItemId )
															: new ItemIdHelper( _currentItem.ItemId, ( (Telrino.OnTime.DataLayer.Incident)_currentItem ).IncidentNumber ),
														   _currentItemType );
				}
				else
				{
					// With no item, the list is cleared by passing an empty id.
					_relatedItemsControl.RefreshItemsList( default( ItemIdHelper ), ItemTypes.Defect );
				}
			}
			_relatedItemsTabPage.Tag = _currentItem != null && _currentItem.HasRelatedItems ? new object() : null;
		}


		protected void RefreshItemWorkLogTab()
		{
			if ( _detailsTabControl.SelectedTab == _workLogTabPage )
			{
				if ( _currentItem != null && _currentUser != null )
				{
					_workLogControl.RefreshWorkLog( _currentItem );
				}
				else
				{
					_workLogControl.RefreshWorkLog( null );
				}
			}
			_workLogTabPage.Tag = _currentItem != null && _currentItem.HasWorkLog ? new object() : null;
		}

		protected void RefreshItemEmailsTab()
		{
			if ( _detailsTabControl.SelectedTab == _emailListTabPage )
			{
				if ( _currentItem != null )
				{
					_emailListControl.RefreshEmailList( _currentItem.ItemId, _currentItemType, _currentItem.ProjectId, _currentUser );
				}
				else
				{
					_emailListControl.RefreshEmailList( -1, _currentItemType, 0, _currentUser );
				}
			}
			_emailListTabPage.Tag = _currentItem != null && _currentItem.HasEmails ? new object() : null;
		}

		protected void RefreshItemAlertsTab()
		{
			if ( _detailsTabControl.SelectedTab == _alertsTabPage )
			{
				if ( _currentItem != null )
				{
					_alertsControl.RefreshAlertsList( _currentItem.ItemId, _currentItem.AlertItemType,
													  _currentItemType, _currentUser, _currentItem.ProjectId );
				}
				else
				{
					_alertsControl.RefreshAlertsList( -1, (AlertItemTypes)0, _currentItemType, _currentUser, 0 );
				}
			}
			_alertsTabPage.Tag = _currentItem != null && _currentItem.HasAlerts ? new object() : null;
		}

		protected void RefreshItemNotificationListTab()
		{
			if ( _detailsTabControl.SelectedTab == _notificationListTabPage )
			{
				// The list loads only with view permission on the item's project; edit rights
				// follow the change permission.
				if ( _currentItem != null && _currentUser != null &&
					 _currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId,
																	   SecuredProjectFeatures.Notifications_View ) )
				{
					_notificationListControl.HasEditPermission = ( ( _currentUser != null && _currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId, SecuredProjectFeatures.Notifications_Change ) ) );
					_notificationListControl.RefreshNotificationList( _currentItem.ItemId, _currentItem.NotificationType );
				}
				else
				{
					_notificationListControl.RefreshNotificationList( -1, 0 );
				}
			}
			_notificationListTabPage.Tag = _currentItem != null && _currentItem.HasNotifications ? new object() : null;
		}

		/// <summary>
		/// SCM links are not used for incidents. The repository path comes from the item's project
		/// row; without exactly one project row, or without permission, the control is cleared.
		/// </summary>
		public void RefreshItemSCMLinkTab()
		{
			if (_currentItemType == ItemTypes.Incident) return;
			if ( _detailsTabControl.SelectedTab == _scmFilesTabPage )
			{
				if ( _currentItem != null && _currentUser != null &&
					 _currentUser.Permissions.HasProjectFeatureAccess( _currentItem.ProjectId,
																	   UserSecurityCache.UseSCMPermission(
																		   _currentItemType ) ) )
				{
					DataRow[] dr = _projectsDataSet.Tables[0].Select( "ProjectId=" + _currentItem.ProjectId.ToString() );
					if ( dr.Length == 1 )
					{
						string repositoryPath = dr[0]["Path"].ToString();
						_scmFilesControl.RefreshSCMLinks( _currentItem.ItemId, _currentItemType, _currentUser, repositoryPath );
					}
					else
					{
						_scmFilesControl.RefreshSCMLinks( 0, 0, _currentUser, string.Empty );
					}
				}
				else
				{
					_scmFilesControl.RefreshSCMLinks( 0, 0, _currentUser, string.Empty );
				}
			}
			_scmFilesTabPage.Tag = _currentItem != null && _currentItem.HasSCMFiles ? new object() : null;
		}

		#region Details tab methods

		/// <summary>
		/// Rebuilds the detail tabs from the tab settings in their sorted order. Predefined pages
		/// are found by name; text and comment tabs without a page get a new page holding an editor
		/// or a comments control. The previous tab stays selected if it survives. When no tab is
		/// visible, the details group is hidden and the splitter collapses.
		/// </summary>
		public void RefreshDetailTabs()
		{
			// Does nothing until LoadControl has read the activation key.
			if ( _ak == null ) return;

			// Stops detailsTabControl_SelectedIndexChanged from storing the transient tab index
			// while pages are removed and added.
			_refreshingDetailsTabs = true;
			_detailsTabControl.Visible = false;
			_detailsTabControl.SuspendLayout();

			TabPage oldSelectedTab = _detailsTabControl.SelectedTab;

			// Clear all the tabs
			_detailsTabControl.ClearPages();
			_customTextTabPages.Clear();
			_customCommentTabPages.Clear();

			DetailsTabSettings dts = _gs.GetTabSettings( _currentItemType );
			dts.TabSettings.Sort();

			TabPage tabPage;
			foreach ( TabSetting ts in dts.TabSettings )
			{
				if ( ts.Visible )
				{
					tabPage = GetTabPageByName( ts.TabName );

					if ( tabPage != null )
					{
						_detailsTabControl.AddPage( tabPage );
					}
					else if ( ts.TextTab ) // Tab not found, create a text edit tab page
					{
						tabPage = new TabPage( ts.TabLabel );
						tabPage.Name = ts.TabName + "TabPage";
						tabPage.ImageIndex = 14;
						tabPage.Tag = null;
						tabPage.BorderStyle = BorderStyle.Fixed3D;
						HtmlTextEditControl htmlTextEditControl = new HtmlTextEditControl();
						htmlTextEditControl.Dock = DockStyle.Fill;
						htmlTextEditControl.HandleStampClick = true;
						htmlTextEditControl.Name = ts.TabName + "HtmlTextEditControl";
						htmlTextEditControl.ShowButtons = true;
						htmlTextEditControl.ShowEditButton = true;
						htmlTextEditControl.ShowSaveButton = true;
						htmlTextEditControl.ShowStampButton = true;
						htmlTextEditControl.StampAtBottom = true;
						htmlTextEditControl.StampAtCursor = false;
						htmlTextEditControl.CurrentUser = _currentUser;
						htmlTextEditControl.UseHtml = false;

						htmlTextEditControl.Edit_Click += htmlTextEditControl_Edit_Click;
						htmlTextEditControl.Save_Click += htmlTextEditControl_Save_Click;
						htmlTextEditControl.axoHTMLEdit.htmlEditorControl.NewAttachment += htmlTextEditControl_NewAttachmentClick;

						tabPage.Controls.Add( htmlTextEditControl );
						_customTextTabPages.Add( new TextTabPage( tabPage, string.Empty, false, ts.TabName ), htmlTextEditControl );
						_detailsTabControl.AddPage( tabPage );
					}
					else if ( ts.CommentsTab )
					{
						tabPage = new TabPage( ts.TabLabel );
						tabPage.Name = ts.TabName + "TabPage";
						tabPage.ImageIndex = 26;
						tabPage.Tag = null;
						tabPage.BorderStyle = BorderStyle.Fixed3D;
						CommentsControl commentsControl = new CommentsControl();
						commentsControl.Dock = DockStyle.Fill;
						commentsControl.ShowDisabledLabel = false;
						tabPage.Controls.Add( commentsControl );
						_customCommentTabPages.Add( new CommentTabPage( tabPage, ts.TabName ), commentsControl );
						_detailsTabControl.AddPage( tabPage );
					}
				}
			}

			int oldIndex = _detailsTabControl.SelectedIndex;
			if ( oldSelectedTab != null && _detailsTabControl.TabPages.Contains( oldSelectedTab ) )
			{
				_detailsTabControl.SelectedTab = oldSelectedTab;
			}
			else
			{
				_detailsTabControl.SelectedIndex = 0;
			}
			// Selecting an index equal to the current one raises no change event, so the tab
			// contents are refreshed directly.
			if ( oldIndex == _detailsTabControl.SelectedIndex )
				detailsTabControl_SelectedIndexChanged( _detailsTabControl, EventArgs.Empty );
			_detailsTabControl.ResumeLayout();
			_detailsTabControl.Visible = true;

			// With no tabs, the group height drops to 0 and the splitter is fixed.
			if ( _detailsTabControl.TabPages.Count == 0 )
			{
				if ( _splitContainer != null )
				{
					GroupHeight = 0;
					_splitContainer.IsSplitterFixed = true;
				}
			}
			else if ( _splitContainer != null )
			{
				_splitContainer.IsSplitterFixed = false;
			}

			_detailsGroupBox.Visible = _detailsTabControl.TabPages.Count > 0;
			_refreshingDetailsTabs = false;
		}

		protected void RefreshItemDetailButtons()
		{
			RefreshItemDetailButtons( true );
		}

		#endregion

		/// <summary>
		/// Toggles inline editing of a text tab. Leaving edit mode cancels the edit and releases
		/// the lock. Entering it defers to an open edit form if there is one; otherwise it takes
		/// the item lock, raises ItemEditStart, starts lock refreshing and redisplays the details
		/// in edit mode. A failed lock leaves edit mode off.
		/// </summary>
		protected void htmlTextEditControl_Edit_Click( object sender, EventArgs ea )
		{
			_editItemMode = !_editItemMode;
			if ( !_editItemMode )
			{
				CancelItemEdit();
			}
			else if ( _currentItem != null )
			{
				BaseAddEditItemForm form = BaseAddEditItemForm.GetSyncedItemForm( _currentItemType, _currentItem.ItemId );
				if ( form != null )
				{
					_editItemMode = false;
					form.BringToFront();
					return;
				}
				string username;
				_lockId = _lockManager.AcquireLock( _currentItem.ItemId, _lockType, _currentUser.UserId, UserTypes.Standard,
														ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out username );
				if ( _lockId == 0 )
				{
					_editItemMode = false;
					string text = !String.IsNullOrEmpty( username )
									? string.Format( _rm.GetString( "lockManager_LockFailed_Message_UserName" ), username )
									: _rm.GetString( "lockManager_LockFailed_Message" );
					MessageBox.Show( text, _rm.GetString( "lockManager_LockFailed_Header" ) );
					return;
				}
				OnItemEditStart();
				StartLockTimer();
				FillItemDetails();
			}
			RefreshItemDetailButtons();
		}

		protected abstract void SaveItemEdit();

		/// <summary>
		/// Attaches an image file to the current item through the attachment form and inserts a
		/// reference into the editor that asked; any other sender is ignored.
		/// </summary>
		protected void htmlTextEditControl_NewAttachmentClick( object sender, EventArgs ea )
		{
			Microsoft.ConsultingServices.HtmlEditor.HtmlEditorControl2 htmlEdit = sender as Microsoft.ConsultingServices.HtmlEditor.HtmlEditorControl2;
			if ( htmlEdit == null ) return;
			using ( AddEditAttachmentForm form = new AddEditAttachmentForm( _currentItem ) )
			{
				form.CurrentUser = _currentUser;

				form.Filter = string.Format( "{0}|{1}", _rm.GetString( "addAttachment_ImageFilter" ),
											 "*.jpg;*.jpeg;*.jpe;*.bmp;*.png;*.gif;*.tif;*.tiff;*.emf;*.wmf;*.ico;*.cur" );

				if ( form.ShowDialog() == DialogResult.OK )
				{
					htmlEdit.AddAttachment( form.Attachment.FileName, form.Attachment.AttachmentId );
				}
			}
		}

		/// <summary>
		/// The subclass implements SaveItemEdit; ItemEditEnd is raised afterwards.
		/// </summary>
		protected void htmlTextEditControl_Save_Click( object sender, EventArgs ea )
		{
			SaveItemEdit();
			OnItemEditEnd();
		}

		#region Work Spent Methods

		/// <summary>
		/// Pushes new work-log totals into the loaded row and into the selected list row without a
		/// reload. Only columns present in the data, and only values the work log reports as
		/// changed, are touched.
		/// </summary>
		protected void workLogControl_ActualWorkTotalUpdated( object sender, EventArgs ea )
		{
			if ( _itemsDataSet == null || _itemsDataSet.Tables.Count == 0 ) return;

			if ( !_itemsDataSet.Tables[0].Columns.Contains( "ActualDuration" ) &&
				 !_itemsDataSet.Tables[0].Columns.Contains( "PercentComplete" ) &&
				 !_itemsDataSet.Tables[0].Columns.Contains( "RemainingDuration" ) )
				return;
			if ( !_workLogControl.ActualWorkUpdated && !_workLogControl.PercentCompleteUpdated && !_workLogControl.RemainingEstimateUpdated )
				return;

			string newActualWorkString = TimeUnitTypes.FormatDuration( _workLogControl.ActualWorkTotal, _workLogControl.ActualWorkUnitTypeId );

			string newPercentComplete = (
			_workLogControl.PercentComplete.HasValue
				? _workLogControl.PercentComplete.Value.ToString()
				: string.Empty );
			string newRemainingEstimate = _workLogControl.RemainingEstimate != Duration.Empty
											? TimeUnitTypes.FormatDuration( _workLogControl.RemainingEstimate.Time, _workLogControl.RemainingEstimate.TimeUnitTypeId )
											: string.Empty;

			DataRow[] dr2 = _itemsDataSet.Tables[0].Select(
				string.Format( "{0} = {1}", _idFieldName, _currentItemId.ToString() ) );
			if ( dr2 != null && dr2.Length == 1 )
			{
				if ( dr2[0].Table.Columns.Contains( "ActualDuration" ) && _workLogControl.ActualWorkUpdated )
					dr2[0]["ActualDuration"] = newActualWorkString;
				if ( dr2[0].Table.Columns.Contains( "PercentComplete" ) && _workLogControl.PercentCompleteUpdated )
					dr2[0]["PercentComplete"] = newPercentComplete;
				if ( dr2[0].Table.Columns.Contains( "RemainingDuration" ) && _workLogControl.RemainingEstimateUpdated )
					dr2[0]["RemainingDuration"] = newRemainingEstimate;
			}
			// Expects the selected row to be the current item's row. Sub-item index i follows the
			// column, while the column's setting is found through its display index.
			ListViewItem lvi = _itemsListView.SelectedItems[0];

			int offset = _vista ? 1 : 0;
			for ( int i = 1; i < _itemsListView.Columns.Count; i++ )
			{
				Telrino.OnTime.DataLayer.ColumnSetting cs = GetShownColumnSettings()[_itemsListView.Columns[i].DisplayIndex - offset];

				if ( cs.DataFieldName == "ActualDuration" && _workLogControl.ActualWorkUpdated )
					lvi.SubItems[i].Text = newActualWorkString;
				else if ( cs.DataFieldName == "PercentComplete" && _workLogControl.PercentCompleteUpdated )
					lvi.SubItems[i].Text = newPercentComplete;
				else if ( cs.DataFieldName == "RemainingDuration" && _workLogControl.RemainingEstimateUpdated )
					lvi.SubItems[i].Text = newRemainingEstimate;
			}
		}

		#endregion

		protected void scmFilesControl_SCMItemWorkflowChanged( object sender, EventArgs e )
		{
			RefreshItemListView( true );
		}

		#region Lock Methods

		/// <summary>
		/// Keeps the inline-edit lock alive while one is held.
		/// </summary>
		private void lockTimer_Tick( object sender, EventArgs ea )
		{
			if ( _lockId != 0 ) _lockManager.RefreshLock( _lockId );
		}

		/// <summary>
		/// Refreshes one minute before the lock would expire, taking LockTimeout as minutes: a
		/// timeout of 5 gives 240000 ms, and timeouts of 1 or less use 30 seconds. With
		/// auto-refresh off, the timer stays stopped.
		/// </summary>
		private void StartLockTimer()
		{
			if ( _gs.AutoRefreshLock )
			{
				_lockTimer.Interval = _gs.LockTimeout > 1 ? ( 1000*60*( _gs.LockTimeout - 1 ) ) : 30000;
				_lockTimer.Start();
			}
			else
				_lockTimer.Stop();
		}
		#endregion

		#endregion

		#region Events From Communication Methods

		/// <summary>
		/// Captures the selection before the reload so the fill can reselect it.
		/// </summary>
		public override void RefreshData()
		{
			GetSelectedItemIds();
			ResetDataAndRefreshListView();
		}

		/// <summary>
		/// Verifies leaving the item tab before the owner's reset callback runs.
		/// </summary>
		public override void ResetDatasets()
		{
			ResetData( true );
		}

		/// <summary>
		/// Reacts to an item saved elsewhere by queuing a reload on the UI thread. The reload
		/// selects the saved item, or keeps the current item selected when _selectionChanged is
		/// set.
		/// </summary>
		protected override void ItemUpdatedRefreshData( ItemUpdatedEventArgs ea )
		{
			if ( ea.ItemType != _currentItemType ) return;

			MethodInvoker mi = new MethodInvoker( () =>
													{
														int itemId = ea.NewId;
														if ( _selectionChanged && _currentItem != null ) itemId = _currentItem.ItemId;
														ResetDataAndRefreshListView( itemId );
													} );
			BeginInvoke( mi );
		}

		/// <summary>
		/// Only resets the data sets for this item type, without reloading.
		/// </summary>
		protected override void ItemUpdatedResetData( ItemUpdatedEventArgs ea )
		{
			if ( ea.ItemType != _currentItemType ) return;
			ResetDatasets();
		}

		#endregion
	}
}
