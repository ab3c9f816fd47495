using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
    public sealed partial class ManageCustomerPortalSettingsForm : Form
    {
        // Please put all InitializeComponent code in this method.
        // This is odd because of forms being split partial classes.
        // The Visual Studio builder makes changes to the InitializeComponent method and that
        // causes merge conflicts because there are multiple versions of the method for each form class.
        // By splitting InitializeComponent up into more than one method these merge conflicts are reduced quite a bit.
        private void InitializeComponentPart2()
        {
            // anonymousTasksUserGroup
            anonymousTasksUserGroup.Text = "res_manageCPSettings_AnonymousTasksGroup";

            // allowAnonymousTaskViewPublicAttachmentCheckBox
            allowAnonymousTaskViewPublicAttachmentCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            allowAnonymousTaskViewPublicAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            allowAnonymousTaskViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(84, 138);
            allowAnonymousTaskViewPublicAttachmentCheckBox.Name = "allowAnonymousTaskViewPublicAttachmentCheckBox";
            allowAnonymousTaskViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(340, 20);
            allowAnonymousTaskViewPublicAttachmentCheckBox.TabIndex = 14;
            allowAnonymousTaskViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowAnonTaskViewPublicAttachment";
            // label60
            label60.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label60.Location = new System.Drawing.Point(8, 70);
            label60.Name = "label60";
            label60.Size = new System.Drawing.Size(248, 16);
            label60.TabIndex = 13;
            label60.Text = "res_manageCPSettingsForm_TaskViewProject";
            label60.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // anonymousTaskViewFilterCombo
            this.anonymousTaskViewFilterCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.anonymousTaskViewFilterCombo.DataTableSource = null;
            this.anonymousTaskViewFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.anonymousTaskViewFilterCombo.DropDownWidth = 250;
            this.anonymousTaskViewFilterCombo.Location = new System.Drawing.Point(260, 90);
            this.anonymousTaskViewFilterCombo.Name = "anonymousTaskViewFilterCombo";
            this.anonymousTaskViewFilterCombo.Size = new System.Drawing.Size(164, 21);
            this.anonymousTaskViewFilterCombo.TabIndex = 10;
            // anonymousTaskViewProjectCombo
            this.anonymousTaskViewProjectCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.anonymousTaskViewProjectCombo.DataTableSource = null;
            this.anonymousTaskViewProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.anonymousTaskViewProjectCombo.DropDownWidth = 250;
            this.anonymousTaskViewProjectCombo.Location = new System.Drawing.Point(260, 66);
            this.anonymousTaskViewProjectCombo.Name = "anonymousTaskViewProjectCombo";
            this.anonymousTaskViewProjectCombo.Size = new System.Drawing.Size(164, 21);
            this.anonymousTaskViewProjectCombo.TabIndex = 8;
            // anonymousTaskAddEditProjectCombo
            this.anonymousTaskAddEditProjectCombo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.anonymousTaskAddEditProjectCombo.DataTableSource = null;
            this.anonymousTaskAddEditProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.anonymousTaskAddEditProjectCombo.DropDownWidth = 250;
            this.anonymousTaskAddEditProjectCombo.Location = new System.Drawing.Point(260, 214);
            this.anonymousTaskAddEditProjectCombo.Name = "anonymousTaskAddEditProjectCombo";
            this.anonymousTaskAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
            this.anonymousTaskAddEditProjectCombo.TabIndex = 9;
            // allowAnonymousTaskViewPublicCheckBox
            allowAnonymousTaskViewPublicCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            allowAnonymousTaskViewPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            allowAnonymousTaskViewPublicCheckBox.Location = new System.Drawing.Point(44, 44);
            allowAnonymousTaskViewPublicCheckBox.Name = "allowAnonymousTaskViewPublicCheckBox";
            allowAnonymousTaskViewPublicCheckBox.Size = new System.Drawing.Size(384, 20);
            allowAnonymousTaskViewPublicCheckBox.TabIndex = 5;
            allowAnonymousTaskViewPublicCheckBox.Text = "res_manageCPSettings_AllowAnonTaskViewPublic";
            allowAnonymousTaskViewPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousTaskViewPublicCheckBox_CheckedChanged);
            // allowAnonymousTaskAddCheckBox
            allowAnonymousTaskAddCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            allowAnonymousTaskAddCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            allowAnonymousTaskAddCheckBox.Location = new System.Drawing.Point(40, 190);
            allowAnonymousTaskAddCheckBox.Name = "allowAnonymousTaskAddCheckBox";
            allowAnonymousTaskAddCheckBox.Size = new System.Drawing.Size(384, 20);
            allowAnonymousTaskAddCheckBox.TabIndex = 4;
            allowAnonymousTaskAddCheckBox.Text = "res_manageCPSettings_AllowAnonTaskAdd";
            allowAnonymousTaskAddCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousTaskAddCheckBox_CheckedChanged);
            // allowAnonymousTaskEditPublicCheckBox
            allowAnonymousTaskEditPublicCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            allowAnonymousTaskEditPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            allowAnonymousTaskEditPublicCheckBox.Location = new System.Drawing.Point(84, 162);
            allowAnonymousTaskEditPublicCheckBox.Name = "allowAnonymousTaskEditPublicCheckBox";
            allowAnonymousTaskEditPublicCheckBox.Size = new System.Drawing.Size(340, 20);
            allowAnonymousTaskEditPublicCheckBox.TabIndex = 7;
            allowAnonymousTaskEditPublicCheckBox.Text = "res_manageCPSettings_AllowAnonTaskEditPublic";
            allowAnonymousTaskEditPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousTaskEditPublicCheckBox_CheckedChanged);
            // allowAnonymousTaskAddAttachmentPublic
            allowAnonymousTaskAddAttachmentPublic.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            allowAnonymousTaskAddAttachmentPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
            allowAnonymousTaskAddAttachmentPublic.Location = new System.Drawing.Point(84, 114);
            allowAnonymousTaskAddAttachmentPublic.Name = "allowAnonymousTaskAddAttachmentPublic";
            allowAnonymousTaskAddAttachmentPublic.Size = new System.Drawing.Size(340, 20);
            allowAnonymousTaskAddAttachmentPublic.TabIndex = 6;
            allowAnonymousTaskAddAttachmentPublic.Text = "res_manageCPSettings_AllowAnonTaskAddAttachmentPublic";
            // label61
            label61.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label61.Location = new System.Drawing.Point(8, 94);
            label61.Name = "label61";
            label61.Size = new System.Drawing.Size(248, 16);
            label61.TabIndex = 12;
            label61.Text = "res_manageCPSettingsForm_TaskViewFilter";
            label61.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // label62
            label62.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label62.Location = new System.Drawing.Point(8, 218);
            label62.Name = "label62";
            label62.Size = new System.Drawing.Size(248, 28);
            label62.TabIndex = 11;
            label62.Text = "res_manageCPSettingsForm_TaskAddEditProject";
            label62.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // allowAnonymousAccessTasksCheckBox
            allowAnonymousAccessTasksCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            allowAnonymousAccessTasksCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            allowAnonymousAccessTasksCheckBox.Location = new System.Drawing.Point(8, 20);
            allowAnonymousAccessTasksCheckBox.Name = "allowAnonymousAccessTasksCheckBox";
            allowAnonymousAccessTasksCheckBox.Size = new System.Drawing.Size(420, 20);
            allowAnonymousAccessTasksCheckBox.TabIndex = 0;
            allowAnonymousAccessTasksCheckBox.Text = "res_manageCPSettings_AllowAnonymous";
            allowAnonymousAccessTasksCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousAccessTasksCheckBox_CheckedChanged);
            // taskSearchFieldsGroupBox
            taskSearchFieldsGroupBox.Controls.Add(this.taskSearchFieldsCheckedListBox);
            taskSearchFieldsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            taskSearchFieldsGroupBox.Location = new System.Drawing.Point(1109, 1022);
            taskSearchFieldsGroupBox.Name = "taskSearchFieldsGroupBox";
            taskSearchFieldsGroupBox.Size = new System.Drawing.Size(200, 100);
            taskSearchFieldsGroupBox.TabIndex = 20;
            taskSearchFieldsGroupBox.TabStop = false;
            taskSearchFieldsGroupBox.Text = "res_manageCPSettings_TaskSearchOption";
            // taskSearchFieldsCheckedListBox
            this.taskSearchFieldsCheckedListBox.CheckOnClick = true;
            this.taskSearchFieldsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskSearchFieldsCheckedListBox.FormattingEnabled = true;
            this.taskSearchFieldsCheckedListBox.Location = new System.Drawing.Point(3, 16);
            this.taskSearchFieldsCheckedListBox.Name = "taskSearchFieldsCheckedListBox";
            this.taskSearchFieldsCheckedListBox.Size = new System.Drawing.Size(194, 79);
            this.taskSearchFieldsCheckedListBox.TabIndex = 1;
            // anonymousGeneralGroupBox
            anonymousGeneralGroupBox.Controls.Add(this.anonymousWikiPageHeightTextBox);
            anonymousGeneralGroupBox.Controls.Add(this.anonymousRowCountTextBox);
            anonymousGeneralGroupBox.Controls.Add(label32);
            anonymousGeneralGroupBox.Controls.Add(label16);
            anonymousGeneralGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            anonymousGeneralGroupBox.Location = new System.Drawing.Point(1603, 59);
            anonymousGeneralGroupBox.Name = "anonymousGeneralGroupBox";
            anonymousGeneralGroupBox.Size = new System.Drawing.Size(439, 100);
            anonymousGeneralGroupBox.TabIndex = 16;
            anonymousGeneralGroupBox.TabStop = false;
            anonymousGeneralGroupBox.Text = "res_manageCPSettings_AnonymousGeneralHeader";
            // anonymousWikiPageHeightTextBox
            this.anonymousWikiPageHeightTextBox.Location = new System.Drawing.Point(240, 47);
            this.anonymousWikiPageHeightTextBox.Name = "anonymousWikiPageHeightTextBox";
            this.anonymousWikiPageHeightTextBox.Size = new System.Drawing.Size(36, 20);
            this.anonymousWikiPageHeightTextBox.TabIndex = 1;
            // anonymousRowCountTextBox
            this.anonymousRowCountTextBox.Location = new System.Drawing.Point(240, 21);
            this.anonymousRowCountTextBox.Name = "anonymousRowCountTextBox";
            this.anonymousRowCountTextBox.Size = new System.Drawing.Size(36, 20);
            this.anonymousRowCountTextBox.TabIndex = 1;
            // label32
            label32.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label32.Location = new System.Drawing.Point(6, 50);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(223, 13);
            label32.TabIndex = 0;
            label32.Text = "res_manageCPSettings_AnonymousWikiPageHeight";
            label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // label16
            label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label16.Location = new System.Drawing.Point(6, 24);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(223, 13);
            label16.TabIndex = 0;
            label16.Text = "res_manageCPSettings_AnonymousPageSize";
            label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // emailSettingsGroup
            emailSettingsGroup.Controls.Add(label22);
            emailSettingsGroup.Controls.Add(this.fromEmailAddress);
            emailSettingsGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            emailSettingsGroup.Location = new System.Drawing.Point(1082, 521);
            emailSettingsGroup.Name = "emailSettingsGroup";
            emailSettingsGroup.Size = new System.Drawing.Size(436, 280);
            emailSettingsGroup.TabIndex = 3;
            emailSettingsGroup.TabStop = false;
            emailSettingsGroup.Text = "res_manageCPSettings_EmailNotificationGroup";
            // label22
            label22.AutoSize = true;
            label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label22.Location = new System.Drawing.Point(12, 24);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(113, 13);
            label22.TabIndex = 1;
            label22.Text = "res_fromAddressLiteral";
            label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // fromEmailAddress
            this.fromEmailAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.fromEmailAddress.Location = new System.Drawing.Point(11, 43);
            this.fromEmailAddress.Name = "fromEmailAddress";
            this.fromEmailAddress.Size = new System.Drawing.Size(224, 20);
            this.fromEmailAddress.TabIndex = 0;
            // newUserWikiPagesGroupBox
            newUserWikiPagesGroupBox.Controls.Add(this.allowNewUserAddWikiCommentsCheckBox);
            newUserWikiPagesGroupBox.Controls.Add(this.allowNewUserViewWikiCommentsCheckBox);
            newUserWikiPagesGroupBox.Controls.Add(label36);
            newUserWikiPagesGroupBox.Controls.Add(this.newUserWikiPageAddEditProjectComboBox);
            newUserWikiPagesGroupBox.Controls.Add(this.allowNewUserAddWikiPagesCheckBox);
            newUserWikiPagesGroupBox.Controls.Add(this.allowNewUserAddWikiAttachmentsCheckBox);
            newUserWikiPagesGroupBox.Controls.Add(this.allowNewUserEditWikiPagesCheckBox);
            newUserWikiPagesGroupBox.Controls.Add(this.allowNewUserViewWikiPagesCheckBox);
            newUserWikiPagesGroupBox.Controls.Add(label19);
            newUserWikiPagesGroupBox.Controls.Add(label20);
            newUserWikiPagesGroupBox.Controls.Add(this.newUserWikiPageProjectComboBox);
            newUserWikiPagesGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            newUserWikiPagesGroupBox.Location = new System.Drawing.Point(2540, 154);
            newUserWikiPagesGroupBox.Name = "newUserWikiPagesGroupBox";
            newUserWikiPagesGroupBox.Size = new System.Drawing.Size(529, 280);
            newUserWikiPagesGroupBox.TabIndex = 19;
            newUserWikiPagesGroupBox.TabStop = false;
            newUserWikiPagesGroupBox.Text = "res_manageCPSettings_NewUserWikiPagesHeader";
            // allowNewUserAddWikiCommentsCheckBox
            this.allowNewUserAddWikiCommentsCheckBox.AutoSize = true;
            this.allowNewUserAddWikiCommentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserAddWikiCommentsCheckBox.Location = new System.Drawing.Point(32, 198);
            this.allowNewUserAddWikiCommentsCheckBox.Name = "allowNewUserAddWikiCommentsCheckBox";
            this.allowNewUserAddWikiCommentsCheckBox.Size = new System.Drawing.Size(281, 18);
            this.allowNewUserAddWikiCommentsCheckBox.TabIndex = 30;
            this.allowNewUserAddWikiCommentsCheckBox.Text = "res_manageCPSettings_NewUserAddWikiComments";
            this.allowNewUserAddWikiCommentsCheckBox.UseVisualStyleBackColor = true;
            // allowNewUserViewWikiCommentsCheckBox
            this.allowNewUserViewWikiCommentsCheckBox.AutoSize = true;
            this.allowNewUserViewWikiCommentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserViewWikiCommentsCheckBox.Location = new System.Drawing.Point(14, 174);
            this.allowNewUserViewWikiCommentsCheckBox.Name = "allowNewUserViewWikiCommentsCheckBox";
            this.allowNewUserViewWikiCommentsCheckBox.Size = new System.Drawing.Size(285, 18);
            this.allowNewUserViewWikiCommentsCheckBox.TabIndex = 30;
            this.allowNewUserViewWikiCommentsCheckBox.Text = "res_manageCPSettings_NewUserViewWikiComments";
            this.allowNewUserViewWikiCommentsCheckBox.UseVisualStyleBackColor = true;
            this.allowNewUserViewWikiCommentsCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserViewWikiCommentsCheckBox_CheckedChanged);
            // label36
            label36.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label36.Location = new System.Drawing.Point(12, 152);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(223, 13);
            label36.TabIndex = 29;
            label36.Text = "res_manageCPSettings_NewUserWikiPageProject_AddEdit";
            label36.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // newUserWikiPageAddEditProjectComboBox
            this.newUserWikiPageAddEditProjectComboBox.DataTableSource = null;
            this.newUserWikiPageAddEditProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newUserWikiPageAddEditProjectComboBox.DropDownWidth = 250;
            this.newUserWikiPageAddEditProjectComboBox.Location = new System.Drawing.Point(244, 146);
            this.newUserWikiPageAddEditProjectComboBox.Name = "newUserWikiPageAddEditProjectComboBox";
            this.newUserWikiPageAddEditProjectComboBox.Size = new System.Drawing.Size(171, 21);
            this.newUserWikiPageAddEditProjectComboBox.TabIndex = 28;
            // allowNewUserAddWikiPagesCheckBox
            this.allowNewUserAddWikiPagesCheckBox.AutoSize = true;
            this.allowNewUserAddWikiPagesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserAddWikiPagesCheckBox.Location = new System.Drawing.Point(64, 76);
            this.allowNewUserAddWikiPagesCheckBox.Name = "allowNewUserAddWikiPagesCheckBox";
            this.allowNewUserAddWikiPagesCheckBox.Size = new System.Drawing.Size(262, 18);
            this.allowNewUserAddWikiPagesCheckBox.TabIndex = 27;
            this.allowNewUserAddWikiPagesCheckBox.Text = "res_manageCPSettings_NewUserAddWikiPages";
            this.allowNewUserAddWikiPagesCheckBox.UseVisualStyleBackColor = true;
            this.allowNewUserAddWikiPagesCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserAddWikiPagesCheckBox_CheckedChanged);
            // allowNewUserAddWikiAttachmentsCheckBox
            this.allowNewUserAddWikiAttachmentsCheckBox.AutoSize = true;
            this.allowNewUserAddWikiAttachmentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserAddWikiAttachmentsCheckBox.Location = new System.Drawing.Point(64, 124);
            this.allowNewUserAddWikiAttachmentsCheckBox.Name = "allowNewUserAddWikiAttachmentsCheckBox";
            this.allowNewUserAddWikiAttachmentsCheckBox.Size = new System.Drawing.Size(286, 18);
            this.allowNewUserAddWikiAttachmentsCheckBox.TabIndex = 26;
            this.allowNewUserAddWikiAttachmentsCheckBox.Text = "res_manageCPSettings_NewUserAddWikiAttachment";
            this.allowNewUserAddWikiAttachmentsCheckBox.UseVisualStyleBackColor = true;
            // allowNewUserEditWikiPagesCheckBox
            this.allowNewUserEditWikiPagesCheckBox.AutoSize = true;
            this.allowNewUserEditWikiPagesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserEditWikiPagesCheckBox.Location = new System.Drawing.Point(64, 100);
            this.allowNewUserEditWikiPagesCheckBox.Name = "allowNewUserEditWikiPagesCheckBox";
            this.allowNewUserEditWikiPagesCheckBox.Size = new System.Drawing.Size(261, 18);
            this.allowNewUserEditWikiPagesCheckBox.TabIndex = 26;
            this.allowNewUserEditWikiPagesCheckBox.Text = "res_manageCPSettings_NewUserEditWikiPages";
            this.allowNewUserEditWikiPagesCheckBox.UseVisualStyleBackColor = true;
            this.allowNewUserEditWikiPagesCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserEditWikiPagesCheckBox_CheckedChanged);
            // allowNewUserViewWikiPagesCheckBox
            this.allowNewUserViewWikiPagesCheckBox.AutoSize = true;
            this.allowNewUserViewWikiPagesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserViewWikiPagesCheckBox.Location = new System.Drawing.Point(14, 24);
            this.allowNewUserViewWikiPagesCheckBox.Name = "allowNewUserViewWikiPagesCheckBox";
            this.allowNewUserViewWikiPagesCheckBox.Size = new System.Drawing.Size(266, 18);
            this.allowNewUserViewWikiPagesCheckBox.TabIndex = 25;
            this.allowNewUserViewWikiPagesCheckBox.Text = "res_manageCPSettings_NewUserViewWikiPages";
            this.allowNewUserViewWikiPagesCheckBox.UseVisualStyleBackColor = true;
            this.allowNewUserViewWikiPagesCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserViewWikiPagesCheckBox_CheckedChanged);
            // label19
            label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label19.Location = new System.Drawing.Point(12, 52);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(223, 13);
            label19.TabIndex = 22;
            label19.Text = "res_manageCPSettings_NewUserWikiPageProject";
            label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // label20
            label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label20.Location = new System.Drawing.Point(-291, 55);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(223, 13);
            label20.TabIndex = 21;
            label20.Text = "res_manageCPSettings_AnonymousWikiPageProject";
            label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // newUserWikiPageProjectComboBox
            this.newUserWikiPageProjectComboBox.DataTableSource = null;
            this.newUserWikiPageProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newUserWikiPageProjectComboBox.DropDownWidth = 250;
            this.newUserWikiPageProjectComboBox.Location = new System.Drawing.Point(244, 46);
            this.newUserWikiPageProjectComboBox.Name = "newUserWikiPageProjectComboBox";
            this.newUserWikiPageProjectComboBox.Size = new System.Drawing.Size(171, 21);
            this.newUserWikiPageProjectComboBox.TabIndex = 21;
            this.newUserWikiPageProjectComboBox.SelectedIndexChanged += new System.EventHandler(this.newUserWikiPageProjectComboBox_SelectedIndexChanged);
            // anonymousWikiPagesGroupBox
            anonymousWikiPagesGroupBox.Controls.Add(this.allowAnonymousAddWikiCommentsCheckBox);
            anonymousWikiPagesGroupBox.Controls.Add(this.allowAnonymousViewWikiCommentsCheckBox);
            anonymousWikiPagesGroupBox.Controls.Add(label37);
            anonymousWikiPagesGroupBox.Controls.Add(this.anonymousWikiPageAddEditProjectComboBox);
            anonymousWikiPagesGroupBox.Controls.Add(this.allowAnonymousAddWikiPagesCheckBox);
            anonymousWikiPagesGroupBox.Controls.Add(this.allowAnonymousAddWikiAttachmentsCheckBox);
            anonymousWikiPagesGroupBox.Controls.Add(this.allowAnonymousEditWikiPagesCheckBox);
            anonymousWikiPagesGroupBox.Controls.Add(this.allowAnonymousViewWikiPagesCheckBox);
            anonymousWikiPagesGroupBox.Controls.Add(label18);
            anonymousWikiPagesGroupBox.Controls.Add(this.anonymousWikiPageProjectComboBox);
            anonymousWikiPagesGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            anonymousWikiPagesGroupBox.Location = new System.Drawing.Point(2554, 520);
            anonymousWikiPagesGroupBox.Name = "anonymousWikiPagesGroupBox";
            anonymousWikiPagesGroupBox.Size = new System.Drawing.Size(529, 302);
            anonymousWikiPagesGroupBox.TabIndex = 18;
            anonymousWikiPagesGroupBox.TabStop = false;
            anonymousWikiPagesGroupBox.Text = "res_manageCPSettings_AnonymousWikiPagesHeader";
            // allowAnonymousAddWikiCommentsCheckBox
            this.allowAnonymousAddWikiCommentsCheckBox.AutoSize = true;
            this.allowAnonymousAddWikiCommentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowAnonymousAddWikiCommentsCheckBox.Location = new System.Drawing.Point(32, 198);
            this.allowAnonymousAddWikiCommentsCheckBox.Name = "allowAnonymousAddWikiCommentsCheckBox";
            this.allowAnonymousAddWikiCommentsCheckBox.Size = new System.Drawing.Size(292, 18);
            this.allowAnonymousAddWikiCommentsCheckBox.TabIndex = 27;
            this.allowAnonymousAddWikiCommentsCheckBox.Text = "res_manageCPSettings_AnonymousAddWikiComments";
            this.allowAnonymousAddWikiCommentsCheckBox.UseVisualStyleBackColor = true;
            // allowAnonymousViewWikiCommentsCheckBox
            this.allowAnonymousViewWikiCommentsCheckBox.AutoSize = true;
            this.allowAnonymousViewWikiCommentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowAnonymousViewWikiCommentsCheckBox.Location = new System.Drawing.Point(14, 174);
            this.allowAnonymousViewWikiCommentsCheckBox.Name = "allowAnonymousViewWikiCommentsCheckBox";
            this.allowAnonymousViewWikiCommentsCheckBox.Size = new System.Drawing.Size(296, 18);
            this.allowAnonymousViewWikiCommentsCheckBox.TabIndex = 27;
            this.allowAnonymousViewWikiCommentsCheckBox.Text = "res_manageCPSettings_AnonymousViewWikiComments";
            this.allowAnonymousViewWikiCommentsCheckBox.UseVisualStyleBackColor = true;
            this.allowAnonymousViewWikiCommentsCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousViewWikiCommentsCheckBox_CheckedChanged);
            // label37
            label37.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label37.Location = new System.Drawing.Point(12, 152);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(223, 13);
            label37.TabIndex = 26;
            label37.Text = "res_manageCPSettings_AnonymousWikiPageProject_AddEdit";
            label37.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // anonymousWikiPageAddEditProjectComboBox
            this.anonymousWikiPageAddEditProjectComboBox.DataTableSource = null;
            this.anonymousWikiPageAddEditProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.anonymousWikiPageAddEditProjectComboBox.DropDownWidth = 250;
            this.anonymousWikiPageAddEditProjectComboBox.Location = new System.Drawing.Point(244, 146);
            this.anonymousWikiPageAddEditProjectComboBox.Name = "anonymousWikiPageAddEditProjectComboBox";
            this.anonymousWikiPageAddEditProjectComboBox.Size = new System.Drawing.Size(171, 21);
            this.anonymousWikiPageAddEditProjectComboBox.TabIndex = 25;
            // allowAnonymousAddWikiPagesCheckBox
            this.allowAnonymousAddWikiPagesCheckBox.AutoSize = true;
            this.allowAnonymousAddWikiPagesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowAnonymousAddWikiPagesCheckBox.Location = new System.Drawing.Point(64, 76);
            this.allowAnonymousAddWikiPagesCheckBox.Name = "allowAnonymousAddWikiPagesCheckBox";
            this.allowAnonymousAddWikiPagesCheckBox.Size = new System.Drawing.Size(273, 18);
            this.allowAnonymousAddWikiPagesCheckBox.TabIndex = 24;
            this.allowAnonymousAddWikiPagesCheckBox.Text = "res_manageCPSettings_AnonymousAddWikiPages";
            this.allowAnonymousAddWikiPagesCheckBox.UseVisualStyleBackColor = true;
            this.allowAnonymousAddWikiPagesCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousAddWikiPagesCheckBox_CheckedChanged);
            // allowAnonymousAddWikiAttachmentsCheckBox
            this.allowAnonymousAddWikiAttachmentsCheckBox.AutoSize = true;
            this.allowAnonymousAddWikiAttachmentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowAnonymousAddWikiAttachmentsCheckBox.Location = new System.Drawing.Point(64, 124);
            this.allowAnonymousAddWikiAttachmentsCheckBox.Name = "allowAnonymousAddWikiAttachmentsCheckBox";
            this.allowAnonymousAddWikiAttachmentsCheckBox.Size = new System.Drawing.Size(297, 18);
            this.allowAnonymousAddWikiAttachmentsCheckBox.TabIndex = 23;
            this.allowAnonymousAddWikiAttachmentsCheckBox.Text = "res_manageCPSettings_AnonymousAddWikiAttachment";
            this.allowAnonymousAddWikiAttachmentsCheckBox.UseVisualStyleBackColor = true;
            // allowAnonymousEditWikiPagesCheckBox
            this.allowAnonymousEditWikiPagesCheckBox.AutoSize = true;
            this.allowAnonymousEditWikiPagesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowAnonymousEditWikiPagesCheckBox.Location = new System.Drawing.Point(64, 100);
            this.allowAnonymousEditWikiPagesCheckBox.Name = "allowAnonymousEditWikiPagesCheckBox";
            this.allowAnonymousEditWikiPagesCheckBox.Size = new System.Drawing.Size(272, 18);
            this.allowAnonymousEditWikiPagesCheckBox.TabIndex = 23;
            this.allowAnonymousEditWikiPagesCheckBox.Text = "res_manageCPSettings_AnonymousEditWikiPages";
            this.allowAnonymousEditWikiPagesCheckBox.UseVisualStyleBackColor = true;
            this.allowAnonymousEditWikiPagesCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousEditWikiPagesCheckBox_CheckedChanged);
            // allowAnonymousViewWikiPagesCheckBox
            this.allowAnonymousViewWikiPagesCheckBox.AutoSize = true;
            this.allowAnonymousViewWikiPagesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowAnonymousViewWikiPagesCheckBox.Location = new System.Drawing.Point(14, 24);
            this.allowAnonymousViewWikiPagesCheckBox.Name = "allowAnonymousViewWikiPagesCheckBox";
            this.allowAnonymousViewWikiPagesCheckBox.Size = new System.Drawing.Size(277, 18);
            this.allowAnonymousViewWikiPagesCheckBox.TabIndex = 22;
            this.allowAnonymousViewWikiPagesCheckBox.Text = "res_manageCPSettings_AnonymousViewWikiPages";
            this.allowAnonymousViewWikiPagesCheckBox.UseVisualStyleBackColor = true;
            this.allowAnonymousViewWikiPagesCheckBox.CheckedChanged += new System.EventHandler(this.allowAnonymousViewWikiPagesCheckBox_CheckedChanged);
            // label18
            label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label18.Location = new System.Drawing.Point(12, 52);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(223, 13);
            label18.TabIndex = 21;
            label18.Text = "res_manageCPSettings_AnonymousWikiPageProject";
            label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // anonymousWikiPageProjectComboBox
            this.anonymousWikiPageProjectComboBox.DataTableSource = null;
            this.anonymousWikiPageProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.anonymousWikiPageProjectComboBox.DropDownWidth = 250;
            this.anonymousWikiPageProjectComboBox.Location = new System.Drawing.Point(244, 46);
            this.anonymousWikiPageProjectComboBox.Name = "anonymousWikiPageProjectComboBox";
            this.anonymousWikiPageProjectComboBox.Size = new System.Drawing.Size(171, 21);
            this.anonymousWikiPageProjectComboBox.TabIndex = 20;
            this.anonymousWikiPageProjectComboBox.SelectedIndexChanged += new System.EventHandler(this.anonymousWikiPageProjectComboBox_SelectedIndexChanged);
            // newUserGeneralGroupBox
            newUserGeneralGroupBox.Controls.Add(this.newUserRowCountTextBox);
            newUserGeneralGroupBox.Controls.Add(label17);
            newUserGeneralGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            newUserGeneralGroupBox.Location = new System.Drawing.Point(1603, 161);
            newUserGeneralGroupBox.Name = "newUserGeneralGroupBox";
            newUserGeneralGroupBox.Size = new System.Drawing.Size(439, 100);
            newUserGeneralGroupBox.TabIndex = 17;
            newUserGeneralGroupBox.TabStop = false;
            newUserGeneralGroupBox.Text = "res_manageCPSettings_NewUserGeneralHeader";
            // newUserRowCountTextBox
            this.newUserRowCountTextBox.Location = new System.Drawing.Point(240, 21);
            this.newUserRowCountTextBox.Name = "newUserRowCountTextBox";
            this.newUserRowCountTextBox.Size = new System.Drawing.Size(36, 20);
            this.newUserRowCountTextBox.TabIndex = 1;
            // label17
            label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label17.Location = new System.Drawing.Point(6, 24);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(223, 13);
            label17.TabIndex = 0;
            label17.Text = "res_manageCPSettings_NewUserPageSize";
            label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // otherCookiesGroupBox
            otherCookiesGroupBox.Controls.Add(this.otherCookieListView);
            otherCookiesGroupBox.Controls.Add(this.otherCookiesToolStrip);
            otherCookiesGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            otherCookiesGroupBox.Location = new System.Drawing.Point(640, 925);
            otherCookiesGroupBox.Name = "otherCookiesGroupBox";
            otherCookiesGroupBox.Size = new System.Drawing.Size(419, 134);
            otherCookiesGroupBox.TabIndex = 15;
            otherCookiesGroupBox.TabStop = false;
            otherCookiesGroupBox.Text = "res_manageCPSettings_OtherCookiesGroup";
            // otherCookieListView
            this.otherCookieListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.otherCookieNameColumn});
            this.otherCookieListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherCookieListView.FullRowSelect = true;
            this.otherCookieListView.GridLines = true;
            this.otherCookieListView.HideSelection = false;
            this.otherCookieListView.Location = new System.Drawing.Point(3, 41);
            this.otherCookieListView.MultiSelect = false;
            this.otherCookieListView.Name = "otherCookieListView";
            this.otherCookieListView.Size = new System.Drawing.Size(413, 90);
            this.otherCookieListView.TabIndex = 1;
            this.otherCookieListView.UseCompatibleStateImageBehavior = false;
            this.otherCookieListView.View = System.Windows.Forms.View.Details;
            this.otherCookieListView.SelectedIndexChanged += new System.EventHandler(this.otherCookieListView_SelectedIndexChanged);
            // otherCookieNameColumn
            this.otherCookieNameColumn.Text = "res_manageCPSettingsForm_OtherCookieNameColumn";
            this.otherCookieNameColumn.Width = 374;
            // otherCookiesToolStrip
            this.otherCookiesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.otherCookiesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.addOtherCookieToolStripButton,
                        this.deleteOtherCookieToolStripButton});
            this.otherCookiesToolStrip.Location = new System.Drawing.Point(3, 16);
            this.otherCookiesToolStrip.Name = "otherCookiesToolStrip";
            this.otherCookiesToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.otherCookiesToolStrip.Size = new System.Drawing.Size(413, 25);
            this.otherCookiesToolStrip.TabIndex = 0;
            this.otherCookiesToolStrip.Text = "toolStrip1";
            // addOtherCookieToolStripButton
            this.addOtherCookieToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addOtherCookieToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.add2;
            this.addOtherCookieToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addOtherCookieToolStripButton.Name = "addOtherCookieToolStripButton";
            this.addOtherCookieToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addOtherCookieToolStripButton.Text = "toolStripButton1";
            this.addOtherCookieToolStripButton.ToolTipText = "res_manageCPSettings_AddOtherCookieToolTip";
            this.addOtherCookieToolStripButton.Click += new System.EventHandler(this.addOtherCookieToolStripButton_Click);
            // deleteOtherCookieToolStripButton
            this.deleteOtherCookieToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteOtherCookieToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.delete2;
            this.deleteOtherCookieToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteOtherCookieToolStripButton.Name = "deleteOtherCookieToolStripButton";
            this.deleteOtherCookieToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteOtherCookieToolStripButton.Text = "toolStripButton1";
            this.deleteOtherCookieToolStripButton.ToolTipText = "res_manageCPSettings_DeleteOtherCookieToolTip";
            this.deleteOtherCookieToolStripButton.Click += new System.EventHandler(this.deleteOtherCookieToolStripButton_Click);
            // embedHeadersGroupBox
            embedHeadersGroupBox.Controls.Add(this.txtEmbedWikiHeader);
            embedHeadersGroupBox.Controls.Add(this.lblEmbedWikiHeader);
            embedHeadersGroupBox.Controls.Add(this.txtEmbedIncidentHeader);
            embedHeadersGroupBox.Controls.Add(this.lblEmbedIncidentHeader);
            embedHeadersGroupBox.Controls.Add(this.txtEmbedTaskHeader);
            embedHeadersGroupBox.Controls.Add(this.lblEmbedTaskHeader);
            embedHeadersGroupBox.Controls.Add(this.txtEmbedFeatureHeader);
            embedHeadersGroupBox.Controls.Add(this.lblEmbedFeatureHeader);
            embedHeadersGroupBox.Controls.Add(this.txtEmbedDefectHeader);
            embedHeadersGroupBox.Controls.Add(this.lblEmbedDefectHeader);
            embedHeadersGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            embedHeadersGroupBox.Location = new System.Drawing.Point(2231, 631);
            embedHeadersGroupBox.Name = "embedHeadersGroupBox";
            embedHeadersGroupBox.Size = new System.Drawing.Size(434, 437);
            embedHeadersGroupBox.TabIndex = 14;
            embedHeadersGroupBox.TabStop = false;
            embedHeadersGroupBox.Text = "res_manageCPSettings_EmbedHeadingsGroup";
            // txtEmbedWikiHeader
            this.txtEmbedWikiHeader.Dock = DockStyle.Top;
            this.txtEmbedWikiHeader.Location = new System.Drawing.Point(3, 356);
            this.txtEmbedWikiHeader.Name = "txtEmbedWikiHeader";
            this.txtEmbedWikiHeader.ResourceManager = null;
            this.txtEmbedWikiHeader.Size = new System.Drawing.Size(428, 65);
            this.txtEmbedWikiHeader.TabIndex = 1;
            this.txtEmbedWikiHeader.Text = "";
            // lblEmbedWikiHeader
            this.lblEmbedWikiHeader.Dock = DockStyle.Top;
            this.lblEmbedWikiHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblEmbedWikiHeader.Location = new System.Drawing.Point(3, 340);
            this.lblEmbedWikiHeader.Name = "lblEmbedWikiHeader";
            this.lblEmbedWikiHeader.Size = new System.Drawing.Size(428, 16);
            this.lblEmbedWikiHeader.TabIndex = 0;
            this.lblEmbedWikiHeader.Text = "res_manageCPSettings_WikiEmbedHeader";
            this.lblEmbedWikiHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // txtEmbedIncidentHeader
            this.txtEmbedIncidentHeader.Dock = DockStyle.Top;
            this.txtEmbedIncidentHeader.Location = new System.Drawing.Point(3, 275);
            this.txtEmbedIncidentHeader.Name = "txtEmbedIncidentHeader";
            this.txtEmbedIncidentHeader.ResourceManager = null;
            this.txtEmbedIncidentHeader.Size = new System.Drawing.Size(428, 65);
            this.txtEmbedIncidentHeader.TabIndex = 1;
            this.txtEmbedIncidentHeader.Text = "";
            // lblEmbedIncidentHeader
            this.lblEmbedIncidentHeader.Dock = DockStyle.Top;
            this.lblEmbedIncidentHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblEmbedIncidentHeader.Location = new System.Drawing.Point(3, 259);
            this.lblEmbedIncidentHeader.Name = "lblEmbedIncidentHeader";
            this.lblEmbedIncidentHeader.Size = new System.Drawing.Size(428, 16);
            this.lblEmbedIncidentHeader.TabIndex = 0;
            this.lblEmbedIncidentHeader.Text = "res_manageCPSettings_IncidentEmbedHeader";
            this.lblEmbedIncidentHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // txtEmbedTaskHeader
            this.txtEmbedTaskHeader.Dock = DockStyle.Top;
            this.txtEmbedTaskHeader.Location = new System.Drawing.Point(3, 194);
            this.txtEmbedTaskHeader.Name = "txtEmbedTaskHeader";
            this.txtEmbedTaskHeader.ResourceManager = null;
            this.txtEmbedTaskHeader.Size = new System.Drawing.Size(428, 65);
            this.txtEmbedTaskHeader.TabIndex = 3;
            this.txtEmbedTaskHeader.Text = "";
            // lblEmbedTaskHeader
            this.lblEmbedTaskHeader.Dock = DockStyle.Top;
            this.lblEmbedTaskHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblEmbedTaskHeader.Location = new System.Drawing.Point(3, 178);
            this.lblEmbedTaskHeader.Name = "lblEmbedTaskHeader";
            this.lblEmbedTaskHeader.Size = new System.Drawing.Size(428, 16);
            this.lblEmbedTaskHeader.TabIndex = 2;
            this.lblEmbedTaskHeader.Text = "res_manageCPSettings_TaskEmbedHeader";
            this.lblEmbedTaskHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // txtEmbedFeatureHeader
            this.txtEmbedFeatureHeader.Dock = DockStyle.Top;
            this.txtEmbedFeatureHeader.Location = new System.Drawing.Point(3, 113);
            this.txtEmbedFeatureHeader.Name = "txtEmbedFeatureHeader";
            this.txtEmbedFeatureHeader.ResourceManager = null;
            this.txtEmbedFeatureHeader.Size = new System.Drawing.Size(428, 65);
            this.txtEmbedFeatureHeader.TabIndex = 1;
            this.txtEmbedFeatureHeader.Text = "";
            // lblEmbedFeatureHeader
            this.lblEmbedFeatureHeader.Dock = DockStyle.Top;
            this.lblEmbedFeatureHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblEmbedFeatureHeader.Location = new System.Drawing.Point(3, 96);
            this.lblEmbedFeatureHeader.Name = "lblEmbedFeatureHeader";
            this.lblEmbedFeatureHeader.Size = new System.Drawing.Size(428, 17);
            this.lblEmbedFeatureHeader.TabIndex = 0;
            this.lblEmbedFeatureHeader.Text = "res_manageCPSettings_FeatureEmbedHeader";
            this.lblEmbedFeatureHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // txtEmbedDefectHeader
            this.txtEmbedDefectHeader.Dock = DockStyle.Top;
            this.txtEmbedDefectHeader.Location = new System.Drawing.Point(3, 31);
            this.txtEmbedDefectHeader.Name = "txtEmbedDefectHeader";
            this.txtEmbedDefectHeader.ResourceManager = null;
            this.txtEmbedDefectHeader.Size = new System.Drawing.Size(428, 65);
            this.txtEmbedDefectHeader.TabIndex = 1;
            this.txtEmbedDefectHeader.Text = "";
            // lblEmbedDefectHeader
            this.lblEmbedDefectHeader.Dock = DockStyle.Top;
            this.lblEmbedDefectHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblEmbedDefectHeader.Location = new System.Drawing.Point(3, 16);
            this.lblEmbedDefectHeader.Name = "lblEmbedDefectHeader";
            this.lblEmbedDefectHeader.Size = new System.Drawing.Size(428, 15);
            this.lblEmbedDefectHeader.TabIndex = 0;
            this.lblEmbedDefectHeader.Text = "res_manageCPSettings_DefectEmbedHeader";
            this.lblEmbedDefectHeader.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // externalAuthCookieGroup
            externalAuthCookieGroup.Controls.Add(this.generateNewExternalAuthSecurityGuid);
            externalAuthCookieGroup.Controls.Add(this.cookieSecurityGuid);
            externalAuthCookieGroup.Controls.Add(this.lastNameCookieKey);
            externalAuthCookieGroup.Controls.Add(this.firstNameCookieKey);
            externalAuthCookieGroup.Controls.Add(this.companyNameCookieKey);
            externalAuthCookieGroup.Controls.Add(this.cookiePathTextBox);
            externalAuthCookieGroup.Controls.Add(this.cookieDomainTextBox);
            externalAuthCookieGroup.Controls.Add(this.cookieNameTextBox);
            externalAuthCookieGroup.Controls.Add(this.emailAddressCookieKey);
            externalAuthCookieGroup.Controls.Add(label53);
            externalAuthCookieGroup.Controls.Add(label52);
            externalAuthCookieGroup.Controls.Add(label51);
            externalAuthCookieGroup.Controls.Add(label50);
            externalAuthCookieGroup.Controls.Add(label56);
            externalAuthCookieGroup.Controls.Add(label55);
            externalAuthCookieGroup.Controls.Add(label54);
            externalAuthCookieGroup.Controls.Add(label49);
            externalAuthCookieGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            externalAuthCookieGroup.Location = new System.Drawing.Point(1314, 976);
            externalAuthCookieGroup.Name = "externalAuthCookieGroup";
            externalAuthCookieGroup.Size = new System.Drawing.Size(434, 411);
            externalAuthCookieGroup.TabIndex = 13;
            externalAuthCookieGroup.TabStop = false;
            externalAuthCookieGroup.Text = "res_manageCPSettings_ExternalAuthCookieGroup";
            // generateNewExternalAuthSecurityGuid
            this.generateNewExternalAuthSecurityGuid.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.generateNewExternalAuthSecurityGuid.Location = new System.Drawing.Point(279, 344);
            this.generateNewExternalAuthSecurityGuid.Name = "generateNewExternalAuthSecurityGuid";
            this.generateNewExternalAuthSecurityGuid.Size = new System.Drawing.Size(144, 23);
            this.generateNewExternalAuthSecurityGuid.TabIndex = 2;
            this.generateNewExternalAuthSecurityGuid.Text = "res_manageCPSettings_NewCookieSecurityGuid";
            this.generateNewExternalAuthSecurityGuid.UseVisualStyleBackColor = true;
            this.generateNewExternalAuthSecurityGuid.Click += new System.EventHandler(this.generateNewExternalAuthSecurityGuid_Click);
            // cookieSecurityGuid
            this.cookieSecurityGuid.Location = new System.Drawing.Point(10, 346);
            this.cookieSecurityGuid.Name = "cookieSecurityGuid";
            this.cookieSecurityGuid.Size = new System.Drawing.Size(221, 20);
            this.cookieSecurityGuid.TabIndex = 1;
            // lastNameCookieKey
            this.lastNameCookieKey.Location = new System.Drawing.Point(10, 302);
            this.lastNameCookieKey.Name = "lastNameCookieKey";
            this.lastNameCookieKey.Size = new System.Drawing.Size(221, 20);
            this.lastNameCookieKey.TabIndex = 1;
            // firstNameCookieKey
            this.firstNameCookieKey.Location = new System.Drawing.Point(10, 258);
            this.firstNameCookieKey.Name = "firstNameCookieKey";
            this.firstNameCookieKey.Size = new System.Drawing.Size(221, 20);
            this.firstNameCookieKey.TabIndex = 1;
            // companyNameCookieKey
            this.companyNameCookieKey.Location = new System.Drawing.Point(10, 214);
            this.companyNameCookieKey.Name = "companyNameCookieKey";
            this.companyNameCookieKey.Size = new System.Drawing.Size(221, 20);
            this.companyNameCookieKey.TabIndex = 1;
            // cookiePathTextBox
            this.cookiePathTextBox.Location = new System.Drawing.Point(10, 126);
            this.cookiePathTextBox.Name = "cookiePathTextBox";
            this.cookiePathTextBox.Size = new System.Drawing.Size(221, 20);
            this.cookiePathTextBox.TabIndex = 1;
            // cookieDomainTextBox
            this.cookieDomainTextBox.Location = new System.Drawing.Point(10, 82);
            this.cookieDomainTextBox.Name = "cookieDomainTextBox";
            this.cookieDomainTextBox.Size = new System.Drawing.Size(221, 20);
            this.cookieDomainTextBox.TabIndex = 1;
            // cookieNameTextBox
            this.cookieNameTextBox.Location = new System.Drawing.Point(10, 40);
            this.cookieNameTextBox.Name = "cookieNameTextBox";
            this.cookieNameTextBox.Size = new System.Drawing.Size(221, 20);
            this.cookieNameTextBox.TabIndex = 1;
            // emailAddressCookieKey
            this.emailAddressCookieKey.Location = new System.Drawing.Point(10, 170);
            this.emailAddressCookieKey.Name = "emailAddressCookieKey";
            this.emailAddressCookieKey.Size = new System.Drawing.Size(221, 20);
            this.emailAddressCookieKey.TabIndex = 1;
            // label53
            label53.AutoSize = true;
            label53.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label53.Location = new System.Drawing.Point(12, 330);
            label53.Name = "label53";
            label53.Size = new System.Drawing.Size(244, 13);
            label53.TabIndex = 0;
            label53.Text = "res_manageCPSettings_AuthCookie_SecurityGuid";
            // label52
            label52.AutoSize = true;
            label52.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label52.Location = new System.Drawing.Point(12, 286);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(250, 13);
            label52.TabIndex = 0;
            label52.Text = "res_manageCPSettings_AuthCookie_LastNameKey";
            // label51
            label51.AutoSize = true;
            label51.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label51.Location = new System.Drawing.Point(12, 242);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(249, 13);
            label51.TabIndex = 0;
            label51.Text = "res_manageCPSettings_AuthCookie_FirstNameKey";
            // label50
            label50.AutoSize = true;
            label50.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label50.Location = new System.Drawing.Point(12, 198);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(274, 13);
            label50.TabIndex = 0;
            label50.Text = "res_manageCPSettings_AuthCookie_CompanyNameKey";
            // label56
            label56.AutoSize = true;
            label56.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label56.Location = new System.Drawing.Point(12, 110);
            label56.Name = "label56";
            label56.Size = new System.Drawing.Size(206, 13);
            label56.TabIndex = 0;
            label56.Text = "res_manageCPSettings_AuthCookie_Path";
            // label55
            label55.AutoSize = true;
            label55.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label55.Location = new System.Drawing.Point(12, 68);
            label55.Name = "label55";
            label55.Size = new System.Drawing.Size(220, 13);
            label55.TabIndex = 0;
            label55.Text = "res_manageCPSettings_AuthCookie_Domain";
            // label54
            label54.AutoSize = true;
            label54.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label54.Location = new System.Drawing.Point(12, 24);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(212, 13);
            label54.TabIndex = 0;
            label54.Text = "res_manageCPSettings_AuthCookie_Name";
            // label49
            label49.AutoSize = true;
            label49.FlatStyle = System.Windows.Forms.FlatStyle.System;
            label49.Location = new System.Drawing.Point(12, 154);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(227, 13);
            label49.TabIndex = 0;
            label49.Text = "res_manageCPSettings_AuthCookie_EmailKey";
            // incidentSearchFieldsGroupBox
            incidentSearchFieldsGroupBox.Controls.Add(this.incidentSearchFieldsCheckedListBox);
            incidentSearchFieldsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            incidentSearchFieldsGroupBox.Location = new System.Drawing.Point(1106, 791);
            incidentSearchFieldsGroupBox.Name = "incidentSearchFieldsGroupBox";
            incidentSearchFieldsGroupBox.Size = new System.Drawing.Size(200, 100);
            incidentSearchFieldsGroupBox.TabIndex = 11;
            incidentSearchFieldsGroupBox.TabStop = false;
            incidentSearchFieldsGroupBox.Text = "res_manageCPSettings_IncidentSearchOption";
            // incidentSearchFieldsCheckedListBox
            this.incidentSearchFieldsCheckedListBox.CheckOnClick = true;
            this.incidentSearchFieldsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.incidentSearchFieldsCheckedListBox.FormattingEnabled = true;
            this.incidentSearchFieldsCheckedListBox.Location = new System.Drawing.Point(3, 16);
            this.incidentSearchFieldsCheckedListBox.Name = "incidentSearchFieldsCheckedListBox";
            this.incidentSearchFieldsCheckedListBox.Size = new System.Drawing.Size(194, 79);
            this.incidentSearchFieldsCheckedListBox.TabIndex = 1;
            // featureSearchFieldsGroupBox
            featureSearchFieldsGroupBox.Controls.Add(this.featureSearchFieldsCheckedListBox);
            featureSearchFieldsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            featureSearchFieldsGroupBox.Location = new System.Drawing.Point(1106, 916);
            featureSearchFieldsGroupBox.Name = "featureSearchFieldsGroupBox";
            featureSearchFieldsGroupBox.Size = new System.Drawing.Size(200, 100);
            featureSearchFieldsGroupBox.TabIndex = 11;
            featureSearchFieldsGroupBox.TabStop = false;
            featureSearchFieldsGroupBox.Text = "res_manageCPSettings_FeatureSearchOption";
            // featureSearchFieldsCheckedListBox
            this.featureSearchFieldsCheckedListBox.CheckOnClick = true;
            this.featureSearchFieldsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.featureSearchFieldsCheckedListBox.FormattingEnabled = true;
            this.featureSearchFieldsCheckedListBox.Location = new System.Drawing.Point(3, 16);
            this.featureSearchFieldsCheckedListBox.Name = "featureSearchFieldsCheckedListBox";
            this.featureSearchFieldsCheckedListBox.Size = new System.Drawing.Size(194, 79);
            this.featureSearchFieldsCheckedListBox.TabIndex = 1;
            // defectSearchFieldsGroupBox
            defectSearchFieldsGroupBox.Controls.Add(this.defectSearchFieldsCheckedListBox);
            defectSearchFieldsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            defectSearchFieldsGroupBox.Location = new System.Drawing.Point(1214, 797);
            defectSearchFieldsGroupBox.Name = "defectSearchFieldsGroupBox";
            defectSearchFieldsGroupBox.Size = new System.Drawing.Size(200, 100);
            defectSearchFieldsGroupBox.TabIndex = 11;
            defectSearchFieldsGroupBox.TabStop = false;
            defectSearchFieldsGroupBox.Text = "res_manageCPSettings_DefectSearchOption";
            // defectSearchFieldsCheckedListBox
            this.defectSearchFieldsCheckedListBox.CheckOnClick = true;
            this.defectSearchFieldsCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defectSearchFieldsCheckedListBox.FormattingEnabled = true;
            this.defectSearchFieldsCheckedListBox.Location = new System.Drawing.Point(3, 16);
            this.defectSearchFieldsCheckedListBox.Name = "defectSearchFieldsCheckedListBox";
            this.defectSearchFieldsCheckedListBox.Size = new System.Drawing.Size(194, 79);
            this.defectSearchFieldsCheckedListBox.TabIndex = 0;
            // incidentGridSettingsGroup
            incidentGridSettingsGroup.Controls.Add(this.incidentGridSettingsListView);
            incidentGridSettingsGroup.Controls.Add(this.incidentGridSettingsMoveUpButton);
            incidentGridSettingsGroup.Controls.Add(this.incidentGridSettingsMoveDownButton);
            incidentGridSettingsGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            incidentGridSettingsGroup.Location = new System.Drawing.Point(0, 0);
            incidentGridSettingsGroup.Name = "incidentGridSettingsGroup";
            incidentGridSettingsGroup.Size = new System.Drawing.Size(436, 84);
            incidentGridSettingsGroup.TabIndex = 8;
            incidentGridSettingsGroup.TabStop = false;
            incidentGridSettingsGroup.Text = "res_manageCPSettings_IncidentGridSettingsGroup";
            // incidentGridSettingsListView
            this.incidentGridSettingsListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.incidentGridSettingsListView.CheckBoxes = true;
            this.incidentGridSettingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.columnHeader3});
            this.incidentGridSettingsListView.GridLines = true;
            this.incidentGridSettingsListView.HideSelection = false;
            this.incidentGridSettingsListView.Location = new System.Drawing.Point(8, 16);
            this.incidentGridSettingsListView.MultiSelect = false;
            this.incidentGridSettingsListView.Name = "incidentGridSettingsListView";
            this.incidentGridSettingsListView.Size = new System.Drawing.Size(336, 60);
            this.incidentGridSettingsListView.TabIndex = 7;
            this.incidentGridSettingsListView.UseCompatibleStateImageBehavior = false;
            this.incidentGridSettingsListView.View = System.Windows.Forms.View.Details;
            // columnHeader3
            this.columnHeader3.Text = "res_manageCPSettingsForm_FeatureGridColumnName";
            this.columnHeader3.Width = 313;
            // incidentGridSettingsMoveUpButton
            this.incidentGridSettingsMoveUpButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.incidentGridSettingsMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.incidentGridSettingsMoveUpButton.Location = new System.Drawing.Point(352, 16);
            this.incidentGridSettingsMoveUpButton.Name = "incidentGridSettingsMoveUpButton";
            this.incidentGridSettingsMoveUpButton.Size = new System.Drawing.Size(75, 23);
            this.incidentGridSettingsMoveUpButton.TabIndex = 3;
            this.incidentGridSettingsMoveUpButton.Text = "res_manageCPSettingsForm_IncidentGridSettingsUp";
            this.incidentGridSettingsMoveUpButton.Click += new System.EventHandler(this.incidentGridSettingsMoveUpButton_Click);
            // incidentGridSettingsMoveDownButton
            this.incidentGridSettingsMoveDownButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.incidentGridSettingsMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.incidentGridSettingsMoveDownButton.Location = new System.Drawing.Point(352, 48);
            this.incidentGridSettingsMoveDownButton.Name = "incidentGridSettingsMoveDownButton";
            this.incidentGridSettingsMoveDownButton.Size = new System.Drawing.Size(75, 23);
            this.incidentGridSettingsMoveDownButton.TabIndex = 2;
            this.incidentGridSettingsMoveDownButton.Text = "res_manageCPSettingsForm_IncidentGridSettingsDown";
            this.incidentGridSettingsMoveDownButton.Click += new System.EventHandler(this.incidentGridSettingsMoveDownButton_Click);
        }
    }
}
