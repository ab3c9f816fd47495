using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.UserInterface.OnTimeUtils;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
    public sealed partial class MainForm : Form
    {
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(MainForm));
            masterImageListSmall = new ImageList(components);
            masterImageListMedium = new ImageList(components);
            columnHeader23 = new ColumnHeader();
            columnHeader24 = new ColumnHeader();
            columnHeader25 = new ColumnHeader();
            columnHeader26 = new ColumnHeader();
            saveFileDialog = new SaveFileDialog();
            columnHeader31 = new ColumnHeader();
            columnHeader32 = new ColumnHeader();
            columnHeader33 = new ColumnHeader();
            columnHeader34 = new ColumnHeader();
            toolTip = new ToolTip(components);
            mainMenuStrip = new MenuStrip();
            projectsToolStripMenuItem = new ToolStripMenuItem();
            newProjectToolStripMenuItem = new ToolStripMenuItem();
            editProjectToolStripMenuItem = new ToolStripMenuItem();
            deleteProjectToolStripMenu = new ToolStripMenuItem();
            deleteProjectToolStripMenuItem = new ToolStripMenuItem();
            deleteProjectAndContentsToolStripMenuItem = new ToolStripMenuItem();
            copyProjectToolStripMenu = new ToolStripMenuItem();
            copyProjectToolStripMenuItem = new ToolStripMenuItem();
            copyProjectDetailedToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            projectCustomFieldsToolStripMenuItem = new ToolStripMenuItem();
            projectFieldLayoutToolStripMenuItem = new ToolStripMenuItem();
            dashboardSeparator = new ToolStripSeparator();
            dashboardToolStripMenuItem = new ToolStripMenuItem();
            userDashboardToolStripMenuItem = new ToolStripMenuItem();
            planningBoardToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            manageScmToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            refreshToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            logoutToolStripMenuItem = new ToolStripMenuItem();
            exitToolStripMenuItem = new ToolStripMenuItem();
            defectsToolStripMenuItem = new ToolStripMenuItem();
            newDefectToolStripMenuItem = new ToolStripMenuItem();
            editDefectToolStripMenuItem = new ToolStripMenuItem();
            deleteDefectToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            duplicateDefectToolStripMenuItem = new ToolStripMenuItem();
            copyDefectToFeatureToolStripMenuItem = new ToolStripMenuItem();
            copyDefectToTaskToolStripMenuItem = new ToolStripMenuItem();
            copyDefectToIncidentToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            defectExportFieldsToolStripMenuItem = new ToolStripMenuItem();
            exportDefectsToolStripMenuItem = new ToolStripMenuItem();
            importDefectsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            defectFiltersToolStripMenuItem = new ToolStripMenuItem();
            manageDefectsViewsToolStripMenuItem = new ToolStripMenuItem();
            defectsWorkflowToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator10 = new ToolStripSeparator();
            refreshDefectsToolStripMenuItem = new ToolStripMenuItem();
            featuresToolStripMenuItem = new ToolStripMenuItem();
            newFeatureToolStripMenuItem = new ToolStripMenuItem();
            editFeatureToolStripMenuItem = new ToolStripMenuItem();
            deleteFeatureToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator11 = new ToolStripSeparator();
            duplicateFeatureToolStripMenuItem = new ToolStripMenuItem();
            copyFeatureToDefectToolStripMenuItem = new ToolStripMenuItem();
            copyFeatureToTaskToolStripMenuItem = new ToolStripMenuItem();
            copyFeatureToIncidentToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator12 = new ToolStripSeparator();
            featureExportFieldsToolStripMenuItem = new ToolStripMenuItem();
            exportFeaturesToolStripMenuItem = new ToolStripMenuItem();
            importFeaturesToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator13 = new ToolStripSeparator();
            featureFiltersToolStripMenuItem = new ToolStripMenuItem();
            manageFeaturesViewsToolStripMenuItem = new ToolStripMenuItem();
            featuresWorkflowToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator15 = new ToolStripSeparator();
            refreshFeaturesToolStripMenuItem = new ToolStripMenuItem();
            tasksToolStripMenuItem = new ToolStripMenuItem();
            newTaskToolStripMenuItem = new ToolStripMenuItem();
            editTaskToolStripMenuItem = new ToolStripMenuItem();
            deleteTaskToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator17 = new ToolStripSeparator();
            duplicateTaskToolStripMenuItem = new ToolStripMenuItem();
            copyTaskToDefectToolStripMenuItem = new ToolStripMenuItem();
            copyTaskToFeatureToolStripMenuItem = new ToolStripMenuItem();
            copyTaskToIncidentToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator18 = new ToolStripSeparator();
            taskExportFieldsToolStripMenuItem = new ToolStripMenuItem();
            exportTasksToolStripMenuItem = new ToolStripMenuItem();
            importTasksToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator19 = new ToolStripSeparator();
            taskFiltersToolStripMenuItem = new ToolStripMenuItem();
            manageTasksViewsToolStripMenuItem = new ToolStripMenuItem();
            tasksWorkflowToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator21 = new ToolStripSeparator();
            refreshTasksToolStripMenuItem = new ToolStripMenuItem();
            incidentsToolStripMenuItem = new ToolStripMenuItem();
            newIncidentToolStripMenuItem = new ToolStripMenuItem();
            editIncidentToolStripMenuItem = new ToolStripMenuItem();
            deleteIncidentToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator31 = new ToolStripSeparator();
            duplicateIncidentToolStripMenuItem = new ToolStripMenuItem();
            copyIncidentToDefectToolStripMenuItem = new ToolStripMenuItem();
            copyIncidentToFeatureToolStripMenuItem = new ToolStripMenuItem();
            copyIncidentToTaskToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator32 = new ToolStripSeparator();
            incidentExportFieldsToolStripMenuItem = new ToolStripMenuItem();
            exportIncidentsToolStripMenuItem = new ToolStripMenuItem();
            importIncidentsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator33 = new ToolStripSeparator();
            incidentFiltersToolStripMenuItem = new ToolStripMenuItem();
            manageIncidentsViewsToolStripMenuItem = new ToolStripMenuItem();
            incidentsWorkflowToolStripMenuItem = new ToolStripMenuItem();
            incidentsEscalationToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator35 = new ToolStripSeparator();
            refreshIncidentsToolStripMenuItem = new ToolStripMenuItem();
            reportsToolStripMenuItem = new ToolStripMenuItem();
            defectReportsToolStripMenuItem = new ToolStripMenuItem();
            featureReportsToolStripMenuItem = new ToolStripMenuItem();
            taskReportsToolStripMenuItem = new ToolStripMenuItem();
            incidentReportsToolStripMenuItem = new ToolStripMenuItem();
            itemsReportsToolStripMenuItem = new ToolStripMenuItem();
            projectReportsToolStripMenuItem = new ToolStripMenuItem();
            workLogReportsToolStripMenuItem = new ToolStripMenuItem();
            otherReportsToolStripMenuItem = new ToolStripMenuItem();
            manageReportsToolStripMenuItem = new ToolStripMenuItem();
            toolsToolStripMenuItem = new ToolStripMenuItem();
            manageToolStripMenuItem = new ToolStripMenuItem();
            managementConsoleToolStripMenuItem = new ToolStripMenuItem();
            manageSystemResourcesToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator9 = new ToolStripSeparator();
            manageUsersToolStripMenuItem = new ToolStripMenuItem();
            manageSecurityToolStripMenuItem = new ToolStripMenuItem();
            customerPortalCustomersToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator43 = new ToolStripSeparator();
            manageCustomFieldsToolStripMenuItem = new ToolStripMenuItem();
            manageFieldTemplatesToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator44 = new ToolStripSeparator();
            manageEmailAccountsToolStripMenuItem = new ToolStripMenuItem();
            emailNotificationsToolStripMenuItem = new ToolStripMenuItem();
            emailTemplatesToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator42 = new ToolStripSeparator();
            manageReleaseTypesToolStripMenuItem = new ToolStripMenuItem();
            manageListTypesToolStripMenuItem = new ToolStripMenuItem();
            managePickListsToolStripMenuItem = new ToolStripMenuItem();
            manageItemRelationTypesToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator45 = new ToolStripSeparator();
            archiveToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator46 = new ToolStripSeparator();
            customerPortalSettingsToolStripMenuItem = new ToolStripMenuItem();
            customerPortalInfoToolStripMenuItem = new ToolStripMenuItem();
            manageDatabaseToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator27 = new ToolStripSeparator();
            responseTemplatesToolStripMenuItem = new ToolStripMenuItem();
            userOptionsToolStripMenuItem = new ToolStripMenuItem();
            systemOptionsToolStripMenuItem = new ToolStripMenuItem();
            hostedDashboardToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator14 = new ToolStripSeparator();
            hideToolbarToolStripMenuItem = new ToolStripMenuItem();
            showToolbarToolStripMenuItem = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            userResourcesToolStripMenuItem = new ToolStripMenuItem();
            newUserVideosToolStripMenuItem = new ToolStripMenuItem();
            userGuideToolStripMenuItem = new ToolStripMenuItem();
            adminGuideToolStripMenuItem = new ToolStripMenuItem();
            shortcutsToolStripMenuItem = new ToolStripMenuItem();
            supportToolStripMenuItem = new ToolStripMenuItem();
            feedbackToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator25 = new ToolStripSeparator();
            exceptionViewerToolStripMenuItem = new ToolStripMenuItem();
            lockManagerToolStripMenuItem = new ToolStripMenuItem();
            metricsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator23 = new ToolStripSeparator();
            activateToolStripMenuItem = new ToolStripMenuItem();
            activationKeyToolStripSeparator = new ToolStripSeparator();
            checkForUpdatesToolStripMenuItem = new ToolStripMenuItem();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            mainTabImageList = new ImageList(components);
            mainTabContextMenuStrip = new ContextMenuStrip(components);
            toolStripSeparator8 = new ToolStripSeparator();
            showTabIconToolStripMenuItem = new ToolStripMenuItem();
            showTabTextToolStripMenuItem = new ToolStripMenuItem();
            toolStripContainer = new ToolStripContainer();
            mainAuditTrailControl = new AuditTrailsControl();
            workLogsControl = new WorkLogsControl();
            emailsControl = new EmailsControl();
            incidentsControl = new IncidentsControl();
            tasksControl = new TasksControl();
            featuresControl = new FeaturesControl();
            defectsControl = new DefectsControl();
            projectsControl = new ProjectsControl();
            axoTabStrip = new AxoTabStrip();
            verticalSplitter = new Splitter();
            projectPanel = new Panel();
            treeViewPanel = new Panel();
            projectsTreeControl = new ProjectsTreeControl();
            usersTreeControl = new UsersTreeControl();
            customersTreeControl = new CustomersTreeControl();
            releasesTreeControl = new ReleasesTreeControl();
            dashboardMiniSplitter = new Splitter();
            dashboardMiniPanel = new Panel();
            dashboardMiniControl = new Dashboard.DashboardMiniControl();
            treeViewAxoTabStrip = new AxoTabStrip();
            mainToolStrip = new AxoToolStrip();
            userDashboardToolStripButton = new ToolStripButton();
            toolStripSeparator40 = new ToolStripSeparator();
            manageUsersToolStripButton = new ToolStripButton();
            manageSecurityToolStripButton = new ToolStripButton();
            userOptionsToolStripButton = new ToolStripButton();
            toolStripSeparator41 = new ToolStripSeparator();
            manageCustomersToolStripButton = new ToolStripButton();
            toolStripSeparator29 = new ToolStripSeparator();
            refreshToolStripButton = new ToolStripButton();
            manageDatabaseToolStripButton = new ToolStripButton();
            toolStripSeparator30 = new ToolStripSeparator();
            planningBoardToolStripButton = new ToolStripButton();
            dashboardToolStripButton = new ToolStripButton();
            dashboardMiniToolStripButton = new ToolStripButton();
            reportsToolStripDropDownButton = new ToolStripDropDownButton();
            emailNotificationsToolStripButton = new ToolStripButton();
            refreshTimer = new Timer(components);
            mainMenuStrip.SuspendLayout();
            mainTabContextMenuStrip.SuspendLayout();
            toolStripContainer.ContentPanel.SuspendLayout();
            toolStripContainer.TopToolStripPanel.SuspendLayout();
            toolStripContainer.SuspendLayout();
            projectPanel.SuspendLayout();
            treeViewPanel.SuspendLayout();
            dashboardMiniPanel.SuspendLayout();
            mainToolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // masterImageListSmall
            // 
            masterImageListSmall.ImageStream = (ImageListStreamer)resources.GetObject("masterImageListSmall.ImageStream");
            masterImageListSmall.TransparentColor = Color.Transparent;
            masterImageListSmall.Images.SetKeyName(0, "");
            masterImageListSmall.Images.SetKeyName(1, "");
            masterImageListSmall.Images.SetKeyName(2, "");
            masterImageListSmall.Images.SetKeyName(3, "");
            masterImageListSmall.Images.SetKeyName(4, "");
            masterImageListSmall.Images.SetKeyName(5, "");
            masterImageListSmall.Images.SetKeyName(6, "");
            masterImageListSmall.Images.SetKeyName(7, "");
            masterImageListSmall.Images.SetKeyName(8, "");
            masterImageListSmall.Images.SetKeyName(9, "");
            masterImageListSmall.Images.SetKeyName(10, "");
            masterImageListSmall.Images.SetKeyName(11, "");
            masterImageListSmall.Images.SetKeyName(12, "");
            masterImageListSmall.Images.SetKeyName(13, "");
            masterImageListSmall.Images.SetKeyName(14, "");
            masterImageListSmall.Images.SetKeyName(15, "");
            masterImageListSmall.Images.SetKeyName(16, "");
            masterImageListSmall.Images.SetKeyName(17, "");
            masterImageListSmall.Images.SetKeyName(18, "");
            masterImageListSmall.Images.SetKeyName(19, "");
            masterImageListSmall.Images.SetKeyName(20, "");
            masterImageListSmall.Images.SetKeyName(21, "");
            masterImageListSmall.Images.SetKeyName(22, "");
            masterImageListSmall.Images.SetKeyName(23, "");
            masterImageListSmall.Images.SetKeyName(24, "");
            masterImageListSmall.Images.SetKeyName(25, "");
            masterImageListSmall.Images.SetKeyName(26, "");
            masterImageListSmall.Images.SetKeyName(27, "");
            masterImageListSmall.Images.SetKeyName(28, "");
            masterImageListSmall.Images.SetKeyName(29, "");
            masterImageListSmall.Images.SetKeyName(30, "");
            masterImageListSmall.Images.SetKeyName(31, "");
            masterImageListSmall.Images.SetKeyName(32, "");
            masterImageListSmall.Images.SetKeyName(33, "");
            masterImageListSmall.Images.SetKeyName(34, "");
            masterImageListSmall.Images.SetKeyName(35, "");
            masterImageListSmall.Images.SetKeyName(36, "");
            masterImageListSmall.Images.SetKeyName(37, "");
            masterImageListSmall.Images.SetKeyName(38, "");
            masterImageListSmall.Images.SetKeyName(39, "");
            masterImageListSmall.Images.SetKeyName(40, "");
            masterImageListSmall.Images.SetKeyName(41, "");
            masterImageListSmall.Images.SetKeyName(42, "");
            masterImageListSmall.Images.SetKeyName(43, "");
            masterImageListSmall.Images.SetKeyName(44, "");
            masterImageListSmall.Images.SetKeyName(45, "");
            masterImageListSmall.Images.SetKeyName(46, "");
            masterImageListSmall.Images.SetKeyName(47, "");
            masterImageListSmall.Images.SetKeyName(48, "");
            masterImageListSmall.Images.SetKeyName(49, "");
            masterImageListSmall.Images.SetKeyName(50, "");
            masterImageListSmall.Images.SetKeyName(51, "");
            masterImageListSmall.Images.SetKeyName(52, "");
            masterImageListSmall.Images.SetKeyName(53, "");
            masterImageListSmall.Images.SetKeyName(54, "");
            masterImageListSmall.Images.SetKeyName(55, "");
            masterImageListSmall.Images.SetKeyName(56, "");
            masterImageListSmall.Images.SetKeyName(57, "");
            masterImageListSmall.Images.SetKeyName(58, "");
            masterImageListSmall.Images.SetKeyName(59, "");
            masterImageListSmall.Images.SetKeyName(60, "");
            masterImageListSmall.Images.SetKeyName(61, "");
            masterImageListSmall.Images.SetKeyName(62, "");
            masterImageListSmall.Images.SetKeyName(63, "");
            masterImageListSmall.Images.SetKeyName(64, "");
            masterImageListSmall.Images.SetKeyName(65, "");
            masterImageListSmall.Images.SetKeyName(66, "");
            masterImageListSmall.Images.SetKeyName(67, "");
            masterImageListSmall.Images.SetKeyName(68, "");
            masterImageListSmall.Images.SetKeyName(69, "");
            masterImageListSmall.Images.SetKeyName(70, "");
            masterImageListSmall.Images.SetKeyName(71, "");
            masterImageListSmall.Images.SetKeyName(72, "");
            masterImageListSmall.Images.SetKeyName(73, "");
            masterImageListSmall.Images.SetKeyName(74, "");
            masterImageListSmall.Images.SetKeyName(75, "");
            masterImageListSmall.Images.SetKeyName(76, "");
            masterImageListSmall.Images.SetKeyName(77, "");
            masterImageListSmall.Images.SetKeyName(78, "");
            masterImageListSmall.Images.SetKeyName(79, "");
            masterImageListSmall.Images.SetKeyName(80, "");
            masterImageListSmall.Images.SetKeyName(81, "");
            masterImageListSmall.Images.SetKeyName(82, "");
            masterImageListSmall.Images.SetKeyName(83, "arrow_black_down.gif");
            // 
            // masterImageListMedium
            // 
            masterImageListMedium.ImageStream = (ImageListStreamer)resources.GetObject("masterImageListMedium.ImageStream");
            masterImageListMedium.TransparentColor = Color.Transparent;
            masterImageListMedium.Images.SetKeyName(0, "");
            masterImageListMedium.Images.SetKeyName(1, "");
            masterImageListMedium.Images.SetKeyName(2, "");
            masterImageListMedium.Images.SetKeyName(3, "");
            masterImageListMedium.Images.SetKeyName(4, "");
            masterImageListMedium.Images.SetKeyName(5, "");
            masterImageListMedium.Images.SetKeyName(6, "");
            masterImageListMedium.Images.SetKeyName(7, "");
            masterImageListMedium.Images.SetKeyName(8, "");
            masterImageListMedium.Images.SetKeyName(9, "");
            masterImageListMedium.Images.SetKeyName(10, "");
            masterImageListMedium.Images.SetKeyName(11, "");
            masterImageListMedium.Images.SetKeyName(12, "");
            masterImageListMedium.Images.SetKeyName(13, "");
            masterImageListMedium.Images.SetKeyName(14, "");
            masterImageListMedium.Images.SetKeyName(15, "");
            masterImageListMedium.Images.SetKeyName(16, "");
            masterImageListMedium.Images.SetKeyName(17, "");
            masterImageListMedium.Images.SetKeyName(18, "");
            masterImageListMedium.Images.SetKeyName(19, "");
            masterImageListMedium.Images.SetKeyName(20, "");
            masterImageListMedium.Images.SetKeyName(21, "");
            masterImageListMedium.Images.SetKeyName(22, "");
            masterImageListMedium.Images.SetKeyName(23, "");
            masterImageListMedium.Images.SetKeyName(24, "");
            masterImageListMedium.Images.SetKeyName(25, "");
            masterImageListMedium.Images.SetKeyName(26, "");
            masterImageListMedium.Images.SetKeyName(27, "");
            masterImageListMedium.Images.SetKeyName(28, "");
            masterImageListMedium.Images.SetKeyName(29, "");
            masterImageListMedium.Images.SetKeyName(30, "");
            masterImageListMedium.Images.SetKeyName(31, "");
            masterImageListMedium.Images.SetKeyName(32, "");
            masterImageListMedium.Images.SetKeyName(33, "");
            masterImageListMedium.Images.SetKeyName(34, "");
            masterImageListMedium.Images.SetKeyName(35, "");
            masterImageListMedium.Images.SetKeyName(36, "");
            masterImageListMedium.Images.SetKeyName(37, "");
            masterImageListMedium.Images.SetKeyName(38, "");
            masterImageListMedium.Images.SetKeyName(39, "");
            masterImageListMedium.Images.SetKeyName(40, "");
            masterImageListMedium.Images.SetKeyName(41, "");
            masterImageListMedium.Images.SetKeyName(42, "");
            masterImageListMedium.Images.SetKeyName(43, "");
            masterImageListMedium.Images.SetKeyName(44, "");
            masterImageListMedium.Images.SetKeyName(45, "");
            masterImageListMedium.Images.SetKeyName(46, "");
            masterImageListMedium.Images.SetKeyName(47, "");
            masterImageListMedium.Images.SetKeyName(48, "");
            masterImageListMedium.Images.SetKeyName(49, "");
            masterImageListMedium.Images.SetKeyName(50, "");
            masterImageListMedium.Images.SetKeyName(51, "");
            masterImageListMedium.Images.SetKeyName(52, "");
            masterImageListMedium.Images.SetKeyName(53, "");
            masterImageListMedium.Images.SetKeyName(54, "");
            masterImageListMedium.Images.SetKeyName(55, "");
            masterImageListMedium.Images.SetKeyName(56, "");
            masterImageListMedium.Images.SetKeyName(57, "");
            masterImageListMedium.Images.SetKeyName(58, "");
            masterImageListMedium.Images.SetKeyName(59, "");
            masterImageListMedium.Images.SetKeyName(60, "");
            masterImageListMedium.Images.SetKeyName(61, "");
            masterImageListMedium.Images.SetKeyName(62, "");
            masterImageListMedium.Images.SetKeyName(63, "");
            masterImageListMedium.Images.SetKeyName(64, "");
            masterImageListMedium.Images.SetKeyName(65, "");
            masterImageListMedium.Images.SetKeyName(66, "");
            masterImageListMedium.Images.SetKeyName(67, "");
            masterImageListMedium.Images.SetKeyName(68, "");
            masterImageListMedium.Images.SetKeyName(69, "");
            masterImageListMedium.Images.SetKeyName(70, "");
            // 
            // columnHeader23
            // 
            columnHeader23.Text = "Filename";
            columnHeader23.Width = 100;
            // 
            // columnHeader24
            // 
            columnHeader24.Text = "Attach Date";
            columnHeader24.Width = 80;
            // 
            // columnHeader25
            // 
            columnHeader25.Text = "Stored in DB";
            columnHeader25.Width = 75;
            // 
            // columnHeader26
            // 
            columnHeader26.Text = "Description";
            columnHeader26.Width = 150;
            // 
            // saveFileDialog
            // 
            saveFileDialog.FileName = "doc1";
            // 
            // columnHeader31
            // 
            columnHeader31.Text = "Filename";
            columnHeader31.Width = 100;
            // 
            // columnHeader32
            // 
            columnHeader32.Text = "Attach Date";
            columnHeader32.Width = 80;
            // 
            // columnHeader33
            // 
            columnHeader33.Text = "Stored in DB";
            columnHeader33.Width = 75;
            // 
            // columnHeader34
            // 
            columnHeader34.Text = "Description";
            columnHeader34.Width = 200;
            // 
            // mainMenuStrip
            // 
            mainMenuStrip.Items.AddRange(new ToolStripItem[] { projectsToolStripMenuItem, defectsToolStripMenuItem, featuresToolStripMenuItem, tasksToolStripMenuItem, incidentsToolStripMenuItem, reportsToolStripMenuItem, toolsToolStripMenuItem, helpToolStripMenuItem });
            mainMenuStrip.Location = new Point(0, 0);
            mainMenuStrip.Name = "mainMenuStrip";
            mainMenuStrip.RenderMode = ToolStripRenderMode.Professional;
            mainMenuStrip.Size = new Size(1329, 24);
            mainMenuStrip.TabIndex = 19;
            // 
            // projectsToolStripMenuItem
            // 
            projectsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newProjectToolStripMenuItem, editProjectToolStripMenuItem, deleteProjectToolStripMenu, copyProjectToolStripMenu, toolStripSeparator1, projectCustomFieldsToolStripMenuItem, projectFieldLayoutToolStripMenuItem, dashboardSeparator, dashboardToolStripMenuItem, userDashboardToolStripMenuItem, planningBoardToolStripMenuItem, toolStripSeparator2, manageScmToolStripMenuItem, toolStripSeparator3, refreshToolStripMenuItem, toolStripSeparator4, logoutToolStripMenuItem, exitToolStripMenuItem });
            projectsToolStripMenuItem.Name = "projectsToolStripMenuItem";
            projectsToolStripMenuItem.Size = new Size( 149, 20 );
            projectsToolStripMenuItem.Text = "res_main_Menu_Projects";
            // 
            // newProjectToolStripMenuItem
            // 
            newProjectToolStripMenuItem.Image = Properties.Resources.folder_add;
            newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            newProjectToolStripMenuItem.ShortcutKeys = Keys.P | Keys.Control;
            newProjectToolStripMenuItem.Size = new Size(289, 22);
            newProjectToolStripMenuItem.Text = "res_main_Menu_Projects_New";
            newProjectToolStripMenuItem.Click += newProjectToolStripMenuItem_Click;
            // 
            // editProjectToolStripMenuItem
            // 
            editProjectToolStripMenuItem.Image = Properties.Resources.folder_edit;
            editProjectToolStripMenuItem.Name = "editProjectToolStripMenuItem";
            editProjectToolStripMenuItem.Size = new Size(289, 22);
            editProjectToolStripMenuItem.Text = "res_main_Menu_Projects_Edit";
            editProjectToolStripMenuItem.Click += editProjectToolStripMenuItem_Click;
            // 
            // deleteProjectToolStripMenu
            // 
            deleteProjectToolStripMenu.DropDownItems.AddRange(new ToolStripItem[] { deleteProjectToolStripMenuItem, deleteProjectAndContentsToolStripMenuItem });
            deleteProjectToolStripMenu.Image = Properties.Resources.folder_delete;
            deleteProjectToolStripMenu.Name = "deleteProjectToolStripMenu";
            deleteProjectToolStripMenu.Size = new Size(289, 22);
            deleteProjectToolStripMenu.Text = "res_main_Menu_Projects_Delete";
            // 
            // deleteProjectToolStripMenuItem
            // 
            deleteProjectToolStripMenuItem.Name = "deleteProjectToolStripMenuItem";
            deleteProjectToolStripMenuItem.Size = new Size(242, 22);
            deleteProjectToolStripMenuItem.Text = "res_main_Menu_Projects_Delete";
            deleteProjectToolStripMenuItem.Click += deleteProjectToolStripMenuItem_Click;
            // 
            // deleteProjectAndContentsToolStripMenuItem
            // 
            deleteProjectAndContentsToolStripMenuItem.Name = "deleteProjectAndContentsToolStripMenuItem";
            deleteProjectAndContentsToolStripMenuItem.Size = new Size(242, 22);
            deleteProjectAndContentsToolStripMenuItem.Text = "res_deleteProjectAndContents";
            deleteProjectAndContentsToolStripMenuItem.Click += deleteProjectAndContentsToolStripMenuItem_Click;
            // 
            // copyProjectToolStripMenu
            // 
            copyProjectToolStripMenu.DropDownItems.AddRange(new ToolStripItem[] { copyProjectToolStripMenuItem, copyProjectDetailedToolStripMenuItem });
            copyProjectToolStripMenu.Image = Properties.Resources.folder_into;
            copyProjectToolStripMenu.Name = "copyProjectToolStripMenu";
            copyProjectToolStripMenu.Size = new Size(289, 22);
            copyProjectToolStripMenu.Text = "res_main_Menu_Projects_Copy";
            copyProjectToolStripMenu.Click += copyProjectToolStripMenuItem_Click;
            // 
            // copyProjectToolStripMenuItem
            // 
            copyProjectToolStripMenuItem.Font = new Font("Segoe UI", 9F);
            copyProjectToolStripMenuItem.Name = "copyProjectToolStripMenuItem";
            copyProjectToolStripMenuItem.Size = new Size(200, 22);
            copyProjectToolStripMenuItem.Text = "res_copyProject";
            copyProjectToolStripMenuItem.Click += copyProjectToolStripMenuItem_Click;
            // 
            // copyProjectDetailedToolStripMenuItem
            // 
            copyProjectDetailedToolStripMenuItem.Name = "copyProjectDetailedToolStripMenuItem";
            copyProjectDetailedToolStripMenuItem.Size = new Size(200, 22);
            copyProjectDetailedToolStripMenuItem.Text = "res_copyProjectDetailed";
            copyProjectDetailedToolStripMenuItem.Click += copyProjectDetailedToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(286, 6);
            // 
            // projectCustomFieldsToolStripMenuItem
            // 
            projectCustomFieldsToolStripMenuItem.Name = "projectCustomFieldsToolStripMenuItem";
            projectCustomFieldsToolStripMenuItem.Size = new Size(289, 22);
            projectCustomFieldsToolStripMenuItem.Text = "res_main_Menu_Projects_CustomFields";
            projectCustomFieldsToolStripMenuItem.Click += projectCustomFieldsToolStripMenuItem_Click;
            // 
            // projectFieldLayoutToolStripMenuItem
            // 
            projectFieldLayoutToolStripMenuItem.Name = "projectFieldLayoutToolStripMenuItem";
            projectFieldLayoutToolStripMenuItem.Size = new Size(289, 22);
            projectFieldLayoutToolStripMenuItem.Text = "res_main_Menu_Projects_FieldLayout";
            projectFieldLayoutToolStripMenuItem.Click += projectFieldLayoutToolStripMenuItem_Click;
            // 
            // dashboardSeparator
            // 
            dashboardSeparator.Name = "dashboardSeparator";
            dashboardSeparator.Size = new Size(286, 6);
            // 
            // dashboardToolStripMenuItem
            // 
            dashboardToolStripMenuItem.Image = Properties.Resources.gauge;
            dashboardToolStripMenuItem.Name = "dashboardToolStripMenuItem";
            dashboardToolStripMenuItem.Size = new Size(289, 22);
            dashboardToolStripMenuItem.Text = "res_main_Menu_Projects_Dashboard";
            dashboardToolStripMenuItem.Click += dashboardToolStripMenuItem_Click;
            // 
            // userDashboardToolStripMenuItem
            // 
            userDashboardToolStripMenuItem.Name = "userDashboardToolStripMenuItem";
            userDashboardToolStripMenuItem.Size = new Size(289, 22);
            userDashboardToolStripMenuItem.Text = "res_main_Menu_Projects_UserDashboard";
            userDashboardToolStripMenuItem.Click += userDashboardToolStripMenuItem_Click;
            // 
            // planningBoardToolStripMenuItem
            // 
            planningBoardToolStripMenuItem.Image = Properties.Resources.planning_board16x16;
            planningBoardToolStripMenuItem.Name = "planningBoardToolStripMenuItem";
            planningBoardToolStripMenuItem.Size = new Size(289, 22);
            planningBoardToolStripMenuItem.Text = "res_main_Menu_Projects_PlanningBoard";
            planningBoardToolStripMenuItem.Click += planningBoardToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(286, 6);
            // 
            // manageScmToolStripMenuItem
            // 
            manageScmToolStripMenuItem.Image = Properties.Resources.text_code_colored;
            manageScmToolStripMenuItem.Name = "manageScmToolStripMenuItem";
            manageScmToolStripMenuItem.Size = new Size(289, 22);
            manageScmToolStripMenuItem.Text = "res_main_Menu_Projects_ManageSCM";
            manageScmToolStripMenuItem.Click += manageScmToolStripMenuItem_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(286, 6);
            // 
            // refreshToolStripMenuItem
            // 
            refreshToolStripMenuItem.Image = Properties.Resources.data_refresh;
            refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            refreshToolStripMenuItem.Size = new Size(289, 22);
            refreshToolStripMenuItem.Text = "res_main_Menu_Projects_Refresh";
            refreshToolStripMenuItem.Click += refreshToolStripMenuItem_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(286, 6);
            // 
            // logoutToolStripMenuItem
            // 
            logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
            logoutToolStripMenuItem.Size = new Size(289, 22);
            logoutToolStripMenuItem.Text = "res_main_Menu_Projects_Logout";
            logoutToolStripMenuItem.Click += logoutToolStripMenuItem_Click;
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new Size(289, 22);
            exitToolStripMenuItem.Text = "res_main_Menu_Projects_Exit";
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            // 
            // defectsToolStripMenuItem
            // 
            defectsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newDefectToolStripMenuItem, editDefectToolStripMenuItem, deleteDefectToolStripMenuItem, toolStripSeparator5, duplicateDefectToolStripMenuItem, copyDefectToFeatureToolStripMenuItem, copyDefectToTaskToolStripMenuItem, copyDefectToIncidentToolStripMenuItem, toolStripSeparator6, defectExportFieldsToolStripMenuItem, exportDefectsToolStripMenuItem, importDefectsToolStripMenuItem, toolStripSeparator7, defectFiltersToolStripMenuItem, manageDefectsViewsToolStripMenuItem, defectsWorkflowToolStripMenuItem, toolStripSeparator10, refreshDefectsToolStripMenuItem });
            defectsToolStripMenuItem.Name = "defectsToolStripMenuItem";
            defectsToolStripMenuItem.Size = new Size( 146, 20 );
            defectsToolStripMenuItem.Text = "res_main_Menu_Defects";
            // 
            // newDefectToolStripMenuItem
            // 
            newDefectToolStripMenuItem.Image = Properties.Resources.bug_yellow_add;
            newDefectToolStripMenuItem.Name = "newDefectToolStripMenuItem";
            newDefectToolStripMenuItem.ShortcutKeys = Keys.D | Keys.Control;
            newDefectToolStripMenuItem.Size = new Size(291, 22);
            newDefectToolStripMenuItem.Text = "res_main_Menu_Defects_New";
            newDefectToolStripMenuItem.Click += newDefectToolStripMenuItem_Click;
            // 
            // editDefectToolStripMenuItem
            // 
            editDefectToolStripMenuItem.Image = Properties.Resources.bug_yellow_edit;
            editDefectToolStripMenuItem.Name = "editDefectToolStripMenuItem";
            editDefectToolStripMenuItem.Size = new Size(291, 22);
            editDefectToolStripMenuItem.Text = "res_main_Menu_Defects_Edit";
            editDefectToolStripMenuItem.Click += editDefectToolStripMenuItem_Click;
            // 
            // deleteDefectToolStripMenuItem
            // 
            deleteDefectToolStripMenuItem.Image = Properties.Resources.bug_yellow_delete;
            deleteDefectToolStripMenuItem.Name = "deleteDefectToolStripMenuItem";
            deleteDefectToolStripMenuItem.Size = new Size(291, 22);
            deleteDefectToolStripMenuItem.Text = "res_main_Menu_Defects_Delete";
            deleteDefectToolStripMenuItem.Click += deleteDefectToolStripMenuItem_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(288, 6);
            // 
            // duplicateDefectToolStripMenuItem
            // 
            duplicateDefectToolStripMenuItem.Image = Properties.Resources.debug_into;
            duplicateDefectToolStripMenuItem.Name = "duplicateDefectToolStripMenuItem";
            duplicateDefectToolStripMenuItem.Size = new Size(291, 22);
            duplicateDefectToolStripMenuItem.Text = "res_main_Menu_Defects_Duplicate";
            duplicateDefectToolStripMenuItem.Click += duplicateDefectToolStripMenuItem_Click;
            // 
            // copyDefectToFeatureToolStripMenuItem
            // 
            copyDefectToFeatureToolStripMenuItem.Image = Properties.Resources.document_into;
            copyDefectToFeatureToolStripMenuItem.Name = "copyDefectToFeatureToolStripMenuItem";
            copyDefectToFeatureToolStripMenuItem.Size = new Size(291, 22);
            copyDefectToFeatureToolStripMenuItem.Text = "res_main_Menu_Defects_CopyToFeature";
            copyDefectToFeatureToolStripMenuItem.Click += copyDefectToFeatureToolStripMenuItem_Click;
            // 
            // copyDefectToTaskToolStripMenuItem
            // 
            copyDefectToTaskToolStripMenuItem.Image = Properties.Resources.note_into;
            copyDefectToTaskToolStripMenuItem.Name = "copyDefectToTaskToolStripMenuItem";
            copyDefectToTaskToolStripMenuItem.Size = new Size(291, 22);
            copyDefectToTaskToolStripMenuItem.Text = "res_main_Menu_Defects_CopyToTask";
            copyDefectToTaskToolStripMenuItem.Click += copyDefectToTaskToolStripMenuItem_Click;
            // 
            // copyDefectToIncidentToolStripMenuItem
            // 
            copyDefectToIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_into;
            copyDefectToIncidentToolStripMenuItem.Name = "copyDefectToIncidentToolStripMenuItem";
            copyDefectToIncidentToolStripMenuItem.Size = new Size(291, 22);
            copyDefectToIncidentToolStripMenuItem.Text = "res_main_Menu_Defects_CopyToIncident";
            copyDefectToIncidentToolStripMenuItem.Click += copyDefectToIncidentToolStripMenuItem_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(288, 6);
            // 
            // defectExportFieldsToolStripMenuItem
            // 
            defectExportFieldsToolStripMenuItem.Name = "defectExportFieldsToolStripMenuItem";
            defectExportFieldsToolStripMenuItem.Size = new Size(291, 22);
            defectExportFieldsToolStripMenuItem.Text = "res_main_Menu_Defects_EditExportFields";
            defectExportFieldsToolStripMenuItem.Click += defectExportFieldsToolStripMenuItem_Click;
            // 
            // exportDefectsToolStripMenuItem
            // 
            exportDefectsToolStripMenuItem.Image = Properties.Resources.export1;
            exportDefectsToolStripMenuItem.Name = "exportDefectsToolStripMenuItem";
            exportDefectsToolStripMenuItem.Size = new Size(291, 22);
            exportDefectsToolStripMenuItem.Text = "res_main_Menu_Defects_Export";
            exportDefectsToolStripMenuItem.Click += exportDefectsToolStripMenuItem_Click;
            // 
            // importDefectsToolStripMenuItem
            // 
            importDefectsToolStripMenuItem.Image = Properties.Resources.import1;
            importDefectsToolStripMenuItem.Name = "importDefectsToolStripMenuItem";
            importDefectsToolStripMenuItem.Size = new Size(291, 22);
            importDefectsToolStripMenuItem.Text = "res_main_Menu_Defects_Import";
            importDefectsToolStripMenuItem.Click += importDefectsToolStripMenuItem_Click;
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(288, 6);
            // 
            // defectFiltersToolStripMenuItem
            // 
            defectFiltersToolStripMenuItem.Image = Properties.Resources.funnel;
            defectFiltersToolStripMenuItem.Name = "defectFiltersToolStripMenuItem";
            defectFiltersToolStripMenuItem.Size = new Size(291, 22);
            defectFiltersToolStripMenuItem.Text = "res_main_Menu_Defects_EditFilters";
            defectFiltersToolStripMenuItem.Click += defectFiltersToolStripMenuItem_Click;
            // 
            // manageDefectsViewsToolStripMenuItem
            // 
            manageDefectsViewsToolStripMenuItem.Image = Properties.Resources.telescope;
            manageDefectsViewsToolStripMenuItem.Name = "manageDefectsViewsToolStripMenuItem";
            manageDefectsViewsToolStripMenuItem.Size = new Size(291, 22);
            manageDefectsViewsToolStripMenuItem.Text = "res_main_Menu_Defects_ManageViews";
            manageDefectsViewsToolStripMenuItem.Click += manageDefectsViewsToolStripMenuItem_Click;
            // 
            // defectsWorkflowToolStripMenuItem
            // 
            defectsWorkflowToolStripMenuItem.Image = Properties.Resources.gears;
            defectsWorkflowToolStripMenuItem.Name = "defectsWorkflowToolStripMenuItem";
            defectsWorkflowToolStripMenuItem.Size = new Size(291, 22);
            defectsWorkflowToolStripMenuItem.Text = "res_main_Menu_Defects_EditWorkflow";
            defectsWorkflowToolStripMenuItem.Click += defectsWorkflowToolStripMenuItem_Click;
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new Size(288, 6);
            // 
            // refreshDefectsToolStripMenuItem
            // 
            refreshDefectsToolStripMenuItem.Image = Properties.Resources.data_refresh;
            refreshDefectsToolStripMenuItem.Name = "refreshDefectsToolStripMenuItem";
            refreshDefectsToolStripMenuItem.Size = new Size(291, 22);
            refreshDefectsToolStripMenuItem.Text = "res_main_Menu_Defects_Refresh";
            refreshDefectsToolStripMenuItem.Click += refreshDefectsToolStripMenuItem_Click;
            // 
            // featuresToolStripMenuItem
            // 
            featuresToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newFeatureToolStripMenuItem, editFeatureToolStripMenuItem, deleteFeatureToolStripMenuItem, toolStripSeparator11, duplicateFeatureToolStripMenuItem, copyFeatureToDefectToolStripMenuItem, copyFeatureToTaskToolStripMenuItem, copyFeatureToIncidentToolStripMenuItem, toolStripSeparator12, featureExportFieldsToolStripMenuItem, exportFeaturesToolStripMenuItem, importFeaturesToolStripMenuItem, toolStripSeparator13, featureFiltersToolStripMenuItem, manageFeaturesViewsToolStripMenuItem, featuresWorkflowToolStripMenuItem, toolStripSeparator15, refreshFeaturesToolStripMenuItem });
            featuresToolStripMenuItem.Name = "featuresToolStripMenuItem";
            featuresToolStripMenuItem.Size = new Size( 151, 20 );
            featuresToolStripMenuItem.Text = "res_main_Menu_Features";
            // 
            // newFeatureToolStripMenuItem
            // 
            newFeatureToolStripMenuItem.Image = Properties.Resources.document_add;
            newFeatureToolStripMenuItem.Name = "newFeatureToolStripMenuItem";
            newFeatureToolStripMenuItem.ShortcutKeys = Keys.F | Keys.Control;
            newFeatureToolStripMenuItem.Size = new Size(296, 22);
            newFeatureToolStripMenuItem.Text = "res_main_Menu_Features_New";
            newFeatureToolStripMenuItem.Click += newFeatureToolStripMenuItem_Click;
            // 
            // editFeatureToolStripMenuItem
            // 
            editFeatureToolStripMenuItem.Image = Properties.Resources.document_edit;
            editFeatureToolStripMenuItem.Name = "editFeatureToolStripMenuItem";
            editFeatureToolStripMenuItem.Size = new Size(296, 22);
            editFeatureToolStripMenuItem.Text = "res_main_Menu_Features_Edit";
            editFeatureToolStripMenuItem.Click += editFeatureToolStripMenuItem_Click;
            // 
            // deleteFeatureToolStripMenuItem
            // 
            deleteFeatureToolStripMenuItem.Image = Properties.Resources.document_delete;
            deleteFeatureToolStripMenuItem.Name = "deleteFeatureToolStripMenuItem";
            deleteFeatureToolStripMenuItem.Size = new Size(296, 22);
            deleteFeatureToolStripMenuItem.Text = "res_main_Menu_Features_Delete";
            deleteFeatureToolStripMenuItem.Click += deleteFeatureToolStripMenuItem_Click;
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new Size(293, 6);
            // 
            // duplicateFeatureToolStripMenuItem
            // 
            duplicateFeatureToolStripMenuItem.Image = Properties.Resources.document_into;
            duplicateFeatureToolStripMenuItem.Name = "duplicateFeatureToolStripMenuItem";
            duplicateFeatureToolStripMenuItem.Size = new Size(296, 22);
            duplicateFeatureToolStripMenuItem.Text = "res_main_Menu_Features_Duplicate";
            duplicateFeatureToolStripMenuItem.Click += duplicateFeatureToolStripMenuItem_Click;
            // 
            // copyFeatureToDefectToolStripMenuItem
            // 
            copyFeatureToDefectToolStripMenuItem.Image = Properties.Resources.debug_into;
            copyFeatureToDefectToolStripMenuItem.Name = "copyFeatureToDefectToolStripMenuItem";
            copyFeatureToDefectToolStripMenuItem.Size = new Size(296, 22);
            copyFeatureToDefectToolStripMenuItem.Text = "res_main_Menu_Features_CopyToDefect";
            copyFeatureToDefectToolStripMenuItem.Click += copyFeatureToDefectToolStripMenuItem_Click;
            // 
            // copyFeatureToTaskToolStripMenuItem
            // 
            copyFeatureToTaskToolStripMenuItem.Image = Properties.Resources.note_into;
            copyFeatureToTaskToolStripMenuItem.Name = "copyFeatureToTaskToolStripMenuItem";
            copyFeatureToTaskToolStripMenuItem.Size = new Size(296, 22);
            copyFeatureToTaskToolStripMenuItem.Text = "res_main_Menu_Features_CopyToTask";
            copyFeatureToTaskToolStripMenuItem.Click += copyFeatureToTaskToolStripMenuItem_Click;
            // 
            // copyFeatureToIncidentToolStripMenuItem
            // 
            copyFeatureToIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_into;
            copyFeatureToIncidentToolStripMenuItem.Name = "copyFeatureToIncidentToolStripMenuItem";
            copyFeatureToIncidentToolStripMenuItem.Size = new Size(296, 22);
            copyFeatureToIncidentToolStripMenuItem.Text = "res_main_Menu_Features_CopyToIncident";
            copyFeatureToIncidentToolStripMenuItem.Click += copyFeatureToIncidentToolStripMenuItem_Click;
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new Size(293, 6);
            // 
            // featureExportFieldsToolStripMenuItem
            // 
            featureExportFieldsToolStripMenuItem.Name = "featureExportFieldsToolStripMenuItem";
            featureExportFieldsToolStripMenuItem.Size = new Size(296, 22);
            featureExportFieldsToolStripMenuItem.Text = "res_main_Menu_Features_EditExportFields";
            featureExportFieldsToolStripMenuItem.Click += featureExportFieldsToolStripMenuItem_Click;
            // 
            // exportFeaturesToolStripMenuItem
            // 
            exportFeaturesToolStripMenuItem.Image = Properties.Resources.export1;
            exportFeaturesToolStripMenuItem.Name = "exportFeaturesToolStripMenuItem";
            exportFeaturesToolStripMenuItem.Size = new Size(296, 22);
            exportFeaturesToolStripMenuItem.Text = "res_main_Menu_Features_Export";
            exportFeaturesToolStripMenuItem.Click += exportFeaturesToolStripMenuItem_Click;
            // 
            // importFeaturesToolStripMenuItem
            // 
            importFeaturesToolStripMenuItem.Image = Properties.Resources.import1;
            importFeaturesToolStripMenuItem.Name = "importFeaturesToolStripMenuItem";
            importFeaturesToolStripMenuItem.Size = new Size(296, 22);
            importFeaturesToolStripMenuItem.Text = "res_main_Menu_Features_Import";
            importFeaturesToolStripMenuItem.Click += importFeaturesToolStripMenuItem_Click;
            // 
            // toolStripSeparator13
            // 
            toolStripSeparator13.Name = "toolStripSeparator13";
            toolStripSeparator13.Size = new Size(293, 6);
            // 
            // featureFiltersToolStripMenuItem
            // 
            featureFiltersToolStripMenuItem.Image = Properties.Resources.funnel;
            featureFiltersToolStripMenuItem.Name = "featureFiltersToolStripMenuItem";
            featureFiltersToolStripMenuItem.Size = new Size(296, 22);
            featureFiltersToolStripMenuItem.Text = "res_main_Menu_Features_EditFilters";
            featureFiltersToolStripMenuItem.Click += featureFiltersToolStripMenuItem_Click;
            // 
            // manageFeaturesViewsToolStripMenuItem
            // 
            manageFeaturesViewsToolStripMenuItem.Image = Properties.Resources.telescope;
            manageFeaturesViewsToolStripMenuItem.Name = "manageFeaturesViewsToolStripMenuItem";
            manageFeaturesViewsToolStripMenuItem.Size = new Size(296, 22);
            manageFeaturesViewsToolStripMenuItem.Text = "res_main_Menu_Features_ManageViews";
            manageFeaturesViewsToolStripMenuItem.Click += manageFeaturesViewsToolStripMenuItem_Click;
            // 
            // featuresWorkflowToolStripMenuItem
            // 
            featuresWorkflowToolStripMenuItem.Image = Properties.Resources.gears;
            featuresWorkflowToolStripMenuItem.Name = "featuresWorkflowToolStripMenuItem";
            featuresWorkflowToolStripMenuItem.Size = new Size(296, 22);
            featuresWorkflowToolStripMenuItem.Text = "res_main_Menu_Features_EditWorkflow";
            featuresWorkflowToolStripMenuItem.Click += featuresWorkflowToolStripMenuItem_Click;
            // 
            // toolStripSeparator15
            // 
            toolStripSeparator15.Name = "toolStripSeparator15";
            toolStripSeparator15.Size = new Size(293, 6);
            // 
            // refreshFeaturesToolStripMenuItem
            // 
            refreshFeaturesToolStripMenuItem.Image = Properties.Resources.data_refresh;
            refreshFeaturesToolStripMenuItem.Name = "refreshFeaturesToolStripMenuItem";
            refreshFeaturesToolStripMenuItem.Size = new Size(296, 22);
            refreshFeaturesToolStripMenuItem.Text = "res_main_Menu_Features_Refresh";
            refreshFeaturesToolStripMenuItem.Click += refreshFeaturesToolStripMenuItem_Click;
            // 
            // tasksToolStripMenuItem
            // 
            tasksToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newTaskToolStripMenuItem, editTaskToolStripMenuItem, deleteTaskToolStripMenuItem, toolStripSeparator17, duplicateTaskToolStripMenuItem, copyTaskToDefectToolStripMenuItem, copyTaskToFeatureToolStripMenuItem, copyTaskToIncidentToolStripMenuItem, toolStripSeparator18, taskExportFieldsToolStripMenuItem, exportTasksToolStripMenuItem, importTasksToolStripMenuItem, toolStripSeparator19, taskFiltersToolStripMenuItem, manageTasksViewsToolStripMenuItem, tasksWorkflowToolStripMenuItem, toolStripSeparator21, refreshTasksToolStripMenuItem });
            tasksToolStripMenuItem.Name = "tasksToolStripMenuItem";
            tasksToolStripMenuItem.Size = new Size( 136, 20 );
            tasksToolStripMenuItem.Text = "res_main_Menu_Tasks";
            // 
            // newTaskToolStripMenuItem
            // 
            newTaskToolStripMenuItem.Image = Properties.Resources.note_add;
            newTaskToolStripMenuItem.Name = "newTaskToolStripMenuItem";
            newTaskToolStripMenuItem.ShortcutKeys = Keys.T | Keys.Control;
            newTaskToolStripMenuItem.Size = new Size(281, 22);
            newTaskToolStripMenuItem.Text = "res_main_Menu_Tasks_New";
            newTaskToolStripMenuItem.Click += newTaskToolStripMenuItem_Click;
            // 
            // editTaskToolStripMenuItem
            // 
            editTaskToolStripMenuItem.Image = Properties.Resources.note_edit;
            editTaskToolStripMenuItem.Name = "editTaskToolStripMenuItem";
            editTaskToolStripMenuItem.Size = new Size(281, 22);
            editTaskToolStripMenuItem.Text = "res_main_Menu_Tasks_Edit";
            editTaskToolStripMenuItem.Click += editTaskToolStripMenuItem_Click;
            // 
            // deleteTaskToolStripMenuItem
            // 
            deleteTaskToolStripMenuItem.Image = Properties.Resources.note_delete;
            deleteTaskToolStripMenuItem.Name = "deleteTaskToolStripMenuItem";
            deleteTaskToolStripMenuItem.Size = new Size(281, 22);
            deleteTaskToolStripMenuItem.Text = "res_main_Menu_Tasks_Delete";
            deleteTaskToolStripMenuItem.Click += deleteTaskToolStripMenuItem_Click;
            // 
            // toolStripSeparator17
            // 
            toolStripSeparator17.Name = "toolStripSeparator17";
            toolStripSeparator17.Size = new Size(278, 6);
            // 
            // duplicateTaskToolStripMenuItem
            // 
            duplicateTaskToolStripMenuItem.Image = Properties.Resources.note_into;
            duplicateTaskToolStripMenuItem.Name = "duplicateTaskToolStripMenuItem";
            duplicateTaskToolStripMenuItem.Size = new Size(281, 22);
            duplicateTaskToolStripMenuItem.Text = "res_main_Menu_Tasks_Duplicate";
            duplicateTaskToolStripMenuItem.Click += duplicateTaskToolStripMenuItem_Click;
            // 
            // copyTaskToDefectToolStripMenuItem
            // 
            copyTaskToDefectToolStripMenuItem.Image = Properties.Resources.debug_into;
            copyTaskToDefectToolStripMenuItem.Name = "copyTaskToDefectToolStripMenuItem";
            copyTaskToDefectToolStripMenuItem.Size = new Size(281, 22);
            copyTaskToDefectToolStripMenuItem.Text = "res_main_Menu_Tasks_CopyToDefect";
            copyTaskToDefectToolStripMenuItem.Click += copyTaskToDefectToolStripMenuItem_Click;
            // 
            // copyTaskToFeatureToolStripMenuItem
            // 
            copyTaskToFeatureToolStripMenuItem.Image = Properties.Resources.document_into;
            copyTaskToFeatureToolStripMenuItem.Name = "copyTaskToFeatureToolStripMenuItem";
            copyTaskToFeatureToolStripMenuItem.Size = new Size(281, 22);
            copyTaskToFeatureToolStripMenuItem.Text = "res_main_Menu_Tasks_CopyToFeature";
            copyTaskToFeatureToolStripMenuItem.Click += copyTaskToFeatureToolStripMenuItem_Click;
            // 
            // copyTaskToIncidentToolStripMenuItem
            // 
            copyTaskToIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_into;
            copyTaskToIncidentToolStripMenuItem.Name = "copyTaskToIncidentToolStripMenuItem";
            copyTaskToIncidentToolStripMenuItem.Size = new Size(281, 22);
            copyTaskToIncidentToolStripMenuItem.Text = "res_main_Menu_Tasks_CopyToIncident";
            copyTaskToIncidentToolStripMenuItem.Click += copyTaskToIncidentToolStripMenuItem_Click;
            // 
            // toolStripSeparator18
            // 
            toolStripSeparator18.Name = "toolStripSeparator18";
            toolStripSeparator18.Size = new Size(278, 6);
            // 
            // taskExportFieldsToolStripMenuItem
            // 
            taskExportFieldsToolStripMenuItem.Name = "taskExportFieldsToolStripMenuItem";
            taskExportFieldsToolStripMenuItem.Size = new Size(281, 22);
            taskExportFieldsToolStripMenuItem.Text = "res_main_Menu_Tasks_EditExportFields";
            taskExportFieldsToolStripMenuItem.Click += taskExportFieldsToolStripMenuItem_Click;
            // 
            // exportTasksToolStripMenuItem
            // 
            exportTasksToolStripMenuItem.Image = Properties.Resources.export1;
            exportTasksToolStripMenuItem.Name = "exportTasksToolStripMenuItem";
            exportTasksToolStripMenuItem.Size = new Size(281, 22);
            exportTasksToolStripMenuItem.Text = "res_main_Menu_Tasks_Export";
            exportTasksToolStripMenuItem.Click += exportTasksToolStripMenuItem_Click;
            // 
            // importTasksToolStripMenuItem
            // 
            importTasksToolStripMenuItem.Image = Properties.Resources.import1;
            importTasksToolStripMenuItem.Name = "importTasksToolStripMenuItem";
            importTasksToolStripMenuItem.Size = new Size(281, 22);
            importTasksToolStripMenuItem.Text = "res_main_Menu_Tasks_Import";
            importTasksToolStripMenuItem.Click += importTasksToolStripMenuItem_Click;
            // 
            // toolStripSeparator19
            // 
            toolStripSeparator19.Name = "toolStripSeparator19";
            toolStripSeparator19.Size = new Size(278, 6);
            // 
            // taskFiltersToolStripMenuItem
            // 
            taskFiltersToolStripMenuItem.Image = Properties.Resources.funnel;
            taskFiltersToolStripMenuItem.Name = "taskFiltersToolStripMenuItem";
            taskFiltersToolStripMenuItem.Size = new Size(281, 22);
            taskFiltersToolStripMenuItem.Text = "res_main_Menu_Tasks_EditFilters";
            taskFiltersToolStripMenuItem.Click += taskFiltersToolStripMenuItem_Click;
            // 
            // manageTasksViewsToolStripMenuItem
            // 
            manageTasksViewsToolStripMenuItem.Image = Properties.Resources.telescope;
            manageTasksViewsToolStripMenuItem.Name = "manageTasksViewsToolStripMenuItem";
            manageTasksViewsToolStripMenuItem.Size = new Size(281, 22);
            manageTasksViewsToolStripMenuItem.Text = "res_main_Menu_Tasks_ManageViews";
            manageTasksViewsToolStripMenuItem.Click += manageTasksViewsToolStripMenuItem_Click;
            // 
            // tasksWorkflowToolStripMenuItem
            // 
            tasksWorkflowToolStripMenuItem.Image = Properties.Resources.gears;
            tasksWorkflowToolStripMenuItem.Name = "tasksWorkflowToolStripMenuItem";
            tasksWorkflowToolStripMenuItem.Size = new Size(281, 22);
            tasksWorkflowToolStripMenuItem.Text = "res_main_Menu_Tasks_EditWorkflow";
            tasksWorkflowToolStripMenuItem.Click += tasksWorkflowToolStripMenuItem_Click;
            // 
            // toolStripSeparator21
            // 
            toolStripSeparator21.Name = "toolStripSeparator21";
            toolStripSeparator21.Size = new Size(278, 6);
            // 
            // refreshTasksToolStripMenuItem
            // 
            refreshTasksToolStripMenuItem.Image = Properties.Resources.data_refresh;
            refreshTasksToolStripMenuItem.Name = "refreshTasksToolStripMenuItem";
            refreshTasksToolStripMenuItem.Size = new Size(281, 22);
            refreshTasksToolStripMenuItem.Text = "res_main_Menu_Tasks_Refresh";
            refreshTasksToolStripMenuItem.Click += refreshTasksToolStripMenuItem_Click;
            // 
            // incidentsToolStripMenuItem
            // 
            incidentsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newIncidentToolStripMenuItem, editIncidentToolStripMenuItem, deleteIncidentToolStripMenuItem, toolStripSeparator31, duplicateIncidentToolStripMenuItem, copyIncidentToDefectToolStripMenuItem, copyIncidentToFeatureToolStripMenuItem, copyIncidentToTaskToolStripMenuItem, toolStripSeparator32, incidentExportFieldsToolStripMenuItem, exportIncidentsToolStripMenuItem, importIncidentsToolStripMenuItem, toolStripSeparator33, incidentFiltersToolStripMenuItem, manageIncidentsViewsToolStripMenuItem, incidentsWorkflowToolStripMenuItem, incidentsEscalationToolStripMenuItem, toolStripSeparator35, refreshIncidentsToolStripMenuItem });
            incidentsToolStripMenuItem.Name = "incidentsToolStripMenuItem";
            incidentsToolStripMenuItem.Size = new Size( 155, 20 );
            incidentsToolStripMenuItem.Text = "res_main_Menu_Incidents";
            // 
            // newIncidentToolStripMenuItem
            // 
            newIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_add;
            newIncidentToolStripMenuItem.Name = "newIncidentToolStripMenuItem";
            newIncidentToolStripMenuItem.ShortcutKeys = Keys.I | Keys.Control;
            newIncidentToolStripMenuItem.Size = new Size(298, 22);
            newIncidentToolStripMenuItem.Text = "res_main_Menu_Incidents_New";
            newIncidentToolStripMenuItem.Click += newIncidentToolStripMenuItem_Click;
            // 
            // editIncidentToolStripMenuItem
            // 
            editIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_edit;
            editIncidentToolStripMenuItem.Name = "editIncidentToolStripMenuItem";
            editIncidentToolStripMenuItem.Size = new Size(298, 22);
            editIncidentToolStripMenuItem.Text = "res_main_Menu_Incidents_Edit";
            editIncidentToolStripMenuItem.Click += editIncidentToolStripMenuItem_Click;
            // 
            // deleteIncidentToolStripMenuItem
            // 
            deleteIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_delete;
            deleteIncidentToolStripMenuItem.Name = "deleteIncidentToolStripMenuItem";
            deleteIncidentToolStripMenuItem.Size = new Size(298, 22);
            deleteIncidentToolStripMenuItem.Text = "res_main_Menu_Incidents_Delete";
            deleteIncidentToolStripMenuItem.Click += deleteIncidentToolStripMenuItem_Click;
            // 
            // toolStripSeparator31
            // 
            toolStripSeparator31.Name = "toolStripSeparator31";
            toolStripSeparator31.Size = new Size(295, 6);
            // 
            // duplicateIncidentToolStripMenuItem
            // 
            duplicateIncidentToolStripMenuItem.Image = Properties.Resources.first_aid_into;
            duplicateIncidentToolStripMenuItem.Name = "duplicateIncidentToolStripMenuItem";
            duplicateIncidentToolStripMenuItem.Size = new Size(298, 22);
            duplicateIncidentToolStripMenuItem.Text = "res_main_Menu_Incidents_Duplicate";
            duplicateIncidentToolStripMenuItem.Click += duplicateIncidentToolStripMenuItem_Click;
            // 
            // copyIncidentToDefectToolStripMenuItem
            // 
            copyIncidentToDefectToolStripMenuItem.Image = Properties.Resources.debug_into;
            copyIncidentToDefectToolStripMenuItem.Name = "copyIncidentToDefectToolStripMenuItem";
            copyIncidentToDefectToolStripMenuItem.Size = new Size(298, 22);
            copyIncidentToDefectToolStripMenuItem.Text = "res_main_Menu_Incidents_CopyToDefect";
            copyIncidentToDefectToolStripMenuItem.Click += copyIncidentToDefectToolStripMenuItem_Click;
            // 
            // copyIncidentToFeatureToolStripMenuItem
            // 
            copyIncidentToFeatureToolStripMenuItem.Image = Properties.Resources.document_into;
            copyIncidentToFeatureToolStripMenuItem.Name = "copyIncidentToFeatureToolStripMenuItem";
            copyIncidentToFeatureToolStripMenuItem.Size = new Size(298, 22);
            copyIncidentToFeatureToolStripMenuItem.Text = "res_main_Menu_Incidents_CopyToFeature";
            copyIncidentToFeatureToolStripMenuItem.Click += copyIncidentToFeatureToolStripMenuItem_Click;
            // 
            // copyIncidentToTaskToolStripMenuItem
            // 
            copyIncidentToTaskToolStripMenuItem.Image = Properties.Resources.note_into;
            copyIncidentToTaskToolStripMenuItem.Name = "copyIncidentToTaskToolStripMenuItem";
            copyIncidentToTaskToolStripMenuItem.Size = new Size(298, 22);
            copyIncidentToTaskToolStripMenuItem.Text = "res_main_Menu_Incidents_CopyToTask";
            copyIncidentToTaskToolStripMenuItem.Click += copyIncidentToTaskToolStripMenuItem_Click;
            // 
            // toolStripSeparator32
            // 
            toolStripSeparator32.Name = "toolStripSeparator32";
            toolStripSeparator32.Size = new Size(295, 6);
            // 
            // incidentExportFieldsToolStripMenuItem
            // 
            incidentExportFieldsToolStripMenuItem.Name = "incidentExportFieldsToolStripMenuItem";
            incidentExportFieldsToolStripMenuItem.Size = new Size(298, 22);
            incidentExportFieldsToolStripMenuItem.Text = "res_main_Menu_Incidents_EditExportFields";
            incidentExportFieldsToolStripMenuItem.Click += incidentExportFieldsToolStripMenuItem_Click;
            // 
            // exportIncidentsToolStripMenuItem
            // 
            exportIncidentsToolStripMenuItem.Image = Properties.Resources.export1;
            exportIncidentsToolStripMenuItem.Name = "exportIncidentsToolStripMenuItem";
            exportIncidentsToolStripMenuItem.Size = new Size(298, 22);
            exportIncidentsToolStripMenuItem.Text = "res_main_Menu_Incidents_Export";
            exportIncidentsToolStripMenuItem.Click += exportIncidentsToolStripMenuItem_Click;
            // 
            // importIncidentsToolStripMenuItem
            // 
            importIncidentsToolStripMenuItem.Image = Properties.Resources.import1;
            importIncidentsToolStripMenuItem.Name = "importIncidentsToolStripMenuItem";
            importIncidentsToolStripMenuItem.Size = new Size(298, 22);
            importIncidentsToolStripMenuItem.Text = "res_main_Menu_Incidents_Import";
            importIncidentsToolStripMenuItem.Click += importIncidentsToolStripMenuItem_Click;
            // 
            // toolStripSeparator33
            // 
            toolStripSeparator33.Name = "toolStripSeparator33";
            toolStripSeparator33.Size = new Size(295, 6);
            // 
            // incidentFiltersToolStripMenuItem
            // 
            incidentFiltersToolStripMenuItem.Image = Properties.Resources.funnel;
            incidentFiltersToolStripMenuItem.Name = "incidentFiltersToolStripMenuItem";
            incidentFiltersToolStripMenuItem.Size = new Size(298, 22);
            incidentFiltersToolStripMenuItem.Text = "res_main_Menu_Incidents_EditFilters";
            incidentFiltersToolStripMenuItem.Click += incidentFiltersToolStripMenuItem_Click;
            // 
            // manageIncidentsViewsToolStripMenuItem
            // 
            manageIncidentsViewsToolStripMenuItem.Image = Properties.Resources.telescope;
            manageIncidentsViewsToolStripMenuItem.Name = "manageIncidentsViewsToolStripMenuItem";
            manageIncidentsViewsToolStripMenuItem.Size = new Size(298, 22);
            manageIncidentsViewsToolStripMenuItem.Text = "res_main_Menu_Incidents_ManageViews";
            manageIncidentsViewsToolStripMenuItem.Click += manageIncidentsViewsToolStripMenuItem_Click;
            // 
            // incidentsWorkflowToolStripMenuItem
            // 
            incidentsWorkflowToolStripMenuItem.Image = Properties.Resources.gears;
            incidentsWorkflowToolStripMenuItem.Name = "incidentsWorkflowToolStripMenuItem";
            incidentsWorkflowToolStripMenuItem.Size = new Size(298, 22);
            incidentsWorkflowToolStripMenuItem.Text = "res_main_Menu_Incidents_EditWorkflow";
            incidentsWorkflowToolStripMenuItem.Click += incidentsWorkflowToolStripMenuItem_Click;
            // 
            // incidentsEscalationToolStripMenuItem
            // 
            incidentsEscalationToolStripMenuItem.Name = "incidentsEscalationToolStripMenuItem";
            incidentsEscalationToolStripMenuItem.Size = new Size(298, 22);
            incidentsEscalationToolStripMenuItem.Text = "res_main_Menu_Incidents_EditEscalation";
            incidentsEscalationToolStripMenuItem.Click += incidentsEscalationToolStripMenuItem_Click;
            // 
            // toolStripSeparator35
            // 
            toolStripSeparator35.Name = "toolStripSeparator35";
            toolStripSeparator35.Size = new Size(295, 6);
            // 
            // refreshIncidentsToolStripMenuItem
            // 
            refreshIncidentsToolStripMenuItem.Image = Properties.Resources.data_refresh;
            refreshIncidentsToolStripMenuItem.Name = "refreshIncidentsToolStripMenuItem";
            refreshIncidentsToolStripMenuItem.Size = new Size(298, 22);
            refreshIncidentsToolStripMenuItem.Text = "res_main_Menu_Incidents_Refresh";
            refreshIncidentsToolStripMenuItem.Click += refreshIncidentsToolStripMenuItem_Click;
            // 
            // reportsToolStripMenuItem
            // 
            reportsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { defectReportsToolStripMenuItem, featureReportsToolStripMenuItem, taskReportsToolStripMenuItem, incidentReportsToolStripMenuItem, itemsReportsToolStripMenuItem, projectReportsToolStripMenuItem, workLogReportsToolStripMenuItem, otherReportsToolStripMenuItem, manageReportsToolStripMenuItem });
            reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            reportsToolStripMenuItem.Size = new Size( 147, 20 );
            reportsToolStripMenuItem.Text = "res_main_Menu_Reports";
            // 
            // defectReportsToolStripMenuItem
            // 
            defectReportsToolStripMenuItem.Name = "defectReportsToolStripMenuItem";
            defectReportsToolStripMenuItem.Size = new Size(255, 22);
            defectReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Defects";
            // 
            // featureReportsToolStripMenuItem
            // 
            featureReportsToolStripMenuItem.Name = "featureReportsToolStripMenuItem";
            featureReportsToolStripMenuItem.Size = new Size(255, 22);
            featureReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Features";
            // 
            // taskReportsToolStripMenuItem
            // 
            taskReportsToolStripMenuItem.Name = "taskReportsToolStripMenuItem";
            taskReportsToolStripMenuItem.Size = new Size(255, 22);
            taskReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Tasks";
            // 
            // incidentReportsToolStripMenuItem
            // 
            incidentReportsToolStripMenuItem.Name = "incidentReportsToolStripMenuItem";
            incidentReportsToolStripMenuItem.Size = new Size(255, 22);
            incidentReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Incidents";
            // 
            // itemsReportsToolStripMenuItem
            // 
            itemsReportsToolStripMenuItem.Name = "itemsReportsToolStripMenuItem";
            itemsReportsToolStripMenuItem.Size = new Size(255, 22);
            itemsReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Items";
            // 
            // projectReportsToolStripMenuItem
            // 
            projectReportsToolStripMenuItem.Name = "projectReportsToolStripMenuItem";
            projectReportsToolStripMenuItem.Size = new Size(255, 22);
            projectReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Projects";
            // 
            // workLogReportsToolStripMenuItem
            // 
            workLogReportsToolStripMenuItem.Name = "workLogReportsToolStripMenuItem";
            workLogReportsToolStripMenuItem.Size = new Size(255, 22);
            workLogReportsToolStripMenuItem.Text = "res_main_Menu_Reports_WorkLog";
            // 
            // otherReportsToolStripMenuItem
            // 
            otherReportsToolStripMenuItem.Name = "otherReportsToolStripMenuItem";
            otherReportsToolStripMenuItem.Size = new Size(255, 22);
            otherReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Other";
            // 
            // manageReportsToolStripMenuItem
            // 
            manageReportsToolStripMenuItem.Name = "manageReportsToolStripMenuItem";
            manageReportsToolStripMenuItem.Size = new Size(255, 22);
            manageReportsToolStripMenuItem.Text = "res_main_Menu_Reports_Manage";
            manageReportsToolStripMenuItem.Click += manageReportsToolStripMenuItem_Click;
            // 
            // toolsToolStripMenuItem
            // 
            toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { manageToolStripMenuItem, manageDatabaseToolStripMenuItem, toolStripSeparator27, responseTemplatesToolStripMenuItem, userOptionsToolStripMenuItem, systemOptionsToolStripMenuItem, hostedDashboardToolStripMenuItem, toolStripSeparator14, hideToolbarToolStripMenuItem, showToolbarToolStripMenuItem });
            toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            toolsToolStripMenuItem.Size = new Size( 136, 20 );
            toolsToolStripMenuItem.Text = "res_main_Menu_Tools";
            // 
            // manageToolStripMenuItem
            // 
            manageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { managementConsoleToolStripMenuItem, manageSystemResourcesToolStripMenuItem, toolStripSeparator9, manageUsersToolStripMenuItem, manageSecurityToolStripMenuItem, customerPortalCustomersToolStripMenuItem, toolStripSeparator43, manageCustomFieldsToolStripMenuItem, manageFieldTemplatesToolStripMenuItem, toolStripSeparator44, manageEmailAccountsToolStripMenuItem, emailNotificationsToolStripMenuItem, emailTemplatesToolStripMenuItem, toolStripSeparator42, manageReleaseTypesToolStripMenuItem, manageListTypesToolStripMenuItem, managePickListsToolStripMenuItem, manageItemRelationTypesToolStripMenuItem, toolStripSeparator45, archiveToolStripMenuItem, toolStripSeparator46, customerPortalSettingsToolStripMenuItem, customerPortalInfoToolStripMenuItem });
            manageToolStripMenuItem.Name = "manageToolStripMenuItem";
            manageToolStripMenuItem.Size = new Size( 291, 22 );
            manageToolStripMenuItem.Text = "res_main_Menu_Tools_Manage";
            // 
            // managementConsoleToolStripMenuItem
            // 
            managementConsoleToolStripMenuItem.Name = "managementConsoleToolStripMenuItem";
            managementConsoleToolStripMenuItem.ShortcutKeys = Keys.M | Keys.Shift | Keys.Control;
            managementConsoleToolStripMenuItem.Size = new Size(387, 22);
            managementConsoleToolStripMenuItem.Text = "res_main_Menu_Tools_ManagementConsole";
            managementConsoleToolStripMenuItem.Click += managementConsoleToolStripMenuItem_Click;
            // 
            // manageSystemResourcesToolStripMenuItem
            // 
            manageSystemResourcesToolStripMenuItem.Name = "manageSystemResourcesToolStripMenuItem";
            manageSystemResourcesToolStripMenuItem.Size = new Size(387, 22);
            manageSystemResourcesToolStripMenuItem.Text = "res_MSRF_Title";
            manageSystemResourcesToolStripMenuItem.Click += manageSystemResourcesToolStripMenuItem_Click;
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new Size(384, 6);
            // 
            // manageUsersToolStripMenuItem
            // 
            manageUsersToolStripMenuItem.Image = Properties.Resources.users2;
            manageUsersToolStripMenuItem.Name = "manageUsersToolStripMenuItem";
            manageUsersToolStripMenuItem.Size = new Size(387, 22);
            manageUsersToolStripMenuItem.Text = "res_main_Menu_Tools_ManageUsers";
            manageUsersToolStripMenuItem.Click += manageUsersToolStripMenuItem_Click;
            // 
            // manageSecurityToolStripMenuItem
            // 
            manageSecurityToolStripMenuItem.Image = Properties.Resources.lock_16;
            manageSecurityToolStripMenuItem.Name = "manageSecurityToolStripMenuItem";
            manageSecurityToolStripMenuItem.Size = new Size(387, 22);
            manageSecurityToolStripMenuItem.Text = "res_main_Menu_Tools_ManageSecurity";
            manageSecurityToolStripMenuItem.Click += manageSecurityToolStripMenuItem_Click;
            // 
            // customerPortalCustomersToolStripMenuItem
            // 
            customerPortalCustomersToolStripMenuItem.Image = Properties.Resources.businessmen1;
            customerPortalCustomersToolStripMenuItem.Name = "customerPortalCustomersToolStripMenuItem";
            customerPortalCustomersToolStripMenuItem.Size = new Size(387, 22);
            customerPortalCustomersToolStripMenuItem.Text = "res_main_Menu_CustomerPortal_ManageCustomers";
            customerPortalCustomersToolStripMenuItem.Click += customerPortalCustomersToolStripMenuItem_Click;
            // 
            // toolStripSeparator43
            // 
            toolStripSeparator43.Name = "toolStripSeparator43";
            toolStripSeparator43.Size = new Size(384, 6);
            // 
            // manageCustomFieldsToolStripMenuItem
            // 
            manageCustomFieldsToolStripMenuItem.Image = Properties.Resources.column_add_after;
            manageCustomFieldsToolStripMenuItem.Name = "manageCustomFieldsToolStripMenuItem";
            manageCustomFieldsToolStripMenuItem.Size = new Size(387, 22);
            manageCustomFieldsToolStripMenuItem.Text = "res_main_Menu_Tools_ManageCustomFields";
            manageCustomFieldsToolStripMenuItem.Click += manageCustomFieldsToolStripMenuItem_Click;
            // 
            // manageFieldTemplatesToolStripMenuItem
            // 
            manageFieldTemplatesToolStripMenuItem.Image = Properties.Resources.window_preferences;
            manageFieldTemplatesToolStripMenuItem.Name = "manageFieldTemplatesToolStripMenuItem";
            manageFieldTemplatesToolStripMenuItem.Size = new Size(387, 22);
            manageFieldTemplatesToolStripMenuItem.Text = "res_main_Menu_Tools_ManageFields";
            manageFieldTemplatesToolStripMenuItem.Click += manageFieldTemplatesToolStripMenuItem_Click;
            // 
            // toolStripSeparator44
            // 
            toolStripSeparator44.Name = "toolStripSeparator44";
            toolStripSeparator44.Size = new Size(384, 6);
            // 
            // manageEmailAccountsToolStripMenuItem
            // 
            manageEmailAccountsToolStripMenuItem.Name = "manageEmailAccountsToolStripMenuItem";
            manageEmailAccountsToolStripMenuItem.Size = new Size(387, 22);
            manageEmailAccountsToolStripMenuItem.Text = "res_main_Menu_Tools_ManageEmailAccounts";
            manageEmailAccountsToolStripMenuItem.Click += manageEmailAccountsToolStripMenuItem_Click;
            // 
            // emailNotificationsToolStripMenuItem
            // 
            emailNotificationsToolStripMenuItem.Image = Properties.Resources.mail_server;
            emailNotificationsToolStripMenuItem.Name = "emailNotificationsToolStripMenuItem";
            emailNotificationsToolStripMenuItem.Size = new Size(387, 22);
            emailNotificationsToolStripMenuItem.Text = "res_main_Menu_Tools_EmailNotifications";
            emailNotificationsToolStripMenuItem.Click += emailNotificationsToolStripMenuItem_Click;
            // 
            // emailTemplatesToolStripMenuItem
            // 
            emailTemplatesToolStripMenuItem.Name = "emailTemplatesToolStripMenuItem";
            emailTemplatesToolStripMenuItem.Size = new Size(387, 22);
            emailTemplatesToolStripMenuItem.Text = "res_main_Menu_Tool_ManageEmailTemplates";
            emailTemplatesToolStripMenuItem.Click += emailTemplatesToolStripMenuItem_Click;
            // 
            // toolStripSeparator42
            // 
            toolStripSeparator42.Name = "toolStripSeparator42";
            toolStripSeparator42.Size = new Size(384, 6);
            // 
            // manageReleaseTypesToolStripMenuItem
            // 
            manageReleaseTypesToolStripMenuItem.Name = "manageReleaseTypesToolStripMenuItem";
            manageReleaseTypesToolStripMenuItem.Size = new Size(387, 22);
            manageReleaseTypesToolStripMenuItem.Text = "res_main_Menu_Tools_ManageReleaseTypes";
            manageReleaseTypesToolStripMenuItem.Click += manageReleaseTypesToolStripMenuItem_Click;
            // 
            // manageListTypesToolStripMenuItem
            // 
            manageListTypesToolStripMenuItem.Name = "manageListTypesToolStripMenuItem";
            manageListTypesToolStripMenuItem.Size = new Size(387, 22);
            manageListTypesToolStripMenuItem.Text = "res_main_Menu_Tools_ManageListTypes";
            manageListTypesToolStripMenuItem.Click += manageListTypesToolStripMenuItem_Click;
            // 
            // managePickListsToolStripMenuItem
            // 
            managePickListsToolStripMenuItem.Name = "managePickListsToolStripMenuItem";
            managePickListsToolStripMenuItem.Size = new Size(387, 22);
            managePickListsToolStripMenuItem.Text = "res_main_Menu_Tools_ManagePickLists";
            managePickListsToolStripMenuItem.Click += managePickListsToolStripMenuItem_Click;
            // 
            // manageItemRelationTypesToolStripMenuItem
            // 
            manageItemRelationTypesToolStripMenuItem.Name = "manageItemRelationTypesToolStripMenuItem";
            manageItemRelationTypesToolStripMenuItem.Size = new Size(387, 22);
            manageItemRelationTypesToolStripMenuItem.Text = "res_main_Menu_Tools_ManageItemRelationTypes";
            manageItemRelationTypesToolStripMenuItem.Click += manageItemRelationTypesToolStripMenuItem_Click;
            // 
            // toolStripSeparator45
            // 
            toolStripSeparator45.Name = "toolStripSeparator45";
            toolStripSeparator45.Size = new Size(384, 6);
            // 
            // archiveToolStripMenuItem
            // 
            archiveToolStripMenuItem.Image = Properties.Resources.books;
            archiveToolStripMenuItem.Name = "archiveToolStripMenuItem";
            archiveToolStripMenuItem.Size = new Size(387, 22);
            archiveToolStripMenuItem.Text = "res_main_Menu_Tools_Archive";
            archiveToolStripMenuItem.Click += archiveToolStripMenuItem_Click;
            // 
            // toolStripSeparator46
            // 
            toolStripSeparator46.Name = "toolStripSeparator46";
            toolStripSeparator46.Size = new Size(384, 6);
            // 
            // customerPortalSettingsToolStripMenuItem
            // 
            customerPortalSettingsToolStripMenuItem.Enabled = false;
            customerPortalSettingsToolStripMenuItem.Name = "customerPortalSettingsToolStripMenuItem";
            customerPortalSettingsToolStripMenuItem.Size = new Size(387, 22);
            customerPortalSettingsToolStripMenuItem.Text = "res_main_Menu_CustomerPortal_ManageSettings";
            customerPortalSettingsToolStripMenuItem.Click += customerPortalSettingsToolStripMenuItem_Click;
            // 
            // customerPortalInfoToolStripMenuItem
            // 
            customerPortalInfoToolStripMenuItem.Name = "customerPortalInfoToolStripMenuItem";
            customerPortalInfoToolStripMenuItem.Size = new Size(387, 22);
            customerPortalInfoToolStripMenuItem.Text = "res_main_Menu_CustomerPortal_Info";
            customerPortalInfoToolStripMenuItem.Click += customerPortalInfoToolStripMenuItem_Click;
            // 
            // manageDatabaseToolStripMenuItem
            // 
            manageDatabaseToolStripMenuItem.Image = Properties.Resources.data_copy;
            manageDatabaseToolStripMenuItem.Name = "manageDatabaseToolStripMenuItem";
            manageDatabaseToolStripMenuItem.Size = new Size(291, 22);
            manageDatabaseToolStripMenuItem.Text = "res_main_Menu_Tools_ManageDatabase";
            manageDatabaseToolStripMenuItem.Click += manageDatabaseToolStripMenuItem_Click;
            // 
            // toolStripSeparator27
            // 
            toolStripSeparator27.Name = "toolStripSeparator27";
            toolStripSeparator27.Size = new Size(288, 6);
            // 
            // responseTemplatesToolStripMenuItem
            // 
            responseTemplatesToolStripMenuItem.Name = "responseTemplatesToolStripMenuItem";
            responseTemplatesToolStripMenuItem.Size = new Size(291, 22);
            responseTemplatesToolStripMenuItem.Text = "res_menuItemResponseTemplates";
            responseTemplatesToolStripMenuItem.Click += responseTemplatesToolStripMenuItem_Click;
            // 
            // userOptionsToolStripMenuItem
            // 
            userOptionsToolStripMenuItem.Image = Properties.Resources.businessman_preferences;
            userOptionsToolStripMenuItem.Name = "userOptionsToolStripMenuItem";
            userOptionsToolStripMenuItem.Size = new Size(291, 22);
            userOptionsToolStripMenuItem.Text = "res_main_Menu_Tools_UserOptions";
            userOptionsToolStripMenuItem.Click += userOptionsToolStripMenuItem_Click;
            // 
            // systemOptionsToolStripMenuItem
            // 
            systemOptionsToolStripMenuItem.Image = Properties.Resources.wrench;
            systemOptionsToolStripMenuItem.Name = "systemOptionsToolStripMenuItem";
            systemOptionsToolStripMenuItem.Size = new Size(291, 22);
            systemOptionsToolStripMenuItem.Text = "res_main_Menu_Tools_SystemOptions";
            systemOptionsToolStripMenuItem.Click += systemOptionsToolStripMenuItem_click;
            // 
            // hostedDashboardToolStripMenuItem
            // 
            hostedDashboardToolStripMenuItem.Name = "hostedDashboardToolStripMenuItem";
            hostedDashboardToolStripMenuItem.Size = new Size(291, 22);
            hostedDashboardToolStripMenuItem.Text = "res_main_Menu_Tools_HostedDashboard";
            hostedDashboardToolStripMenuItem.Click += hostedDashboardToolStripMenuItem_Click;
            // 
            // toolStripSeparator14
            // 
            toolStripSeparator14.Name = "toolStripSeparator14";
            toolStripSeparator14.Size = new Size(288, 6);
            // 
            // hideToolbarToolStripMenuItem
            // 
            hideToolbarToolStripMenuItem.Name = "hideToolbarToolStripMenuItem";
            hideToolbarToolStripMenuItem.Size = new Size(291, 22);
            hideToolbarToolStripMenuItem.Text = "res_main_Menu_Tools_HideToolbar";
            hideToolbarToolStripMenuItem.Click += hideToolbarToolStripMenuItem_Click;
            // 
            // showToolbarToolStripMenuItem
            // 
            showToolbarToolStripMenuItem.Name = "showToolbarToolStripMenuItem";
            showToolbarToolStripMenuItem.Size = new Size(291, 22);
            showToolbarToolStripMenuItem.Text = "res_main_Menu_Tools_ShowToolbar";
            showToolbarToolStripMenuItem.Visible = false;
            showToolbarToolStripMenuItem.Click += showToolbarToolStripMenuItem_Click;
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { userResourcesToolStripMenuItem, newUserVideosToolStripMenuItem, userGuideToolStripMenuItem, adminGuideToolStripMenuItem, shortcutsToolStripMenuItem, supportToolStripMenuItem, feedbackToolStripMenuItem, toolStripSeparator25, exceptionViewerToolStripMenuItem, lockManagerToolStripMenuItem, metricsToolStripMenuItem, toolStripSeparator23, activateToolStripMenuItem, activationKeyToolStripSeparator, checkForUpdatesToolStripMenuItem, aboutToolStripMenuItem });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size( 132, 20 );
            helpToolStripMenuItem.Text = "res_main_Menu_Help";
            // 
            // userResourcesToolStripMenuItem
            // 
            userResourcesToolStripMenuItem.Name = "userResourcesToolStripMenuItem";
            userResourcesToolStripMenuItem.Size = new Size(285, 22);
            userResourcesToolStripMenuItem.Text = "res_main_Menu_Help_UserResources";
            userResourcesToolStripMenuItem.Click += userResourcesToolStripMenuItem_Click;
            // 
            // newUserVideosToolStripMenuItem
            // 
            newUserVideosToolStripMenuItem.Name = "newUserVideosToolStripMenuItem";
            newUserVideosToolStripMenuItem.Size = new Size(285, 22);
            newUserVideosToolStripMenuItem.Text = "res_main_Menu_Help_NewUserVideos";
            newUserVideosToolStripMenuItem.Click += newUserVideosToolStripMenuItem_Click;
            // 
            // userGuideToolStripMenuItem
            // 
            userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            userGuideToolStripMenuItem.Size = new Size(285, 22);
            userGuideToolStripMenuItem.Text = "res_main_Menu_Help_UserGuide";
            userGuideToolStripMenuItem.Click += userGuideToolStripMenuItem_Click;
            // 
            // adminGuideToolStripMenuItem
            // 
            adminGuideToolStripMenuItem.Name = "adminGuideToolStripMenuItem";
            adminGuideToolStripMenuItem.Size = new Size(285, 22);
            adminGuideToolStripMenuItem.Text = "res_main_Menu_Help_AdminGuide";
            adminGuideToolStripMenuItem.Click += adminGuideToolStripMenuItem_Click;
            // 
            // shortcutsToolStripMenuItem
            // 
            shortcutsToolStripMenuItem.Name = "shortcutsToolStripMenuItem";
            shortcutsToolStripMenuItem.Size = new Size(285, 22);
            shortcutsToolStripMenuItem.Text = "res_main_Menu_Help_Shortcuts";
            shortcutsToolStripMenuItem.Click += shortcutsToolStripMenuItem_Click;
            // 
            // supportToolStripMenuItem
            // 
            supportToolStripMenuItem.Image = Properties.Resources.help_earth;
            supportToolStripMenuItem.Name = "supportToolStripMenuItem";
            supportToolStripMenuItem.Size = new Size(285, 22);
            supportToolStripMenuItem.Text = "res_main_Menu_Help_Support";
            supportToolStripMenuItem.Click += supportToolStripMenuItem_Click;
            // 
            // feedbackToolStripMenuItem
            // 
            feedbackToolStripMenuItem.Name = "feedbackToolStripMenuItem";
            feedbackToolStripMenuItem.Size = new Size(285, 22);
            feedbackToolStripMenuItem.Text = "res_main_Menu_Help_Feedback";
            feedbackToolStripMenuItem.Click += feedbackToolStripMenuItem_Click;
            // 
            // toolStripSeparator25
            // 
            toolStripSeparator25.Name = "toolStripSeparator25";
            toolStripSeparator25.Size = new Size(282, 6);
            // 
            // exceptionViewerToolStripMenuItem
            // 
            exceptionViewerToolStripMenuItem.Name = "exceptionViewerToolStripMenuItem";
            exceptionViewerToolStripMenuItem.Size = new Size(285, 22);
            exceptionViewerToolStripMenuItem.Text = "res_main_Menu_Help_ExceptionViewer";
            exceptionViewerToolStripMenuItem.Click += exceptionViewerToolStripMenuItem_Click;
            // 
            // lockManagerToolStripMenuItem
            // 
            lockManagerToolStripMenuItem.Name = "lockManagerToolStripMenuItem";
            lockManagerToolStripMenuItem.Size = new Size(285, 22);
            lockManagerToolStripMenuItem.Text = "res_main_Menu_Help_LockManager";
            lockManagerToolStripMenuItem.Click += lockManagerToolStripMenuItem_Click;
            // 
            // metricsToolStripMenuItem
            // 
            metricsToolStripMenuItem.Name = "metricsToolStripMenuItem";
            metricsToolStripMenuItem.Size = new Size(285, 22);
            metricsToolStripMenuItem.Text = "res_main_Menu_Help_Metrics";
            metricsToolStripMenuItem.Click += metricsToolStripMenuItem_Click;
            // 
            // toolStripSeparator23
            // 
            toolStripSeparator23.Name = "toolStripSeparator23";
            toolStripSeparator23.Size = new Size(282, 6);
            // 
            // activateToolStripMenuItem
            // 
            activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            activateToolStripMenuItem.Size = new Size(285, 22);
            activateToolStripMenuItem.Text = "res_main_Menu_Help_Activate";
            activateToolStripMenuItem.Click += activateToolStripMenuItem_Click;
            // 
            // activationKeyToolStripSeparator
            // 
            activationKeyToolStripSeparator.Name = "activationKeyToolStripSeparator";
            activationKeyToolStripSeparator.Size = new Size(282, 6);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            checkForUpdatesToolStripMenuItem.Image = Properties.Resources.earth2;
            checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            checkForUpdatesToolStripMenuItem.Size = new Size(285, 22);
            checkForUpdatesToolStripMenuItem.Text = "res_main_Menu_Help_CheckForUpdates";
            checkForUpdatesToolStripMenuItem.Click += checkForUpdatesToolStripMenuItem_Click;
            // 
            // aboutToolStripMenuItem
            // 
            aboutToolStripMenuItem.Image = Properties.Resources.about;
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new Size(285, 22);
            aboutToolStripMenuItem.Text = "res_main_Menu_Help_About";
            aboutToolStripMenuItem.Click += aboutToolStripMenuItem_Click;
            // 
            // mainTabImageList
            // 
            mainTabImageList.ImageStream = (ImageListStreamer)resources.GetObject("mainTabImageList.ImageStream");
            mainTabImageList.TransparentColor = Color.Transparent;
            mainTabImageList.Images.SetKeyName(0, "bug_yellow.png");
            mainTabImageList.Images.SetKeyName(1, "document.png");
            mainTabImageList.Images.SetKeyName(2, "note.png");
            mainTabImageList.Images.SetKeyName(3, "clock.png");
            mainTabImageList.Images.SetKeyName(4, "scroll.png");
            mainTabImageList.Images.SetKeyName(5, "first_aid.png");
            mainTabImageList.Images.SetKeyName(6, "folder.png");
            mainTabImageList.Images.SetKeyName(7, "mail.png");
            // 
            // mainTabContextMenuStrip
            // 
            mainTabContextMenuStrip.Items.AddRange(new ToolStripItem[] { toolStripSeparator8, showTabIconToolStripMenuItem, showTabTextToolStripMenuItem });
            mainTabContextMenuStrip.Name = "mainTabContextMenuStrip";
            mainTabContextMenuStrip.Size = new Size( 268, 54 );
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(264, 6);
            // 
            // showTabIconToolStripMenuItem
            // 
            showTabIconToolStripMenuItem.Name = "showTabIconToolStripMenuItem";
            showTabIconToolStripMenuItem.Size = new Size(267, 22);
            showTabIconToolStripMenuItem.Text = "res_userOptions_ShowMainTabsIcon";
            // 
            // showTabTextToolStripMenuItem
            // 
            showTabTextToolStripMenuItem.Name = "showTabTextToolStripMenuItem";
            showTabTextToolStripMenuItem.Size = new Size(267, 22);
            showTabTextToolStripMenuItem.Text = "res_userOptions_ShowMainTabsText";
            // 
            // toolStripContainer
            // 
            toolStripContainer.BottomToolStripPanel.RenderMode = ToolStripRenderMode.Professional;
            // 
            // toolStripContainer.ContentPanel
            // 
            toolStripContainer.ContentPanel.Controls.Add(mainAuditTrailControl);
            toolStripContainer.ContentPanel.Controls.Add(workLogsControl);
            toolStripContainer.ContentPanel.Controls.Add(emailsControl);
            toolStripContainer.ContentPanel.Controls.Add(incidentsControl);
            toolStripContainer.ContentPanel.Controls.Add(tasksControl);
            toolStripContainer.ContentPanel.Controls.Add(featuresControl);
            toolStripContainer.ContentPanel.Controls.Add(defectsControl);
            toolStripContainer.ContentPanel.Controls.Add(projectsControl);
            toolStripContainer.ContentPanel.Controls.Add(axoTabStrip);
            toolStripContainer.ContentPanel.Controls.Add(verticalSplitter);
            toolStripContainer.ContentPanel.Controls.Add(projectPanel);
            toolStripContainer.ContentPanel.Size = new Size(1329, 618);
            toolStripContainer.Dock = DockStyle.Fill;
            toolStripContainer.LeftToolStripPanel.RenderMode = ToolStripRenderMode.Professional;
            toolStripContainer.Location = new Point(0, 24);
            toolStripContainer.Name = "toolStripContainer";
            toolStripContainer.RightToolStripPanel.RenderMode = ToolStripRenderMode.Professional;
            toolStripContainer.Size = new Size(1329, 649);
            toolStripContainer.TabIndex = 21;
            // 
            // toolStripContainer.TopToolStripPanel
            // 
            toolStripContainer.TopToolStripPanel.Controls.Add(mainToolStrip);
            toolStripContainer.TopToolStripPanel.RenderMode = ToolStripRenderMode.Professional;
            // 
            // mainAuditTrailControl
            // 
            mainAuditTrailControl.Location = new Point(781, 329);
            mainAuditTrailControl.Name = "mainAuditTrailControl";
            mainAuditTrailControl.Size = new Size(385, 225);
            mainAuditTrailControl.TabIndex = 0;
            // 
            // workLogsControl
            // 
            workLogsControl.Location = new Point(994, 202);
            workLogsControl.Name = "workLogsControl";
            workLogsControl.Size = new Size(312, 153);
            workLogsControl.TabIndex = 0;
            // 
            // emailsControl
            // 
            emailsControl.EmailsCountDataSet = null;
            emailsControl.EmailsDataSet = null;
            emailsControl.Location = new Point(704, 177);
            emailsControl.Name = "emailsControl";
            emailsControl.RefreshEmailsDataSetFunction = null;
            emailsControl.Size = new Size(271, 178);
            emailsControl.TabIndex = 0;
            // 
            // incidentsControl
            // 
            incidentsControl.GridSettings = null;
            incidentsControl.ItemsCountDataSet = null;
            incidentsControl.ItemsDataSet = null;
            incidentsControl.ListFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            incidentsControl.Location = new Point(716, 35);
            incidentsControl.Name = "incidentsControl";
            incidentsControl.ProjectsDataSet = null;
            incidentsControl.RefreshItemsDataSetFunction = null;
            incidentsControl.ResetItemsDataSetFunction = null;
            incidentsControl.Size = new Size(313, 181);
            incidentsControl.TabIndex = 0;
            incidentsControl.AutoRefreshChanged += mainTabControl_AutoRefresh_Changed;
            // 
            // tasksControl
            // 
            tasksControl.GridSettings = null;
            tasksControl.ItemsCountDataSet = null;
            tasksControl.ItemsDataSet = null;
            tasksControl.ListFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tasksControl.Location = new Point(364, 280);
            tasksControl.Name = "tasksControl";
            tasksControl.ProjectsDataSet = null;
            tasksControl.RefreshItemsDataSetFunction = null;
            tasksControl.ResetItemsDataSetFunction = null;
            tasksControl.Size = new Size(294, 374);
            tasksControl.TabIndex = 0;
            tasksControl.AutoRefreshChanged += mainTabControl_AutoRefresh_Changed;
            // 
            // featuresControl
            // 
            featuresControl.GridSettings = null;
            featuresControl.ItemsCountDataSet = null;
            featuresControl.ItemsDataSet = null;
            featuresControl.ListFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            featuresControl.Location = new Point(378, 189);
            featuresControl.Name = "featuresControl";
            featuresControl.ProjectsDataSet = null;
            featuresControl.RefreshItemsDataSetFunction = null;
            featuresControl.ResetItemsDataSetFunction = null;
            featuresControl.Size = new Size(304, 328);
            featuresControl.TabIndex = 0;
            featuresControl.AutoRefreshChanged += mainTabControl_AutoRefresh_Changed;
            // 
            // defectsControl
            // 
            defectsControl.GridSettings = null;
            defectsControl.ItemsCountDataSet = null;
            defectsControl.ItemsDataSet = null;
            defectsControl.ListFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            defectsControl.Location = new Point(378, 41);
            defectsControl.Name = "defectsControl";
            defectsControl.ProjectsDataSet = null;
            defectsControl.RefreshItemsDataSetFunction = null;
            defectsControl.ResetItemsDataSetFunction = null;
            defectsControl.Size = new Size(304, 375);
            defectsControl.TabIndex = 0;
            defectsControl.AutoRefreshChanged += mainTabControl_AutoRefresh_Changed;
            // 
            // projectsControl
            // 
            projectsControl.Location = new Point(400, 50);
            projectsControl.Name = "projectsControl";
            projectsControl.ProjectsDataSet = null;
            projectsControl.Size = new Size(300, 350);
            projectsControl.TabIndex = 0;
            // 
            // axoTabStrip
            // 
            axoTabStrip.Dock = DockStyle.Top;
            axoTabStrip.HandleTabChangeEvent = true;
            axoTabStrip.ImageList = mainTabImageList;
            axoTabStrip.Location = new Point(354, 0);
            axoTabStrip.Name = "axoTabStrip";
            axoTabStrip.ResourceManager = null;
            axoTabStrip.SelectedTabPageTag = 0;
            axoTabStrip.ShowCloseButton = true;
            axoTabStrip.ShowIconTextToggleButtons = true;
            axoTabStrip.ShowTabIcons = true;
            axoTabStrip.ShowTabText = true;
            axoTabStrip.Size = new Size(975, 35);
            axoTabStrip.TabIndex = 2;
            // 
            // verticalSplitter
            // 
            verticalSplitter.Location = new Point(350, 0);
            verticalSplitter.Name = "verticalSplitter";
            verticalSplitter.Size = new Size(4, 618);
            verticalSplitter.TabIndex = 12;
            verticalSplitter.TabStop = false;
            // 
            // projectPanel
            // 
            projectPanel.Controls.Add(treeViewPanel);
            projectPanel.Controls.Add(dashboardMiniSplitter);
            projectPanel.Controls.Add(dashboardMiniPanel);
            projectPanel.Controls.Add(treeViewAxoTabStrip);
            projectPanel.Dock = DockStyle.Left;
            projectPanel.Location = new Point(0, 0);
            projectPanel.Name = "projectPanel";
            projectPanel.Size = new Size(350, 618);
            projectPanel.TabIndex = 18;
            // 
            // treeViewPanel
            // 
            treeViewPanel.Controls.Add(projectsTreeControl);
            treeViewPanel.Controls.Add(usersTreeControl);
            treeViewPanel.Controls.Add(customersTreeControl);
            treeViewPanel.Controls.Add(releasesTreeControl);
            treeViewPanel.Dock = DockStyle.Fill;
            treeViewPanel.Location = new Point(0, 25);
            treeViewPanel.Name = "treeViewPanel";
            treeViewPanel.Size = new Size(350, 426);
            treeViewPanel.TabIndex = 6;
            // 
            // projectsTreeControl
            // 
            projectsTreeControl.Location = new Point(16, 81);
            projectsTreeControl.Name = "projectsTreeControl";
            projectsTreeControl.Size = new Size(338, 310);
            projectsTreeControl.TabIndex = 4;
            projectsTreeControl.TreeFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            projectsTreeControl.ProjectsDataChanged += projectsTreeControl_ProjectsDataChanged;
            projectsTreeControl.SelectedProjectChanged += SelectedProjectChanged;
            projectsTreeControl.ScmSettingsChanged += projectsTreeControl_ScmSettingsChanged;
            // 
            // usersTreeControl
            // 
            usersTreeControl.Location = new Point(14, 319);
            usersTreeControl.Name = "usersTreeControl";
            usersTreeControl.ProjectsData = null;
            usersTreeControl.Size = new Size(338, 310);
            usersTreeControl.TabIndex = 0;
            usersTreeControl.SelectedProjectChanged += SelectedProjectChanged;
            usersTreeControl.FilterByProjectChanged += usersTreeControl_FilterByProjectChanged;
            usersTreeControl.UsersTreeFilterChanged += usersTreeControl_UsersTreeFilterChanged;
            usersTreeControl.SelectedUserChanged += usersTreeControl_SelectedUserChanged;
            // 
            // customersTreeControl
            // 
            customersTreeControl.Location = new Point(69, 222);
            customersTreeControl.Name = "customersTreeControl";
            customersTreeControl.ProjectsData = null;
            customersTreeControl.Size = new Size(275, 223);
            customersTreeControl.TabIndex = 0;
            customersTreeControl.SelectedProjectChanged += SelectedProjectChanged;
            customersTreeControl.FilterByProjectChanged += customersTreeControl_FilterByProjectChanged;
            customersTreeControl.SelectedCustomerChanged += customersTreeControl_SelectedCustomerChanged;
            // 
            // releasesTreeControl
            // 
            releasesTreeControl.Location = new Point(10, 10);
            releasesTreeControl.Name = "releasesTreeControl";
            releasesTreeControl.Size = new Size(200, 200);
            releasesTreeControl.TabIndex = 5;
            releasesTreeControl.ReleasesDataChanged += releasesTreeControl_ReleasesDataChanged;
            releasesTreeControl.SelectedReleaseChanged += releasesTreeControl_SelectedReleaseChanged;
            releasesTreeControl.SelectedProjectChanged += SelectedProjectChanged;
            // 
            // dashboardMiniSplitter
            // 
            dashboardMiniSplitter.Dock = DockStyle.Bottom;
            dashboardMiniSplitter.Location = new Point(0, 451);
            dashboardMiniSplitter.Name = "dashboardMiniSplitter";
            dashboardMiniSplitter.Size = new Size(350, 3);
            dashboardMiniSplitter.TabIndex = 3;
            dashboardMiniSplitter.TabStop = false;
            // 
            // dashboardMiniPanel
            // 
            dashboardMiniPanel.Controls.Add(dashboardMiniControl);
            dashboardMiniPanel.Dock = DockStyle.Bottom;
            dashboardMiniPanel.Location = new Point(0, 454);
            dashboardMiniPanel.Name = "dashboardMiniPanel";
            dashboardMiniPanel.Size = new Size(350, 164);
            dashboardMiniPanel.TabIndex = 2;
            // 
            // dashboardMiniControl
            // 
            dashboardMiniControl.BorderStyle = BorderStyle.FixedSingle;
            dashboardMiniControl.Data = null;
            dashboardMiniControl.Dock = DockStyle.Fill;
            dashboardMiniControl.Location = new Point(0, 0);
            dashboardMiniControl.Name = "dashboardMiniControl";
            dashboardMiniControl.Size = new Size(350, 164);
            dashboardMiniControl.TabIndex = 0;
            dashboardMiniControl.DashboardMiniControlClosing += dashboardMiniControl_DashboardMiniControlClosing;
            // 
            // treeViewAxoTabStrip
            // 
            treeViewAxoTabStrip.Dock = DockStyle.Top;
            treeViewAxoTabStrip.HandleTabChangeEvent = true;
            treeViewAxoTabStrip.ImageList = null;
            treeViewAxoTabStrip.Location = new Point(0, 0);
            treeViewAxoTabStrip.Name = "treeViewAxoTabStrip";
            treeViewAxoTabStrip.ResourceManager = null;
            treeViewAxoTabStrip.SelectedTabPageTag = 0;
            treeViewAxoTabStrip.ShowCloseButton = false;
            treeViewAxoTabStrip.ShowIconTextToggleButtons = false;
            treeViewAxoTabStrip.ShowTabIcons = true;
            treeViewAxoTabStrip.ShowTabText = true;
            treeViewAxoTabStrip.Size = new Size(350, 25);
            treeViewAxoTabStrip.TabIndex = 8;
            // 
            // mainToolStrip
            // 
            mainToolStrip.Dock = DockStyle.None;
            mainToolStrip.ImageScalingSize = new Size(24, 24);
            mainToolStrip.Items.AddRange(new ToolStripItem[] { userDashboardToolStripButton, toolStripSeparator40, manageUsersToolStripButton, manageSecurityToolStripButton, userOptionsToolStripButton, toolStripSeparator41, manageCustomersToolStripButton, toolStripSeparator29, refreshToolStripButton, manageDatabaseToolStripButton, toolStripSeparator30, planningBoardToolStripButton, dashboardToolStripButton, dashboardMiniToolStripButton, reportsToolStripDropDownButton, emailNotificationsToolStripButton });
            mainToolStrip.Location = new Point(3, 0);
            mainToolStrip.Name = "mainToolStrip";
            mainToolStrip.RenderMode = ToolStripRenderMode.Professional;
            mainToolStrip.Size = new Size(603, 31);
            mainToolStrip.TabIndex = 20;
            mainToolStrip.ItemClicked += mainToolStrip_ItemClicked;
            // Mono raises ItemClicked of the overflow, not of the strip, for a button that has overflowed.
            mainToolStrip.OverflowButton.DropDown.ItemClicked += mainToolStrip_ItemClicked;
            // 
            // userDashboardToolStripButton
            // 
            userDashboardToolStripButton.Image = Properties.Resources.gauge1;
            userDashboardToolStripButton.ImageTransparentColor = Color.Magenta;
            userDashboardToolStripButton.Name = "userDashboardToolStripButton";
            userDashboardToolStripButton.Size = new Size(250, 28);
            userDashboardToolStripButton.Tag = "UserDashboard";
            userDashboardToolStripButton.Text = "res_main_Menu_Projects_UserDashboard";
            // 
            // toolStripSeparator40
            // 
            toolStripSeparator40.Name = "toolStripSeparator40";
            toolStripSeparator40.Size = new Size(6, 31);
            // 
            // manageUsersToolStripButton
            // 
            manageUsersToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manageUsersToolStripButton.Image = Properties.Resources.users21;
            manageUsersToolStripButton.ImageTransparentColor = Color.Magenta;
            manageUsersToolStripButton.Name = "manageUsersToolStripButton";
            manageUsersToolStripButton.Size = new Size(28, 28);
            manageUsersToolStripButton.Tag = "ManageUsers";
            manageUsersToolStripButton.ToolTipText = "res_main_Tip_ManageUsers";
            // 
            // manageSecurityToolStripButton
            // 
            manageSecurityToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manageSecurityToolStripButton.Image = Properties.Resources.lock_24;
            manageSecurityToolStripButton.ImageTransparentColor = Color.Magenta;
            manageSecurityToolStripButton.Name = "manageSecurityToolStripButton";
            manageSecurityToolStripButton.Size = new Size(28, 28);
            manageSecurityToolStripButton.Tag = "ManageRoles";
            manageSecurityToolStripButton.ToolTipText = "res_main_Tip_ManageSecurity";
            // 
            // userOptionsToolStripButton
            // 
            userOptionsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            userOptionsToolStripButton.Image = Properties.Resources.businessman_preferences1;
            userOptionsToolStripButton.ImageTransparentColor = Color.Magenta;
            userOptionsToolStripButton.Name = "userOptionsToolStripButton";
            userOptionsToolStripButton.Size = new Size(28, 28);
            userOptionsToolStripButton.Tag = "UserPreferences";
            userOptionsToolStripButton.ToolTipText = "res_main_Tip_Preferences";
            // 
            // toolStripSeparator41
            // 
            toolStripSeparator41.Name = "toolStripSeparator41";
            toolStripSeparator41.Size = new Size(6, 31);
            // 
            // manageCustomersToolStripButton
            // 
            manageCustomersToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manageCustomersToolStripButton.Image = Properties.Resources.businessmen;
            manageCustomersToolStripButton.ImageTransparentColor = Color.Magenta;
            manageCustomersToolStripButton.Name = "manageCustomersToolStripButton";
            manageCustomersToolStripButton.Size = new Size(28, 28);
            manageCustomersToolStripButton.Tag = "ManageCustomers";
            manageCustomersToolStripButton.ToolTipText = "res_main_Tip_ManageCustomers";
            // 
            // toolStripSeparator29
            // 
            toolStripSeparator29.Name = "toolStripSeparator29";
            toolStripSeparator29.Size = new Size(6, 31);
            // 
            // refreshToolStripButton
            // 
            refreshToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            refreshToolStripButton.Image = Properties.Resources.data_refresh1;
            refreshToolStripButton.ImageTransparentColor = Color.Magenta;
            refreshToolStripButton.Name = "refreshToolStripButton";
            refreshToolStripButton.Size = new Size(28, 28);
            refreshToolStripButton.Tag = "Refresh";
            refreshToolStripButton.ToolTipText = "res_main_Tip_Refresh";
            // 
            // manageDatabaseToolStripButton
            // 
            manageDatabaseToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            manageDatabaseToolStripButton.Image = Properties.Resources.data_copy1;
            manageDatabaseToolStripButton.ImageTransparentColor = Color.Magenta;
            manageDatabaseToolStripButton.Name = "manageDatabaseToolStripButton";
            manageDatabaseToolStripButton.Size = new Size(28, 28);
            manageDatabaseToolStripButton.Tag = "ManageDatabase";
            manageDatabaseToolStripButton.ToolTipText = "res_main_Tip_ManageDatabase";
            // 
            // toolStripSeparator30
            // 
            toolStripSeparator30.Name = "toolStripSeparator30";
            toolStripSeparator30.Size = new Size(6, 31);
            // 
            // planningBoardToolStripButton
            // 
            planningBoardToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            planningBoardToolStripButton.Image = Properties.Resources.planning_board24x24;
            planningBoardToolStripButton.ImageTransparentColor = Color.Magenta;
            planningBoardToolStripButton.Name = "planningBoardToolStripButton";
            planningBoardToolStripButton.Size = new Size(28, 28);
            planningBoardToolStripButton.Tag = "PlanningBoard";
            planningBoardToolStripButton.ToolTipText = "res_main_Tip_PlanningBoard";
            // 
            // dashboardToolStripButton
            // 
            dashboardToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            dashboardToolStripButton.Image = Properties.Resources.gauge1;
            dashboardToolStripButton.ImageTransparentColor = Color.Magenta;
            dashboardToolStripButton.Name = "dashboardToolStripButton";
            dashboardToolStripButton.Size = new Size(28, 28);
            dashboardToolStripButton.Tag = "Dashboard";
            dashboardToolStripButton.ToolTipText = "res_main_Tip_Dashboard";
            // 
            // dashboardMiniToolStripButton
            // 
            dashboardMiniToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            dashboardMiniToolStripButton.Image = Properties.Resources.piechart_24;
            dashboardMiniToolStripButton.ImageTransparentColor = Color.Magenta;
            dashboardMiniToolStripButton.Name = "dashboardMiniToolStripButton";
            dashboardMiniToolStripButton.Size = new Size(28, 28);
            dashboardMiniToolStripButton.Tag = "DashboardMini";
            dashboardMiniToolStripButton.ToolTipText = "res_main_Tip_DashboardMini";
            // 
            // reportsToolStripDropDownButton
            // 
            reportsToolStripDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            reportsToolStripDropDownButton.Image = Properties.Resources.note_view1;
            reportsToolStripDropDownButton.ImageTransparentColor = Color.Magenta;
            reportsToolStripDropDownButton.Name = "reportsToolStripDropDownButton";
            reportsToolStripDropDownButton.Size = new Size(37, 28);
            reportsToolStripDropDownButton.Tag = "PrintPreview";
            reportsToolStripDropDownButton.ToolTipText = "res_main_Tip_Print";
            // 
            // emailNotificationsToolStripButton
            // 
            emailNotificationsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            emailNotificationsToolStripButton.Image = Properties.Resources.mail_server1;
            emailNotificationsToolStripButton.ImageTransparentColor = Color.Magenta;
            emailNotificationsToolStripButton.Name = "emailNotificationsToolStripButton";
            emailNotificationsToolStripButton.Size = new Size(28, 28);
            emailNotificationsToolStripButton.Tag = "ManageNotifications";
            emailNotificationsToolStripButton.ToolTipText = "res_main_Tip_Notifications";
            // 
            // refreshTimer
            // 
            refreshTimer.Interval = 300000;
            refreshTimer.Tick += refreshTimer_Tick;
            // 
            // MainForm
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(1329, 673);
            Controls.Add(toolStripContainer);
            Controls.Add(mainMenuStrip);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MainMenuStrip = mainMenuStrip;
            Name = "MainForm";
            Text = "res_main_Title";
            Activated += MainForm_Activated;
            Deactivate += MainForm_Deactivate;
            KeyDown += MainForm_KeyDown;
            mainMenuStrip.ResumeLayout(false);
            mainMenuStrip.PerformLayout();
            mainTabContextMenuStrip.ResumeLayout(false);
            toolStripContainer.ContentPanel.ResumeLayout(false);
            toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            toolStripContainer.TopToolStripPanel.PerformLayout();
            toolStripContainer.ResumeLayout(false);
            toolStripContainer.PerformLayout();
            projectPanel.ResumeLayout(false);
            treeViewPanel.ResumeLayout(false);
            dashboardMiniPanel.ResumeLayout(false);
            mainToolStrip.ResumeLayout(false);
            mainToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
