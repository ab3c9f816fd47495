/*
 * Shows the visible projects as a tree with a favorites branch and keeps the current user's
 * selected project and collapsed nodes in step with it. A toolbar, a context menu and a search box
 * offer add, quick add, edit, delete, delete with contents, copy, detailed copy, source control
 * and field layout actions. On load, RefreshData fetches a DataSet of projects, adds a DisplayName
 * column and binds it to the tree, and RefreshTree rebuilds the nodes and restores the saved
 * selection. After each change, RefreshToolbar re-enables actions from permissions and then
 * ProjectsDataChanged or SelectedProjectChanged is raised for the host. Dropping on a node moves
 * or copies items or projects, adds favorites or attaches files, and long copy and delete jobs run
 * on a worker thread behind a modal progress form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Telrino.OnTime.Settings;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	public sealed class ProjectsTreeControl: UserControl
	{
		#region Private Variables

		/// <summary>
		/// Source for every message and label string. When it is null, OnLoad skips all setup, just
		/// as it does in design mode.
		/// </summary>
		private readonly System.Resources.ResourceManager _rm = Utils.GetResourceManager();
		/// <summary>
		/// Data-layer access for projects. RefreshData resets its cache on each reload, so later
		/// GetByProjectId calls read fresh rows.
		/// </summary>
		private readonly Projects _projects = new Projects();
		/// <summary>
		/// Node now highlighted as a drop target. ResetDropTarget restores its colors and clears
		/// this field, so at most one node is highlighted at a time.
		/// </summary>
		private TreeNode _dropTarget;
		/// <summary>
		/// True while RefreshTree rebuilds the nodes. The selection and expand/collapse handlers
		/// return early while it is set, so a rebuild does not overwrite the user's saved selection
		/// or collapsed list.
		/// </summary>
		private bool _treeRefreshing;
		/// <summary>
		/// True while InvalidateSelectedProject reselects a node, so BeforeSelect and AfterSelect
		/// do not treat that selection as a user action.
		/// </summary>
		private bool _projectInvalidating;
		/// <summary>
		/// Set only at the end of OnLoad, after the first data load. It stays false when loading
		/// was skipped.
		/// </summary>
		private bool _loaded;
		/// <summary>
		/// Last search text and the tag of its match. It is passed back to FindNextByText so that
		/// pressing Enter again continues from the previous hit. It is reset to Empty when the
		/// search box is cleared.
		/// </summary>
		private TreeViewSearcher.PreviousSearch _previousTreeSearch = TreeViewSearcher.PreviousSearch.Empty;
		/// <summary>
		/// DataSet of visible projects owned by this control. It is replaced and disposed on every
		/// RefreshData and disposed with the control. Table 0 is looked up by ProjectId through
		/// Rows.Find, which depends on a primary key on that column.
		/// </summary>
		private DataSet _projectsData;
		/// <summary>
		/// Callback set by the host. The custom-fields button does nothing while it is null.
		/// </summary>
		private MethodInvoker _manageCustomFieldsDelegate;

		private IContainer components;
		private FavoritesTreeView projectsTree;
		private ImageList nodeImages;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem miAddProject;
		private ToolStripMenuItem miEditProject;
		private ToolStripMenuItem miDeleteProjectMenu;
		private ToolStripMenuItem miCopyProjectMenu;
		private ToolStripMenuItem miManageScm;
		private Panel pnlSearch;
		private TextBox tbSearch;
		private Label lblSearch;
		private AxoToolStrip tsSearch;
		private ToolStripButton tsbSearch;
		private AxoToolStrip tsProjects;
		private ToolStripButton tsbAddProject;
		private ToolStripButton tsbQuickAddProject;
		private ToolStripButton tsbEditProject;
		private ToolStripButton tsbRefreshProjects;
		private ToolStripMenuItem miRefresh;
		private GroupBox gbSearch;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsbManageCustomFields;
		private ToolStripButton tsbManageFieldLayout;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbExpandAll;
		private ToolStripButton tsbCollapseAll;
		private ToolStripSplitButton tsbCopyProject;
		private ToolStripMenuItem copyProjectMenuItem;
		private ToolStripMenuItem copyProjectDetailedMenuItem;
		private ToolStripMenuItem miCopyProject;
		private ToolStripMenuItem miDetailedCopyProject;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripDropDownButton viewOptionsDropDownButton;
		private ToolStripMenuItem showInactiveProjectsMenuItem;
		private ToolStripMenuItem showSubprojectItemsMenuItem;
		private ToolStripDropDownButton tsbDeleteProjectDropDown;
		private ToolStripMenuItem deleteProjectMenuItem;
		private ToolStripMenuItem deleteProjectAndContentsMenuItem;
		private ToolStripMenuItem deleteProjectContextMenuItem;
		private ToolStripMenuItem deleteProjectAndContentsContextMenuItem;
		private ToolStripMenuItem miFavorites;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem showDatesOnTreeToolStripMenuItem;
		private ToolStripMenuItem showStartDateToolStripMenuItem;
		private ToolStripMenuItem showDueDateToolStripMenuItem;

		/// <summary>
		/// Read from the AppDomain data slot on every access. Settings changed through it change
		/// the shared user object, not a copy held here.
		/// </summary>
		private static User _currentUser => (User) AppDomain.CurrentDomain.GetData("CurrentUser");
		private static GlobalSettings _gs => GlobalSettings.Get();

		#endregion

		#region Public Definitions
		public bool Loaded => _loaded;
		/// <summary>
		/// The same DataSet the control owns. It is disposed and replaced on the next RefreshData,
		/// so holding it across a refresh leaves a disposed object.
		/// </summary>
		public DataSet ProjectsData => _projectsData;
		public Font TreeFont
		{
			get => projectsTree.Font;
			set => projectsTree.Font = value;
		}

		/// <summary>
		/// Write-only. The custom-fields toolbar button calls whatever was last assigned.
		/// </summary>
		public MethodInvoker ManageCustomFieldsDelegate
		{
			set => _manageCustomFieldsDelegate = value;
		}

		/// <summary>
		/// Raised after every RefreshData and after a favorite is toggled, once the toolbar has
		/// been refreshed.
		/// </summary>
		public event EventHandler ProjectsDataChanged;
		/// <summary>
		/// Raised only when RefreshToolbar confirms that the selected project still exists.
		/// </summary>
		public event EventHandler SelectedProjectChanged;
		public event EventHandler ScmSettingsChanged;

		#endregion

		#region Private Properties

		private void OnProjectsDataChanged()
		{
			// Runs first so buttons already match the new data when listeners handle the event.
			RefreshToolbar();

			ProjectsDataChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnSelectedProjectChanged()
		{
			// When the selected project has vanished, RefreshToolbar has already warned the user
			// and reloaded the data, so no event is sent for the missing project.
			if(RefreshToolbar() == false) { return; }

			SelectedProjectChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnScmSettingsChanged()
		{
			ScmSettingsChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Images are appended in a fixed order, giving these indexes: 0 closed folder (the tree's
		/// ImageIndex), 1 open folder, 2 forbidden folder, 3 closed favorite (FavoriteImageIndex),
		/// 4 open favorite and 5 star (FavoritesNodeImageIndex).
		/// </summary>
		public ProjectsTreeControl()
		{
			InitializeComponent();

			// The order of these matches the image indexes set on the tree.
			nodeImages.Images.Add(Resources.folder_closed);
			nodeImages.Images.Add(Resources.folder);
			nodeImages.Images.Add(Resources.folder_forbidden);
			nodeImages.Images.Add(Resources.folder_closed_favorite);
			nodeImages.Images.Add(Resources.folder_favorite);
			nodeImages.Images.Add(Resources.star_yellow);
			// Replaces the designer's SelectedImageIndex of 0, so the selected node shows the open
			// folder at index 1.
			projectsTree.SelectedImageIndex = 1;
		}

		/// <summary>
		/// Besides the designer components, this disposes the projects DataSet the control owns.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
				if(_projectsData != null) {
					_projectsData.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Order matters: localize first, then set the date menu checks (which also decide
		/// LabelEdit), then load data and build the tree, and only then mark the control loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if(_rm == null || DesignMode) { return; }

			Localize();

			CheckShownDatesMenuItem();

			RefreshData(true);

			_loaded = true;
		}

		/// <summary>
		/// After localization changes the label's width, the search box is moved to start right
		/// after the label plus both margins and is narrowed by the same amount, so its right edge
		/// stays put. Example with 3-pixel margins: if the label grows from 152 to 180 wide at left
		/// 3, the target is 189, the diff is 28, and the box moves from 161 to 189 while its width
		/// drops from 166 to 138.
		/// </summary>
		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);
			OnTimeApplication.LocalizeMenuItems(contextMenu.Items);
			OnTimeApplication.LocalizeMenuItems(tsSearch.Items);
			OnTimeApplication.LocalizeMenuItems(tsProjects.Items);
			var diff = lblSearch.Left + lblSearch.Width + lblSearch.Margin.Right + tbSearch.Margin.Left;
			diff -= tbSearch.Left;
			tbSearch.Left += diff;
			tbSearch.Width -= diff;
		}

		/// <summary>
		/// Enables each action from the user's permissions on the selected project. An id of 0
		/// stands for the all-projects root. When a nonzero id has no project, the user is warned
		/// and the data and tree are reloaded. RefreshTree then resets the id to 0 if the node is
		/// gone, so the nested RefreshToolbar call that follows succeeds. Returns false in that
		/// case.
		/// </summary>
		private bool RefreshToolbar()
		{
			int selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			Project project = _projects.GetByProjectId(selectedProjectId);
			if(selectedProjectId != 0 && project == null) {
				MessageBox.Show(_rm.GetString("projectTree_ProjectDoesNotExist"), _rm.GetString("projectTree_ProjectDoesNotExistHeader"), MessageBoxButtons.OK);
				RefreshData(true);
				return false;
			}
			// The root gives -1, which keeps copy disabled below.
			int parentProjectId = selectedProjectId > 0 ? project.ParentId : -1;

			miAddProject.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.AddProjects);
			tsbAddProject.Enabled = miAddProject.Enabled;
			tsbQuickAddProject.Enabled = miAddProject.Enabled;
			miEditProject.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.EditProjects);
			tsbEditProject.Enabled = miEditProject.Enabled;

			// Plain delete needs a real project with no children, the same conditions
			// DeleteSelectedProject checks.
			deleteProjectContextMenuItem.Enabled =
				deleteProjectMenuItem.Enabled = selectedProjectId > 0 &&
				                                 !project.HasChildren &&
				                                 _currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.DeleteProjects);

			deleteProjectAndContentsContextMenuItem.Enabled =
				deleteProjectAndContentsMenuItem.Enabled = selectedProjectId > 0 && CanDeleteAll(selectedProjectId);
			// The toolbar dropdown and the context submenu are enabled if either delete choice is.
			tsbDeleteProjectDropDown.Enabled = miDeleteProjectMenu.Enabled =
				deleteProjectMenuItem.Enabled || deleteProjectAndContentsMenuItem.Enabled;

			// A copy is created beside the original, so AddProjects is checked on the parent and
			// not on the selected project.
			miCopyProjectMenu.Enabled = parentProjectId >= 0 && _currentUser.Permissions.HasProjectFeatureAccess(parentProjectId, SecuredProjectFeatures.AddProjects);
			tsbCopyProject.Enabled = miCopyProjectMenu.Enabled;

			// Any one of these three permissions is enough, the same set ManageScm accepts.
			miManageScm.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.ManageScmRepositories)
			                      || _currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.ViewFeatureChangeSets)
			                      || _currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.ViewTaskChangeSets);

			tsbManageCustomFields.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.AccessToManageCustomFields);
			tsbManageFieldLayout.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.AccessToManageFieldLayout);

			return true;
		}

		private bool CanDeleteAll(int projectId)
		{
			return UserSecurityCache.HasDeleteProjectAndContentsAccess(_currentUser, projectId);
		}

		/// <summary>
		/// Reloads the projects: clears the permission cache (skipped on the first load, when no
		/// DataSet exists yet), clears the project and workflow caches, disposes the old set and
		/// fetches visible projects, including inactive ones if the user asked for them. Pass
		/// refreshTree false when the caller patches tree nodes itself, so expansion and selection
		/// are not rebuilt.
		/// </summary>
		private void RefreshData(bool refreshTree)
		{
			if(_projectsData != null) {
				_currentUser.Permissions.ResetCache();
			}
			_projects.ResetCache();
			new ProjectWorkflowSettingsHandler().ResetCache();
			if(_projectsData != null) {
				_projectsData.Dispose();
			}
			_projectsData = _projects.GetVisibleProjects(_currentUser.Permissions, _currentUser.Settings.InactiveProjectsVisible);

			// A fresh DataSet comes back each time, so the DisplayName column must be added again
			// before it is filled with names and the chosen dates. The tree uses it as node text.
			_projectsData.Tables[0].Columns.Add("DisplayName", typeof(string));
			_projects.AddNameWithDate(_projectsData, _currentUser.Settings.DateOnProjectTree);
			projectsTree.DataTableSource = _projectsData.Tables[0];
			if(refreshTree) {
				RefreshTree();
			}
			OnProjectsDataChanged();
		}

		/// <summary>
		/// Rebuilds every node from the bound table while _treeRefreshing is set. The tree is fully
		/// expanded first and then the saved collapsed list and selection are applied. Without the
		/// flag, the expand handlers would overwrite that saved list before SetTreeState reads it.
		/// </summary>
		private void RefreshTree()
		{
			_treeRefreshing = true;

			projectsTree.BeginUpdate();
			projectsTree.ShowRootParent = true;
			projectsTree.RootNodeText = _rm.GetString("allProjects");
			projectsTree.DataParentField = "ParentId";
			projectsTree.DataTagField = "ProjectId";
			projectsTree.DataTextField = "DisplayName";
			projectsTree.ToolTipField = "Description";
			projectsTree.GetToolTip = GetToolTip;
			projectsTree.RefreshDataTree();
			projectsTree.ExpandAll();

			projectsTree.SetTreeState(_currentUser.Settings.UserView.SelectedProjectId, _currentUser.Settings.UserView.ProjectsTreeCollapsedProjects);

			projectsTree.SelectNodeByTag(_currentUser.Settings.UserView.SelectedProjectId, _currentUser.Settings.UserView.SelectedProjectIsFavorite ? 0 : 1);

			// When no node matches the saved id, the selection falls back to the first top node.
			if(projectsTree.SelectedNode == null) { // don't have perms for selected project
				_currentUser.Settings.UserView.SelectedProjectId = 0; // then select all projects
				_currentUser.Settings.UserView.SelectedProjectIsFavorite = false;
				if(projectsTree.Nodes.Count > 0) {
					projectsTree.SelectedNode = projectsTree.Nodes[0];
				}
			}

			// Greys inactive projects under the first top node and, when there is one, the second.
			SetInactiveImages(projectsTree.Nodes[0]);
			if(projectsTree.Nodes.Count > 1) {
				SetInactiveImages(projectsTree.Nodes[1]);
			}

			projectsTree.EndUpdate();
			_treeRefreshing = false;

			// this one has to be outside the tree's update
			projectsTree.SelectedNode?.EnsureVisible();
		}

		/// <summary>
		/// Changes the text of the node with the given tag without rebuilding the tree. It searches
		/// only the top-level branch chosen by IsSelectedNodeFavorite and does nothing when only
		/// one top node exists.
		/// </summary>
		private void RefreshNode(int tag, string label)
		{
			if(projectsTree.Nodes.Count == 1) { return; }

			TreeNode rootNode = projectsTree.Nodes[projectsTree.IsSelectedNodeFavorite() ? 1 : 0];
			RefreshNodeInNodes(tag, label, rootNode.Nodes);
		}

		/// <summary>
		/// Searches depth-first. Returning after a match ends only the loop at the current level,
		/// not the loops of its callers.
		/// </summary>
		private void RefreshNodeInNodes(int tag, string label, TreeNodeCollection nodes)
		{
			foreach(TreeNode node in nodes) {
				if(tag == (int) node.Tag) {
					node.Text = label;
					return;
				}
				RefreshNodeInNodes(tag, label, node.Nodes);
			}
		}

		/// <summary>
		/// Tooltip text for a project row: a start-date line and a due-date line, each showing the
		/// localized "None" text when the date is not after MinValidDate. When the description is
		/// non-empty, it follows after a blank line.
		/// </summary>
		private string GetToolTip(DataRow dr)
		{
			var startDate = (DateTime) dr["StartDate"];
			var dueDate = (DateTime) dr["DueDate"];
			var sbToolTip = new StringBuilder();

			sbToolTip.AppendFormat("{0}: {1}", _rm.GetString("data_Fields_StartDate"), startDate > OnTimeConstants.MinValidDate ? startDate.ToString("d") : _rm.GetString("None"));
			sbToolTip.AppendLine();
			sbToolTip.AppendFormat("{0}: {1}", _rm.GetString("data_Fields_DueDate"), dueDate > OnTimeConstants.MinValidDate ? dueDate.ToString("d") : _rm.GetString("None"));

			if(!string.IsNullOrEmpty(dr["Description"].ToString())) {
				sbToolTip.AppendLine();
				sbToolTip.AppendLine();
				sbToolTip.Append(dr["Description"]);
			}

			return sbToolTip.ToString();
		}

		/// <summary>
		/// Despite the name, this sets the text color to GrayText for inactive projects. Nodes
		/// whose tag has no row, such as headings, are left alone. It recurses through every
		/// descendant.
		/// </summary>
		private void SetInactiveImages(TreeNode node)
		{
			int projectId = (int) node.Tag;
			DataRow dr = _projectsData.Tables[0].Rows.Find(projectId);
			if(dr != null && !(bool) dr["IsActive"]) {
				node.ForeColor = SystemColors.GrayText;
			}

			foreach(TreeNode subNode in node.Nodes) {
				SetInactiveImages(subNode);
			}
		}

		/// <summary>
		/// An empty search box resets the search state. Otherwise the next match after the previous
		/// one is found, and the text and match tag are stored for the next call. A miss clears
		/// MatchTag. Selecting the match fires AfterSelect, which updates the user's selected
		/// project.
		/// </summary>
		private void FindProject()
		{
			if(tbSearch.Text.Length == 0) {
				_previousTreeSearch = TreeViewSearcher.PreviousSearch.Empty;
				return;
			}
			TreeNode tnNewNode = TreeViewSearcher.FindNextByText(projectsTree, tbSearch.Text, _previousTreeSearch);
			_previousTreeSearch.SearchValue = tbSearch.Text;

			if(tnNewNode != null) {
				_previousTreeSearch.MatchTag = (int) tnNewNode.Tag;
				if(tnNewNode != projectsTree.SelectedNode) {
					projectsTree.SelectedNode = tnNewNode;
				}
			} else {
				_previousTreeSearch.MatchTag = null;
			}
		}

		private void ResetDropTarget()
		{
			if(_dropTarget == null) { return; }

			_dropTarget.ForeColor = SystemColors.WindowText;
			_dropTarget.BackColor = SystemColors.Window;
			_dropTarget = null;
		}

		/// <summary>
		/// Creates a child of the selected project with a placeholder name, a start date of now, no
		/// due date and active status. It then stores blank field-template settings for four item
		/// types under each of two product values (eight records) and blank workflow settings for
		/// the four types.
		/// </summary>
		private void QuickAddProject()
		{
			var projectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(_currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.AddProjects) == false) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			var project = new Project();
			project.ParentId = projectId;
			project.Name = _rm.GetString("newProject");
			project.Description = string.Empty;
			project.StartDate = DateTime.Now;
			project.DueDate = OnTimeConstants.MinValidDate;
			project.IsActive = true;

			_projects.AddProject(project);

			ProjectFieldTemplateSettingsHandler templateSettingsHandler = new ProjectFieldTemplateSettingsHandler();
			// These records use the ProjectId that the project carries after AddProject returns.
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Defect, project.ProjectId, ValidProducts.OnTime));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Feature, project.ProjectId, ValidProducts.OnTime));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Task, project.ProjectId, ValidProducts.OnTime));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Incident, project.ProjectId, ValidProducts.OnTime));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Defect, project.ProjectId, ValidProducts.Scrum));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Feature, project.ProjectId, ValidProducts.Scrum));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Task, project.ProjectId, ValidProducts.Scrum));
			templateSettingsHandler.AddProjectFieldTemplateSetting(Projects.CreateBlankFieldTemplateSettings(ItemTypes.Incident, project.ProjectId, ValidProducts.Scrum));

			ProjectWorkflowSettingsHandler workflowSettingsHandler = new ProjectWorkflowSettingsHandler();
			workflowSettingsHandler.Save(Projects.CreateBlankWorkflowSettings(ItemTypes.Defect, project.ProjectId));
			workflowSettingsHandler.Save(Projects.CreateBlankWorkflowSettings(ItemTypes.Feature, project.ProjectId));
			workflowSettingsHandler.Save(Projects.CreateBlankWorkflowSettings(ItemTypes.Task, project.ProjectId));
			workflowSettingsHandler.Save(Projects.CreateBlankWorkflowSettings(ItemTypes.Incident, project.ProjectId));

			// Reloads the data without rebuilding the tree, so expansion is kept and the new row
			// can be found. The node is then added by hand.
			RefreshData(false);

			projectsTree.BeginUpdate();
			var newTreeNode = new TreeNode(project.Name);
			newTreeNode.Tag = project.ProjectId;
			projectsTree.SelectedNode.Nodes.Add(newTreeNode);
			projectsTree.SelectedNode = newTreeNode;
			projectsTree.EndUpdate();

			// Selecting the new node made it the user's selected project, so the label edit
			// started here is saved by RenameSelectedProject in AfterLabelEdit.
			projectsTree.SelectedNode.BeginEdit();
		}

		/// <summary>
		/// Renames the project stored as the user's selected project. It returns false without edit
		/// permission, which makes AfterLabelEdit cancel the edit.
		/// </summary>
		private bool RenameSelectedProject(string newProjectName)
		{
			int projectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(_currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.EditProjects) == false) {
				return false;
			}

			Project project = _projects.GetByProjectId(projectId);
			project.Name = newProjectName;
			_projects.UpdateProject(project);

			return true;
		}

		/// <summary>
		/// Copies the selected project under newParentId, or under its current parent when that is
		/// null, and needs AddProjects there. A plain copy runs inline. A detailed copy asks for
		/// options, then runs DetailedCopyProjectAndSettings on a worker thread behind a progress
		/// dialog. The data is reloaded afterwards unless the user cancelled the progress.
		/// </summary>
		private void CopySelectedProject(int? newParentId, bool doDetailedCopy)
		{
			int selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(projectsTree.SelectedNode == null || selectedProjectId == 0) { return; }

			bool cancelled = false;

			Project oldProject = _projects.GetByProjectId(selectedProjectId);
			int projectId = newParentId ?? oldProject.ParentId;
			if(_currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.AddProjects) == false) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			if(doDetailedCopy) {
				ProjectDetailedCopyOptions options;

				using(var detailedCopyOptionsForm = new DetailedCopyOptionsForm(out options, oldProject.Name, selectedProjectId)) {
					if(detailedCopyOptionsForm.ShowDialog(this) == DialogResult.OK) {
						string label = string.Format(_rm.GetString("copyingProgress_ProjectLabel"), oldProject.Name);

						using(var progressForm = new ProgressForm(label, _rm.GetString("copyingProgress"), true)) {
							// DelayClose is cleared only in the finished handler, just before
							// Close.
							progressForm.DelayClose = true;
							progressForm.SetProgressBarStyle(ProgressBarStyle.Marquee);

							var detailedCopy = new ProjectDetailedCopyHandler(selectedProjectId, projectId, options, _currentUser);
							var progress = new EventHandler<ProgressHandlerEventArgs>((sender, ea) => { progressForm.UpdateProgress(ea.Message, 1); });
							// The handler raises Progress on the worker thread. BeginInvoke queues
							// the update on this control's UI thread, so the progress form is only
							// touched there.
							detailedCopy.Progress += (sender, ea) => { BeginInvoke(progress, sender, ea); };
							var finished = new EventHandler<ProjectCopyFinishedEventArgs>((sender, ea) => {
									progressForm.DelayClose = false;
									progressForm.Close();

									if (ea.Exception != null) {
										ExceptionManager.Publish(ea.Exception);
										MessageBox.Show(_rm.GetString("copyingFailed"), _rm.GetString("error"));
									}
								});
							// Finished is marshalled the same way. It closes the form, which ends
							// ShowDialog below, and publishes and reports any exception.
							detailedCopy.Finished += (sender, ea) => { BeginInvoke(finished, sender, ea); };

							var t = new System.Threading.Thread(detailedCopy.DetailedCopyProjectAndSettings);
							// The thread starts only once the dialog is shown, so Finished cannot
							// try to close a form that is not yet up.
							progressForm.Shown += (a, b) => t.Start();
							progressForm.Cancelled += (a, b) => {
									// AbortCopy asks the running handler to stop. The cancelled
									// flag skips the reload at the end.
									detailedCopy.AbortCopy = true;
									cancelled = true;
								};
							progressForm.ShowDialog();
						}
					}
				}
			} else {
				_projects.CopyProjectAndSettings(selectedProjectId, projectId);
			}

			if(cancelled == false) {
				RefreshData();
			}
		}

		/// <summary>
		/// Toggles the selected project as a favorite. An existing FavoriteId above 0 deletes the
		/// favorite record, clears both favorite columns in the row and removes the node from the
		/// favorites branch. Otherwise AddFavorite prompts and adds it. Either way,
		/// ProjectsDataChanged follows.
		/// </summary>
		private void DoFavorites()
		{
			if(projectsTree.SelectedNode == null) {
				return;
			}

			var favoriteProject = GetProjectFromNode(projectsTree.SelectedNode);
			if(favoriteProject == null) {
				return;
			}

			int favoriteId = (int) favoriteProject["FavoriteId"];
			if(favoriteId > 0) {
				new Favorites().Delete(favoriteId);
				favoriteProject["FavoriteId"] = 0;
				favoriteProject["FavoriteIncludeChildren"] = false;
				projectsTree.RemoveFavorite((int) favoriteProject["ProjectId"]);
			} else {
				AddFavorite(favoriteProject, projectsTree.SelectedNode);
			}

			OnProjectsDataChanged();
		}

		/// <summary>
		/// Takes a row, a node, or both. A drop onto a heading passes only the row. Asks whether
		/// children are included, saves the favorite, and writes the new FavoriteId into the row so
		/// later menu text and toggles see it. The favorites branch is then built from the node
		/// when one is given, otherwise from the row.
		/// </summary>
		private void AddFavorite(DataRow dr, TreeNode node)
		{
			if(dr == null) {
				dr = GetProjectFromNode(node);
				if(dr == null) { return; }
			}

			var addChildren = (MessageBox.Show(_rm.GetString("favorites_Message_IncludeChildrenProjectsMessage"), _rm.GetString("favorites_Message_IncludeChildren"), MessageBoxButtons.YesNo) == DialogResult.Yes);

			var favorite = new Favorite();
			favorite.UserId = _currentUser.UserId;
			favorite.SourceType = Favorites.SourceTypes.Project;
			favorite.SourceId = (int) dr["ProjectId"];
			favorite.CreatedDateTime = DateTime.Now;
			favorite.IncludeChildren = addChildren;
			new Favorites().AddFavorite(favorite);

			dr["FavoriteId"] = favorite.FavoriteId;
			dr["FavoriteIncludeChildren"] = false;

			if (node != null) {
				projectsTree.AddFavorite(node, addChildren);
			} else {
				projectsTree.AddFavorite(dr, addChildren);
			}
		}

		/// <summary>
		/// Returns null when there is no node, tag or data. Negative tags mark headings and also
		/// give null. Otherwise it returns Rows.Find, which is null for ids not in the table.
		/// </summary>
		private DataRow GetProjectFromNode(TreeNode node)
		{
			if(node == null || node.Tag == null || _projectsData == null) { return null; }

			int projectId = (int) node.Tag;
			return projectId < 0 ? null : _projectsData.Tables[0].Rows.Find(projectId);
		}

		/// <summary>
		/// Checks the start and due date menu items for the flag bits that are set. It never
		/// unchecks them. Label editing is allowed only when no dates are shown.
		/// </summary>
		private void CheckShownDatesMenuItem()
		{
			if((_currentUser.Settings.DateOnProjectTree & UserSettings.DatesShownOnTreeFlags.DueDate) != 0) {
				showDueDateToolStripMenuItem.Checked = true;
			}

			if((_currentUser.Settings.DateOnProjectTree & UserSettings.DatesShownOnTreeFlags.StartDate) != 0) {
				showStartDateToolStripMenuItem.Checked = true;
			}

			projectsTree.LabelEdit = (_currentUser.Settings.DateOnProjectTree == UserSettings.DatesShownOnTreeFlags.None);
		}

		/// <summary>
		/// Toggles one flag: OR it in when absent, clear it when present. Example: with StartDate
		/// set, clicking DueDate gives StartDate|DueDate, and clicking StartDate again leaves
		/// DueDate only. Display names, label editing and the tree are then rebuilt from the
		/// current DataSet without fetching it again.
		/// </summary>
		private void ChangeShownDatesOnTree(UserSettings.DatesShownOnTreeFlags shownDates)
		{
			if((_currentUser.Settings.DateOnProjectTree & shownDates) == UserSettings.DatesShownOnTreeFlags.None) {
				_currentUser.Settings.DateOnProjectTree |= shownDates;
			} else {
				_currentUser.Settings.DateOnProjectTree &= ~shownDates;
			}

			_projects.AddNameWithDate(_projectsData, _currentUser.Settings.DateOnProjectTree);
			projectsTree.LabelEdit = (_currentUser.Settings.DateOnProjectTree == UserSettings.DatesShownOnTreeFlags.None);
			RefreshTree();
		}

		/// <summary>
		/// Rebuilds the tree only when it already has nodes, that is, after the first load.
		/// </summary>
		public void RefreshData()
		{
			RefreshData((projectsTree.Nodes.Count > 0));
		}

		public void InvalidateSelectedProject()
		{
			// With no nodes there are no projects, so there is nothing to select.
			if(projectsTree.Nodes.Count == 0) { return; } // no tree nodes means no projects - don't have to do anything.

			// Reselects the node for the saved id while both select handlers are suppressed, so no
			// SelectedProjectChanged is raised.
			_projectInvalidating = true;
			TreeNode selectedNode = TreeViewSearcher.FindById(projectsTree, _currentUser.Settings.UserView.SelectedProjectId);
			if(selectedNode != null) {
				projectsTree.SelectedNode = selectedNode;
			}
			_projectInvalidating = false;
		}

		/// <summary>
		/// Opens the add dialog with the selected project as the default parent, except for the
		/// root. On OK the new project becomes the selection and is marked as not a favorite, then
		/// the data reloads and the host is notified.
		/// </summary>
		public void AddProject()
		{
			int selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(_currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.AddProjects) == false) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			using(var f = new OnTimeWinControls.AddEditProjectForm()) {
				if(selectedProjectId != 0) {
					f.DefaultParentId = selectedProjectId;
				}
				if(f.ShowDialog() != DialogResult.OK) { return; }

				_currentUser.Settings.UserView.SelectedProjectId = f.ProjectIdForEdit;
				_currentUser.Settings.UserView.SelectedProjectIsFavorite = false;
			}

			RefreshData();
			OnSelectedProjectChanged();
		}

		/// <summary>
		/// Requires a selected node and edit permission on the selected project. The data reloads
		/// only when the dialog returns OK.
		/// </summary>
		public void EditSelectedProject()
		{
			if(projectsTree.SelectedNode == null) { return; }

			int selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(_currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.EditProjects) == false) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			using(var f = new OnTimeWinControls.AddEditProjectForm(selectedProjectId)) {
				if(f.ShowDialog() == DialogResult.OK) {
					RefreshData();
				}
			}
		}

		/// <summary>
		/// Deletes the selected project after checks for the root, permission, existence and
		/// children, then a confirmation. Delete returns, per lock type, the numbers of items it
		/// could not delete because they were locked. HandleLockedItemsAfterDelete reports those.
		/// </summary>
		public void DeleteSelectedProject()
		{
			var selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(selectedProjectId == 0) {
				return;
			}

			if(_currentUser.Permissions.HasProjectFeatureAccess(selectedProjectId, SecuredProjectFeatures.DeleteProjects) == false) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			Project project = _projects.GetByProjectId(selectedProjectId);
			if(project == null) { return; }

			if(project.HasChildren) {
				MessageBox.Show(_rm.GetString("main_Error_InvalidActionDeleteProject"), _rm.GetString("main_Error_InvalidAction"));
				return;
			}

			// Button2 makes No the default answer, so pressing Enter does not delete.
			if(MessageBox.Show(string.Format(_rm.GetString("main_Message_ConfirmDeleteProject"), projectsTree.SelectedNode.Text), _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.No) { return; }

			Dictionary<LockTypes, List<string>> lockedItems = _projects.Delete(selectedProjectId, _currentUser, ApplicationCheck.LockSessionId, _gs.LockTimeout);

			HandleLockedItemsAfterDelete("projectTree_DeleteProjectLockMessage", lockedItems, project.ParentId);
		}

		/// <summary>
		/// Adds up the locked numbers across all types. When there are none, the selection moves to
		/// the parent, the data reloads and the host is notified. Otherwise each number becomes a
		/// line " - &lt;type name&gt; &lt;number&gt;", the lines are shown in the given message,
		/// and the host is notified without a reload. Wiki pages use a resource name and other
		/// types use the global item name.
		/// </summary>
		private void HandleLockedItemsAfterDelete(string deleteMessage, Dictionary<LockTypes, List<string>> lockedItemNumbers, int parentProjectId)
		{
			var deletedItemCount = 0;
			foreach(var itemNumbers in lockedItemNumbers.Values) {
				deletedItemCount += itemNumbers.Count;
			}

			if(deletedItemCount == 0) {
				_currentUser.Settings.UserView.SelectedProjectId = parentProjectId;
				RefreshData();
				OnSelectedProjectChanged();

				return;
			}

			// Initial capacity assumes roughly 25 characters per line.
			var sbBuilder = new StringBuilder(deletedItemCount * 25);

			foreach(var pair in lockedItemNumbers) {
				string itemNumberDisplay;
				if(pair.Key == LockTypes.WikiPage) {
					itemNumberDisplay = _rm.GetString("LockTypes.WikiPage");
				} else {
					itemNumberDisplay = _gs.GetItemReplacementString(Conversion.ToItemType(pair.Key), false);
				}

				foreach(var itemNumber in pair.Value) {
					sbBuilder.Append(" - ");
					sbBuilder.Append(itemNumberDisplay);
					sbBuilder.Append(' ');
					sbBuilder.AppendLine(itemNumber);
				}
			}
			MessageBox.Show(string.Format(_rm.GetString(deleteMessage), sbBuilder.ToString()), _rm.GetString("projectTree_DeleteProjectLockCaption"));
			OnSelectedProjectChanged();
		}

		/// <summary>
		/// Deletes the project with everything in it after a permission check and two
		/// confirmations: a general one, then a detailed warning built from the project's contents.
		/// The work runs on a worker thread started when the progress dialog is shown. Events are
		/// marshalled back with BeginInvoke. On success, a non-null locked-items dictionary is
		/// passed to HandleLockedItemsAfterDelete, which also reloads when nothing was locked.
		/// </summary>
		public void DeleteSelectedProjectAndContents()
		{
			var selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(projectsTree.SelectedNode == null || selectedProjectId == 0) { return; }

			Project project = _projects.GetByProjectId(selectedProjectId);
			if(selectedProjectId != 0 && project == null) {
				MessageBox.Show(_rm.GetString("projectTree_ProjectDoesNotExist"), _rm.GetString("projectTree_ProjectDoesNotExistHeader"), MessageBoxButtons.OK);
				RefreshData(true);
				return;
			}

			if(!CanDeleteAll(selectedProjectId)) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			string msg = string.Format(_rm.GetString("main_Message_ConfirmDeleteProjectAndContents"), projectsTree.SelectedNode.Text);
			if(MessageBox.Show(msg, _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) { return; }

			msg = GetDetailedDeleteWarningString(selectedProjectId);
			if(MessageBox.Show(msg, _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) { return; }

			using(var progressForm = new ProgressForm(string.Empty, _rm.GetString("deletingProgress"))) {
				progressForm.DelayClose = true;
				progressForm.SetProgressBarStyle(ProgressBarStyle.Marquee);

				var deleteAllHandler = new ProjectDeleteAllHandler(selectedProjectId, _currentUser, ApplicationCheck.LockSessionId, _gs.LockTimeout);
				var progress = new EventHandler<ProgressHandlerEventArgs>((sender, ea) => { progressForm.UpdateProgress(ea.Message, 1); });
				// Progress and Finished arrive on the worker thread. BeginInvoke moves both to the
				// UI thread before the form is touched.
				deleteAllHandler.Progress += (sender, ea) => BeginInvoke(progress, sender, ea);
				var finished = new EventHandler<ProjectDeleteAllFinishedEventArgs>((sender, ea) => {
									progressForm.DelayClose = false;
									progressForm.Close();

									if(ea.Exception != null) {
										ExceptionManager.Publish(ea.Exception);
										MessageBox.Show(_rm.GetString("deleteFailed"), _rm.GetString("error"));
									} else {
										if(ea.LockedItemsDictionary != null) {
											HandleLockedItemsAfterDelete("projectTree_DeleteProjectAllLockMessage", ea.LockedItemsDictionary, project.ParentId);
										}
									}
								});

				deleteAllHandler.Finished += (sender, ea) => BeginInvoke(finished, sender, ea);

				var t = new System.Threading.Thread(deleteAllHandler.DeleteProjectAndContents);
				progressForm.Shown += (a, b) => t.Start();
				progressForm.ShowDialog();
			}
		}

		private string GetDetailedDeleteWarningString(int projectId)
		{
			return ProjectDeleteAllHandler.GetDeleteProjectAndContentsWarningString(_rm, _gs, projectId);
		}

		/// <summary>
		/// Plain copy placed beside the original. DetailCopySelectedProject below does the same
		/// with the options dialog.
		/// </summary>
		public void CopySelectedProject()
		{
			CopySelectedProject(null, false);
		}

		public void DetailCopySelectedProject()
		{
			CopySelectedProject(null, true);
		}

		/// <summary>
		/// Requires any one of three source-control permissions. The form gets the project's Name
		/// and Path from the loaded table, or the all-projects label for the root.
		/// ScmSettingsChanged is raised only when the form returns OK.
		/// </summary>
		public void ManageScm()
		{
			var projectId = _currentUser.Settings.UserView.SelectedProjectId;
			if(_currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.ViewFeatureChangeSets) == false
			   && _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.ViewTaskChangeSets) == false
			   && _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.ManageScmRepositories) == false) {
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return;
			}

			using(var form = new OnTimeWinControls.ManageSourceControlForm()) {
				form.ProjectId = projectId;
				form.ProjectName = string.Empty;
				form.ProjectPath = string.Empty;
				form.UserId = _currentUser.UserId;

				if(projectId > 0) {
					// The filter is built from an int, so only digits enter the expression. A
					// match count other than one leaves name and path empty.
					DataRow[] rs = _projectsData.Tables[0].Select("ProjectId=" + projectId);
					if(rs.Length == 1) {
						form.ProjectName = rs[0]["Name"].ToString();
						form.ProjectPath = rs[0]["Path"].ToString();
					}
				} else {
					form.ProjectName = _rm.GetString("allProjects");
				}

				if(form.ShowDialog() != DialogResult.OK) { return; }
			}

			OnScmSettingsChanged();
		}

		/// <summary>
		/// Loads the first project field template when one exists, otherwise passes null. The
		/// DataSet is disposed before the form opens because the template was already built from
		/// its row. Custom fields are excluded from the layout by the filter below.
		/// </summary>
		public void ManageLayout()
		{
			using(var form = new OnTimeWinControls.FieldTemplateLayoutForm()) {
				FieldTemplate template = null;

				using(DataSet templates = new FieldTemplates().GetByItemType(FieldRecordTypes.Project)) {
					if(templates != null && templates.Tables.Count > 0 && templates.Tables[0].Rows.Count > 0) {
						template = FieldTemplate.FromDataRow(templates.Tables[0].Rows[0]);
					}
				}

				form.Template = template;
				form.ItemType = FieldRecordTypes.Project;
				form.ExcludeFieldsSql = "IsCustomField = 1";
				form.ShowDialog();
			}
		}
		#endregion

		#region Events

		#region Toolbar
		private void tbSearch_KeyPress(object sender, KeyPressEventArgs ea)
		{
			// Enter arrives as a carriage return. Marking it handled keeps the single-line box
			// from treating it as input.
			if(ea.KeyChar == '\r') {
				ea.Handled = true;
				FindProject();
			}
		}

		private void tsbSearch_Click(object sender, EventArgs ea)
		{
			FindProject();
		}

		private void tsbAddProject_Click(object sender, EventArgs ea)
		{
			AddProject();
		}

		private void tsbQuickAddProject_Click(object sender, EventArgs ea)
		{
			QuickAddProject();
		}

		private void tsbEditProject_Click(object sender, EventArgs ea)
		{
			EditSelectedProject();
		}

		private void deleteProjectMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedProject();
		}

		private void deleteProjectContextMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedProject();
		}

		private void deleteProjectAndContentsMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedProjectAndContents();
		}

		private void deleteProjectAndContentsContextMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedProjectAndContents();
		}

		private void tsbCopyProject_ButtonClick(object sender, EventArgs ea)
		{
			CopySelectedProject();
		}

		private void rescopyProjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CopySelectedProject();
		}

		private void rescopyProjectDetailedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DetailCopySelectedProject();
		}

		private void tsbRefreshProjects_Click(object sender, EventArgs ea)
		{
			RefreshData(true);
		}

		private void tsbManageCustomFields_Click(object sender, EventArgs e)
		{
			// Does nothing until the host sets ManageCustomFieldsDelegate.
			if(_manageCustomFieldsDelegate != null) {
				_manageCustomFieldsDelegate();
			}
		}

		private void tsbManageFieldLayout_Click(object sender, EventArgs e)
		{
			ManageLayout();
		}

		private void tsbExpandAll_Click(object sender, EventArgs e)
		{
			projectsTree.ExpandAll();
		}

		private void tsbCollapseAll_Click(object sender, EventArgs e)
		{
			// After collapsing everything, the first top node is reopened so its children stay
			// visible.
			projectsTree.CollapseAll();
			if(projectsTree.Nodes.Count > 0) {
				projectsTree.Nodes[0].Expand();
			}
		}

		/// <summary>
		/// Syncs the check marks from the settings each time the dropdown opens.
		/// </summary>
		private void viewOptionsDropDownButton_DropDownOpening(object sender, EventArgs e)
		{
			showInactiveProjectsMenuItem.Checked = _currentUser.Settings.InactiveProjectsVisible;
			showSubprojectItemsMenuItem.Checked = _currentUser.Settings.SubprojectItemsVisible;
		}

		private void showInactiveProjectsMenuItem_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already flipped Checked before Click runs, so the new value is
			// saved and persisted. A reload follows because the visible project set depends on it.
			_currentUser.Settings.InactiveProjectsVisible = showInactiveProjectsMenuItem.Checked;
			new Users().UpdateUserSettings(_currentUser);
			RefreshData();
			OnSelectedProjectChanged();
		}

		private void showSubprojectItemsMenuItem_Click(object sender, EventArgs e)
		{
			// This setting does not change the tree, so it is only persisted and the host is
			// notified.
			_currentUser.Settings.SubprojectItemsVisible = showSubprojectItemsMenuItem.Checked;
			new Users().UpdateUserSettings(_currentUser);
			OnSelectedProjectChanged();
		}

		private void showStartDateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeShownDatesOnTree(UserSettings.DatesShownOnTreeFlags.StartDate);
		}

		private void showDueDateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ChangeShownDatesOnTree(UserSettings.DatesShownOnTreeFlags.DueDate);
		}
		#endregion

		private void projectsTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs ea)
		{
			// Editing is refused for the root and without edit permission on the selected project.
			ea.CancelEdit = _currentUser.Settings.UserView.SelectedProjectId == 0 ||
			                !_currentUser.Permissions.HasProjectFeatureAccess(_currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.EditProjects);
		}

		private void projectsTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// Headings (tag -1) cannot be selected by the user, but refreshes and invalidation may
			// select them.
			if(_treeRefreshing || _projectInvalidating) { return; } // don't let refresh mess us up

			if(e.Node.Tag != null && (int) e.Node.Tag == -1) {
				e.Cancel = true;
			}
		}

		private void projectsTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs ea)
		{
			// Label is null when the text was not changed and empty when cleared. Both cancel, as
			// does a failed rename. On success the data is reloaded without a rebuild and the node
			// text is patched.
			ea.CancelEdit = string.IsNullOrEmpty(ea.Label) || !RenameSelectedProject(ea.Label);
			if(ea.CancelEdit == false) {
				RefreshData(false);
				RefreshNode((int) ea.Node.Tag, ea.Label);
			}
		}

		private void projectsTree_AfterSelect(object sender, TreeViewEventArgs ea)
		{
			if(_treeRefreshing || _projectInvalidating) { return; } // don't let refresh mess us up

			// A node without a tag counts as 0, the all-projects root.
			var selectedProjectId = (projectsTree.SelectedNode != null && projectsTree.SelectedNode.Tag != null) ? (int) projectsTree.SelectedNode.Tag : 0;
			if(selectedProjectId == -1) { // clicked on "favorited" or "all" node
				// Selecting the heading's first child fires AfterSelect again with a real id,
				// which then updates the settings.
				projectsTree.SelectedNode = projectsTree.SelectedNode.Nodes[0];
				return;
			}
			_currentUser.Settings.UserView.SelectedProjectId = selectedProjectId;
			_currentUser.Settings.UserView.SelectedProjectIsFavorite = projectsTree.IsSelectedNodeFavorite();
			OnSelectedProjectChanged();
		}

		private void projectsTree_AfterExpand(object sender, TreeViewEventArgs ea)
		{
			if(_treeRefreshing) { return; } // don't let refresh mess us up
			// Saves the collapsed list after each user expand. The refresh guard keeps
			// RefreshTree's ExpandAll from wiping it.
			_currentUser.Settings.UserView.ProjectsTreeCollapsedProjects = projectsTree.GetCollapsedNodes();
		}

		private void projectsTree_AfterCollapse(object sender, TreeViewEventArgs ea)
		{
			if(_treeRefreshing) { return; } // don't let refresh mess us up
			// Same as for expand. Each collapse stores the full current list.
			_currentUser.Settings.UserView.ProjectsTreeCollapsedProjects = projectsTree.GetCollapsedNodes();
		}

		private void projectsTree_ItemDrag(object sender, ItemDragEventArgs ea)
		{
			// Only real projects (id above 0) with edit permission can be dragged. The payload is
			// the Project object, which DragOver and DragDrop detect by its type name.
			var projectId = (int) ((TreeNode) ea.Item).Tag;
			if(projectId > 0 && _currentUser.Permissions.HasProjectFeatureAccess(projectId, SecuredProjectFeatures.EditProjects)) {
				Project dragObj = _projects.GetByProjectId(projectId);
				projectsTree.DoDragDrop(dragObj, DragDropEffects.Copy | DragDropEffects.Move);
			}
		}

		private void projectsTree_DragOver(object sender, DragEventArgs ea)
		{
			// Highlights the node under the cursor, except the selected node. The previous
			// highlight is cleared only when the node under the cursor changes.
			TreeNode targetNode = projectsTree.GetNodeAt(projectsTree.PointToClient(new Point(ea.X, ea.Y)));
			if(targetNode != _dropTarget) {
				ResetDropTarget();
				if(targetNode != projectsTree.SelectedNode) {
					_dropTarget = targetNode;
					if(_dropTarget != null) {
						_dropTarget.ForeColor = SystemColors.HighlightText;
						_dropTarget.BackColor = SystemColors.Highlight;
					}
				}
			}

			string[] formats = ea.Data.GetFormats(false);
			bool isItemsData = Array.IndexOf(formats, typeof(Dictionary<ItemTypes, int[]>).FullName) >= 0;
			bool isProjectData = Array.IndexOf(formats, typeof(Project).FullName) >= 0;
			// The key-state bits are 1 left, 2 right, 16 middle, 4 SHIFT, 8 CTRL and 32 ALT.
			// Example: left and right buttons give 3, and 3 & 0x13 = 3, not 1, so the drop is
			// refused.
			bool isFileData = Array.IndexOf(formats, "FileDrop") >= 0;

			// only the left mouse button may be down (left, right and middle button bits)
			if(targetNode == null || (UIUtils.GetDragKeyState(ea) & 0x13) != 1 || !isItemsData && !isProjectData && !isFileData) {
				ea.Effect = DragDropEffects.None;
				return;
			}

			// Example: left plus CTRL gives 9, and 9 & 0x2C = 8, so Copy. Left plus CTRL plus
			// SHIFT gives 13, and 13 & 0x2C = 12, so Move. Files always get Link.
			if(!isFileData) {
				// CTRL alone (of SHIFT, CTRL and ALT) copies, anything else moves
				ea.Effect = (UIUtils.GetDragKeyState(ea) & 0x2C) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
			} else {
				ea.Effect = DragDropEffects.Link;
			}

			int selectedProjectId = _currentUser.Settings.UserView.SelectedProjectId;
			int targetProjectId = (int) targetNode.Tag;
			bool denyDrop = true;
			if(isItemsData) {
				// Items need a real project target, and a move into the currently selected project
				// is refused.
				denyDrop = targetProjectId <= 0 || ea.Effect == DragDropEffects.Move && targetProjectId == selectedProjectId;
			} else if(isProjectData) {
				// A top-level node has no parent and counts as parent 0.
				int targetParentId = targetNode.Parent != null ? (int) targetNode.Parent.Tag : 0;
				// Copying a project is refused while the root is selected. Moving is refused onto
				// the selected project itself or onto its current parent.
				denyDrop = ea.Effect == DragDropEffects.Copy && selectedProjectId == 0 ||
				           ea.Effect == DragDropEffects.Move && (selectedProjectId == targetProjectId || selectedProjectId == targetParentId);
			} else if(isFileData) {
				// Files need a non-negative target and AddAttachments permission there.
				denyDrop = targetProjectId < 0 || !_currentUser.Permissions.HasProjectFeatureAccess(targetProjectId, SecuredProjectFeatures.AddAttachments);
			}

			if(denyDrop) {
				ea.Effect = DragDropEffects.None;
			}
		}

		private void projectsTree_DragLeave(object sender, EventArgs ea)
		{
			ResetDropTarget();
		}

		/// <summary>
		/// Clears the highlight, finds the node under the drop point again, and handles items, a
		/// project or files by the data format.
		/// </summary>
		private void projectsTree_DragDrop(object sender, DragEventArgs ea)
		{
			ResetDropTarget();
			TreeNode targetNode = projectsTree.GetNodeAt(projectsTree.PointToClient(new Point(ea.X, ea.Y)));
			if(targetNode == null) { return; }

			int project = (int) targetNode.Tag;
			string[] formats = ea.Data.GetFormats(false);
			bool isSubitemData = Array.IndexOf(formats, typeof(Dictionary<ItemTypes, int[]>).FullName) >= 0;
			bool isProjectData = Array.IndexOf(formats, typeof(Project).FullName) >= 0;
			bool isFileData = Array.IndexOf(formats, "FileDrop") >= 0;

			// Handled one item type at a time. A copy needs add permission on the target. A move
			// needs edit permission plus access to that type's ProjectId field. A failed check
			// shows a message and skips that type only.
			if(isSubitemData) {
				var itemsData = (Dictionary<ItemTypes, int[]>) ea.Data.GetData(typeof(Dictionary<ItemTypes, int[]>));
				var orphanedSubItems = "";

				foreach (ItemTypes itemType in itemsData.Keys) {
					var isMove = ea.Effect != DragDropEffects.Copy;
					var moveParents = false;
					var parentNumbers = "";
					var itemsToMove = new List<OnTimeItem>();
					var parentIds = new List<int>();
					var subItemIds = new List<int>();

					if(isMove == false) {
						if(_currentUser.Permissions.HasProjectFeatureAccess(project, UserSecurityCache.AddPermission(itemType)) == false) {
							MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
							continue;
						}
					} else {
						if(_currentUser.Permissions.HasProjectFeatureAccess(project, UserSecurityCache.EditPermission(itemType)) == false) {
							MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
							continue;
						}

						Field field = new Fields().GetByTableFieldName("ProjectId", Conversion.ToFieldRecordType(itemType));
						if(field == null || _currentUser.Permissions.HasFieldAccess(field.FieldId) == false) {
							MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
							continue;
						}
					}

					OnTimeItems items = OnTimeItems.GetOnTimeItems(itemType);
					foreach (int id in itemsData[itemType]) {
						OnTimeItem item = items.GetByItemId(id);
						if (item == null) { continue; }

						itemsToMove.Add(item);
						// Parents are listed for the confirmation as #id, or #number for
						// incidents. Subitems are collected so they can be matched to their
						// parents.
						switch (item.SubitemType) {
							case SubitemTypes.Parent:
								parentNumbers += "#" + (itemType != ItemTypes.Incident ? item.ItemId.ToString() : item.ItemNumber) + ", ";
								parentIds.Add(item.ItemId);
								break;
							case SubitemTypes.SubItem:
								subItemIds.Add(item.ItemId);
								break;
						}
					}

					// Subitems whose parent is also being dragged are removed from both lists
					// because they travel with the parent.
					foreach (int id in parentIds) {
						var parentItem = items.GetByItemId(id);
						if (parentItem != null) {
							foreach (OnTimeItem si in parentItem.GetSubItems(null)) {
								if (subItemIds.Contains(si.ItemId)) {
									subItemIds.Remove(si.ItemId);
									itemsToMove.Remove(si);
								}
							}
						}
					}

					// Subitems still left are not moved (the SubItem case below does nothing).
					// They are gathered as "#n, " entries for one message after all types.
					foreach (int id in subItemIds) {
						string subItemNumber;

						if (itemType == ItemTypes.Incident) {
							var subItem = items.GetByItemId(id);
							subItemNumber = subItem.ItemNumber;
						} else {
							subItemNumber = id.ToString();
						}

						orphanedSubItems += "#" + subItemNumber + ", ";
					}

					if (parentIds.Count > 0) {
						// Drops the trailing ", ", e.g. "#12, #15, " becomes "#12, #15". Parents
						// are moved only when the user answers Yes.
						parentNumbers = parentNumbers.Substring(0, parentNumbers.Length - 2);
						if (MessageBox.Show(
								"The following (" + itemType + ") parents: " + parentNumbers + " will be moved with their subitems to the new project. Would you like to proceed?",
								"Move Parents",
								MessageBoxButtons.YesNo) == DialogResult.Yes) {
							moveParents = true;
						}
					}

					ProjectWorkflowSettings settings = new ProjectWorkflowSettingsHandler().GetByProjectAndItemType(project, itemType);
					// The workflow is loaded only when the target's settings for this type name a
					// workflow id above 0.
					var workflow = settings != null && settings.WorkflowId > 0 ? new Workflows().GetEntireWorkflow(settings.WorkflowId) : null;

					// With several items, lock failures are collected and reported together. With
					// one item, a failure shows who holds the lock and ends the whole drop.
					bool multipleUpdate = itemsToMove.Count > 1;

					LockTypes lockType = Conversion.ToLockType(itemType);
					LockManager lockManager;
					List<string> lockFailedItems;

					// Locks are taken only for moves. A copy leaves the source item unchanged.
					if (isMove) {
						lockManager = new LockManager();
						lockFailedItems = new List<string>(itemsToMove.Count);
					} else {
						lockManager = null;
						lockFailedItems = null;
					}

					foreach (OnTimeItem item in itemsToMove) {
						int lockId;
						if (isMove) {
							string lockOwner;
							lockId = lockManager.AcquireLock(
								item.ItemId,
								lockType,
								_currentUser.UserId,
								UserTypes.User,
								ApplicationCheck.LockSessionId,
								_gs.LockTimeout,
								multipleUpdate,
								out lockOwner);

							if (lockId == 0) {
								if (multipleUpdate) {
									lockFailedItems.Add(itemType != ItemTypes.Incident ? item.ItemId.ToString() : ((Incident) item).IncidentNumber);
									continue;
								}

								string userInfo = string.IsNullOrEmpty(lockOwner)
									? _rm.GetString("lockManager_LockFailed_Message")
									: string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), lockOwner);
								MessageBox.Show(userInfo, _rm.GetString("lockManager_LockFailed_Header"));
								// Returning here skips any remaining item types and the
								// orphaned-subitem message.
								return;
							}
						} else {
							// if copying (CTRL+drag) bypass editing checks because we're not changing anything (project pointer) in item
							lockId = 0;
						}

						try {
							switch(item.SubitemType) {
								case SubitemTypes.Parent:
									if (moveParents) {
										// The copy flag is !isMove. The finally block releases the
										// lock even when the update throws.
										items.UpdateItemProject(item, project, settings, workflow, !isMove, null);
									}
									break;
								case SubitemTypes.SubItem:
									break;
								default:
									items.UpdateItemProject(item, project, settings, workflow, !isMove, null);
									break;
							}
						} catch(DataLayer.Exceptions.LockAcquisitionFailedException exc) {
							// A lock failure during the update is reported, and the loop continues
							// with the next item.
							MessageBox.Show(exc.Message, _rm.GetString("lockManager_LockFailed_Header"));
						} finally {
							if(lockId > 0) { lockManager.ReleaseLock(lockId); }
						}
					}

					if (lockFailedItems != null && lockFailedItems.Count > 0) {
						string lockFailedMessage = _rm.GetString("projectTree_MoveItemsLockFailedMessage");
						// Failed numbers follow the message separated by ", ". The capacity
						// assumes roughly 11 characters each.
						var sbLockFailedUpdate = new StringBuilder(lockFailedMessage, lockFailedItems.Count * 11 + lockFailedMessage.Length);
						var appendComma = false;

						foreach (var f in lockFailedItems) {
							if (appendComma == false) {
								appendComma = true;
							} else {
								sbLockFailedUpdate.Append(", ");
							}

							sbLockFailedUpdate.Append(f);
						}

						MessageBox.Show(sbLockFailedUpdate.ToString(), _rm.GetString("projectTree_MoveItemsLockFailedCaption"));
					}
					// Selecting the target fires AfterSelect, which makes it the selected project
					// and notifies the host.
					projectsTree.SelectedNode = targetNode;
				}

				if(orphanedSubItems != string.Empty) {
					orphanedSubItems = orphanedSubItems.Substring(0, orphanedSubItems.Length - 2);
					MessageBox.Show(
						_rm.GetString("move_subitems_error") + " " + orphanedSubItems,
						_rm.GetString("projectTree_MoveItemsLockFailedCaption"));
				}
			} else if(isProjectData) {
				// Tag -1 is a heading. Dropping a project there adds it as a favorite unless it
				// already is one.
				if(project == -1) {
					var dragProject = ea.Data.GetData(typeof(Project)) as Project;
					if(dragProject == null) { return; }

					var dataRow = _projectsData.Tables[0].Rows.Find(dragProject.ProjectId);
					if(dataRow == null || (int) dataRow["FavoriteId"] > 0) { return; }

					AddFavorite(dataRow, null);
					return;
				}

				switch (ea.Effect) {
					case DragDropEffects.Copy:
						// Copies the selected project under the target through the same path as
						// the copy commands.
						CopySelectedProject(project, false);
						break;
					case DragDropEffects.Move:
						// A move needs AddProjects on the new parent, and the user must confirm.
						if (!_currentUser.Permissions.HasProjectFeatureAccess(project, SecuredProjectFeatures.AddProjects)) {
							MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
							return;
						}

						Project dragProject1 = (Project) ea.Data.GetData(typeof(Project));
						if (MessageBox.Show(string.Format(_rm.GetString("main_Message_ConfirmProjectMoveMessage"), dragProject1.Name, targetNode.Text), _rm.GetString("main_Message_ConfirmProjectMove"), MessageBoxButtons.YesNo) != DialogResult.Yes) { return; }

						if(project > 0) {
							Project dragTarget1 = _projects.GetByProjectId(project);
							// Refuses the move when the dragged project's Path is a prefix of the
							// target's Path, which blocks moving a project under its own
							// descendant.
							if(!string.IsNullOrEmpty(dragProject1.Path) && dragTarget1.Path.StartsWith(dragProject1.Path)) {
								MessageBox.Show(_rm.GetString("addEditProjects_Error_SubprojectParent"), _rm.GetString("addEditProjects_Error_InvalidData"));
								return;
							}
						}
						// Saves the new parent, then moves the node by hand and reloads the data
						// without a rebuild so expansion is kept.
						dragProject1.ParentId = project;
						_projects.UpdateProject(dragProject1);

						TreeNode movedNode = TreeViewSearcher.FindById(projectsTree, dragProject1.ProjectId);
						if(movedNode != null) {
							projectsTree.BeginUpdate();
							movedNode.Remove();
							targetNode.Nodes.Add(movedNode);
							projectsTree.SelectedNode = movedNode;
							projectsTree.EndUpdate();
						}

						RefreshData(false);
						break;
				}
			} else if(isFileData) {
				// FileDrop data is an array of file paths, handed to the attachment form for the
				// target project.
				var files = (string[]) ea.Data.GetData("FileDrop");
				using(var attachmentForm = new OnTimeWinControls.AddEditAttachmentForm(project, AttachmentSourceTypes.Project)) {
					attachmentForm.StartPosition = FormStartPosition.CenterParent;
					attachmentForm.CurrentUser = _currentUser;
					attachmentForm.FileNames = files;
					attachmentForm.ShowDialog();
				}
				projectsTree.SelectedNode = targetNode;
			}
		}

		private void projectsTree_MouseDown(object sender, MouseEventArgs ea)
		{
			// A right-click selects the node under the cursor so the context menu acts on it.
			// Empty space and headings disable the menu. The favorites item reads Add or Remove
			// depending on the row's FavoriteId.
			if(ea.Button == MouseButtons.Right) {
				TreeNode nodeSelected = projectsTree.GetNodeAt(ea.X, ea.Y);
				if(nodeSelected == null || nodeSelected.Tag == null || (int) nodeSelected.Tag < 0) {
					contextMenu.Enabled = false;
					return;
				}

				contextMenu.Enabled = true;
				projectsTree.SelectedNode = nodeSelected;
				var dr = GetProjectFromNode(projectsTree.SelectedNode);
				if(dr != null) {
					miFavorites.Text = (int) dr["FavoriteId"] > 0 ? _rm.GetString("main_ContextMenu_RemoveFavorite") : _rm.GetString("main_ContextMenu_AddFavorite");
				}
			}
		}

		private void miFavorites_Click(object sender, System.EventArgs e)
		{
			DoFavorites();
		}

		private void miAddProject_Click(object sender, EventArgs ea)
		{
			AddProject();
		}

		private void miEditProject_Click(object sender, EventArgs ea)
		{
			EditSelectedProject();
		}

		private void miCopyProject_Click(object sender, EventArgs ea)
		{
			CopySelectedProject();
		}

		private void miDetailedCopyProject_Click(object sender, EventArgs e)
		{
			DetailCopySelectedProject();
		}

		private void miManageScm_Click(object sender, EventArgs ea)
		{
			ManageScm();
		}

		private void miRefresh_Click(object sender, EventArgs ea)
		{
			RefreshData(true);
		}
		#endregion

		#region Initialize Data
		/// <summary>
		/// Builds the child controls, menus and toolbars and attaches the event handlers used
		/// above. The constructor fills the tree's image list after this runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ToolStripSeparator separateManageScm;
			System.Windows.Forms.ToolStripSeparator separateRefresh;
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miFavorites = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.miAddProject = new System.Windows.Forms.ToolStripMenuItem();
			this.miEditProject = new System.Windows.Forms.ToolStripMenuItem();
			this.miDeleteProjectMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteProjectContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteProjectAndContentsContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.miCopyProjectMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.miCopyProject = new System.Windows.Forms.ToolStripMenuItem();
			this.miDetailedCopyProject = new System.Windows.Forms.ToolStripMenuItem();
			this.miManageScm = new System.Windows.Forms.ToolStripMenuItem();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteProjectAndContentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nodeImages = new System.Windows.Forms.ImageList(this.components);
			this.pnlSearch = new System.Windows.Forms.Panel();
			this.tsSearch = new Telrino.WinControls.AxoToolStrip();
			this.tsbSearch = new System.Windows.Forms.ToolStripButton();
			this.lblSearch = new System.Windows.Forms.Label();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.gbSearch = new System.Windows.Forms.GroupBox();
			this.projectsTree = new Telrino.WinControls.FavoritesTreeView();
			this.tsProjects = new Telrino.WinControls.AxoToolStrip();
			this.tsbAddProject = new System.Windows.Forms.ToolStripButton();
			this.tsbQuickAddProject = new System.Windows.Forms.ToolStripButton();
			this.tsbEditProject = new System.Windows.Forms.ToolStripButton();
			this.tsbDeleteProjectDropDown = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsbCopyProject = new System.Windows.Forms.ToolStripSplitButton();
			this.copyProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyProjectDetailedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbRefreshProjects = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbManageCustomFields = new System.Windows.Forms.ToolStripButton();
			this.tsbManageFieldLayout = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbExpandAll = new System.Windows.Forms.ToolStripButton();
			this.tsbCollapseAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.viewOptionsDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.showInactiveProjectsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showSubprojectItemsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showDatesOnTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showStartDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showDueDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			separateManageScm = new System.Windows.Forms.ToolStripSeparator();
			separateRefresh = new System.Windows.Forms.ToolStripSeparator();
			this.contextMenu.SuspendLayout();
			this.pnlSearch.SuspendLayout();
			this.tsSearch.SuspendLayout();
			this.gbSearch.SuspendLayout();
			this.tsProjects.SuspendLayout();
			this.SuspendLayout();
			//
			// separateManageScm
			//
			separateManageScm.Name = "sepManageScm";
			separateManageScm.Size = new System.Drawing.Size(315, 6);
			//
			// separateRefresh
			//
			separateRefresh.Name = "sepRefresh";
			separateRefresh.Size = new System.Drawing.Size(315, 6);
			//
			// contextMenu
			//
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miFavorites,
			this.toolStripSeparator4,
			this.miAddProject,
			this.miEditProject,
			this.miDeleteProjectMenu,
			this.miCopyProjectMenu,
			separateManageScm,
			this.miManageScm,
			separateRefresh,
			this.miRefresh});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(319, 176);
			//
			// miFavorites
			//
			this.miFavorites.Name = "miFavorites";
			this.miFavorites.Size = new System.Drawing.Size(318, 22);
			this.miFavorites.Text = "res_main_ContextMenu_AddFavorite";
			this.miFavorites.Click += new System.EventHandler(this.miFavorites_Click);
			//
			// toolStripSeparator4
			//
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(315, 6);
			//
			// miAddProject
			//
			this.miAddProject.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_add;
			this.miAddProject.Name = "miAddProject";
			this.miAddProject.Size = new System.Drawing.Size(318, 22);
			this.miAddProject.Text = "res_main_ContextMenu_Projects_New";
			this.miAddProject.Click += new System.EventHandler(this.miAddProject_Click);
			//
			// miEditProject
			//
			this.miEditProject.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_edit;
			this.miEditProject.Name = "miEditProject";
			this.miEditProject.Size = new System.Drawing.Size(318, 22);
			this.miEditProject.Text = "res_main_ContextMenu_Projects_Edit";
			this.miEditProject.Click += new System.EventHandler(this.miEditProject_Click);
			//
			// miDeleteProjectMenu
			//
			this.miDeleteProjectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.deleteProjectContextMenuItem,
			this.deleteProjectAndContentsContextMenuItem});
			this.miDeleteProjectMenu.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_delete;
			this.miDeleteProjectMenu.Name = "miDeleteProjectMenu";
			this.miDeleteProjectMenu.Size = new System.Drawing.Size(318, 22);
			this.miDeleteProjectMenu.Text = "res_main_ContextMenu_Projects_Delete";
			//
			// deleteProjectContextMenuItem
			//
			this.deleteProjectContextMenuItem.Name = "deleteProjectContextMenuItem";
			this.deleteProjectContextMenuItem.Size = new System.Drawing.Size(283, 22);
			this.deleteProjectContextMenuItem.Text = "res_main_ContextMenu_Projects_Delete";
			this.deleteProjectContextMenuItem.Click += new System.EventHandler(this.deleteProjectContextMenuItem_Click);
			//
			// deleteProjectAndContentsContextMenuItem
			//
			this.deleteProjectAndContentsContextMenuItem.Name = "deleteProjectAndContentsContextMenuItem";
			this.deleteProjectAndContentsContextMenuItem.Size = new System.Drawing.Size(283, 22);
			this.deleteProjectAndContentsContextMenuItem.Text = "res_deleteProjectAndContents";
			this.deleteProjectAndContentsContextMenuItem.Click += new System.EventHandler(this.deleteProjectAndContentsContextMenuItem_Click);
			//
			// miCopyProjectMenu
			//
			this.miCopyProjectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miCopyProject,
			this.miDetailedCopyProject});
			this.miCopyProjectMenu.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_into;
			this.miCopyProjectMenu.Name = "miCopyProjectMenu";
			this.miCopyProjectMenu.Size = new System.Drawing.Size(318, 22);
			this.miCopyProjectMenu.Text = "res_main_ContextMenu_Projects_Copy";
			//
			// miCopyProject
			//
			this.miCopyProject.Name = "miCopyProject";
			this.miCopyProject.Size = new System.Drawing.Size(321, 22);
			this.miCopyProject.Text = "res_main_ContextMenu_Projects_Copy";
			this.miCopyProject.Click += new System.EventHandler(this.miCopyProject_Click);
			//
			// miDetailedCopyProject
			//
			this.miDetailedCopyProject.Name = "miDetailedCopyProject";
			this.miDetailedCopyProject.Size = new System.Drawing.Size(321, 22);
			this.miDetailedCopyProject.Text = "res_main_ContextMenu_Projects_DetailedCopy";
			this.miDetailedCopyProject.Click += new System.EventHandler(this.miDetailedCopyProject_Click);
			//
			// miManageScm
			//
			this.miManageScm.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.text_code_colored;
			this.miManageScm.Name = "miManageScm";
			this.miManageScm.Size = new System.Drawing.Size(318, 22);
			this.miManageScm.Text = "res_main_ContextMenu_Projects_ManageSCM";
			this.miManageScm.Click += new System.EventHandler(this.miManageScm_Click);
			//
			// miRefresh
			//
			this.miRefresh.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_refresh;
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Size = new System.Drawing.Size(318, 22);
			this.miRefresh.Text = "res_toolTipRefreshProjects";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			//
			// deleteProjectMenuItem
			//
			this.deleteProjectMenuItem.Name = "deleteProjectMenuItem";
			this.deleteProjectMenuItem.Size = new System.Drawing.Size(283, 22);
			this.deleteProjectMenuItem.Text = "res_main_ContextMenu_Projects_Delete";
			this.deleteProjectMenuItem.Click += new System.EventHandler(this.deleteProjectMenuItem_Click);
			//
			// deleteProjectAndContentsMenuItem
			//
			this.deleteProjectAndContentsMenuItem.Name = "deleteProjectAndContentsMenuItem";
			this.deleteProjectAndContentsMenuItem.Size = new System.Drawing.Size(283, 22);
			this.deleteProjectAndContentsMenuItem.Text = "res_deleteProjectAndContents";
			this.deleteProjectAndContentsMenuItem.Click += new System.EventHandler(this.deleteProjectAndContentsMenuItem_Click);
			//
			// nodeImages
			//
			this.nodeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.nodeImages.ImageSize = new System.Drawing.Size(16, 16);
			this.nodeImages.TransparentColor = System.Drawing.Color.Transparent;
			//
			// pnlSearch
			//
			this.pnlSearch.Controls.Add(this.tsSearch);
			this.pnlSearch.Controls.Add(this.lblSearch);
			this.pnlSearch.Controls.Add(this.tbSearch);
			this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSearch.Location = new System.Drawing.Point(3, 16);
			this.pnlSearch.Name = "pnlSearch";
			this.pnlSearch.Size = new System.Drawing.Size(356, 26);
			this.pnlSearch.TabIndex = 0;
			//
			// tsSearch
			//
			this.tsSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tsSearch.Dock = System.Windows.Forms.DockStyle.None;
			this.tsSearch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbSearch});
			this.tsSearch.Location = new System.Drawing.Point(330, 3);
			this.tsSearch.Name = "tsSearch";
			this.tsSearch.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.tsSearch.Size = new System.Drawing.Size(26, 25);
			this.tsSearch.TabIndex = 2;
			//
			// tsbSearch
			//
			this.tsbSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbSearch.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.find;
			this.tsbSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbSearch.Name = "tsbSearch";
			this.tsbSearch.Size = new System.Drawing.Size(23, 22);
			this.tsbSearch.Text = "res_search";
			this.tsbSearch.Click += new System.EventHandler(this.tsbSearch_Click);
			//
			// lblSearch
			//
			this.lblSearch.AutoSize = true;
			this.lblSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSearch.Location = new System.Drawing.Point(3, 6);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(152, 13);
			this.lblSearch.TabIndex = 0;
			this.lblSearch.Text = "res_projectsTree_SearchLabel";
			//
			// tbSearch
			//
			this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSearch.Location = new System.Drawing.Point(161, 3);
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(166, 20);
			this.tbSearch.TabIndex = 1;
			this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
			//
			// gbSearch
			//
			this.gbSearch.AutoSize = true;
			this.gbSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.gbSearch.Controls.Add(this.pnlSearch);
			this.gbSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbSearch.Location = new System.Drawing.Point(0, 0);
			this.gbSearch.Name = "gbSearch";
			this.gbSearch.Size = new System.Drawing.Size(362, 45);
			this.gbSearch.TabIndex = 0;
			this.gbSearch.TabStop = false;
			this.gbSearch.Text = "res_projectsTree_SearchHeader";
			//
			// projectsTree
			//
			this.projectsTree.AllowDrop = true;
			this.projectsTree.ContextMenuStrip = this.contextMenu;
			this.projectsTree.DataTableSource = null;
			this.projectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectsTree.FavoriteImageIndex = 3;
			this.projectsTree.FavoritesNodeImageIndex = 5;
			this.projectsTree.FavoritesNodeText = "Favorites";
			this.projectsTree.HideSelection = false;
			this.projectsTree.HotTracking = true;
			this.projectsTree.ImageIndex = 0;
			this.projectsTree.ImageList = this.nodeImages;
			this.projectsTree.LabelEdit = true;
			this.projectsTree.Location = new System.Drawing.Point(0, 70);
			this.projectsTree.Name = "projectsTree";
			this.projectsTree.SelectedImageIndex = 0;
			this.projectsTree.ShowLines = false;
			this.projectsTree.Size = new System.Drawing.Size(362, 268);
			this.projectsTree.TabIndex = 2;
			this.projectsTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.projectsTree_BeforeLabelEdit);
			this.projectsTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.projectsTree_AfterLabelEdit);
			this.projectsTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.projectsTree_AfterCollapse);
			this.projectsTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.projectsTree_AfterExpand);
			this.projectsTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.projectsTree_ItemDrag);
			this.projectsTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.projectsTree_BeforeSelect);
			this.projectsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectsTree_AfterSelect);
			this.projectsTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.projectsTree_DragDrop);
			this.projectsTree.DragOver += new System.Windows.Forms.DragEventHandler(this.projectsTree_DragOver);
			this.projectsTree.DragLeave += new System.EventHandler(this.projectsTree_DragLeave);
			this.projectsTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.projectsTree_MouseDown);
			//
			// tsProjects
			//
			this.tsProjects.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsProjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbAddProject,
			this.tsbQuickAddProject,
			this.tsbEditProject,
			this.tsbDeleteProjectDropDown,
			this.tsbCopyProject,
			this.tsbRefreshProjects,
			this.toolStripSeparator1,
			this.tsbManageCustomFields,
			this.tsbManageFieldLayout,
			this.toolStripSeparator3,
			this.tsbExpandAll,
			this.tsbCollapseAll,
			this.toolStripSeparator2,
			this.viewOptionsDropDownButton});
			this.tsProjects.Location = new System.Drawing.Point(0, 45);
			this.tsProjects.Name = "tsProjects";
			this.tsProjects.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.tsProjects.Size = new System.Drawing.Size(362, 25);
			this.tsProjects.TabIndex = 1;
			//
			// tsbAddProject
			//
			this.tsbAddProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAddProject.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_add;
			this.tsbAddProject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbAddProject.Name = "tsbAddProject";
			this.tsbAddProject.Size = new System.Drawing.Size(23, 22);
			this.tsbAddProject.Text = "res_toolTipAddProject";
			this.tsbAddProject.Click += new System.EventHandler(this.tsbAddProject_Click);
			//
			// tsbQuickAddProject
			//
			this.tsbQuickAddProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbQuickAddProject.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.quickAddProject;
			this.tsbQuickAddProject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbQuickAddProject.Name = "tsbQuickAddProject";
			this.tsbQuickAddProject.Size = new System.Drawing.Size(23, 22);
			this.tsbQuickAddProject.Text = "res_toolTipQuickAddProject";
			this.tsbQuickAddProject.Click += new System.EventHandler(this.tsbQuickAddProject_Click);
			//
			// tsbEditProject
			//
			this.tsbEditProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbEditProject.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_edit;
			this.tsbEditProject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbEditProject.Name = "tsbEditProject";
			this.tsbEditProject.Size = new System.Drawing.Size(23, 22);
			this.tsbEditProject.Text = "res_toolTipEditProject";
			this.tsbEditProject.Click += new System.EventHandler(this.tsbEditProject_Click);
			//
			// tsbDeleteProjectDropDown
			//
			this.tsbDeleteProjectDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDeleteProjectDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.deleteProjectMenuItem,
			this.deleteProjectAndContentsMenuItem});
			this.tsbDeleteProjectDropDown.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_delete;
			this.tsbDeleteProjectDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbDeleteProjectDropDown.Name = "tsbDeleteProjectDropDown";
			this.tsbDeleteProjectDropDown.Size = new System.Drawing.Size(29, 22);
			this.tsbDeleteProjectDropDown.Text = "res_deleteProject";
			//
			// tsbCopyProject
			//
			this.tsbCopyProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbCopyProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.copyProjectMenuItem,
			this.copyProjectDetailedMenuItem});
			this.tsbCopyProject.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_into;
			this.tsbCopyProject.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCopyProject.Name = "tsbCopyProject";
			this.tsbCopyProject.Size = new System.Drawing.Size(32, 22);
			this.tsbCopyProject.Text = "res_copyProject";
			this.tsbCopyProject.ButtonClick += new System.EventHandler(this.tsbCopyProject_ButtonClick);
			//
			// copyProjectMenuItem
			//
			this.copyProjectMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.copyProjectMenuItem.Name = "copyProjectMenuItem";
			this.copyProjectMenuItem.Size = new System.Drawing.Size(200, 22);
			this.copyProjectMenuItem.Text = "res_copyProject";
			this.copyProjectMenuItem.Click += new System.EventHandler(this.rescopyProjectToolStripMenuItem_Click);
			//
			// copyProjectDetailedMenuItem
			//
			this.copyProjectDetailedMenuItem.Name = "copyProjectDetailedMenuItem";
			this.copyProjectDetailedMenuItem.Size = new System.Drawing.Size(200, 22);
			this.copyProjectDetailedMenuItem.Text = "res_copyProjectDetailed";
			this.copyProjectDetailedMenuItem.Click += new System.EventHandler(this.rescopyProjectDetailedToolStripMenuItem_Click);
			//
			// tsbRefreshProjects
			//
			this.tsbRefreshProjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefreshProjects.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.folder_refresh;
			this.tsbRefreshProjects.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbRefreshProjects.Name = "tsbRefreshProjects";
			this.tsbRefreshProjects.Size = new System.Drawing.Size(23, 22);
			this.tsbRefreshProjects.Text = "res_toolTipRefreshProjects";
			this.tsbRefreshProjects.Click += new System.EventHandler(this.tsbRefreshProjects_Click);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			//
			// tsbManageCustomFields
			//
			this.tsbManageCustomFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbManageCustomFields.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.column_add_after;
			this.tsbManageCustomFields.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbManageCustomFields.Name = "tsbManageCustomFields";
			this.tsbManageCustomFields.Size = new System.Drawing.Size(23, 22);
			this.tsbManageCustomFields.Text = "res_main_Menu_Projects_CustomFields";
			this.tsbManageCustomFields.Click += new System.EventHandler(this.tsbManageCustomFields_Click);
			//
			// tsbManageFieldLayout
			//
			this.tsbManageFieldLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbManageFieldLayout.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.table_sql_select;
			this.tsbManageFieldLayout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbManageFieldLayout.Name = "tsbManageFieldLayout";
			this.tsbManageFieldLayout.Size = new System.Drawing.Size(23, 22);
			this.tsbManageFieldLayout.Text = "res_main_Menu_Projects_FieldLayout";
			this.tsbManageFieldLayout.Click += new System.EventHandler(this.tsbManageFieldLayout_Click);
			//
			// toolStripSeparator3
			//
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			//
			// tsbExpandAll
			//
			this.tsbExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbExpandAll.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.navigate_down2;
			this.tsbExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbExpandAll.Name = "tsbExpandAll";
			this.tsbExpandAll.Size = new System.Drawing.Size(23, 22);
			this.tsbExpandAll.ToolTipText = "res_expandAll";
			this.tsbExpandAll.Click += new System.EventHandler(this.tsbExpandAll_Click);
			//
			// tsbCollapseAll
			//
			this.tsbCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbCollapseAll.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.navigate_up2;
			this.tsbCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCollapseAll.Name = "tsbCollapseAll";
			this.tsbCollapseAll.Size = new System.Drawing.Size(23, 22);
			this.tsbCollapseAll.ToolTipText = "res_collapseAll";
			this.tsbCollapseAll.Click += new System.EventHandler(this.tsbCollapseAll_Click);
			//
			// toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			//
			// viewOptionsDropDownButton
			//
			this.viewOptionsDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.viewOptionsDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.showInactiveProjectsMenuItem,
			this.showSubprojectItemsMenuItem,
			this.showDatesOnTreeToolStripMenuItem});
			this.viewOptionsDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.preferences;
			this.viewOptionsDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.viewOptionsDropDownButton.Name = "viewOptionsDropDownButton";
			this.viewOptionsDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.viewOptionsDropDownButton.Text = "res_menuItemUserOptions";
			this.viewOptionsDropDownButton.ToolTipText = "res_menuItemUserOptions";
			this.viewOptionsDropDownButton.DropDownOpening += new System.EventHandler(this.viewOptionsDropDownButton_DropDownOpening);
			//
			// showInactiveProjectsMenuItem
			//
			this.showInactiveProjectsMenuItem.CheckOnClick = true;
			this.showInactiveProjectsMenuItem.Name = "showInactiveProjectsMenuItem";
			this.showInactiveProjectsMenuItem.Size = new System.Drawing.Size(260, 22);
			this.showInactiveProjectsMenuItem.Text = "res_showInactiveProjects";
			this.showInactiveProjectsMenuItem.Click += new System.EventHandler(this.showInactiveProjectsMenuItem_Click);
			//
			// showSubprojectItemsMenuItem
			//
			this.showSubprojectItemsMenuItem.CheckOnClick = true;
			this.showSubprojectItemsMenuItem.Name = "showSubprojectItemsMenuItem";
			this.showSubprojectItemsMenuItem.Size = new System.Drawing.Size(260, 22);
			this.showSubprojectItemsMenuItem.Text = "res_showSubprojectItems";
			this.showSubprojectItemsMenuItem.Click += new System.EventHandler(this.showSubprojectItemsMenuItem_Click);
			//
			// showDatesOnTreeToolStripMenuItem
			//
			this.showDatesOnTreeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.showStartDateToolStripMenuItem,
			this.showDueDateToolStripMenuItem});
			this.showDatesOnTreeToolStripMenuItem.Name = "showDatesOnTreeToolStripMenuItem";
			this.showDatesOnTreeToolStripMenuItem.Size = new System.Drawing.Size(260, 22);
			this.showDatesOnTreeToolStripMenuItem.Text = "res_userOptions_ShowDatesOnTree";
			//
			// showStartDateToolStripMenuItem
			//
			this.showStartDateToolStripMenuItem.CheckOnClick = true;
			this.showStartDateToolStripMenuItem.Name = "showStartDateToolStripMenuItem";
			this.showStartDateToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.showStartDateToolStripMenuItem.Text = "res_userOptions_ShowStartDate";
			this.showStartDateToolStripMenuItem.Click += new System.EventHandler(this.showStartDateToolStripMenuItem_Click);
			//
			// showDueDateToolStripMenuItem
			//
			this.showDueDateToolStripMenuItem.CheckOnClick = true;
			this.showDueDateToolStripMenuItem.Name = "showDueDateToolStripMenuItem";
			this.showDueDateToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
			this.showDueDateToolStripMenuItem.Text = "res_userOptions_ShowDueDate";
			this.showDueDateToolStripMenuItem.Click += new System.EventHandler(this.showDueDateToolStripMenuItem_Click);
			//
			// ProjectsTreeControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.projectsTree);
			this.Controls.Add(this.tsProjects);
			this.Controls.Add(this.gbSearch);
			this.Name = "ProjectsTreeControl";
			this.Size = new System.Drawing.Size(362, 338);
			this.contextMenu.ResumeLayout(false);
			this.pnlSearch.ResumeLayout(false);
			this.pnlSearch.PerformLayout();
			this.tsSearch.ResumeLayout(false);
			this.tsSearch.PerformLayout();
			this.gbSearch.ResumeLayout(false);
			this.tsProjects.ResumeLayout(false);
			this.tsProjects.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
