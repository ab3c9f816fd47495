/*
 * A Windows Forms control that lists users in a tree, under an "all users" root, below a project
 * selection control whose data and events it passes straight through. RefreshData rebuilds the
 * tree from the rows that Users.GetUsersTree returns for the saved filter. Selecting a node or
 * applying a filter writes to the current user's settings, which are read from app-domain data. It
 * then raises SelectedUserChanged or UsersTreeFilterChanged. OnLoad only fills the image list and
 * the settings, so callers must call RefreshData before the tree shows anything.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
    /// <summary>
    /// The users tree tab: the users under their security roles, those whose name or e-mail holds
    /// the filter, under the project selection bar. The selected user and the filter live in the
    /// current user's settings (UserView.SelectedUserId, UsersTreeFilter); choosing a role or the
    /// root selects no user (0).
    /// </summary>
    public sealed class UsersTreeControl : UserControl
    {
        /// <summary>
        /// The name of each value is stored in TreeNode.Name, and AfterSelect compares it to tell
        /// user nodes from role nodes.
        /// </summary>
        private enum NodeType
        {
            Role, User
        }

        private IContainer components;
        private ProjectSelectionControl projectSelectionControl;
        private Panel pnlFilter;
        private Label lblFilter;
        private TextBox tbFilter;
        private AxoToolStrip tsFilter;
        private ToolStripButton tsbFilter;
        private ToolStripButton tsbClearFilter;
        private AxoToolStrip tsUsers;
        private ToolStripButton tsbManageUsers;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbExpandAll;
        private ToolStripButton tsbCollapseAll;
        private TreeView usersTree;
        private ImageList nodeImages;

        private readonly ResourceManager _rm = Utils.GetResourceManager();
        /// <summary>
        /// True while the tree is rebuilt, so selecting the saved node in code is no user's
        /// choice.
        /// </summary>
        private bool _treeRefreshing;
        /// <summary>
        /// Set only at the end of OnLoad when a current user exists. RefreshData checks it, so an
        /// unselect during a rebuild before load raises no event.
        /// </summary>
        private bool _loaded;

        public UsersTreeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read anew on every call. OnLoad bails out when it is null, but the other methods
        /// dereference it without a check.
        /// </summary>
        private static User _currentUser
        {
            get { return (User)AppDomain.CurrentDomain.GetData("CurrentUser"); }
        }

        #region Properties and events

        public bool Loaded
        {
            get { return _loaded; }
        }

        public DataSet ProjectsData
        {
            get { return projectSelectionControl.ProjectsData; }
            set { projectSelectionControl.ProjectsData = value; }
        }

        /// <summary>
        /// Handlers are attached to the inner project selection control's event and are not stored
        /// here.
        /// </summary>
        public event EventHandler SelectedProjectChanged
        {
            add { projectSelectionControl.SelectedProjectChanged += value; }
            remove { projectSelectionControl.SelectedProjectChanged -= value; }
        }

        public event EventHandler FilterByProjectChanged
        {
            add { projectSelectionControl.FilterByProjectChanged += value; }
            remove { projectSelectionControl.FilterByProjectChanged -= value; }
        }

        public event EventHandler UsersTreeFilterChanged;
        public event EventHandler SelectedUserChanged;

        /// <summary>
        /// The handler arrives as a parameter, so the null check and the call use the same
        /// delegate. The sender is always this control.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Public Client API

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer, or with no user set, nothing is initialised and Loaded stays false.
            if (DesignMode || _currentUser == null)
            {
                return;
            }
            // The order follows NodeType, whose value is the image index.
            nodeImages.Images.Add(Resources.users2);
            nodeImages.Images.Add(Resources.businessman);
            Utils.LocalizeControls(this, _rm, "res_");
            InitFromUserSettings();
            _loaded = true;
        }

        /// <summary>
        /// Puts the saved filter into the text box without rebuilding the tree, and enables the
        /// manage button from the user's permissions.
        /// </summary>
        public void InitFromUserSettings()
        {
            tbFilter.Text = _currentUser.Settings.UserView.UsersTreeFilter;
            tsbManageUsers.Enabled = _currentUser.Permissions.HasManageUsersAccess();
            projectSelectionControl.InitFromUserSettings();
        }

        public void InvalidateSelectedProject()
        {
            projectSelectionControl.InvalidateSelectedProject();
        }

        /// <summary>
        /// Builds the tree again with the saved filter and selects the saved user; a user no
        /// longer shown is unselected, and the lists are told once the tree has loaded.
        /// </summary>
        public void RefreshData()
        {
            // The flag is set before the nodes are cleared, so any AfterSelect raised by clearing
            // or by assigning SelectedNode cannot overwrite the saved id. The finally block resets
            // it even if loading throws.
            int selectedUserId = _currentUser.Settings.UserView.SelectedUserId;
            _treeRefreshing = true;
            usersTree.BeginUpdate();
            try
            {
                usersTree.Nodes.Clear();
                // The root is a Role node with id 0, so selecting it makes AfterSelect save 0.
                TreeNode root = CreateTreeNode(NodeType.Role, 0, _rm.GetString("usersTree_AllUsers"));
                usersTree.Nodes.Add(root);
                TreeNode selected = root;
                TreeNode roleNode = null;
                using (DataSet ds = new Users().GetUsersTree(_currentUser.Settings.UserView.UsersTreeFilter))
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        int roleId = (int)row["SecurityRoleId"];
                        // A new role node starts whenever SecurityRoleId differs from the previous
                        // row's, so rows must arrive grouped by role. Role ids 1,1,2,1 would give
                        // three role nodes: 1, 2 and 1 again.
                        if (roleNode == null || (int)roleNode.Tag != roleId)
                        {
                            roleNode = CreateTreeNode(NodeType.Role, roleId, row["RoleName"].ToString());
                            root.Nodes.Add(roleNode);
                        }
                        int userId = (int)row["UserId"];
                        TreeNode userNode = CreateTreeNode(NodeType.User, userId, string.Format("{0}, {1}", row["LastName"], row["FirstName"]));
                        userNode.ToolTipText = row["Email"].ToString();
                        roleNode.Nodes.Add(userNode);
                        // If the saved user shows up under more than one role, the last matching
                        // node wins.
                        if (userId == selectedUserId)
                        {
                            selected = userNode;
                        }
                    }
                }
                root.ExpandAll();
                usersTree.SelectedNode = selected;
                // The saved user was not found, for example filtered out. Saved id 42 becomes 0,
                // and listeners hear of it once the control has loaded.
                if (selected == root && selectedUserId != 0)
                {
                    _currentUser.Settings.UserView.SelectedUserId = 0;
                    if (_loaded)
                    {
                        Raise(SelectedUserChanged);
                    }
                }
            }
            finally
            {
                usersTree.EndUpdate();
                _treeRefreshing = false;
            }
        }

        #endregion

        /// <summary>
        /// Tag holds the id as a boxed int, which RefreshData and AfterSelect cast back.
        /// </summary>
        private TreeNode CreateTreeNode(NodeType nodeType, int id, string text)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = id;
            node.Name = nodeType.ToString();
            node.ImageIndex = (int)nodeType;
            node.SelectedImageIndex = node.ImageIndex;
            return node;
        }

        /// <summary>
        /// Stores the filter typed and shows the users it leaves.
        /// </summary>
        private void ApplyFilter(string filter)
        {
            // The trimmed text is written back to the box. If it equals the saved filter, nothing
            // is rebuilt or raised.
            tbFilter.Text = filter;
            if (filter == _currentUser.Settings.UserView.UsersTreeFilter)
            {
                return;
            }
            _currentUser.Settings.UserView.UsersTreeFilter = filter;
            // The rebuild runs before the event, so listeners see the new tree and any selection
            // it reset.
            RefreshData();
            Raise(UsersTreeFilterChanged);
        }

        #region Control Event Handlers

        private void usersTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Ignores selections that RefreshData makes in code.
            if (_treeRefreshing)
            {
                return;
            }
            // Role and root nodes map to 0. Reselecting the current user raises nothing.
            int userId = e.Node.Name == NodeType.User.ToString() ? (int)e.Node.Tag : 0;
            if (userId == _currentUser.Settings.UserView.SelectedUserId)
            {
                return;
            }
            _currentUser.Settings.UserView.SelectedUserId = userId;
            Raise(SelectedUserChanged);
        }

        private void tbFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the filter. Handled stops the key from being processed further by the
            // text box.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                ApplyFilter(tbFilter.Text.Trim());
            }
        }

        private void tsbFilter_Click(object sender, EventArgs e)
        {
            ApplyFilter(tbFilter.Text.Trim());
        }

        private void tsbClearFilter_Click(object sender, EventArgs e)
        {
            ApplyFilter(string.Empty);
        }

        private void tsbManageUsers_Click(object sender, EventArgs e)
        {
            // The tree is rebuilt only when ManageUsers returns true.
            if (ManagementConsole.ManageUsers())
            {
                RefreshData();
            }
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        private void tsbExpandAll_Click(object sender, EventArgs e)
        {
            usersTree.ExpandAll();
        }

        private void tsbCollapseAll_Click(object sender, EventArgs e)
        {
            usersTree.CollapseAll();
        }

        #endregion

        /// <summary>
        /// components owns the node image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The controls are added with the filled tree first and the project selection control
        /// last, because docking lays out the last added control first. This stacks the project
        /// bar, the filter panel and the toolbar from the top, and the tree takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            projectSelectionControl = new ProjectSelectionControl();
            pnlFilter = new Panel();
            lblFilter = new Label();
            tbFilter = new TextBox();
            tsFilter = new AxoToolStrip();
            tsbFilter = new ToolStripButton();
            tsbClearFilter = new ToolStripButton();
            tsUsers = new AxoToolStrip();
            tsbManageUsers = new ToolStripButton();
            tsbRefresh = new ToolStripButton();
            tsbExpandAll = new ToolStripButton();
            tsbCollapseAll = new ToolStripButton();
            usersTree = new TreeView();
            nodeImages = new ImageList(components);
            pnlFilter.SuspendLayout();
            tsFilter.SuspendLayout();
            tsUsers.SuspendLayout();
            SuspendLayout();
            // 
            // projectSelectionControl
            // 
            projectSelectionControl.Dock = DockStyle.Top;
            projectSelectionControl.Name = "projectSelectionControl";
            projectSelectionControl.ProjectsData = null;
            projectSelectionControl.Size = new Size(338, 74);
            projectSelectionControl.TabIndex = 0;
            // 
            // pnlFilter
            // 
            pnlFilter.Controls.Add(tbFilter);
            pnlFilter.Controls.Add(lblFilter);
            pnlFilter.Controls.Add(tsFilter);
            pnlFilter.Dock = DockStyle.Top;
            pnlFilter.Name = "pnlFilter";
            pnlFilter.Size = new Size(338, 26);
            pnlFilter.TabIndex = 1;
            lblFilter.AutoSize = true;
            lblFilter.Dock = DockStyle.Left;
            lblFilter.Name = "lblFilter";
            lblFilter.Padding = new Padding(3, 6, 0, 0);
            lblFilter.Text = "res_usersTree_FilterLabel";
            tbFilter.Dock = DockStyle.Fill;
            tbFilter.Name = "tbFilter";
            tbFilter.TabIndex = 0;
            tbFilter.KeyPress += tbFilter_KeyPress;
            tsFilter.Dock = DockStyle.Right;
            tsFilter.GripStyle = ToolStripGripStyle.Hidden;
            tsFilter.Items.AddRange(new ToolStripItem[] { tsbFilter, tsbClearFilter });
            tsFilter.Name = "tsFilter";
            tsFilter.TabIndex = 1;
            tsbFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFilter.Image = Resources.find;
            tsbFilter.Name = "tsbFilter";
            tsbFilter.Text = "res_usersTree_ApplyFilter";
            tsbFilter.Click += tsbFilter_Click;
            tsbClearFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbClearFilter.Image = Resources.find_clear;
            tsbClearFilter.Name = "tsbClearFilter";
            tsbClearFilter.Text = "res_usersTree_ClearFilter";
            tsbClearFilter.Click += tsbClearFilter_Click;
            // 
            // tsUsers
            // 
            tsUsers.GripStyle = ToolStripGripStyle.Hidden;
            tsUsers.Items.AddRange(new ToolStripItem[] { tsbManageUsers, tsbRefresh, tsbExpandAll, tsbCollapseAll });
            tsUsers.Name = "tsUsers";
            tsUsers.RenderMode = ToolStripRenderMode.Professional;
            tsUsers.TabIndex = 2;
            tsbManageUsers.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbManageUsers.Image = Resources.users_into;
            tsbManageUsers.Name = "tsbManageUsers";
            tsbManageUsers.Text = "res_usersTree_ManageUsers";
            tsbManageUsers.Click += tsbManageUsers_Click;
            tsbRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbRefresh.Image = Resources.folder_refresh;
            tsbRefresh.Name = "tsbRefresh";
            tsbRefresh.Text = "res_customersControl_RefreshTooltip";
            tsbRefresh.Click += tsbRefresh_Click;
            tsbExpandAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbExpandAll.Image = Resources.navigate_down2;
            tsbExpandAll.Name = "tsbExpandAll";
            tsbExpandAll.Text = "res_expandAll";
            tsbExpandAll.Click += tsbExpandAll_Click;
            tsbCollapseAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbCollapseAll.Image = Resources.navigate_up2;
            tsbCollapseAll.Name = "tsbCollapseAll";
            tsbCollapseAll.Text = "res_collapseAll";
            tsbCollapseAll.Click += tsbCollapseAll_Click;
            // 
            // usersTree
            // 
            usersTree.Dock = DockStyle.Fill;
            usersTree.HideSelection = false;
            usersTree.ImageList = nodeImages;
            usersTree.Name = "usersTree";
            usersTree.ShowNodeToolTips = true;
            usersTree.TabIndex = 3;
            usersTree.AfterSelect += usersTree_AfterSelect;
            // 
            // UsersTreeControl
            // 
            Controls.Add(usersTree);
            Controls.Add(tsUsers);
            Controls.Add(pnlFilter);
            Controls.Add(projectSelectionControl);
            Name = "UsersTreeControl";
            Size = new Size(338, 500);
            pnlFilter.ResumeLayout(false);
            pnlFilter.PerformLayout();
            tsFilter.ResumeLayout(false);
            tsFilter.PerformLayout();
            tsUsers.ResumeLayout(false);
            tsUsers.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
