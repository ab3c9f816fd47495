namespace Telrino.OnTime.UserInterface
{
  #region Using Directives

  using System;
  using System.Data;
  using System.Windows.Forms;
  using System.Resources;
  using System.Threading;

  using Telrino.WinControls;
  using Telrino.Common.Utilities;

  using Telrino.OnTime.Settings;
  using Telrino.OnTime.UserInterface.OnTimeUtils;
  using Telrino.OnTime.DataLayer;
  using Telrino.OnTime.Dashboard;
  using Telrino.OnTime.DataLayer.Items;
  using Telrino.OnTimeWinControls;
  using Telrino.Plugins;
  using Telrino.OnTime.Reports.Designer;

  #endregion

  public sealed partial class MainForm : System.Windows.Forms.Form {
    #region Member Variables

    private readonly ResourceManager _rm = Utils.GetResourceManager();
    private readonly ItemTypes _itemType;
    private readonly int _itemId;
    private ActivationKey _ak;
    private bool _formLoading;
    private Defect _currentDefect;
    private Feature _currentFeature;
    private Task _currentTask;
    private Incident _currentIncident;
    private DataSet _defectsDataSet;
    private DataSet _defectsCountDataSet;
    private DataSet _featuresDataSet;
    private DataSet _featuresCountDataSet;
    private DataSet _tasksDataSet;
    private DataSet _tasksCountDataSet;
    private DataSet _incidentsDataSet;
    private DataSet _incidentsCountDataSet;
    private DataSet _emailsDataSet;
    private DataSet _emailsCountDataSet;
    private bool _tabsRefreshing;
    private bool _showItem;
    private bool _saveSettingsOnClose = true;
    private DashboardForm _dashboardForm;
    private UserDashboardForm _userDashboardForm;
    private Telrino.OnTime.PlanningBoard.PlanningBoardWindow _planningBoardWindow;
    private System.ComponentModel.CancelEventHandler planningBoardWindowCloseHandler;

    private ManageReports _manageReports;

    private int _selectedDefectId;
    private int _selectedFeatureId;
    private int _selectedTaskId;
    private int _selectedIncidentId;
    private int _lastRefreshTick;

    private EventHandler ab;
    private Control lastFocusedControl;

    private static User _currentUser {
      get { return (User)AppDomain.CurrentDomain.GetData("CurrentUser"); }
    }
    private static AppSettings _settings {
      get { return (AppSettings)AppDomain.CurrentDomain.GetData("AppSettings"); }
    }
    private static GlobalSettings _gs {
      get { return GlobalSettings.Get(); }
    }

    #endregion

    #region Designer Variables

    private System.ComponentModel.IContainer components;
    private Splitter verticalSplitter;
    private ColumnHeader columnHeader23;
    private ColumnHeader columnHeader24;
    private ColumnHeader columnHeader25;
    private ColumnHeader columnHeader26;
    private SaveFileDialog saveFileDialog;
    private ColumnHeader columnHeader31;
    private ColumnHeader columnHeader32;
    private ColumnHeader columnHeader33;
    private ColumnHeader columnHeader34;
    private ImageList masterImageListMedium;
    private ImageList masterImageListSmall;
    private AuditTrailsControl mainAuditTrailControl;
    private ProjectsControl projectsControl;
    private DefectsControl defectsControl;
    private TasksControl tasksControl;
    private ToolTip toolTip;
    private Panel projectPanel;
    private Panel dashboardMiniPanel;
    private Splitter dashboardMiniSplitter;
    private DashboardMiniControl dashboardMiniControl;
    private WorkLogsControl workLogsControl;
    private FeaturesControl featuresControl;
    private MenuStrip mainMenuStrip;
    private ToolStripMenuItem projectsToolStripMenuItem;
    private ToolStripMenuItem defectsToolStripMenuItem;
    private ToolStripMenuItem featuresToolStripMenuItem;
    private ToolStripMenuItem tasksToolStripMenuItem;
    private ToolStripMenuItem incidentsToolStripMenuItem;
    private ToolStripMenuItem toolsToolStripMenuItem;
    private ToolStripMenuItem reportsToolStripMenuItem;
    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem newProjectToolStripMenuItem;
    private ToolStripMenuItem editProjectToolStripMenuItem;
    private ToolStripMenuItem deleteProjectToolStripMenu;
    private ToolStripMenuItem copyProjectToolStripMenu;
    private ToolStripSeparator dashboardSeparator;
    private ToolStripMenuItem dashboardToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem manageScmToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem refreshToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem exitToolStripMenuItem;
    private ToolStripMenuItem newDefectToolStripMenuItem;
    private ToolStripMenuItem editDefectToolStripMenuItem;
    private ToolStripMenuItem deleteDefectToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem duplicateDefectToolStripMenuItem;
    private ToolStripMenuItem copyDefectToFeatureToolStripMenuItem;
    private ToolStripMenuItem copyDefectToTaskToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem defectExportFieldsToolStripMenuItem;
    private ToolStripMenuItem exportDefectsToolStripMenuItem;
    private ToolStripMenuItem importDefectsToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem defectFiltersToolStripMenuItem;
    private ToolStripMenuItem defectsWorkflowToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripMenuItem refreshDefectsToolStripMenuItem;
    private ToolStripMenuItem newFeatureToolStripMenuItem;
    private ToolStripMenuItem editFeatureToolStripMenuItem;
    private ToolStripMenuItem deleteFeatureToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripMenuItem duplicateFeatureToolStripMenuItem;
    private ToolStripMenuItem copyFeatureToDefectToolStripMenuItem;
    private ToolStripMenuItem copyFeatureToTaskToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripMenuItem featureExportFieldsToolStripMenuItem;
    private ToolStripMenuItem exportFeaturesToolStripMenuItem;
    private ToolStripMenuItem importFeaturesToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripMenuItem featureFiltersToolStripMenuItem;
    private ToolStripMenuItem featuresWorkflowToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator15;
    private ToolStripMenuItem refreshFeaturesToolStripMenuItem;
    private ToolStripMenuItem newTaskToolStripMenuItem;
    private ToolStripMenuItem editTaskToolStripMenuItem;
    private ToolStripMenuItem deleteTaskToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator17;
    private ToolStripMenuItem duplicateTaskToolStripMenuItem;
    private ToolStripMenuItem copyTaskToDefectToolStripMenuItem;
    private ToolStripMenuItem copyTaskToFeatureToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator18;
    private ToolStripMenuItem taskExportFieldsToolStripMenuItem;
    private ToolStripMenuItem exportTasksToolStripMenuItem;
    private ToolStripMenuItem importTasksToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator19;
    private ToolStripMenuItem taskFiltersToolStripMenuItem;
    private ToolStripMenuItem tasksWorkflowToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator21;
    private ToolStripMenuItem refreshTasksToolStripMenuItem;
    private ToolStripMenuItem userGuideToolStripMenuItem;
    private ToolStripMenuItem adminGuideToolStripMenuItem;
    private ToolStripMenuItem supportToolStripMenuItem;
    private ToolStripMenuItem userResourcesToolStripMenuItem;
    private ToolStripMenuItem exceptionViewerToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator23;
    private ToolStripMenuItem activateToolStripMenuItem;
    private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
    private ToolStripMenuItem feedbackToolStripMenuItem;
    private ToolStripSeparator activationKeyToolStripSeparator;
    private ToolStripMenuItem aboutToolStripMenuItem;
    private ToolStripMenuItem defectReportsToolStripMenuItem;
    private ToolStripMenuItem featureReportsToolStripMenuItem;
    private ToolStripMenuItem taskReportsToolStripMenuItem;
    private ToolStripMenuItem projectReportsToolStripMenuItem;
    private ToolStripMenuItem workLogReportsToolStripMenuItem;
    private ToolStripMenuItem otherReportsToolStripMenuItem;
    private ToolStripMenuItem manageReportsToolStripMenuItem;
    private ToolStripMenuItem manageDatabaseToolStripMenuItem;
    private ToolStripMenuItem archiveToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator27;
    private ToolStripMenuItem userOptionsToolStripMenuItem;
    private ToolStripMenuItem systemOptionsToolStripMenuItem;
    private AxoToolStrip mainToolStrip;
    private ToolStripButton manageUsersToolStripButton;
    private ToolStripButton manageSecurityToolStripButton;
    private ToolStripButton userOptionsToolStripButton;
    private ToolStripSeparator toolStripSeparator29;
    private ToolStripButton refreshToolStripButton;
    private ToolStripButton manageDatabaseToolStripButton;
    private ToolStripSeparator toolStripSeparator30;
    private ToolStripButton planningBoardToolStripButton;
    private ToolStripButton dashboardToolStripButton;
    private ToolStripButton dashboardMiniToolStripButton;
    private ToolStripDropDownButton reportsToolStripDropDownButton;
    private ToolStripButton emailNotificationsToolStripButton;
    private ProjectsTreeControl projectsTreeControl;
    private ReleasesTreeControl releasesTreeControl;
    private IncidentsControl incidentsControl;
    private UsersTreeControl usersTreeControl;
    private CustomersTreeControl customersTreeControl;
    private ToolStripMenuItem newIncidentToolStripMenuItem;
    private ToolStripMenuItem editIncidentToolStripMenuItem;
    private ToolStripMenuItem deleteIncidentToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator31;
    private ToolStripMenuItem duplicateIncidentToolStripMenuItem;
    private ToolStripMenuItem copyIncidentToDefectToolStripMenuItem;
    private ToolStripMenuItem copyIncidentToFeatureToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator32;
    private ToolStripMenuItem incidentExportFieldsToolStripMenuItem;
    private ToolStripMenuItem exportIncidentsToolStripMenuItem;
    private ToolStripMenuItem importIncidentsToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator33;
    private ToolStripMenuItem incidentFiltersToolStripMenuItem;
    private ToolStripMenuItem incidentsWorkflowToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator35;
    private ToolStripMenuItem refreshIncidentsToolStripMenuItem;
    private ToolStripMenuItem copyIncidentToTaskToolStripMenuItem;
    private ToolStripMenuItem incidentsEscalationToolStripMenuItem;
    private ToolStripMenuItem incidentReportsToolStripMenuItem;
    private ToolStripMenuItem manageDefectsViewsToolStripMenuItem;
    private ToolStripMenuItem manageFeaturesViewsToolStripMenuItem;
    private ToolStripMenuItem manageTasksViewsToolStripMenuItem;
    private ToolStripMenuItem manageIncidentsViewsToolStripMenuItem;
    private ToolStripMenuItem logoutToolStripMenuItem;
    private ToolStripMenuItem copyDefectToIncidentToolStripMenuItem;
    private ToolStripMenuItem copyFeatureToIncidentToolStripMenuItem;
    private ToolStripMenuItem copyTaskToIncidentToolStripMenuItem;
    private ToolStripContainer toolStripContainer;
    private ToolStripMenuItem hideToolbarToolStripMenuItem;
    private ToolStripMenuItem showToolbarToolStripMenuItem;
    private ToolStripMenuItem userDashboardToolStripMenuItem;
    private ToolStripMenuItem planningBoardToolStripMenuItem;
    private ToolStripMenuItem newUserVideosToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator25;
    private ToolStripButton userDashboardToolStripButton;
    private ToolStripSeparator toolStripSeparator40;
    private ToolStripSeparator toolStripSeparator41;
    private ToolStripButton manageCustomersToolStripButton;
    private ToolStripMenuItem manageToolStripMenuItem;
    private ToolStripMenuItem emailNotificationsToolStripMenuItem;
    private ToolStripMenuItem emailTemplatesToolStripMenuItem;
    private ToolStripMenuItem responseTemplatesToolStripMenuItem;
    private ToolStripMenuItem manageEmailAccountsToolStripMenuItem;
    private ToolStripMenuItem manageUsersToolStripMenuItem;
    private ToolStripMenuItem manageSecurityToolStripMenuItem;
    private ToolStripMenuItem manageListTypesToolStripMenuItem;
    private ToolStripMenuItem manageItemRelationTypesToolStripMenuItem;
    private ToolStripMenuItem managePickListsToolStripMenuItem;
    private ToolStripMenuItem manageFieldTemplatesToolStripMenuItem;
    private ToolStripMenuItem customerPortalCustomersToolStripMenuItem;
    private ToolStripMenuItem customerPortalSettingsToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator43;
    private ToolStripSeparator toolStripSeparator42;
    private ToolStripMenuItem manageCustomFieldsToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator44;
    private ToolStripSeparator toolStripSeparator45;
    private ToolStripSeparator toolStripSeparator46;
    private ToolStripMenuItem customerPortalInfoToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem projectCustomFieldsToolStripMenuItem;
    private ToolStripMenuItem projectFieldLayoutToolStripMenuItem;
    private ToolStripMenuItem itemsReportsToolStripMenuItem;
    private ToolStripMenuItem lockManagerToolStripMenuItem;
    private ImageList mainTabImageList;
    private ContextMenuStrip mainTabContextMenuStrip;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripMenuItem showTabIconToolStripMenuItem;
    private ToolStripMenuItem showTabTextToolStripMenuItem;
    private EmailsControl emailsControl;
    private ToolStripMenuItem managementConsoleToolStripMenuItem;
    private ToolStripMenuItem manageSystemResourcesToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator9;
    private Panel treeViewPanel;
    private AxoTabStrip axoTabStrip;
    private AxoTabStrip treeViewAxoTabStrip;
    private ToolStripMenuItem manageReleaseTypesToolStripMenuItem;
    private ToolStripMenuItem metricsToolStripMenuItem;
    private ToolStripMenuItem deleteProjectToolStripMenuItem;
    private ToolStripMenuItem deleteProjectAndContentsToolStripMenuItem;
    private ToolStripMenuItem copyProjectToolStripMenuItem;
    private ToolStripMenuItem copyProjectDetailedToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripMenuItem shortcutsToolStripMenuItem;
    private ToolStripMenuItem hostedDashboardToolStripMenuItem;
    private System.Windows.Forms.Timer refreshTimer;

    #endregion

    #region Constructor / Destructor

    public MainForm(bool showItem, ItemTypes itemType, int itemId) {
      _showItem = showItem;
      _itemType = itemType;
      _itemId = itemId;

      InitializeComponent();
      InitializeComponentManual();
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null)
          components.Dispose();

        if (_defectsDataSet != null)
          _defectsDataSet.Dispose();
        if (_defectsCountDataSet != null)
          _defectsCountDataSet.Dispose();
        if (_featuresDataSet != null)
          _featuresDataSet.Dispose();
        if (_featuresCountDataSet != null)
          _featuresCountDataSet.Dispose();
        if (_tasksDataSet != null)
          _tasksDataSet.Dispose();
        if (_tasksCountDataSet != null)
          _tasksCountDataSet.Dispose();
        if (_incidentsDataSet != null)
          _incidentsDataSet.Dispose();
        if (_incidentsCountDataSet != null)
          _incidentsCountDataSet.Dispose();
        if (_emailsDataSet != null)
          _emailsDataSet.Dispose();
        if (_emailsCountDataSet != null)
          _emailsCountDataSet.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Initialization

    private void InitializeComponentManual() {
      defectsControl.SelectedItemChanged += defectsControl_SelectedDefectChanged;
      defectsControl.ItemCopiedToFeature += defectsControl_DefectCopiedToFeature;
      defectsControl.ItemCopiedToTask += defectsControl_DefectCopiedToTask;
      defectsControl.ItemCopiedToIncident += defectsControl_DefectCopiedToIncident;
      defectsControl.ItemsListRefreshing += itemControl_ItemsListRefreshing;
      defectsControl.ItemEditStart += itemControl_ItemEditStart;
      defectsControl.ItemEditEnd += itemControl_ItemEditEnd;
      defectsControl.ViewApplied += ViewApplied;
      defectsControl.RefreshItemsDataSetFunction = RefreshDefectsDataSet;
      defectsControl.ResetItemsDataSetFunction = ResetDefectsDataSet;

      featuresControl.SelectedItemChanged += featuresControl_SelectedFeatureChanged;
      featuresControl.ItemCopiedToDefect += featuresControl_FeatureCopiedToDefect;
      featuresControl.ItemCopiedToTask += featuresControl_FeatureCopiedToTask;
      featuresControl.ItemCopiedToIncident += featuresControl_FeatureCopiedToIncident;
      featuresControl.ItemsListRefreshing += itemControl_ItemsListRefreshing;
      featuresControl.ItemEditStart += itemControl_ItemEditStart;
      featuresControl.ItemEditEnd += itemControl_ItemEditEnd;
      featuresControl.ViewApplied += ViewApplied;
      featuresControl.RefreshItemsDataSetFunction = RefreshFeaturesDataSet;
      featuresControl.ResetItemsDataSetFunction = ResetFeaturesDataSet;

      tasksControl.SelectedItemChanged += tasksControl_SelectedTaskChanged;
      tasksControl.ItemCopiedToDefect += tasksControl_TaskCopiedToDefect;
      tasksControl.ItemCopiedToFeature += tasksControl_TaskCopiedToFeature;
      tasksControl.ItemCopiedToIncident += tasksControl_TaskCopiedToIncident;
      tasksControl.ItemsListRefreshing += itemControl_ItemsListRefreshing;
      tasksControl.ItemEditStart += itemControl_ItemEditStart;
      tasksControl.ItemEditEnd += itemControl_ItemEditEnd;
      tasksControl.ViewApplied += ViewApplied;
      tasksControl.RefreshItemsDataSetFunction = RefreshTasksDataSet;
      tasksControl.ResetItemsDataSetFunction = ResetTasksDataSet;

      incidentsControl.SelectedItemChanged += incidentsControl_SelectedIncidentChanged;
      incidentsControl.ItemCopiedToDefect += incidentsControl_IncidentCopiedToDefect;
      incidentsControl.ItemCopiedToFeature += incidentsControl_IncidentCopiedToFeature;
      incidentsControl.ItemCopiedToTask += incidentsControl_IncidentCopiedToTask;
      incidentsControl.ItemsListRefreshing += itemControl_ItemsListRefreshing;
      incidentsControl.ItemEditStart += itemControl_ItemEditStart;
      incidentsControl.ItemEditEnd += itemControl_ItemEditEnd;
      incidentsControl.ViewApplied += ViewApplied;
      incidentsControl.RefreshItemsDataSetFunction = RefreshIncidentsDataSet;
      incidentsControl.ResetItemsDataSetFunction = ResetIncidentsDataSet;

      projectsControl.SelectedProjectChanged += new EventHandler(SelectedProjectChanged);
      emailsControl.RefreshEmailsDataSetFunction = RefreshEmailsDataSet;

      ManagementConsole.ManagementActionSuccess += ManagementConsole_ManagementActionSuccess;

      axoTabStrip.ResourceManager = _rm;
      axoTabStrip.SelectingTabPage += axoTabStrip_SelectingTabPage;
      axoTabStrip.SelectedTabPageChanged += axoTabStrip_SelectedTabPageChanged;
      axoTabStrip.TabPageVisibleChanged += axoTabStrip_TabPageVisibleChanged;
      axoTabStrip.TabPageMoved += axoTabStrip_TabPageMoved;

      treeViewAxoTabStrip.ResourceManager = _rm;
      treeViewAxoTabStrip.SelectedTabPageChanged += treeViewAxoTabStrip_SelectedTabPageChanged;
      treeViewAxoTabStrip.TabPageVisibleChanged += treeViewAxoTabStrip_TabPageVisibleChanged;
      treeViewAxoTabStrip.TabPageMoved += treeViewAxoTabStrip_TabPageMoved;

      planningBoardWindowCloseHandler = PlanningBoardWindow_Closing;
    }

    #endregion
  }
}
