/*
 * A WinForms user control that shows the current user's selected project in a header row and, when
 * the toolbar button is toggled, a chooser panel with a project tree combo box and a filter
 * checkbox. The current user is read from the AppDomain data slot "CurrentUser". Picks made by the
 * user are written back into that user's settings, and then SelectedProjectChanged or
 * FilterByProjectChanged is raised. OnLoad localizes the control, fills the combo when
 * ProjectsData is set, hides the chooser and syncs from settings. The _populatingProjects and
 * _initializing flags stop programmatic control changes from writing back to settings or raising
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using System.Drawing;
using System.Resources;
using System.Data;
using Telrino.Common.Utilities;
using Telrino.WinControls;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	public sealed class  ProjectSelectionControl : UserControl
	{
		#region Constructor & Init

		private IContainer components;
		private Panel pnlDisplaySelectedProject;
		private AxoToolStrip toolStrip;
		private Label lblDisplaySelectedProjectValue;
		private Label lblDisplaySelectedProject;
		private Panel pnlChooseSelectedProject;
		private CheckBox chkFilterByProjectSelection;
		private TreeViewComboBox cbProjects;
		private Label lblSelectedProject;
		private ToolStripButton tsbToggleProjectSelection;

		public ProjectSelectionControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Each access reads the object stored under "CurrentUser" in the current AppDomain, so a
		/// replaced user is seen without notifying this control.
		/// </summary>
		private static User _currentUser => (User)AppDomain.CurrentDomain.GetData("CurrentUser");


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		private static bool GetWindowDesignMode(Control control)
		{
			return false;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlDisplaySelectedProject = new Panel();
			this.toolStrip = new AxoToolStrip();
			this.tsbToggleProjectSelection = new ToolStripButton();
			this.lblDisplaySelectedProjectValue = new Label();
			this.lblDisplaySelectedProject = new Label();
			this.pnlChooseSelectedProject = new Panel();
			this.chkFilterByProjectSelection = new CheckBox();
			this.cbProjects = new TreeViewComboBox();
			this.lblSelectedProject = new Label();
			this.pnlDisplaySelectedProject.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.pnlChooseSelectedProject.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlDisplaySelectedProject
			// 
			this.pnlDisplaySelectedProject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlDisplaySelectedProject.Controls.Add(this.toolStrip);
			this.pnlDisplaySelectedProject.Controls.Add(this.lblDisplaySelectedProjectValue);
			this.pnlDisplaySelectedProject.Controls.Add(this.lblDisplaySelectedProject);
			this.pnlDisplaySelectedProject.Location = new Point(0, 0);
			this.pnlDisplaySelectedProject.Margin = new Padding(3, 3, 3, 0);
			this.pnlDisplaySelectedProject.Name = "pnlDisplaySelectedProject";
			this.pnlDisplaySelectedProject.Size = new Size(361, 23);
			this.pnlDisplaySelectedProject.TabIndex = 0;
			// 
			// toolStrip
			// 
			this.toolStrip.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.toolStrip.Dock = DockStyle.None;
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] { this.tsbToggleProjectSelection });
			this.toolStrip.Location = new Point(335, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.System;
			this.toolStrip.Size = new Size(26, 25);
			this.toolStrip.TabIndex = 2;
			// 
			// tsbToggleProjectSelection
			// 
			this.tsbToggleProjectSelection.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbToggleProjectSelection.Image = Resources.arrow_down_blue;
			this.tsbToggleProjectSelection.ImageTransparentColor = Color.Magenta;
			this.tsbToggleProjectSelection.Name = "tsbToggleProjectSelection";
			this.tsbToggleProjectSelection.Size = new Size(23, 22);
			this.tsbToggleProjectSelection.Text = "res_projectSelection_ShowProjectSelection";
			this.tsbToggleProjectSelection.Click += new EventHandler(this.tsbToggleProjectSelection_Click);
			// 
			// lblDisplaySelectedProjectValue
			// 
			this.lblDisplaySelectedProjectValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblDisplaySelectedProjectValue.FlatStyle = FlatStyle.System;
			this.lblDisplaySelectedProjectValue.Location = new Point(251, 5);
			this.lblDisplaySelectedProjectValue.Name = "lblDisplaySelectedProjectValue";
			this.lblDisplaySelectedProjectValue.Size = new Size(81, 13);
			this.lblDisplaySelectedProjectValue.TabIndex = 1;
			this.lblDisplaySelectedProjectValue.Text = "lblDisplaySelectedProjectName";
			// 
			// lblDisplaySelectedProject
			// 
			this.lblDisplaySelectedProject.AutoSize = true;
			this.lblDisplaySelectedProject.FlatStyle = FlatStyle.System;
			this.lblDisplaySelectedProject.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.lblDisplaySelectedProject.Location = new Point(3, 5);
			this.lblDisplaySelectedProject.Name = "lblDisplaySelectedProject";
			this.lblDisplaySelectedProject.Size = new Size(242, 13);
			this.lblDisplaySelectedProject.TabIndex = 0;
			this.lblDisplaySelectedProject.Text = "res_projectSelection_ProjectDisplayLabel";
			// 
			// pnlChooseSelectedProject
			// 
			this.pnlChooseSelectedProject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlChooseSelectedProject.Controls.Add(this.chkFilterByProjectSelection);
			this.pnlChooseSelectedProject.Controls.Add(this.cbProjects);
			this.pnlChooseSelectedProject.Controls.Add(this.lblSelectedProject);
			this.pnlChooseSelectedProject.Location = new Point(0, 23);
			this.pnlChooseSelectedProject.Margin = new Padding(3, 0, 3, 3);
			this.pnlChooseSelectedProject.Name = "pnlChooseSelectedProject";
			this.pnlChooseSelectedProject.Size = new Size(361, 51);
			this.pnlChooseSelectedProject.TabIndex = 1;
			this.pnlChooseSelectedProject.VisibleChanged += new EventHandler(this.pnlChooseSelectedProject_VisibleChanged);
			// 
			// chkFilterByProjectSelection
			// 
			this.chkFilterByProjectSelection.AutoSize = true;
			this.chkFilterByProjectSelection.FlatStyle = FlatStyle.System;
			this.chkFilterByProjectSelection.Location = new Point(6, 30);
			this.chkFilterByProjectSelection.Name = "chkFilterByProjectSelection";
			this.chkFilterByProjectSelection.Size = new Size(201, 18);
			this.chkFilterByProjectSelection.TabIndex = 2;
			this.chkFilterByProjectSelection.Text = "res_projectSelection_FilterByProject";
			this.chkFilterByProjectSelection.UseVisualStyleBackColor = true;
			this.chkFilterByProjectSelection.CheckStateChanged += new EventHandler(this.chkFilterByProjectSelection_CheckStateChanged);
			// 
			// cbProjects
			// 
			this.cbProjects.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.cbProjects.CleanupDataWhenDisposed = true;
			this.cbProjects.DataIdField = null;
			this.cbProjects.DataParentField = null;
			this.cbProjects.DataTableSource = null;
			this.cbProjects.DataTextField = null;
			this.cbProjects.DropDownHeight = 1;
			this.cbProjects.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbProjects.FlatStyle = FlatStyle.System;
			this.cbProjects.IntegralHeight = false;
			this.cbProjects.Location = new Point(193, 3);
			this.cbProjects.MaxDropDownItems = 20;
			this.cbProjects.MinDropDownItems = 0;
			this.cbProjects.Name = "cbProjects";
			this.cbProjects.RootItemText = null;
			this.cbProjects.ShowRootItem = false;
			this.cbProjects.Size = new Size(165, 21);
			this.cbProjects.TabIndex = 1;
			this.cbProjects.SelectedIndexChanged += new EventHandler(this.cbProjects_SelectedIndexChanged);
			// 
			// lblSelectedProject
			// 
			this.lblSelectedProject.AutoSize = true;
			this.lblSelectedProject.FlatStyle = FlatStyle.System;
			this.lblSelectedProject.Location = new Point(3, 6);
			this.lblSelectedProject.Name = "lblSelectedProject";
			this.lblSelectedProject.Size = new Size(184, 13);
			this.lblSelectedProject.TabIndex = 0;
			this.lblSelectedProject.Text = "res_projectSelection_ProjectListLabel";
			// 
			// ProjectSelectionControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pnlChooseSelectedProject);
			this.Controls.Add(this.pnlDisplaySelectedProject);
			this.Name = "ProjectSelectionControl";
			this.Size = new Size(361, 74);
			this.pnlDisplaySelectedProject.ResumeLayout(false);
			this.pnlDisplaySelectedProject.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.pnlChooseSelectedProject.ResumeLayout(false);
			this.pnlChooseSelectedProject.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		#region Properties

		private DataSet _projectsData;
		public DataSet ProjectsData
		{
			get { return _projectsData; }
			set
			{
				// The combo is refilled here only if it already holds items; otherwise the first
				// fill happens in OnLoad, provided data is set by then.
				_projectsData = value;
				if (cbProjects.Items.Count > 0)
				{
					PopulateProjects();
				}
			}
		}

		#endregion
		#region Control events

		public event EventHandler SelectedProjectChanged;
		/// <summary>
		/// The sender passed to handlers is the parent container, not this control, so a handler
		/// that casts sender gets the parent.
		/// </summary>
		private void OnSelectedProjectChanged( )
		{
			if( SelectedProjectChanged != null )
				SelectedProjectChanged( Parent, EventArgs.Empty );
		}

		public event EventHandler FilterByProjectChanged;
		private void OnFilterByProjectChanged( )
		{
			if( FilterByProjectChanged != null )
				FilterByProjectChanged( Parent, EventArgs.Empty );
		}

		#endregion
		#region Private Class

		/// <summary>
		/// Pairs a project id with its display name; ToString returns Name so list controls show
		/// the (possibly indented) name.
		/// </summary>
		private sealed class ProjectItem
		{

			public readonly int ProjectId;
			public readonly string Name;

			public ProjectItem(int projectId, string name)
			{
				ProjectId = projectId;
				Name = name;
			}

			public ProjectItem(DataRow row, string namePrefix)
			{
				if(row == null)
				{
					throw new ArgumentNullException();
				}
				// The row must hold an int in "ProjectId", or the unboxing cast throws. With
				// prefix "    " and Name "Web", Name becomes "    Web".
				ProjectId = (int)row["ProjectId"];
				Name = namePrefix + row["Name"];
			}

			public override string ToString()
			{
				return Name;
			}
		}

		#endregion
		#region Protected functions

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (GetWindowDesignMode(this))
			{
				return;
			}

			Localize();
			if (_projectsData != null)
			{
				PopulateProjects();
			}
			pnlChooseSelectedProject.Visible = false;
			InitFromUserSettings();

		}

		#endregion
		#region private functions

		private readonly ResourceManager _rm = Utils.GetResourceManager();

		private void Localize()
		{
			OnTimeApplication.LocalizeControl(this);
			OnTimeApplication.LocalizeMenuItems(toolStrip.Items);

			//realing project Name Value with label.
			int xoffset = lblDisplaySelectedProject.Left + lblDisplaySelectedProject.Width + lblDisplaySelectedProject.Margin.Right + lblDisplaySelectedProjectValue.Margin.Left;
			// The value label is moved to just after the bold caption plus both margins. With
			// default layout, 3 + 242 + 3 + 3 = 251 equals its designer Left, giving offset 0. If
			// localized text widens the caption to 260, offset is 18, and shrinking the width by
			// 18 keeps the right edge fixed.
			xoffset -= lblDisplaySelectedProjectValue.Left;

			lblDisplaySelectedProjectValue.Left += xoffset;
			lblDisplaySelectedProjectValue.Width -= xoffset;

			//realing project list with label
			xoffset = lblSelectedProject.Left + lblSelectedProject.Width + lblSelectedProject.Margin.Right + cbProjects.Margin.Left;

			// Same alignment for the combo: 3 + 184 + 3 + 3 = 193 matches its designer Left, and
			// the width shrinks by any offset so the anchored right edge stays put.
			xoffset -= cbProjects.Left;

			cbProjects.Left += xoffset;
			cbProjects.Width -= xoffset;
		}

		private void PopulateProjects()
		{
			// While set, SelectedIndexChanged raised by filling or selecting only updates the
			// label; it does not overwrite settings or raise SelectedProjectChanged.
			_populatingProjects = true;

			UIUtils.FillProjectFavoritesComboBox(cbProjects, _currentUser, _projectsData, true, _currentUser.Settings.UserView.SelectedProjectId);
			cbProjects.ToolStripTreeViewDropDown.IgnoreNodes.Add(-1);
			// The second argument is 0 when the saved project was picked from favorites and 1
			// otherwise, mirroring the root-index test in cbProjects_SelectedIndexChanged.
			cbProjects.SelectItemByValue(_currentUser.Settings.UserView.SelectedProjectId, _currentUser.Settings.UserView.SelectedProjectIsFavorite ? 0 : 1);
			lblDisplaySelectedProjectValue.Text = cbProjects.GetSelectedItemText();

			_populatingProjects = false;
		}

		private void PopulateChildProjects(List<ProjectItem> projects, int parentId, string indent)
		{
			// Recursion is depth-first: each level adds two spaces, so a root child "A" becomes "
			// A" and its child "B" becomes "    B". Children are sorted by Name, and inactive ones
			// are skipped unless the user shows them. Recursion stops where Select finds no child
			// rows.
			indent += "  ";

			var filter = "ParentId = " + parentId;
			if( !_currentUser.Settings.InactiveProjectsVisible )
				filter += " and IsActive = 1";

			var childRows = _projectsData.Tables[0].Select(filter, "Name");
			foreach( var child in childRows )
			{
				var item = new ProjectItem( child, indent );
				projects.Add(item);
				PopulateChildProjects( projects, item.ProjectId, indent );
			}
		}


		#endregion

		/// <summary>
		/// Updates this control to display the settings contained in the current user settings.
		/// </summary>
		public void InitFromUserSettings()
		{
			// Suppresses the CheckStateChanged handler, so loading the saved value is not written
			// back or reported as a change.
			_initializing = true;

			chkFilterByProjectSelection.Checked = _currentUser.Settings.FilterByProjectSelection;

			_initializing = false;

			InvalidateSelectedProject();
		}

		/// <summary>
		/// Updates this control to display the settings contained in the current user settings.
		/// </summary>
		public void InvalidateSelectedProject()
		{
			// Returns when the combo is still empty, for example before the first
			// PopulateProjects.
			if(cbProjects.Items.Count == 0)
			{
				return;
			}

			_populatingProjects = true;
			cbProjects.SelectItemByValue(_currentUser.Settings.UserView.SelectedProjectId, _currentUser.Settings.UserView.SelectedProjectIsFavorite ? 0 : 1);
			_populatingProjects = false;
		}

		#region Control events

		private void tsbToggleProjectSelection_Click( object sender, EventArgs ea )
		{
			pnlChooseSelectedProject.Visible = !pnlChooseSelectedProject.Visible;
		}

		private void pnlChooseSelectedProject_VisibleChanged(object sender, EventArgs ea)
		{
			if (_rm == null)
			{
				return;
			}
			// Shown: 23 + 51 = 74, the designer height; hidden: 23, only the header row.
			Height = pnlChooseSelectedProject.Visible ? pnlDisplaySelectedProject.Height + pnlChooseSelectedProject.Height : pnlDisplaySelectedProject.Height;
			tsbToggleProjectSelection.Image = pnlChooseSelectedProject.Visible ? Resources.arrow_up_blue : Resources.arrow_down_blue;
			tsbToggleProjectSelection.Text = _rm.GetString(pnlChooseSelectedProject.Visible ? "projectSelection_HideProjectSelection" : "projectSelection_ShowProjectSelection");
			tsbToggleProjectSelection.ToolTipText = tsbToggleProjectSelection.Text;
		}

		private bool _populatingProjects;
		private void cbProjects_SelectedIndexChanged(object sender, EventArgs ea)
		{
			// The label follows every selection change, including programmatic ones during
			// population.
			lblDisplaySelectedProjectValue.Text = cbProjects.GetSelectedItemText();

			if (!_populatingProjects)
			{
				_currentUser.Settings.UserView.SelectedProjectId = cbProjects.GetSelectedItemValue();
				// The favourites are the list's first top node.
				TreeNode node = cbProjects.ToolStripTreeViewDropDown.ToolStripTreeView.TreeView.SelectedNode;
				// The selection's root node decides favorite status: index 0 is the favorites
				// branch, and no selection counts as not favorite.
				while (node != null && node.Parent != null)
				{
					node = node.Parent;
				}
				_currentUser.Settings.UserView.SelectedProjectIsFavorite = node != null && node.Index == 0;
				OnSelectedProjectChanged();
			}
		}

		private bool _initializing;
		private void chkFilterByProjectSelection_CheckStateChanged(object sender, EventArgs ea)
		{
			if (_initializing)
			{
				return;
			}
			// Settings are updated before the event is raised, so handlers read the new value.
			_currentUser.Settings.FilterByProjectSelection = chkFilterByProjectSelection.Checked;
			OnFilterByProjectChanged();
		}

		#endregion
	}
}
