/*
 * Shows a list of feature items with a toolbar, a context menu and a tabbed details pane for the
 * selected item, and lets the user edit, copy, move, print, export and email them. The many
 * overridden properties hand this control's own widgets to the shared base class, so the generic
 * item logic there works on these instances. RefreshItemListView is the main path: it stops any
 * earlier fill thread, reloads data through the RefreshItemsDataSetFunction callback when needed,
 * and starts a background fill. It then calls FillItemDetails and RefreshItemToolbar, which
 * rebuild the detail tabs and set command states from the selection count and the user's
 * permissions. The selected feature lives in the base class's _currentItem and changes only
 * through SetCurrentFeature. Edits to the rich-text fields are guarded by an item lock that
 * SaveItemEdit checks before it writes and releases afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telrino.Common.Data;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	/// <summary>
	/// Marked not CLS compliant. The constructor passes the base class the feature item type and
	/// the name of the id column, "FeatureId".
	/// </summary>
	[CLSCompliant(false)]
	public sealed class FeaturesControl : BaseItemControl, ISplittable
	{		
		/// <summary>
		/// Callback that reloads the items data set. It is assigned through
		/// RefreshItemsDataSetFunction. When it is null, RefreshItemsDataSet does nothing, and a
		/// list refresh works only with a data set that is already loaded. If none is loaded, the
		/// list stays empty.
		/// </summary>
		private RefreshFeaturesDataSetDelegate _refreshItemsDataSetFunction;

		/// <summary>
		/// Holds the designer components created with it, such as the image lists and the context
		/// menu. Dispose releases them when the control is disposed explicitly.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox featureDetailsGroupBox;
		private Telrino.WinControls.AxoTabControl featuresTabControl;
		private System.Windows.Forms.TabPage featureDescriptionTabPage;
		private System.Windows.Forms.TabPage featureNotesTabPage;
		private System.Windows.Forms.TabPage featureAttachmentsTabPage;
		private Telrino.OnTimeWinControls.AttachmentsControl featureAttachmentsControl;
		private System.Windows.Forms.TabPage featureHistoryTabPage;
		private Telrino.OnTimeWinControls.HistoryControl featureHistoryControl;
		/// <summary>
		/// Main grid of features, docked in the top split panel. Each row's Tag holds the feature
		/// id. FillItemDetails and AddEditItemForm_ItemChanged cast it to int, and PrintFeatures
		/// formats it into a SQL list.
		/// </summary>
		private Telrino.WinControls.AxoListView featuresListView;
		private System.Windows.Forms.ImageList masterImageListMedium;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ImageList masterImageListSmall;
		private System.Windows.Forms.StatusBar featuresStatusBar;
		private System.Windows.Forms.StatusBarPanel featuresStatusBarPanel;
		private System.Windows.Forms.TabPage featureNotificationListTabPage;
		private Telrino.OnTimeWinControls.NotificationListControl notificationListControl;
		private System.Windows.Forms.TabPage featuresSCMTabPage;
		private Telrino.OnTimeWinControls.SCMFilesControl scmFilesControl;
		private System.Windows.Forms.TabPage featuresWorkLogTabPage;
		/// <summary>
		/// Rich-text editor for the Description field. SetCurrentFeature, FillItemDetails,
		/// RefreshItemDetailButtons and SaveItemEdit all read or write it together with the Notes
		/// editor and the custom text tabs.
		/// </summary>
		private Telrino.OnTimeWinControls.HtmlTextEditControl featureDescriptionHtmlTextEditControl;
		private Telrino.OnTimeWinControls.HtmlTextEditControl featureNotesHtmlTextEditControl;
		private System.Windows.Forms.TabPage featureRelatedItemsTabPage;
		private Telrino.OnTimeWinControls.RelatedItemsControl relatedItemsControl;
		private System.Windows.Forms.TabPage featuresEmailTabPage;
		private Telrino.OnTimeWinControls.EmailListControl emailListControl;
		/// <summary>
		/// Work log grid. InitializeControl switches it to save on each update and routes its
		/// actual-work total changes to the base handler.
		/// </summary>
		private WorkLogControl workLogControl;
		private System.Windows.Forms.ContextMenuStrip featuresContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editFiltersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toggleFilterToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem showInPortalToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem emailToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem emailAssignedToToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem emailRequestedByToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem emailCustomerToolStripMenuItem;
		/// <summary>
		/// Main toolbar. featuresToolStrip_ItemClicked dispatches its clicks by each button's Tag
		/// string. SetUserPreferences and SaveUserSettings restore and store its hidden-button
		/// state.
		/// </summary>
		private Telrino.WinControls.AxoToolStrip featuresToolStrip;
		private System.Windows.Forms.ToolStripButton newToolStripButton;
		private System.Windows.Forms.ToolStripButton editToolStripButton;
		private System.Windows.Forms.ToolStripButton editWorkflowToolStripButton;
		private System.Windows.Forms.ToolStripButton deleteToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripDropDownButton workflowToolStripDropDownButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripDropDownButton filtersToolStripDropDownButton;
		private System.Windows.Forms.ToolStripButton toggleFilterToolStripButton;
		/// <summary>
		/// Its Checked state mirrors FeaturesView.IncludeArchived. That flag is passed to the
		/// reload callback, so toggling it changes which rows are fetched.
		/// </summary>
		private System.Windows.Forms.ToolStripButton toggleArchivedToolStripButton;
		private System.Windows.Forms.ToolStripDropDownButton groupToolStripDropDownButton;
		private System.Windows.Forms.ToolStripDropDownButton sortToolStripDropDownButton;
		private System.Windows.Forms.ToolStripDropDownButton multiEditToolStripDropDownButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripDropDownButton reportsToolStripDropDownButton;
		private System.Windows.Forms.ToolStripButton exportToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripLabel searchForToolStripLabel;
		/// <summary>
		/// Editable box holding the search text. Pressing Enter in it, or picking an entry from it,
		/// runs a search at once.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox searchForToolStripComboBox;
		private System.Windows.Forms.ToolStripLabel searchInToolStripLabel;
		/// <summary>
		/// Drop-down list of searchable fields. Its index is restored from the stored table field
		/// name in SetUserPreferences and ApplyView.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox searchInToolStripComboBox;
		private System.Windows.Forms.ToolStripButton searchToolStripButton;
		private System.Windows.Forms.ToolStripButton clearSearchToolStripButton;
		private System.Windows.Forms.TabPage featuresAlertsTabPage;
		private Telrino.OnTimeWinControls.AlertsControl featureAlertsControl;
		private System.Windows.Forms.ToolStripDropDownButton viewsToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem saveViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator saveViewToolStripSeparator;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripDropDownButton columnsToolStripDropDownButton;
		private System.Windows.Forms.ToolStripMenuItem copyToToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToDefectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToIncidentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveToToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveToDefectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveToTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveToIncidentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hyperlinksToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton hyperlinksToolStripDropDownButton;
		private System.Windows.Forms.ToolStripButton viewFeatureToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem viewFeatureToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton colorCodingToolStripDropDownButton;
		/// <summary>
		/// Vote menu. Its sub-items carry the Tag strings "0" to "5", and clicks on them go to the
		/// base handler wired in InitializeControl.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem voteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vote0ToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator voteToolStripSeparator;
		private System.Windows.Forms.ToolStripMenuItem vote1ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vote2ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vote3ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vote4ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem vote5ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyLinkToClipboardToolStripMenuItem;
		/// <summary>
		/// Horizontal split with the list in the top panel and the details group box in the bottom
		/// panel. Its SplitterDistance is stored as FeaturesListViewHeight.
		/// </summary>
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		private System.Windows.Forms.ToolStripMenuItem copyPortalLinkToClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyWinLinkToClipboardToolStripMenuItem;
		private System.Windows.Forms.TabPage featuresCommentsTabPage;
		private CommentsControl commentsControl;
		/// <summary>
		/// Split button whose main part runs ToolStripRefresh. The base class receives it through
		/// _refreshToolStripSplitButton.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton refreshToolStripSplitButton;

		/// <summary>
		/// Builds only the designer layout. Event wiring for the list, search box and detail
		/// editors happens later, in InitializeControl.
		/// </summary>
		public FeaturesControl() : base(ItemTypes.Feature, "FeatureId") {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
				// Designer components are released only on explicit disposal. During finalization,
				// managed objects are left alone.
				if( disposing ) {
					if(components != null) {
						components.Dispose();
					}
				}
				// Base disposal runs in both cases, so the base class can release what it owns.
				base.Dispose(disposing);
			}

		#region Properties
		/// <summary>
		/// Supplies the base class with the user's feature view settings, which hold the filter,
		/// search, tab and grid state.
		/// </summary>
		protected override ViewData _currentSettingsView {
			get { return MainTabControl._currentUser.Settings.FeaturesView; }
		}

		/// <summary>
		/// Current pixel height of the list view. The splitter position sets this height.
		/// </summary>
		public override int GridHeight {
			get { return featuresListView.Size.Height; }
		}	
	
		/// <summary>
		/// Returns 0 when no feature is selected, otherwise the selected feature's id.
		/// </summary>
		protected override int _currentItemId {
			get { return (_currentFeature == null) ? 0 : _currentFeature.FeatureId; }
		}	
	
		/// <summary>
		/// From here on, each override maps one of the base class's widget slots onto a concrete
		/// control of this class. Renaming or replacing a designer control means updating its
		/// mapping here.
		/// </summary>
		protected override AxoListView _itemsListView {
			get { return featuresListView; }
		}
	
		protected override WorkLogControl _workLogControl {
			get { return workLogControl; }
		}

		protected override ToolStripDropDownButton _groupToolStripDropDownButton {
			get { return groupToolStripDropDownButton; }
		}

		protected override ToolStripDropDownButton _columnsToolStripDropDownButton {
			get { return columnsToolStripDropDownButton; }
		}
	
		protected override ToolStripDropDownButton _sortToolStripDropDownButton {
			get { return sortToolStripDropDownButton; }
		}

		protected override ToolStripDropDownButton _viewsToolStripDropDownButton {
			get { return viewsToolStripDropDownButton; }
		}

		protected override ToolStripMenuItem _voteContextToolStripMenuItem {
			get { return voteToolStripMenuItem; }
		}
		/// <summary>
		/// The detail-tab mappings pair each tab page with the control hosted on it. The base class
		/// receives the page and its content control separately.
		/// </summary>
		protected override AlertsControl _alertsControl {
			get { return featureAlertsControl; }
		}

		protected override TabPage _alertsTabPage {
			get { return featuresAlertsTabPage; }
		}

		protected override AttachmentsControl _attachmentsControl {
			get { return featureAttachmentsControl; }
		}

		protected override TabPage _attachmentsTabPage {
			get { return featureAttachmentsTabPage; }
		}

		protected override AxoTabControl _detailsTabControl {
			get { return featuresTabControl; }
		}

		protected override EmailListControl _emailListControl {
			get { return emailListControl; }
		}

		protected override TabPage _emailListTabPage {
			get { return featuresEmailTabPage; }
		}

		protected override HistoryControl _historyControl {
			get { return featureHistoryControl; }
		}

		protected override TabPage _historyTabPage {
			get { return featureHistoryTabPage; }
		}

		protected override NotificationListControl _notificationListControl {
			get { return notificationListControl; }
		}

		protected override TabPage _notificationListTabPage {
			get { return featureNotificationListTabPage; }
		}
		protected override RelatedItemsControl _relatedItemsControl {
			get { return relatedItemsControl; }
		}
		protected override TabPage _relatedItemsTabPage {
			get { return featureRelatedItemsTabPage; }
		}

		protected override SCMFilesControl _scmFilesControl {
			get { return scmFilesControl; }
		}

		protected override TabPage _scmFilesTabPage {
			get { return featuresSCMTabPage; }
		}

		protected override TabPage _workLogTabPage {
			get { return featuresWorkLogTabPage; }
		}

		protected override ToolStripDropDownButton _filterToolStripDropDownButton {
			get { return filtersToolStripDropDownButton; }
		}

		protected override ToolStripButton _toggleFilterToolStripButton {
			get { return toggleFilterToolStripButton; }
		}

		protected override ToolStripMenuItem _hyperlinksContextToolStripMenuItem {
			get { return hyperlinksToolStripMenuItem; }
		}

		protected override ToolStripDropDownButton _hyperlinksToolStripDropDownButton {
			get { return hyperlinksToolStripDropDownButton; }
		}

		protected override GroupBox _detailsGroupBox {
			get { return featureDetailsGroupBox; }
		}

		protected override SplitContainer _splitContainer {
			get { return mainSplitContainer;}
		}

		protected override ToolStripDropDownButton _colorCodingToolStripDropDownButton {
			get { return colorCodingToolStripDropDownButton; }
		}

		/// <summary>
		/// "Search field" maps to the "In" combo (the list of fields), and "search for" maps to the
		/// text combo. The property names and the control names are paired crosswise.
		/// </summary>
		protected override ToolStripComboBox _searchFieldToolStripComboBox {
			get { return searchInToolStripComboBox; }
		}

		protected override ToolStripComboBox _searchForToolStripComboBox {
			get { return searchForToolStripComboBox; }
		}

		protected override ToolStripDropDownButton _workflowToolStripDropDownButton {
			get { return workflowToolStripDropDownButton; }
		}

		protected override ToolStripDropDownButton _multiEditToolStripDropDownButton {
			get { return multiEditToolStripDropDownButton; }
		}

		protected override ToolStripButton _toggleArchivedToolStripButton {
			get { return toggleArchivedToolStripButton; }
		}

		protected override ToolStripSplitButton _refreshToolStripSplitButton {
			get { return refreshToolStripSplitButton; }
		}

		/// <summary>
		/// Typed view of the base class's _currentItem. The getter uses "as", so it yields null
		/// when the current item is not a Feature. The setter stores any value, including null.
		/// </summary>
		private Feature _currentFeature {
			get { return _currentItem as Feature; }
			set { _currentItem = value; }
		}

		/// <summary>
		/// Read-only access to the selected feature for other parts of the user interface.
		/// </summary>
		public Feature CurrentFeature {
			get { return _currentFeature; }
		}	

		/// <summary>
		/// Lets the owner supply the reload callback that RefreshItemsDataSet calls.
		/// </summary>
		public RefreshFeaturesDataSetDelegate RefreshItemsDataSetFunction {
			get { return _refreshItemsDataSetFunction ; }
			set { _refreshItemsDataSetFunction = value; }
		}		

		#endregion

		#region Methods
		/// <summary>
		/// Wires the list, search, detail editor, tab, work log, color coding, vote and
		/// source-control events to handlers, mostly inherited ones. Each call adds the
		/// subscriptions again, so calling it twice makes every handler run twice per event.
		/// </summary>
		protected override void InitializeControl() {
			featuresListView.ColumnReordered += new ColumnReorderedEventHandler(itemsListView_ColumnReordered);
			featuresListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(itemsListView_ColumnWidthChanged);
			featuresListView.ItemDrag += new ItemDragEventHandler(itemsListView_ItemDrag);
			featuresListView.DoubleClick += new EventHandler(itemsListView_DoubleClick);
			featuresListView.ColumnClick += new ColumnClickEventHandler(itemsListView_ColumnClick);
			// Both the Enter key and a selection change in the search box start a search, through
			// separate handlers.
			searchForToolStripComboBox.KeyPress += new KeyPressEventHandler(searchForToolStripComboBox_KeyPress);
			searchForToolStripComboBox.SelectedIndexChanged += new EventHandler(searchForToolStripComboBox_SelectedIndexChanged);

			// control initializations
			featureDescriptionHtmlTextEditControl.ShowButtons = true;
			// Description and Notes share the same edit, save and new-attachment handlers. The
			// handlers must work out which editor raised the event.
			featureDescriptionHtmlTextEditControl.Edit_Click += htmlTextEditControl_Edit_Click;
			featureDescriptionHtmlTextEditControl.Save_Click += htmlTextEditControl_Save_Click;
			featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.NewAttachment += htmlTextEditControl_NewAttachmentClick;
			featureNotesHtmlTextEditControl.ShowButtons = true;
			featureNotesHtmlTextEditControl.Edit_Click += htmlTextEditControl_Edit_Click;
			featureNotesHtmlTextEditControl.Save_Click += htmlTextEditControl_Save_Click;
			featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.NewAttachment += htmlTextEditControl_NewAttachmentClick;
			featuresTabControl.SelectedIndexChanged += new EventHandler(detailsTabControl_SelectedIndexChanged);
			// Overrides the designer's false setting, so work log changes are saved as they are
			// entered rather than with the item edit.
			workLogControl.SaveOnUpdate = true;
			workLogControl.ActualWorkTotalUpdated += new EventHandler(workLogControl_ActualWorkTotalUpdated);
			colorCodingToolStripDropDownButton.DropDownItemClicked += ColorCodingToolStripMenuItem_DropDownItemClicked;
			voteToolStripMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(voteToolStripMenuItem_DropDownItemClicked);
			scmFilesControl.SCMItemWorkflowChanged += scmFilesControl_SCMItemWorkflowChanged;
		}

		/// <summary>
		/// Returns at once without a logged-in user, because the grid settings come from that
		/// user's feature view. The grid settings are rebuilt from the stored data before
		/// base.LoadControl runs, so the base load sees the current columns.
		/// </summary>
		public override void LoadControl(bool updateGridColumns) {
			if (MainTabControl._currentUser == null)
				return;

			_gridSettings = new FeatureGridSettings();
			_gridSettings.SetSettings(MainTabControl._currentUser.Settings.FeaturesView.WindowsData.GridSettings);
			base.LoadControl(updateGridColumns);
		}

		/// <summary>
		/// Maps a stored tab name to its page and returns null for unknown names. Under an
		/// InternalUseOnly license the Alerts page is withheld, so callers get the same null as for
		/// an unknown name.
		/// </summary>
		protected override TabPage GetTabPageByName(string tabName) {
			switch (tabName) {
				case "Description":
					return featureDescriptionTabPage;
				case "Notes":
					return featureNotesTabPage;
				case "Attachments":
					return featureAttachmentsTabPage;
				case "Notifications":
					return featureNotificationListTabPage;
				case "RelatedItems":
					return featureRelatedItemsTabPage;
				case "History":
					return featureHistoryTabPage;
				case "SCMFiles":
					return featuresSCMTabPage;
				case "WorkLog":
					return featuresWorkLogTabPage;
				case "Emails":
					return featuresEmailTabPage;
				case "Alerts":
					if (_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.InternalUseOnly) {
						return null;
					} else {
						return featuresAlertsTabPage;
					}
				case "Comments":
					return featuresCommentsTabPage;
				default:
					return null;
			}
		}

		/// <summary>
		/// Renames the Notes, Description and Comments tabs and every custom text and comment tab
		/// after its table field. The custom pages come from the base dictionaries, so tabs added
		/// at run time are covered too.
		/// </summary>
		protected override void RefreshDetailTabNames() {
			RefreshDetailTabNames("Notes", featureNotesTabPage);
			RefreshDetailTabNames("Description", featureDescriptionTabPage);
			foreach (TextTabPage page in _customTextTabPages.Keys)
				RefreshDetailTabNames(page.TableFieldName, page.TabPage);
			RefreshDetailTabNames("Comments", featuresCommentsTabPage);
			foreach (CommentTabPage commentPage in _customCommentTabPages.Keys)
				RefreshDetailTabNames(commentPage.TableFieldName, commentPage.TabPage);
		}

		/// <summary>
		/// Localizes the control's own texts first. The button captions and toolbar and menu items
		/// are localized only when global settings are loaded; otherwise the method stops after the
		/// first step.
		/// </summary>
		protected override void Localize() {
			OnTimeApplication.LocalizeControl(this);

			if (MainTabControl._gs == null)
				return;

			// These four drop-down buttons show text as well as an image, so their captions are
			// set by resource key.
			sortToolStripDropDownButton.Text = _rm.GetString("featuresControl_Sort");
			multiEditToolStripDropDownButton.Text = _rm.GetString("multiEdit");
			groupToolStripDropDownButton.Text = _rm.GetString("featuresControl_Group");
			viewsToolStripDropDownButton.Text = _rm.GetString("featuresControl_Views");
			// toolstrip and menu strips
			OnTimeApplication.LocalizeMenuItems(featuresToolStrip.Items);			
			OnTimeApplication.LocalizeMenuItems(featuresContextMenuStrip.Items);
		}

		/// <summary>
		/// Pushes the stored user settings into the widgets: splitter height, current user of the
		/// sub-controls, details tab, filter and archived toggles, search field and text, list
		/// font, columns and hidden toolbar buttons. SaveUserSettings writes most of these values
		/// back.
		/// </summary>
		protected override void SetUserPreferences(bool updateGridColumns) {
			var userSettings = MainTabControl._currentUser.Settings;
			var windowSettings = userSettings.WindowSettings;
			mainSplitContainer.SplitterDistance = windowSettings.MainWindow.FeaturesListViewHeight;
			
			relatedItemsControl.CurrentUser = MainTabControl._currentUser;
			emailListControl.CurrentUser = MainTabControl._currentUser;
			
			// A negative stored tab index is clamped to 0 and written back into the settings
			// before it is applied.
			if (userSettings.FeaturesView.DetailsTabIndex < 0)
				userSettings.FeaturesView.DetailsTabIndex = 0;

			featuresTabControl.SelectedIndex = userSettings.FeaturesView.DetailsTabIndex;

			toggleFilterToolStripButton.Checked = userSettings.FeaturesView.FilterEnabled;
			toggleArchivedToolStripButton.Checked = userSettings.FeaturesView.IncludeArchived;

			// An empty stored field, or one that no longer exists (index below 0), leaves the
			// combo's current selection unchanged. ApplyView falls back to index 0 instead.
			if (!String.IsNullOrEmpty(userSettings.FeaturesView.SearchField)) {
				var searchIndex = FindSearchFieldIndexByTableFieldName(userSettings.FeaturesView.SearchField);
				if (searchIndex >= 0)
					searchInToolStripComboBox.SelectedIndex = searchIndex;
			}

			if (searchForToolStripComboBox.Text != userSettings.FeaturesView.SearchString)
				searchForToolStripComboBox.Text = userSettings.FeaturesView.SearchString;

			// Applies the restored field and text as the active search. ApplyView uses the same
			// false argument after restoring a view's search.
			SetItemSearch(false);
			featuresListView.Font = Utils.StringToFont(MainTabControl._currentUser.Settings.AppearanceSettings.FeatureListFont);

			// Columns are rebuilt only when the caller asks for it. The font above is applied
			// either way.
			if (updateGridColumns)
				PrepareItemGridColumns();

			featuresToolStrip.SetState(_rm,userSettings.FeaturesView.WindowsData.ToolbarHiddenButtons);
		}

		/// <summary>
		/// Does nothing until a user is set and a data set exists, so closing the control before
		/// the first refresh keeps the stored values. Otherwise it copies splitter height, toggles,
		/// details tab, grid settings and toolbar state into the user's settings objects.
		/// </summary>
		public void SaveUserSettings() {
			if (MainTabControl._currentUser == null || _itemsDataSet == null)
				return;

			var userSettings = MainTabControl._currentUser.Settings;
			var windowSettings = userSettings.WindowSettings;
			windowSettings.MainWindow.FeaturesListViewHeight = mainSplitContainer.SplitterDistance;

			userSettings.FeaturesView.FilterEnabled = toggleFilterToolStripButton.Checked;
			userSettings.FeaturesView.IncludeArchived = toggleArchivedToolStripButton.Checked;
			userSettings.FeaturesView.DetailsTabIndex = featuresTabControl.SelectedIndex;

			SaveCurrentGridSettings(userSettings);
			// A null toolbar state leaves the previously stored hidden-button list in place.
			string[] toolbarState = featuresToolStrip.GetState();
			if (toolbarState != null)
				userSettings.FeaturesView.WindowsData.ToolbarHiddenButtons = toolbarState;
		}

		/// <summary>
		/// Rebuilds the list. While ApplyView runs it does nothing, because ApplyView ends with one
		/// full refresh of its own. Otherwise it resolves an open edit, stops the previous fill
		/// thread and clears the selection. It reloads data when asked or when none is loaded, then
		/// fills the list on a new background thread while the details pane is filled on the UI
		/// thread.
		/// </summary>
		public override void RefreshItemListView(bool hitDatabase, int selectedId) {
			if (_applyingView)
				return;

			// An open edit is saved or cancelled here, possibly after asking the user, before the
			// rows it belongs to are cleared.
			VerifyItemTabLeave();

			// clean up any running thread
			if (_listViewThread != null) {
				// Abort raises a ThreadAbortException in the fill thread. The loop then yields
				// until the thread reports Stopped, so two fill threads started here never run at
				// the same time.
				_listViewThread.Abort();
				while ((_listViewThread.ThreadState & ThreadState.Stopped) == 0)
					Utils.SwitchToThread();
				_listViewThread = null;
			}

			// Clearing the current feature raises the selection-changed event if a feature was
			// selected.
			SetCurrentFeature(null);

			// force a hit back to the database if there is no current dataset
			if (_itemsDataSet == null)
				hitDatabase = true;

			// get the latest data (if necessary)
			if (hitDatabase)
				RefreshItemsDataSet();
			
			// Listeners are told of the refresh before the rows are cleared.
			OnItemsListRefreshing();
			featuresListView.ClearItems();
			// With no data, the list stays empty and the menus, toolbar and details below are not
			// refreshed. The current feature was already cleared above.
			if (_itemsDataSet == null || _itemsDataSet.Tables.Count == 0) return;

			// Ids are read from the table's DefaultView, so the visible-id list follows that
			// view's current row filter and sort rather than the raw row order.
			_currentlyVisibleItemIds.Clear();
			_currentlyVisibleItemIds.AddRange(DataTools.GetListFromDataView<int>(_itemsDataSet.Tables[0].DefaultView, "FeatureId"));

			// The requested id is stored before the thread starts, so the fill code can read it.
			_selectedItemId = selectedId;
			_listViewThread = new Thread(FillItemsListView);
			// A GUID name keeps each fill thread distinct. Background status lets the process exit
			// while a fill is running, and copying both cultures makes text formatting in the
			// thread match the UI thread.
			_listViewThread.Name = Guid.NewGuid().ToString();
			_listViewThread.IsBackground = true;
			_listViewThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
			_listViewThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			_listViewThread.Start();
			// Repaints now, before the synchronous detail fill below takes the UI thread.
			Update();
			FillItemDetails();

			// The color coding, sort, edit, group-by, search, filter, grid settings and context
			// menus are built from loaded data, so they are rebuilt only after a database reload.
			// Color coding is skipped while a color-coding change is already in progress.
			if (hitDatabase) {
				if(!_changingColorCoding)
					FillColorCodingMenu();
				FillSortMenu();
				FillEditMenu();
				FillGroupByMenu();
				FillSearchCombo();
				RefreshItemFiltersMenu();
				RefreshGridSettingsMenu();
				FillContextMenu();
			}

			CheckSortMenuButtonItem(sortToolStripDropDownButton);
			RefreshItemToolbar();
			RefreshItemDetailButtons();
		}

		/// <summary>
		/// Calls the reload callback with the selected project, the archived flag, and the
		/// inactive-project and subproject visibility flags, in the delegate's parameter order.
		/// Nothing is returned; the list reads whatever _itemsDataSet holds afterwards.
		/// </summary>
		private void RefreshItemsDataSet() {
			if (_refreshItemsDataSetFunction != null)
				_refreshItemsDataSetFunction(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, MainTabControl._currentUser.Settings.FeaturesView.IncludeArchived, MainTabControl._currentUser.Settings.InactiveProjectsVisible, MainTabControl._currentUser.Settings.SubprojectItemsVisible);
		}
		
		/// <summary>
		/// Sets the enabled, visible and checked states of commands in three cases. One selected
		/// feature outside edit mode gets per-project permission checks. Several selected rows
		/// outside edit mode allow only bulk actions. No selection, or edit mode, turns nearly
		/// everything off. Print, export and New are set first from permissions, and print is
		/// turned off again in the last case.
		/// </summary>
		protected override void RefreshItemToolbar() {

			printToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasReportAccess("FeatureDetailsReport");
			exportToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_ExportGrid);
			newToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.Features_Create);
			newToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(MainTabControl._currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.Features_Create);
			// if we don't have a selected feature, we want to disable everything until we do have one.
			viewFeatureToolStripMenuItem.Enabled = false;
			viewFeatureToolStripButton.Enabled = false;
			workflowToolStripDropDownButton.Enabled = false;
			multiEditToolStripDropDownButton.Enabled = false;
			
			// The feature must be loaded as well, because the per-project checks below use its
			// ProjectId.
			if (featuresListView.SelectedItems.Count == 1 && _currentFeature != null && !_editItemMode) {
				editToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.FeaturesModify);
				// Delete needs the delete right in the feature's project and an unlocked item. The
				// same value is set on the toolbar button and the context menu item.
				deleteToolStripMenuItem.Enabled = deleteToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Features_Delete) && !IsSelectedItemLocked();
				// Workflow editing needs a workflow step (0 means none) and the edit-in-workflow
				// right. With a step, the button is on only when GetAllowedSteps returns more than
				// one step: a Count of 1 leaves it off, and 2 or more turns it on.
				if (_currentFeature.WorkflowStepId == 0 || !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.FeaturesEditInWorkflow)) {
					editWorkflowToolStripButton.Enabled = false;
				} else {
					// Each toolbar refresh creates new data-layer objects and loads the whole
					// workflow, so this runs on every selection change of a single row.
					var step = (new WorkflowSteps()).GetWorkflowStepById(_currentFeature.WorkflowStepId);
					if (step != null) {
						var workflow = (new Workflows()).GetEntireWorkflow(step.WorkflowId);
						var allowedSteps = Workflows.GetAllowedSteps(workflow, MainTabControl._currentUser, step);
						editWorkflowToolStripButton.Enabled = allowedSteps.Count > 1;
					} else {
						editWorkflowToolStripButton.Enabled = false;
					}
				}

				viewFeatureToolStripMenuItem.Enabled = true;
				viewFeatureToolStripButton.Enabled = true;
				voteToolStripMenuItem.Enabled = true;
				multiEditToolStripDropDownButton.Enabled = true;
				editToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.FeaturesModify);
				// Duplicating needs both the create right in the feature's project and the global
				// copy right.
				duplicateToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Features_Create) && MainTabControl._currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_Copy);
				showInPortalToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.FeaturesModify);
				showInPortalToolStripMenuItem.Checked = _currentFeature.PubliclyViewable;
				copyToToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_Copy);
				// Each copy target needs the global copy right plus the create right for that item
				// type in the feature's project. The move targets below need the feature delete
				// right plus the same create right.
				copyToDefectToolStripMenuItem.Enabled = copyToToolStripMenuItem.Enabled && MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Defects_Create);
				copyToTaskToolStripMenuItem.Enabled = copyToToolStripMenuItem.Enabled && MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Tasks_Create);	
				copyToIncidentToolStripMenuItem.Enabled = copyToToolStripMenuItem.Enabled && MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Incidents_Create);
				moveToToolStripMenuItem.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Features_Delete);
				moveToDefectToolStripMenuItem.Enabled = moveToToolStripMenuItem.Enabled && MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Defects_Create);
				moveToTaskToolStripMenuItem.Enabled = moveToToolStripMenuItem.Enabled && MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Tasks_Create);	
				moveToIncidentToolStripMenuItem.Enabled = moveToToolStripMenuItem.Enabled && MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Incidents_Create);
				// Targets whose main tab is hidden in global settings are hidden. The parent Copy
				// To and Move To menus are hidden only when all three tabs are hidden.
				copyToDefectToolStripMenuItem.Visible = moveToDefectToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowDefectsTab;
				copyToTaskToolStripMenuItem.Visible = moveToTaskToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowTasksTab;
				copyToIncidentToolStripMenuItem.Visible = moveToIncidentToolStripMenuItem.Visible = MainTabControl._gs.MainTabSettings.ShowIncidentsTab;
				copyToToolStripMenuItem.Visible = moveToToolStripMenuItem.Visible = (MainTabControl._gs.MainTabSettings.ShowDefectsTab || MainTabControl._gs.MainTabSettings.ShowTasksTab || MainTabControl._gs.MainTabSettings.ShowIncidentsTab);
				copyToClipboardToolStripMenuItem.Enabled = true;
				copyLinkToClipboardToolStripMenuItem.Enabled = true;
				copyPortalLinkToClipboardToolStripMenuItem.Enabled = true;
				// The hyperlinks menu and its toolbar twin are enabled only when the menu has
				// entries, so an empty list of links leaves both off.
				hyperlinksToolStripMenuItem.Enabled = hyperlinksToolStripMenuItem.DropDownItems.Count > 0;
				hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
				// The workflow menu is rebuilt only with the edit-in-workflow right. Its button
				// stays off if the rebuilt menu is empty. Email is not set in this branch, because
				// RefreshEmailMenu sets it whenever a feature becomes current.
				if (MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.FeaturesEditInWorkflow)) {
					RefreshItemsWorkflowMenu();
					workflowToolStripDropDownButton.Enabled = workflowToolStripDropDownButton.DropDownItems.Count > 0;
				}
			} else if (featuresListView.SelectedItems.Count > 0 && !_editItemMode) {
				editToolStripButton.Enabled = false;
				editWorkflowToolStripButton.Enabled = false;
				deleteToolStripMenuItem.Enabled = deleteToolStripButton.Enabled = MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(-1, SecuredProjectFeatures.Features_Delete);
				multiEditToolStripDropDownButton.Enabled = true;
				voteToolStripMenuItem.Enabled = true;
				editToolStripMenuItem.Enabled = false;
				emailToolStripMenuItem.Enabled = false;
				duplicateToolStripMenuItem.Enabled = false;
				showInPortalToolStripMenuItem.Enabled = false;
				showInPortalToolStripMenuItem.Checked = false;
				copyToToolStripMenuItem.Enabled = false;
				copyToDefectToolStripMenuItem.Enabled = false;
				copyToTaskToolStripMenuItem.Enabled = false;
				copyToIncidentToolStripMenuItem.Enabled = false;
				copyToClipboardToolStripMenuItem.Enabled = true;
				copyLinkToClipboardToolStripMenuItem.Enabled = false;
				copyPortalLinkToClipboardToolStripMenuItem.Enabled = false;
				moveToToolStripMenuItem.Enabled = false;
				moveToDefectToolStripMenuItem.Enabled = false;
				moveToTaskToolStripMenuItem.Enabled = false;
				moveToIncidentToolStripMenuItem.Enabled = false;
				hyperlinksToolStripMenuItem.Enabled = false;
				hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
			} else {
				editToolStripButton.Enabled = false;
				editWorkflowToolStripButton.Enabled = false;
				deleteToolStripMenuItem.Enabled = deleteToolStripButton.Enabled = false;
				multiEditToolStripDropDownButton.Enabled = false;
				voteToolStripMenuItem.Enabled = false;
				editToolStripMenuItem.Enabled = false;
				emailToolStripMenuItem.Enabled = false;
				duplicateToolStripMenuItem.Enabled = false;
				showInPortalToolStripMenuItem.Enabled = false;
				showInPortalToolStripMenuItem.Checked = false;
				printToolStripMenuItem.Enabled = false;
				copyToToolStripMenuItem.Enabled = false;
				copyToDefectToolStripMenuItem.Enabled = false;
				copyToTaskToolStripMenuItem.Enabled = false;
				copyToIncidentToolStripMenuItem.Enabled = false;
				copyToClipboardToolStripMenuItem.Enabled = false;
				copyLinkToClipboardToolStripMenuItem.Enabled = false;
				copyPortalLinkToClipboardToolStripMenuItem.Enabled = false;
				moveToToolStripMenuItem.Enabled = false;
				moveToDefectToolStripMenuItem.Enabled = false;
				moveToTaskToolStripMenuItem.Enabled = false;
				moveToIncidentToolStripMenuItem.Enabled = false;
				hyperlinksToolStripMenuItem.Enabled = false;
				hyperlinksToolStripDropDownButton.Enabled = hyperlinksToolStripMenuItem.Enabled;
			}
			// Clear search is enabled only for non-blank search text. For example, "  " trims to
			// empty, so the button stays off.
			clearSearchToolStripButton.Enabled = !String.IsNullOrEmpty(searchForToolStripComboBox.Text.Trim());
			// The context menu's filter toggle mirrors the toolbar button's checked state.
			toggleFilterToolStripMenuItem.Checked = toggleFilterToolStripButton.Checked;
		}

		/// <summary>
		/// The base class builds the status text; loading selects its loading variant.
		/// </summary>
		protected override void RefreshItemsStatusBar(bool loading) {
			featuresStatusBarPanel.Text = StatusBarText(ItemTypes.Feature, loading);
		}

		/// <summary>
		/// Rebuilds the reports drop-down from the given reports table. It is cleared first, so
		/// with no user it ends up empty. Only active feature reports are listed, sorted by name.
		/// Each one appears when the user may access all feature reports or that particular report.
		/// </summary>
		public void RefreshFeaturesReportsMenu(DataSet ds) {
			Utils.ClearToolStripItemCollection(reportsToolStripDropDownButton.DropDownItems);
			if (MainTabControl._currentUser == null)
				return;

			// Filter expression built from the enum's integer value. For a value of 2 it reads
			// "ReportType = 2 And IsActive = 1".
			DataRow[] reportsRows = ds.Tables[0].Select("ReportType = " + ((int) Report.ReportTypes.Feature).ToString() + " And IsActive = 1", "Name");
			if (reportsRows == null || reportsRows.Length == 0)
				return;

			bool allReportsAccess = MainTabControl._currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.Reports.PrivilegeFromReportType(Report.ReportTypes.Feature));
			foreach (DataRow dr in reportsRows) {
				if (allReportsAccess || MainTabControl._currentUser.Permissions.HasReportAccess((int) dr["ReportId"])) {
					var tsmi = new ToolStripMenuItem(dr["Name"].ToString());
					// The Tag holds the report shortcut id, not the report id;
					// printReportMenu_Activate reads it back as an int.
					tsmi.Tag = (int) dr["ReportShortcutId"];
					tsmi.Click += printReportMenu_Activate;
					reportsToolStripDropDownButton.DropDownItems.Add(tsmi);
				}
			}
		}

		/// <summary>
		/// Dispatches toolbar clicks by the item's Tag string. Items with no Tag are ignored, and
		/// Tags not listed here, such as "MultiEdit", "PrintPreview" and "Refresh", do nothing in
		/// this handler.
		/// </summary>
		private void featuresToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if (e.ClickedItem.Tag == null)
				return;
			switch (e.ClickedItem.Tag.ToString()) {
				case "Add":
					AddItem();
					break;
				case "View":
					ViewItem();
					break;
				case "Edit":
					// Edit passes true and EditWorkflow passes false to the same base method. The
					// no-argument overload below chooses between them.
					EditSelectedItem(true);
					break;
				case "EditWorkflow":
					EditSelectedItem(false);
					break;
				case "Delete":
					DeleteSelectedItem();
					break;
				case "FilterToggle":
					ToggleFilter();
					break;
				case "ArchivedToggle":
					ToggleArchived();
					break;
				case "Search":
					SetItemSearch();
					break;
				case "SearchClear":
					ClearSearchCombo();
					break;
				case "Export":
					ExportFeatures();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Only the button part of the split button refreshes. Its drop-down part is not handled
		/// here.
		/// </summary>
		private void refreshToolStripSplitButton_ButtonClick(object sender, EventArgs e) {
			ToolStripRefresh();
		}

		/// <summary>
		/// The only place where the selected feature changes. For a non-null feature it marks text
		/// tabs that have content, redraws the tab strip and relabels the email menu. The
		/// selection-changed event is raised only when the new value compares unequal to the old
		/// one, so setting the same feature twice raises it once.
		/// </summary>
		private void SetCurrentFeature(Feature newFeature) {
			var changed = _currentFeature != newFeature;
			_currentFeature = newFeature;

			if (_currentFeature != null) {
				// A non-null Tag marks a tab as having content. Text longer than 50 characters
				// counts as content without converting the HTML. Shorter text counts only if some
				// text is left after conversion. Example: "<p>&nbsp;</p>" is 13 characters and
				// converts to whitespace, so the tab is left unmarked.
				featureDescriptionTabPage.Tag = (_currentFeature.Description.Length > 0 &&
											(_currentFeature.Description.Length > 50 || TextHelper.ConvertHtmlToText(_currentFeature.Description).Trim().Length > 0)) ? new object() : null;
				featureNotesTabPage.Tag = (_currentFeature.Notes.Length > 0 &&
										   (_currentFeature.Notes.Length > 50 || TextHelper.ConvertHtmlToText(_currentFeature.Notes).Trim().Length > 0)) ? new object() : null;
				// Custom text fields follow the same content rule as Description and Notes,
				// applied to the field's value as a string.
				string s;
				foreach (var textTabPage in _customTextTabPages.Keys) {
					s = _currentFeature.GetValueByTableFieldName(textTabPage.TableFieldName).ToString();
					textTabPage.TabPage.Tag = (s.Length > 0 && (
						s.Length > 50 || TextHelper.ConvertHtmlToText(s).Trim().Length > 0)) ? new object() : null;
				}

				// Redraws the tab headers so the new Tag markings show.
				featuresTabControl.Refresh();
				// The email menu depends on the contacts of the feature that just became current.
				RefreshEmailMenu();
			}

			if (changed)
				OnSelectedItemChanged();
		}

		/// <summary>
		/// Looks up the assignee, reporter and customer contact of the current feature and labels
		/// each email item with its address or with a no-address text. Ids of 0 or less skip the
		/// lookup. The parent Email menu is enabled when at least one address was found. It needs a
		/// non-null current feature, and SetCurrentFeature calls it only then.
		/// </summary>
		private void RefreshEmailMenu() {
			var users = new Users();
			User user;
			CustomerContact customer;
			var somethingToEmail = false;

			string tag = null;
			if (_currentFeature.AssignedToId > 0)
				if ((user = users.GetByUserId(null, _currentFeature.AssignedToId, false)) != null)
					tag = user.Email;
			// The call comes before the "||", so it is never short-circuited. Every item is
			// relabelled even after an earlier one has found an address.
			somethingToEmail = SetEmailMenuItem(emailAssignedToToolStripMenuItem, _rm.GetString("featuresControl_Context_EmailAssignedTo"), tag) || somethingToEmail;

			tag = null;
			if (_currentFeature.ReportedById > 0)
				if ((user = users.GetByUserId(null, _currentFeature.ReportedById, false)) != null)
					tag = user.Email;
			somethingToEmail = SetEmailMenuItem(emailRequestedByToolStripMenuItem, _rm.GetString("featuresControl_Context_EmailRequestedBy"), tag) || somethingToEmail;

			tag = null;
			if (_currentFeature.ReportedByCustomerContactId > 0)
				if ((customer = new CustomerContacts().GetByCustomerContactId(_currentFeature.ReportedByCustomerContactId)) != null)
					tag = customer.Email;
			somethingToEmail = SetEmailMenuItem(emailCustomerToolStripMenuItem, _rm.GetString("featuresControl_Context_EmailCustomer"), tag) || somethingToEmail;

			// set the email menu active flag depending on if there are any email addresses found
			emailToolStripMenuItem.Enabled = somethingToEmail;
		}

		/// <summary>
		/// Shows "label: address" and enables the item when the address is non-null and non-empty.
		/// Otherwise it shows the label with the no-address resource text and disables the item.
		/// Returns the new Enabled value, so the callers can OR the results together.
		/// </summary>
		private bool SetEmailMenuItem(ToolStripMenuItem tsmi, string text, string tag) {
			if (tag != null && tag != String.Empty) {
				tsmi.Text = String.Format("{0}: {1}", text, tag);
				return tsmi.Enabled = true;
			} else {
				tsmi.Text = String.Format("{0}: {1}", text, _rm.GetString("sendEmail_NoAddress"));
				return tsmi.Enabled = false;
			}
		}

		/// <summary>
		/// Prefers workflow editing when its button is enabled, then plain editing; with both off,
		/// nothing happens. It relies on the button states, so RefreshItemToolbar must have run for
		/// the current selection. The Return key in the list calls this.
		/// </summary>
		public override void EditSelectedItem() {
			if (editWorkflowToolStripButton.Enabled)
				EditSelectedItem(false);
			else if (editToolStripButton.Enabled)
				EditSelectedItem(true);
		}

		/// <summary>
		/// Copy without move, which needs the global copy right rather than the feature delete
		/// right.
		/// </summary>
		public bool CopyFeatureToDefect() {
			return CopyFeatureToDefect(false);
		}

		/// <summary>
		/// Returns false without acting unless one feature is selected and the user has the defect
		/// create right, plus the feature delete right for a move or the global copy right for a
		/// copy. A move takes an item lock first, and the finally block releases it even if the
		/// copy throws. Returns true once the copy was attempted, including when a null result led
		/// to an error message; the move handlers refresh the list on true.
		/// </summary>
		public bool CopyFeatureToDefect(bool move) {
			if (featuresListView.SelectedItems.Count != 1 || _currentFeature == null || !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Defects_Create) || (move && !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Features_Delete)) || (!move && !MainTabControl._currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_Copy)))
				return false;

			int lockId;
			if (move) {
				string lockOwner;
				// AcquireLock returns 0 on failure and reports the current owner when known. The
				// message names that owner, or falls back to a generic text.
				lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true, out lockOwner);
				if (lockId == 0) {
					var msg = !String.IsNullOrEmpty(lockOwner)
						? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
						: _rm.GetString("lockManager_LockFailed_Message");

					MessageBox.Show(msg, _rm.GetString("lockManager_LockFailed_Header"));
					return false;
				}
			} else {
				// A plain copy takes no lock, so 0 here is never passed to ReleaseLock.
				lockId = 0;
			}

			Defect defect;
			try {
				// The confirmation asks about "move" or "copy" to match the mode, and its answer
				// becomes CopyToDefect's last argument. The call runs while the move lock is held.
				defect = _currentFeature.CopyToDefect(MainTabControl._currentUser, move, MainTabControl._gs,
												ConfirmActionOnParentWithSubItems(_currentFeature, move ? "move" : "copy"));
			} finally {
				if(move)
					_lockManager.ReleaseLock(lockId);
			}
			// A null result is reported with the sub-item lock failure message; the method still
			// returns true.
			if (defect != null)
				OnItemCopiedToDefect(defect);
			else
				MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"), _rm.GetString("lockManager_LockFailed_Header"));
			return true;
		}

		/// <summary>
		/// Copy without move. It follows CopyFeatureToDefect.
		/// </summary>
		public bool CopyFeatureToTask() {
			return CopyFeatureToTask(false);
		}

		/// <summary>
		/// Same checks, lock handling and result reporting as CopyFeatureToDefect, with the task
		/// create right in place of the defect create right.
		/// </summary>
		public bool CopyFeatureToTask(bool move) {
			if (featuresListView.SelectedItems.Count != 1 || _currentFeature == null || !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Tasks_Create) || (move && !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Features_Delete)) || (!move && !MainTabControl._currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_Copy)))
				return false;

			int lockId;
			if (move) {
				string lockOwner;
				lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true, out lockOwner);
				if (lockId == 0) {
					var msg = !String.IsNullOrEmpty(lockOwner)
						? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
						: _rm.GetString("lockManager_LockFailed_Message");

					MessageBox.Show(msg, _rm.GetString("lockManager_LockFailed_Header"));
					return false;
				}
			} else {
				lockId = 0;
			}

			Task task;
			try {
				task = _currentFeature.CopyToTask(MainTabControl._currentUser, move, MainTabControl._gs, ConfirmActionOnParentWithSubItems(_currentFeature, move ? "move" : "copy"));
			} finally {
				if (move)
					_lockManager.ReleaseLock(lockId);
			}
			if (task != null)
				OnItemCopiedToTask(task);
			else
				MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"), _rm.GetString("lockManager_LockFailed_Header"));
			return true;
		}

		/// <summary>
		/// Copy without move. It follows CopyFeatureToDefect.
		/// </summary>
		public bool CopyFeatureToIncident() {
			return CopyFeatureToIncident(false);
		}

		/// <summary>
		/// Same checks, lock handling and result reporting as CopyFeatureToDefect, with the
		/// incident create right in place of the defect create right.
		/// </summary>
		public bool CopyFeatureToIncident(bool move) {
			if (featuresListView.SelectedItems.Count != 1 || _currentFeature == null || !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Incidents_Create) || (move && !MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.Features_Delete)) || (!move && !MainTabControl._currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Features_Copy)))
				return false;

			int lockId;
			if (move) {
				string lockOwner;
				lockId = _lockManager.AcquireLock(_currentItem.ItemId, _currentItem.LockType, MainTabControl._currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, MainTabControl._gs.LockTimeout, true, out lockOwner);
				if (lockId == 0) {
					var msg = !String.IsNullOrEmpty(lockOwner)
						? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
						: _rm.GetString("lockManager_LockFailed_Message");

					MessageBox.Show(msg, _rm.GetString("lockManager_LockFailed_Header"));
					return false;
				}
			} else {
				lockId = 0;
			}

			Incident incident;
			try {
				incident = _currentFeature.CopyToIncident(MainTabControl._currentUser, move, MainTabControl._gs, ConfirmActionOnParentWithSubItems(_currentFeature, move ? "move" : "copy"));
			} finally {
				if (move)
					_lockManager.ReleaseLock(lockId);
			}
			if (incident != null)
				OnItemCopiedToIncident(incident);
			else
				MessageBox.Show(_rm.GetString("lockManager_LockFailed_Subitem_Message"), _rm.GetString("lockManager_LockFailed_Header"));
			return true;
		}

		/// <summary>
		/// Prints the selected rows with the feature report whose class is FeatureDetailsReport. It
		/// returns silently when nothing is selected or that report is missing. A user without
		/// access to that report gets a message instead.
		/// </summary>
		public void PrintFeatures() {
			if (featuresListView.SelectedItems.Count == 0)
				return;

			int reportId;
			// The report table is disposed once the report id has been read from its first
			// matching row.
			using (var reportSchema = new Telrino.OnTime.DataLayer.Reports().GetByReportType(Report.ReportTypes.Feature)) {
				if (reportSchema == null || reportSchema.Tables.Count == 0)
					return;
				DataRow[] rows = reportSchema.Tables[0].Select("ReportClass = 'FeatureDetailsReport'");
				if (rows == null || rows.Length == 0)
					return;
				reportId = (int)rows[0]["ReportId"];
			}
			if (!MainTabControl._currentUser.Permissions.HasReportAccess(reportId)) {
				MessageBox.Show(_rm.GetString("featuresControl_Error_PermissionDeniedMessage"), _rm.GetString("featuresControl_Error_PermissionDenied"));
				return;
			}

			Cursor = Cursors.WaitCursor;
			try {
				// Builds a SQL IN list from the rows' Tag ids. For example, ids 4, 17 and 9 give
				// "Features.FeatureId IN (4,17,9)". The capacity of seven characters per row is
				// only an initial size hint; the builder grows as needed.
				var sqlParameters = new StringBuilder("Features.FeatureId IN (", featuresListView.SelectedItems.Count * 7);
				var delimiter = String.Empty;
				foreach (ListViewItem lvi in featuresListView.SelectedItems) {
					sqlParameters.Append(delimiter);
					sqlParameters.Append(lvi.Tag.ToString());
					delimiter = ",";
				}
				sqlParameters.Append(')');

				// The viewer runs with the current user and receives the IN list as its filter
				// text.
				var viewer = new Telrino.OnTime.Reports.Designer.ReportViewer() { CurrentUser = MainTabControl._currentUser };
				viewer.ShowReport(reportId, sqlParameters.ToString());
			} finally {
				// The wait cursor is restored even if the report throws.
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Exports feature rows to a CSV file. It loads the control first if no user is set, asks
		/// for a file name, picks the page type from the selected tree tab, and fetches the rows
		/// for that page. It then writes them with the user's export column settings. Cancelling
		/// the dialog ends the method before any data is fetched.
		/// </summary>
		public void ExportFeatures() {
			if (MainTabControl._currentUser == null)
				LoadControl();

			var fileName = String.Empty;
			saveFileDialog.CheckPathExists = true;
			// The suggested file name is the plural feature label from global settings plus
			// ".csv".
			saveFileDialog.FileName = MainTabControl._gs.FeaturePluralString + ".csv";
			saveFileDialog.DefaultExt = "csv";
			saveFileDialog.InitialDirectory = Application.ExecutablePath;
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.Filter = _rm.GetString("featuresControl_ExportDialogFilter");
			saveFileDialog.Title = Utils.GetResourceString(_rm, "featuresControl_ExportDialog", MainTabControl._gs.ItemTypeReplacementStrings);
			if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
				return;

			fileName = saveFileDialog.FileName;
			// The project node is the default. The customer tab uses AllCustomers when no customer
			// is selected (id 0), release and work group tabs map to their own node types, and any
			// other tab keeps the project node.
			var treeViewNode = PageIdType.ProjectNode;
			switch (MainTabControl._currentUser.Settings.UserView.SelectedTreeViewTab) {
				case UserSettings.TreeViewTabs.Customers:
					treeViewNode = PageIdType.CustomerNode;
					if (MainTabControl._currentUser.Settings.UserView.SelectedCustomerId == 0)
						treeViewNode = PageIdType.AllCustomers;
					break;
				case UserSettings.TreeViewTabs.Releases:
					treeViewNode = PageIdType.ReleaseNode;
					break;
				case UserSettings.TreeViewTabs.WorkGroups:
					treeViewNode = PageIdType.WorkGroupsNode;
					break;
			}
			Cursor = Cursors.WaitCursor;
			try {
				// The fetched data set is disposed after export. A null or empty result exports
				// nothing and shows no message.
				using (var ds = new Features().GetPage(treeViewNode, 0, 0, MainTabControl._currentUser, true))
					if (ds != null && ds.Tables.Count > 0) {
						var gridSettings = new FeatureExportSettings();
						gridSettings.SetSettings(MainTabControl._currentUser.Settings.FeaturesExportSettings);
						// The confirmation appears only when ExportDataView reports success.
						if (
							UIUtils.ExportDataView(ds.Tables[0].DefaultView, gridSettings.ColumnSettings, _rm, fileName,
													MainTabControl._currentUser.Settings.ExportHtmlDetails))
							MessageBox.Show(Utils.GetResourceString(_rm, "featuresControl_Message_ExportMessage", MainTabControl._gs.ItemTypeReplacementStrings), _rm.GetString("featuresControl_Message_Export"));
					}
			} finally {
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Refreshes the toolbar when the item that changed is the single selected row. Changes to
		/// other item types are ignored. With zero or several rows selected the id is set to -1,
		/// which is meant to match neither the new nor the old id.
		/// </summary>
		protected override void AddEditItemForm_ItemChanged(object sender, ItemUpdatedEventArgs ea) {
			if (ea.ItemType != _currentItemType)
				return;

			var selectedItemId = _itemsListView.SelectedItems.Count == 1 ? (int)_itemsListView.SelectedItems[0].Tag : -1;

			if (selectedItemId == ea.NewId || selectedItemId == ea.OldId)
				RefreshItemToolbar();
		}

		#region Context menu
		/// <summary>
		/// Runs the report shortcut whose id RefreshFeaturesReportsMenu stored in the clicked
		/// item's Tag. A null parameter result from GetReportParameters ends the action without
		/// showing anything.
		/// </summary>
		private void printReportMenu_Activate(object sender, EventArgs e) {
			var tsmi = sender as ToolStripMenuItem;
			if (tsmi == null || tsmi.Tag == null)
				return;
			var reportShortcutId = (int) tsmi.Tag;
			var parameters = Telrino.OnTime.Reports.Designer.ReportViewer.GetReportParameters(reportShortcutId);
			if (parameters == null)
				return;

			Cursor = Cursors.WaitCursor;
			try {
				// The fetched parameter text is handed to the viewer together with the current
				// user before the shortcut is shown.
				var viewer = new Telrino.OnTime.Reports.Designer.ReportViewer {CurrentUser = MainTabControl._currentUser, ParametersSql = parameters};
				viewer.ShowReportShortcut(reportShortcutId);
			} finally {
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the selected rows of the list. It is enabled for any non-empty selection.
		/// </summary>
		private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
			UIUtils.CopyItemsToClipboard(_itemsListView);
		}

		/// <summary>
		/// The two link commands below are enabled only for a single selected feature.
		/// </summary>
		private void copyLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
			CopyItemLinkToClipboard();
		}

		private void copyPortalLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e) {
			CopyItemPortalLinkToClipboard();
		}

		private void copyWinLinkToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopyWinItemLinkToClipboard();
		}

		/// <summary>
		/// Opens the base filter editor. Toggling the filter goes through the same base method as
		/// the toolbar button.
		/// </summary>
		private void editFiltersToolStripMenuItem_Click(object sender, EventArgs e) {
			EditItemFilters();
		}

		private void toggleFilterToolStripMenuItem_Click(object sender, EventArgs e) {
			ToggleFilter();
		}
		#endregion

		#region Search
		/// <summary>
		/// Enter ('\r') runs the search and is marked handled, so the combo does not process the
		/// key further.
		/// </summary>
		private void searchForToolStripComboBox_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == '\r') {
				e.Handled = true;
				SetItemSearch();
			}
		}

		/// <summary>
		/// Picking an entry from the search box's list searches immediately, without Enter.
		/// </summary>
		private void searchForToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			SetItemSearch();
		}

		/// <summary>
		/// Moves keyboard focus to the search text box.
		/// </summary>
		public void JumpToSearchBox() {
			searchForToolStripComboBox.Focus();
		}
		#endregion

		/// <summary>
		/// Opens the filters drop-down as if it had been clicked.
		/// </summary>
		public void JumpToFilter() {
			filtersToolStripDropDownButton.ShowDropDown();
		}

		private void newToolStripMenuItem_Click(object sender, EventArgs e) {
			AddItem();
		}

		private void viewFeatureToolStripMenuItem_Click(object sender, EventArgs e) {
			ViewItem();
		}

		/// <summary>
		/// The context menu edits without workflow; the workflow choice happens only through the
		/// toolbar or EditSelectedItem().
		/// </summary>
		private void editToolStripMenuItem_Click(object sender, EventArgs e) {
			EditSelectedItem(true);
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			DeleteSelectedItem();
		}

		private void duplicateToolStripMenuItem_Click(object sender, EventArgs e) {
			DuplicateItem();
		}

		/// <summary>
		/// Copy commands leave the feature in place, so the list is not refreshed here.
		/// </summary>
		private void copyToDefectToolStripMenuItem_Click(object sender, EventArgs e) {
			CopyFeatureToDefect();
		}

		private void copyToTaskToolStripMenuItem_Click(object sender, EventArgs e) {
			CopyFeatureToTask();
		}

		private void copyToIncidentToolStripMenuItem_Click(object sender, EventArgs e) {
			CopyFeatureToIncident();
		}

		/// <summary>
		/// After a move the feature changes type, so the list is reloaded from the database, but
		/// only when the move method returned true.
		/// </summary>
		private void moveToDefectToolStripMenuItem_Click(object sender, EventArgs e) {
			if (CopyFeatureToDefect(true))
				RefreshItemListView(true);
		}

		private void moveToTaskToolStripMenuItem_Click(object sender, EventArgs e) {
			if (CopyFeatureToTask(true))
				RefreshItemListView(true);
		}

		private void moveToIncidentToolStripMenuItem_Click(object sender, EventArgs e) {
			if (CopyFeatureToIncident(true))
				RefreshItemListView(true);
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e) {
			PrintFeatures();
		}

		private void showInPortalToolStripMenuItem_Click(object sender, EventArgs e) {
			ShowItemInPortal();
		}

		/// <summary>
		/// The three email items map to contact kinds, and EmailFeatureContact resolves each to an
		/// address.
		/// </summary>
		private void emailAssignedToToolStripMenuItem_Click(object sender, EventArgs e) {
			EmailFeatureContact(FeatureContacts.Assignee);
		}

		private void emailRequestedByToolStripMenuItem_Click(object sender, EventArgs e) {
			EmailFeatureContact(FeatureContacts.Reporter);
		}

		private void emailCustomerToolStripMenuItem_Click(object sender, EventArgs e) {
			EmailFeatureContact(FeatureContacts.Customer);
		}

		/// <summary>
		/// Sends mail to one contact of the single selected feature. Each branch returns silently
		/// when the contact id is 0 or the record is not found, and an empty or null address also
		/// ends without sending.
		/// </summary>
		private void EmailFeatureContact(FeatureContacts contact) {
			if (featuresListView.SelectedItems.Count != 1)
				return;

			var users = new Users();
			User user;
			string address = null;
			switch (contact) {
				case FeatureContacts.Customer:
					if (_currentFeature.ReportedByCustomerContactId == 0)
						return;

					var customer = new CustomerContacts().GetByCustomerContactId(_currentFeature.ReportedByCustomerContactId);
					if (customer == null)
						return;

					address = customer.Email;
					break;
				case FeatureContacts.Assignee:
					if (_currentFeature.AssignedToId == 0)
						return;

					if ((user = users.GetByUserId(_currentFeature.AssignedToId, false)) == null)
						return;

					address = user.Email;
					break;
				case FeatureContacts.Reporter:
					if (_currentFeature.ReportedById == 0)
						return;

					if ((user = users.GetByUserId(_currentFeature.ReportedById, false)) == null)
						return;
					address = user.Email;
					break;
			}

			if (String.IsNullOrEmpty(address))
				return;

			SendEmail(address);
		}

		/// <summary>
		/// The change is recorded in _selectionChanged first, so it is noted even when the refresh
		/// below is skipped. With three or more rows selected the details and toolbar are not
		/// refreshed. For example, growing a selection from 2 to 5 rows keeps the multi-selection
		/// state computed at 2.
		/// </summary>
		private void featuresListView_SelectedIndexChanged(object sender, EventArgs e) {
			_selectionChanged = true;

			if (featuresListView.SelectedItems.Count >= 3)
				return;

			VerifyItemTabLeave();
			FillItemDetails();
			RefreshItemToolbar();
			RefreshItemDetailButtons(false);
		}

		/// <summary>
		/// Delete deletes the selection, Return edits, and Ctrl+A selects every row; other keys are
		/// ignored.
		/// </summary>
		private void featuresListView_KeyDown(object sender, KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Delete:
					DeleteSelectedItem();
					break;
				case Keys.Return:
					EditSelectedItem();
					break;
				case Keys.A:
					if (e.Control)
						SelectAllItems();
					break;
			}
		}

		/// <summary>
		/// With one row selected it reloads the feature from the data layer by the row's id, makes
		/// it current and fills the Description, Notes, custom text and comment tabs. Otherwise it
		/// clears and disables them. If the feature no longer exists, a message is shown and the
		/// list is reloaded from the database. The remaining tabs are refreshed in both cases.
		/// </summary>
		protected override void FillItemDetails() {
			if (featuresListView.SelectedItems.Count == 1) {
				// The feature is loaded from the data layer, so the details show stored values
				// rather than the grid's cached row.
				Feature feature = (Feature) _ontimeItems.GetByItemId((int) featuresListView.SelectedItems[0].Tag, MainTabControl._currentUser.UserId, UserTypes.Standard);
				if (feature == null) {
					MessageBox.Show(_rm.GetString("itemDeleted_Error").Replace("{ITEMTYPE}", MainTabControl._gs.GetItemReplacementString(_currentItemType, false)), _rm.GetString("itemDeleted_Error_Header"), MessageBoxButtons.OK);
					RefreshItemListView(true);
					return;
				}

				SetCurrentFeature(feature);
				// Bodies pass through GetAttachmentsBody with the local request handler's port
				// before display. SaveItemEdit stores edited text back through SaveWinBody.
				featureDescriptionHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentFeature.Description, LocalRequestHandler.Port);
				EnableTabPage("Description", featureDescriptionHtmlTextEditControl);
				featureNotesHtmlTextEditControl.Text = DataTools.GetAttachmentsBody(_currentFeature.Notes, LocalRequestHandler.Port);
				EnableTabPage("Notes", featureNotesHtmlTextEditControl);
				foreach (var textTabPage in _customTextTabPages.Keys) {
					_customTextTabPages[textTabPage].Text = DataTools.GetAttachmentsBody(_currentFeature.GetValueByTableFieldName(textTabPage.TableFieldName).ToString(), LocalRequestHandler.Port);
					EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
				}

				// The built-in Comments tab and each custom comment tab are refreshed with the
				// field id looked up by name.
				var currentFieldId = GetFieldIdByName("Comments");
				RefreshItemComments(featuresCommentsTabPage, commentsControl, currentFieldId);
				EnableTabPage("Comment", commentsControl);

				foreach (var commentTabPage in _customCommentTabPages.Keys) {
					currentFieldId = GetFieldIdByName(commentTabPage.TableFieldName);
					RefreshItemComments(commentTabPage.TabPage, _customCommentTabPages[commentTabPage], currentFieldId);
					EnableTabPage(commentTabPage.TableFieldName, _customCommentTabPages[commentTabPage]);
				}
			} else {
				// Nothing or several rows selected: all text editors are cleared and disabled, and
				// the tabs' content markers are removed.
				SetCurrentFeature(null);
				featureDescriptionHtmlTextEditControl.Text = String.Empty;
				featureDescriptionHtmlTextEditControl.SetEnabled(false);
				featureNotesHtmlTextEditControl.Text = String.Empty;
				featureNotesHtmlTextEditControl.SetEnabled(false);
				featureDescriptionTabPage.Tag = null;
				featureNotesTabPage.Tag = null;
				foreach (var textTabPage in _customTextTabPages.Keys)
				{
					_customTextTabPages[textTabPage].Text = String.Empty;
					_customTextTabPages[textTabPage].SetEnabled(false);
					textTabPage.TabPage.Tag = null;
				}

				// Comment tabs are refreshed here as well, now with no current feature.
				var currentFieldId = GetFieldIdByName("Comments");
				RefreshItemComments(featuresCommentsTabPage, commentsControl, currentFieldId);
				foreach (var commentTabPage in _customCommentTabPages.Keys) {
					currentFieldId = GetFieldIdByName(commentTabPage.TableFieldName);
					RefreshItemComments(commentTabPage.TabPage, _customCommentTabPages[commentTabPage], currentFieldId);
				}
			}

			// These tab refreshes run for any selection, so each must handle the case of no
			// current item.
			RefreshItemHistoryTab();
			RefreshItemNotificationListTab();
			RefreshItemRelatedItemsTab();
			RefreshItemAttachments();
			RefreshItemWorkLogTab();
			RefreshItemEmailsTab();
			RefreshItemSCMLinkTab();
			RefreshItemAlertsTab();
			// Redraws the tab headers after the content markers above have changed.
			featuresTabControl.Refresh();
		}

		/// <summary>
		/// Resets every rich-text editor to read-only, with the current user, HTML mode, stamp
		/// position and local attachment port. For a single selection with modify rights it then
		/// re-enables the tabs, ties the editors to the feature id and enters edit mode when
		/// _editItemMode is set. It reads _currentFeature whenever exactly one row is selected, so
		/// that feature must be loaded by then.
		/// </summary>
		protected override void RefreshItemDetailButtons(bool refreshToolbar) {
			// refresh settings
			MainTabControl._gs.GetStampText(MainTabControl._currentUser);
			featureDescriptionHtmlTextEditControl.UseHtml = MainTabControl._gs.UseHTMLDetailFields;
			featureDescriptionHtmlTextEditControl.CurrentUser = MainTabControl._currentUser;
			featureDescriptionHtmlTextEditControl.SetEnabled(false);
			featureDescriptionHtmlTextEditControl.StampAtBottom = MainTabControl._gs.StampAtBottom;
			featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.AttachmentSourceType = AttachmentSourceTypes.Item;
			featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
			featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;
			featureNotesHtmlTextEditControl.UseHtml = MainTabControl._gs.UseHTMLDetailFields;
			featureNotesHtmlTextEditControl.CurrentUser = MainTabControl._currentUser;
			featureNotesHtmlTextEditControl.SetEnabled(false);
			featureNotesHtmlTextEditControl.StampAtBottom = MainTabControl._gs.StampAtBottom;
			featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.AttachmentSourceType = AttachmentSourceTypes.Item;
			featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
			featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;
			foreach (var textTabPage in _customTextTabPages.Keys) {
				_customTextTabPages[textTabPage].UseHtml = MainTabControl._gs.UseHTMLDetailFields;
				_customTextTabPages[textTabPage].CurrentUser = MainTabControl._currentUser;
				_customTextTabPages[textTabPage].SetEnabled(false);
				_customTextTabPages[textTabPage].StampAtBottom = MainTabControl._gs.StampAtBottom;
				_customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.AttachmentSourceType = AttachmentSourceTypes.Item;
				_customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.CurrentUser = MainTabControl._currentUser;
				_customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.Port = LocalRequestHandler.Port;
			}

			// Without modify rights the editors stay disabled from the reset above, but the
			// toolbar refresh and selection event below still run.
			if (featuresListView.SelectedItems.Count == 1) {
				if (MainTabControl._currentUser.Permissions.HasProjectFeatureAccess(_currentFeature.ProjectId, SecuredProjectFeatures.FeaturesModify)) {
					EnableTabPage("Description", featureDescriptionHtmlTextEditControl);
					EnableTabPage("Notes", featureNotesHtmlTextEditControl);
					featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentFeature.FeatureId;
					featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Feature;
					featureDescriptionHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
					featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentFeature.FeatureId;
					featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Feature;
					featureNotesHtmlTextEditControl.axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
					foreach (var textTabPage in _customTextTabPages.Keys) {
						EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
						_customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.CurrentItemId = _currentFeature.FeatureId;
						_customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.CurrentItemType = ItemTypes.Feature;
						_customTextTabPages[textTabPage].axoHTMLEdit.htmlEditorControl.ShowResponseTemplates = true;
					}

					foreach (var commentTabPage in _customCommentTabPages.Keys) {
						EnableTabPage(commentTabPage.TableFieldName, _customCommentTabPages[commentTabPage]);
					}

					// _lockFailedValidation is passed into edit mode, so the editors receive the
					// lock state.
					if (_editItemMode) {
						featureDescriptionHtmlTextEditControl.SetEditMode(true, _lockFailedValidation);
						featureDescriptionHtmlTextEditControl.SetCaret();
						featureNotesHtmlTextEditControl.SetEditMode(true, _lockFailedValidation);
						featureNotesHtmlTextEditControl.SetCaret();
						foreach (var textTabPage in _customTextTabPages.Keys) {
							_customTextTabPages[textTabPage].SetEditMode(true, _lockFailedValidation);
							_customTextTabPages[textTabPage].SetCaret();
						}
					} else {
						featureDescriptionHtmlTextEditControl.SetEditMode(false, false);
						featureNotesHtmlTextEditControl.SetEditMode(false, false);
						foreach (var textTabPage in _customTextTabPages.Keys)
							_customTextTabPages[textTabPage].SetEditMode(false, false);
					}
				}

				// The toolbar is refreshed only when the caller asks.
				// featuresListView_SelectedIndexChanged passes false because it has just refreshed
				// it.
				if (refreshToolbar)
					RefreshItemToolbar();

				OnSelectedItemChanged();
			}
		}

		/// <summary>
		/// Acts only in edit mode. It checks the item lock against the item's LastUpdated before
		/// writing. If the lock is lost, it stays in edit mode, sets _lockFailedValidation and
		/// names the owner, so the next VerifyItemTabLeave cancels without asking. On success it
		/// writes the bodies, updates the item as a manual change and releases the lock. The
		/// finally block refreshes the detail buttons on every path.
		/// </summary>
		protected override void SaveItemEdit() {
			if (!_editItemMode)
				return;

			try {
				if (_currentFeature != null) {
					// The lock timer is stopped before validation and is not restarted in this
					// method.
					_lockTimer.Stop();

					int lockId;
					string lockOwner;
					if (
						!_lockManager.ValidateLock(_lockId, _currentItem.ItemId, _lockType,
													MainTabControl._currentUser.UserId, UserTypes.Standard,
													ApplicationCheck.LockSessionId,
													MainTabControl._gs.LockTimeout, _currentItem.LastUpdated, true, out lockId, out lockOwner)) {
						_lockId = 0;
						_lockFailedValidation = true;
						var msg = !String.IsNullOrEmpty(lockOwner)
							? String.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner)
							: _rm.GetString("lockManager_LockFailed_Message");

						MessageBox.Show(msg, _rm.GetString("lockManager_LockFailed_Header"));
						return;
					} else if (_lockId != lockId) {
						_lockId = lockId;
					}

					// Bodies are trimmed and converted back with SaveWinBody before they are
					// stored on the feature.
					_currentFeature.Description = DataTools.SaveWinBody(featureDescriptionHtmlTextEditControl.Text.Trim(), true);
					_currentFeature.Notes = DataTools.SaveWinBody(featureNotesHtmlTextEditControl.Text.Trim(), true);
					foreach (var textTabPage in _customTextTabPages.Keys) {
						_currentFeature.SetValueByTableFieldName(textTabPage.TableFieldName, DataTools.SaveWinBody(_customTextTabPages[textTabPage].Text.Trim(), true));
						EnableTabPage(textTabPage.TableFieldName, _customTextTabPages[textTabPage]);
					}

					foreach (var commentTabPage in _customCommentTabPages.Keys)
						EnableTabPage(commentTabPage.TableFieldName, _customCommentTabPages[commentTabPage]);

					// The update runs while the lock is still held. Only then is the lock released
					// and the failure flag cleared.
					_ontimeItems.UpdateItem(_currentFeature, AuditSources.Manual, false);
					_lockManager.ReleaseLock(_lockId);
					_lockId = 0;
					_lockFailedValidation = false;
					// Fetches fresh data after the save. The visible list is not rebuilt here.
					RefreshItemsDataSet();
				}
				// If no feature is current, edit mode simply ends without saving or touching any
				// lock.
				_editItemMode = false;
			} finally {
				RefreshItemDetailButtons();
			}
		}
			
		/// <summary>
		/// Resolves an open edit before the selection or the list changes. After a failed lock
		/// validation it cancels without asking; otherwise Yes saves and any other answer cancels.
		/// Details are refreshed after a cancel only when the caller asks, because SaveItemEdit
		/// refreshes them itself.
		/// </summary>
		public override void VerifyItemTabLeave(bool refreshDetailsOnCancel) {
			if (!_editItemMode)
				return;

			if (_lockFailedValidation || MessageBox.Show(_rm.GetString("featuresControl_Message_SaveChangesQuestion"), _rm.GetString("featuresControl_Message_SaveChanges"), MessageBoxButtons.YesNo) != DialogResult.Yes) {
				CancelItemEdit();
				if(refreshDetailsOnCancel)
					RefreshItemDetailButtons();
			} else {
				SaveItemEdit();
			}
		}

		/// <summary>
		/// Copies a saved view into the user settings, then updates only the parts the view uses:
		/// filters and toggles, grouping, color coding, search, details tab and columns.
		/// _applyingView makes RefreshItemListView return at once during this, so one reload at the
		/// end does the work. The flag is cleared in finally, so an exception does not leave
		/// refreshes blocked.
		/// </summary>
		protected override void ApplyView(int viewId) {
			_applyingView = true;

			try {
				var view = (new Views()).GetByViewId(viewId) as Telrino.OnTime.DataLayer.View;
				// The event arguments are created before ApplyToUserSettings changes the user's
				// settings.
				var viewApplied = new ViewAppliedEventArgs(view, new ViewData(MainTabControl._currentUser));
				view.ApplyToUserSettings(MainTabControl._currentUser.Settings);

				if (view.UseFilterSelection || view.UseGroupSelection || view.UseSearchCriteria || view.UseDetailsSelection || view.UseColumnSettings) {
					if (view.UseFilterSelection) {
						RefreshItemFiltersMenu();
						toggleFilterToolStripButton.Checked = MainTabControl._currentUser.Settings.FeaturesView.FilterEnabled;
						toggleArchivedToolStripButton.Checked = MainTabControl._currentUser.Settings.FeaturesView.IncludeArchived;
					}

					if (view.UseGroupSelection)
						FillGroupByMenu();

					if (view.UseColorCodingSettings) 
						FillColorCodingMenu();


					if (view.UseSearchCriteria) {
						if (!String.IsNullOrEmpty(view.SearchField)) {
							// A search field unknown to the combo falls back to index 0, whereas
							// SetUserPreferences leaves the current selection in that case.
							var searchIndex = FindSearchFieldIndexByTableFieldName(view.SearchField);
							if (searchIndex < 0)
								searchIndex = 0;
							searchInToolStripComboBox.SelectedIndex = searchIndex;
						}
						searchForToolStripComboBox.Text = view.SearchString;
						SetItemSearch(false);
					}

					if (view.UseDetailsSelection)
						featuresTabControl.SelectedIndex = view.DetailsTabIndex < featuresTabControl.TabCount ? view.DetailsTabIndex : 0;

					if (view.UseColumnSettings)
						PrepareItemGridColumns();
				}

				OnViewApplied(viewApplied);
			} finally {
				_applyingView = false;
			}

			// Runs after the finally block has cleared _applyingView; otherwise this reload would
			// return at once.
			RefreshItemListView(true);
		}

		/// <summary>
		/// Stores the current grid layout into the user settings first, so a view saved by the form
		/// includes the columns on screen. The views menu is rebuilt only when the form closes with
		/// OK.
		/// </summary>
		private void saveViewToolStripMenuItem_Click(object sender, EventArgs e) {
			SaveCurrentGridSettings(MainTabControl._currentUser.Settings);
			using (var form = new AddViewForm()) {
				if (form.ShowDialog() == DialogResult.OK)
					RefreshViewsMenu();
			}
		}

		/// <summary>
		/// Shows image 0 on the selected row once it has an attachment. Nothing happens without a
		/// single current feature.
		/// </summary>
		private void featureAttachmentsControl_AttachmentAdded(object sender, EventArgs e) {
			if (_currentFeature == null || featuresListView.SelectedItems.Count != 1)
				return;
			featuresListView.SelectedItems[0].ImageIndex = 0;
		}

		/// <summary>
		/// Removing the last attachment clears the row's image (-1) and repaints just the icon area
		/// of that row.
		/// </summary>
		private void featureAttachmentsControl_LastAttachmentRemoved(object sender, EventArgs e) {
			if (_currentFeature == null || featuresListView.SelectedItems.Count != 1)
				return;
			featuresListView.SelectedItems[0].ImageIndex = -1;
			featuresListView.Invalidate(featuresListView.SelectedItems[0].GetBounds(ItemBoundsPortion.Icon));
		}

		#endregion
	
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeaturesControl));
			this.featureDetailsGroupBox = new System.Windows.Forms.GroupBox();
			this.featuresTabControl = new Telrino.WinControls.AxoTabControl();
			this.featureDescriptionTabPage = new System.Windows.Forms.TabPage();
			this.featureDescriptionHtmlTextEditControl = new Telrino.OnTimeWinControls.HtmlTextEditControl();
			this.featureNotesTabPage = new System.Windows.Forms.TabPage();
			this.featureNotesHtmlTextEditControl = new Telrino.OnTimeWinControls.HtmlTextEditControl();
			this.featureAttachmentsTabPage = new System.Windows.Forms.TabPage();
			this.featureAttachmentsControl = new Telrino.OnTimeWinControls.AttachmentsControl();
			this.featureNotificationListTabPage = new System.Windows.Forms.TabPage();
			this.notificationListControl = new Telrino.OnTimeWinControls.NotificationListControl();
			this.featureRelatedItemsTabPage = new System.Windows.Forms.TabPage();
			this.relatedItemsControl = new Telrino.OnTimeWinControls.RelatedItemsControl();
			this.featureHistoryTabPage = new System.Windows.Forms.TabPage();
			this.featureHistoryControl = new Telrino.OnTimeWinControls.HistoryControl();
			this.featuresSCMTabPage = new System.Windows.Forms.TabPage();
			this.scmFilesControl = new Telrino.OnTimeWinControls.SCMFilesControl();
			this.featuresWorkLogTabPage = new System.Windows.Forms.TabPage();
			this.workLogControl = new Telrino.OnTimeWinControls.WorkLogControl();
			this.featuresEmailTabPage = new System.Windows.Forms.TabPage();
			this.emailListControl = new Telrino.OnTimeWinControls.EmailListControl();
			this.featuresAlertsTabPage = new System.Windows.Forms.TabPage();
			this.featureAlertsControl = new Telrino.OnTimeWinControls.AlertsControl();
			this.featuresCommentsTabPage = new System.Windows.Forms.TabPage();
			this.commentsControl = new Telrino.OnTimeWinControls.CommentsControl();
			this.masterImageListMedium = new System.Windows.Forms.ImageList(this.components);
			this.featuresListView = new Telrino.WinControls.AxoListView();
			this.featuresContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFeatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToDefectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToIncidentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToDefectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToIncidentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyWinLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyPortalLinkToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toggleFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.showInPortalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.emailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.emailAssignedToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.emailRequestedByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.emailCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hyperlinksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.voteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vote0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.voteToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.vote1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vote2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vote3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vote4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vote5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.masterImageListSmall = new System.Windows.Forms.ImageList(this.components);
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.featuresStatusBar = new System.Windows.Forms.StatusBar();
			this.featuresStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.featuresToolStrip = new Telrino.WinControls.AxoToolStrip();
			this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.viewFeatureToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.editToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.editWorkflowToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.workflowToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.viewsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.saveViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveViewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.colorCodingToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.filtersToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toggleFilterToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toggleArchivedToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.groupToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.sortToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.multiEditToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.reportsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.exportToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.hyperlinksToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.refreshToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.searchForToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.searchForToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.searchInToolStripLabel = new System.Windows.Forms.ToolStripLabel();
			this.searchInToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.searchToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.clearSearchToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.columnsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.featureDetailsGroupBox.SuspendLayout();
			this.featuresTabControl.SuspendLayout();
			this.featureDescriptionTabPage.SuspendLayout();
			this.featureNotesTabPage.SuspendLayout();
			this.featureAttachmentsTabPage.SuspendLayout();
			this.featureNotificationListTabPage.SuspendLayout();
			this.featureRelatedItemsTabPage.SuspendLayout();
			this.featureHistoryTabPage.SuspendLayout();
			this.featuresSCMTabPage.SuspendLayout();
			this.featuresWorkLogTabPage.SuspendLayout();
			this.featuresEmailTabPage.SuspendLayout();
			this.featuresAlertsTabPage.SuspendLayout();
			this.featuresCommentsTabPage.SuspendLayout();
			this.featuresContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.featuresStatusBarPanel)).BeginInit();
			this.featuresToolStrip.SuspendLayout();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// featureDetailsGroupBox
			// 
			this.featureDetailsGroupBox.Controls.Add(this.featuresTabControl);
			this.featureDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featureDetailsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.featureDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.featureDetailsGroupBox.Name = "featureDetailsGroupBox";
			this.featureDetailsGroupBox.Size = new System.Drawing.Size(1176, 163);
			this.featureDetailsGroupBox.TabIndex = 6;
			this.featureDetailsGroupBox.TabStop = false;
			this.featureDetailsGroupBox.Text = "res_featuresControl_FeatureDetailsGroup";
			// 
			// featuresTabControl
			// 
			this.featuresTabControl.Controls.Add(this.featureDescriptionTabPage);
			this.featuresTabControl.Controls.Add(this.featureNotesTabPage);
			this.featuresTabControl.Controls.Add(this.featureAttachmentsTabPage);
			this.featuresTabControl.Controls.Add(this.featureNotificationListTabPage);
			this.featuresTabControl.Controls.Add(this.featureRelatedItemsTabPage);
			this.featuresTabControl.Controls.Add(this.featureHistoryTabPage);
			this.featuresTabControl.Controls.Add(this.featuresSCMTabPage);
			this.featuresTabControl.Controls.Add(this.featuresWorkLogTabPage);
			this.featuresTabControl.Controls.Add(this.featuresEmailTabPage);
			this.featuresTabControl.Controls.Add(this.featuresAlertsTabPage);
			this.featuresTabControl.Controls.Add(this.featuresCommentsTabPage);
			this.featuresTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featuresTabControl.ImageList = this.masterImageListMedium;
			this.featuresTabControl.Location = new System.Drawing.Point(3, 16);
			this.featuresTabControl.Multiline = true;
			this.featuresTabControl.Name = "featuresTabControl";
			this.featuresTabControl.SelectedIndex = 0;
			this.featuresTabControl.Size = new System.Drawing.Size(1170, 144);
			this.featuresTabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.featuresTabControl.TabIndex = 0;
			// 
			// featureDescriptionTabPage
			// 
			this.featureDescriptionTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featureDescriptionTabPage.Controls.Add(this.featureDescriptionHtmlTextEditControl);
			this.featureDescriptionTabPage.ImageIndex = 14;
			this.featureDescriptionTabPage.Location = new System.Drawing.Point(4, 85);
			this.featureDescriptionTabPage.Name = "featureDescriptionTabPage";
			this.featureDescriptionTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featureDescriptionTabPage.TabIndex = 0;
			this.featureDescriptionTabPage.Text = "res_featuresControl_Tab_Description";
			this.featureDescriptionTabPage.UseVisualStyleBackColor = true;
			// 
			// featureDescriptionHtmlTextEditControl
			// 
			this.featureDescriptionHtmlTextEditControl.CurrentUser = null;
			this.featureDescriptionHtmlTextEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featureDescriptionHtmlTextEditControl.HandleStampClick = true;
			this.featureDescriptionHtmlTextEditControl.Location = new System.Drawing.Point(0, 0);
			this.featureDescriptionHtmlTextEditControl.Name = "featureDescriptionHtmlTextEditControl";
			this.featureDescriptionHtmlTextEditControl.ShowButtons = false;
			this.featureDescriptionHtmlTextEditControl.ShowEditButton = true;
			this.featureDescriptionHtmlTextEditControl.ShowSaveButton = true;
			this.featureDescriptionHtmlTextEditControl.ShowStampButton = true;
			this.featureDescriptionHtmlTextEditControl.Size = new System.Drawing.Size(1158, 51);
			this.featureDescriptionHtmlTextEditControl.StampAtBottom = true;
			this.featureDescriptionHtmlTextEditControl.StampAtCursor = false;
			this.featureDescriptionHtmlTextEditControl.TabIndex = 5;
			this.featureDescriptionHtmlTextEditControl.UseHtml = false;
			// 
			// featureNotesTabPage
			// 
			this.featureNotesTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featureNotesTabPage.Controls.Add(this.featureNotesHtmlTextEditControl);
			this.featureNotesTabPage.ImageIndex = 15;
			this.featureNotesTabPage.Location = new System.Drawing.Point(4, 85);
			this.featureNotesTabPage.Name = "featureNotesTabPage";
			this.featureNotesTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featureNotesTabPage.TabIndex = 1;
			this.featureNotesTabPage.Text = "res_featuresControl_Tab_Notes";
			this.featureNotesTabPage.UseVisualStyleBackColor = true;
			this.featureNotesTabPage.Visible = false;
			// 
			// featureNotesHtmlTextEditControl
			// 
			this.featureNotesHtmlTextEditControl.CurrentUser = null;
			this.featureNotesHtmlTextEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featureNotesHtmlTextEditControl.HandleStampClick = true;
			this.featureNotesHtmlTextEditControl.Location = new System.Drawing.Point(0, 0);
			this.featureNotesHtmlTextEditControl.Name = "featureNotesHtmlTextEditControl";
			this.featureNotesHtmlTextEditControl.ShowButtons = false;
			this.featureNotesHtmlTextEditControl.ShowEditButton = true;
			this.featureNotesHtmlTextEditControl.ShowSaveButton = true;
			this.featureNotesHtmlTextEditControl.ShowStampButton = true;
			this.featureNotesHtmlTextEditControl.Size = new System.Drawing.Size(1158, 33);
			this.featureNotesHtmlTextEditControl.StampAtBottom = true;
			this.featureNotesHtmlTextEditControl.StampAtCursor = false;
			this.featureNotesHtmlTextEditControl.TabIndex = 5;
			this.featureNotesHtmlTextEditControl.UseHtml = false;
			// 
			// featureAttachmentsTabPage
			// 
			this.featureAttachmentsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featureAttachmentsTabPage.Controls.Add(this.featureAttachmentsControl);
			this.featureAttachmentsTabPage.ImageIndex = 19;
			this.featureAttachmentsTabPage.Location = new System.Drawing.Point(4, 85);
			this.featureAttachmentsTabPage.Name = "featureAttachmentsTabPage";
			this.featureAttachmentsTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featureAttachmentsTabPage.TabIndex = 6;
			this.featureAttachmentsTabPage.Text = "res_featuresControl_Tab_Attachments";
			this.featureAttachmentsTabPage.UseVisualStyleBackColor = true;
			this.featureAttachmentsTabPage.Visible = false;
			// 
			// featureAttachmentsControl
			// 
			this.featureAttachmentsControl.AutoScroll = true;
			this.featureAttachmentsControl.AutoScrollMinSize = new System.Drawing.Size(0, 172);
			this.featureAttachmentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featureAttachmentsControl.EmailMessageId = 0;
			this.featureAttachmentsControl.Enabled = false;
			this.featureAttachmentsControl.ItemId = 0;
			this.featureAttachmentsControl.Location = new System.Drawing.Point(0, 0);
			this.featureAttachmentsControl.Name = "featureAttachmentsControl";
			this.featureAttachmentsControl.Size = new System.Drawing.Size(1158, 51);
			this.featureAttachmentsControl.SourceType = Telrino.OnTime.DataLayer.AttachmentSourceTypes.Item;
			this.featureAttachmentsControl.TabIndex = 0;
			this.featureAttachmentsControl.AttachmentAdded += new System.EventHandler(this.featureAttachmentsControl_AttachmentAdded);
			this.featureAttachmentsControl.LastAttachmentRemoved += new System.EventHandler(this.featureAttachmentsControl_LastAttachmentRemoved);
			// 
			// featureNotificationListTabPage
			// 
			this.featureNotificationListTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featureNotificationListTabPage.Controls.Add(this.notificationListControl);
			this.featureNotificationListTabPage.ImageIndex = 55;
			this.featureNotificationListTabPage.Location = new System.Drawing.Point(4, 85);
			this.featureNotificationListTabPage.Name = "featureNotificationListTabPage";
			this.featureNotificationListTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featureNotificationListTabPage.TabIndex = 9;
			this.featureNotificationListTabPage.Text = "res_featuresControl_Tab_NotificationList";
			this.featureNotificationListTabPage.UseVisualStyleBackColor = true;
			// 
			// notificationListControl
			// 
			this.notificationListControl.DisabledLabelText = "";
			this.notificationListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.notificationListControl.Location = new System.Drawing.Point(0, 0);
			this.notificationListControl.Name = "notificationListControl";
			this.notificationListControl.ResizeColumns = false;
			this.notificationListControl.ShowDisabledLabel = false;
			this.notificationListControl.Size = new System.Drawing.Size(1158, 33);
			this.notificationListControl.TabIndex = 0;
			// 
			// featureRelatedItemsTabPage
			// 
			this.featureRelatedItemsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featureRelatedItemsTabPage.Controls.Add(this.relatedItemsControl);
			this.featureRelatedItemsTabPage.ImageIndex = 69;
			this.featureRelatedItemsTabPage.Location = new System.Drawing.Point(4, 85);
			this.featureRelatedItemsTabPage.Name = "featureRelatedItemsTabPage";
			this.featureRelatedItemsTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featureRelatedItemsTabPage.TabIndex = 8;
			this.featureRelatedItemsTabPage.Text = "res_featuresControl_Tab_RelatedItems";
			this.featureRelatedItemsTabPage.UseVisualStyleBackColor = true;
			// 
			// relatedItemsControl
			// 
			this.relatedItemsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.relatedItemsControl.Location = new System.Drawing.Point(0, 0);
			this.relatedItemsControl.Name = "relatedItemsControl";
			this.relatedItemsControl.Size = new System.Drawing.Size(1158, 33);
			this.relatedItemsControl.TabIndex = 0;
			// 
			// featureHistoryTabPage
			// 
			this.featureHistoryTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featureHistoryTabPage.Controls.Add(this.featureHistoryControl);
			this.featureHistoryTabPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.featureHistoryTabPage.ImageIndex = 63;
			this.featureHistoryTabPage.Location = new System.Drawing.Point(4, 85);
			this.featureHistoryTabPage.Name = "featureHistoryTabPage";
			this.featureHistoryTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featureHistoryTabPage.TabIndex = 7;
			this.featureHistoryTabPage.Text = "res_featuresControl_Tab_History";
			this.featureHistoryTabPage.UseVisualStyleBackColor = true;
			this.featureHistoryTabPage.Visible = false;
			// 
			// featureHistoryControl
			// 
			this.featureHistoryControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featureHistoryControl.Location = new System.Drawing.Point(0, 0);
			this.featureHistoryControl.Name = "featureHistoryControl";
			this.featureHistoryControl.Size = new System.Drawing.Size(1158, 6);
			this.featureHistoryControl.TabIndex = 0;
			// 
			// featuresSCMTabPage
			// 
			this.featuresSCMTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featuresSCMTabPage.Controls.Add(this.scmFilesControl);
			this.featuresSCMTabPage.ImageIndex = 67;
			this.featuresSCMTabPage.Location = new System.Drawing.Point(4, 85);
			this.featuresSCMTabPage.Name = "featuresSCMTabPage";
			this.featuresSCMTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featuresSCMTabPage.TabIndex = 10;
			this.featuresSCMTabPage.Text = "res_featuresControl_Tab_LinkedFiles";
			this.featuresSCMTabPage.UseVisualStyleBackColor = true;
			// 
			// scmFilesControl
			// 
			this.scmFilesControl.CurrentUser = null;
			this.scmFilesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scmFilesControl.EditItemMode = false;
			this.scmFilesControl.ItemId = 0;
			this.scmFilesControl.ItemType = Telrino.OnTime.DataLayer.Items.ItemTypes.Feature;
			this.scmFilesControl.Location = new System.Drawing.Point(0, 0);
			this.scmFilesControl.Name = "scmFilesControl";
			this.scmFilesControl.ProjectPath = null;
			this.scmFilesControl.Size = new System.Drawing.Size(1158, 6);
			this.scmFilesControl.TabIndex = 0;
			// 
			// featuresWorkLogTabPage
			// 
			this.featuresWorkLogTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featuresWorkLogTabPage.Controls.Add(this.workLogControl);
			this.featuresWorkLogTabPage.ImageIndex = 73;
			this.featuresWorkLogTabPage.Location = new System.Drawing.Point(4, 85);
			this.featuresWorkLogTabPage.Name = "featuresWorkLogTabPage";
			this.featuresWorkLogTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featuresWorkLogTabPage.TabIndex = 11;
			this.featuresWorkLogTabPage.Text = "res_featuresControl_Tab_WorkLog";
			this.featuresWorkLogTabPage.UseVisualStyleBackColor = true;
			// 
			// workLogControl
			// 
			this.workLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workLogControl.Location = new System.Drawing.Point(0, 0);
			this.workLogControl.Name = "workLogControl";
			this.workLogControl.SaveOnUpdate = false;
			this.workLogControl.Size = new System.Drawing.Size(1158, 6);
			this.workLogControl.TabIndex = 0;
			// 
			// featuresEmailTabPage
			// 
			this.featuresEmailTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featuresEmailTabPage.Controls.Add(this.emailListControl);
			this.featuresEmailTabPage.ImageIndex = 70;
			this.featuresEmailTabPage.Location = new System.Drawing.Point(4, 85);
			this.featuresEmailTabPage.Name = "featuresEmailTabPage";
			this.featuresEmailTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featuresEmailTabPage.TabIndex = 12;
			this.featuresEmailTabPage.Text = "res_featuresControl_Tab_Emails";
			this.featuresEmailTabPage.UseVisualStyleBackColor = true;
			// 
			// emailListControl
			// 
			this.emailListControl.CurrentUser = null;
			this.emailListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emailListControl.Location = new System.Drawing.Point(0, 0);
			this.emailListControl.Name = "emailListControl";
			this.emailListControl.Size = new System.Drawing.Size(1158, 6);
			this.emailListControl.TabIndex = 0;
			// 
			// featuresAlertsTabPage
			// 
			this.featuresAlertsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featuresAlertsTabPage.Controls.Add(this.featureAlertsControl);
			this.featuresAlertsTabPage.ImageIndex = 72;
			this.featuresAlertsTabPage.Location = new System.Drawing.Point(4, 85);
			this.featuresAlertsTabPage.Name = "featuresAlertsTabPage";
			this.featuresAlertsTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featuresAlertsTabPage.TabIndex = 13;
			this.featuresAlertsTabPage.Text = "res_featuresControl_Tab_Alerts";
			this.featuresAlertsTabPage.UseVisualStyleBackColor = true;
			// 
			// featureAlertsControl
			// 
			this.featureAlertsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featureAlertsControl.Location = new System.Drawing.Point(0, 0);
			this.featureAlertsControl.Name = "featureAlertsControl";
			this.featureAlertsControl.Size = new System.Drawing.Size(1158, 6);
			this.featureAlertsControl.TabIndex = 0;
			// 
			// featuresCommentsTabPage
			// 
			this.featuresCommentsTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.featuresCommentsTabPage.Controls.Add(this.commentsControl);
			this.featuresCommentsTabPage.ImageIndex = 26;
			this.featuresCommentsTabPage.Location = new System.Drawing.Point(4, 85);
			this.featuresCommentsTabPage.Name = "featuresCommentsTabPage";
			this.featuresCommentsTabPage.Size = new System.Drawing.Size(1162, 55);
			this.featuresCommentsTabPage.TabIndex = 14;
			this.featuresCommentsTabPage.Text = "res_featuresControl_Tab_Comments";
			this.featuresCommentsTabPage.UseVisualStyleBackColor = true;
			// 
			// commentsControl
			// 
			this.commentsControl.DisabledLabelText = "";
			this.commentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commentsControl.FieldEditable = true;
			this.commentsControl.IsAddEdit = false;
			this.commentsControl.ItemId = 0;
			this.commentsControl.Location = new System.Drawing.Point(0, 0);
			this.commentsControl.Name = "commentsControl";
			this.commentsControl.ShowDisabledLabel = false;
			this.commentsControl.Size = new System.Drawing.Size(1158, 51);
			this.commentsControl.TabIndex = 2;
			// 
			// masterImageListMedium
			// 
			this.masterImageListMedium.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("masterImageListMedium.ImageStream")));
			this.masterImageListMedium.TransparentColor = System.Drawing.Color.Transparent;
			this.masterImageListMedium.Images.SetKeyName(0, "");
			this.masterImageListMedium.Images.SetKeyName(1, "");
			this.masterImageListMedium.Images.SetKeyName(2, "");
			this.masterImageListMedium.Images.SetKeyName(3, "");
			this.masterImageListMedium.Images.SetKeyName(4, "");
			this.masterImageListMedium.Images.SetKeyName(5, "");
			this.masterImageListMedium.Images.SetKeyName(6, "");
			this.masterImageListMedium.Images.SetKeyName(7, "");
			this.masterImageListMedium.Images.SetKeyName(8, "");
			this.masterImageListMedium.Images.SetKeyName(9, "");
			this.masterImageListMedium.Images.SetKeyName(10, "");
			this.masterImageListMedium.Images.SetKeyName(11, "");
			this.masterImageListMedium.Images.SetKeyName(12, "");
			this.masterImageListMedium.Images.SetKeyName(13, "");
			this.masterImageListMedium.Images.SetKeyName(14, "");
			this.masterImageListMedium.Images.SetKeyName(15, "");
			this.masterImageListMedium.Images.SetKeyName(16, "");
			this.masterImageListMedium.Images.SetKeyName(17, "");
			this.masterImageListMedium.Images.SetKeyName(18, "");
			this.masterImageListMedium.Images.SetKeyName(19, "");
			this.masterImageListMedium.Images.SetKeyName(20, "");
			this.masterImageListMedium.Images.SetKeyName(21, "");
			this.masterImageListMedium.Images.SetKeyName(22, "");
			this.masterImageListMedium.Images.SetKeyName(23, "");
			this.masterImageListMedium.Images.SetKeyName(24, "");
			this.masterImageListMedium.Images.SetKeyName(25, "");
			this.masterImageListMedium.Images.SetKeyName(26, "");
			this.masterImageListMedium.Images.SetKeyName(27, "");
			this.masterImageListMedium.Images.SetKeyName(28, "");
			this.masterImageListMedium.Images.SetKeyName(29, "");
			this.masterImageListMedium.Images.SetKeyName(30, "");
			this.masterImageListMedium.Images.SetKeyName(31, "");
			this.masterImageListMedium.Images.SetKeyName(32, "");
			this.masterImageListMedium.Images.SetKeyName(33, "");
			this.masterImageListMedium.Images.SetKeyName(34, "");
			this.masterImageListMedium.Images.SetKeyName(35, "");
			this.masterImageListMedium.Images.SetKeyName(36, "");
			this.masterImageListMedium.Images.SetKeyName(37, "");
			this.masterImageListMedium.Images.SetKeyName(38, "");
			this.masterImageListMedium.Images.SetKeyName(39, "");
			this.masterImageListMedium.Images.SetKeyName(40, "");
			this.masterImageListMedium.Images.SetKeyName(41, "");
			this.masterImageListMedium.Images.SetKeyName(42, "");
			this.masterImageListMedium.Images.SetKeyName(43, "");
			this.masterImageListMedium.Images.SetKeyName(44, "");
			this.masterImageListMedium.Images.SetKeyName(45, "");
			this.masterImageListMedium.Images.SetKeyName(46, "");
			this.masterImageListMedium.Images.SetKeyName(47, "");
			this.masterImageListMedium.Images.SetKeyName(48, "");
			this.masterImageListMedium.Images.SetKeyName(49, "");
			this.masterImageListMedium.Images.SetKeyName(50, "");
			this.masterImageListMedium.Images.SetKeyName(51, "");
			this.masterImageListMedium.Images.SetKeyName(52, "");
			this.masterImageListMedium.Images.SetKeyName(53, "");
			this.masterImageListMedium.Images.SetKeyName(54, "");
			this.masterImageListMedium.Images.SetKeyName(55, "");
			this.masterImageListMedium.Images.SetKeyName(56, "");
			this.masterImageListMedium.Images.SetKeyName(57, "");
			this.masterImageListMedium.Images.SetKeyName(58, "");
			this.masterImageListMedium.Images.SetKeyName(59, "");
			this.masterImageListMedium.Images.SetKeyName(60, "");
			this.masterImageListMedium.Images.SetKeyName(61, "");
			this.masterImageListMedium.Images.SetKeyName(62, "");
			this.masterImageListMedium.Images.SetKeyName(63, "");
			this.masterImageListMedium.Images.SetKeyName(64, "");
			this.masterImageListMedium.Images.SetKeyName(65, "");
			this.masterImageListMedium.Images.SetKeyName(66, "");
			this.masterImageListMedium.Images.SetKeyName(67, "");
			this.masterImageListMedium.Images.SetKeyName(68, "");
			this.masterImageListMedium.Images.SetKeyName(69, "");
			this.masterImageListMedium.Images.SetKeyName(70, "");
			this.masterImageListMedium.Images.SetKeyName(71, "");
			this.masterImageListMedium.Images.SetKeyName(72, "alarmclock.png");
			this.masterImageListMedium.Images.SetKeyName(73, "clock.png");
			// 
			// featuresListView
			// 
			this.featuresListView.AllowColumnReorder = true;
			this.featuresListView.ContextMenuStrip = this.featuresContextMenuStrip;
			this.featuresListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.featuresListView.FullRowSelect = true;
			this.featuresListView.GridLines = true;
			this.featuresListView.HideSelection = false;
			this.featuresListView.Location = new System.Drawing.Point(0, 0);
			this.featuresListView.Name = "featuresListView";
			this.featuresListView.Size = new System.Drawing.Size(1176, 488);
			this.featuresListView.TabIndex = 19;
			this.featuresListView.UseCompatibleStateImageBehavior = false;
			this.featuresListView.View = System.Windows.Forms.View.Details;
			this.featuresListView.SelectedIndexChanged += new System.EventHandler(this.featuresListView_SelectedIndexChanged);
			this.featuresListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.featuresListView_KeyDown);
			// 
			// featuresContextMenuStrip
			// 
			this.featuresContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.viewFeatureToolStripMenuItem,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator1,
            this.duplicateToolStripMenuItem,
            this.copyToToolStripMenuItem,
            this.moveToToolStripMenuItem,
            this.copyLinkToClipboardToolStripMenuItem,
            this.copyWinLinkToClipboardToolStripMenuItem,
            this.copyPortalLinkToClipboardToolStripMenuItem,
            this.copyToClipboardToolStripMenuItem,
            this.toolStripSeparator2,
            this.printToolStripMenuItem,
            this.editFiltersToolStripMenuItem,
            this.toggleFilterToolStripMenuItem,
            this.toolStripSeparator3,
            this.showInPortalToolStripMenuItem,
            this.toolStripSeparator4,
            this.emailToolStripMenuItem,
            this.hyperlinksToolStripMenuItem,
            this.voteToolStripMenuItem});
			this.featuresContextMenuStrip.Name = "featuresContextMenuStrip";
			this.featuresContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.featuresContextMenuStrip.Size = new System.Drawing.Size(317, 424);
			// 
			// newToolStripMenuItem
			// 
			this.newToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_add;
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.newToolStripMenuItem.Text = "res_featuresControl_Context_NewFeature";
			this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
			// 
			// viewFeatureToolStripMenuItem
			// 
			this.viewFeatureToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_view;
			this.viewFeatureToolStripMenuItem.Name = "viewFeatureToolStripMenuItem";
			this.viewFeatureToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.viewFeatureToolStripMenuItem.Text = "res_featuresControl_Context_ViewFeature";
			this.viewFeatureToolStripMenuItem.Click += new System.EventHandler(this.viewFeatureToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_edit;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.editToolStripMenuItem.Text = "res_featuresControl_Context_EditFeature";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_delete;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.deleteToolStripMenuItem.Text = "res_featuresControl_Context_DeleteFeature";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(313, 6);
			// 
			// duplicateToolStripMenuItem
			// 
			this.duplicateToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_into;
			this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
			this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.duplicateToolStripMenuItem.Text = "res_featuresControl_Context_Duplicate";
			this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
			// 
			// copyToToolStripMenuItem
			// 
			this.copyToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToDefectToolStripMenuItem,
            this.copyToTaskToolStripMenuItem,
            this.copyToIncidentToolStripMenuItem});
			this.copyToToolStripMenuItem.Name = "copyToToolStripMenuItem";
			this.copyToToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.copyToToolStripMenuItem.Text = "res_featuresControl_Context_CopyTo";
			// 
			// copyToDefectToolStripMenuItem
			// 
			this.copyToDefectToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.debug_into;
			this.copyToDefectToolStripMenuItem.Name = "copyToDefectToolStripMenuItem";
			this.copyToDefectToolStripMenuItem.Size = new System.Drawing.Size(312, 22);
			this.copyToDefectToolStripMenuItem.Text = "res_featuresControl_Context_CopyToDefect";
			this.copyToDefectToolStripMenuItem.Click += new System.EventHandler(this.copyToDefectToolStripMenuItem_Click);
			// 
			// copyToTaskToolStripMenuItem
			// 
			this.copyToTaskToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.note_into;
			this.copyToTaskToolStripMenuItem.Name = "copyToTaskToolStripMenuItem";
			this.copyToTaskToolStripMenuItem.Size = new System.Drawing.Size(312, 22);
			this.copyToTaskToolStripMenuItem.Text = "res_featuresControl_Context_CopyToTask";
			this.copyToTaskToolStripMenuItem.Click += new System.EventHandler(this.copyToTaskToolStripMenuItem_Click);
			// 
			// copyToIncidentToolStripMenuItem
			// 
			this.copyToIncidentToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.first_aid_into;
			this.copyToIncidentToolStripMenuItem.Name = "copyToIncidentToolStripMenuItem";
			this.copyToIncidentToolStripMenuItem.Size = new System.Drawing.Size(312, 22);
			this.copyToIncidentToolStripMenuItem.Text = "res_featuresControl_Context_CopyToIncident";
			this.copyToIncidentToolStripMenuItem.Click += new System.EventHandler(this.copyToIncidentToolStripMenuItem_Click);
			// 
			// moveToToolStripMenuItem
			// 
			this.moveToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveToDefectToolStripMenuItem,
            this.moveToTaskToolStripMenuItem,
            this.moveToIncidentToolStripMenuItem});
			this.moveToToolStripMenuItem.Name = "moveToToolStripMenuItem";
			this.moveToToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.moveToToolStripMenuItem.Text = "res_featuresControl_Context_MoveTo";
			// 
			// moveToDefectToolStripMenuItem
			// 
			this.moveToDefectToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.debug_into;
			this.moveToDefectToolStripMenuItem.Name = "moveToDefectToolStripMenuItem";
			this.moveToDefectToolStripMenuItem.Size = new System.Drawing.Size(314, 22);
			this.moveToDefectToolStripMenuItem.Text = "res_featuresControl_Context_MoveToDefect";
			this.moveToDefectToolStripMenuItem.Click += new System.EventHandler(this.moveToDefectToolStripMenuItem_Click);
			// 
			// moveToTaskToolStripMenuItem
			// 
			this.moveToTaskToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.note_into;
			this.moveToTaskToolStripMenuItem.Name = "moveToTaskToolStripMenuItem";
			this.moveToTaskToolStripMenuItem.Size = new System.Drawing.Size(314, 22);
			this.moveToTaskToolStripMenuItem.Text = "res_featuresControl_Context_MoveToTask";
			this.moveToTaskToolStripMenuItem.Click += new System.EventHandler(this.moveToTaskToolStripMenuItem_Click);
			// 
			// moveToIncidentToolStripMenuItem
			// 
			this.moveToIncidentToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.first_aid_into;
			this.moveToIncidentToolStripMenuItem.Name = "moveToIncidentToolStripMenuItem";
			this.moveToIncidentToolStripMenuItem.Size = new System.Drawing.Size(314, 22);
			this.moveToIncidentToolStripMenuItem.Text = "res_featuresControl_Context_MoveToIncident";
			this.moveToIncidentToolStripMenuItem.Click += new System.EventHandler(this.moveToIncidentToolStripMenuItem_Click);
			// 
			// copyLinkToClipboardToolStripMenuItem
			// 
			this.copyLinkToClipboardToolStripMenuItem.Name = "copyLinkToClipboardToolStripMenuItem";
			this.copyLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.copyLinkToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyLinkToClipboard";
			this.copyLinkToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyLinkToClipboardToolStripMenuItem_Click);
			// 
			// copyWinLinkToClipboardToolStripMenuItem
			// 
			this.copyWinLinkToClipboardToolStripMenuItem.Name = "copyWinLinkToClipboardToolStripMenuItem";
			this.copyWinLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.copyWinLinkToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyWinLinkToClipboard";
			this.copyWinLinkToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyWinLinkToClipboardToolStripMenuItem_Click);
			// 
			// copyPortalLinkToClipboardToolStripMenuItem
			// 
			this.copyPortalLinkToClipboardToolStripMenuItem.Name = "copyPortalLinkToClipboardToolStripMenuItem";
			this.copyPortalLinkToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.copyPortalLinkToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyPortalLinkToClipboard";
			this.copyPortalLinkToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyPortalLinkToClipboardToolStripMenuItem_Click);
			// 
			// copyToClipboardToolStripMenuItem
			// 
			this.copyToClipboardToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.clipboard;
			this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
			this.copyToClipboardToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.copyToClipboardToolStripMenuItem.Text = "res_contextMenu_CopyToClipboard";
			this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(313, 6);
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.note_view;
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.printToolStripMenuItem.Text = "res_featuresControl_Context_PrintFeature";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// editFiltersToolStripMenuItem
			// 
			this.editFiltersToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel;
			this.editFiltersToolStripMenuItem.Name = "editFiltersToolStripMenuItem";
			this.editFiltersToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.editFiltersToolStripMenuItem.Text = "res_featuresControl_Context_EditFilters";
			this.editFiltersToolStripMenuItem.Click += new System.EventHandler(this.editFiltersToolStripMenuItem_Click);
			// 
			// toggleFilterToolStripMenuItem
			// 
			this.toggleFilterToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel_preferences;
			this.toggleFilterToolStripMenuItem.Name = "toggleFilterToolStripMenuItem";
			this.toggleFilterToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.toggleFilterToolStripMenuItem.Text = "res_featuresControl_Context_ToggleFilter";
			this.toggleFilterToolStripMenuItem.Click += new System.EventHandler(this.toggleFilterToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(313, 6);
			// 
			// showInPortalToolStripMenuItem
			// 
			this.showInPortalToolStripMenuItem.Name = "showInPortalToolStripMenuItem";
			this.showInPortalToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.showInPortalToolStripMenuItem.Text = "res_featuresControl_Context_ShowInPortal";
			this.showInPortalToolStripMenuItem.Click += new System.EventHandler(this.showInPortalToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(313, 6);
			// 
			// emailToolStripMenuItem
			// 
			this.emailToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emailAssignedToToolStripMenuItem,
            this.emailRequestedByToolStripMenuItem,
            this.emailCustomerToolStripMenuItem});
			this.emailToolStripMenuItem.Name = "emailToolStripMenuItem";
			this.emailToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.emailToolStripMenuItem.Text = "res_featuresControl_Context_SendEmailTo";
			// 
			// emailAssignedToToolStripMenuItem
			// 
			this.emailAssignedToToolStripMenuItem.Name = "emailAssignedToToolStripMenuItem";
			this.emailAssignedToToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
			this.emailAssignedToToolStripMenuItem.Text = "res_featuresControl_Context_EmailAssignedTo";
			this.emailAssignedToToolStripMenuItem.Click += new System.EventHandler(this.emailAssignedToToolStripMenuItem_Click);
			// 
			// emailRequestedByToolStripMenuItem
			// 
			this.emailRequestedByToolStripMenuItem.Name = "emailRequestedByToolStripMenuItem";
			this.emailRequestedByToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
			this.emailRequestedByToolStripMenuItem.Text = "res_featuresControl_Context_EmailRequestedBy";
			this.emailRequestedByToolStripMenuItem.Click += new System.EventHandler(this.emailRequestedByToolStripMenuItem_Click);
			// 
			// emailCustomerToolStripMenuItem
			// 
			this.emailCustomerToolStripMenuItem.Name = "emailCustomerToolStripMenuItem";
			this.emailCustomerToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
			this.emailCustomerToolStripMenuItem.Text = "res_featuresControl_Context_EmailCustomer";
			this.emailCustomerToolStripMenuItem.Click += new System.EventHandler(this.emailCustomerToolStripMenuItem_Click);
			// 
			// hyperlinksToolStripMenuItem
			// 
			this.hyperlinksToolStripMenuItem.Name = "hyperlinksToolStripMenuItem";
			this.hyperlinksToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.hyperlinksToolStripMenuItem.Text = "res_contextMenu_ExternalLinks";
			// 
			// voteToolStripMenuItem
			// 
			this.voteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vote0ToolStripMenuItem,
            this.voteToolStripSeparator,
            this.vote1ToolStripMenuItem,
            this.vote2ToolStripMenuItem,
            this.vote3ToolStripMenuItem,
            this.vote4ToolStripMenuItem,
            this.vote5ToolStripMenuItem});
			this.voteToolStripMenuItem.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.star_yellow;
			this.voteToolStripMenuItem.Name = "voteToolStripMenuItem";
			this.voteToolStripMenuItem.Size = new System.Drawing.Size(316, 22);
			this.voteToolStripMenuItem.Text = "res_contextMenu_Vote";
			// 
			// vote0ToolStripMenuItem
			// 
			this.vote0ToolStripMenuItem.Name = "vote0ToolStripMenuItem";
			this.vote0ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.vote0ToolStripMenuItem.Tag = "0";
			this.vote0ToolStripMenuItem.Text = "res_contextMenu_Vote_Clear";
			// 
			// voteToolStripSeparator
			// 
			this.voteToolStripSeparator.Name = "voteToolStripSeparator";
			this.voteToolStripSeparator.Size = new System.Drawing.Size(222, 6);
			// 
			// vote1ToolStripMenuItem
			// 
			this.vote1ToolStripMenuItem.Name = "vote1ToolStripMenuItem";
			this.vote1ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.vote1ToolStripMenuItem.Tag = "1";
			this.vote1ToolStripMenuItem.Text = "res_contextMenu_Vote_1";
			// 
			// vote2ToolStripMenuItem
			// 
			this.vote2ToolStripMenuItem.Name = "vote2ToolStripMenuItem";
			this.vote2ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.vote2ToolStripMenuItem.Tag = "2";
			this.vote2ToolStripMenuItem.Text = "res_contextMenu_Vote_2";
			// 
			// vote3ToolStripMenuItem
			// 
			this.vote3ToolStripMenuItem.Name = "vote3ToolStripMenuItem";
			this.vote3ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.vote3ToolStripMenuItem.Tag = "3";
			this.vote3ToolStripMenuItem.Text = "res_contextMenu_Vote_3";
			// 
			// vote4ToolStripMenuItem
			// 
			this.vote4ToolStripMenuItem.Name = "vote4ToolStripMenuItem";
			this.vote4ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.vote4ToolStripMenuItem.Tag = "4";
			this.vote4ToolStripMenuItem.Text = "res_contextMenu_Vote_4";
			// 
			// vote5ToolStripMenuItem
			// 
			this.vote5ToolStripMenuItem.Name = "vote5ToolStripMenuItem";
			this.vote5ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.vote5ToolStripMenuItem.Tag = "5";
			this.vote5ToolStripMenuItem.Text = "res_contextMenu_Vote_5";
			// 
			// masterImageListSmall
			// 
			this.masterImageListSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("masterImageListSmall.ImageStream")));
			this.masterImageListSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.masterImageListSmall.Images.SetKeyName(0, "");
			this.masterImageListSmall.Images.SetKeyName(1, "");
			this.masterImageListSmall.Images.SetKeyName(2, "");
			this.masterImageListSmall.Images.SetKeyName(3, "");
			this.masterImageListSmall.Images.SetKeyName(4, "");
			this.masterImageListSmall.Images.SetKeyName(5, "");
			this.masterImageListSmall.Images.SetKeyName(6, "");
			this.masterImageListSmall.Images.SetKeyName(7, "");
			this.masterImageListSmall.Images.SetKeyName(8, "");
			this.masterImageListSmall.Images.SetKeyName(9, "");
			this.masterImageListSmall.Images.SetKeyName(10, "");
			this.masterImageListSmall.Images.SetKeyName(11, "");
			this.masterImageListSmall.Images.SetKeyName(12, "");
			this.masterImageListSmall.Images.SetKeyName(13, "");
			this.masterImageListSmall.Images.SetKeyName(14, "");
			this.masterImageListSmall.Images.SetKeyName(15, "");
			this.masterImageListSmall.Images.SetKeyName(16, "");
			this.masterImageListSmall.Images.SetKeyName(17, "");
			this.masterImageListSmall.Images.SetKeyName(18, "");
			this.masterImageListSmall.Images.SetKeyName(19, "");
			this.masterImageListSmall.Images.SetKeyName(20, "");
			this.masterImageListSmall.Images.SetKeyName(21, "");
			this.masterImageListSmall.Images.SetKeyName(22, "");
			this.masterImageListSmall.Images.SetKeyName(23, "");
			this.masterImageListSmall.Images.SetKeyName(24, "");
			this.masterImageListSmall.Images.SetKeyName(25, "");
			this.masterImageListSmall.Images.SetKeyName(26, "");
			this.masterImageListSmall.Images.SetKeyName(27, "");
			this.masterImageListSmall.Images.SetKeyName(28, "");
			this.masterImageListSmall.Images.SetKeyName(29, "");
			this.masterImageListSmall.Images.SetKeyName(30, "");
			this.masterImageListSmall.Images.SetKeyName(31, "");
			this.masterImageListSmall.Images.SetKeyName(32, "");
			this.masterImageListSmall.Images.SetKeyName(33, "");
			this.masterImageListSmall.Images.SetKeyName(34, "");
			this.masterImageListSmall.Images.SetKeyName(35, "");
			this.masterImageListSmall.Images.SetKeyName(36, "");
			this.masterImageListSmall.Images.SetKeyName(37, "");
			this.masterImageListSmall.Images.SetKeyName(38, "");
			this.masterImageListSmall.Images.SetKeyName(39, "");
			this.masterImageListSmall.Images.SetKeyName(40, "");
			this.masterImageListSmall.Images.SetKeyName(41, "");
			this.masterImageListSmall.Images.SetKeyName(42, "");
			this.masterImageListSmall.Images.SetKeyName(43, "");
			this.masterImageListSmall.Images.SetKeyName(44, "");
			this.masterImageListSmall.Images.SetKeyName(45, "");
			this.masterImageListSmall.Images.SetKeyName(46, "");
			this.masterImageListSmall.Images.SetKeyName(47, "");
			this.masterImageListSmall.Images.SetKeyName(48, "");
			this.masterImageListSmall.Images.SetKeyName(49, "");
			this.masterImageListSmall.Images.SetKeyName(50, "");
			this.masterImageListSmall.Images.SetKeyName(51, "");
			this.masterImageListSmall.Images.SetKeyName(52, "");
			this.masterImageListSmall.Images.SetKeyName(53, "");
			this.masterImageListSmall.Images.SetKeyName(54, "");
			this.masterImageListSmall.Images.SetKeyName(55, "");
			this.masterImageListSmall.Images.SetKeyName(56, "");
			this.masterImageListSmall.Images.SetKeyName(57, "");
			this.masterImageListSmall.Images.SetKeyName(58, "");
			this.masterImageListSmall.Images.SetKeyName(59, "");
			this.masterImageListSmall.Images.SetKeyName(60, "");
			this.masterImageListSmall.Images.SetKeyName(61, "");
			this.masterImageListSmall.Images.SetKeyName(62, "");
			this.masterImageListSmall.Images.SetKeyName(63, "");
			this.masterImageListSmall.Images.SetKeyName(64, "");
			this.masterImageListSmall.Images.SetKeyName(65, "");
			this.masterImageListSmall.Images.SetKeyName(66, "");
			this.masterImageListSmall.Images.SetKeyName(67, "");
			this.masterImageListSmall.Images.SetKeyName(68, "");
			this.masterImageListSmall.Images.SetKeyName(69, "");
			this.masterImageListSmall.Images.SetKeyName(70, "");
			this.masterImageListSmall.Images.SetKeyName(71, "");
			this.masterImageListSmall.Images.SetKeyName(72, "");
			this.masterImageListSmall.Images.SetKeyName(73, "");
			this.masterImageListSmall.Images.SetKeyName(74, "");
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.FileName = "doc1";
			// 
			// featuresStatusBar
			// 
			this.featuresStatusBar.Location = new System.Drawing.Point(0, 680);
			this.featuresStatusBar.Name = "featuresStatusBar";
			this.featuresStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.featuresStatusBarPanel});
			this.featuresStatusBar.ShowPanels = true;
			this.featuresStatusBar.Size = new System.Drawing.Size(1176, 22);
			this.featuresStatusBar.TabIndex = 24;
			// 
			// featuresStatusBarPanel
			// 
			this.featuresStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.featuresStatusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("featuresStatusBarPanel.Icon")));
			this.featuresStatusBarPanel.Name = "featuresStatusBarPanel";
			this.featuresStatusBarPanel.Width = 1159;
			// 
			// featuresToolStrip
			// 
			this.featuresToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.featuresToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.viewFeatureToolStripButton,
            this.editToolStripButton,
            this.editWorkflowToolStripButton,
            this.deleteToolStripButton,
            this.toolStripSeparator6,
            this.workflowToolStripDropDownButton,
            this.toolStripSeparator7,
            this.viewsToolStripDropDownButton,
            this.colorCodingToolStripDropDownButton,
            this.toolStripSeparator10,
            this.filtersToolStripDropDownButton,
            this.toggleFilterToolStripButton,
            this.toggleArchivedToolStripButton,
            this.groupToolStripDropDownButton,
            this.sortToolStripDropDownButton,
            this.multiEditToolStripDropDownButton,
            this.toolStripSeparator8,
            this.reportsToolStripDropDownButton,
            this.exportToolStripButton,
            this.hyperlinksToolStripDropDownButton,
            this.refreshToolStripSplitButton,
            this.toolStripSeparator9,
            this.searchForToolStripLabel,
            this.searchForToolStripComboBox,
            this.searchInToolStripLabel,
            this.searchInToolStripComboBox,
            this.searchToolStripButton,
            this.clearSearchToolStripButton,
            this.toolStripSeparator11,
            this.columnsToolStripDropDownButton});
			this.featuresToolStrip.Location = new System.Drawing.Point(0, 0);
			this.featuresToolStrip.Name = "featuresToolStrip";
			this.featuresToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.featuresToolStrip.Size = new System.Drawing.Size(1176, 25);
			this.featuresToolStrip.TabIndex = 25;
			this.featuresToolStrip.Text = "toolStrip1";
			this.featuresToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.featuresToolStrip_ItemClicked);
			// 
			// newToolStripButton
			// 
			this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.newToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_add;
			this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.newToolStripButton.Name = "newToolStripButton";
			this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.newToolStripButton.Tag = "Add";
			this.newToolStripButton.ToolTipText = "res_featuresControl_Tip_Add";
			// 
			// viewFeatureToolStripButton
			// 
			this.viewFeatureToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.viewFeatureToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_view;
			this.viewFeatureToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.viewFeatureToolStripButton.Name = "viewFeatureToolStripButton";
			this.viewFeatureToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.viewFeatureToolStripButton.Tag = "View";
			this.viewFeatureToolStripButton.ToolTipText = "res_featuresControl_Tip_View";
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_edit;
			this.editToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.editToolStripButton.Tag = "Edit";
			this.editToolStripButton.ToolTipText = "res_featuresControl_Tip_Edit";
			// 
			// editWorkflowToolStripButton
			// 
			this.editWorkflowToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.editWorkflowToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_edit_gear;
			this.editWorkflowToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.editWorkflowToolStripButton.Name = "editWorkflowToolStripButton";
			this.editWorkflowToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.editWorkflowToolStripButton.Tag = "EditWorkflow";
			this.editWorkflowToolStripButton.ToolTipText = "res_featuresControl_Tip_EditWorkflow";
			// 
			// deleteToolStripButton
			// 
			this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.deleteToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_delete;
			this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteToolStripButton.Name = "deleteToolStripButton";
			this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.deleteToolStripButton.Tag = "Delete";
			this.deleteToolStripButton.ToolTipText = "res_featuresControl_Tip_Delete";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// workflowToolStripDropDownButton
			// 
			this.workflowToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.workflowToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.gears;
			this.workflowToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.workflowToolStripDropDownButton.Name = "workflowToolStripDropDownButton";
			this.workflowToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.workflowToolStripDropDownButton.ToolTipText = "res_featuresControl_Tip_Workflow";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
			// 
			// viewsToolStripDropDownButton
			// 
			this.viewsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveViewToolStripMenuItem,
            this.saveViewToolStripSeparator});
			this.viewsToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.telescope;
			this.viewsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.viewsToolStripDropDownButton.Name = "viewsToolStripDropDownButton";
			this.viewsToolStripDropDownButton.Size = new System.Drawing.Size(66, 22);
			this.viewsToolStripDropDownButton.Text = "Views";
			this.viewsToolStripDropDownButton.ToolTipText = "res_featuresControl_Views";
			// 
			// saveViewToolStripMenuItem
			// 
			this.saveViewToolStripMenuItem.Name = "saveViewToolStripMenuItem";
			this.saveViewToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.saveViewToolStripMenuItem.Text = "res_featuresControl_Views_Save";
			this.saveViewToolStripMenuItem.Click += new System.EventHandler(this.saveViewToolStripMenuItem_Click);
			// 
			// saveViewToolStripSeparator
			// 
			this.saveViewToolStripSeparator.Name = "saveViewToolStripSeparator";
			this.saveViewToolStripSeparator.Size = new System.Drawing.Size(237, 6);
			// 
			// colorCodingToolStripDropDownButton
			// 
			this.colorCodingToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.colorCodingToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.text_rich_colored;
			this.colorCodingToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.colorCodingToolStripDropDownButton.Name = "colorCodingToolStripDropDownButton";
			this.colorCodingToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.colorCodingToolStripDropDownButton.ToolTipText = "res_ColorCoding_Tooltip";
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
			// 
			// filtersToolStripDropDownButton
			// 
			this.filtersToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.filtersToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel;
			this.filtersToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.filtersToolStripDropDownButton.Name = "filtersToolStripDropDownButton";
			this.filtersToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.filtersToolStripDropDownButton.ToolTipText = "res_featuresControl_Tip_Filter";
			// 
			// toggleFilterToolStripButton
			// 
			this.toggleFilterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toggleFilterToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.funnel_preferences;
			this.toggleFilterToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toggleFilterToolStripButton.Name = "toggleFilterToolStripButton";
			this.toggleFilterToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.toggleFilterToolStripButton.Tag = "FilterToggle";
			this.toggleFilterToolStripButton.ToolTipText = "res_featuresControl_Tip_ToggleFilter";
			// 
			// toggleArchivedToolStripButton
			// 
			this.toggleArchivedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toggleArchivedToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.books_preferences;
			this.toggleArchivedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toggleArchivedToolStripButton.Name = "toggleArchivedToolStripButton";
			this.toggleArchivedToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.toggleArchivedToolStripButton.Tag = "ArchivedToggle";
			this.toggleArchivedToolStripButton.ToolTipText = "res_featuresControl_Tip_ToggleArchived";
			// 
			// groupToolStripDropDownButton
			// 
			this.groupToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.branch;
			this.groupToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.groupToolStripDropDownButton.Name = "groupToolStripDropDownButton";
			this.groupToolStripDropDownButton.Size = new System.Drawing.Size(69, 22);
			this.groupToolStripDropDownButton.Text = "Group";
			this.groupToolStripDropDownButton.ToolTipText = "res_featuresControl_Tip_Group";
			// 
			// sortToolStripDropDownButton
			// 
			this.sortToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.sort_ascending;
			this.sortToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sortToolStripDropDownButton.Name = "sortToolStripDropDownButton";
			this.sortToolStripDropDownButton.Size = new System.Drawing.Size(57, 22);
			this.sortToolStripDropDownButton.Text = "Sort";
			this.sortToolStripDropDownButton.ToolTipText = "res_featuresControl_Tip_Sort";
			// 
			// multiEditToolStripDropDownButton
			// 
			this.multiEditToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.multiEditToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.preferences;
			this.multiEditToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.multiEditToolStripDropDownButton.Name = "multiEditToolStripDropDownButton";
			this.multiEditToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.multiEditToolStripDropDownButton.Tag = "MultiEdit";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
			// 
			// reportsToolStripDropDownButton
			// 
			this.reportsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.reportsToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.note_view;
			this.reportsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.reportsToolStripDropDownButton.Name = "reportsToolStripDropDownButton";
			this.reportsToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.reportsToolStripDropDownButton.Tag = "PrintPreview";
			this.reportsToolStripDropDownButton.ToolTipText = "res_featuresControl_Tip_Print";
			// 
			// exportToolStripButton
			// 
			this.exportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.exportToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.export1;
			this.exportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.exportToolStripButton.Name = "exportToolStripButton";
			this.exportToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.exportToolStripButton.Tag = "Export";
			this.exportToolStripButton.ToolTipText = "res_featuresControl_Tip_Export";
			// 
			// hyperlinksToolStripDropDownButton
			// 
			this.hyperlinksToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.hyperlinksToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.console;
			this.hyperlinksToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.hyperlinksToolStripDropDownButton.Name = "hyperlinksToolStripDropDownButton";
			this.hyperlinksToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.hyperlinksToolStripDropDownButton.ToolTipText = "res_contextMenu_ExternalLinks";
			// 
			// refreshToolStripSplitButton
			// 
			this.refreshToolStripSplitButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.data_refresh;
			this.refreshToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.refreshToolStripSplitButton.Name = "refreshToolStripSplitButton";
			this.refreshToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
			this.refreshToolStripSplitButton.Tag = "Refresh";
			this.refreshToolStripSplitButton.ToolTipText = "res_toolStrip_Tip_AutoRefresh";
			this.refreshToolStripSplitButton.ButtonClick += new System.EventHandler(this.refreshToolStripSplitButton_ButtonClick);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
			// 
			// searchForToolStripLabel
			// 
			this.searchForToolStripLabel.Name = "searchForToolStripLabel";
			this.searchForToolStripLabel.Size = new System.Drawing.Size(110, 22);
			this.searchForToolStripLabel.Text = "res_searchForLiteral";
			// 
			// searchForToolStripComboBox
			// 
			this.searchForToolStripComboBox.Name = "searchForToolStripComboBox";
			this.searchForToolStripComboBox.Size = new System.Drawing.Size(121, 25);
			this.searchForToolStripComboBox.ToolTipText = "res_searchForComboToolTip";
			// 
			// searchInToolStripLabel
			// 
			this.searchInToolStripLabel.Name = "searchInToolStripLabel";
			this.searchInToolStripLabel.Size = new System.Drawing.Size(69, 22);
			this.searchInToolStripLabel.Text = "res_inLiteral";
			// 
			// searchInToolStripComboBox
			// 
			this.searchInToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.searchInToolStripComboBox.Name = "searchInToolStripComboBox";
			this.searchInToolStripComboBox.Size = new System.Drawing.Size(121, 25);
			this.searchInToolStripComboBox.ToolTipText = "res_searchFieldComboToolTip";
			// 
			// searchToolStripButton
			// 
			this.searchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.searchToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.find;
			this.searchToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.searchToolStripButton.Name = "searchToolStripButton";
			this.searchToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.searchToolStripButton.Tag = "Search";
			this.searchToolStripButton.ToolTipText = "res_featuresControl_Tip_Search";
			// 
			// clearSearchToolStripButton
			// 
			this.clearSearchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.clearSearchToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.find_clear;
			this.clearSearchToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.clearSearchToolStripButton.Name = "clearSearchToolStripButton";
			this.clearSearchToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.clearSearchToolStripButton.Tag = "SearchClear";
			this.clearSearchToolStripButton.ToolTipText = "res_featuresControl_Tip_ClearSearch";
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
			// 
			// columnsToolStripDropDownButton
			// 
			this.columnsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.columnsToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.row_preferences;
			this.columnsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.columnsToolStripDropDownButton.Name = "columnsToolStripDropDownButton";
			this.columnsToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.columnsToolStripDropDownButton.Text = "res_toolTipEditColumns";
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 25);
			this.mainSplitContainer.Name = "mainSplitContainer";
			this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// mainSplitContainer.Panel1
			// 
			this.mainSplitContainer.Panel1.Controls.Add(this.featuresListView);
			// 
			// mainSplitContainer.Panel2
			// 
			this.mainSplitContainer.Panel2.Controls.Add(this.featureDetailsGroupBox);
			this.mainSplitContainer.Size = new System.Drawing.Size(1176, 655);
			this.mainSplitContainer.SplitterDistance = 488;
			this.mainSplitContainer.TabIndex = 6;
			// 
			// FeaturesControl
			// 
			this.Controls.Add(this.mainSplitContainer);
			this.Controls.Add(this.featuresStatusBar);
			this.Controls.Add(this.featuresToolStrip);
			this.Name = "FeaturesControl";
			this.Size = new System.Drawing.Size(1176, 702);
			this.featureDetailsGroupBox.ResumeLayout(false);
			this.featuresTabControl.ResumeLayout(false);
			this.featureDescriptionTabPage.ResumeLayout(false);
			this.featureNotesTabPage.ResumeLayout(false);
			this.featureAttachmentsTabPage.ResumeLayout(false);
			this.featureNotificationListTabPage.ResumeLayout(false);
			this.featureRelatedItemsTabPage.ResumeLayout(false);
			this.featureHistoryTabPage.ResumeLayout(false);
			this.featuresSCMTabPage.ResumeLayout(false);
			this.featuresWorkLogTabPage.ResumeLayout(false);
			this.featuresEmailTabPage.ResumeLayout(false);
			this.featuresAlertsTabPage.ResumeLayout(false);
			this.featuresCommentsTabPage.ResumeLayout(false);
			this.featuresContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.featuresStatusBarPanel)).EndInit();
			this.featuresToolStrip.ResumeLayout(false);
			this.featuresToolStrip.PerformLayout();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			this.mainSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Signature of the reload callback. RefreshItemsDataSet passes the selected project id,
		/// the archived flag and the inactive-project and subproject visibility flags in this
		/// order.
		/// </summary>
		public delegate void RefreshFeaturesDataSetDelegate(int selectedProjectId, bool includeArchived, bool includeInactiveProjects, bool includeSubprojects);
	}
}
