namespace Telrino.OnTime.UserInterface
{
    partial class ProjectWikiHistoryControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_ds != null)
                {
                    _ds.Dispose();
                    _ds = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.projectWikiHistoryToolStrip = new System.Windows.Forms.ToolStrip();
            this.viewHistoryToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.revertToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewCommentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.wikiPagesToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.historyListView = new System.Windows.Forms.ListView();
            this.dateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.auditTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.userColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.titleColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.versionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.commentAvailableColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.projectWikiHistoryToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // projectWikiHistoryToolStrip
            // 
            this.projectWikiHistoryToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.projectWikiHistoryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewHistoryToolStripButton,
            this.revertToolStripButton,
            this.viewCommentToolStripButton,
            this.toolStripLabel1,
            this.wikiPagesToolStripComboBox});
            this.projectWikiHistoryToolStrip.Location = new System.Drawing.Point(0, 0);
            this.projectWikiHistoryToolStrip.Name = "projectWikiHistoryToolStrip";
            this.projectWikiHistoryToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.projectWikiHistoryToolStrip.Size = new System.Drawing.Size(778, 25);
            this.projectWikiHistoryToolStrip.TabIndex = 0;
            this.projectWikiHistoryToolStrip.Text = "toolStrip1";
            // 
            // viewHistoryToolStripButton
            // 
            this.viewHistoryToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewHistoryToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.view;
            this.viewHistoryToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewHistoryToolStripButton.Name = "viewHistoryToolStripButton";
            this.viewHistoryToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.viewHistoryToolStripButton.Text = "res_projects_wikiHistory_ViewToolTip";
            this.viewHistoryToolStripButton.Click += new System.EventHandler(this.viewHistoryToolStripButton_Click);
            // 
            // revertToolStripButton
            // 
            this.revertToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.revertToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.document_exchange;
            this.revertToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.revertToolStripButton.Name = "revertToolStripButton";
            this.revertToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.revertToolStripButton.Text = "res_projects_wikiHistory_RevertToolTip";
            this.revertToolStripButton.Click += new System.EventHandler(this.revertToolStripButton_Click);
            // 
            // viewCommentToolStripButton
            // 
            this.viewCommentToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewCommentToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.text_code_colored;
            this.viewCommentToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewCommentToolStripButton.Name = "viewCommentToolStripButton";
            this.viewCommentToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.viewCommentToolStripButton.Text = "res_projects_wikiHistory_ViewCommentToolTip";
            this.viewCommentToolStripButton.Click += new System.EventHandler(this.viewCommentToolStripButton_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(192, 22);
            this.toolStripLabel1.Text = "res_projects_wikiHistory_PageLabel";
            // 
            // wikiPagesToolStripComboBox
            // 
            this.wikiPagesToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wikiPagesToolStripComboBox.Name = "wikiPagesToolStripComboBox";
            this.wikiPagesToolStripComboBox.Size = new System.Drawing.Size(200, 25);
            this.wikiPagesToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.wikiPagesToolStripComboBox_SelectedIndexChanged);
            // 
            // historyListView
            // 
            this.historyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateColumnHeader,
            this.auditTypeColumnHeader,
            this.userColumnHeader,
            this.titleColumnHeader,
            this.versionColumnHeader,
            this.commentAvailableColumnHeader});
            this.historyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyListView.FullRowSelect = true;
            this.historyListView.GridLines = true;
            this.historyListView.HideSelection = false;
            this.historyListView.Location = new System.Drawing.Point(0, 25);
            this.historyListView.MultiSelect = false;
            this.historyListView.Name = "historyListView";
            this.historyListView.Size = new System.Drawing.Size(778, 340);
            this.historyListView.TabIndex = 1;
            this.historyListView.UseCompatibleStateImageBehavior = false;
            this.historyListView.View = System.Windows.Forms.View.Details;
            this.historyListView.SelectedIndexChanged += new System.EventHandler(this.historyListView_SelectedIndexChanged);
            this.historyListView.DoubleClick += new System.EventHandler(this.historyListView_DoubleClick);
            // 
            // dateColumnHeader
            // 
            this.dateColumnHeader.Text = "res_projects_wikiHistory_DateColumn";
            this.dateColumnHeader.Width = 81;
            // 
            // auditTypeColumnHeader
            // 
            this.auditTypeColumnHeader.Text = "res_projects_wikiHistory_AuditTypeColumn";
            this.auditTypeColumnHeader.Width = 89;
            // 
            // userColumnHeader
            // 
            this.userColumnHeader.Text = "res_projects_wikiHistory_UserColumn";
            this.userColumnHeader.Width = 87;
            // 
            // titleColumnHeader
            // 
            this.titleColumnHeader.Text = "res_projects_wikiHistory_TitleColumn";
            this.titleColumnHeader.Width = 400;
            // 
            // versionColumnHeader
            // 
            this.versionColumnHeader.Text = "res_projects_wikiHistory_VersionColumn";
            this.versionColumnHeader.Width = 93;
            // 
            // commentAvailableColumnHeader
            // 
            this.commentAvailableColumnHeader.Text = "res_projects_wikiHistory_CommentsColumn";
            this.commentAvailableColumnHeader.Width = 90;
            // 
            // ProjectWikiHistoryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.historyListView);
            this.Controls.Add(this.projectWikiHistoryToolStrip);
            this.Name = "ProjectWikiHistoryControl";
            this.Size = new System.Drawing.Size(778, 365);
            this.projectWikiHistoryToolStrip.ResumeLayout(false);
            this.projectWikiHistoryToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip projectWikiHistoryToolStrip;
        private System.Windows.Forms.ListView historyListView;
        private System.Windows.Forms.ToolStripButton viewHistoryToolStripButton;
        private System.Windows.Forms.ColumnHeader dateColumnHeader;
        private System.Windows.Forms.ColumnHeader auditTypeColumnHeader;
        private System.Windows.Forms.ColumnHeader userColumnHeader;
        private System.Windows.Forms.ColumnHeader titleColumnHeader;
        private System.Windows.Forms.ColumnHeader versionColumnHeader;
        private System.Windows.Forms.ToolStripComboBox wikiPagesToolStripComboBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton revertToolStripButton;
        private System.Windows.Forms.ToolStripButton viewCommentToolStripButton;
        private System.Windows.Forms.ColumnHeader commentAvailableColumnHeader;

        #endregion
    }
}
