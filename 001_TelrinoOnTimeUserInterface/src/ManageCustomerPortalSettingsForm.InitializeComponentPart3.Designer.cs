namespace Telrino.OnTime.UserInterface
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Telrino.WinControls;
	using Telrino.OnTime;
	using Microsoft.Win32;
	using Telrino.OnTime.DataLayer;
	using Telrino.Common.Utilities;

	public sealed partial class ManageCustomerPortalSettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lays out the anonymous, new-user, portal-text and header-image groups and their
		/// controls.
		/// </summary>
		private void InitializeComponentPart3()
		{
			this.anonymousIncidentsUserGroup.Controls.Add(this.label42);
			this.anonymousIncidentsUserGroup.Controls.Add(this.anonymousIncidentViewFilterCombo);
			this.anonymousIncidentsUserGroup.Controls.Add(this.anonymousIncidentViewProjectCombo);
			this.anonymousIncidentsUserGroup.Controls.Add(this.anonymousIncidentAddEditProjectCombo);
			this.anonymousIncidentsUserGroup.Controls.Add(this.allowAnonymousIncidentViewPublicCheckBox);
			this.anonymousIncidentsUserGroup.Controls.Add(this.allowAnonymousIncidentAddCheckBox);
			this.anonymousIncidentsUserGroup.Controls.Add(this.allowAnonymousIncidentEditPublicCheckBox);
			this.anonymousIncidentsUserGroup.Controls.Add(this.allowAnonymousIncidentAddAttachmentPublic);
			this.anonymousIncidentsUserGroup.Controls.Add(this.label43);
			this.anonymousIncidentsUserGroup.Controls.Add(this.label44);
			this.anonymousIncidentsUserGroup.Controls.Add(this.allowAnonymousAccessIncidentsCheckBox);
			this.anonymousIncidentsUserGroup.Controls.Add(this.allowAnonymousIncidentViewPublicAttachmentCheckBox);
			this.anonymousIncidentsUserGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.anonymousIncidentsUserGroup.Location = new System.Drawing.Point(204, 834);
			this.anonymousIncidentsUserGroup.Name = "anonymousIncidentsUserGroup";
			this.anonymousIncidentsUserGroup.Size = new System.Drawing.Size(436, 272);
			this.anonymousIncidentsUserGroup.TabIndex = 10;
			this.anonymousIncidentsUserGroup.TabStop = false;
			this.anonymousIncidentsUserGroup.Text = "res_manageCPSettings_AnonymousIncidentsGroup";
			// 
			// label42
			// 
			this.label42.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label42.Location = new System.Drawing.Point(8, 70);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(248, 16);
			this.label42.TabIndex = 3;
			this.label42.Text = "res_manageCPSettingsForm_IncidentViewProject";
			this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// anonymousIncidentViewFilterCombo
			// 
			this.anonymousIncidentViewFilterCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.anonymousIncidentViewFilterCombo.DataTableSource = null;
			this.anonymousIncidentViewFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anonymousIncidentViewFilterCombo.DropDownWidth = 250;
			this.anonymousIncidentViewFilterCombo.Location = new System.Drawing.Point(260, 90);
			this.anonymousIncidentViewFilterCombo.Name = "anonymousIncidentViewFilterCombo";
			this.anonymousIncidentViewFilterCombo.Size = new System.Drawing.Size(164, 21);
			this.anonymousIncidentViewFilterCombo.TabIndex = 2;
			// 
			// anonymousIncidentViewProjectCombo
			// 
			this.anonymousIncidentViewProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.anonymousIncidentViewProjectCombo.DataTableSource = null;
			this.anonymousIncidentViewProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anonymousIncidentViewProjectCombo.DropDownWidth = 250;
			this.anonymousIncidentViewProjectCombo.Location = new System.Drawing.Point(260, 66);
			this.anonymousIncidentViewProjectCombo.Name = "anonymousIncidentViewProjectCombo";
			this.anonymousIncidentViewProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.anonymousIncidentViewProjectCombo.TabIndex = 1;
			// 
			// anonymousIncidentAddEditProjectCombo
			// 
			this.anonymousIncidentAddEditProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.anonymousIncidentAddEditProjectCombo.DataTableSource = null;
			this.anonymousIncidentAddEditProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anonymousIncidentAddEditProjectCombo.DropDownWidth = 250;
			this.anonymousIncidentAddEditProjectCombo.Location = new System.Drawing.Point(260, 214);
			this.anonymousIncidentAddEditProjectCombo.Name = "anonymousIncidentAddEditProjectCombo";
			this.anonymousIncidentAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.anonymousIncidentAddEditProjectCombo.TabIndex = 1;
			// 
			// allowAnonymousIncidentViewPublicCheckBox
			// 
			this.allowAnonymousIncidentViewPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousIncidentViewPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousIncidentViewPublicCheckBox.Location = new System.Drawing.Point(44, 44);
			this.allowAnonymousIncidentViewPublicCheckBox.Name = "allowAnonymousIncidentViewPublicCheckBox";
			this.allowAnonymousIncidentViewPublicCheckBox.Size = new System.Drawing.Size(384, 20);
			this.allowAnonymousIncidentViewPublicCheckBox.TabIndex = 0;
			this.allowAnonymousIncidentViewPublicCheckBox.Text = "res_manageCPSettings_AllowAnonIncidentViewPublic";
			this.allowAnonymousIncidentViewPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousIncidentViewPublicCheckBox_CheckedChanged);
			// 
			// allowAnonymousIncidentAddCheckBox
			// 
			this.allowAnonymousIncidentAddCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousIncidentAddCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousIncidentAddCheckBox.Location = new System.Drawing.Point(40, 190);
			this.allowAnonymousIncidentAddCheckBox.Name = "allowAnonymousIncidentAddCheckBox";
			this.allowAnonymousIncidentAddCheckBox.Size = new System.Drawing.Size(384, 20);
			this.allowAnonymousIncidentAddCheckBox.TabIndex = 0;
			this.allowAnonymousIncidentAddCheckBox.Text = "res_manageCPSettings_AllowAnonIncidentAdd";
			this.allowAnonymousIncidentAddCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousIncidentAddCheckBox_CheckedChanged);
			// 
			// allowAnonymousIncidentEditPublicCheckBox
			// 
			this.allowAnonymousIncidentEditPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousIncidentEditPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousIncidentEditPublicCheckBox.Location = new System.Drawing.Point(84, 162);
			this.allowAnonymousIncidentEditPublicCheckBox.Name = "allowAnonymousIncidentEditPublicCheckBox";
			this.allowAnonymousIncidentEditPublicCheckBox.Size = new System.Drawing.Size(340, 20);
			this.allowAnonymousIncidentEditPublicCheckBox.TabIndex = 0;
			this.allowAnonymousIncidentEditPublicCheckBox.Text = "res_manageCPSettings_AllowAnonIncidentEditPublic";
			this.allowAnonymousIncidentEditPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousIncidentEditPublicCheckBox_CheckedChanged);
			// 
			// allowAnonymousIncidentAddAttachmentPublic
			// 
			this.allowAnonymousIncidentAddAttachmentPublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousIncidentAddAttachmentPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousIncidentAddAttachmentPublic.Location = new System.Drawing.Point(84, 114);
			this.allowAnonymousIncidentAddAttachmentPublic.Name = "allowAnonymousIncidentAddAttachmentPublic";
			this.allowAnonymousIncidentAddAttachmentPublic.Size = new System.Drawing.Size(340, 20);
			this.allowAnonymousIncidentAddAttachmentPublic.TabIndex = 0;
			this.allowAnonymousIncidentAddAttachmentPublic.Text = "res_manageCPSettings_AllowAnonIncidentAddAttachmentPublic";
			// 
			// label43
			// 
			this.label43.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label43.Location = new System.Drawing.Point(8, 94);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(248, 16);
			this.label43.TabIndex = 3;
			this.label43.Text = "res_manageCPSettingsForm_IncidentViewFilter";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label44
			// 
			this.label44.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label44.Location = new System.Drawing.Point(8, 218);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(248, 28);
			this.label44.TabIndex = 3;
			this.label44.Text = "res_manageCPSettingsForm_IncidentAddEditProject";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// allowAnonymousAccessIncidentsCheckBox
			// 
			this.allowAnonymousAccessIncidentsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousAccessIncidentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousAccessIncidentsCheckBox.Location = new System.Drawing.Point(8, 20);
			this.allowAnonymousAccessIncidentsCheckBox.Name = "allowAnonymousAccessIncidentsCheckBox";
			this.allowAnonymousAccessIncidentsCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowAnonymousAccessIncidentsCheckBox.TabIndex = 0;
			this.allowAnonymousAccessIncidentsCheckBox.Text = "res_manageCPSettings_AllowAnonymous";
			this.allowAnonymousAccessIncidentsCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousAccessIncidentsCheckBox_CheckedChanged);
			// 
			// allowAnonymousIncidentViewPublicAttachmentCheckBox
			// 
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(84, 138);
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.Name = "allowAnonymousIncidentViewPublicAttachmentCheckBox";
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(340, 20);
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.TabIndex = 0;
			this.allowAnonymousIncidentViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowAnonIncidentViewPublicAttachment";
			// 
			// appearanceImagesGroupBox
			// 
			this.appearanceImagesGroupBox.Controls.Add(this.leftHeaderBrowseButton);
			this.appearanceImagesGroupBox.Controls.Add(this.label30);
			this.appearanceImagesGroupBox.Controls.Add(this.label31);
			this.appearanceImagesGroupBox.Controls.Add(this.rightHeaderBrowseButton);
			this.appearanceImagesGroupBox.Controls.Add(this.rightHeaderPictureBox);
			this.appearanceImagesGroupBox.Controls.Add(this.clearRightHeaderButton);
			this.appearanceImagesGroupBox.Controls.Add(this.clearLeftHeaderButton);
			this.appearanceImagesGroupBox.Controls.Add(this.leftHeaderPictureBox);
			this.appearanceImagesGroupBox.Controls.Add(this.showHeaderCheckBox);
			this.appearanceImagesGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.appearanceImagesGroupBox.Location = new System.Drawing.Point(640, 16);
			this.appearanceImagesGroupBox.Name = "appearanceImagesGroupBox";
			this.appearanceImagesGroupBox.Size = new System.Drawing.Size(436, 340);
			this.appearanceImagesGroupBox.TabIndex = 7;
			this.appearanceImagesGroupBox.TabStop = false;
			this.appearanceImagesGroupBox.Text = "res_manageCPSettings_AppearanceImagesGroup";
			// 
			// leftHeaderBrowseButton
			// 
			this.leftHeaderBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.leftHeaderBrowseButton.Location = new System.Drawing.Point(12, 156);
			this.leftHeaderBrowseButton.Name = "leftHeaderBrowseButton";
			this.leftHeaderBrowseButton.Size = new System.Drawing.Size(28, 23);
			this.leftHeaderBrowseButton.TabIndex = 2;
			this.leftHeaderBrowseButton.Text = "...";
			this.leftHeaderBrowseButton.Click += new System.EventHandler(this.leftHeaderBrowseButton_Click);
			// 
			// label30
			// 
			this.label30.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label30.Location = new System.Drawing.Point(12, 52);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(416, 16);
			this.label30.TabIndex = 0;
			this.label30.Text = "res_manageCPSettingForm_LeftHeaderImage";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label31
			// 
			this.label31.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label31.Location = new System.Drawing.Point(12, 196);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(416, 16);
			this.label31.TabIndex = 0;
			this.label31.Text = "res_manageCPSettingForm_RightHeaderImage";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rightHeaderBrowseButton
			// 
			this.rightHeaderBrowseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rightHeaderBrowseButton.Location = new System.Drawing.Point(12, 304);
			this.rightHeaderBrowseButton.Name = "rightHeaderBrowseButton";
			this.rightHeaderBrowseButton.Size = new System.Drawing.Size(28, 23);
			this.rightHeaderBrowseButton.TabIndex = 2;
			this.rightHeaderBrowseButton.Text = "...";
			this.rightHeaderBrowseButton.Click += new System.EventHandler(this.rightHeaderBrowseButton_Click);
			// 
			// rightHeaderPictureBox
			// 
			this.rightHeaderPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rightHeaderPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rightHeaderPictureBox.Location = new System.Drawing.Point(12, 220);
			this.rightHeaderPictureBox.Name = "rightHeaderPictureBox";
			this.rightHeaderPictureBox.Size = new System.Drawing.Size(412, 80);
			this.rightHeaderPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.rightHeaderPictureBox.TabIndex = 3;
			this.rightHeaderPictureBox.TabStop = false;
			// 
			// clearRightHeaderButton
			// 
			this.clearRightHeaderButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.clearRightHeaderButton.Location = new System.Drawing.Point(44, 304);
			this.clearRightHeaderButton.Name = "clearRightHeaderButton";
			this.clearRightHeaderButton.Size = new System.Drawing.Size(75, 23);
			this.clearRightHeaderButton.TabIndex = 5;
			this.clearRightHeaderButton.Text = "res_manageCPSettingsForm_ClearRightHeaderImage";
			this.clearRightHeaderButton.Click += new System.EventHandler(this.clearRightHeaderButton_Click);
			// 
			// clearLeftHeaderButton
			// 
			this.clearLeftHeaderButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.clearLeftHeaderButton.Location = new System.Drawing.Point(44, 156);
			this.clearLeftHeaderButton.Name = "clearLeftHeaderButton";
			this.clearLeftHeaderButton.Size = new System.Drawing.Size(75, 23);
			this.clearLeftHeaderButton.TabIndex = 5;
			this.clearLeftHeaderButton.Text = "res_manageCPSettingsForm_ClearLeftHeaderImage";
			this.clearLeftHeaderButton.Click += new System.EventHandler(this.clearLeftHeaderButton_Click);
			// 
			// leftHeaderPictureBox
			// 
			this.leftHeaderPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.leftHeaderPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.leftHeaderPictureBox.Location = new System.Drawing.Point(12, 72);
			this.leftHeaderPictureBox.Name = "leftHeaderPictureBox";
			this.leftHeaderPictureBox.Size = new System.Drawing.Size(412, 80);
			this.leftHeaderPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.leftHeaderPictureBox.TabIndex = 3;
			this.leftHeaderPictureBox.TabStop = false;
			// 
			// showHeaderCheckBox
			// 
			this.showHeaderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.showHeaderCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.showHeaderCheckBox.Location = new System.Drawing.Point(8, 24);
			this.showHeaderCheckBox.Name = "showHeaderCheckBox";
			this.showHeaderCheckBox.Size = new System.Drawing.Size(420, 20);
			this.showHeaderCheckBox.TabIndex = 4;
			this.showHeaderCheckBox.Text = "res_manageCPSettingForm_ShowHeader";
			this.showHeaderCheckBox.CheckedChanged += new System.EventHandler(this.showHeaderCheckBox_CheckedChanged);
			// 
			// newUserDefectsGroup
			// 
			this.newUserDefectsGroup.Controls.Add(this.newUserDefectsIncludeCompanyDefectsCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectAddAttachmentOwn);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectEditOwnCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectViewPublicAttachmentCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.label10);
			this.newUserDefectsGroup.Controls.Add(this.newUserDefectViewFilterCombo);
			this.newUserDefectsGroup.Controls.Add(this.newUserDefectViewProjectCombo);
			this.newUserDefectsGroup.Controls.Add(this.newUserDefectAddEditProjectCombo);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectViewPublicCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectAddCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectEditPublicCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectAddAttachmentPublic);
			this.newUserDefectsGroup.Controls.Add(this.label11);
			this.newUserDefectsGroup.Controls.Add(this.label12);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectViewOwnAttachmentCheckBox);
			this.newUserDefectsGroup.Controls.Add(this.allowNewUserDefectViewOwnCheckBox);
			this.newUserDefectsGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newUserDefectsGroup.Location = new System.Drawing.Point(1080, 16);
			this.newUserDefectsGroup.Name = "newUserDefectsGroup";
			this.newUserDefectsGroup.Size = new System.Drawing.Size(436, 380);
			this.newUserDefectsGroup.TabIndex = 3;
			this.newUserDefectsGroup.TabStop = false;
			this.newUserDefectsGroup.Text = "res_manageCPSettings_NewUserDefectsGroup";
			// 
			// newUserDefectsIncludeCompanyDefectsCheckBox
			// 
			this.newUserDefectsIncludeCompanyDefectsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newUserDefectsIncludeCompanyDefectsCheckBox.Location = new System.Drawing.Point(18, 318);
			this.newUserDefectsIncludeCompanyDefectsCheckBox.Name = "newUserDefectsIncludeCompanyDefectsCheckBox";
			this.newUserDefectsIncludeCompanyDefectsCheckBox.Size = new System.Drawing.Size(408, 20);
			this.newUserDefectsIncludeCompanyDefectsCheckBox.TabIndex = 27;
			this.newUserDefectsIncludeCompanyDefectsCheckBox.Text = "res_manageCPSettings_NewUserDefectsIncludeCompanyDefects";
			this.newUserDefectsIncludeCompanyDefectsCheckBox.UseVisualStyleBackColor = true;
			// 
			// allowNewUserDefectAddAttachmentOwn
			// 
			this.allowNewUserDefectAddAttachmentOwn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectAddAttachmentOwn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectAddAttachmentOwn.Location = new System.Drawing.Point(18, 294);
			this.allowNewUserDefectAddAttachmentOwn.Name = "allowNewUserDefectAddAttachmentOwn";
			this.allowNewUserDefectAddAttachmentOwn.Size = new System.Drawing.Size(408, 20);
			this.allowNewUserDefectAddAttachmentOwn.TabIndex = 26;
			this.allowNewUserDefectAddAttachmentOwn.Text = "res_manageCPSettings_AllowNewUserDefectAddAttachmentOwn";
			// 
			// allowNewUserDefectEditOwnCheckBox
			// 
			this.allowNewUserDefectEditOwnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectEditOwnCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectEditOwnCheckBox.Location = new System.Drawing.Point(18, 246);
			this.allowNewUserDefectEditOwnCheckBox.Name = "allowNewUserDefectEditOwnCheckBox";
			this.allowNewUserDefectEditOwnCheckBox.Size = new System.Drawing.Size(408, 20);
			this.allowNewUserDefectEditOwnCheckBox.TabIndex = 25;
			this.allowNewUserDefectEditOwnCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectEditOwn";
			this.allowNewUserDefectEditOwnCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserDefectEditOwnCheckBox_CheckedChanged);
			// 
			// allowNewUserDefectViewPublicAttachmentCheckBox
			// 
			this.allowNewUserDefectViewPublicAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectViewPublicAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(62, 170);
			this.allowNewUserDefectViewPublicAttachmentCheckBox.Name = "allowNewUserDefectViewPublicAttachmentCheckBox";
			this.allowNewUserDefectViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(364, 20);
			this.allowNewUserDefectViewPublicAttachmentCheckBox.TabIndex = 24;
			this.allowNewUserDefectViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectViewPublicAttachment";
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(6, 98);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(252, 16);
			this.label10.TabIndex = 23;
			this.label10.Text = "res_manageCPSettingsForm_DefectViewProject";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// newUserDefectViewFilterCombo
			// 
			this.newUserDefectViewFilterCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.newUserDefectViewFilterCombo.DataTableSource = null;
			this.newUserDefectViewFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newUserDefectViewFilterCombo.DropDownWidth = 250;
			this.newUserDefectViewFilterCombo.Location = new System.Drawing.Point(262, 118);
			this.newUserDefectViewFilterCombo.Name = "newUserDefectViewFilterCombo";
			this.newUserDefectViewFilterCombo.Size = new System.Drawing.Size(164, 21);
			this.newUserDefectViewFilterCombo.TabIndex = 20;
			// 
			// newUserDefectViewProjectCombo
			// 
			this.newUserDefectViewProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.newUserDefectViewProjectCombo.DataTableSource = null;
			this.newUserDefectViewProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newUserDefectViewProjectCombo.DropDownWidth = 250;
			this.newUserDefectViewProjectCombo.Location = new System.Drawing.Point(262, 94);
			this.newUserDefectViewProjectCombo.Name = "newUserDefectViewProjectCombo";
			this.newUserDefectViewProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.newUserDefectViewProjectCombo.TabIndex = 18;
			// 
			// newUserDefectAddEditProjectCombo
			// 
			this.newUserDefectAddEditProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.newUserDefectAddEditProjectCombo.DataTableSource = null;
			this.newUserDefectAddEditProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newUserDefectAddEditProjectCombo.DropDownWidth = 250;
			this.newUserDefectAddEditProjectCombo.Location = new System.Drawing.Point(264, 44);
			this.newUserDefectAddEditProjectCombo.Name = "newUserDefectAddEditProjectCombo";
			this.newUserDefectAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.newUserDefectAddEditProjectCombo.TabIndex = 19;
			// 
			// allowNewUserDefectViewPublicCheckBox
			// 
			this.allowNewUserDefectViewPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectViewPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectViewPublicCheckBox.Location = new System.Drawing.Point(8, 72);
			this.allowNewUserDefectViewPublicCheckBox.Name = "allowNewUserDefectViewPublicCheckBox";
			this.allowNewUserDefectViewPublicCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowNewUserDefectViewPublicCheckBox.TabIndex = 15;
			this.allowNewUserDefectViewPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectViewPublic";
			this.allowNewUserDefectViewPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserDefectViewPublicCheckBox_CheckedChanged);
			// 
			// allowNewUserDefectAddCheckBox
			// 
			this.allowNewUserDefectAddCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectAddCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectAddCheckBox.Location = new System.Drawing.Point(8, 20);
			this.allowNewUserDefectAddCheckBox.Name = "allowNewUserDefectAddCheckBox";
			this.allowNewUserDefectAddCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowNewUserDefectAddCheckBox.TabIndex = 14;
			this.allowNewUserDefectAddCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectAdd";
			this.allowNewUserDefectAddCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserDefectAddCheckBox_CheckedChanged);
			// 
			// allowNewUserDefectEditPublicCheckBox
			// 
			this.allowNewUserDefectEditPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectEditPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectEditPublicCheckBox.Location = new System.Drawing.Point(62, 146);
			this.allowNewUserDefectEditPublicCheckBox.Name = "allowNewUserDefectEditPublicCheckBox";
			this.allowNewUserDefectEditPublicCheckBox.Size = new System.Drawing.Size(364, 20);
			this.allowNewUserDefectEditPublicCheckBox.TabIndex = 17;
			this.allowNewUserDefectEditPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectEditPublic";
			this.allowNewUserDefectEditPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserDefectEditPublicCheckBox_CheckedChanged);
			// 
			// allowNewUserDefectAddAttachmentPublic
			// 
			this.allowNewUserDefectAddAttachmentPublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectAddAttachmentPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectAddAttachmentPublic.Location = new System.Drawing.Point(62, 194);
			this.allowNewUserDefectAddAttachmentPublic.Name = "allowNewUserDefectAddAttachmentPublic";
			this.allowNewUserDefectAddAttachmentPublic.Size = new System.Drawing.Size(364, 20);
			this.allowNewUserDefectAddAttachmentPublic.TabIndex = 16;
			this.allowNewUserDefectAddAttachmentPublic.Text = "res_manageCPSettings_AllowNewUserDefectAddAttachmentPublic";
			// 
			// label11
			// 
			this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label11.Location = new System.Drawing.Point(6, 122);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(252, 16);
			this.label11.TabIndex = 22;
			this.label11.Text = "res_manageCPSettingsForm_DefectViewFilter";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label12.Location = new System.Drawing.Point(8, 44);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(252, 24);
			this.label12.TabIndex = 21;
			this.label12.Text = "res_manageCPSettingsForm_DefectAddEditProject";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// allowNewUserDefectViewOwnAttachmentCheckBox
			// 
			this.allowNewUserDefectViewOwnAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectViewOwnAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectViewOwnAttachmentCheckBox.Location = new System.Drawing.Point(18, 270);
			this.allowNewUserDefectViewOwnAttachmentCheckBox.Name = "allowNewUserDefectViewOwnAttachmentCheckBox";
			this.allowNewUserDefectViewOwnAttachmentCheckBox.Size = new System.Drawing.Size(408, 20);
			this.allowNewUserDefectViewOwnAttachmentCheckBox.TabIndex = 24;
			this.allowNewUserDefectViewOwnAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectViewOwnAttachment";
			// 
			// allowNewUserDefectViewOwnCheckBox
			// 
			this.allowNewUserDefectViewOwnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserDefectViewOwnCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserDefectViewOwnCheckBox.Location = new System.Drawing.Point(6, 222);
			this.allowNewUserDefectViewOwnCheckBox.Name = "allowNewUserDefectViewOwnCheckBox";
			this.allowNewUserDefectViewOwnCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowNewUserDefectViewOwnCheckBox.TabIndex = 15;
			this.allowNewUserDefectViewOwnCheckBox.Text = "res_manageCPSettings_AllowNewUserDefectViewOwn";
			this.allowNewUserDefectViewOwnCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserDefectViewOwnCheckBox_CheckedChanged);
			// 
			// newUserFeaturesGroup
			// 
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureAddAttachmentOwn);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureViewPublicAttachmentCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.label7);
			this.newUserFeaturesGroup.Controls.Add(this.newUserFeatureViewFilterCombo);
			this.newUserFeaturesGroup.Controls.Add(this.newUserFeatureViewProjectCombo);
			this.newUserFeaturesGroup.Controls.Add(this.newUserFeatureAddEditProjectCombo);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureViewPublicCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureAddCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureEditPublicCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureAddAttachmentPublic);
			this.newUserFeaturesGroup.Controls.Add(this.label8);
			this.newUserFeaturesGroup.Controls.Add(this.label9);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureEditOwnCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureViewOwnCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.newUserFeaturesIncludeCompanyFeaturesCheckBox);
			this.newUserFeaturesGroup.Controls.Add(this.allowNewUserFeatureViewOwnAttachmentCheckBox);
			this.newUserFeaturesGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newUserFeaturesGroup.Location = new System.Drawing.Point(1100, 409);
			this.newUserFeaturesGroup.Name = "newUserFeaturesGroup";
			this.newUserFeaturesGroup.Size = new System.Drawing.Size(436, 376);
			this.newUserFeaturesGroup.TabIndex = 3;
			this.newUserFeaturesGroup.TabStop = false;
			this.newUserFeaturesGroup.Text = "res_manageCPSettings_NewUserFeaturesGroup";
			// 
			// allowNewUserFeatureAddAttachmentOwn
			// 
			this.allowNewUserFeatureAddAttachmentOwn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureAddAttachmentOwn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureAddAttachmentOwn.Location = new System.Drawing.Point(18, 294);
			this.allowNewUserFeatureAddAttachmentOwn.Name = "allowNewUserFeatureAddAttachmentOwn";
			this.allowNewUserFeatureAddAttachmentOwn.Size = new System.Drawing.Size(408, 20);
			this.allowNewUserFeatureAddAttachmentOwn.TabIndex = 25;
			this.allowNewUserFeatureAddAttachmentOwn.Text = "res_manageCPSettings_AllowNewUserFeatureAddAttachmentOwn";
			// 
			// allowNewUserFeatureViewPublicAttachmentCheckBox
			// 
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(62, 170);
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.Name = "allowNewUserFeatureViewPublicAttachmentCheckBox";
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(364, 20);
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.TabIndex = 24;
			this.allowNewUserFeatureViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureViewPublicAttachment";
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(6, 98);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(252, 16);
			this.label7.TabIndex = 23;
			this.label7.Text = "res_manageCPSettingsForm_FeatureViewProject";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// newUserFeatureViewFilterCombo
			// 
			this.newUserFeatureViewFilterCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.newUserFeatureViewFilterCombo.DataTableSource = null;
			this.newUserFeatureViewFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newUserFeatureViewFilterCombo.DropDownWidth = 250;
			this.newUserFeatureViewFilterCombo.Location = new System.Drawing.Point(262, 118);
			this.newUserFeatureViewFilterCombo.Name = "newUserFeatureViewFilterCombo";
			this.newUserFeatureViewFilterCombo.Size = new System.Drawing.Size(164, 21);
			this.newUserFeatureViewFilterCombo.TabIndex = 20;
			// 
			// newUserFeatureViewProjectCombo
			// 
			this.newUserFeatureViewProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.newUserFeatureViewProjectCombo.DataTableSource = null;
			this.newUserFeatureViewProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newUserFeatureViewProjectCombo.DropDownWidth = 250;
			this.newUserFeatureViewProjectCombo.Location = new System.Drawing.Point(262, 94);
			this.newUserFeatureViewProjectCombo.Name = "newUserFeatureViewProjectCombo";
			this.newUserFeatureViewProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.newUserFeatureViewProjectCombo.TabIndex = 18;
			// 
			// newUserFeatureAddEditProjectCombo
			// 
			this.newUserFeatureAddEditProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.newUserFeatureAddEditProjectCombo.DataTableSource = null;
			this.newUserFeatureAddEditProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.newUserFeatureAddEditProjectCombo.DropDownWidth = 250;
			this.newUserFeatureAddEditProjectCombo.Location = new System.Drawing.Point(264, 44);
			this.newUserFeatureAddEditProjectCombo.Name = "newUserFeatureAddEditProjectCombo";
			this.newUserFeatureAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.newUserFeatureAddEditProjectCombo.TabIndex = 19;
			// 
			// allowNewUserFeatureViewPublicCheckBox
			// 
			this.allowNewUserFeatureViewPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureViewPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureViewPublicCheckBox.Location = new System.Drawing.Point(8, 72);
			this.allowNewUserFeatureViewPublicCheckBox.Name = "allowNewUserFeatureViewPublicCheckBox";
			this.allowNewUserFeatureViewPublicCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowNewUserFeatureViewPublicCheckBox.TabIndex = 15;
			this.allowNewUserFeatureViewPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureViewPublic";
			this.allowNewUserFeatureViewPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserFeatureViewPublicCheckBox_CheckedChanged);
			// 
			// allowNewUserFeatureAddCheckBox
			// 
			this.allowNewUserFeatureAddCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureAddCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureAddCheckBox.Location = new System.Drawing.Point(8, 20);
			this.allowNewUserFeatureAddCheckBox.Name = "allowNewUserFeatureAddCheckBox";
			this.allowNewUserFeatureAddCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowNewUserFeatureAddCheckBox.TabIndex = 14;
			this.allowNewUserFeatureAddCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureAdd";
			this.allowNewUserFeatureAddCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserFeatureAddCheckBox_CheckedChanged);
			// 
			// allowNewUserFeatureEditPublicCheckBox
			// 
			this.allowNewUserFeatureEditPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureEditPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureEditPublicCheckBox.Location = new System.Drawing.Point(62, 146);
			this.allowNewUserFeatureEditPublicCheckBox.Name = "allowNewUserFeatureEditPublicCheckBox";
			this.allowNewUserFeatureEditPublicCheckBox.Size = new System.Drawing.Size(364, 20);
			this.allowNewUserFeatureEditPublicCheckBox.TabIndex = 17;
			this.allowNewUserFeatureEditPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureEditPublic";
			this.allowNewUserFeatureEditPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserFeatureEditCheckBox_CheckedChanged);
			// 
			// allowNewUserFeatureAddAttachmentPublic
			// 
			this.allowNewUserFeatureAddAttachmentPublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureAddAttachmentPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureAddAttachmentPublic.Location = new System.Drawing.Point(62, 194);
			this.allowNewUserFeatureAddAttachmentPublic.Name = "allowNewUserFeatureAddAttachmentPublic";
			this.allowNewUserFeatureAddAttachmentPublic.Size = new System.Drawing.Size(364, 20);
			this.allowNewUserFeatureAddAttachmentPublic.TabIndex = 16;
			this.allowNewUserFeatureAddAttachmentPublic.Text = "res_manageCPSettings_AllowNewUserFeatureAddAttachmentPublic";
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(6, 122);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(252, 16);
			this.label8.TabIndex = 22;
			this.label8.Text = "res_manageCPSettingsForm_FeatureViewFilter";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(8, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(252, 24);
			this.label9.TabIndex = 21;
			this.label9.Text = "res_manageCPSettingsForm_FeatureAddEditProject";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// allowNewUserFeatureEditOwnCheckBox
			// 
			this.allowNewUserFeatureEditOwnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureEditOwnCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureEditOwnCheckBox.Location = new System.Drawing.Point(18, 246);
			this.allowNewUserFeatureEditOwnCheckBox.Name = "allowNewUserFeatureEditOwnCheckBox";
			this.allowNewUserFeatureEditOwnCheckBox.Size = new System.Drawing.Size(408, 20);
			this.allowNewUserFeatureEditOwnCheckBox.TabIndex = 17;
			this.allowNewUserFeatureEditOwnCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureEditOwn";
			this.allowNewUserFeatureEditOwnCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserFeatureEditOwnCheckBox_CheckedChanged);
			// 
			// allowNewUserFeatureViewOwnCheckBox
			// 
			this.allowNewUserFeatureViewOwnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureViewOwnCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureViewOwnCheckBox.Location = new System.Drawing.Point(6, 222);
			this.allowNewUserFeatureViewOwnCheckBox.Name = "allowNewUserFeatureViewOwnCheckBox";
			this.allowNewUserFeatureViewOwnCheckBox.Size = new System.Drawing.Size(420, 20);
			this.allowNewUserFeatureViewOwnCheckBox.TabIndex = 15;
			this.allowNewUserFeatureViewOwnCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureViewOwn";
			this.allowNewUserFeatureViewOwnCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserFeatureViewOwnCheckBox_CheckedChanged);
			// 
			// newUserFeaturesIncludeCompanyFeaturesCheckBox
			// 
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.Location = new System.Drawing.Point(18, 317);
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.Name = "newUserFeaturesIncludeCompanyFeaturesCheckBox";
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.Size = new System.Drawing.Size(408, 20);
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.TabIndex = 28;
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.Text = "res_manageCPSettings_NewUserFeaturesIncludeCompanyFeatures";
			this.newUserFeaturesIncludeCompanyFeaturesCheckBox.UseVisualStyleBackColor = true;
			// 
			// allowNewUserFeatureViewOwnAttachmentCheckBox
			// 
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.Location = new System.Drawing.Point(18, 270);
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.Name = "allowNewUserFeatureViewOwnAttachmentCheckBox";
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.Size = new System.Drawing.Size(408, 20);
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.TabIndex = 24;
			this.allowNewUserFeatureViewOwnAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserFeatureViewOwnAttachment";
			// 
			// appearanceSettingsTextGroup
			// 
			this.appearanceSettingsTextGroup.Controls.Add(this.label23);
			this.appearanceSettingsTextGroup.Controls.Add(this.forgotPasswordTextBox);
			this.appearanceSettingsTextGroup.Controls.Add(this.label26);
			this.appearanceSettingsTextGroup.Controls.Add(this.label27);
			this.appearanceSettingsTextGroup.Controls.Add(this.invalidPasswordTextBox);
			this.appearanceSettingsTextGroup.Controls.Add(this.footerTextBox);
			this.appearanceSettingsTextGroup.Controls.Add(this.label28);
			this.appearanceSettingsTextGroup.Controls.Add(this.registrationPageTextBox);
			this.appearanceSettingsTextGroup.Controls.Add(this.label29);
			this.appearanceSettingsTextGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.appearanceSettingsTextGroup.Location = new System.Drawing.Point(200, 432);
			this.appearanceSettingsTextGroup.Name = "appearanceSettingsTextGroup";
			this.appearanceSettingsTextGroup.Size = new System.Drawing.Size(436, 396);
			this.appearanceSettingsTextGroup.TabIndex = 3;
			this.appearanceSettingsTextGroup.TabStop = false;
			this.appearanceSettingsTextGroup.Text = "res_manageCPSettings_AppearanceTextGroup";
			// 
			// label23
			// 
			this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label23.BackColor = System.Drawing.SystemColors.Info;
			this.label23.Location = new System.Drawing.Point(8, 16);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(420, 52);
			this.label23.TabIndex = 2;
			this.label23.Text = "res_manageCPSettingForm_AppearanceInfoLabel";
			// 
			// forgotPasswordTextBox
			// 
			this.forgotPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.forgotPasswordTextBox.Location = new System.Drawing.Point(8, 96);
			this.forgotPasswordTextBox.Name = "forgotPasswordTextBox";
			this.forgotPasswordTextBox.ResourceManager = null;
			this.forgotPasswordTextBox.Size = new System.Drawing.Size(420, 76);
			this.forgotPasswordTextBox.TabIndex = 1;
			this.forgotPasswordTextBox.Text = "";
			// 
			// label26
			// 
			this.label26.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label26.Location = new System.Drawing.Point(8, 76);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(420, 16);
			this.label26.TabIndex = 0;
			this.label26.Text = "res_manageCPSettingForm_ForgotPasswordText";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label27.Location = new System.Drawing.Point(8, 176);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(420, 16);
			this.label27.TabIndex = 0;
			this.label27.Text = "res_manageCPSettingForm_InvalidPasswordText";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// invalidPasswordTextBox
			// 
			this.invalidPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.invalidPasswordTextBox.Location = new System.Drawing.Point(8, 196);
			this.invalidPasswordTextBox.Name = "invalidPasswordTextBox";
			this.invalidPasswordTextBox.Size = new System.Drawing.Size(420, 20);
			this.invalidPasswordTextBox.TabIndex = 1;
			// 
			// footerTextBox
			// 
			this.footerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.footerTextBox.Location = new System.Drawing.Point(8, 236);
			this.footerTextBox.Name = "footerTextBox";
			this.footerTextBox.Size = new System.Drawing.Size(420, 20);
			this.footerTextBox.TabIndex = 1;
			// 
			// label28
			// 
			this.label28.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label28.Location = new System.Drawing.Point(8, 220);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(424, 16);
			this.label28.TabIndex = 0;
			this.label28.Text = "res_manageCPSettingForm_FooterText";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// registrationPageTextBox
			// 
			this.registrationPageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.registrationPageTextBox.Location = new System.Drawing.Point(8, 280);
			this.registrationPageTextBox.Name = "registrationPageTextBox";
			this.registrationPageTextBox.ResourceManager = null;
			this.registrationPageTextBox.Size = new System.Drawing.Size(420, 104);
			this.registrationPageTextBox.TabIndex = 1;
			this.registrationPageTextBox.Text = "";
			// 
			// label29
			// 
			this.label29.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label29.Location = new System.Drawing.Point(8, 260);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(420, 16);
			this.label29.TabIndex = 0;
			this.label29.Text = "res_manageCPSettingForm_RegistrationPageText";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// anonymousDefectsUserGroup
			// 
			this.anonymousDefectsUserGroup.Controls.Add(this.label1);
			this.anonymousDefectsUserGroup.Controls.Add(this.anonymousDefectViewFilterCombo);
			this.anonymousDefectsUserGroup.Controls.Add(this.anonymousDefectViewProjectCombo);
			this.anonymousDefectsUserGroup.Controls.Add(this.anonymousDefectAddEditProjectCombo);
			this.anonymousDefectsUserGroup.Controls.Add(this.allowAnonymousDefectViewPublicCheckBox);
			this.anonymousDefectsUserGroup.Controls.Add(this.allowAnonymousDefectAddCheckBox);
			this.anonymousDefectsUserGroup.Controls.Add(this.allowAnonymousDefectEditPublicCheckBox);
			this.anonymousDefectsUserGroup.Controls.Add(this.allowAnonymousDefectAddAttachmentPublic);
			this.anonymousDefectsUserGroup.Controls.Add(this.label2);
			this.anonymousDefectsUserGroup.Controls.Add(this.label3);
			this.anonymousDefectsUserGroup.Controls.Add(this.allowAnonymousAccessDefectsCheckBox);
			this.anonymousDefectsUserGroup.Controls.Add(this.allowAnonymousDefectViewPublicAttachmentCheckBox);
			this.anonymousDefectsUserGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.anonymousDefectsUserGroup.Location = new System.Drawing.Point(640, 360);
			this.anonymousDefectsUserGroup.Name = "anonymousDefectsUserGroup";
			this.anonymousDefectsUserGroup.Size = new System.Drawing.Size(436, 272);
			this.anonymousDefectsUserGroup.TabIndex = 3;
			this.anonymousDefectsUserGroup.TabStop = false;
			this.anonymousDefectsUserGroup.Text = "res_manageCPSettings_AnonymousDefectsGroup";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 70);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(248, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "res_manageCPSettingsForm_DefectViewProject";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// anonymousDefectViewFilterCombo
			// 
			this.anonymousDefectViewFilterCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.anonymousDefectViewFilterCombo.DataTableSource = null;
			this.anonymousDefectViewFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anonymousDefectViewFilterCombo.DropDownWidth = 250;
			this.anonymousDefectViewFilterCombo.Location = new System.Drawing.Point(260, 90);
			this.anonymousDefectViewFilterCombo.Name = "anonymousDefectViewFilterCombo";
			this.anonymousDefectViewFilterCombo.Size = new System.Drawing.Size(164, 21);
			this.anonymousDefectViewFilterCombo.TabIndex = 2;
			// 
			// anonymousDefectViewProjectCombo
			// 
			this.anonymousDefectViewProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.anonymousDefectViewProjectCombo.DataTableSource = null;
			this.anonymousDefectViewProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anonymousDefectViewProjectCombo.DropDownWidth = 250;
			this.anonymousDefectViewProjectCombo.Location = new System.Drawing.Point(260, 66);
			this.anonymousDefectViewProjectCombo.Name = "anonymousDefectViewProjectCombo";
			this.anonymousDefectViewProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.anonymousDefectViewProjectCombo.TabIndex = 1;
			// 
			// anonymousDefectAddEditProjectCombo
			// 
			this.anonymousDefectAddEditProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.anonymousDefectAddEditProjectCombo.DataTableSource = null;
			this.anonymousDefectAddEditProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.anonymousDefectAddEditProjectCombo.DropDownWidth = 250;
			this.anonymousDefectAddEditProjectCombo.Location = new System.Drawing.Point(260, 214);
			this.anonymousDefectAddEditProjectCombo.Name = "anonymousDefectAddEditProjectCombo";
			this.anonymousDefectAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
			this.anonymousDefectAddEditProjectCombo.TabIndex = 1;
			// 
			// allowAnonymousDefectViewPublicCheckBox
			// 
			this.allowAnonymousDefectViewPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousDefectViewPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousDefectViewPublicCheckBox.Location = new System.Drawing.Point(44, 44);
			this.allowAnonymousDefectViewPublicCheckBox.Name = "allowAnonymousDefectViewPublicCheckBox";
			this.allowAnonymousDefectViewPublicCheckBox.Size = new System.Drawing.Size(384, 20);
			this.allowAnonymousDefectViewPublicCheckBox.TabIndex = 0;
			this.allowAnonymousDefectViewPublicCheckBox.Text = "res_manageCPSettings_AllowAnonDefectViewPublic";
			this.allowAnonymousDefectViewPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousDefectViewPublicCheckBox_CheckedChanged);
			// 
			// allowAnonymousDefectAddCheckBox
			// 
			this.allowAnonymousDefectAddCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousDefectAddCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousDefectAddCheckBox.Location = new System.Drawing.Point(40, 190);
			this.allowAnonymousDefectAddCheckBox.Name = "allowAnonymousDefectAddCheckBox";
			this.allowAnonymousDefectAddCheckBox.Size = new System.Drawing.Size(384, 20);
			this.allowAnonymousDefectAddCheckBox.TabIndex = 0;
			this.allowAnonymousDefectAddCheckBox.Text = "res_manageCPSettings_AllowAnonDefectAdd";
			this.allowAnonymousDefectAddCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousDefectAddCheckBox_CheckedChanged);
			// 
			// allowAnonymousDefectEditPublicCheckBox
			// 
			this.allowAnonymousDefectEditPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousDefectEditPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.allowAnonymousDefectEditPublicCheckBox.Location = new System.Drawing.Point(84, 162);
			this.allowAnonymousDefectEditPublicCheckBox.Name = "allowAnonymousDefectEditPublicCheckBox";
			this.allowAnonymousDefectEditPublicCheckBox.Size = new System.Drawing.Size(340, 20);
			this.allowAnonymousDefectEditPublicCheckBox.TabIndex = 0;
			this.allowAnonymousDefectEditPublicCheckBox.Text = "res_manageCPSettings_AllowAnonDefectEditPublic";
			this.allowAnonymousDefectEditPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousDefectEditPublicCheckBox_CheckedChanged);
			// 
			// allowAnonymousDefectAddAttachmentPublic
			// 
			this.allowAnonymousDefectAddAttachmentPublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.allowAnonymousDefectAddAttachmentPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
		}
	}
}
