/*
 * Shows the current user's stored email messages in a list view, with a preview and attachments
 * pane below it, a filter toolbar, and a layout that is saved with the user. On load it builds the
 * columns, the group-by menu and the search combo from the user's grid settings, then restores the
 * saved filters. Every filter, search, sort or column change is written into the current user's
 * settings and then calls RefreshEmailsList. That method reloads both data sets through the
 * function the owner supplies and starts a background thread that hands each row back to the UI
 * thread with Invoke. Selecting a row loads the full message into _email, which drives the toolbar
 * permissions, the detail tabs and marking the message read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
namespace Telrino.OnTime.UserInterface.OnTimeUtils {
  /// <summary>
  /// A main tab that exposes its own split container to the base class; it returns no refresh split
  /// button because it uses a plain refresh button on its toolbar instead.
  /// </summary>
  public sealed class EmailsControl : MainTabControl, ISplittable {
    readonly System.Resources.ResourceManager _rm = Utils.GetResourceManager();
    /// <summary>
    /// Used only to fetch the searchable email fields that fill the "search in" combo.
    /// </summary>
    readonly Fields _fieldsClass = new Fields();
    /// <summary>
    /// Maps each normalized group key (see NormalizeGroupKey) to its list view group.
    /// AssignListViewGroups fills it, AddEmailToListView reads it, and every refresh clears it.
    /// </summary>
    readonly Dictionary<object, ListViewGroup> _listViewGroups = new Dictionary<object, ListViewGroup>();
    /// <summary>
    /// The background thread that fills the list. It is volatile because both threads read it;
    /// AddEmailToListView stops adding rows once a refresh has set it back to null.
    /// </summary>
    volatile Thread _listViewThread;
    /// <summary>
    /// Column order, visibility, widths and formats for the grid; it is loaded from and saved to
    /// the user's window settings.
    /// </summary>
    volatile EmailsGridSettings _gridSettings;
    /// <summary>
    /// Rows of searchable fields, kept in the same order as the items of searchInToolStripComboBox,
    /// so a combo index is also a row index here.
    /// </summary>
    DataTable _searchFieldsTable;
    /// <summary>
    /// Set while PrepareGridColumns rebuilds the columns, so the reorder and width events it raises
    /// do not write back into _gridSettings.
    /// </summary>
    bool _preparingColumns;
    /// <summary>
    /// The full message for the single selected row, or null. All toolbar actions and both detail
    /// tabs read it.
    /// </summary>
    EmailMessage _email;
    /// <summary>
    /// Project and workflow step of the item the selected email belongs to.
    /// GetAssociatedItemPermission fills them during RefreshToolbar; edit and send read them later.
    /// Both stay 0 when the item is not found.
    /// </summary>
    int _associatedItemProjectId;
    int _associatedItemWorkflowStepId;
    /// <summary>
    /// Reads through to the current user's settings, so every filter change made here is stored
    /// with those settings.
    /// </summary>
    private static EmailsFilter _emailsFilter { get { return _currentUser.Settings.EmailsFilterSettings; } }
    protected override SplitContainer _splitContainer { get { return emailsSplitContainer; } }
    protected override ToolStripSplitButton _refreshToolStripSplitButton { get { return null; } }
    public int GridHeight { get { return emailsListView.Size.Height; } }
    /// <summary>
    /// Volatile because the fill thread reads it while the UI thread may replace it.
    /// </summary>
    private volatile DataSet _emailsDataSet;
    private DataSet _emailsCountDataSet;
    /// <summary>
    /// Supplied by the owner and expected to reload EmailsDataSet and EmailsCountDataSet. When it
    /// is null, the list only shows data sets assigned from outside.
    /// </summary>
    private MethodInvoker _refreshEmailsDataSetFunction;

    /// <summary>
    /// Table 0 must hold EmailMessageId, IsAutoReply and HasAttachments, plus every DataFieldName
    /// and DataGroupName used by the column settings.
    /// </summary>
    public DataSet EmailsDataSet {
      get { return _emailsDataSet; }
      set { _emailsDataSet = value; }
    }
    /// <summary>
    /// The status bar reads the EmailCount column of the first row of its first table.
    /// </summary>
    public DataSet EmailsCountDataSet {
      get { return _emailsCountDataSet; }
      set { _emailsCountDataSet = value; }
    }
    public MethodInvoker RefreshEmailsDataSetFunction {
      get { return _refreshEmailsDataSetFunction; }
      set { _refreshEmailsDataSetFunction = value; }
    }

    #region Controls

    private IContainer components;
    private AxoToolStrip emailsToolStrip;
    private SplitContainer emailsSplitContainer;
    private AxoListView emailsListView;
    private GroupBox emailsDetailsGroupBox;
    private AxoTabControl emailsDetailsTabControl;
    private TabPage emailPreviewTabPage;
    private TabPage emailAttachmentsTabPage;
    private WebBrowserControl emailPreviewWebBrowser;
    private AttachmentsControl attachmentsControl;
    private ImageList emailDetailsImageList;
    private ToolStripButton replyToolStripButton;
    private ToolStripButton replyAllToolStripButton;
    private ToolStripButton forwardToolStripButton;
    private ToolStripButton deleteToolStripButton;
    private ToolStripButton viewItemToolStripButton;
    private ToolStripButton editItemToolStripButton;
    private StatusStrip emailsStatusStrip;
    private ToolStripButton editItemWorkflowToolStripButton;
    private ToolStripDropDownButton groupToolStripDropDownButton;
    private ToolStripDropDownButton publiclyViewableToolStripDropDownButton;
    private ToolStripButton archivedToolStripButton;
    private ToolStripDropDownButton itemTypeToolStripDropDownButton;
    private ToolStripDropDownButton dateRangeToolStripDropDownButton;
    private ToolStripLabel searchForToolStripLabel;
    private ToolStripTextBox searchForToolStripTextBox;
    private ToolStripLabel searchInToolStripLabel;
    private ToolStripComboBox searchInToolStripComboBox;
    private ToolStripButton searchToolStripButton;
    private ToolStripButton clearSearchToolStripButton;
    private ToolStripButton refreshToolStripButton;
    private ToolStripDropDownButton columnsToolStripDropDownButton;
    private ToolStripMenuItem itemTypeAllToolStripMenuItem;
    private ToolStripMenuItem itemTypeDefectsToolStripMenuItem;
    private ToolStripMenuItem itemTypeFeaturesToolStripMenuItem;
    private ToolStripMenuItem itemTypeTasksToolStripMenuItem;
    private ToolStripMenuItem itemTypeIncidentsToolStripMenuItem;
    private ToolStripMenuItem dateRangeAllToolStripMenuItem;
    private ToolStripMenuItem dateRangeTodayToolStripMenuItem;
    private ToolStripMenuItem dateRangeYesterdayToolStripMenuItem;
    private ToolStripMenuItem dateRangeThisWeekToolStripMenuItem;
    private ToolStripMenuItem dateRangeLastWeekToolStripMenuItem;
    private ToolStripMenuItem dateRangeLast10ToolStripMenuItem;
    private ToolStripMenuItem dateRangeLast30ToolStripMenuItem;
    private ToolStripMenuItem dateRangeCustomToolStripMenuItem;
    private ToolStripMenuItem publiclyViewableNoToolStripMenuItem;
    private ToolStripMenuItem publiclyViewableYesToolStripMenuItem;
    private ToolStripStatusLabel emailsToolStripStatusLabel;
    private ToolStripDropDownButton incomingToolStripDropDownButton;
    private ToolStripMenuItem incomingNoToolStripMenuItem;
    private ToolStripMenuItem incomingYesToolStripMenuItem;
    private ImageList emailsListViewImageList;
    private System.Windows.Forms.Timer readEmailTimer;

    #region Designer generated code

    /// <summary>
    /// Builds the toolbar, the list above the detail tabs, the status strip and the read timer, and
    /// wires their handlers. Every text that starts with "res_" is a resource key that Localize
    /// later replaces.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
      System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailsControl));
      this.emailsToolStrip = new Telrino.WinControls.AxoToolStrip();
      this.replyToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.replyAllToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.forwardToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
      toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.viewItemToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.editItemToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.editItemWorkflowToolStripButton = new System.Windows.Forms.ToolStripButton();
      toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.groupToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.archivedToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.incomingToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      this.incomingYesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.incomingNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.publiclyViewableToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      this.publiclyViewableYesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.publiclyViewableNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.itemTypeToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      this.itemTypeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.itemTypeDefectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.itemTypeFeaturesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.itemTypeTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.itemTypeIncidentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dateRangeToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      this.dateRangeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.dateRangeTodayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dateRangeYesterdayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.dateRangeThisWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dateRangeLastWeekToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
      this.dateRangeLast10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dateRangeLast30ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
      this.dateRangeCustomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.searchForToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.searchForToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
      this.searchInToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.searchInToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
      this.searchToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.clearSearchToolStripButton = new System.Windows.Forms.ToolStripButton();
      toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.columnsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
      this.emailsSplitContainer = new System.Windows.Forms.SplitContainer();
      this.emailsListView = new Telrino.WinControls.AxoListView();
      this.emailsListViewImageList = new System.Windows.Forms.ImageList(this.components);
      this.emailsDetailsGroupBox = new System.Windows.Forms.GroupBox();
      this.emailsDetailsTabControl = new Telrino.WinControls.AxoTabControl();
      this.emailPreviewTabPage = new System.Windows.Forms.TabPage();
      this.emailPreviewWebBrowser = new Telrino.WinControls.WebBrowserControl();
      this.emailAttachmentsTabPage = new System.Windows.Forms.TabPage();
      this.attachmentsControl = new Telrino.OnTimeWinControls.AttachmentsControl();
      this.emailDetailsImageList = new System.Windows.Forms.ImageList(this.components);
      this.emailsStatusStrip = new System.Windows.Forms.StatusStrip();
      this.emailsToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.readEmailTimer = new System.Windows.Forms.Timer(this.components);
      this.emailsToolStrip.SuspendLayout();
      this.emailsSplitContainer.Panel1.SuspendLayout();
      this.emailsSplitContainer.Panel2.SuspendLayout();
      this.emailsSplitContainer.SuspendLayout();
      this.emailsDetailsGroupBox.SuspendLayout();
      this.emailsDetailsTabControl.SuspendLayout();
      this.emailPreviewTabPage.SuspendLayout();
      this.emailAttachmentsTabPage.SuspendLayout();
      this.emailsStatusStrip.SuspendLayout();
      this.SuspendLayout();
      //
      //emailsToolStrip
      //
      this.emailsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.emailsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.replyToolStripButton,
            this.replyAllToolStripButton,
            this.forwardToolStripButton,
            this.deleteToolStripButton,
            toolStripSeparator1,
            this.viewItemToolStripButton,
            this.editItemToolStripButton,
            this.editItemWorkflowToolStripButton,
            toolStripSeparator2,
            this.groupToolStripDropDownButton,
            toolStripSeparator3,
            this.archivedToolStripButton,
            this.incomingToolStripDropDownButton,
            this.publiclyViewableToolStripDropDownButton,
            this.itemTypeToolStripDropDownButton,
            this.dateRangeToolStripDropDownButton,
            toolStripSeparator4,
            this.searchForToolStripLabel,
            this.searchForToolStripTextBox,
            this.searchInToolStripLabel,
            this.searchInToolStripComboBox,
            this.searchToolStripButton,
            this.clearSearchToolStripButton,
            toolStripSeparator5,
            this.refreshToolStripButton,
            this.columnsToolStripDropDownButton});
      this.emailsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this.emailsToolStrip.Location = new System.Drawing.Point(0, 0);
      this.emailsToolStrip.Name = "emailsToolStrip";
      this.emailsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.emailsToolStrip.Size = new System.Drawing.Size(944, 25);
      this.emailsToolStrip.TabIndex = 0;
      this.emailsToolStrip.Text = "toolStrip1";
      //
      //replyToolStripButton
      //
      this.replyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.replyToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_out;
      this.replyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.replyToolStripButton.Name = "replyToolStripButton";
      this.replyToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.replyToolStripButton.Text = "res_emailListControl_ReplyToolTip";
      this.replyToolStripButton.Click += new System.EventHandler(this.replyToolStripButton_Click);
      //
      //replyAllToolStripButton
      //
      this.replyAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.replyAllToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_out_double;
      this.replyAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.replyAllToolStripButton.Name = "replyAllToolStripButton";
      this.replyAllToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.replyAllToolStripButton.Text = "res_emailListControl_ReplyAllToolTip";
      this.replyAllToolStripButton.Click += new System.EventHandler(this.replyAllToolStripButton_Click);
      //
      //forwardToolStripButton
      //
      this.forwardToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.forwardToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_forward;
      this.forwardToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.forwardToolStripButton.Name = "forwardToolStripButton";
      this.forwardToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.forwardToolStripButton.Text = "res_emailListControl_ForwardToolTip";
      this.forwardToolStripButton.Click += new System.EventHandler(this.forwardToolStripButton_Click);
      //
      //deleteToolStripButton
      //
      this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.deleteToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_delete;
      this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.deleteToolStripButton.Name = "deleteToolStripButton";
      this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.deleteToolStripButton.Text = "res_emailListControl_DeleteToolTip";
      this.deleteToolStripButton.Click += new System.EventHandler(this.deleteToolStripButton_Click);
      //
      //toolStripSeparator1
      //
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      //
      //viewItemToolStripButton
      //
      this.viewItemToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.viewItemToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.view;
      this.viewItemToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.viewItemToolStripButton.Name = "viewItemToolStripButton";
      this.viewItemToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.viewItemToolStripButton.Text = "res_viewItemToolTip";
      this.viewItemToolStripButton.Click += new System.EventHandler(this.viewItemToolStripButton_Click);
      //
      //editItemToolStripButton
      //
      this.editItemToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.editItemToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.edit;
      this.editItemToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.editItemToolStripButton.Name = "editItemToolStripButton";
      this.editItemToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.editItemToolStripButton.Text = "res_editWorkLogItem";
      this.editItemToolStripButton.Click += new System.EventHandler(this.editItemToolStripButton_Click);
      //
      //editItemWorkflowToolStripButton
      //
      this.editItemWorkflowToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.editItemWorkflowToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.edit_gear;
      this.editItemWorkflowToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.editItemWorkflowToolStripButton.Name = "editItemWorkflowToolStripButton";
      this.editItemWorkflowToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.editItemWorkflowToolStripButton.Text = "res_editWorkLogItemInWorkflow";
      this.editItemWorkflowToolStripButton.Click += new System.EventHandler(this.editItemWorkflowToolStripButton_Click);
      //
      //toolStripSeparator2
      //
      toolStripSeparator2.Name = "toolStripSeparator2";
      toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      //
      //groupToolStripDropDownButton
      //
      this.groupToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.branch;
      this.groupToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.groupToolStripDropDownButton.Name = "groupToolStripDropDownButton";
      this.groupToolStripDropDownButton.Size = new System.Drawing.Size(172, 22);
      this.groupToolStripDropDownButton.Text = "res_defectsControl_Group";
      this.groupToolStripDropDownButton.ToolTipText = "res_emailsControl_Tip_Group";
      this.groupToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.groupToolStripDropDownButton_DropDownItemClicked);
      //
      //toolStripSeparator3
      //
      toolStripSeparator3.Name = "toolStripSeparator3";
      toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
      //
      //archivedToolStripButton
      //
      this.archivedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.archivedToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.books_preferences;
      this.archivedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.archivedToolStripButton.Name = "archivedToolStripButton";
      this.archivedToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.archivedToolStripButton.Text = "res_emailsControl_Tip_ToggleArchived";
      this.archivedToolStripButton.Click += new System.EventHandler(this.archivedToolStripButton_Click);
      //
      //incomingToolStripDropDownButton
      //
      this.incomingToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.incomingToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.incomingYesToolStripMenuItem,
            this.incomingNoToolStripMenuItem});
      this.incomingToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_funnel;
      this.incomingToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.incomingToolStripDropDownButton.Name = "incomingToolStripDropDownButton";
      this.incomingToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      this.incomingToolStripDropDownButton.Text = "res_emailsControl_Tip_ToggleIncoming";
      this.incomingToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.incomingToolStripDropDownButton_DropDownItemClicked);
      //
      //incomingYesToolStripMenuItem
      //
      this.incomingYesToolStripMenuItem.Name = "incomingYesToolStripMenuItem";
      this.incomingYesToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
      this.incomingYesToolStripMenuItem.Text = "res_emailsControl_Incoming";
      //
      //incomingNoToolStripMenuItem
      //
      this.incomingNoToolStripMenuItem.Name = "incomingNoToolStripMenuItem";
      this.incomingNoToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
      this.incomingNoToolStripMenuItem.Text = "res_emailsControl_Outgoing";
      //
      //publiclyViewableToolStripDropDownButton
      //
      this.publiclyViewableToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.publiclyViewableToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.publiclyViewableYesToolStripMenuItem,
            this.publiclyViewableNoToolStripMenuItem});
      this.publiclyViewableToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.businessmen_funnel;
      this.publiclyViewableToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.publiclyViewableToolStripDropDownButton.Name = "publiclyViewableToolStripDropDownButton";
      this.publiclyViewableToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      this.publiclyViewableToolStripDropDownButton.Text = "res_emailsControl_Tip_PubliclyViewable";
      this.publiclyViewableToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.publiclyViewableToolStripDropDownButton_DropDownItemClicked);
      //
      //publiclyViewableYesToolStripMenuItem
      //
      this.publiclyViewableYesToolStripMenuItem.Name = "publiclyViewableYesToolStripMenuItem";
      this.publiclyViewableYesToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
      this.publiclyViewableYesToolStripMenuItem.Text = "res_emailsControl_PubliclyViewable";
      //
      //publiclyViewableNoToolStripMenuItem
      //
      this.publiclyViewableNoToolStripMenuItem.Name = "publiclyViewableNoToolStripMenuItem";
      this.publiclyViewableNoToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
      this.publiclyViewableNoToolStripMenuItem.Text = "res_emailsControl_NotPubliclyViewable";
      //
      //itemTypeToolStripDropDownButton
      //
      this.itemTypeToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.itemTypeToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemTypeAllToolStripMenuItem,
            toolStripSeparator6,
            this.itemTypeDefectsToolStripMenuItem,
            this.itemTypeFeaturesToolStripMenuItem,
            this.itemTypeTasksToolStripMenuItem,
            this.itemTypeIncidentsToolStripMenuItem});
      this.itemTypeToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.cubes_funnel;
      this.itemTypeToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.itemTypeToolStripDropDownButton.Name = "itemTypeToolStripDropDownButton";
      this.itemTypeToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      this.itemTypeToolStripDropDownButton.Text = "res_workLogsControl_Menu_ItemType";
      this.itemTypeToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.itemTypeToolStripDropDownButton_DropDownItemClicked);
      //
      //itemTypeAllToolStripMenuItem
      //
      this.itemTypeAllToolStripMenuItem.Name = "itemTypeAllToolStripMenuItem";
      this.itemTypeAllToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
      this.itemTypeAllToolStripMenuItem.Text = "res_workLogsControl_All";
      //
      //toolStripSeparator6
      //
      toolStripSeparator6.Name = "toolStripSeparator6";
      toolStripSeparator6.Size = new System.Drawing.Size(290, 6);
      //
      //itemTypeDefectsToolStripMenuItem
      //
      this.itemTypeDefectsToolStripMenuItem.Name = "itemTypeDefectsToolStripMenuItem";
      this.itemTypeDefectsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
      this.itemTypeDefectsToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Defects";
      //
      //itemTypeFeaturesToolStripMenuItem
      //
      this.itemTypeFeaturesToolStripMenuItem.Name = "itemTypeFeaturesToolStripMenuItem";
      this.itemTypeFeaturesToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
      this.itemTypeFeaturesToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Features";
      //
      //itemTypeTasksToolStripMenuItem
      //
      this.itemTypeTasksToolStripMenuItem.Name = "itemTypeTasksToolStripMenuItem";
      this.itemTypeTasksToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
      this.itemTypeTasksToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Tasks";
      //
      //itemTypeIncidentsToolStripMenuItem
      //
      this.itemTypeIncidentsToolStripMenuItem.Name = "itemTypeIncidentsToolStripMenuItem";
      this.itemTypeIncidentsToolStripMenuItem.Size = new System.Drawing.Size(293, 22);
      this.itemTypeIncidentsToolStripMenuItem.Text = "res_auditTrails_Menu_ItemType_Incidents";
      //
      //dateRangeToolStripDropDownButton
      //
      this.dateRangeToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.dateRangeToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateRangeAllToolStripMenuItem,
            toolStripSeparator7,
            this.dateRangeTodayToolStripMenuItem,
            this.dateRangeYesterdayToolStripMenuItem,
            toolStripSeparator8,
            this.dateRangeThisWeekToolStripMenuItem,
            this.dateRangeLastWeekToolStripMenuItem,
            toolStripSeparator9,
            this.dateRangeLast10ToolStripMenuItem,
            this.dateRangeLast30ToolStripMenuItem,
            toolStripSeparator10,
            this.dateRangeCustomToolStripMenuItem});
      this.dateRangeToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.calendar_funnel;
      this.dateRangeToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.dateRangeToolStripDropDownButton.Name = "dateRangeToolStripDropDownButton";
      this.dateRangeToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
      this.dateRangeToolStripDropDownButton.Text = "res_workLogsControl_Menu_DateRange";
      this.dateRangeToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.dateRangeToolStripDropDownButton_DropDownItemClicked);
      //
      //dateRangeAllToolStripMenuItem
      //
      this.dateRangeAllToolStripMenuItem.Name = "dateRangeAllToolStripMenuItem";
      this.dateRangeAllToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeAllToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_All";
      //
      //toolStripSeparator7
      //
      toolStripSeparator7.Name = "toolStripSeparator7";
      toolStripSeparator7.Size = new System.Drawing.Size(307, 6);
      //
      //dateRangeTodayToolStripMenuItem
      //
      this.dateRangeTodayToolStripMenuItem.Name = "dateRangeTodayToolStripMenuItem";
      this.dateRangeTodayToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeTodayToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Today";
      //
      //dateRangeYesterdayToolStripMenuItem
      //
      this.dateRangeYesterdayToolStripMenuItem.Name = "dateRangeYesterdayToolStripMenuItem";
      this.dateRangeYesterdayToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeYesterdayToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Yesterday";
      //
      //toolStripSeparator8
      //
      toolStripSeparator8.Name = "toolStripSeparator8";
      toolStripSeparator8.Size = new System.Drawing.Size(307, 6);
      //
      //dateRangeThisWeekToolStripMenuItem
      //
      this.dateRangeThisWeekToolStripMenuItem.Name = "dateRangeThisWeekToolStripMenuItem";
      this.dateRangeThisWeekToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeThisWeekToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_ThisWeek";
      //
      //dateRangeLastWeekToolStripMenuItem
      //
      this.dateRangeLastWeekToolStripMenuItem.Name = "dateRangeLastWeekToolStripMenuItem";
      this.dateRangeLastWeekToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeLastWeekToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_LastWeek";
      //
      //toolStripSeparator9
      //
      toolStripSeparator9.Name = "toolStripSeparator9";
      toolStripSeparator9.Size = new System.Drawing.Size(307, 6);
      //
      //dateRangeLast10ToolStripMenuItem
      //
      this.dateRangeLast10ToolStripMenuItem.Name = "dateRangeLast10ToolStripMenuItem";
      this.dateRangeLast10ToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeLast10ToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Last10Days";
      //
      //dateRangeLast30ToolStripMenuItem
      //
      this.dateRangeLast30ToolStripMenuItem.Name = "dateRangeLast30ToolStripMenuItem";
      this.dateRangeLast30ToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeLast30ToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Last30Days";
      //
      //toolStripSeparator10
      //
      toolStripSeparator10.Name = "toolStripSeparator10";
      toolStripSeparator10.Size = new System.Drawing.Size(307, 6);
      //
      //dateRangeCustomToolStripMenuItem
      //
      this.dateRangeCustomToolStripMenuItem.Name = "dateRangeCustomToolStripMenuItem";
      this.dateRangeCustomToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
      this.dateRangeCustomToolStripMenuItem.Text = "res_auditTrails_Menu_DateRange_Custom";
      //
      //toolStripSeparator4
      //
      toolStripSeparator4.Name = "toolStripSeparator4";
      toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
      //
      //searchForToolStripLabel
      //
      this.searchForToolStripLabel.Name = "searchForToolStripLabel";
      this.searchForToolStripLabel.Size = new System.Drawing.Size(110, 22);
      this.searchForToolStripLabel.Text = "res_searchForLiteral";
      //
      //searchForToolStripTextBox
      //
      this.searchForToolStripTextBox.Name = "searchForToolStripTextBox";
      this.searchForToolStripTextBox.Size = new System.Drawing.Size(121, 25);
      this.searchForToolStripTextBox.ToolTipText = "res_searchForComboToolTip";
      this.searchForToolStripTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchForToolStripTextBox_KeyPress);
      //
      //searchInToolStripLabel
      //
      this.searchInToolStripLabel.Name = "searchInToolStripLabel";
      this.searchInToolStripLabel.Size = new System.Drawing.Size(69, 22);
      this.searchInToolStripLabel.Text = "res_inLiteral";
      //
      //searchInToolStripComboBox
      //
      this.searchInToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.searchInToolStripComboBox.Name = "searchInToolStripComboBox";
      this.searchInToolStripComboBox.Size = new System.Drawing.Size(121, 25);
      this.searchInToolStripComboBox.ToolTipText = "res_searchFieldComboToolTip";
      //
      //searchToolStripButton
      //
      this.searchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.searchToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.find;
      this.searchToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.searchToolStripButton.Name = "searchToolStripButton";
      this.searchToolStripButton.Size = new System.Drawing.Size(23, 20);
      this.searchToolStripButton.Text = "res_emailsControl_Tip_Search";
      this.searchToolStripButton.Click += new System.EventHandler(this.searchToolStripButton_Click);
      //
      //clearSearchToolStripButton
      //
      this.clearSearchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.clearSearchToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.find_clear;
      this.clearSearchToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.clearSearchToolStripButton.Name = "clearSearchToolStripButton";
      this.clearSearchToolStripButton.Size = new System.Drawing.Size(23, 20);
      this.clearSearchToolStripButton.Text = "res_defectsControl_Tip_ClearSearch";
      this.clearSearchToolStripButton.Click += new System.EventHandler(this.clearSearchToolStripButton_Click);
      //
      //toolStripSeparator5
      //
      toolStripSeparator5.Name = "toolStripSeparator5";
      toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
      //
      //refreshToolStripButton
      //
      this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.refreshToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.data_refresh;
      this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.refreshToolStripButton.Name = "refreshToolStripButton";
      this.refreshToolStripButton.Size = new System.Drawing.Size(23, 20);
      this.refreshToolStripButton.Text = "res_emailsControl_Tip_Refresh";
      this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
      //
      //columnsToolStripDropDownButton
      //
      this.columnsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.columnsToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.row_preferences;
      this.columnsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.columnsToolStripDropDownButton.Name = "columnsToolStripDropDownButton";
      this.columnsToolStripDropDownButton.Size = new System.Drawing.Size(29, 20);
      this.columnsToolStripDropDownButton.Text = "res_toolTipEditColumns";
      this.columnsToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.columnsToolStripDropDownButton_DropDownItemClicked);
      //
      //emailsSplitContainer
      //
      this.emailsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.emailsSplitContainer.Location = new System.Drawing.Point(0, 25);
      this.emailsSplitContainer.Name = "emailsSplitContainer";
      this.emailsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      //
      //emailsSplitContainer.Panel1
      //
      this.emailsSplitContainer.Panel1.Controls.Add(this.emailsListView);
      //
      //emailsSplitContainer.Panel2
      //
      this.emailsSplitContainer.Panel2.Controls.Add(this.emailsDetailsGroupBox);
      this.emailsSplitContainer.Size = new System.Drawing.Size(944, 747);
      this.emailsSplitContainer.SplitterDistance = 317;
      this.emailsSplitContainer.TabIndex = 1;
      //
      //emailsListView
      //
      this.emailsListView.AllowColumnReorder = true;
      this.emailsListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.emailsListView.FullRowSelect = true;
      this.emailsListView.GridLines = true;
      this.emailsListView.HideSelection = false;
      this.emailsListView.Location = new System.Drawing.Point(0, 0);
      this.emailsListView.MultiSelect = false;
      this.emailsListView.Name = "emailsListView";
      this.emailsListView.Size = new System.Drawing.Size(944, 317);
      this.emailsListView.SmallImageList = this.emailsListViewImageList;
      this.emailsListView.TabIndex = 0;
      this.emailsListView.UseCompatibleStateImageBehavior = false;
      this.emailsListView.View = System.Windows.Forms.View.Details;
      this.emailsListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.emailsListView_ColumnWidthChanged);
      this.emailsListView.SelectedIndexChanged += new System.EventHandler(this.emailsListView_SelectedIndexChanged);
      this.emailsListView.DoubleClick += new System.EventHandler(this.emailsListView_DoubleClick);
      this.emailsListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.emailsListView_ColumnClick);
      this.emailsListView.ColumnReordered += new System.Windows.Forms.ColumnReorderedEventHandler(this.emailsListView_ColumnReordered);
      this.emailsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.emailsListView_KeyDown);
      //
      //emailsListViewImageList
      //
      this.emailsListViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("emailsListViewImageList.ImageStream")));
      this.emailsListViewImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.emailsListViewImageList.Images.SetKeyName(0, "paperclip.png");
      //
      //emailsDetailsGroupBox
      //
      this.emailsDetailsGroupBox.Controls.Add(this.emailsDetailsTabControl);
      this.emailsDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.emailsDetailsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.emailsDetailsGroupBox.Location = new System.Drawing.Point(0, 0);
      this.emailsDetailsGroupBox.Name = "emailsDetailsGroupBox";
      this.emailsDetailsGroupBox.Size = new System.Drawing.Size(944, 426);
      this.emailsDetailsGroupBox.TabIndex = 0;
      this.emailsDetailsGroupBox.TabStop = false;
      //
      //emailsDetailsTabControl
      //
      this.emailsDetailsTabControl.Controls.Add(this.emailPreviewTabPage);
      this.emailsDetailsTabControl.Controls.Add(this.emailAttachmentsTabPage);
      this.emailsDetailsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.emailsDetailsTabControl.ImageList = this.emailDetailsImageList;
      this.emailsDetailsTabControl.Location = new System.Drawing.Point(3, 16);
      this.emailsDetailsTabControl.Name = "emailsDetailsTabControl";
      this.emailsDetailsTabControl.SelectedIndex = 0;
      this.emailsDetailsTabControl.Size = new System.Drawing.Size(938, 407);
      this.emailsDetailsTabControl.TabIndex = 0;
      this.emailsDetailsTabControl.SelectedIndexChanged += new System.EventHandler(this.emailsDetailsTabControl_SelectedIndexChanged);
      //
      //emailPreviewTabPage
      //
      this.emailPreviewTabPage.Controls.Add(this.emailPreviewWebBrowser);
      this.emailPreviewTabPage.ImageIndex = 0;
      this.emailPreviewTabPage.Location = new System.Drawing.Point(4, 31);
      this.emailPreviewTabPage.Name = "emailPreviewTabPage";
      this.emailPreviewTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.emailPreviewTabPage.Size = new System.Drawing.Size(930, 372);
      this.emailPreviewTabPage.TabIndex = 0;
      this.emailPreviewTabPage.Text = "res_emailsControl_EmailPreview";
      //
      //emailPreviewWebBrowser
      //
      this.emailPreviewWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
      this.emailPreviewWebBrowser.Location = new System.Drawing.Point(3, 3);
      this.emailPreviewWebBrowser.Name = "emailPreviewWebBrowser";
      this.emailPreviewWebBrowser.Size = new System.Drawing.Size(924, 366);
      this.emailPreviewWebBrowser.TabIndex = 0;
      this.emailPreviewWebBrowser.AttachmentLinkClick += new System.EventHandler<Telrino.WinControls.AttachmentLinkClickEventArgs>(this.emailPreviewWebBrowser_AttachmentLinkClick);
      //
      //emailAttachmentsTabPage
      //
      this.emailAttachmentsTabPage.Controls.Add(this.attachmentsControl);
      this.emailAttachmentsTabPage.ImageIndex = 1;
      this.emailAttachmentsTabPage.Location = new System.Drawing.Point(4, 31);
      this.emailAttachmentsTabPage.Name = "emailAttachmentsTabPage";
      this.emailAttachmentsTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.emailAttachmentsTabPage.Size = new System.Drawing.Size(930, 372);
      this.emailAttachmentsTabPage.TabIndex = 1;
      this.emailAttachmentsTabPage.Text = "res_defectsControl_Tab_Attachments";
      //
      //attachmentsControl
      //
      this.attachmentsControl.AutoScroll = true;
      this.attachmentsControl.AutoScrollMinSize = new System.Drawing.Size(0, 172);
      this.attachmentsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.attachmentsControl.EmailMessageId = 0;
      this.attachmentsControl.ItemId = 0;
      this.attachmentsControl.Location = new System.Drawing.Point(3, 3);
      this.attachmentsControl.Name = "attachmentsControl";
      this.attachmentsControl.Size = new System.Drawing.Size(924, 366);
      this.attachmentsControl.SourceType = Telrino.OnTime.DataLayer.AttachmentSourceTypes.Defects;
      this.attachmentsControl.TabIndex = 0;
      //
      //emailDetailsImageList
      //
      this.emailDetailsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("emailDetailsImageList.ImageStream")));
      this.emailDetailsImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.emailDetailsImageList.Images.SetKeyName(0, "mailbox_empty.png");
      this.emailDetailsImageList.Images.SetKeyName(1, "paperclip.png");
      //
      //emailsStatusStrip
      //
      this.emailsStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emailsToolStripStatusLabel});
      this.emailsStatusStrip.Location = new System.Drawing.Point(0, 772);
      this.emailsStatusStrip.Name = "emailsStatusStrip";
      this.emailsStatusStrip.Size = new System.Drawing.Size(944, 22);
      this.emailsStatusStrip.TabIndex = 2;
      this.emailsStatusStrip.Text = "statusStrip1";
      //
      //emailsToolStripStatusLabel
      //
      this.emailsToolStripStatusLabel.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail;
      this.emailsToolStripStatusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.emailsToolStripStatusLabel.Name = "emailsToolStripStatusLabel";
      this.emailsToolStripStatusLabel.Size = new System.Drawing.Size(16, 17);
      this.emailsToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      //readEmailTimer
      //
      this.readEmailTimer.Tick += new System.EventHandler(this.readEmailTimer_Tick);
      //
      //EmailsControl
      //
      this.Controls.Add(this.emailsSplitContainer);
      this.Controls.Add(this.emailsToolStrip);
      this.Controls.Add(this.emailsStatusStrip);
      this.Name = "EmailsControl";
      this.Size = new System.Drawing.Size(944, 794);
      this.emailsToolStrip.ResumeLayout(false);
      this.emailsToolStrip.PerformLayout();
      this.emailsSplitContainer.Panel1.ResumeLayout(false);
      this.emailsSplitContainer.Panel2.ResumeLayout(false);
      this.emailsSplitContainer.ResumeLayout(false);
      this.emailsDetailsGroupBox.ResumeLayout(false);
      this.emailsDetailsTabControl.ResumeLayout(false);
      this.emailPreviewTabPage.ResumeLayout(false);
      this.emailAttachmentsTabPage.ResumeLayout(false);
      this.emailsStatusStrip.ResumeLayout(false);
      this.emailsStatusStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #endregion

    #region Constructors & Destructors

    /// <summary>
    /// Menu item Tags are what the click handlers compare against, so they are set in code and only
    /// the visible texts get localized.
    /// </summary>
    public EmailsControl() {
      InitializeComponent();

      // Set constant tag values after deciding on one element - its text - to localize
      itemTypeAllToolStripMenuItem.Tag = "All";
      dateRangeAllToolStripMenuItem.Tag = DateRangeFilters.None;
      dateRangeTodayToolStripMenuItem.Tag = DateRangeFilters.Today;
      dateRangeYesterdayToolStripMenuItem.Tag = DateRangeFilters.Yesterday;
      dateRangeThisWeekToolStripMenuItem.Tag = DateRangeFilters.ThisWeek;
      dateRangeLastWeekToolStripMenuItem.Tag = DateRangeFilters.LastWeek;
      dateRangeLast10ToolStripMenuItem.Tag = DateRangeFilters.Last10Days;
      dateRangeLast30ToolStripMenuItem.Tag = DateRangeFilters.Last30Days;
      dateRangeCustomToolStripMenuItem.Tag = DateRangeFilters.Custom;

      // Tells the base tab class which main tab this control is.
      _mainTab = MainTabs.Emails;
    }

    /// <summary>
    /// Disposes the search fields table that FillSearchCombo created. The two data sets assigned
    /// from outside are not disposed here.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        // Release resources
        _email = null;
        if (components != null) {
          components.Dispose();
        }
        if (_searchFieldsTable != null) {
          _searchFieldsTable.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    /// <summary>
    /// Nothing beyond the base load runs in design mode. LoadControl must come before Localize,
    /// because Localize translates the column headers and menu texts that LoadControl creates.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      if (DesignMode) {
        return;
      }

      LoadControl();
      Localize();
      // FillGroupByMenu leaves the group menu empty on such systems, and the button is disabled as
      // well.
      if (!Utils.OSSupportsGrouping) {
        groupToolStripDropDownButton.Enabled = false;
      }
    }

    /// <summary>
    /// The grid settings are loaded first because PrepareGridColumns, FillGroupByMenu and
    /// SetUserPreferences all read them. SetUserPreferences runs last because it checks menu items
    /// that the earlier steps build.
    /// </summary>
    void LoadControl() {
      // Load grid preferences
      _gridSettings = new EmailsGridSettings();
      _gridSettings.SetSettings(_currentUser.Settings.WindowSettings.EmailsGridSettings);

      PrepareGridColumns();

      FillGroupByMenu();
      FillSearchCombo();

      RefreshToolbar();

      SetUserPreferences();
    }

    /// <summary>
    /// A header whose text starts with "res_" has that prefix removed and the rest looked up as a
    /// resource key, with the item-type replacement strings applied. For example, "res_Subject" is
    /// looked up as "Subject".
    /// </summary>
    void Localize() {
      OnTimeApplication.LocalizeControl(this);
      foreach (ColumnHeader header in emailsListView.Columns) {
        if (header.Text.StartsWith("res_")) {
          header.Text = Utils.GetResourceString(_rm, header.Text.Remove(0, 4), _gs.ItemTypeReplacementStrings);
        }
      }
      OnTimeApplication.LocalizeMenuItems(emailsToolStrip.Items);
    }

    /// <summary>
    /// Clears rows, groups and columns, then adds one header for each visible column setting, in
    /// the order of the settings. Widths have a floor of 10 pixels, so a saved width of 0 comes
    /// back as 10. The flag is cleared in the finally block even if building a header throws.
    /// </summary>
    void PrepareGridColumns() {
      _preparingColumns = true;
      emailsListView.BeginUpdate();
      try {
        emailsListView.ClearItems();

        emailsListView.Groups.Clear();
        emailsListView.ShowGroups = false;
        emailsListView.Columns.Clear();

        // The columns menu is rebuilt first so that its check marks match the visibility used
        // below.
        RefreshGridSettingsMenu();

        foreach (ColumnSetting cs in _gridSettings.ColumnSettings) {
          if (cs.IsVisible) {
            var header = new ColumnHeader {
              Text = cs.HeaderNameIsResource ? _rm.GetString(cs.HeaderName) : cs.HeaderName,
              Width = Math.Max(10, cs.Size),
            };

            emailsListView.Columns.Add(header);
          }
        }
      }
      finally {
        emailsListView.EndUpdate();
        _preparingColumns = false;
      }
    }

    /// <summary>
    /// Adds one checkable item for every column setting, hidden ones included. Each item's Tag is
    /// the column's DataFieldName, which the columns click handler uses to find the setting again.
    /// </summary>
    void RefreshGridSettingsMenu() {
      Utils.ClearToolStripItemCollection(columnsToolStripDropDownButton.DropDownItems);

      for (var i = 0; i < _gridSettings.ColumnSettings.Count; i++) {
        var cs = _gridSettings.ColumnSettings[i];
        var tsmi = new ToolStripMenuItem(cs.HeaderNameIsResource ? _rm.GetString(cs.HeaderName) : cs.HeaderName) {
          Tag = cs.DataFieldName,
          Checked = cs.IsVisible
        };
        columnsToolStripDropDownButton.DropDownItems.Add(tsmi);
      }
    }

    /// <summary>
    /// Restores toolbar layout, grouping, filter check marks, search text, splitter height and the
    /// detail tab from the current user's settings.
    /// </summary>
    void SetUserPreferences() {
      emailsToolStrip.SetState(_rm, _currentUser.Settings.WindowSettings.MainWindow.EmailsToolbarHiddenButtons);

      if (Utils.OSSupportsGrouping) {
        // ChangeGroupBy is called with false so that no reload happens during load. If the saved
        // group name has no menu item, nothing is checked.
        var mi = GetMenuButtonItemByTag(groupToolStripDropDownButton, _currentUser.Settings.EmailsGroupByField);
        if (mi != null && mi.Tag != null) {
          ChangeGroupBy(mi, false);
        }
      }

      archivedToolStripButton.Checked = _emailsFilter.IncludeArchived;

      // An item is checked when its flag bit is set. Direction Incoming|Outgoing checks both
      // items; Incoming alone checks only the first.
      incomingYesToolStripMenuItem.Checked = (_emailsFilter.Direction & EmailsFilter.DirectionFlags.Incoming) == EmailsFilter.DirectionFlags.Incoming;
      incomingNoToolStripMenuItem.Checked = (_emailsFilter.Direction & EmailsFilter.DirectionFlags.Outgoing) == EmailsFilter.DirectionFlags.Outgoing;

      publiclyViewableYesToolStripMenuItem.Checked = (_emailsFilter.PubliclyViewable & EmailsFilter.PubliclyViewableFlags.Yes) == EmailsFilter.PubliclyViewableFlags.Yes;
      publiclyViewableNoToolStripMenuItem.Checked = (_emailsFilter.PubliclyViewable & EmailsFilter.PubliclyViewableFlags.No) == EmailsFilter.PubliclyViewableFlags.No;

      itemTypeDefectsToolStripMenuItem.Checked = (_emailsFilter.IncludeItemTypes & EmailsFilter.ItemTypeFlags.Defects) == EmailsFilter.ItemTypeFlags.Defects;
      itemTypeFeaturesToolStripMenuItem.Checked = (_emailsFilter.IncludeItemTypes & EmailsFilter.ItemTypeFlags.Features) == EmailsFilter.ItemTypeFlags.Features;
      itemTypeTasksToolStripMenuItem.Checked = (_emailsFilter.IncludeItemTypes & EmailsFilter.ItemTypeFlags.Tasks) == EmailsFilter.ItemTypeFlags.Tasks;
      itemTypeIncidentsToolStripMenuItem.Checked = (_emailsFilter.IncludeItemTypes & EmailsFilter.ItemTypeFlags.Incidents) == EmailsFilter.ItemTypeFlags.Incidents;

      // Every date range item is unchecked first, so at most the one matching item ends up
      // checked.
      bool found = false;
      UncheckMenuItems(dateRangeToolStripDropDownButton.DropDownItems);
      // A saved date range is only restored if a menu entry has its tag; otherwise the filter is
      // reset to All.
      if (_emailsFilter.SentDateRange.DateRange != DateRangeFilters.None) {
        var mi = GetMenuButtonItemByTag(dateRangeToolStripDropDownButton, (int)_emailsFilter.SentDateRange.DateRange);
        if (mi != null) {
          mi.Checked = true;
          found = true;
        }
      }
      if (!found) {
        _emailsFilter.SentDateRange.DateRange = DateRangeFilters.None;
        dateRangeAllToolStripMenuItem.Checked = true;
      }

      searchForToolStripTextBox.Text = _currentUser.Settings.EmailsSearchString;

      // A height of 0 means none was saved, so the designer splitter distance is kept.
      if (_currentUser.Settings.WindowSettings.MainWindow.EmailsListViewHeight > 0) {
        emailsSplitContainer.SplitterDistance = _currentUser.Settings.WindowSettings.MainWindow.EmailsListViewHeight;
      }
      emailsDetailsTabControl.SelectedIndex = _currentUser.Settings.EmailsDetailsTabIndex;
    }

    /// <summary>
    /// Returns without saving anything while either data set is still null, that is, before the
    /// first load. The hidden toolbar buttons are only overwritten when GetState returns a list.
    /// </summary>
    public void SaveUserSettings() {
      if (_emailsDataSet == null || _emailsCountDataSet == null) {
        return;
      }
      var userSettings = _currentUser.Settings;
      var windowSettings = userSettings.WindowSettings;
      var mainWindowSettings = windowSettings.MainWindow;

      // Save screen preferences 
      mainWindowSettings.EmailsListViewHeight = emailsSplitContainer.SplitterDistance;
      userSettings.EmailsDetailsTabIndex = emailsDetailsTabControl.SelectedIndex;
      SaveGridSettings();

      var hiddenItemNames = emailsToolStrip.GetState();
      if (hiddenItemNames != null) {
        mainWindowSettings.EmailsToolbarHiddenButtons = hiddenItemNames;
      }
    }

    /// <summary>
    /// Copies the in-memory column settings (order, widths, visibility) into the user's window
    /// settings.
    /// </summary>
    void SaveGridSettings() {
      if (_gridSettings != null) {
        var screenSettings = _currentUser.Settings.WindowSettings;
        screenSettings.EmailsGridSettings = _gridSettings.GetSettings();
      }
    }

    /// <summary>
    /// Lists only the groupable columns, sorted by their display text, each tagged with its
    /// DataGroupName. A separator follows, then the "none" item with an empty-string Tag. The group
    /// click handler relies on that "none" item being the last entry.
    /// </summary>
    void FillGroupByMenu() {
      Utils.ClearToolStripItemCollection(groupToolStripDropDownButton.DropDownItems);
      if (!Utils.OSSupportsGrouping) {
        return;
      }

      // Create a list of menu items so they can be sorted alphabetically
      var mis = new List<ToolStripMenuItem>(_gridSettings.ColumnSettings.Count);
      foreach (var cs in _gridSettings.ColumnSettings) {
        if (cs.IsGroupable) {
          var mi = new ToolStripMenuItem(cs.HeaderNameIsResource ? _rm.GetString(cs.HeaderName) : cs.HeaderName) {
            Tag = cs.DataGroupName
          };
          mis.Add(mi);
        }
      }
      // String.CompareTo compares using the current culture, so the order follows the UI language.
      mis.Sort((mi1, mi2) => mi1.Text.CompareTo(mi2.Text));
      groupToolStripDropDownButton.DropDownItems.AddRange(mis.ToArray());
      groupToolStripDropDownButton.DropDownItems.Add(new ToolStripSeparator());

      var tsmi = new ToolStripMenuItem(_rm.GetString("groupByNone")) {
        Name = "ungroupToolStripMenuItem",
        Tag = string.Empty
      };
      groupToolStripDropDownButton.DropDownItems.Add(tsmi);
    }

    /// <summary>
    /// Fills the combo in the row order of the first table returned, so combo index N always means
    /// row N of _searchFieldsTable.
    /// </summary>
    void FillSearchCombo() {
      searchInToolStripComboBox.Items.Clear();
      if (_searchFieldsTable != null) {
        _searchFieldsTable.Dispose();
      }
      _searchFieldsTable = null;

      // Only the first table of the returned set is kept; it is held in _searchFieldsTable after
      // the using block ends.
      using (var fieldsSet = _fieldsClass.GetSearchFields(FieldRecordTypes.Emails, ValidProducts.None)) {
        if (fieldsSet != null && fieldsSet.Tables.Count > 0) {
          _searchFieldsTable = fieldsSet.Tables[0];
        }
      }

      var selectedIndex = -1;
      var searchColumn = _currentUser.Settings.EmailsSearchField;

      foreach (DataRow fieldRow in _searchFieldsTable.Rows) {
        searchInToolStripComboBox.Items.Add(fieldRow["FieldLabel"].ToString());
        //if the saved column is found, save the index for the combobox
        if (searchColumn == fieldRow["TableFieldName"].ToString()) {
          selectedIndex = searchInToolStripComboBox.Items.Count - 1;
        }
      }

      // When the saved search field is not in the list, the first field is selected.
      if (selectedIndex < 0) {
        selectedIndex = 0;
      }
      searchInToolStripComboBox.SelectedIndex = selectedIndex;
    }

    void RefreshToolbar() {
      RefreshToolbar(false);
    }
    /// <summary>
    /// With forceDisable, the current selection is dropped and the detail tabs are cleared before
    /// the buttons are evaluated. With no email, all seven action buttons are disabled.
    /// </summary>
    public void RefreshToolbar(bool forceDisable) {
      if (forceDisable && _email != null) {
        _email = null;
        RefreshDetailTabs();
      }

      if (_email == null) {
        replyToolStripButton.Enabled = replyAllToolStripButton.Enabled =
          forwardToolStripButton.Enabled = deleteToolStripButton.Enabled =
          viewItemToolStripButton.Enabled = editItemToolStripButton.Enabled =
          editItemWorkflowToolStripButton.Enabled = false;
        return;
      }

      SecuredProjectFeatures emailItemPermission;
      SecuredProjectFeatures emailItemSendPermission;
      // Picks the view and send permissions for the email's item type. Any type other than
      // feature, incident or task uses the defect permissions.
      switch (_email.ItemType) {
        case ItemTypes.Feature:
          emailItemPermission = SecuredProjectFeatures.FeaturesEmails;
          emailItemSendPermission = SecuredProjectFeatures.FeaturesSendEmail;
          break;
        case ItemTypes.Incident:
          emailItemPermission = SecuredProjectFeatures.IncidentsEmails;
          emailItemSendPermission = SecuredProjectFeatures.IncidentsSendEmail;
          break;
        case ItemTypes.Task:
          emailItemPermission = SecuredProjectFeatures.TasksEmails;
          emailItemSendPermission = SecuredProjectFeatures.TasksSendEmail;
          break;
        default:
          emailItemPermission = SecuredProjectFeatures.DefectsEmails;
          emailItemSendPermission = SecuredProjectFeatures.DefectsSendEmail;
          break;
      }

      // This must run before the checks below, because they read _associatedItemProjectId, which
      // it sets as an out parameter.
      var associatedItemPermission = GetAssociatedItemPermission(out _associatedItemProjectId, out _associatedItemWorkflowStepId);

      replyToolStripButton.Enabled = replyAllToolStripButton.Enabled =
      forwardToolStripButton.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_associatedItemProjectId, emailItemSendPermission);
      deleteToolStripButton.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_associatedItemProjectId, emailItemPermission);

      viewItemToolStripButton.Enabled = associatedItemPermission.HasFlag(AssociatedItemPermission.View);
      editItemToolStripButton.Enabled = associatedItemPermission.HasFlag(AssociatedItemPermission.FullEdit);
      editItemWorkflowToolStripButton.Enabled = associatedItemPermission.HasFlag(AssociatedItemPermission.EditInWorkflow);
    }
    /// <summary>
    /// Counts the checked menu items, ignoring separators. The filter handlers use it to keep at
    /// least one option checked.
    /// </summary>
    int CountCheckedMenuItems(ToolStripItemCollection dropDownItems) {
      var count = 0;
      foreach (ToolStripItem tsi in dropDownItems) {
        var tsmi = tsi as ToolStripMenuItem;
        if (tsmi != null && tsmi.Checked) {
          count++;
        }
      }
      return count;
    }
    void UncheckMenuItems(ToolStripItemCollection dropDownItems) {
      foreach (ToolStripItem tsi in dropDownItems) {
        var tsmi = tsi as ToolStripMenuItem;
        if (tsmi != null) {
          tsmi.Checked = false;
        }
      }
    }
    /// <summary>
    /// Returns the first menu item whose Tag equals the given value, skipping separators and items
    /// with no Tag. For the date range menu the enum Tag is unboxed as int, which the CLR allows
    /// for an enum's underlying type.
    /// </summary>
    ToolStripMenuItem GetMenuButtonItemByTag<T>(ToolStripDropDownButton dropDown, T tag) where T : IEquatable<T> {
      foreach (ToolStripItem tsi in dropDown.DropDownItems) {
        var tsmi = tsi as ToolStripMenuItem;
        if (tsmi != null && tsmi.Tag != null && ((T)tsmi.Tag).Equals(tag)) {
          return tsmi;
        }
      }
      return null;
    }
    /// <summary>
    /// The clicked item's Tag becomes the stored group field. An empty Tag means no grouping, so
    /// groups are hidden and no item stays checked. The list is reloaded only when refreshListView
    /// is true.
    /// </summary>
    void ChangeGroupBy(ToolStripMenuItem tsmi, bool refreshListView) {
      UncheckMenuItems(groupToolStripDropDownButton.DropDownItems);
      _currentUser.Settings.EmailsGroupByField = tsmi.Tag.ToString();
      if (_currentUser.Settings.EmailsGroupByField.Length == 0) {
        // Group by "none" - no menu needs to be checked
        emailsListView.ShowGroups = false;
      }
      else {
        tsmi.Checked = true;
      }
      if (refreshListView) {
        RefreshEmailsList();
      }
    }
    /// <summary>
    /// Fills the status text from the first row's EmailCount, using the "Loading" resource while
    /// the fill thread is running. When there is no count row it shows the total as "0".
    /// </summary>
    void RefreshStatusBar(bool loading) {
      emailsToolStripStatusLabel.Text = _emailsCountDataSet != null && _emailsCountDataSet.Tables.Count > 0 && _emailsCountDataSet.Tables[0].Rows.Count > 0 ?
        string.Format(_rm.GetString(loading ? "emailsControl_Status_Total_Loading" : "emailsControl_Status_Total"), _emailsCountDataSet.Tables[0].Rows[0]["EmailCount"].ToString()) :
        string.Format(_rm.GetString("emailsControl_Status_Total"), "0");
    }

    /// <summary>
    /// Builds the allowed actions on the email's item for the current user and outputs that item's
    /// project and workflow step. Unknown item types, or an item that can no longer be found, yield
    /// None with both outputs left at 0.
    /// </summary>
    AssociatedItemPermission GetAssociatedItemPermission(out int projectId, out int workflowStepId) {
      projectId = workflowStepId = 0;
      if (_email == null) {
        return AssociatedItemPermission.None;
      }

      SecuredProjectFeatures itemViewPermission;
      SecuredProjectFeatures itemEditPermission;
      SecuredProjectFeatures itemEditInWorkflowPermission;
      switch (_email.ItemType) {
        case ItemTypes.Defect:
          itemViewPermission = SecuredProjectFeatures.DefectsView;
          itemEditPermission = SecuredProjectFeatures.DefectsModify;
          itemEditInWorkflowPermission = SecuredProjectFeatures.DefectsEditInWorkflow;
          break;
        case ItemTypes.Feature:
          itemViewPermission = SecuredProjectFeatures.FeaturesView;
          itemEditPermission = SecuredProjectFeatures.FeaturesModify;
          itemEditInWorkflowPermission = SecuredProjectFeatures.FeaturesEditInWorkflow;
          break;
        case ItemTypes.Incident:
          itemViewPermission = SecuredProjectFeatures.IncidentsView;
          itemEditPermission = SecuredProjectFeatures.IncidentsModify;
          itemEditInWorkflowPermission = SecuredProjectFeatures.IncidentsEditInWorkflow;
          break;
        case ItemTypes.Task:
          itemViewPermission = SecuredProjectFeatures.TasksView;
          itemEditPermission = SecuredProjectFeatures.TasksModify;
          itemEditInWorkflowPermission = SecuredProjectFeatures.TasksEditInWorkflow;
          break;
        default:
          return AssociatedItemPermission.None;
      }

      // Loads the item to learn its project and workflow step, which the project permission checks
      // below depend on.
      var item = OnTimeItems.GetOnTimeItems(_email.ItemType).GetByItemId(_email.ItemId);
      if (item == null) {
        return AssociatedItemPermission.None;
      }
      projectId = item.ProjectId;
      workflowStepId = item.WorkflowStepId;

      var options = AssociatedItemPermission.None;
      //incidents via emails will never be in the current user's list, so just determine if they can view it or not
      if (_email.ItemType == ItemTypes.Incident || _currentUser.Permissions.HasProjectFeatureAccess(projectId, itemViewPermission)) {
        options |= AssociatedItemPermission.View;
      }
      // The full edit permission is checked on its own, so FullEdit can be granted without View.
      if (_currentUser.Permissions.HasProjectFeatureAccess(projectId, itemEditPermission)) {
        options |= AssociatedItemPermission.FullEdit;
      }
      // Workflow editing needs the item to sit in a step (id above 0), the project permission, and
      // more than one step returned by GetAllowedSteps. A count of exactly 1 grants nothing.
      if (workflowStepId > 0) {
        if (_currentUser.Permissions.HasProjectFeatureAccess(projectId, itemEditInWorkflowPermission)) {
          var wfs = new WorkflowSteps().GetWorkflowStepById(workflowStepId);
          if (wfs != null) {
            var wf = new Workflows().GetEntireWorkflow(wfs.WorkflowId);
            var allowedSteps = Workflows.GetAllowedSteps(wf, _currentUser, wfs);
            if (allowedSteps.Count > 1) {
              options |= AssociatedItemPermission.EditInWorkflow;
            }
          }
        }
      }
      return options;
    }
    /// <summary>
    /// Looks the selected message up by id in the loaded table and requires exactly one match with
    /// HasAttachments true.
    /// </summary>
    bool SelectedItemHasAttachments() {
      if (_email == null || _emailsDataSet == null) {
        return false;
      }
      var dataRows = _emailsDataSet.Tables[0].Select("EmailMessageId = " + _email.EmailMessageId);
      return dataRows != null && dataRows.Length == 1 && (bool)dataRows[0]["HasAttachments"];
    }

    /// <summary>
    /// Requires the delete button to be enabled, so the Delete key obeys the same permission as the
    /// button. After deleting, the selection is cleared so the reload does not try to reselect the
    /// deleted row.
    /// </summary>
    void DeleteSelectedEmail() {
      if (_email == null || !deleteToolStripButton.Enabled)
        return;
      if (MessageBox.Show(_rm.GetString("emailListControl_DeleteConfirmMessage"), _rm.GetString("emailListControl_DeleteConfirmHeader"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
        new EmailMessages().Delete(_email.EmailMessageId);
        _email = null;
        RefreshEmailsList();
      }
    }

    /// <summary>
    /// Opens a modeless view form for the email's item. Nothing happens when the button is disabled
    /// or the item type or item cannot be resolved.
    /// </summary>
    void ViewAssociatedItem() {
      if (_email == null || !viewItemToolStripButton.Enabled) {
        return;
      }
      var items = OnTimeItems.GetOnTimeItems(_email.ItemType);
      if (items == null) {
        return;
      }
      var onTimeItem = items.GetByItemId(_email.ItemId);
      if (onTimeItem == null) {
        return;
      }
      new ViewItemForm {
        OnTimeItem = onTimeItem,
        VisibleItemIds = new List<int>(),
        ItemType = _email.ItemType
      }.Show();
    }

    /// <summary>
    /// Used by double-click and the Return key. Workflow editing wins when both edit buttons are
    /// enabled; when neither is enabled nothing opens.
    /// </summary>
    void EditAssociatedItem() {
      if (editItemWorkflowToolStripButton.Enabled) {
        EditAssociatedItem(false);
      }
      else if (editItemToolStripButton.Enabled) {
        EditAssociatedItem(true);
      }
    }
    /// <summary>
    /// If an edit form for the same item is already open, it is brought to the front instead of
    /// opening a second one. A new form starts in the project and workflow step found by
    /// GetAssociatedItemPermission.
    /// </summary>
    void EditAssociatedItem(bool fullEdit) {
      if (_email == null) {
        return;
      }
      // Check if the form is already syncing
      var editItemForm = BaseAddEditItemForm.GetSyncedItemForm(_email.ItemType, _email.ItemId);
      if (editItemForm != null) {
        editItemForm.BringToFront();
        return;
      }

      editItemForm = BaseAddEditItemForm.GetEditItemForm(_email.ItemType, _email.ItemId);
      editItemForm.FullEdit = fullEdit;
      editItemForm.DefaultProjectId = _associatedItemProjectId;
      editItemForm.DefaultWorkflowStepId = _associatedItemWorkflowStepId;
      editItemForm.Show();
    }

    /// <summary>
    /// Each refresh below only loads content for the tab that is showing. Switching tabs calls this
    /// again through SelectedIndexChanged.
    /// </summary>
    void RefreshDetailTabs() {
      RefreshEmailPreview();
      RefreshEmailAttachments();
      emailsDetailsTabControl.Invalidate(false);
    }
    /// <summary>
    /// With no selection the browser shows empty HTML. The local request handler's port is passed
    /// in when the message HTML is built.
    /// </summary>
    void RefreshEmailPreview() {
      if ((object)emailsDetailsTabControl.SelectedTab == emailPreviewTabPage)
        emailPreviewWebBrowser.ShowHTML(_email != null ? EmailMessages.GetHTMLMessage(_email, LocalRequestHandler.Port) : string.Empty);
    }
    /// <summary>
    /// The attachments tab Tag is set to a marker object when the selected message has attachments,
    /// and to null otherwise, whichever tab is showing. Ids of 0 clear the attachments control.
    /// </summary>
    void RefreshEmailAttachments() {
      emailAttachmentsTabPage.Tag = SelectedItemHasAttachments() ? new object() : null;
      if ((object)emailsDetailsTabControl.SelectedTab != emailAttachmentsTabPage)
        return;

      if (_email != null) {
        attachmentsControl.EmailMessageId = _email.EmailMessageId;
        attachmentsControl.SourceType = _email.ItemType.ToAttachmentSourceTypes();
        attachmentsControl.ItemId = _email.ItemId;
      }
      else {
        attachmentsControl.EmailMessageId = 0;
        attachmentsControl.ItemId = 0;
      }
    }

    #region Event Handling

    public override void RefreshData() {
      RefreshEmailsList();
    }

    public override void ResetDatasets() {

    }

    /// <summary>
    /// Reloads only when the updated item's type is included in the current item-type filter; types
    /// not listed in the switch always reload. BeginInvoke queues the reload onto the control's UI
    /// thread, and only while the control exists and is not being disposed.
    /// </summary>
    protected override void ItemUpdatedRefreshData(ItemUpdatedEventArgs ea) {
      if (Created && !Disposing && !IsDisposed) {
        switch (ea.ItemType) {
          case ItemTypes.Defect:
            if(!_currentUser.Settings.EmailsFilterSettings.IncludeItemTypes.HasFlag(EmailsFilter.ItemTypeFlags.Defects))
              return;
            break;
          case ItemTypes.Feature:
            if (!_currentUser.Settings.EmailsFilterSettings.IncludeItemTypes.HasFlag(EmailsFilter.ItemTypeFlags.Features))
              return;
            break;
          case ItemTypes.Task:
            if (!_currentUser.Settings.EmailsFilterSettings.IncludeItemTypes.HasFlag(EmailsFilter.ItemTypeFlags.Tasks))
              return;
            break;
          case ItemTypes.Incident:
            if (!_currentUser.Settings.EmailsFilterSettings.IncludeItemTypes.HasFlag(EmailsFilter.ItemTypeFlags.Incidents))
              return;
            break;
        }

        BeginInvoke(new MethodInvoker(RefreshEmailsList));
      }
    }

    protected override void ItemUpdatedResetData(ItemUpdatedEventArgs ea) {
      ResetDatasets();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// The reply, reply-all and forward handlers read _email directly; RefreshToolbar disables
    /// their buttons whenever _email is null.
    /// </summary>
    void replyToolStripButton_Click(object sender, EventArgs ea) {
      SendEmail(_email.EmailMessageId, false, false);
    }

    void replyAllToolStripButton_Click(object sender, EventArgs ea) {
      SendEmail(_email.EmailMessageId, true, false);
    }

    void forwardToolStripButton_Click(object sender, EventArgs ea) {
      SendEmail(_email.EmailMessageId, false, true);
    }

    void deleteToolStripButton_Click(object sender, EventArgs ea) {
      DeleteSelectedEmail();
    }

    void viewItemToolStripButton_Click(object sender, EventArgs ea) {
      ViewAssociatedItem();
    }

    void editItemToolStripButton_Click(object sender, EventArgs ea) {
      EditAssociatedItem(true);
    }

    void editItemWorkflowToolStripButton_Click(object sender, EventArgs ea) {
      EditAssociatedItem(false);
    }

    /// <summary>
    /// Clicking an unchecked entry groups by it. Clicking the already checked entry switches back
    /// to no grouping by choosing the last item, which is the "none" entry added by
    /// FillGroupByMenu.
    /// </summary>
    void groupToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs ea) {
      var tsmi = ea.ClickedItem as ToolStripMenuItem;
      if (tsmi != null && tsmi.Tag != null) {
        ChangeGroupBy(!tsmi.Checked ? tsmi : (ToolStripMenuItem)groupToolStripDropDownButton.DropDownItems[groupToolStripDropDownButton.DropDownItems.Count - 1], true);
      }
    }

    /// <summary>
    /// Toggles the archived filter, stores it in the user's filter and reloads.
    /// </summary>
    void archivedToolStripButton_Click(object sender, EventArgs ea) {
      archivedToolStripButton.Checked = !archivedToolStripButton.Checked;
      _emailsFilter.IncludeArchived = archivedToolStripButton.Checked;
      RefreshEmailsList();
    }
    /// <summary>
    /// An option can only be unchecked while another one is checked, so at least one direction
    /// stays selected. For example, with only Incoming checked, clicking it returns without
    /// changing the filter or reloading.
    /// </summary>
    void incomingToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs ea) {
      var tsmi = ea.ClickedItem as ToolStripMenuItem;
      if (tsmi == null) {
        return;
      }
      if (!tsmi.Checked) {
        tsmi.Checked = true;
      }
      else {
        if (CountCheckedMenuItems(incomingToolStripDropDownButton.DropDownItems) < 2) {
          return;
        }
        tsmi.Checked = false;
      }

      // The filter is rebuilt from the check marks, e.g. both checked gives Incoming|Outgoing.
      var flags = EmailsFilter.DirectionFlags.None;
      if (incomingYesToolStripMenuItem.Checked) {
        flags |= EmailsFilter.DirectionFlags.Incoming;
      }
      if (incomingNoToolStripMenuItem.Checked) {
        flags |= EmailsFilter.DirectionFlags.Outgoing;
      }
      _emailsFilter.Direction = flags;
      RefreshEmailsList();
    }
    /// <summary>
    /// Same rule as the direction menu: at least one of the two visibility options always stays
    /// checked.
    /// </summary>
    void publiclyViewableToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs ea) {
      var tsmi = ea.ClickedItem as ToolStripMenuItem;
      if (tsmi == null) {
        return;
      }
      if (!tsmi.Checked) {
        tsmi.Checked = true;
      }
      else {
        if (CountCheckedMenuItems(publiclyViewableToolStripDropDownButton.DropDownItems) < 2) {
          return;
        }
        tsmi.Checked = false;
      }

      var flags = EmailsFilter.PubliclyViewableFlags.None;
      if (publiclyViewableYesToolStripMenuItem.Checked) {
        flags |= EmailsFilter.PubliclyViewableFlags.Yes;
      }
      if (publiclyViewableNoToolStripMenuItem.Checked) {
        flags |= EmailsFilter.PubliclyViewableFlags.No;
      }
      _emailsFilter.PubliclyViewable = flags;
      RefreshEmailsList();
    }
    /// <summary>
    /// "All" checks every type and does nothing if all four are already checked. Any other entry
    /// toggles, but the last checked type cannot be unchecked. For example, with Defects and Tasks
    /// checked, clicking Tasks leaves Defects only; clicking Defects then returns without change.
    /// The "All" item itself is never checked, so it does not affect the count.
    /// </summary>
    void itemTypeToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs ea) {
      var tsmi = ea.ClickedItem as ToolStripMenuItem;
      if (tsmi == null) {
        return;
      }
      if (tsmi.Tag != null && tsmi.Tag.ToString() == "All") {
        if (itemTypeDefectsToolStripMenuItem.Checked && itemTypeFeaturesToolStripMenuItem.Checked
           && itemTypeTasksToolStripMenuItem.Checked && itemTypeIncidentsToolStripMenuItem.Checked) {
          return;
        }
        itemTypeDefectsToolStripMenuItem.Checked = itemTypeFeaturesToolStripMenuItem.Checked = itemTypeTasksToolStripMenuItem.Checked = itemTypeIncidentsToolStripMenuItem.Checked = true;
      }
      else {
        if (!tsmi.Checked) {
          tsmi.Checked = true;
        }
        else {
          if (CountCheckedMenuItems(itemTypeToolStripDropDownButton.DropDownItems) < 2) {
            return;
          }
          tsmi.Checked = false;
        }
      }

      var flags = EmailsFilter.ItemTypeFlags.None;
      if (itemTypeDefectsToolStripMenuItem.Checked) {
        flags |= EmailsFilter.ItemTypeFlags.Defects;
      }
      if (itemTypeFeaturesToolStripMenuItem.Checked) {
        flags |= EmailsFilter.ItemTypeFlags.Features;
      }
      if (itemTypeTasksToolStripMenuItem.Checked) {
        flags |= EmailsFilter.ItemTypeFlags.Tasks;
      }
      if (itemTypeIncidentsToolStripMenuItem.Checked) {
        flags |= EmailsFilter.ItemTypeFlags.Incidents;
      }
      _emailsFilter.IncludeItemTypes = flags;
      RefreshEmailsList();
    }
    /// <summary>
    /// Checks only the clicked range. The Custom entry opens a dialog prefilled from the saved
    /// range; on OK the From date is cut to midnight and the To date moved to 23:59:59 of the
    /// chosen day, so that whole day is included.
    /// </summary>
    void dateRangeToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs ea) {
      var tsmi = ea.ClickedItem as ToolStripMenuItem;
      if (tsmi == null) {
        return;
      }
      UncheckMenuItems(dateRangeToolStripDropDownButton.DropDownItems);
      tsmi.Checked = true;

      var dateRange = (DateRangeFilters)tsmi.Tag;
      switch (dateRange) {
        case DateRangeFilters.Custom:
          using (var drf = new DateRangeForm()) {
            drf.ResourceManager = _rm;
            drf.UseFromDate = _emailsFilter.SentDateRange.UseFromDate;
            drf.FromDate = _emailsFilter.SentDateRange.FromDate;
            drf.UseToDate = _emailsFilter.SentDateRange.UseToDate;
            drf.ToDate = _emailsFilter.SentDateRange.ToDate;
            if (drf.ShowDialog() == DialogResult.OK) {
              _emailsFilter.SentDateRange.UseFromDate = drf.UseFromDate;
              _emailsFilter.SentDateRange.FromDate = drf.FromDate.Date;
              _emailsFilter.SentDateRange.UseToDate = drf.UseToDate;
              _emailsFilter.SentDateRange.ToDate = drf.ToDate.Date.AddDays(1).AddSeconds(-1);
              _emailsFilter.SentDateRange.DateRange = DateRangeFilters.Custom;
            }
            break;
          }
        default:    // All, Today, Yesterday, ThisWeek, LastWeek, Last10Days, Last30Days
          _emailsFilter.SentDateRange.DateRange = dateRange;
          break;
      }
      RefreshEmailsList();
    }

    /// <summary>
    /// Enter runs the search; marking the key handled keeps the text box from processing it
    /// further.
    /// </summary>
    void searchForToolStripTextBox_KeyPress(object sender, KeyPressEventArgs ea) {
      if (ea.KeyChar == '\r') {
        ea.Handled = true;
        searchToolStripButton_Click(sender, EventArgs.Empty);
      }
    }
    /// <summary>
    /// The combo index is used as a row index into _searchFieldsTable, which FillSearchCombo keeps
    /// in the same order.
    /// </summary>
    void searchToolStripButton_Click(object sender, EventArgs ea) {
      _currentUser.Settings.EmailsSearchString = searchForToolStripTextBox.Text;
      _currentUser.Settings.EmailsSearchField = _searchFieldsTable.Rows[searchInToolStripComboBox.SelectedIndex]["TableFieldName"].ToString();
      RefreshEmailsList();
    }
    /// <summary>
    /// Only the search text is cleared; the chosen search field stays as it was.
    /// </summary>
    void clearSearchToolStripButton_Click(object sender, EventArgs ea) {
      searchForToolStripTextBox.Text = string.Empty;
      _currentUser.Settings.EmailsSearchString = string.Empty;
      RefreshEmailsList();
    }
    void refreshToolStripButton_Click(object sender, EventArgs ea) {
      RefreshEmailsList();
    }

    /// <summary>
    /// Flips the column's visibility, saves the settings and rebuilds the headers. The database is
    /// queried again only when a column is shown; hiding one refills the list from the data already
    /// loaded.
    /// </summary>
    void columnsToolStripDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs ea) {
      var tsmi = ea.ClickedItem as ToolStripMenuItem;
      if (tsmi == null) {
        return;
      }
      tsmi.Checked = !tsmi.Checked;

      var cs = _gridSettings.FindSetting(tsmi.Tag.ToString());
      if (cs != null) {
        cs.IsVisible = tsmi.Checked;
      }
      SaveGridSettings();
      PrepareGridColumns();
      RefreshEmailsList(tsmi.Checked);
    }

    /// <summary>
    /// Maps the clicked column to its setting by display index. If the list is already sorted
    /// ascending on that field, the sort becomes "field DESC"; any other state sorts ascending.
    /// Only one sort string is kept. For example, "Subject", then a click gives "Subject DESC", and
    /// another click gives "Subject" again.
    /// </summary>
    void emailsListView_ColumnClick(object sender, ColumnClickEventArgs ea) {
      var fieldName = _gridSettings.ColumnSettings[emailsListView.Columns[ea.Column].DisplayIndex].DataFieldName;
      var sortStrings = _currentUser.Settings.WindowSettings.MainWindow.EmailsSortStrings;
      if (sortStrings[0].GetSortDisregardingDirection() == fieldName && sortStrings[0].IsSortAscending()) {
        fieldName += " DESC";
      }
      _currentUser.Settings.WindowSettings.MainWindow.EmailsSortStrings = new[] { fieldName };
      RefreshEmailsList();
    }
    /// <summary>
    /// Ignored while PrepareGridColumns rebuilds the columns. Otherwise the new order is stored and
    /// the columns menu rebuilt to match.
    /// </summary>
    void emailsListView_ColumnReordered(object sender, ColumnReorderedEventArgs ea) {
      if (_preparingColumns) {
        return;
      }
      _gridSettings.UpdateColumnDisplayOrder(ea.OldDisplayIndex, ea.NewDisplayIndex);
      RefreshGridSettingsMenu();
    }
    /// <summary>
    /// Stores the new width in the setting at the column's display index, except during a rebuild.
    /// </summary>
    void emailsListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs ea) {
      if (_preparingColumns) {
        return;
      }
      _gridSettings.ColumnSettings[emailsListView.Columns[ea.ColumnIndex].DisplayIndex].Size = emailsListView.Columns[ea.ColumnIndex].Width;
    }
    /// <summary>
    /// Runs the user's chosen double-click action; any other setting does nothing.
    /// </summary>
    void emailsListView_DoubleClick(object sender, EventArgs ea) {
      switch (_currentUser.Settings.DoubleClickAction) {
        case DoubleClickAction.EditItem:
          EditAssociatedItem();
          break;
        case DoubleClickAction.ViewItem:
          ViewAssociatedItem();
          break;
      }
    }
    /// <summary>
    /// Keys only act when a row is selected. Delete and Return go through the same permission
    /// checks as the toolbar buttons.
    /// </summary>
    void emailsListView_KeyDown(object sender, KeyEventArgs ea) {
      if (emailsListView.SelectedIndices.Count == 0) {
        return;
      }
      switch (ea.KeyCode) {
        case Keys.Delete:
          ea.Handled = true;
          DeleteSelectedEmail();
          break;
        case Keys.Return:
          ea.Handled = true;
          EditAssociatedItem();
          break;
      }
    }
    /// <summary>
    /// Clears the selection state first, so a multi-selection or an unreadable row leaves _email
    /// null. One selected row loads its full message by id from the database. The message is then
    /// marked read at once, or after the configured delay through readEmailTimer.
    /// </summary>
    void emailsListView_SelectedIndexChanged(object sender, EventArgs ea) {
      _email = null;
      readEmailTimer.Enabled = false;

      if (emailsListView.SelectedIndices.Count == 1) {
        // Rows without an EmailMessageTag return here, before the detail tabs and toolbar are
        // refreshed.
        var tag = emailsListView.SelectedItems[0].Tag as EmailMessageTag;
        if (tag == null) {
          return;
        }
        using (var messagesSet = new EmailMessages().GetById(tag.EmailMessageId)) {
          if (messagesSet != null && messagesSet.Tables.Count > 0 && messagesSet.Tables[0].Rows.Count > 0) {
            _email = EmailMessages.EmailMessageFromDataRow(messagesSet.Tables[0].Rows[0]);
          }
        }
      }

      if(_email != null) {
        if(_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailType == ReadEmailTypes.WithDelay) {
          readEmailTimer.Enabled = true;
        }
        else {
          MarkMessageRead(_email.EmailMessageId);
        }
      }

      RefreshDetailTabs();
      RefreshToolbar();
    }

    void emailsDetailsTabControl_SelectedIndexChanged(object sender, EventArgs ea) {
      RefreshDetailTabs();
    }

    /// <summary>
    /// Tries to open the clicked attachment and offers to save it when opening fails.
    /// </summary>
    private void emailPreviewWebBrowser_AttachmentLinkClick(object sender, AttachmentLinkClickEventArgs ea) {
      if(!AttachmentsControl.OpenAttachment(ea.AttachmentId, false)) {
        AttachmentsControl.SaveAttachment(ea.AttachmentId);
      }
    }
    #endregion

    #region Methods

    public void RefreshEmailsList() {
      RefreshEmailsList(true);
    }
    /// <summary>
    /// Stops the read timer and sets its interval from seconds, e.g. a delay of 5 gives 5000 ms. A
    /// fill still running is aborted and waited on until it has stopped, so two threads never fill
    /// the list at once. The selected id is remembered so the fill can select that row again.
    /// </summary>
    public void RefreshEmailsList(bool hitDatabase) {
      readEmailTimer.Enabled = false;
      if (_currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailType == ReadEmailTypes.WithDelay) {
        readEmailTimer.Interval = _currentUser.Settings.WindowSettings.ReadEmailSettings.ReadEmailDelay * 1000;
      }

      if (_listViewThread != null) {
        _listViewThread.Abort();
        while ((_listViewThread.ThreadState & ThreadState.Stopped) == 0) {
          Utils.SwitchToThread();
        }
        _listViewThread = null;
      }

      var selectedEmailMessageId = _email != null ? _email.EmailMessageId : -1;
      _email = null;

      _listViewGroups.Clear();
      emailsListView.BeginUpdate();
      try {
        emailsListView.ClearItems();

        emailsListView.Groups.Clear();
        emailsListView.ShowGroups = false;

        // Disable grouping while the list is being filled
        groupToolStripDropDownButton.Enabled = false;
      }
      finally {
        emailsListView.EndUpdate();
      }

      if (_refreshEmailsDataSetFunction != null) {
        // The owner's reload runs when hitDatabase is true or when either data set is still
        // missing.
        if (hitDatabase || _emailsDataSet == null || _emailsCountDataSet == null) {
          _refreshEmailsDataSetFunction.Invoke();
        }
      }

      if (_emailsDataSet != null && _emailsDataSet.Tables.Count > 0) {
        // Launch thread that fills the list view
        _listViewThread = new Thread(FillEmailsListView);
        // Copying both cultures onto the thread keeps its formatting of dates and numbers the same
        // as on the UI thread.
        _listViewThread.Name = Guid.NewGuid().ToString();
        _listViewThread.IsBackground = true;
        _listViewThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        _listViewThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        _listViewThread.Start(selectedEmailMessageId);
      }
    }
    /// <summary>
    /// Runs on the background thread. Every change to the UI goes through Invoke, which waits for
    /// the UI thread, so rows are added in table order, and an abort stops the fill between rows.
    /// </summary>
    void FillEmailsListView(object selectedEmailMessageIdObj) {
      Invoke(new MethodInvoker(() => {
        RefreshToolbar();
        RefreshDetailTabs();
        RefreshStatusBar(true);
      }));

      var selectedEmailMessageId = (int)selectedEmailMessageIdObj;
      ColumnSetting groupColumn = null;
      // Groups are created only when the stored group name matches a column setting and the data
      // produces at least one group key.
      if (!string.IsNullOrEmpty(_currentUser.Settings.EmailsGroupByField)) {
        groupColumn = _gridSettings.FindSettingByGroupName(_currentUser.Settings.EmailsGroupByField);
        if (groupColumn != null) {
          var listViewGroups = CreateListViewGroups(groupColumn);
          if (listViewGroups.Count > 0) {
            Invoke(new AssignListViewGroupsDelegate(AssignListViewGroups), listViewGroups);
          }
        }
      }

      foreach (DataRow dr in _emailsDataSet.Tables[0].Rows) {
        Invoke(new AddEmailToListViewDelegate(AddEmailToListView), dr, groupColumn, selectedEmailMessageId);
      }

      // At the end, scrolls to the reselected row, turns grouping back on where the OS supports
      // it, and replaces the "Loading" status text.
      Invoke(new MethodInvoker(() => {
        if (emailsListView.SelectedIndices.Count > 0) {
          emailsListView.EnsureVisible(emailsListView.SelectedIndices[0]);
        }

        if (Utils.OSSupportsGrouping) {
          if (emailsListView.ShowGroups) {
            emailsListView.Invalidate(); // for some reason, group rows don't appear until this is called
          }
          groupToolStripDropDownButton.Enabled = true;
        }
        RefreshStatusBar(false);
      }));
    }
    /// <summary>
    /// Creates one group per distinct normalized key, in the order each key first appears. The
    /// header is the row's display field, formatted when the column has a format string; DBNull
    /// keys and empty texts get the "none" header instead.
    /// </summary>
    List<ListViewGroup> CreateListViewGroups(ColumnSetting groupColumn) {
      var dataGroupName = groupColumn.DataGroupName;
      var dataFieldName = groupColumn.DataFieldName;

      var result = new List<ListViewGroup>();

      var noneGroupText = _rm.GetString("noneGroupHeader");
      var groupKeys = new Dictionary<object, object>();
      foreach (DataRow dr in _emailsDataSet.Tables[0].Rows) {
        var groupKey = NormalizeGroupKey(dr[dataGroupName], groupColumn);
        if (!groupKeys.ContainsKey(groupKey)) {
          groupKeys.Add(groupKey, null);

          string headerText = null;
          // DBNull.Value is a single shared instance, so reference inequality is enough to test
          // for it.
          if (groupKey != DBNull.Value) {
            headerText = !string.IsNullOrEmpty(groupColumn.FormatString) ? string.Format(groupColumn.FormatString, dr[dataFieldName]) : dr[dataFieldName].ToString();
          }
          if (string.IsNullOrEmpty(headerText)) {
            headerText = noneGroupText;
          }
          var lvg = new ListViewGroup(headerText) { Tag = groupKey };
          result.Add(lvg);
        }
      }
      return result;
    }
    /// <summary>
    /// Registers each group in _listViewGroups by its key before adding it to the list. Keys are
    /// already distinct because CreateListViewGroups skips repeats.
    /// </summary>
    void AssignListViewGroups(List<ListViewGroup> listViewGroups) {
      emailsListView.BeginUpdate();
      try {
        emailsListView.ShowGroups = true;
        foreach (var lvg in listViewGroups) {
          _listViewGroups.Add(lvg.Tag, lvg);
          emailsListView.AddGroup(lvg, null, false);
        }
      }
      finally {
        emailsListView.EndUpdate();
      }
    }

    /// <summary>
    /// Runs on the UI thread through Invoke and returns as soon as a refresh has cleared
    /// _listViewThread. Each visible column's cell text is: the In or Out resource for
    /// IsIncomingMessage; empty for DBNull or any date at or before MinValidDate; the column's
    /// format string when it has one; otherwise ToString.
    /// </summary>
    void AddEmailToListView(DataRow dr, ColumnSetting groupColumn, int selectedEmailMessageId) {
      if (_listViewThread == null) {
        return;
      }
      var rowValues = new string[emailsListView.Columns.Count];
      for (var i = 0; i < emailsListView.Columns.Count; i++) {
        var cs = _gridSettings.ColumnSettings[emailsListView.Columns[i].DisplayIndex];
        var valObj = dr[cs.DataFieldName];
        if (cs.DataFieldName == "IsIncomingMessage") {
          rowValues[i] = (bool)valObj ? _rm.GetString("emails_IncomingMessage_In") : _rm.GetString("emails_IncomingMessage_Out");
        }
        else if (valObj == DBNull.Value || (dr.Table.Columns[cs.DataFieldName].DataType == typeof(DateTime) && (DateTime)valObj <= OnTimeConstants.MinValidDate)) {
          rowValues[i] = string.Empty;
        }
        else if (!string.IsNullOrEmpty(cs.FormatString)) {
          rowValues[i] = string.Format(cs.FormatString, valObj);
        }
        else {
          rowValues[i] = valObj.ToString();
        }
      }

      var emailMessageId = (int)dr["EmailMessageId"];
      var item = new ListViewItem(rowValues) { Tag = new EmailMessageTag(emailMessageId, (bool)dr["IsAutoReply"]) };
      UpdateListViewItemFont(item);
      if (groupColumn != null) {
        // The key is normalized exactly as in CreateListViewGroups, so every row finds its group.
        item.Group = _listViewGroups[NormalizeGroupKey(dr[groupColumn.DataGroupName], groupColumn)];
      }
      if ((bool)dr["HasAttachments"]) {
        // Image 0 of the list's image list is the attachment icon.
        item.ImageIndex = 0;
      }
      // Reselects the row that was selected before the refresh.
      if (emailMessageId == selectedEmailMessageId) {
        item.Selected= true;
        item.Focused = true;
      }
      // Checked again right before adding, because a refresh or disposal may have started while
      // this row was being built.
      if (!Disposing && Created && _listViewThread != null) {
        emailsListView.AddItem(item);
      }
    }

    /// <summary>
    /// Maps null, DBNull and the empty string to DBNull so that they all share the "none" group.
    /// SentDate keys are bucketed by the column's format: "{0:d}" keeps only the date, "{0:t}"
    /// keeps hours and minutes on a fixed day, and anything else truncates to the minute. For
    /// example, 14:37:52 becomes 14:37:00.
    /// </summary>
    static object NormalizeGroupKey(object groupObj, ColumnSetting groupColumn) {
      if(groupObj == null || groupObj == DBNull.Value || ReferenceEquals(groupObj, string.Empty)) {
        return DBNull.Value;
      }
      if (groupColumn.DataFieldName == "SentDate") {
        var sentDate = (DateTime)groupObj;
        if (sentDate <= OnTimeConstants.MinValidDate) {
          return DBNull.Value;
        }
        switch (groupColumn.FormatString) {
          case "{0:d}":
            return sentDate.Date;
          case "{0:t}":
            var ts = sentDate.TimeOfDay;
            return new DateTime(1970, 1, 1, ts.Hours, ts.Minutes, 0);
        }
        var ts2 = sentDate.TimeOfDay;
        return new DateTime(sentDate.Year, sentDate.Month, sentDate.Day, ts2.Hours, ts2.Minutes, 0);
      }
      return groupObj;
    }

    /// <summary>
    /// Reloads the list after a send form closes, so new replies or forwards appear, but only while
    /// this control is still alive.
    /// </summary>
    void SendEmailForm_Closed(object sender, EventArgs ea) {
      if (Created && !Disposing && !IsDisposed) {
        BeginInvoke(new MethodInvoker(RefreshEmailsList));
      }
    }
    /// <summary>
    /// Marks the source message read, then opens a modeless send form for the selected email's
    /// item. The reply, reply-all and forward options are set only when a positive message id is
    /// given.
    /// </summary>
    void SendEmail(int messageId, bool replyToAll, bool forward) {
      if (messageId > 0) {
        MarkMessageRead(messageId);
      }
      var sef = new SendEmailForm();

      sef.ItemId = _email.ItemId;
      sef.ItemType = _email.ItemType;
      sef.ProjectId = _associatedItemProjectId;
      if (messageId > 0) {
        sef.MessageId = messageId;
        sef.ReplyToAll = replyToAll;
        sef.Forward = forward;
      }
      sef.Closed += SendEmailForm_Closed;
      sef.Show();
    }

    /// <summary>
    /// Fires once. The message is marked read only if the same message is still the single selected
    /// row when the delay ends.
    /// </summary>
    void readEmailTimer_Tick(object sender, EventArgs e) {
      readEmailTimer.Enabled = false;
      if(_email == null) {
        return;
      }

      if(emailsListView.SelectedItems.Count == 1) {
        var tag = emailsListView.SelectedItems[0].Tag as EmailMessageTag;
        if(tag == null) {
          return;
        }
        if(tag.EmailMessageId == _email.EmailMessageId) {
          MarkMessageRead(_email.EmailMessageId);
        }
      }
    }

    /// <summary>
    /// Records the id in the current user's ReadMessages map (the value stored is 0), then restyles
    /// the matching list row. Ids of 0 or below are ignored.
    /// </summary>
    void MarkMessageRead(int messageId) {
      if(messageId <= 0) {
        return;
      }

      readEmailTimer.Enabled = false;
      if(!_currentUser.ReadMessages.ContainsKey(messageId)) {
        _currentUser.ReadMessages.Add(messageId, 0);
      }

      ListViewItem item = null;
      foreach(ListViewItem listViewItem in emailsListView.Items) {
        var tag = listViewItem.Tag as EmailMessageTag;
        if(tag == null) {
          return;
        }
        if(tag.EmailMessageId == messageId) {
          item = listViewItem;
          break;
        }
      }
      if(item != null) {
        UpdateListViewItemFont(item);
      }
    }
    /// <summary>
    /// For an unread message that is not an auto-reply, the bold bit of the list font is flipped,
    /// so unread rows stand out whether the list font is bold or not. Every other row gets the list
    /// font's own style. A new Font is created on each call.
    /// </summary>
    void UpdateListViewItemFont(ListViewItem item) {
      var tag = item.Tag as EmailMessageTag;
      if(tag == null) {
        return;
      }

      var fontStyle = emailsListView.Font.Style;
      if(!tag.IsAutoReply && !_currentUser.ReadMessages.ContainsKey(tag.EmailMessageId)) {
        if((fontStyle & FontStyle.Bold) == FontStyle.Bold) {
          fontStyle &= ~FontStyle.Bold;
        }
        else {
          fontStyle |= FontStyle.Bold;
        }
      }
      item.Font = new Font(emailsListView.Font, fontStyle);
    }


    #endregion

    #region Helper Classes

    /// <summary>
    /// Delegate types used with Invoke to run these two methods on the UI thread.
    /// </summary>
    private delegate void AssignListViewGroupsDelegate(List<ListViewGroup> listViewGroups);
    private delegate void AddEmailToListViewDelegate(DataRow dr, ColumnSetting groupColumn, int selectedEmailMessageId);

    /// <summary>
    /// Stored in each ListViewItem.Tag. It carries the message id for lookups and the auto-reply
    /// flag that UpdateListViewItemFont reads.
    /// </summary>
    sealed class EmailMessageTag {
      public readonly int EmailMessageId;
      public readonly bool IsAutoReply;
      public EmailMessageTag(int emailMessageId, bool isAutoReply) {
        EmailMessageId = emailMessageId;
        IsAutoReply = isAutoReply;
      }
    }

    /// <summary>
    /// Bit flags that can be combined; for example, View|FullEdit is 3, and EditInWorkflow adds 4.
    /// </summary>
    [Flags]
    enum AssociatedItemPermission {
      None = 0,
      View = 1,
      FullEdit = 2,
      EditInWorkflow = 4
    }

    #endregion
  }
}
