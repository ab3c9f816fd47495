namespace Telrino.OnTime.UserInterface
{
    public sealed partial class ManageCustomerPortalSettingsForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.rssSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.enableDefectRSSFeed = new System.Windows.Forms.CheckBox();
            this.anonymousViewRequiredDefectRSS = new System.Windows.Forms.Label();
            this.taskRSSFeedCount = new System.Windows.Forms.TextBox();
            this.enableTaskRSSFeed = new System.Windows.Forms.CheckBox();
            this.anonymousViewRequiredTaskRSS = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.enableFeatureRSSFeed = new System.Windows.Forms.CheckBox();
            this.anonymousViewRequiredFeatureRSS = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.enableIncidentRSSFeed = new System.Windows.Forms.CheckBox();
            this.anonymousViewRequiredIncidentRSS = new System.Windows.Forms.Label();
            this.defectRSSFeedCount = new System.Windows.Forms.TextBox();
            this.featureRSSFeedCount = new System.Windows.Forms.TextBox();
            this.incidentRSSFeedCount = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.commentSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.allowCommentsCheckBox = new System.Windows.Forms.CheckBox();
            this.newUserTasksGroup = new System.Windows.Forms.GroupBox();
            this.allowNewUserTaskAddAttachmentOwn = new System.Windows.Forms.CheckBox();
            this.allowNewUserTaskViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.label63 = new System.Windows.Forms.Label();
            this.newUserTaskViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.newUserTaskViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.newUserTaskAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowNewUserTaskViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserTaskAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserTaskEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserTaskAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label64 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.allowNewUserTaskEditOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserTaskViewOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.newUserTasksIncludeCompanyTasksCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserTaskViewOwnAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.taskGridSettingsGroup = new System.Windows.Forms.GroupBox();
            this.taskGridSettingsListView = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.taskGridSettingsMoveUpButton = new System.Windows.Forms.Button();
            this.taskGridSettingsMoveDownButton = new System.Windows.Forms.Button();
            this.anonymousTasksUserGroup = new System.Windows.Forms.GroupBox();
            this.allowAnonymousTaskViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.label60 = new System.Windows.Forms.Label();
            this.anonymousTaskViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.anonymousTaskViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.anonymousTaskAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowAnonymousTaskViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousTaskAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousTaskEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousTaskAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.allowAnonymousAccessTasksCheckBox = new System.Windows.Forms.CheckBox();
            this.taskSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.taskSearchFieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.anonymousGeneralGroupBox = new System.Windows.Forms.GroupBox();
            this.anonymousWikiPageHeightTextBox = new System.Windows.Forms.TextBox();
            this.anonymousRowCountTextBox = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.emailSettingsGroup = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.fromEmailAddress = new System.Windows.Forms.TextBox();
            this.newUserWikiPagesGroupBox = new System.Windows.Forms.GroupBox();
            this.allowNewUserAddWikiCommentsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserViewWikiCommentsCheckBox = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.newUserWikiPageAddEditProjectComboBox = new Telrino.WinControls.HierarchyComboBox();
            this.allowNewUserAddWikiPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserAddWikiAttachmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserEditWikiPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserViewWikiPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.newUserWikiPageProjectComboBox = new Telrino.WinControls.HierarchyComboBox();
            this.anonymousWikiPagesGroupBox = new System.Windows.Forms.GroupBox();
            this.allowAnonymousAddWikiCommentsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousViewWikiCommentsCheckBox = new System.Windows.Forms.CheckBox();
            this.label37 = new System.Windows.Forms.Label();
            this.anonymousWikiPageAddEditProjectComboBox = new Telrino.WinControls.HierarchyComboBox();
            this.allowAnonymousAddWikiPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousAddWikiAttachmentsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousEditWikiPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousViewWikiPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.anonymousWikiPageProjectComboBox = new Telrino.WinControls.HierarchyComboBox();
            this.newUserGeneralGroupBox = new System.Windows.Forms.GroupBox();
            this.newUserRowCountTextBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.otherCookiesGroupBox = new System.Windows.Forms.GroupBox();
            this.otherCookieListView = new System.Windows.Forms.ListView();
            this.otherCookieNameColumn = new System.Windows.Forms.ColumnHeader();
            this.otherCookiesToolStrip = new Telrino.WinControls.AxoToolStrip();
            this.addOtherCookieToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteOtherCookieToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.embedHeadersGroupBox = new System.Windows.Forms.GroupBox();
            this.txtEmbedWikiHeader = new Telrino.WinControls.AxoPlainTextBox();
            this.lblEmbedWikiHeader = new System.Windows.Forms.Label();
            this.txtEmbedIncidentHeader = new Telrino.WinControls.AxoPlainTextBox();
            this.lblEmbedIncidentHeader = new System.Windows.Forms.Label();
            this.txtEmbedTaskHeader = new Telrino.WinControls.AxoPlainTextBox();
            this.lblEmbedTaskHeader = new System.Windows.Forms.Label();
            this.txtEmbedFeatureHeader = new Telrino.WinControls.AxoPlainTextBox();
            this.lblEmbedFeatureHeader = new System.Windows.Forms.Label();
            this.txtEmbedDefectHeader = new Telrino.WinControls.AxoPlainTextBox();
            this.lblEmbedDefectHeader = new System.Windows.Forms.Label();
            this.externalAuthCookieGroup = new System.Windows.Forms.GroupBox();
            this.generateNewExternalAuthSecurityGuid = new System.Windows.Forms.Button();
            this.cookieSecurityGuid = new System.Windows.Forms.TextBox();
            this.lastNameCookieKey = new System.Windows.Forms.TextBox();
            this.firstNameCookieKey = new System.Windows.Forms.TextBox();
            this.companyNameCookieKey = new System.Windows.Forms.TextBox();
            this.cookiePathTextBox = new System.Windows.Forms.TextBox();
            this.cookieDomainTextBox = new System.Windows.Forms.TextBox();
            this.cookieNameTextBox = new System.Windows.Forms.TextBox();
            this.emailAddressCookieKey = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.incidentSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.incidentSearchFieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.featureSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.featureSearchFieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.defectSearchFieldsGroupBox = new System.Windows.Forms.GroupBox();
            this.defectSearchFieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.incidentGridSettingsGroup = new System.Windows.Forms.GroupBox();
            this.incidentGridSettingsListView = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.incidentGridSettingsMoveUpButton = new System.Windows.Forms.Button();
            this.incidentGridSettingsMoveDownButton = new System.Windows.Forms.Button();
            this.anonymousIncidentsUserGroup = new System.Windows.Forms.GroupBox();
            this.label42 = new System.Windows.Forms.Label();
            this.anonymousIncidentViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.anonymousIncidentViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.anonymousIncidentAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowAnonymousIncidentViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousIncidentAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousIncidentEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousIncidentAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.allowAnonymousAccessIncidentsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousIncidentViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.appearanceImagesGroupBox = new System.Windows.Forms.GroupBox();
            this.leftHeaderBrowseButton = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.rightHeaderBrowseButton = new System.Windows.Forms.Button();
            this.rightHeaderPictureBox = new System.Windows.Forms.PictureBox();
            this.clearRightHeaderButton = new System.Windows.Forms.Button();
            this.clearLeftHeaderButton = new System.Windows.Forms.Button();
            this.leftHeaderPictureBox = new System.Windows.Forms.PictureBox();
            this.showHeaderCheckBox = new System.Windows.Forms.CheckBox();
            this.newUserDefectsGroup = new System.Windows.Forms.GroupBox();
            this.newUserDefectsIncludeCompanyDefectsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectAddAttachmentOwn = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectEditOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.newUserDefectViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.newUserDefectViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.newUserDefectAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowNewUserDefectViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.allowNewUserDefectViewOwnAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserDefectViewOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.newUserFeaturesGroup = new System.Windows.Forms.GroupBox();
            this.allowNewUserFeatureAddAttachmentOwn = new System.Windows.Forms.CheckBox();
            this.allowNewUserFeatureViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.newUserFeatureViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.newUserFeatureViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.newUserFeatureAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowNewUserFeatureViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserFeatureAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserFeatureEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserFeatureAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.allowNewUserFeatureEditOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserFeatureViewOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.newUserFeaturesIncludeCompanyFeaturesCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserFeatureViewOwnAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.appearanceSettingsTextGroup = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.forgotPasswordTextBox = new Telrino.WinControls.AxoPlainTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.invalidPasswordTextBox = new System.Windows.Forms.TextBox();
            this.footerTextBox = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.registrationPageTextBox = new Telrino.WinControls.AxoPlainTextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.anonymousDefectsUserGroup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.anonymousDefectViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.anonymousDefectViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.anonymousDefectAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowAnonymousDefectViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousDefectAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousDefectEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousDefectAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.allowAnonymousAccessDefectsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousDefectViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.defectGridSettingsGroup = new System.Windows.Forms.GroupBox();
            this.defectGridSettingsMoveUpButton = new System.Windows.Forms.Button();
            this.defectGridSettingsMoveDownButton = new System.Windows.Forms.Button();
            this.defectGridSettingsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.featureGridSettingsGroup = new System.Windows.Forms.GroupBox();
            this.featureGridSettingsListView = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.featureGridSettingsMoveUpButton = new System.Windows.Forms.Button();
            this.featureGridSettingsMoveDownButton = new System.Windows.Forms.Button();
            this.anonymousFeaturesUserGroup = new System.Windows.Forms.GroupBox();
            this.allowAnonymousFeatureViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.anonymousFeatureViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.anonymousFeatureViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.anonymousFeatureAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowAnonymousFeatureViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousFeatureAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousFeatureEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowAnonymousFeatureAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.allowAnonymousAccessFeaturesCheckBox = new System.Windows.Forms.CheckBox();
            this.customerPortalSettingsTreeView = new System.Windows.Forms.TreeView();
            this.passwordEmailGroupBox = new System.Windows.Forms.GroupBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.passwordReminderSubject = new System.Windows.Forms.TextBox();
            this.passwordReminderEmailBody = new Telrino.WinControls.AxoPlainTextBox();
            this.approvalEmailGroupBox = new System.Windows.Forms.GroupBox();
            this.sendApprovalEmailCheckBox = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.approvalSubject = new System.Windows.Forms.TextBox();
            this.approvalEmailBody = new Telrino.WinControls.AxoPlainTextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.generalSettingsGroup = new System.Windows.Forms.GroupBox();
            this.allowVotingCheckBox = new System.Windows.Forms.CheckBox();
            this.allowPasteCheckBox = new System.Windows.Forms.CheckBox();
            this.allowIncidentNotifyCheckBox = new System.Windows.Forms.CheckBox();
            this.allowTaskNotifyCheckBox = new System.Windows.Forms.CheckBox();
            this.allowFeatureNotifyCheckBox = new System.Windows.Forms.CheckBox();
            this.allowDefectNotifyCheckBox = new System.Windows.Forms.CheckBox();
            this.registrationNotificationEmailTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.customerPortalBaseUrl = new System.Windows.Forms.TextBox();
            this.label66 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.allowSelfRegistrationCheckBox = new System.Windows.Forms.CheckBox();
            this.sendRegistrationNotificationCheckBox = new System.Windows.Forms.CheckBox();
            this.requireApprovalCheckBox = new System.Windows.Forms.CheckBox();
            this.newUserIncidentsGroup = new System.Windows.Forms.GroupBox();
            this.newUserIncidentsIncludeCompanyIncidentsCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentAddAttachmentOwn = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentViewPublicAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.label38 = new System.Windows.Forms.Label();
            this.newUserIncidentViewFilterCombo = new Telrino.WinControls.DataComboBox();
            this.newUserIncidentViewProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.newUserIncidentAddEditProjectCombo = new Telrino.WinControls.HierarchyComboBox();
            this.allowNewUserIncidentViewPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentAddCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentEditPublicCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentAddAttachmentPublic = new System.Windows.Forms.CheckBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.allowNewUserIncidentEditOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentViewOwnCheckBox = new System.Windows.Forms.CheckBox();
            this.allowNewUserIncidentViewOwnAttachmentCheckBox = new System.Windows.Forms.CheckBox();
            this.externalAuthGroup = new System.Windows.Forms.GroupBox();
            this.label59 = new System.Windows.Forms.Label();
            this.embedCustomerPortalDefaultUrl = new System.Windows.Forms.TextBox();
            this.reuseCompanyCheckBox = new System.Windows.Forms.CheckBox();
            this.embedCustomerPortalCheckBox = new System.Windows.Forms.CheckBox();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.externalForgotPasswordTextBox = new System.Windows.Forms.TextBox();
            this.externalRegistrationUrlTextBox = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.externalAuthPasswordFormField = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.externalAuthEmailAddressFormField = new System.Windows.Forms.TextBox();
            this.externalLogoutUrlTextbox = new System.Windows.Forms.TextBox();
            this.externalLoginUrlTextbox = new System.Windows.Forms.TextBox();
            this.enableExternalAuthCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.mainGroupBox.SuspendLayout();
            this.rssSettingsGroupBox.SuspendLayout();
            this.commentSettingsGroupBox.SuspendLayout();
            this.newUserTasksGroup.SuspendLayout();
            this.taskGridSettingsGroup.SuspendLayout();
            this.anonymousTasksUserGroup.SuspendLayout();
            this.taskSearchFieldsGroupBox.SuspendLayout();
            this.anonymousGeneralGroupBox.SuspendLayout();
            this.emailSettingsGroup.SuspendLayout();
            this.newUserWikiPagesGroupBox.SuspendLayout();
            this.anonymousWikiPagesGroupBox.SuspendLayout();
            this.newUserGeneralGroupBox.SuspendLayout();
            this.otherCookiesGroupBox.SuspendLayout();
            this.otherCookiesToolStrip.SuspendLayout();
            this.embedHeadersGroupBox.SuspendLayout();
            this.externalAuthCookieGroup.SuspendLayout();
            this.incidentSearchFieldsGroupBox.SuspendLayout();
            this.featureSearchFieldsGroupBox.SuspendLayout();
            this.defectSearchFieldsGroupBox.SuspendLayout();
            this.incidentGridSettingsGroup.SuspendLayout();
            this.anonymousIncidentsUserGroup.SuspendLayout();
            this.appearanceImagesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightHeaderPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftHeaderPictureBox)).BeginInit();
            this.newUserDefectsGroup.SuspendLayout();
            this.newUserFeaturesGroup.SuspendLayout();
            this.appearanceSettingsTextGroup.SuspendLayout();
            this.anonymousDefectsUserGroup.SuspendLayout();
            this.defectGridSettingsGroup.SuspendLayout();
            this.featureGridSettingsGroup.SuspendLayout();
            this.anonymousFeaturesUserGroup.SuspendLayout();
            this.passwordEmailGroupBox.SuspendLayout();
            this.approvalEmailGroupBox.SuspendLayout();
            this.generalSettingsGroup.SuspendLayout();
            this.newUserIncidentsGroup.SuspendLayout();
            this.externalAuthGroup.SuspendLayout();
            this.SuspendLayout();
            //
            // saveButton
            //
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.saveButton.Location = new System.Drawing.Point(1169, 16);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "res_manageCPSettingsForm_SaveButton";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(1253, 16);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "res_manageCPSettingsForm_CancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // panel1
            //
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.saveButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(1, 1119);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(2497, 44);
            this.panel1.TabIndex = 2;
            //
            // mainGroupBox
            //
            this.mainGroupBox.Controls.Add(this.rssSettingsGroupBox);
            this.mainGroupBox.Controls.Add(this.commentSettingsGroupBox);
            this.mainGroupBox.Controls.Add(this.newUserTasksGroup);
            this.mainGroupBox.Controls.Add(this.taskGridSettingsGroup);
            this.mainGroupBox.Controls.Add(this.anonymousTasksUserGroup);
            this.mainGroupBox.Controls.Add(this.taskSearchFieldsGroupBox);
            this.mainGroupBox.Controls.Add(this.anonymousGeneralGroupBox);
            this.mainGroupBox.Controls.Add(this.emailSettingsGroup);
            this.mainGroupBox.Controls.Add(this.newUserWikiPagesGroupBox);
            this.mainGroupBox.Controls.Add(this.anonymousWikiPagesGroupBox);
            this.mainGroupBox.Controls.Add(this.newUserGeneralGroupBox);
            this.mainGroupBox.Controls.Add(this.otherCookiesGroupBox);
            this.mainGroupBox.Controls.Add(this.embedHeadersGroupBox);
            this.mainGroupBox.Controls.Add(this.externalAuthCookieGroup);
            this.mainGroupBox.Controls.Add(this.incidentSearchFieldsGroupBox);
            this.mainGroupBox.Controls.Add(this.featureSearchFieldsGroupBox);
            this.mainGroupBox.Controls.Add(this.defectSearchFieldsGroupBox);
            this.mainGroupBox.Controls.Add(this.incidentGridSettingsGroup);
            this.mainGroupBox.Controls.Add(this.anonymousIncidentsUserGroup);
            this.mainGroupBox.Controls.Add(this.appearanceImagesGroupBox);
            this.mainGroupBox.Controls.Add(this.newUserDefectsGroup);
            this.mainGroupBox.Controls.Add(this.newUserFeaturesGroup);
            this.mainGroupBox.Controls.Add(this.appearanceSettingsTextGroup);
            this.mainGroupBox.Controls.Add(this.anonymousDefectsUserGroup);
            this.mainGroupBox.Controls.Add(this.defectGridSettingsGroup);
            this.mainGroupBox.Controls.Add(this.featureGridSettingsGroup);
            this.mainGroupBox.Controls.Add(this.anonymousFeaturesUserGroup);
            this.mainGroupBox.Controls.Add(this.customerPortalSettingsTreeView);
            this.mainGroupBox.Controls.Add(this.passwordEmailGroupBox);
            this.mainGroupBox.Controls.Add(this.approvalEmailGroupBox);
            this.mainGroupBox.Controls.Add(this.generalSettingsGroup);
            this.mainGroupBox.Controls.Add(this.newUserIncidentsGroup);
            this.mainGroupBox.Controls.Add(this.externalAuthGroup);
            this.mainGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.mainGroupBox.Location = new System.Drawing.Point(1, 1);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Size = new System.Drawing.Size(2497, 1118);
            this.mainGroupBox.TabIndex = 6;
            this.mainGroupBox.TabStop = false;
            this.mainGroupBox.Text = "res_manageCPSettingsForm_Title";
            //
            // rssSettingsGroupBox
            //
            this.rssSettingsGroupBox.Controls.Add(this.enableDefectRSSFeed);
            this.rssSettingsGroupBox.Controls.Add(this.anonymousViewRequiredDefectRSS);
            this.rssSettingsGroupBox.Controls.Add(this.taskRSSFeedCount);
            this.rssSettingsGroupBox.Controls.Add(this.enableTaskRSSFeed);
            this.rssSettingsGroupBox.Controls.Add(this.anonymousViewRequiredTaskRSS);
            this.rssSettingsGroupBox.Controls.Add(this.label14);
            this.rssSettingsGroupBox.Controls.Add(this.label41);
            this.rssSettingsGroupBox.Controls.Add(this.enableFeatureRSSFeed);
            this.rssSettingsGroupBox.Controls.Add(this.anonymousViewRequiredFeatureRSS);
            this.rssSettingsGroupBox.Controls.Add(this.label35);
            this.rssSettingsGroupBox.Controls.Add(this.enableIncidentRSSFeed);
            this.rssSettingsGroupBox.Controls.Add(this.anonymousViewRequiredIncidentRSS);
            this.rssSettingsGroupBox.Controls.Add(this.defectRSSFeedCount);
            this.rssSettingsGroupBox.Controls.Add(this.featureRSSFeedCount);
            this.rssSettingsGroupBox.Controls.Add(this.incidentRSSFeedCount);
            this.rssSettingsGroupBox.Controls.Add(this.label13);
            this.rssSettingsGroupBox.Location = new System.Drawing.Point(50, 100);
            this.rssSettingsGroupBox.Name = "rssSettingsGroupBox";
            this.rssSettingsGroupBox.Size = new System.Drawing.Size(451, 350);
            this.rssSettingsGroupBox.TabIndex = 25;
            this.rssSettingsGroupBox.TabStop = false;
            this.rssSettingsGroupBox.Text = "res_manageCPSettings_RSSGroup";
            //
            // enableDefectRSSFeed
            //
            this.enableDefectRSSFeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.enableDefectRSSFeed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.enableDefectRSSFeed.Location = new System.Drawing.Point(8, 20);
            this.enableDefectRSSFeed.Name = "enableDefectRSSFeed";
            this.enableDefectRSSFeed.Size = new System.Drawing.Size(821, 16);
            this.enableDefectRSSFeed.TabIndex = 1;
            this.enableDefectRSSFeed.Text = "res_manageCPSettingsForm_EnableDefectRSSFeed";
            this.enableDefectRSSFeed.CheckedChanged += new System.EventHandler(this.enableDefectRSSFeed_CheckedChanged);
            //
            // anonymousViewRequiredDefectRSS
            //
            this.anonymousViewRequiredDefectRSS.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.anonymousViewRequiredDefectRSS.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.anonymousViewRequiredDefectRSS.Location = new System.Drawing.Point(12, 40);
            this.anonymousViewRequiredDefectRSS.Name = "anonymousViewRequiredDefectRSS";
            this.anonymousViewRequiredDefectRSS.Size = new System.Drawing.Size(300, 16);
            this.anonymousViewRequiredDefectRSS.TabIndex = 4;
            this.anonymousViewRequiredDefectRSS.Text = "res_manageCPSettings_AnonymousViewRequiredRSSDefects";
            this.anonymousViewRequiredDefectRSS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // taskRSSFeedCount
            //
            this.taskRSSFeedCount.Location = new System.Drawing.Point(263, 176);
            this.taskRSSFeedCount.Name = "taskRSSFeedCount";
            this.taskRSSFeedCount.Size = new System.Drawing.Size(40, 20);
            this.taskRSSFeedCount.TabIndex = 9;
            //
            // enableTaskRSSFeed
            //
            this.enableTaskRSSFeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.enableTaskRSSFeed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.enableTaskRSSFeed.Location = new System.Drawing.Point(8, 140);
            this.enableTaskRSSFeed.Name = "enableTaskRSSFeed";
            this.enableTaskRSSFeed.Size = new System.Drawing.Size(821, 16);
            this.enableTaskRSSFeed.TabIndex = 8;
            this.enableTaskRSSFeed.Text = "res_manageCPSettingsForm_EnableTaskRSSFeed";
            this.enableTaskRSSFeed.CheckedChanged += new System.EventHandler(this.enableTaskRSSFeed_CheckedChanged);
            //
            // anonymousViewRequiredTaskRSS
            //
            this.anonymousViewRequiredTaskRSS.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.anonymousViewRequiredTaskRSS.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.anonymousViewRequiredTaskRSS.Location = new System.Drawing.Point(12, 160);
            this.anonymousViewRequiredTaskRSS.Name = "anonymousViewRequiredTaskRSS";
            this.anonymousViewRequiredTaskRSS.Size = new System.Drawing.Size(300, 16);
            this.anonymousViewRequiredTaskRSS.TabIndex = 4;
            this.anonymousViewRequiredTaskRSS.Text = "res_manageCPSettings_AnonymousViewRequiredRSSTasks";
            this.anonymousViewRequiredTaskRSS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label14
            //
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Location = new System.Drawing.Point(12, 120);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(248, 16);
            this.label14.TabIndex = 4;
            this.label14.Text = "res_manageCPSettingsForm_FeatureRSSItemCount";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label41
            //
            this.label41.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label41.Location = new System.Drawing.Point(12, 180);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(248, 16);
            this.label41.TabIndex = 10;
            this.label41.Text = "res_manageCPSettingsForm_TaskRSSItemCount";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // enableFeatureRSSFeed
            //
            this.enableFeatureRSSFeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.enableFeatureRSSFeed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.enableFeatureRSSFeed.Location = new System.Drawing.Point(8, 80);
            this.enableFeatureRSSFeed.Name = "enableFeatureRSSFeed";
            this.enableFeatureRSSFeed.Size = new System.Drawing.Size(821, 16);
            this.enableFeatureRSSFeed.TabIndex = 1;
            this.enableFeatureRSSFeed.Text = "res_manageCPSettingsForm_EnableFeatureRSSFeed";
            this.enableFeatureRSSFeed.CheckedChanged += new System.EventHandler(this.enableFeatureRSSFeed_CheckedChanged);
            //
            // anonymousViewRequiredFeatureRSS
            //
            this.anonymousViewRequiredFeatureRSS.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.anonymousViewRequiredFeatureRSS.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.anonymousViewRequiredFeatureRSS.Location = new System.Drawing.Point(12, 100);
            this.anonymousViewRequiredFeatureRSS.Name = "anonymousViewRequiredFeatureRSS";
            this.anonymousViewRequiredFeatureRSS.Size = new System.Drawing.Size(300, 16);
            this.anonymousViewRequiredFeatureRSS.TabIndex = 4;
            this.anonymousViewRequiredFeatureRSS.Text = "res_manageCPSettings_AnonymousViewRequiredRSSFeatures";
            this.anonymousViewRequiredFeatureRSS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // label35
            //
            this.label35.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label35.Location = new System.Drawing.Point(12, 240);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(248, 16);
            this.label35.TabIndex = 4;
            this.label35.Text = "res_manageCPSettingsForm_IncidentRSSItemCount";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // enableIncidentRSSFeed
            //
            this.enableIncidentRSSFeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.enableIncidentRSSFeed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.enableIncidentRSSFeed.Location = new System.Drawing.Point(8, 200);
            this.enableIncidentRSSFeed.Name = "enableIncidentRSSFeed";
            this.enableIncidentRSSFeed.Size = new System.Drawing.Size(821, 16);
            this.enableIncidentRSSFeed.TabIndex = 1;
            this.enableIncidentRSSFeed.Text = "res_manageCPSettingsForm_EnableIncidentRSSFeed";
            this.enableIncidentRSSFeed.CheckedChanged += new System.EventHandler(this.enableIncidentRSSFeed_CheckedChanged);
            //
            // anonymousViewRequiredIncidentRSS
            //
            this.anonymousViewRequiredIncidentRSS.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.anonymousViewRequiredIncidentRSS.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.anonymousViewRequiredIncidentRSS.Location = new System.Drawing.Point(12, 220);
            this.anonymousViewRequiredIncidentRSS.Name = "anonymousViewRequiredIncidentRSS";
            this.anonymousViewRequiredIncidentRSS.Size = new System.Drawing.Size(300, 16);
            this.anonymousViewRequiredIncidentRSS.TabIndex = 4;
            this.anonymousViewRequiredIncidentRSS.Text = "res_manageCPSettings_AnonymousViewRequiredRSSIncidents";
            this.anonymousViewRequiredIncidentRSS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // defectRSSFeedCount
            //
            this.defectRSSFeedCount.Location = new System.Drawing.Point(263, 56);
            this.defectRSSFeedCount.Name = "defectRSSFeedCount";
            this.defectRSSFeedCount.Size = new System.Drawing.Size(40, 20);
            this.defectRSSFeedCount.TabIndex = 2;
            //
            // featureRSSFeedCount
            //
            this.featureRSSFeedCount.Location = new System.Drawing.Point(263, 116);
            this.featureRSSFeedCount.Name = "featureRSSFeedCount";
            this.featureRSSFeedCount.Size = new System.Drawing.Size(40, 20);
            this.featureRSSFeedCount.TabIndex = 3;
            //
            // incidentRSSFeedCount
            //
            this.incidentRSSFeedCount.Location = new System.Drawing.Point(263, 236);
            this.incidentRSSFeedCount.Name = "incidentRSSFeedCount";
            this.incidentRSSFeedCount.Size = new System.Drawing.Size(40, 20);
            this.incidentRSSFeedCount.TabIndex = 3;
            //
            // label13
            //
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Location = new System.Drawing.Point(12, 60);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(248, 16);
            this.label13.TabIndex = 4;
            this.label13.Text = "res_manageCPSettingsForm_DefectRSSItemCount";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // commentSettingsGroupBox
            //
            this.commentSettingsGroupBox.Controls.Add(this.allowCommentsCheckBox);
            this.commentSettingsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.commentSettingsGroupBox.Location = new System.Drawing.Point(2607, 431);
            this.commentSettingsGroupBox.Name = "commentSettingsGroupBox";
            this.commentSettingsGroupBox.Size = new System.Drawing.Size(200, 100);
            this.commentSettingsGroupBox.TabIndex = 24;
            this.commentSettingsGroupBox.TabStop = false;
            this.commentSettingsGroupBox.Text = "res_manageCPSettings_CommentsGroup";
            //
            // allowCommentsCheckBox
            //
            this.allowCommentsCheckBox.AutoSize = true;
            this.allowCommentsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowCommentsCheckBox.Location = new System.Drawing.Point(8, 20);
            this.allowCommentsCheckBox.Name = "allowCommentsCheckBox";
            this.allowCommentsCheckBox.Size = new System.Drawing.Size(266, 18);
            this.allowCommentsCheckBox.TabIndex = 0;
            this.allowCommentsCheckBox.Text = "res_manageCPSettings_AllowViewWikiComments";
            this.allowCommentsCheckBox.UseVisualStyleBackColor = true;
            this.allowCommentsCheckBox.CheckedChanged += new System.EventHandler(this.allowCommentsCheckBox_CheckedChanged);
            //
            // newUserTasksGroup
            //
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskAddAttachmentOwn);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskViewPublicAttachmentCheckBox);
            this.newUserTasksGroup.Controls.Add(this.label63);
            this.newUserTasksGroup.Controls.Add(this.newUserTaskViewFilterCombo);
            this.newUserTasksGroup.Controls.Add(this.newUserTaskViewProjectCombo);
            this.newUserTasksGroup.Controls.Add(this.newUserTaskAddEditProjectCombo);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskViewPublicCheckBox);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskAddCheckBox);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskEditPublicCheckBox);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskAddAttachmentPublic);
            this.newUserTasksGroup.Controls.Add(this.label64);
            this.newUserTasksGroup.Controls.Add(this.label65);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskEditOwnCheckBox);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskViewOwnCheckBox);
            this.newUserTasksGroup.Controls.Add(this.newUserTasksIncludeCompanyTasksCheckBox);
            this.newUserTasksGroup.Controls.Add(this.allowNewUserTaskViewOwnAttachmentCheckBox);
            this.newUserTasksGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.newUserTasksGroup.Location = new System.Drawing.Point(2086, 26);
            this.newUserTasksGroup.Name = "newUserTasksGroup";
            this.newUserTasksGroup.Size = new System.Drawing.Size(436, 376);
            this.newUserTasksGroup.TabIndex = 23;
            this.newUserTasksGroup.TabStop = false;
            this.newUserTasksGroup.Text = "res_manageCPSettings_NewUserTasksGroup";
            //
            // allowNewUserTaskAddAttachmentOwn
            //
            this.allowNewUserTaskAddAttachmentOwn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskAddAttachmentOwn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskAddAttachmentOwn.Location = new System.Drawing.Point(18, 294);
            this.allowNewUserTaskAddAttachmentOwn.Name = "allowNewUserTaskAddAttachmentOwn";
            this.allowNewUserTaskAddAttachmentOwn.Size = new System.Drawing.Size(408, 20);
            this.allowNewUserTaskAddAttachmentOwn.TabIndex = 25;
            this.allowNewUserTaskAddAttachmentOwn.Text = "res_manageCPSettings_AllowNewUserTaskAddAttachmentOwn";
            //
            // allowNewUserTaskViewPublicAttachmentCheckBox
            //
            this.allowNewUserTaskViewPublicAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskViewPublicAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskViewPublicAttachmentCheckBox.Location = new System.Drawing.Point(62, 170);
            this.allowNewUserTaskViewPublicAttachmentCheckBox.Name = "allowNewUserTaskViewPublicAttachmentCheckBox";
            this.allowNewUserTaskViewPublicAttachmentCheckBox.Size = new System.Drawing.Size(364, 20);
            this.allowNewUserTaskViewPublicAttachmentCheckBox.TabIndex = 24;
            this.allowNewUserTaskViewPublicAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskViewPublicAttachment";
            //
            // label63
            //
            this.label63.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label63.Location = new System.Drawing.Point(6, 98);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(252, 16);
            this.label63.TabIndex = 23;
            this.label63.Text = "res_manageCPSettingsForm_TaskViewProject";
            this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // newUserTaskViewFilterCombo
            //
            this.newUserTaskViewFilterCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.newUserTaskViewFilterCombo.DataTableSource = null;
            this.newUserTaskViewFilterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newUserTaskViewFilterCombo.DropDownWidth = 250;
            this.newUserTaskViewFilterCombo.Location = new System.Drawing.Point(262, 118);
            this.newUserTaskViewFilterCombo.Name = "newUserTaskViewFilterCombo";
            this.newUserTaskViewFilterCombo.Size = new System.Drawing.Size(164, 21);
            this.newUserTaskViewFilterCombo.TabIndex = 20;
            //
            // newUserTaskViewProjectCombo
            //
            this.newUserTaskViewProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.newUserTaskViewProjectCombo.DataTableSource = null;
            this.newUserTaskViewProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newUserTaskViewProjectCombo.DropDownWidth = 250;
            this.newUserTaskViewProjectCombo.Location = new System.Drawing.Point(262, 94);
            this.newUserTaskViewProjectCombo.Name = "newUserTaskViewProjectCombo";
            this.newUserTaskViewProjectCombo.Size = new System.Drawing.Size(164, 21);
            this.newUserTaskViewProjectCombo.TabIndex = 18;
            //
            // newUserTaskAddEditProjectCombo
            //
            this.newUserTaskAddEditProjectCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.newUserTaskAddEditProjectCombo.DataTableSource = null;
            this.newUserTaskAddEditProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.newUserTaskAddEditProjectCombo.DropDownWidth = 250;
            this.newUserTaskAddEditProjectCombo.Location = new System.Drawing.Point(264, 44);
            this.newUserTaskAddEditProjectCombo.Name = "newUserTaskAddEditProjectCombo";
            this.newUserTaskAddEditProjectCombo.Size = new System.Drawing.Size(164, 21);
            this.newUserTaskAddEditProjectCombo.TabIndex = 19;
            //
            // allowNewUserTaskViewPublicCheckBox
            //
            this.allowNewUserTaskViewPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskViewPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskViewPublicCheckBox.Location = new System.Drawing.Point(8, 72);
            this.allowNewUserTaskViewPublicCheckBox.Name = "allowNewUserTaskViewPublicCheckBox";
            this.allowNewUserTaskViewPublicCheckBox.Size = new System.Drawing.Size(420, 20);
            this.allowNewUserTaskViewPublicCheckBox.TabIndex = 15;
            this.allowNewUserTaskViewPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskViewPublic";
            this.allowNewUserTaskViewPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserTaskViewPublicCheckBox_CheckedChanged);
            //
            // allowNewUserTaskAddCheckBox
            //
            this.allowNewUserTaskAddCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskAddCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskAddCheckBox.Location = new System.Drawing.Point(8, 20);
            this.allowNewUserTaskAddCheckBox.Name = "allowNewUserTaskAddCheckBox";
            this.allowNewUserTaskAddCheckBox.Size = new System.Drawing.Size(420, 20);
            this.allowNewUserTaskAddCheckBox.TabIndex = 14;
            this.allowNewUserTaskAddCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskAdd";
            this.allowNewUserTaskAddCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserTaskAddCheckBox_CheckedChanged);
            //
            // allowNewUserTaskEditPublicCheckBox
            //
            this.allowNewUserTaskEditPublicCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskEditPublicCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskEditPublicCheckBox.Location = new System.Drawing.Point(62, 146);
            this.allowNewUserTaskEditPublicCheckBox.Name = "allowNewUserTaskEditPublicCheckBox";
            this.allowNewUserTaskEditPublicCheckBox.Size = new System.Drawing.Size(364, 20);
            this.allowNewUserTaskEditPublicCheckBox.TabIndex = 17;
            this.allowNewUserTaskEditPublicCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskEditPublic";
            this.allowNewUserTaskEditPublicCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserTaskEditCheckBox_CheckedChanged);
            //
            // allowNewUserTaskAddAttachmentPublic
            //
            this.allowNewUserTaskAddAttachmentPublic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskAddAttachmentPublic.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskAddAttachmentPublic.Location = new System.Drawing.Point(62, 194);
            this.allowNewUserTaskAddAttachmentPublic.Name = "allowNewUserTaskAddAttachmentPublic";
            this.allowNewUserTaskAddAttachmentPublic.Size = new System.Drawing.Size(364, 20);
            this.allowNewUserTaskAddAttachmentPublic.TabIndex = 16;
            this.allowNewUserTaskAddAttachmentPublic.Text = "res_manageCPSettings_AllowNewUserTaskAddAttachmentPublic";
            //
            // label64
            //
            this.label64.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label64.Location = new System.Drawing.Point(6, 122);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(252, 16);
            this.label64.TabIndex = 22;
            this.label64.Text = "res_manageCPSettingsForm_TaskViewFilter";
            this.label64.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label65
            //
            this.label65.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label65.Location = new System.Drawing.Point(8, 44);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(252, 24);
            this.label65.TabIndex = 21;
            this.label65.Text = "res_manageCPSettingsForm_TaskAddEditProject";
            this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // allowNewUserTaskEditOwnCheckBox
            //
            this.allowNewUserTaskEditOwnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskEditOwnCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskEditOwnCheckBox.Location = new System.Drawing.Point(18, 246);
            this.allowNewUserTaskEditOwnCheckBox.Name = "allowNewUserTaskEditOwnCheckBox";
            this.allowNewUserTaskEditOwnCheckBox.Size = new System.Drawing.Size(408, 20);
            this.allowNewUserTaskEditOwnCheckBox.TabIndex = 17;
            this.allowNewUserTaskEditOwnCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskEditOwn";
            this.allowNewUserTaskEditOwnCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserTaskEditOwnCheckBox_CheckedChanged);
            //
            // allowNewUserTaskViewOwnCheckBox
            //
            this.allowNewUserTaskViewOwnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskViewOwnCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskViewOwnCheckBox.Location = new System.Drawing.Point(6, 222);
            this.allowNewUserTaskViewOwnCheckBox.Name = "allowNewUserTaskViewOwnCheckBox";
            this.allowNewUserTaskViewOwnCheckBox.Size = new System.Drawing.Size(420, 20);
            this.allowNewUserTaskViewOwnCheckBox.TabIndex = 15;
            this.allowNewUserTaskViewOwnCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskViewOwn";
            this.allowNewUserTaskViewOwnCheckBox.CheckedChanged += new System.EventHandler(this.allowNewUserTaskViewOwnCheckBox_CheckedChanged);
            //
            // newUserTasksIncludeCompanyTasksCheckBox
            //
            this.newUserTasksIncludeCompanyTasksCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.newUserTasksIncludeCompanyTasksCheckBox.Location = new System.Drawing.Point(18, 317);
            this.newUserTasksIncludeCompanyTasksCheckBox.Name = "newUserTasksIncludeCompanyTasksCheckBox";
            this.newUserTasksIncludeCompanyTasksCheckBox.Size = new System.Drawing.Size(408, 20);
            this.newUserTasksIncludeCompanyTasksCheckBox.TabIndex = 28;
            this.newUserTasksIncludeCompanyTasksCheckBox.Text = "res_manageCPSettings_NewUserTasksIncludeCompanyTasks";
            this.newUserTasksIncludeCompanyTasksCheckBox.UseVisualStyleBackColor = true;
            //
            // allowNewUserTaskViewOwnAttachmentCheckBox
            //
            this.allowNewUserTaskViewOwnAttachmentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allowNewUserTaskViewOwnAttachmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.allowNewUserTaskViewOwnAttachmentCheckBox.Location = new System.Drawing.Point(18, 270);
            this.allowNewUserTaskViewOwnAttachmentCheckBox.Name = "allowNewUserTaskViewOwnAttachmentCheckBox";
            this.allowNewUserTaskViewOwnAttachmentCheckBox.Size = new System.Drawing.Size(408, 20);
            this.allowNewUserTaskViewOwnAttachmentCheckBox.TabIndex = 24;
            this.allowNewUserTaskViewOwnAttachmentCheckBox.Text = "res_manageCPSettings_AllowNewUserTaskViewOwnAttachment";
            //
            // taskGridSettingsGroup
            //
            this.taskGridSettingsGroup.Controls.Add(this.taskGridSettingsListView);
            this.taskGridSettingsGroup.Controls.Add(this.taskGridSettingsMoveUpButton);
            this.taskGridSettingsGroup.Controls.Add(this.taskGridSettingsMoveDownButton);
            this.taskGridSettingsGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskGridSettingsGroup.Location = new System.Drawing.Point(202, 170);
            this.taskGridSettingsGroup.Name = "taskGridSettingsGroup";
            this.taskGridSettingsGroup.Size = new System.Drawing.Size(436, 84);
            this.taskGridSettingsGroup.TabIndex = 22;
            this.taskGridSettingsGroup.TabStop = false;
            this.taskGridSettingsGroup.Text = "res_manageCPSettings_TaskGridSettingsGroup";
            //
            // taskGridSettingsListView
            //
            this.taskGridSettingsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskGridSettingsListView.CheckBoxes = true;
            this.taskGridSettingsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.taskGridSettingsListView.GridLines = true;
            this.taskGridSettingsListView.HideSelection = false;
            this.taskGridSettingsListView.Location = new System.Drawing.Point(8, 16);
            this.taskGridSettingsListView.MultiSelect = false;
            this.taskGridSettingsListView.Name = "taskGridSettingsListView";
            this.taskGridSettingsListView.Size = new System.Drawing.Size(336, 60);
            this.taskGridSettingsListView.TabIndex = 7;
            this.taskGridSettingsListView.UseCompatibleStateImageBehavior = false;
            this.taskGridSettingsListView.View = System.Windows.Forms.View.Details;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "res_manageCPSettingsForm_TaskGridColumnName";
            this.columnHeader4.Width = 313;
            //
            // taskGridSettingsMoveUpButton
            //
            this.taskGridSettingsMoveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskGridSettingsMoveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskGridSettingsMoveUpButton.Location = new System.Drawing.Point(352, 16);
            this.taskGridSettingsMoveUpButton.Name = "taskGridSettingsMoveUpButton";
            this.taskGridSettingsMoveUpButton.Size = new System.Drawing.Size(75, 23);
            this.taskGridSettingsMoveUpButton.TabIndex = 3;
            this.taskGridSettingsMoveUpButton.Text = "res_manageCPSettingsForm_TaskGridSettingsUp";
            this.taskGridSettingsMoveUpButton.Click += new System.EventHandler(this.taskGridSettingsMoveUpButton_Click);
            //
            // taskGridSettingsMoveDownButton
            //
            this.taskGridSettingsMoveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.taskGridSettingsMoveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.taskGridSettingsMoveDownButton.Location = new System.Drawing.Point(352, 48);
            this.taskGridSettingsMoveDownButton.Name = "taskGridSettingsMoveDownButton";
            this.taskGridSettingsMoveDownButton.Size = new System.Drawing.Size(75, 23);
            this.taskGridSettingsMoveDownButton.TabIndex = 2;
            this.taskGridSettingsMoveDownButton.Text = "res_manageCPSettingsForm_TaskGridSettingsDown";
            this.taskGridSettingsMoveDownButton.Click += new System.EventHandler(this.taskGridSettingsMoveDownButton_Click);
            //
            // anonymousTasksUserGroup
            //
            this.anonymousTasksUserGroup.Controls.Add(this.allowAnonymousTaskViewPublicAttachmentCheckBox);
            this.anonymousTasksUserGroup.Controls.Add(this.label60);
            this.anonymousTasksUserGroup.Controls.Add(this.anonymousTaskViewFilterCombo);
            this.anonymousTasksUserGroup.Controls.Add(this.anonymousTaskViewProjectCombo);
            this.anonymousTasksUserGroup.Controls.Add(this.anonymousTaskAddEditProjectCombo);
            this.anonymousTasksUserGroup.Controls.Add(this.allowAnonymousTaskViewPublicCheckBox);
            this.anonymousTasksUserGroup.Controls.Add(this.allowAnonymousTaskAddCheckBox);
            this.anonymousTasksUserGroup.Controls.Add(this.allowAnonymousTaskEditPublicCheckBox);
            this.anonymousTasksUserGroup.Controls.Add(this.allowAnonymousTaskAddAttachmentPublic);
            this.anonymousTasksUserGroup.Controls.Add(this.label61);
            this.anonymousTasksUserGroup.Controls.Add(this.label62);
            this.anonymousTasksUserGroup.Controls.Add(this.allowAnonymousAccessTasksCheckBox);
            this.anonymousTasksUserGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.anonymousTasksUserGroup.Location = new System.Drawing.Point(2098, 330);
            this.anonymousTasksUserGroup.Name = "anonymousTasksUserGroup";
            this.anonymousTasksUserGroup.Size = new System.Drawing.Size(436, 280);
            this.anonymousTasksUserGroup.TabIndex = 21;
            this.anonymousTasksUserGroup.TabStop = false;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
