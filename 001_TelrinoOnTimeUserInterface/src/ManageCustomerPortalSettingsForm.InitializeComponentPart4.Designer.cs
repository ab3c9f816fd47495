using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime;
using Telrino.OnTime.DataLayer;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.UserInterface
{
	public sealed partial class ManageCustomerPortalSettingsForm : System.Windows.Forms.Form
	{		

		#region Windows Form Designer generated code

		/// <summary>
		/// Sets layout and wires handlers; Text holds res_ keys, and Controls.Add order sets
		/// z-order.
		/// </summary>
		private void InitializeComponentPart4()
		{
			allowAnonymousDefectAddAttachmentPublic.Location = new System.Drawing.Point(84, 114);
			allowAnonymousDefectAddAttachmentPublic.Name = "allowAnonymousDefectAddAttachmentPublic";
			allowAnonymousDefectAddAttachmentPublic.Size = new System.Drawing.Size(340, 20);
			allowAnonymousDefectAddAttachmentPublic.TabIndex = 0;
			allowAnonymousDefectAddAttachmentPublic.Text = "res_manageCPSettings_AllowAnonDefectAddAttachmentPublic";
			label2.FlatStyle = FlatStyle.System;
			label2.Location = new System.Drawing.Point(8, 94);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(248, 16);
			label2.TabIndex = 3;
			label2.Text = "res_manageCPSettingsForm_DefectViewFilter";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label3.FlatStyle = FlatStyle.System;
			label3.Location = new System.Drawing.Point(8, 218);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(248, 28);
			label3.TabIndex = 3;
			label3.Text = "res_manageCPSettingsForm_DefectAddEditProject";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			allowAnonymousAccessDefectsCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousAccessDefectsCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousAccessDefectsCheckBox.Location = new System.Drawing.Point(8, 20);
			allowAnonymousAccessDefectsCheckBox.Name = "allowAnonymousAccessDefectsCheckBox";
			allowAnonymousAccessDefectsCheckBox.Size = new System.Drawing.Size(420, 20);
			allowAnonymousAccessDefectsCheckBox.TabIndex = 0;
			allowAnonymousAccessDefectsCheckBox.Text = "res_manageCPSettings_AllowAnonymous";
			allowAnonymousAccessDefectsCheckBox.CheckedChanged += new System.EventHandler(allowAnonymousAccessDefectsCheckBox_CheckedChanged);
			allowAnonymousDefectViewPublicAttachmentCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousDefectViewPublicAttachmentCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousDefectViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(84, 138);
			allowAnonymousDefectViewPublicAttachmentCheckBox.Name = "allowAnonymousDefectViewPublicAttachmentCheckBox";
			allowAnonymousDefectViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(340, 20);
			allowAnonymousDefectViewPublicAttachmentCheckBox.TabIndex = 0;
			allowAnonymousDefectViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowAnonDefectViewPublicAttachment";
			defectGridSettingsGroup.Controls.Add(defectGridSettingsMoveUpButton);
			defectGridSettingsGroup.Controls.Add(defectGridSettingsMoveDownButton);
			defectGridSettingsGroup.Controls.Add(defectGridSettingsListView);
			defectGridSettingsGroup.FlatStyle = FlatStyle.System;
			defectGridSettingsGroup.Location = new System.Drawing.Point(200, 212);
			defectGridSettingsGroup.Name = "defectGridSettingsGroup";
			defectGridSettingsGroup.Size = new System.Drawing.Size(436, 120);
			defectGridSettingsGroup.TabIndex = 5;
			defectGridSettingsGroup.TabStop = false;
			defectGridSettingsGroup.Text = "res_manageCPSettings_DefectGridSettingsGroup";
			defectGridSettingsMoveUpButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
						| AnchorStyles.Right)));
			defectGridSettingsMoveUpButton.FlatStyle = FlatStyle.System;
			defectGridSettingsMoveUpButton.Location = new System.Drawing.Point(352, 16);
			defectGridSettingsMoveUpButton.Name = "defectGridSettingsMoveUpButton";
			defectGridSettingsMoveUpButton.Size = new System.Drawing.Size(75, 23);
			defectGridSettingsMoveUpButton.TabIndex = 1;
			defectGridSettingsMoveUpButton.Text = "res_manageCPSettingsForm_DefectGridSettingsUp";
			defectGridSettingsMoveUpButton.Click += new System.EventHandler(defectGridSettingsMoveUpButton_Click);
			defectGridSettingsMoveDownButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
						| AnchorStyles.Right)));
			defectGridSettingsMoveDownButton.FlatStyle = FlatStyle.System;
			defectGridSettingsMoveDownButton.Location = new System.Drawing.Point(352, 48);
			defectGridSettingsMoveDownButton.Name = "defectGridSettingsMoveDownButton";
			defectGridSettingsMoveDownButton.Size = new System.Drawing.Size(75, 23);
			defectGridSettingsMoveDownButton.TabIndex = 1;
			defectGridSettingsMoveDownButton.Text = "res_manageCPSettingsForm_DefectGridSettingsDown";
			defectGridSettingsMoveDownButton.Click += new System.EventHandler(defectGridSettingsMoveDownButton_Click);
			defectGridSettingsListView.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)
						| AnchorStyles.Right)));
			defectGridSettingsListView.CheckBoxes = true;
			defectGridSettingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			defectGridSettingsListView.GridLines = true;
			defectGridSettingsListView.HideSelection = false;
			defectGridSettingsListView.Location = new System.Drawing.Point(8, 16);
			defectGridSettingsListView.MultiSelect = false;
			defectGridSettingsListView.Name = "defectGridSettingsListView";
			defectGridSettingsListView.Size = new System.Drawing.Size(336, 96);
			defectGridSettingsListView.TabIndex = 6;
			defectGridSettingsListView.UseCompatibleStateImageBehavior = false;
			defectGridSettingsListView.View = System.Windows.Forms.View.Details;
			columnHeader1.Text = "res_manageCPSettingsForm_DefectGridColumnName";
			columnHeader1.Width = 315;
			featureGridSettingsGroup.Controls.Add(featureGridSettingsListView);
			featureGridSettingsGroup.Controls.Add(featureGridSettingsMoveUpButton);
			featureGridSettingsGroup.Controls.Add(featureGridSettingsMoveDownButton);
			featureGridSettingsGroup.FlatStyle = FlatStyle.System;
			featureGridSettingsGroup.Location = new System.Drawing.Point(200, 340);
			featureGridSettingsGroup.Name = "featureGridSettingsGroup";
			featureGridSettingsGroup.Size = new System.Drawing.Size(436, 84);
			featureGridSettingsGroup.TabIndex = 5;
			featureGridSettingsGroup.TabStop = false;
			featureGridSettingsGroup.Text = "res_manageCPSettings_FeatureGridSettingsGroup";
			featureGridSettingsListView.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)
						| AnchorStyles.Right)));
			featureGridSettingsListView.CheckBoxes = true;
			featureGridSettingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
			featureGridSettingsListView.GridLines = true;
			featureGridSettingsListView.HideSelection = false;
			featureGridSettingsListView.Location = new System.Drawing.Point(8, 16);
			featureGridSettingsListView.MultiSelect = false;
			featureGridSettingsListView.Name = "featureGridSettingsListView";
			featureGridSettingsListView.Size = new System.Drawing.Size(336, 60);
			featureGridSettingsListView.TabIndex = 7;
			featureGridSettingsListView.UseCompatibleStateImageBehavior = false;
			featureGridSettingsListView.View = System.Windows.Forms.View.Details;
			columnHeader2.Text = "res_manageCPSettingsForm_FeatureGridColumnName";
			columnHeader2.Width = 313;
			featureGridSettingsMoveUpButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
						| AnchorStyles.Right)));
			featureGridSettingsMoveUpButton.FlatStyle = FlatStyle.System;
			featureGridSettingsMoveUpButton.Location = new System.Drawing.Point(352, 16);
			featureGridSettingsMoveUpButton.Name = "featureGridSettingsMoveUpButton";
			featureGridSettingsMoveUpButton.Size = new System.Drawing.Size(75, 23);
			featureGridSettingsMoveUpButton.TabIndex = 3;
			featureGridSettingsMoveUpButton.Text = "res_manageCPSettingsForm_FeatureGridSettingsUp";
			featureGridSettingsMoveUpButton.Click += new System.EventHandler(featureGridSettingsMoveUpButton_Click);
			featureGridSettingsMoveDownButton.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right)
						| AnchorStyles.Right)));
			featureGridSettingsMoveDownButton.FlatStyle = FlatStyle.System;
			featureGridSettingsMoveDownButton.Location = new System.Drawing.Point(352, 48);
			featureGridSettingsMoveDownButton.Name = "featureGridSettingsMoveDownButton";
			featureGridSettingsMoveDownButton.Size = new System.Drawing.Size(75, 23);
			featureGridSettingsMoveDownButton.TabIndex = 2;
			featureGridSettingsMoveDownButton.Text = "res_manageCPSettingsForm_FeatureGridSettingsDown";
			featureGridSettingsMoveDownButton.Click += new System.EventHandler(featureGridSettingsMoveDownButton_Click);
			anonymousFeaturesUserGroup.Controls.Add(allowAnonymousFeatureViewPublicAttachmentCheckBox);
			anonymousFeaturesUserGroup.Controls.Add(label4);
			anonymousFeaturesUserGroup.Controls.Add(anonymousFeatureViewFilterCombo);
			anonymousFeaturesUserGroup.Controls.Add(anonymousFeatureViewProjectCombo);
			anonymousFeaturesUserGroup.Controls.Add(anonymousFeatureAddEditProjectCombo);
			anonymousFeaturesUserGroup.Controls.Add(allowAnonymousFeatureViewPublicCheckBox);
			anonymousFeaturesUserGroup.Controls.Add(allowAnonymousFeatureAddCheckBox);
			anonymousFeaturesUserGroup.Controls.Add(allowAnonymousFeatureEditPublicCheckBox);
			anonymousFeaturesUserGroup.Controls.Add(allowAnonymousFeatureAddAttachmentPublic);
			anonymousFeaturesUserGroup.Controls.Add(label5);
			anonymousFeaturesUserGroup.Controls.Add(label6);
			anonymousFeaturesUserGroup.Controls.Add(allowAnonymousAccessFeaturesCheckBox);
			anonymousFeaturesUserGroup.FlatStyle = FlatStyle.System;
			anonymousFeaturesUserGroup.Location = new System.Drawing.Point(640, 636);
			anonymousFeaturesUserGroup.Name = "anonymousFeaturesUserGroup";
			anonymousFeaturesUserGroup.Size = new System.Drawing.Size(436, 280);
			anonymousFeaturesUserGroup.TabIndex = 3;
			anonymousFeaturesUserGroup.TabStop = false;
			anonymousFeaturesUserGroup.Text = "res_manageCPSettings_AnonymousFeaturesGroup";
			allowAnonymousFeatureViewPublicAttachmentCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousFeatureViewPublicAttachmentCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousFeatureViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(84, 138);
			allowAnonymousFeatureViewPublicAttachmentCheckBox.Name = "allowAnonymousFeatureViewPublicAttachmentCheckBox";
			allowAnonymousFeatureViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(340, 20);
			allowAnonymousFeatureViewPublicAttachmentCheckBox.TabIndex = 14;
			allowAnonymousFeatureViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowAnonFeatureViewPublicAttachment";
			label4.FlatStyle = FlatStyle.System;
			label4.Location = new System.Drawing.Point(8, 70);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(248, 16);
			label4.TabIndex = 13;
			label4.Text = "res_manageCPSettingsForm_FeatureViewProject";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			anonymousFeatureViewFilterCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			anonymousFeatureViewFilterCombo.DataTableSource = null;
			anonymousFeatureViewFilterCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			anonymousFeatureViewFilterCombo.DropDownWidth = 250;
			anonymousFeatureViewFilterCombo.Location = new System.Drawing.Point(260, 90);
			anonymousFeatureViewFilterCombo.Name = "anonymousFeatureViewFilterCombo";
			anonymousFeatureViewFilterCombo.Size = new System.Drawing.Size(164, 21);
			anonymousFeatureViewFilterCombo.TabIndex = 10;
			anonymousFeatureViewProjectCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			anonymousFeatureViewProjectCombo.DataTableSource = null;
			anonymousFeatureViewProjectCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			anonymousFeatureViewProjectCombo.DropDownWidth = 250;
			anonymousFeatureViewProjectCombo.Location = new System.Drawing.Point(260, 66);
			anonymousFeatureViewProjectCombo.Name = "anonymousFeatureViewProjectCombo";
			anonymousFeatureViewProjectCombo.Size = new System.Drawing.Size(164, 21);
			anonymousFeatureViewProjectCombo.TabIndex = 8;
			anonymousFeatureAddEditProjectCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			anonymousFeatureAddEditProjectCombo.DataTableSource = null;
			anonymousFeatureAddEditProjectCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			anonymousFeatureAddEditProjectCombo.DropDownWidth = 250;
			anonymousFeatureAddEditProjectCombo.Location = new System.Drawing.Point(260, 214);
			anonymousFeatureAddEditProjectCombo.Name = "anonymousFeatureAddEditProjectCombo";
			anonymousFeatureAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
			anonymousFeatureAddEditProjectCombo.TabIndex = 9;
			allowAnonymousFeatureViewPublicCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousFeatureViewPublicCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousFeatureViewPublicCheckBox.Location = new System.Drawing.Point(44, 44);
			allowAnonymousFeatureViewPublicCheckBox.Name = "allowAnonymousFeatureViewPublicCheckBox";
			allowAnonymousFeatureViewPublicCheckBox.Size = new System.Drawing.Size(384, 20);
			allowAnonymousFeatureViewPublicCheckBox.TabIndex = 5;
			allowAnonymousFeatureViewPublicCheckBox.Text = "res_manageCPSettings_AllowAnonFeatureViewPublic";
			allowAnonymousFeatureViewPublicCheckBox.CheckedChanged += new System.EventHandler(allowAnonymousFeatureViewPublicCheckBox_CheckedChanged);
			allowAnonymousFeatureAddCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousFeatureAddCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousFeatureAddCheckBox.Location = new System.Drawing.Point(40, 190);
			allowAnonymousFeatureAddCheckBox.Name = "allowAnonymousFeatureAddCheckBox";
			allowAnonymousFeatureAddCheckBox.Size = new System.Drawing.Size(384, 20);
			allowAnonymousFeatureAddCheckBox.TabIndex = 4;
			allowAnonymousFeatureAddCheckBox.Text = "res_manageCPSettings_AllowAnonFeatureAdd";
			allowAnonymousFeatureAddCheckBox.CheckedChanged += new System.EventHandler(allowAnonymousFeatureAddCheckBox_CheckedChanged);
			allowAnonymousFeatureEditPublicCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousFeatureEditPublicCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousFeatureEditPublicCheckBox.Location = new System.Drawing.Point(84, 162);
			allowAnonymousFeatureEditPublicCheckBox.Name = "allowAnonymousFeatureEditPublicCheckBox";
			allowAnonymousFeatureEditPublicCheckBox.Size = new System.Drawing.Size(340, 20);
			allowAnonymousFeatureEditPublicCheckBox.TabIndex = 7;
			allowAnonymousFeatureEditPublicCheckBox.Text = "res_manageCPSettings_AllowAnonFeatureEditPublic";
			allowAnonymousFeatureEditPublicCheckBox.CheckedChanged += new System.EventHandler(allowAnonymousFeatureEditPublicCheckBox_CheckedChanged);
			allowAnonymousFeatureAddAttachmentPublic.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousFeatureAddAttachmentPublic.FlatStyle = FlatStyle.System;
			allowAnonymousFeatureAddAttachmentPublic.Location = new System.Drawing.Point(84, 114);
			allowAnonymousFeatureAddAttachmentPublic.Name = "allowAnonymousFeatureAddAttachmentPublic";
			allowAnonymousFeatureAddAttachmentPublic.Size = new System.Drawing.Size(340, 20);
			allowAnonymousFeatureAddAttachmentPublic.TabIndex = 6;
			allowAnonymousFeatureAddAttachmentPublic.Text = "res_manageCPSettings_AllowAnonFeatureAddAttachmentPublic";
			label5.FlatStyle = FlatStyle.System;
			label5.Location = new System.Drawing.Point(8, 94);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(248, 16);
			label5.TabIndex = 12;
			label5.Text = "res_manageCPSettingsForm_FeatureViewFilter";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label6.FlatStyle = FlatStyle.System;
			label6.Location = new System.Drawing.Point(8, 218);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(248, 28);
			label6.TabIndex = 11;
			label6.Text = "res_manageCPSettingsForm_FeatureAddEditProject";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			allowAnonymousAccessFeaturesCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowAnonymousAccessFeaturesCheckBox.FlatStyle = FlatStyle.System;
			allowAnonymousAccessFeaturesCheckBox.Location = new System.Drawing.Point(8, 20);
			allowAnonymousAccessFeaturesCheckBox.Name = "allowAnonymousAccessFeaturesCheckBox";
			allowAnonymousAccessFeaturesCheckBox.Size = new System.Drawing.Size(420, 20);
			allowAnonymousAccessFeaturesCheckBox.TabIndex = 0;
			allowAnonymousAccessFeaturesCheckBox.Text = "res_manageCPSettings_AllowAnonymous";
			allowAnonymousAccessFeaturesCheckBox.CheckedChanged += new System.EventHandler(allowAnonymousAccessFeaturesCheckBox_CheckedChanged);
			customerPortalSettingsTreeView.Dock = DockStyle.Left;
			customerPortalSettingsTreeView.HideSelection = false;
			customerPortalSettingsTreeView.Location = new System.Drawing.Point(3, 16);
			customerPortalSettingsTreeView.Name = "customerPortalSettingsTreeView";
			customerPortalSettingsTreeView.Size = new System.Drawing.Size(193, 1099);
			customerPortalSettingsTreeView.TabIndex = 0;
			customerPortalSettingsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(customerPortalSettingsTreeView_AfterSelect);
			passwordEmailGroupBox.Controls.Add(label34);
			passwordEmailGroupBox.Controls.Add(label25);
			passwordEmailGroupBox.Controls.Add(passwordReminderSubject);
			passwordEmailGroupBox.Controls.Add(passwordReminderEmailBody);
			passwordEmailGroupBox.FlatStyle = FlatStyle.System;
			passwordEmailGroupBox.Location = new System.Drawing.Point(1520, 504);
			passwordEmailGroupBox.Name = "passwordEmailGroupBox";
			passwordEmailGroupBox.Size = new System.Drawing.Size(436, 204);
			passwordEmailGroupBox.TabIndex = 6;
			passwordEmailGroupBox.TabStop = false;
			passwordEmailGroupBox.Text = "res_manageCPSettings_EmailPasswordGroup";
			label34.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			label34.FlatStyle = FlatStyle.System;
			label34.Location = new System.Drawing.Point(12, 68);
			label34.Name = "label34";
			label34.Size = new System.Drawing.Size(416, 60);
			label34.TabIndex = 1;
			label34.Text = "res_manageCPSettingsFrom_PasswordBody";
			label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label25.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			label25.FlatStyle = FlatStyle.System;
			label25.Location = new System.Drawing.Point(12, 20);
			label25.Name = "label25";
			label25.Size = new System.Drawing.Size(416, 16);
			label25.TabIndex = 1;
			label25.Text = "res_manageCPSettingsFrom_PasswordSubject";
			label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			passwordReminderSubject.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			passwordReminderSubject.Location = new System.Drawing.Point(8, 40);
			passwordReminderSubject.Name = "passwordReminderSubject";
			passwordReminderSubject.Size = new System.Drawing.Size(420, 20);
			passwordReminderSubject.TabIndex = 0;
			passwordReminderEmailBody.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)
						| AnchorStyles.Right)));
			passwordReminderEmailBody.Location = new System.Drawing.Point(8, 128);
			passwordReminderEmailBody.Name = "passwordReminderEmailBody";
			passwordReminderEmailBody.ResourceManager = null;
			passwordReminderEmailBody.Size = new System.Drawing.Size(420, 68);
			passwordReminderEmailBody.TabIndex = 2;
			passwordReminderEmailBody.Text = "";
			approvalEmailGroupBox.Controls.Add(sendApprovalEmailCheckBox);
			approvalEmailGroupBox.Controls.Add(label24);
			approvalEmailGroupBox.Controls.Add(approvalSubject);
			approvalEmailGroupBox.Controls.Add(approvalEmailBody);
			approvalEmailGroupBox.Controls.Add(label33);
			approvalEmailGroupBox.FlatStyle = FlatStyle.System;
			approvalEmailGroupBox.Location = new System.Drawing.Point(1520, 300);
			approvalEmailGroupBox.Name = "approvalEmailGroupBox";
			approvalEmailGroupBox.Size = new System.Drawing.Size(436, 200);
			approvalEmailGroupBox.TabIndex = 6;
			approvalEmailGroupBox.TabStop = false;
			approvalEmailGroupBox.Text = "res_manageCPSettings_EmailApprovalGroup";
			sendApprovalEmailCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			sendApprovalEmailCheckBox.FlatStyle = FlatStyle.System;
			sendApprovalEmailCheckBox.Location = new System.Drawing.Point(8, 20);
			sendApprovalEmailCheckBox.Name = "sendApprovalEmailCheckBox";
			sendApprovalEmailCheckBox.Size = new System.Drawing.Size(420, 20);
			sendApprovalEmailCheckBox.TabIndex = 3;
			sendApprovalEmailCheckBox.Text = "res_manageCPSettings_SendApprovalEmail";
			sendApprovalEmailCheckBox.CheckedChanged += new System.EventHandler(sendApprovalEmailCheckBox_CheckedChanged);
			label24.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			label24.FlatStyle = FlatStyle.System;
			label24.Location = new System.Drawing.Point(12, 44);
			label24.Name = "label24";
			label24.Size = new System.Drawing.Size(416, 16);
			label24.TabIndex = 1;
			label24.Text = "res_manageCPSettingsFrom_ApprovalSubject";
			label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			approvalSubject.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			approvalSubject.Location = new System.Drawing.Point(8, 64);
			approvalSubject.Name = "approvalSubject";
			approvalSubject.Size = new System.Drawing.Size(420, 20);
			approvalSubject.TabIndex = 0;
			approvalEmailBody.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)
						| AnchorStyles.Right)));
			approvalEmailBody.Location = new System.Drawing.Point(8, 148);
			approvalEmailBody.Name = "approvalEmailBody";
			approvalEmailBody.ResourceManager = null;
			approvalEmailBody.Size = new System.Drawing.Size(420, 44);
			approvalEmailBody.TabIndex = 2;
			approvalEmailBody.Text = "";
			label33.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			label33.FlatStyle = FlatStyle.System;
			label33.Location = new System.Drawing.Point(12, 92);
			label33.Name = "label33";
			label33.Size = new System.Drawing.Size(416, 56);
			label33.TabIndex = 1;
			label33.Text = "res_manageCPSettingsFrom_ApprovalBody";
			label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			generalSettingsGroup.Controls.Add(allowVotingCheckBox);
			generalSettingsGroup.Controls.Add(allowPasteCheckBox);
			generalSettingsGroup.Controls.Add(allowIncidentNotifyCheckBox);
			generalSettingsGroup.Controls.Add(allowTaskNotifyCheckBox);
			generalSettingsGroup.Controls.Add(allowFeatureNotifyCheckBox);
			generalSettingsGroup.Controls.Add(allowDefectNotifyCheckBox);
			generalSettingsGroup.Controls.Add(registrationNotificationEmailTextBox);
			generalSettingsGroup.Controls.Add(label15);
			generalSettingsGroup.Controls.Add(titleTextBox);
			generalSettingsGroup.Controls.Add(customerPortalBaseUrl);
			generalSettingsGroup.Controls.Add(label66);
			generalSettingsGroup.Controls.Add(label21);
			generalSettingsGroup.Controls.Add(allowSelfRegistrationCheckBox);
			generalSettingsGroup.Controls.Add(sendRegistrationNotificationCheckBox);
			generalSettingsGroup.Controls.Add(requireApprovalCheckBox);
			generalSettingsGroup.FlatStyle = FlatStyle.System;
			generalSettingsGroup.Location = new System.Drawing.Point(1085, 409);
			generalSettingsGroup.Name = "generalSettingsGroup";
			generalSettingsGroup.Size = new System.Drawing.Size(747, 598);
			generalSettingsGroup.TabIndex = 3;
			generalSettingsGroup.TabStop = false;
			generalSettingsGroup.Text = "res_manageCPSettings_GeneralGroup";
			allowVotingCheckBox.AutoSize = true;
			allowVotingCheckBox.Location = new System.Drawing.Point(8, 303);
			allowVotingCheckBox.Name = "allowVotingCheckBox";
			allowVotingCheckBox.Size = new System.Drawing.Size(197, 17);
			allowVotingCheckBox.TabIndex = 8;
			allowVotingCheckBox.Text = "res_manageCPSettings_AllowVoting";
			allowVotingCheckBox.UseVisualStyleBackColor = true;
			allowPasteCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowPasteCheckBox.FlatStyle = FlatStyle.System;
			allowPasteCheckBox.Location = new System.Drawing.Point(8, 276);
			allowPasteCheckBox.Name = "allowPasteCheckBox";
			allowPasteCheckBox.Size = new System.Drawing.Size(733, 24);
			allowPasteCheckBox.TabIndex = 7;
			allowPasteCheckBox.Text = "res_manageCPSettings_AllowPaste";
			allowPasteCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			allowPasteCheckBox.UseVisualStyleBackColor = true;
			allowIncidentNotifyCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowIncidentNotifyCheckBox.FlatStyle = FlatStyle.System;
			allowIncidentNotifyCheckBox.Location = new System.Drawing.Point(8, 249);
			allowIncidentNotifyCheckBox.Name = "allowIncidentNotifyCheckBox";
			allowIncidentNotifyCheckBox.Size = new System.Drawing.Size(733, 24);
			allowIncidentNotifyCheckBox.TabIndex = 7;
			allowIncidentNotifyCheckBox.Text = "res_manageCPSettings_AllowIncidentNotify";
			allowIncidentNotifyCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			allowIncidentNotifyCheckBox.UseVisualStyleBackColor = true;
			allowTaskNotifyCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowTaskNotifyCheckBox.FlatStyle = FlatStyle.System;
			allowTaskNotifyCheckBox.Location = new System.Drawing.Point(8, 222);
			allowTaskNotifyCheckBox.Name = "allowTaskNotifyCheckBox";
			allowTaskNotifyCheckBox.Size = new System.Drawing.Size(733, 24);
			allowTaskNotifyCheckBox.TabIndex = 7;
			allowTaskNotifyCheckBox.Text = "res_manageCPSettings_AllowTaskNotify";
			allowTaskNotifyCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			allowTaskNotifyCheckBox.UseVisualStyleBackColor = true;
			allowFeatureNotifyCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowFeatureNotifyCheckBox.FlatStyle = FlatStyle.System;
			allowFeatureNotifyCheckBox.Location = new System.Drawing.Point(8, 195);
			allowFeatureNotifyCheckBox.Name = "allowFeatureNotifyCheckBox";
			allowFeatureNotifyCheckBox.Size = new System.Drawing.Size(733, 24);
			allowFeatureNotifyCheckBox.TabIndex = 7;
			allowFeatureNotifyCheckBox.Text = "res_manageCPSettings_AllowFeatureNotify";
			allowFeatureNotifyCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			allowFeatureNotifyCheckBox.UseVisualStyleBackColor = true;
			allowDefectNotifyCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowDefectNotifyCheckBox.FlatStyle = FlatStyle.System;
			allowDefectNotifyCheckBox.Location = new System.Drawing.Point(8, 168);
			allowDefectNotifyCheckBox.Name = "allowDefectNotifyCheckBox";
			allowDefectNotifyCheckBox.Size = new System.Drawing.Size(733, 24);
			allowDefectNotifyCheckBox.TabIndex = 7;
			allowDefectNotifyCheckBox.Text = "res_manageCPSettings_AllowDefectNotify";
			allowDefectNotifyCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			allowDefectNotifyCheckBox.UseVisualStyleBackColor = true;
			registrationNotificationEmailTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			registrationNotificationEmailTextBox.Location = new System.Drawing.Point(248, 135);
			registrationNotificationEmailTextBox.Name = "registrationNotificationEmailTextBox";
			registrationNotificationEmailTextBox.Size = new System.Drawing.Size(493, 20);
			registrationNotificationEmailTextBox.TabIndex = 6;
			label15.FlatStyle = FlatStyle.System;
			label15.Location = new System.Drawing.Point(4, 139);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(240, 16);
			label15.TabIndex = 5;
			label15.Text = "res_manageCPSettings_RegistrationNotificationEmail";
			label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			titleTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			titleTextBox.Location = new System.Drawing.Point(220, 21);
			titleTextBox.Name = "titleTextBox";
			titleTextBox.Size = new System.Drawing.Size(521, 20);
			titleTextBox.TabIndex = 6;
			customerPortalBaseUrl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			customerPortalBaseUrl.Location = new System.Drawing.Point(220, 49);
			customerPortalBaseUrl.Name = "customerPortalBaseUrl";
			customerPortalBaseUrl.Size = new System.Drawing.Size(521, 20);
			customerPortalBaseUrl.TabIndex = 6;
			label66.FlatStyle = FlatStyle.System;
			label66.Location = new System.Drawing.Point(8, 25);
			label66.Name = "label66";
			label66.Size = new System.Drawing.Size(208, 16);
			label66.TabIndex = 5;
			label66.Text = "res_manageCPSettingForm_PageTitle";
			label66.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label21.FlatStyle = FlatStyle.System;
			label21.Location = new System.Drawing.Point(8, 53);
			label21.Name = "label21";
			label21.Size = new System.Drawing.Size(208, 16);
			label21.TabIndex = 5;
			label21.Text = "res_manageCPSettingForm_BaseURL";
			label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			allowSelfRegistrationCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowSelfRegistrationCheckBox.FlatStyle = FlatStyle.System;
			allowSelfRegistrationCheckBox.Location = new System.Drawing.Point(8, 73);
			allowSelfRegistrationCheckBox.Name = "allowSelfRegistrationCheckBox";
			allowSelfRegistrationCheckBox.Size = new System.Drawing.Size(731, 16);
			allowSelfRegistrationCheckBox.TabIndex = 0;
			allowSelfRegistrationCheckBox.Text = "res_manageCPSettings_AllowSelfRegistration";
			allowSelfRegistrationCheckBox.CheckedChanged += new System.EventHandler(allowSelfRegistrationCheckBox_CheckedChanged);
			sendRegistrationNotificationCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			sendRegistrationNotificationCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			sendRegistrationNotificationCheckBox.FlatStyle = FlatStyle.System;
			sendRegistrationNotificationCheckBox.Location = new System.Drawing.Point(24, 111);
			sendRegistrationNotificationCheckBox.Name = "sendRegistrationNotificationCheckBox";
			sendRegistrationNotificationCheckBox.Size = new System.Drawing.Size(715, 24);
			sendRegistrationNotificationCheckBox.TabIndex = 0;
			sendRegistrationNotificationCheckBox.Text = "res_manageCPSettings_SendRegistrationNotification";
			sendRegistrationNotificationCheckBox.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			sendRegistrationNotificationCheckBox.CheckedChanged += new System.EventHandler(sendRegistrationNotificationCheckBox_CheckedChanged);
			requireApprovalCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			requireApprovalCheckBox.FlatStyle = FlatStyle.System;
			requireApprovalCheckBox.Location = new System.Drawing.Point(24, 93);
			requireApprovalCheckBox.Name = "requireApprovalCheckBox";
			requireApprovalCheckBox.Size = new System.Drawing.Size(715, 16);
			requireApprovalCheckBox.TabIndex = 0;
			requireApprovalCheckBox.Text = "res_manageCPSettings_RequireApproval";
			newUserIncidentsGroup.Controls.Add(newUserIncidentsIncludeCompanyIncidentsCheckBox);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentAddAttachmentOwn);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentViewPublicAttachmentCheckBox);
			newUserIncidentsGroup.Controls.Add(label38);
			newUserIncidentsGroup.Controls.Add(newUserIncidentViewFilterCombo);
			newUserIncidentsGroup.Controls.Add(newUserIncidentViewProjectCombo);
			newUserIncidentsGroup.Controls.Add(newUserIncidentAddEditProjectCombo);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentViewPublicCheckBox);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentAddCheckBox);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentEditPublicCheckBox);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentAddAttachmentPublic);
			newUserIncidentsGroup.Controls.Add(label39);
			newUserIncidentsGroup.Controls.Add(label40);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentEditOwnCheckBox);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentViewOwnCheckBox);
			newUserIncidentsGroup.Controls.Add(allowNewUserIncidentViewOwnAttachmentCheckBox);
			newUserIncidentsGroup.FlatStyle = FlatStyle.System;
			newUserIncidentsGroup.Location = new System.Drawing.Point(1692, 730);
			newUserIncidentsGroup.Name = "newUserIncidentsGroup";
			newUserIncidentsGroup.Size = new System.Drawing.Size(436, 376);
			newUserIncidentsGroup.TabIndex = 9;
			newUserIncidentsGroup.TabStop = false;
			newUserIncidentsGroup.Text = "res_manageCPSettings_NewUserIncidentsGroup";
			newUserIncidentsIncludeCompanyIncidentsCheckBox.FlatStyle = FlatStyle.System;
			newUserIncidentsIncludeCompanyIncidentsCheckBox.Location = new System.Drawing.Point(18, 318);
			newUserIncidentsIncludeCompanyIncidentsCheckBox.Name = "newUserIncidentsIncludeCompanyIncidentsCheckBox";
			newUserIncidentsIncludeCompanyIncidentsCheckBox.Size = new System.Drawing.Size(408, 20);
			newUserIncidentsIncludeCompanyIncidentsCheckBox.TabIndex = 29;
			newUserIncidentsIncludeCompanyIncidentsCheckBox.Text = "res_manageCPSettings_NewUserIncidentsIncludeCompanyIncidents";
			newUserIncidentsIncludeCompanyIncidentsCheckBox.UseVisualStyleBackColor = true;
			allowNewUserIncidentAddAttachmentOwn.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowNewUserIncidentAddAttachmentOwn.FlatStyle = FlatStyle.System;
			allowNewUserIncidentAddAttachmentOwn.Location = new System.Drawing.Point(18, 294);
			allowNewUserIncidentAddAttachmentOwn.Name = "allowNewUserIncidentAddAttachmentOwn";
			allowNewUserIncidentAddAttachmentOwn.Size = new System.Drawing.Size(408, 20);
			allowNewUserIncidentAddAttachmentOwn.TabIndex = 25;
			allowNewUserIncidentAddAttachmentOwn.Text = "res_manageCPSettings_AllowNewUserIncidentAddAttachmentOwn";
			allowNewUserIncidentViewPublicAttachmentCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowNewUserIncidentViewPublicAttachmentCheckBox.FlatStyle = FlatStyle.System;
			allowNewUserIncidentViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(62, 170);
			allowNewUserIncidentViewPublicAttachmentCheckBox.Name = "allowNewUserIncidentViewPublicAttachmentCheckBox";
			allowNewUserIncidentViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(364, 20);
			allowNewUserIncidentViewPublicAttachmentCheckBox.TabIndex = 24;
			allowNewUserIncidentViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserIncidentViewPublicAttachment";
			label38.FlatStyle = FlatStyle.System;
			label38.Location = new System.Drawing.Point(6, 98);
			label38.Name = "label38";
			label38.Size = new System.Drawing.Size(252, 16);
			label38.TabIndex = 23;
			label38.Text = "res_manageCPSettingsForm_IncidentViewProject";
			label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			newUserIncidentViewFilterCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			newUserIncidentViewFilterCombo.DataTableSource = null;
			newUserIncidentViewFilterCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			newUserIncidentViewFilterCombo.DropDownWidth = 250;
			newUserIncidentViewFilterCombo.Location = new System.Drawing.Point(262, 118);
			newUserIncidentViewFilterCombo.Name = "newUserIncidentViewFilterCombo";
			newUserIncidentViewFilterCombo.Size = new System.Drawing.Size(164, 21);
			newUserIncidentViewFilterCombo.TabIndex = 20;
			newUserIncidentViewProjectCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			newUserIncidentViewProjectCombo.DataTableSource = null;
			newUserIncidentViewProjectCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			newUserIncidentViewProjectCombo.DropDownWidth = 250;
			newUserIncidentViewProjectCombo.Location = new System.Drawing.Point(262, 94);
			newUserIncidentViewProjectCombo.Name = "newUserIncidentViewProjectCombo";
			newUserIncidentViewProjectCombo.Size = new System.Drawing.Size(164, 21);
			newUserIncidentViewProjectCombo.TabIndex = 18;
			newUserIncidentAddEditProjectCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			newUserIncidentAddEditProjectCombo.DataTableSource = null;
			newUserIncidentAddEditProjectCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			newUserIncidentAddEditProjectCombo.DropDownWidth = 250;
			newUserIncidentAddEditProjectCombo.Location = new System.Drawing.Point(264, 44);
			newUserIncidentAddEditProjectCombo.Name = "newUserIncidentAddEditProjectCombo";
			newUserIncidentAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
			newUserIncidentAddEditProjectCombo.TabIndex = 19;
			allowNewUserIncidentViewPublicCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowNewUserIncidentViewPublicCheckBox.FlatStyle = FlatStyle.System;
			allowNewUserIncidentViewPublicCheckBox.Location = new System.Drawing.Point(8, 72);
			allowNewUserIncidentViewPublicCheckBox.Name = "allowNewUserIncidentViewPublicCheckBox";
			allowNewUserIncidentViewPublicCheckBox.Size = new System.Drawing.Size(420, 20);
			allowNewUserIncidentViewPublicCheckBox.TabIndex = 15;
			allowNewUserIncidentViewPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserIncidentViewPublic";
			allowNewUserIncidentViewPublicCheckBox.CheckedChanged += new System.EventHandler(allowNewUserIncidentViewPublicCheckBox_CheckedChanged);
			allowNewUserIncidentAddCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowNewUserIncidentAddCheckBox.FlatStyle = FlatStyle.System;
			allowNewUserIncidentAddCheckBox.Location = new System.Drawing.Point(8, 20);
			allowNewUserIncidentAddCheckBox.Name = "allowNewUserIncidentAddCheckBox";
			allowNewUserIncidentAddCheckBox.Size = new System.Drawing.Size(420, 20);
			allowNewUserIncidentAddCheckBox.TabIndex = 14;
			allowNewUserIncidentAddCheckBox.Text = "res_manageCPSettings_AllowNewUserIncidentAdd";
			allowNewUserIncidentAddCheckBox.CheckedChanged += new System.EventHandler(allowNewUserIncidentAddCheckBox_CheckedChanged);
			allowNewUserIncidentEditPublicCheckBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowNewUserIncidentEditPublicCheckBox.FlatStyle = FlatStyle.System;
			allowNewUserIncidentEditPublicCheckBox.Location = new System.Drawing.Point(62, 146);
			allowNewUserIncidentEditPublicCheckBox.Name = "allowNewUserIncidentEditPublicCheckBox";
			allowNewUserIncidentEditPublicCheckBox.Size = new System.Drawing.Size(364, 20);
			allowNewUserIncidentEditPublicCheckBox.TabIndex = 17;
			allowNewUserIncidentEditPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserIncidentEditPublic";
			allowNewUserIncidentEditPublicCheckBox.CheckedChanged += new System.EventHandler(allowNewUserIncidentEditPublicCheckBox_CheckedChanged);
			allowNewUserIncidentAddAttachmentPublic.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			allowNewUserIncidentAddAttachmentPublic.FlatStyle = FlatStyle.System;
			allowNewUserIncidentAddAttachmentPublic.Location = new System.Drawing.Point(62, 194);
			allowNewUserIncidentAddAttachmentPublic.Name = "allowNewUserIncidentAddAttachmentPublic";
			allowNewUserIncidentAddAttachmentPublic.Size = new System.Drawing.Size(364, 20);
			allowNewUserIncidentAddAttachmentPublic.TabIndex = 16;
			allowNewUserIncidentAddAttachmentPublic.Text = "res_manageCPSettings_AllowNewUserIncidentAddAttachmentPublic";
			label39.FlatStyle = FlatStyle.System;
			label39.Location = new System.Drawing.Point(6, 122);
			label39.Name = "label39";
			label39.Size = new System.Drawing.Size(252, 16);
			label39.TabIndex = 22;
			label39.Text = "res_manageCPSettingsForm_IncidentViewFilter";
			label39.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			label40.FlatStyle = FlatStyle.System;
			label40.Location = new System.Drawing.Point(8, 44);
			label40.Name = "label40";
			label40.Size = new System.Drawing.Size(252, 24);
			label40.TabIndex = 21;
			label40.Text = "res_manageCPSettingsForm_IncidentAddEditProject";
			label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		}
		#endregion
	}
}
