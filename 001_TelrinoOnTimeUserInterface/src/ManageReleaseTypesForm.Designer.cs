using System.Windows.Forms;
using System.Drawing;
using Telrino.OnTime.UserInterface.Properties;
namespace Telrino.OnTime.UserInterface {
	partial class ManageReleaseTypesForm {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
				Telrino.Common.Utilities.Utils.ClearImageList(imageList);
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private Button closeButton;
		private ListView releaseTypesListView;
		private ColumnHeader nameColumnHeader;
		private ToolStrip toolStrip;
		private ImageList imageList;
		private ToolStripButton editToolStripButton;
		private OpenFileDialog openFileDialog;
		private ToolStripDropDownButton setImageToolStripDropDownButton;
		private ToolStripMenuItem builtInIconsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem selectIconToolStripMenuItem;
		private ToolStrip toolStrip1;
		private ToolStripButton editStatusButton;
		private ListView releaseStatusTypesListView;
		private ColumnHeader statusColumnName;
		private ToolStripButton addButton;
		private ToolStripButton deleteButton;
		private ToolStripButton upButton;
		private ToolStripButton downButton;
		private GroupBox releaseTypesGroupBox;
		private GroupBox releaseStatusTypesGroupBox;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel buttonsPanel;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageReleaseTypesForm));
			this.closeButton = new System.Windows.Forms.Button();
			this.releaseTypesListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.editToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.setImageToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.builtInIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.selectIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.addButton = new System.Windows.Forms.ToolStripButton();
			this.editStatusButton = new System.Windows.Forms.ToolStripButton();
			this.deleteButton = new System.Windows.Forms.ToolStripButton();
			this.upButton = new System.Windows.Forms.ToolStripButton();
			this.downButton = new System.Windows.Forms.ToolStripButton();
			this.releaseStatusTypesListView = new System.Windows.Forms.ListView();
			this.statusColumnName = new System.Windows.Forms.ColumnHeader();
			this.releaseTypesGroupBox = new System.Windows.Forms.GroupBox();
			this.releaseStatusTypesGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.toolStrip.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.releaseTypesGroupBox.SuspendLayout();
			this.releaseStatusTypesGroupBox.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.AutoSize = true;
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(245, 3);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(93, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "res_closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// releaseTypesListView
			// 
			this.releaseTypesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader});
			this.releaseTypesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.releaseTypesListView.FullRowSelect = true;
			this.releaseTypesListView.GridLines = true;
			this.releaseTypesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.releaseTypesListView.HideSelection = false;
			this.releaseTypesListView.LabelEdit = true;
			this.releaseTypesListView.Location = new System.Drawing.Point(3, 41);
			this.releaseTypesListView.MultiSelect = false;
			this.releaseTypesListView.Name = "releaseTypesListView";
			this.releaseTypesListView.Size = new System.Drawing.Size(335, 92);
			this.releaseTypesListView.SmallImageList = this.imageList;
			this.releaseTypesListView.TabIndex = 1;
			this.releaseTypesListView.UseCompatibleStateImageBehavior = false;
			this.releaseTypesListView.View = System.Windows.Forms.View.Details;
			this.releaseTypesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.releaseTypesListView_AfterLabelEdit);
			this.releaseTypesListView.SelectedIndexChanged += new System.EventHandler(this.releaseTypesListView_SelectedIndexChanged);
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "res_nameColumnName";
			this.nameColumnHeader.Width = 304;
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripButton,
            this.setImageToolStripDropDownButton});
			this.toolStrip.Location = new System.Drawing.Point(3, 16);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip.Size = new System.Drawing.Size(335, 25);
			this.toolStrip.TabIndex = 2;
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.edit;
			this.editToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.editToolStripButton.ToolTipText = "res_edit";
			this.editToolStripButton.Click += new System.EventHandler(this.editToolStripButton_Click);
			// 
			// setImageToolStripDropDownButton
			// 
			this.setImageToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.setImageToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.builtInIconsToolStripMenuItem,
            this.toolStripSeparator1,
            this.selectIconToolStripMenuItem});
			this.setImageToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.photo_scenery;
			this.setImageToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.setImageToolStripDropDownButton.Name = "setImageToolStripDropDownButton";
			this.setImageToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.setImageToolStripDropDownButton.ToolTipText = "res_manageReleaseTypes_Tip_SetIcon";
			// 
			// builtInIconsToolStripMenuItem
			// 
			this.builtInIconsToolStripMenuItem.Name = "builtInIconsToolStripMenuItem";
			this.builtInIconsToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.builtInIconsToolStripMenuItem.Text = "res_manageReleaseTypes_BuiltInIcons";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(271, 6);
			// 
			// selectIconToolStripMenuItem
			// 
			this.selectIconToolStripMenuItem.Name = "selectIconToolStripMenuItem";
			this.selectIconToolStripMenuItem.Size = new System.Drawing.Size(274, 22);
			this.selectIconToolStripMenuItem.Text = "res_manageReleaseTypes_SelectIcon";
			this.selectIconToolStripMenuItem.Click += new System.EventHandler(this.selectIconToolStripMenuItem_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addButton,
            this.editStatusButton,
            this.deleteButton,
            this.upButton,
            this.downButton});
			this.toolStrip1.Location = new System.Drawing.Point(3, 16);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip1.Size = new System.Drawing.Size(335, 25);
			this.toolStrip1.TabIndex = 3;
			// 
			// addButton
			// 
			this.addButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.addButton.Enabled = false;
			this.addButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.add2;
			this.addButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(23, 22);
			this.addButton.Text = "toolStripButton2";
			this.addButton.ToolTipText = "res_add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// editStatusButton
			// 
			this.editStatusButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.editStatusButton.Enabled = false;
			this.editStatusButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.edit;
			this.editStatusButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.editStatusButton.Name = "editStatusButton";
			this.editStatusButton.Size = new System.Drawing.Size(23, 22);
			this.editStatusButton.ToolTipText = "res_edit";
			this.editStatusButton.Click += new System.EventHandler(this.editStatusButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.deleteButton.Enabled = false;
			this.deleteButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.delete2;
			this.deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(23, 22);
			this.deleteButton.Text = "res_delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// upButton
			// 
			this.upButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.upButton.Enabled = false;
			this.upButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.arrow_up_blue;
			this.upButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.upButton.Name = "upButton";
			this.upButton.Size = new System.Drawing.Size(23, 22);
			this.upButton.Text = "toolStripButton1";
			this.upButton.ToolTipText = "res_moveup";
			this.upButton.Click += new System.EventHandler(this.upButton_Click);
			// 
			// downButton
			// 
			this.downButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.downButton.Enabled = false;
			this.downButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.arrow_down_blue;
			this.downButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.downButton.Name = "downButton";
			this.downButton.Size = new System.Drawing.Size(23, 22);
			this.downButton.Text = "toolStripButton1";
			this.downButton.ToolTipText = "res_movedown";
			this.downButton.Click += new System.EventHandler(this.downButton_Click);
			// 
			// releaseStatusTypesListView
			// 
			this.releaseStatusTypesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.statusColumnName});
			this.releaseStatusTypesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.releaseStatusTypesListView.FullRowSelect = true;
			this.releaseStatusTypesListView.GridLines = true;
			this.releaseStatusTypesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.releaseStatusTypesListView.HideSelection = false;
			this.releaseStatusTypesListView.LabelEdit = true;
			this.releaseStatusTypesListView.Location = new System.Drawing.Point(3, 41);
			this.releaseStatusTypesListView.MultiSelect = false;
			this.releaseStatusTypesListView.Name = "releaseStatusTypesListView";
			this.releaseStatusTypesListView.Size = new System.Drawing.Size(335, 187);
			this.releaseStatusTypesListView.TabIndex = 4;
			this.releaseStatusTypesListView.UseCompatibleStateImageBehavior = false;
			this.releaseStatusTypesListView.View = System.Windows.Forms.View.Details;
			this.releaseStatusTypesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.releaseStatusTypesListView_AfterLabelEdit);
			this.releaseStatusTypesListView.SelectedIndexChanged += new System.EventHandler(this.releaseStatusTypesListView_SelectedIndexChanged);
			// 
			// statusColumnName
			// 
			this.statusColumnName.Text = "res_nameColumnName";
			this.statusColumnName.Width = 304;
			// 
			// releaseTypesGroupBox
			// 
			this.releaseTypesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.releaseTypesGroupBox.Controls.Add(this.releaseTypesListView);
			this.releaseTypesGroupBox.Controls.Add(this.toolStrip);
			this.releaseTypesGroupBox.Location = new System.Drawing.Point(3, 3);
			this.releaseTypesGroupBox.Name = "releaseTypesGroupBox";
			this.releaseTypesGroupBox.Size = new System.Drawing.Size(341, 136);
			this.releaseTypesGroupBox.TabIndex = 5;
			this.releaseTypesGroupBox.TabStop = false;
			this.releaseTypesGroupBox.Text = "res_manageReleaseTypes_ReleaseTypes";
			// 
			// releaseStatusTypesGroupBox
			// 
			this.releaseStatusTypesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.releaseStatusTypesGroupBox.Controls.Add(this.releaseStatusTypesListView);
			this.releaseStatusTypesGroupBox.Controls.Add(this.toolStrip1);
			this.releaseStatusTypesGroupBox.Location = new System.Drawing.Point(3, 145);
			this.releaseStatusTypesGroupBox.Name = "releaseStatusTypesGroupBox";
			this.releaseStatusTypesGroupBox.Size = new System.Drawing.Size(341, 231);
			this.releaseStatusTypesGroupBox.TabIndex = 6;
			this.releaseStatusTypesGroupBox.TabStop = false;
			this.releaseStatusTypesGroupBox.Text = "res_releaseStatusTypes_ReleaseTypes";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.releaseTypesGroupBox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonsPanel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.releaseStatusTypesGroupBox, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.39377F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 62.60623F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(347, 415);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.closeButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonsPanel.Location = new System.Drawing.Point(3, 382);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(341, 30);
			this.buttonsPanel.TabIndex = 0;
			// 
			// ManageReleaseTypesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(353, 421);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(250, 220);
			this.Name = "ManageReleaseTypesForm";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_manageReleaseTypes_Title";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.releaseTypesGroupBox.ResumeLayout(false);
			this.releaseTypesGroupBox.PerformLayout();
			this.releaseStatusTypesGroupBox.ResumeLayout(false);
			this.releaseStatusTypesGroupBox.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.buttonsPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
