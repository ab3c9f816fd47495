/*
 * Edits the mail delivery and notification settings under an exclusive edit lock, with a side tree
 * that switches between four group-box pages. OnLoad takes the lock, starts the refresh timer when
 * auto-refresh is on, then copies the loaded NotificationSettings into the controls. Only after
 * that does it attach the dirty-tracking handler, so filling the fields does not count as an edit.
 * Save revalidates the lock, copies the controls back into the same settings object, writes it and
 * releases the lock. OnClosing asks before discarding edits, and the Test page sends a mail built
 * from the unsaved control values, logging each step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// ActivationKey must be assigned before the form is shown, because OnLoad reads its license
	/// type without a null check.
	/// </summary>
	public sealed class NotificationServicesForm : Telrino.WinControls.BaseForm
	{
		/// <summary>
		/// One lock manager serves the whole lifetime: OnLoad acquires the lock, the timer
		/// refreshes it, and Save and OnClosing release it.
		/// </summary>
		private readonly LockManager _lockManager = new LockManager();
		/// <summary>
		/// Zero until OnLoad gets a lock. OnClosing only offers the discard prompt when this is
		/// positive, and Save replaces it with the id returned by validation.
		/// </summary>
		private int _lockId;
		/// <summary>
		/// Set by settings_Changed on any hooked control change and never reset. It only decides
		/// whether closing without OK asks for confirmation.
		/// </summary>
		private bool _isDirty;

		/// <summary>
		/// Loaded once in OnLoad and changed in place by Save. The test mail reads SmtpAssembly
		/// from it but takes server values from the controls.
		/// </summary>
		private NotificationSettings _ns;
		private ActivationKey _ak;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox baseURLTextBox;
        private System.Windows.Forms.CheckBox includeHistoryCheck;
        private System.Windows.Forms.GroupBox otherNotificationsGroupBox;
        private System.Windows.Forms.CheckBox supressAllCheckBox;
		private System.Windows.Forms.TextBox emailAddressTextbox;
		private Telrino.WinControls.AxoPlainTextBox mailAssemblyTestTextbox;
		private System.Windows.Forms.Button sendTestEmailButton;
		private System.Windows.Forms.Label mailAssemblyLabel;
		private TreeView notificationServicesOptionsTreeView;
		private Panel buttonPanel;
		private GroupBox emailConfigurationGroupBox;
		private GroupBox emailTestGroupBox;
		private GroupBox mailServerGroupBox;
		private GroupBox webEditionGroupBox;
        private Label label8;
        private TextBox emailQueueMaxAttemptsTextBox;
        private Label label9;
        private TextBox maxAttachmentSizeTextBox;
		private TextBox smtpFromEmailTextBox;
		private Label label1;
		private ComboBox messageEncodingComboBox;
		private Label label2;
		private TextBox portNumberTextBox;
		private Label label7;
		private NotificationListControl notificationListControl;
		private System.Windows.Forms.Timer lockTimer;
		private CheckBox smtpUseSslCheckBox;
		private GroupBox notificationSettingsGroupBox;
		private RadioButton windowsHttpLinkRadioButton;
		private Label label10;
		private RadioButton windowsOntimeLinkRadioButton;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button testSMTPButton;
		private System.Windows.Forms.CheckBox doNotNotifySelfCheckBox;
		private System.Windows.Forms.TextBox smtpServerTextBox;
		private System.Windows.Forms.CheckBox smtpRequiresAuthCheckBox;
		private System.Windows.Forms.TextBox smtpUserNameTextBox;
		private System.Windows.Forms.TextBox smtpUserPasswordTextBox;
		private System.Windows.Forms.CheckBox useEmailQueueCheckBox;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox notifyInactiveUsersCheckBox;

		public NotificationServicesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the controls it does not track are
			// left to the base class.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer Generated Code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationServicesForm));
			otherNotificationsGroupBox = new System.Windows.Forms.GroupBox();
			notificationListControl = new Telrino.OnTimeWinControls.NotificationListControl();
			doNotNotifySelfCheckBox = new System.Windows.Forms.CheckBox();
			supressAllCheckBox = new System.Windows.Forms.CheckBox();
			saveButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			includeHistoryCheck = new System.Windows.Forms.CheckBox();
			label17 = new System.Windows.Forms.Label();
			mailAssemblyLabel = new System.Windows.Forms.Label();
			label16 = new System.Windows.Forms.Label();
			label13 = new System.Windows.Forms.Label();
			sendTestEmailButton = new System.Windows.Forms.Button();
			emailAddressTextbox = new System.Windows.Forms.TextBox();
			notificationServicesOptionsTreeView = new System.Windows.Forms.TreeView();
			emailConfigurationGroupBox = new System.Windows.Forms.GroupBox();
			messageEncodingComboBox = new System.Windows.Forms.ComboBox();
			maxAttachmentSizeTextBox = new System.Windows.Forms.TextBox();
			label2 = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			emailQueueMaxAttemptsTextBox = new System.Windows.Forms.TextBox();
			mailServerGroupBox = new System.Windows.Forms.GroupBox();
			smtpUseSslCheckBox = new System.Windows.Forms.CheckBox();
			testSMTPButton = new System.Windows.Forms.Button();
			label4 = new System.Windows.Forms.Label();
			smtpRequiresAuthCheckBox = new System.Windows.Forms.CheckBox();
			label5 = new System.Windows.Forms.Label();
			smtpUserNameTextBox = new System.Windows.Forms.TextBox();
			smtpUserPasswordTextBox = new System.Windows.Forms.TextBox();
			portNumberTextBox = new System.Windows.Forms.TextBox();
			smtpServerTextBox = new System.Windows.Forms.TextBox();
			label7 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			useEmailQueueCheckBox = new System.Windows.Forms.CheckBox();
			notifyInactiveUsersCheckBox = new System.Windows.Forms.CheckBox();
			webEditionGroupBox = new System.Windows.Forms.GroupBox();
			label10 = new System.Windows.Forms.Label();
			windowsHttpLinkRadioButton = new System.Windows.Forms.RadioButton();
			windowsOntimeLinkRadioButton = new System.Windows.Forms.RadioButton();
			label6 = new System.Windows.Forms.Label();
			baseURLTextBox = new System.Windows.Forms.TextBox();
			emailTestGroupBox = new System.Windows.Forms.GroupBox();
			smtpFromEmailTextBox = new System.Windows.Forms.TextBox();
			label1 = new System.Windows.Forms.Label();
			mailAssemblyTestTextbox = new Telrino.WinControls.AxoPlainTextBox();
			buttonPanel = new System.Windows.Forms.Panel();
			lockTimer = new System.Windows.Forms.Timer(components);
			notificationSettingsGroupBox = new System.Windows.Forms.GroupBox();
			otherNotificationsGroupBox.SuspendLayout();
			emailConfigurationGroupBox.SuspendLayout();
			mailServerGroupBox.SuspendLayout();
			webEditionGroupBox.SuspendLayout();
			emailTestGroupBox.SuspendLayout();
			buttonPanel.SuspendLayout();
			notificationSettingsGroupBox.SuspendLayout();
			SuspendLayout();
			// 
			// otherNotificationsGroupBox
			// 
			otherNotificationsGroupBox.Controls.Add(notificationListControl);
			otherNotificationsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			otherNotificationsGroupBox.Location = new System.Drawing.Point(710, 461);
			otherNotificationsGroupBox.Name = "otherNotificationsGroupBox";
			otherNotificationsGroupBox.Size = new System.Drawing.Size(569, 216);
			otherNotificationsGroupBox.TabIndex = 0;
			otherNotificationsGroupBox.TabStop = false;
			otherNotificationsGroupBox.Text = "res_notificationServices_Settings_GlobalEmails";
			// 
			// notificationListControl
			// 
			notificationListControl.DisabledLabelText = "";
			notificationListControl.Dock = System.Windows.Forms.DockStyle.Fill;
			notificationListControl.Location = new System.Drawing.Point(3, 16);
			notificationListControl.Name = "notificationListControl";
			notificationListControl.ResizeColumns = false;
			notificationListControl.ShowDisabledLabel = false;
			notificationListControl.Size = new System.Drawing.Size(563, 197);
			notificationListControl.TabIndex = 0;
			// 
			// doNotNotifySelfCheckBox
			// 
			doNotNotifySelfCheckBox.BackColor = System.Drawing.SystemColors.Control;
			doNotNotifySelfCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			doNotNotifySelfCheckBox.Location = new System.Drawing.Point(12, 95);
			doNotNotifySelfCheckBox.Name = "doNotNotifySelfCheckBox";
			doNotNotifySelfCheckBox.Size = new System.Drawing.Size(448, 16);
			doNotNotifySelfCheckBox.TabIndex = 4;
			doNotNotifySelfCheckBox.Text = "res_notificationServices_Settings_DoNotSend";
			doNotNotifySelfCheckBox.UseVisualStyleBackColor = false;
			// 
			// supressAllCheckBox
			// 
			supressAllCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			supressAllCheckBox.Location = new System.Drawing.Point(12, 71);
			supressAllCheckBox.Name = "supressAllCheckBox";
			supressAllCheckBox.Size = new System.Drawing.Size(448, 16);
			supressAllCheckBox.TabIndex = 3;
			supressAllCheckBox.Text = "res_notificationServices_SupressAll";
			// 
			// saveButton
			// 
			saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			saveButton.Location = new System.Drawing.Point(251, 8);
			saveButton.Name = "saveButton";
			saveButton.Size = new System.Drawing.Size(84, 23);
			saveButton.TabIndex = 0;
			saveButton.Text = "res_notificationServices_Button_Save";
			saveButton.Click += new System.EventHandler(saveButton_Click);
			// 
			// cancelButton
			// 
			cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			cancelButton.Location = new System.Drawing.Point(357, 8);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(84, 23);
			cancelButton.TabIndex = 1;
			cancelButton.Text = "res_notificationServices_Button_Cancel";
			cancelButton.Click += new System.EventHandler(cancelButton_Click);
			// 
			// includeHistoryCheck
			// 
			includeHistoryCheck.Enabled = false;
			includeHistoryCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			includeHistoryCheck.Location = new System.Drawing.Point(6, 222);
			includeHistoryCheck.Name = "includeHistoryCheck";
			includeHistoryCheck.Size = new System.Drawing.Size(446, 16);
			includeHistoryCheck.TabIndex = 12;
			includeHistoryCheck.Text = "res_notificationServices_Fields_IncludeHistory";
			includeHistoryCheck.Visible = false;
			// 
			// label17
			// 
			label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label17.Location = new System.Drawing.Point(8, 24);
			label17.Name = "label17";
			label17.Size = new System.Drawing.Size(168, 16);
			label17.TabIndex = 0;
			label17.Text = "res_notificationServices_mailAssembly_Label";
			label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mailAssemblyLabel
			// 
			mailAssemblyLabel.Location = new System.Drawing.Point(180, 24);
			mailAssemblyLabel.Name = "mailAssemblyLabel";
			mailAssemblyLabel.Size = new System.Drawing.Size(204, 16);
			mailAssemblyLabel.TabIndex = 1;
			// 
			// label16
			// 
			label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label16.Location = new System.Drawing.Point(5, 157);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(452, 16);
			label16.TabIndex = 7;
			label16.Text = "res_notificationServices_Test_Results";
			// 
			// label13
			// 
			label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label13.Location = new System.Drawing.Point(8, 89);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(168, 16);
			label13.TabIndex = 4;
			label13.Text = "res_notificationServices_Test_EmailAddress";
			label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// sendTestEmailButton
			// 
			sendTestEmailButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			sendTestEmailButton.Location = new System.Drawing.Point(154, 120);
			sendTestEmailButton.Name = "sendTestEmailButton";
			sendTestEmailButton.Size = new System.Drawing.Size(152, 23);
			sendTestEmailButton.TabIndex = 6;
			sendTestEmailButton.Text = "res_notificationServices_Test_SendEmailButton";
			sendTestEmailButton.Click += new System.EventHandler(sendTestEmailButton_Click);
			// 
			// emailAddressTextbox
			// 
			emailAddressTextbox.Location = new System.Drawing.Point(180, 85);
			emailAddressTextbox.Name = "emailAddressTextbox";
			emailAddressTextbox.Size = new System.Drawing.Size(208, 20);
			emailAddressTextbox.TabIndex = 5;
			emailAddressTextbox.Text = "textBox1";
			// 
			// notificationServicesOptionsTreeView
			// 
			notificationServicesOptionsTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			notificationServicesOptionsTreeView.HideSelection = false;
			notificationServicesOptionsTreeView.Location = new System.Drawing.Point(3, 3);
			notificationServicesOptionsTreeView.Name = "notificationServicesOptionsTreeView";
			notificationServicesOptionsTreeView.Size = new System.Drawing.Size(148, 642);
			notificationServicesOptionsTreeView.TabIndex = 0;
			notificationServicesOptionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(notificationServicesOptionsTreeView_AfterSelect);
			// 
			// emailConfigurationGroupBox
			// 
			emailConfigurationGroupBox.Controls.Add(messageEncodingComboBox);
			emailConfigurationGroupBox.Controls.Add(maxAttachmentSizeTextBox);
			emailConfigurationGroupBox.Controls.Add(label2);
			emailConfigurationGroupBox.Controls.Add(label9);
			emailConfigurationGroupBox.Controls.Add(label8);
			emailConfigurationGroupBox.Controls.Add(emailQueueMaxAttemptsTextBox);
			emailConfigurationGroupBox.Controls.Add(mailServerGroupBox);
			emailConfigurationGroupBox.Controls.Add(doNotNotifySelfCheckBox);
			emailConfigurationGroupBox.Controls.Add(useEmailQueueCheckBox);
			emailConfigurationGroupBox.Controls.Add(supressAllCheckBox);
			emailConfigurationGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			emailConfigurationGroupBox.Location = new System.Drawing.Point(157, 6);
			emailConfigurationGroupBox.Name = "emailConfigurationGroupBox";
			emailConfigurationGroupBox.Size = new System.Drawing.Size(516, 360);
			emailConfigurationGroupBox.TabIndex = 0;
			emailConfigurationGroupBox.TabStop = false;
			emailConfigurationGroupBox.Text = "res_notificationServices_Tab_EmailConfiguration";
			// 
			// messageEncodingComboBox
			// 
			messageEncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			messageEncodingComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			messageEncodingComboBox.FormattingEnabled = true;
			messageEncodingComboBox.Location = new System.Drawing.Point(248, 147);
			messageEncodingComboBox.Name = "messageEncodingComboBox";
			messageEncodingComboBox.Size = new System.Drawing.Size(174, 21);
			messageEncodingComboBox.TabIndex = 8;
			// 
			// maxAttachmentSizeTextBox
			// 
			maxAttachmentSizeTextBox.Location = new System.Drawing.Point(248, 120);
			maxAttachmentSizeTextBox.Name = "maxAttachmentSizeTextBox";
			maxAttachmentSizeTextBox.Size = new System.Drawing.Size(77, 20);
			maxAttachmentSizeTextBox.TabIndex = 6;
			// 
			// label2
			// 
			label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label2.Location = new System.Drawing.Point(8, 150);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(234, 18);
			label2.TabIndex = 7;
			label2.Text = "res_notificationServices_DefaultMessageEncoding";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label9.Location = new System.Drawing.Point(8, 124);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(234, 18);
			label9.TabIndex = 5;
			label9.Text = "res_notificationServices_MaxAttachmentSize";
			label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label8.Location = new System.Drawing.Point(65, 47);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(370, 23);
			label8.TabIndex = 2;
			label8.Text = "res_notificationServices_EmailQueue_MaxAttempts";
			// 
			// emailQueueMaxAttemptsTextBox
			// 
			emailQueueMaxAttemptsTextBox.Location = new System.Drawing.Point(23, 45);
			emailQueueMaxAttemptsTextBox.Name = "emailQueueMaxAttemptsTextBox";
			emailQueueMaxAttemptsTextBox.Size = new System.Drawing.Size(33, 20);
			emailQueueMaxAttemptsTextBox.TabIndex = 1;
			// 
			// mailServerGroupBox
			// 
			mailServerGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			mailServerGroupBox.Controls.Add(smtpUseSslCheckBox);
			mailServerGroupBox.Controls.Add(testSMTPButton);
			mailServerGroupBox.Controls.Add(label4);
			mailServerGroupBox.Controls.Add(smtpRequiresAuthCheckBox);
			mailServerGroupBox.Controls.Add(label5);
			mailServerGroupBox.Controls.Add(smtpUserNameTextBox);
			mailServerGroupBox.Controls.Add(smtpUserPasswordTextBox);
			mailServerGroupBox.Controls.Add(portNumberTextBox);
			mailServerGroupBox.Controls.Add(smtpServerTextBox);
			mailServerGroupBox.Controls.Add(label7);
			mailServerGroupBox.Controls.Add(label3);
			mailServerGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			mailServerGroupBox.Location = new System.Drawing.Point(8, 180);
			mailServerGroupBox.Name = "mailServerGroupBox";
			mailServerGroupBox.Size = new System.Drawing.Size(502, 174);
			mailServerGroupBox.TabIndex = 9;
			mailServerGroupBox.TabStop = false;
			mailServerGroupBox.Text = "res_notificationServices_MailServer_Group";
			// 
			// smtpUseSslCheckBox
			// 
			smtpUseSslCheckBox.AutoSize = true;
			smtpUseSslCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			smtpUseSslCheckBox.Location = new System.Drawing.Point(188, 75);
			smtpUseSslCheckBox.Name = "smtpUseSslCheckBox";
			smtpUseSslCheckBox.Size = new System.Drawing.Size(207, 18);
			smtpUseSslCheckBox.TabIndex = 4;
			smtpUseSslCheckBox.Text = "res_notificationServices_SmtpUseSsl";
			smtpUseSslCheckBox.UseVisualStyleBackColor = true;
			// 
			// testSMTPButton
			// 
			testSMTPButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			testSMTPButton.Location = new System.Drawing.Point(352, 139);
			testSMTPButton.Name = "testSMTPButton";
			testSMTPButton.Size = new System.Drawing.Size(75, 23);
			testSMTPButton.TabIndex = 10;
			testSMTPButton.Text = "res_notificationServices_Test_GoToTest";
			testSMTPButton.Click += new System.EventHandler(testSMTPButton_Click);
			// 
			// label4
			// 
			label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label4.Location = new System.Drawing.Point(12, 123);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(164, 16);
			label4.TabIndex = 6;
			label4.Text = "res_notificationServices_UserName";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// smtpRequiresAuthCheckBox
			// 
			smtpRequiresAuthCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			smtpRequiresAuthCheckBox.Location = new System.Drawing.Point(12, 99);
			smtpRequiresAuthCheckBox.Name = "smtpRequiresAuthCheckBox";
			smtpRequiresAuthCheckBox.Size = new System.Drawing.Size(436, 16);
			smtpRequiresAuthCheckBox.TabIndex = 5;
			smtpRequiresAuthCheckBox.Text = "res_notificationServices_RequiresAuthentication";
			smtpRequiresAuthCheckBox.CheckedChanged += new System.EventHandler(smtpRequiresAuthCheckBox_CheckedChanged);
			// 
			// label5
			// 
			label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label5.Location = new System.Drawing.Point(12, 147);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(164, 16);
			label5.TabIndex = 8;
			label5.Text = "res_notificationServices_Password";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// smtpUserNameTextBox
			// 
			smtpUserNameTextBox.Location = new System.Drawing.Point(180, 123);
			smtpUserNameTextBox.Name = "smtpUserNameTextBox";
			smtpUserNameTextBox.Size = new System.Drawing.Size(132, 20);
			smtpUserNameTextBox.TabIndex = 7;
			// 
			// smtpUserPasswordTextBox
			// 
			smtpUserPasswordTextBox.Location = new System.Drawing.Point(180, 147);
			smtpUserPasswordTextBox.Name = "smtpUserPasswordTextBox";
			smtpUserPasswordTextBox.Size = new System.Drawing.Size(132, 20);
			smtpUserPasswordTextBox.TabIndex = 9;
			smtpUserPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// portNumberTextBox
			// 
			portNumberTextBox.Location = new System.Drawing.Point(188, 49);
			portNumberTextBox.Name = "portNumberTextBox";
			portNumberTextBox.Size = new System.Drawing.Size(61, 20);
			portNumberTextBox.TabIndex = 3;
			// 
			// smtpServerTextBox
			// 
			smtpServerTextBox.Location = new System.Drawing.Point(188, 24);
			smtpServerTextBox.Name = "smtpServerTextBox";
			smtpServerTextBox.Size = new System.Drawing.Size(252, 20);
			smtpServerTextBox.TabIndex = 1;
			// 
			// label7
			// 
			label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label7.Location = new System.Drawing.Point(8, 49);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(176, 20);
			label7.TabIndex = 2;
			label7.Text = "res_notificationServices_SmtpServerPort";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label3.Location = new System.Drawing.Point(8, 24);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(176, 20);
			label3.TabIndex = 0;
			label3.Text = "res_notificationServices_SmtpServer";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// useEmailQueueCheckBox
			// 
			useEmailQueueCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			useEmailQueueCheckBox.Location = new System.Drawing.Point(12, 24);
			useEmailQueueCheckBox.Name = "useEmailQueueCheckBox";
			useEmailQueueCheckBox.Size = new System.Drawing.Size(448, 16);
			useEmailQueueCheckBox.TabIndex = 0;
			useEmailQueueCheckBox.Text = "res_notificationServices_UseEmailQueue";
			useEmailQueueCheckBox.CheckedChanged += new System.EventHandler(useEmailQueueCheckBox_CheckedChanged);
			// 
			// notifyInactiveUsersCheckBox
			// 
			notifyInactiveUsersCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			notifyInactiveUsersCheckBox.Location = new System.Drawing.Point(6, 200);
			notifyInactiveUsersCheckBox.Name = "notifyInactiveUsersCheckBox";
			notifyInactiveUsersCheckBox.Size = new System.Drawing.Size(446, 16);
			notifyInactiveUsersCheckBox.TabIndex = 11;
			notifyInactiveUsersCheckBox.Text = "res_notificationServices_SendToInactiveUsers";
			// 
			// webEditionGroupBox
			// 
			webEditionGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			webEditionGroupBox.Controls.Add(label10);
			webEditionGroupBox.Controls.Add(windowsHttpLinkRadioButton);
			webEditionGroupBox.Controls.Add(windowsOntimeLinkRadioButton);
			webEditionGroupBox.Controls.Add(label6);
			webEditionGroupBox.Controls.Add(baseURLTextBox);
			webEditionGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			webEditionGroupBox.Location = new System.Drawing.Point(8, 19);
			webEditionGroupBox.Name = "webEditionGroupBox";
			webEditionGroupBox.Size = new System.Drawing.Size(450, 175);
			webEditionGroupBox.TabIndex = 10;
			webEditionGroupBox.TabStop = false;
			webEditionGroupBox.Text = "res_notificationServices_Tab_WebEdition";
			// 
			// label10
			// 
			label10.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label10.Location = new System.Drawing.Point(8, 57);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(436, 64);
			label10.TabIndex = 0;
			label10.Text = "res_notificationServices_WindowsLink";
			label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// windowsHttpLinkRadioButton
			// 
			windowsHttpLinkRadioButton.AutoSize = true;
			windowsHttpLinkRadioButton.Checked = true;
			windowsHttpLinkRadioButton.Location = new System.Drawing.Point(27, 124);
			windowsHttpLinkRadioButton.Margin = new System.Windows.Forms.Padding(24, 3, 3, 3);
			windowsHttpLinkRadioButton.Name = "windowsHttpLinkRadioButton";
			windowsHttpLinkRadioButton.Size = new System.Drawing.Size(272, 17);
			windowsHttpLinkRadioButton.TabIndex = 2;
			windowsHttpLinkRadioButton.TabStop = true;
			windowsHttpLinkRadioButton.Text = "res_notificationServices_WindowsLinkProtocol_Http";
			windowsHttpLinkRadioButton.UseVisualStyleBackColor = true;
			// 
			// windowsOntimeLinkRadioButton
			// 
			windowsOntimeLinkRadioButton.AutoSize = true;
			windowsOntimeLinkRadioButton.Location = new System.Drawing.Point(27, 147);
			windowsOntimeLinkRadioButton.Margin = new System.Windows.Forms.Padding(24, 3, 3, 3);
			windowsOntimeLinkRadioButton.Name = "windowsOntimeLinkRadioButton";
			windowsOntimeLinkRadioButton.Size = new System.Drawing.Size(285, 17);
			windowsOntimeLinkRadioButton.TabIndex = 2;
			windowsOntimeLinkRadioButton.Text = "res_notificationServices_WindowsLinkProtocol_Ontime";
			windowsOntimeLinkRadioButton.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label6.Location = new System.Drawing.Point(8, 22);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(159, 16);
			label6.TabIndex = 0;
			label6.Text = "res_notificationServices_BaseUrl";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// baseURLTextBox
			// 
			baseURLTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			baseURLTextBox.Location = new System.Drawing.Point(171, 22);
			baseURLTextBox.Name = "baseURLTextBox";
			baseURLTextBox.Size = new System.Drawing.Size(273, 20);
			baseURLTextBox.TabIndex = 1;
			baseURLTextBox.Text = "http://ServerName/OnTimeWeb/";
			// 
			// emailTestGroupBox
			// 
			emailTestGroupBox.Controls.Add(smtpFromEmailTextBox);
			emailTestGroupBox.Controls.Add(label16);
			emailTestGroupBox.Controls.Add(label1);
			emailTestGroupBox.Controls.Add(label13);
			emailTestGroupBox.Controls.Add(mailAssemblyTestTextbox);
			emailTestGroupBox.Controls.Add(sendTestEmailButton);
			emailTestGroupBox.Controls.Add(emailAddressTextbox);
			emailTestGroupBox.Controls.Add(label17);
			emailTestGroupBox.Controls.Add(mailAssemblyLabel);
			emailTestGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			emailTestGroupBox.Location = new System.Drawing.Point(710, 19);
			emailTestGroupBox.Name = "emailTestGroupBox";
			emailTestGroupBox.Size = new System.Drawing.Size(504, 395);
			emailTestGroupBox.TabIndex = 0;
			emailTestGroupBox.TabStop = false;
			emailTestGroupBox.Text = "res_notifiationServices_Test_Group";
			// 
			// smtpFromEmailTextBox
			// 
			smtpFromEmailTextBox.Location = new System.Drawing.Point(180, 59);
			smtpFromEmailTextBox.Name = "smtpFromEmailTextBox";
			smtpFromEmailTextBox.Size = new System.Drawing.Size(208, 20);
			smtpFromEmailTextBox.TabIndex = 3;
			// 
			// label1
			// 
			label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			label1.Location = new System.Drawing.Point(8, 63);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(168, 16);
			label1.TabIndex = 2;
			label1.Text = "res_emailFrom";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// mailAssemblyTestTextbox
			// 
			mailAssemblyTestTextbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			mailAssemblyTestTextbox.BackColor = System.Drawing.SystemColors.Window;
			mailAssemblyTestTextbox.Location = new System.Drawing.Point(8, 176);
			mailAssemblyTestTextbox.Name = "mailAssemblyTestTextbox";
			mailAssemblyTestTextbox.ReadOnly = true;
			mailAssemblyTestTextbox.ResourceManager = null;
			mailAssemblyTestTextbox.Size = new System.Drawing.Size(488, 210);
			mailAssemblyTestTextbox.TabIndex = 8;
			mailAssemblyTestTextbox.Text = "";
			// 
			// buttonPanel
			// 
			buttonPanel.Controls.Add(saveButton);
			buttonPanel.Controls.Add(cancelButton);
			buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			buttonPanel.Location = new System.Drawing.Point(3, 645);
			buttonPanel.Name = "buttonPanel";
			buttonPanel.Size = new System.Drawing.Size(693, 36);
			buttonPanel.TabIndex = 1;
			// 
			// lockTimer
			// 
			lockTimer.Tick += new System.EventHandler(lockTimer_Tick);
			// 
			// notificationSettingsGroupBox
			// 
			notificationSettingsGroupBox.Controls.Add(webEditionGroupBox);
			notificationSettingsGroupBox.Controls.Add(includeHistoryCheck);
			notificationSettingsGroupBox.Controls.Add(notifyInactiveUsersCheckBox);
			notificationSettingsGroupBox.Location = new System.Drawing.Point(174, 394);
			notificationSettingsGroupBox.Name = "notificationSettingsGroupBox";
			notificationSettingsGroupBox.Size = new System.Drawing.Size(464, 248);
			notificationSettingsGroupBox.TabIndex = 2;
			notificationSettingsGroupBox.TabStop = false;
			notificationSettingsGroupBox.Text = "res_notificationServices_Tab_NotificationSettings";
			// 
			// NotificationServicesForm
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(699, 684);
			Controls.Add(otherNotificationsGroupBox);
			Controls.Add(emailTestGroupBox);
			Controls.Add(emailConfigurationGroupBox);
			Controls.Add(notificationServicesOptionsTreeView);
			Controls.Add(buttonPanel);
			Controls.Add(notificationSettingsGroupBox);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(715, 450);
			Name = "NotificationServicesForm";
			Padding = new System.Windows.Forms.Padding(3);
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "res_notificationServices_Title";
			otherNotificationsGroupBox.ResumeLayout(false);
			emailConfigurationGroupBox.ResumeLayout(false);
			emailConfigurationGroupBox.PerformLayout();
			mailServerGroupBox.ResumeLayout(false);
			mailServerGroupBox.PerformLayout();
			webEditionGroupBox.ResumeLayout(false);
			webEditionGroupBox.PerformLayout();
			emailTestGroupBox.ResumeLayout(false);
			emailTestGroupBox.PerformLayout();
			buttonPanel.ResumeLayout(false);
			notificationSettingsGroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

		#region Properties
		public ActivationKey ActivationKey 
		{
			get{return _ak;}
			set{_ak = value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The Tag strings are the keys matched in the AfterSelect switch, so a renamed tag must
		/// change there too. Test is added last, and testSMTPButton_Click relies on that position.
		/// </summary>
		private void BuildOptionsMenu()
		{
			TreeNode node = new TreeNode(_rm.GetString( "notificationServices_Tab_EmailConfiguration"));
			node.Tag = "Configuration";
			notificationServicesOptionsTreeView.Nodes.Add(node);
			// Selecting the first node here raises AfterSelect, which shows the configuration page
			// when the form opens.
			notificationServicesOptionsTreeView.SelectedNode = node;

			node = new TreeNode(_rm.GetString( "notificationServices_Tab_NotificationSettings"));
			node.Tag = "NotificationSettings";
			notificationServicesOptionsTreeView.Nodes.Add(node);

			node = new TreeNode(_rm.GetString( "notificationServices_Tab_GlobalNotifications"));
			node.Tag = "NotificationLists";
			notificationServicesOptionsTreeView.Nodes.Add(node);

			node = new TreeNode(_rm.GetString( "notificationServices_Tab_Test"));
			node.Tag = "Test";
			notificationServicesOptionsTreeView.Nodes.Add(node);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Returning here leaves the form with no lock and no data, which keeps the designer
			// and a form without resources from touching the lock manager or settings.
			if(DesignMode || _rm == null)
			{
				return;
			}

			string sessionCurrentlyLockedByFuItsLikeNoOneEverTestsThis;

			int lockId = _lockManager.AcquireLock(1, LockTypes.NotificationSettings, _currentUser.UserId, UserTypes.Standard,
				ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out sessionCurrentlyLockedByFuItsLikeNoOneEverTestsThis);

			// A lock id of zero means another session holds the lock. The message names that
			// session when the out value is non-empty.
			if(lockId == 0)
			{
				string message;
				if(!string.IsNullOrEmpty(sessionCurrentlyLockedByFuItsLikeNoOneEverTestsThis))
				{
					message = string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), sessionCurrentlyLockedByFuItsLikeNoOneEverTestsThis);
				}
				else
				{
					message = _rm.GetString("lockManager_LockFailed_Message");
				}

				MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));

				// The form is hidden and shrunk before Close so it never appears while it has no
				// lock.
				Hide();
				Height = 0;
				DialogResult = DialogResult.Cancel;
				Close();
				return;
			}
			else
			{
				_lockId = lockId;
			}

			if (_gs.AutoRefreshLock)
			{
				// LockTimeout is in minutes, so the refresh fires one minute before expiry: a
				// 5-minute timeout gives (5-1)*60000 = 240000 ms. A 1-minute timeout would give 0,
				// so it uses 30 s instead.
				int lockInterval = (_gs.LockTimeout - 1) * 60000; // Equals one minute before the lock will expire unless you only have a 1 minute timeout.
				if (_gs.LockTimeout == 1)
				{
					lockInterval = 30000; // 30 seconds.
				}
				lockTimer.Interval = lockInterval;
				lockTimer.Start();
			}

			FormBorderStyle = FormBorderStyle.Sizable;

			BuildOptionsMenu();

			LoadEncodings();

			NotificationSettingsHandler notificationsHandler = new NotificationSettingsHandler();
			_ns = notificationsHandler.GetNotificationSettings();

			//Email Queue
            doNotNotifySelfCheckBox.Checked = _ns.DoNotNotifyCauser;

			// Free licenses cannot use the email queue. The box stays disabled and unchecked, and
			// Save then leaves _ns.UseEmailQueue as it was loaded.
			useEmailQueueCheckBox.Enabled = _ak.ActivationKeyLicenseType != ActivationKey.LicenseType.Free;
			if (useEmailQueueCheckBox.Enabled)
			{
				useEmailQueueCheckBox.Checked = _ns.UseEmailQueue;
				emailQueueMaxAttemptsTextBox.Text = _ns.EmailQueueMaxSendAttempts.ToString();
			}
			else
			{
				useEmailQueueCheckBox.Checked = false;
				emailQueueMaxAttemptsTextBox.Enabled = false;
			}
			// Called directly because setting Checked to its current value raises no
			// CheckedChanged, and the max-attempts box must still match the loaded state.
			useEmailQueueCheckBox_CheckedChanged(useEmailQueueCheckBox, EventArgs.Empty);

			//Mail Settings
			smtpServerTextBox.Text = _ns.SmtpServer;
			portNumberTextBox.Text = _ns.SmtpPort.ToString();
			smtpFromEmailTextBox.Text = "notifications@mail.example";
			smtpUseSslCheckBox.Checked = _ns.SmtpUseSsl;
			smtpRequiresAuthCheckBox.Checked = _ns.SmtpRequiresAuth;

            notifyInactiveUsersCheckBox.Checked = _ns.SendNotificationsToInactiveUsers;
			
			smtpUserNameTextBox.Text = _ns.SmtpUserId;
			smtpUserPasswordTextBox.Text = _ns.SmtpPassword;
			baseURLTextBox.Text = _ns.WebLinkBaseURL;
			if (_ns.UseDirectWindowsLink)
				windowsOntimeLinkRadioButton.Checked = true;
			else
				windowsHttpLinkRadioButton.Checked = true;
			includeHistoryCheck.Checked = _ns.IncludeHistory;
			supressAllCheckBox.Checked = !_ns.SendNotifications;

			maxAttachmentSizeTextBox.Text = _ns.MaxAttachmentSize.ToString();
			// The combo lists enum names in declaration order from LoadEncodings, so this cast
			// works only while each encoding's value equals its position.
			messageEncodingComboBox.SelectedIndex = (int)_ns.DefaultMessageEncoding;

			emailAddressTextbox.Text = _currentUser.Email;
			mailAssemblyLabel.Text = _ns.SmtpAssembly;

			//Notification lists
			notificationListControl.HasEditPermission = true;	
			// Zero and Global select the global notification list for the lower page.
			notificationListControl.RefreshNotificationList(0,NotificationTypes.Global);

			RefreshButtons();

			// The handler is attached after every field is filled, so loading does not mark the
			// form dirty. It is then taken off the three Test-page boxes so that typing a test
			// address or running a test does not count as a settings edit.
			UIUtils.HookChangeEvent(this, new EventHandler(settings_Changed));
			smtpFromEmailTextBox.TextChanged -= settings_Changed;
			emailAddressTextbox.TextChanged -= settings_Changed;
			mailAssemblyTestTextbox.TextChanged -= settings_Changed;
		}

		private void LoadEncodings() 
		{
			messageEncodingComboBox.Items.Clear();
			foreach (string e in Enum.GetNames(typeof(Plugins.Mail.MessageEncoding))) 
			{
				messageEncodingComboBox.Items.Add(e);
			}
		}


		protected override void OnClosing(CancelEventArgs e)
		{
			// The prompt appears only for unsaved edits on a form that holds a lock. Answering No
			// cancels the close and keeps the lock.
			if(_isDirty && DialogResult != DialogResult.OK && _lockId > 0)
			{
				if(MessageBox.Show(_rm.GetString("cancel_ConfirmMessage"), _rm.GetString("cancel_ConfirmHeader"), MessageBoxButtons.YesNo) == DialogResult.No)
				{
					e.Cancel = true;
					return;					
				}
			}	

			_lockManager.ReleaseLock(_lockId);
			base.OnClosing(e);
		}

		/// <summary>
		/// The user name and password boxes are enabled only while authentication is required.
		/// Their text is still saved when they are disabled.
		/// </summary>
		private void RefreshButtons()
		{
			smtpUserNameTextBox.Enabled = smtpRequiresAuthCheckBox.Checked;
			smtpUserPasswordTextBox.Enabled = smtpRequiresAuthCheckBox.Checked;			
		}
		#endregion

		#region Events		
		private void saveButton_Click(object sender, System.EventArgs e) 
		{
			int newLockId = 0;
			// The timer stops before validation, so a refresh cannot run against the old lock id.
			// If validation fails it stays stopped and Save is disabled for good.
			lockTimer.Stop();
			string sessionCurrentlyLockedFuItsLikeNoOneEverTestsThis;
			// Validation is given the settings' LastUpdated value and returns a possibly new lock
			// id, which replaces _lockId before the write.
			if(!_lockManager.ValidateLock(_lockId, 1, LockTypes.NotificationSettings, _currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, _gs.LockTimeout, _ns.LastUpdated, true, out newLockId, out sessionCurrentlyLockedFuItsLikeNoOneEverTestsThis))
			{
				string message;
				if(!string.IsNullOrEmpty(sessionCurrentlyLockedFuItsLikeNoOneEverTestsThis))
				{
					message = string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), sessionCurrentlyLockedFuItsLikeNoOneEverTestsThis);
				}
				else
				{
					message = _rm.GetString("lockManager_LockFailed_Message");
				}
				MessageBox.Show(message, _rm.GetString("lockManager_LockFailed_Header"));
				saveButton.Enabled = false;
				return;
			}
			_lockId = newLockId;

			_ns.DoNotNotifyCauser = doNotNotifySelfCheckBox.Checked;
            _ns.IncludeHistory = includeHistoryCheck.Checked;
			_ns.SendNotificationsToInactiveUsers = notifyInactiveUsersCheckBox.Checked;

			// Set the Email Queue Settings
			if (useEmailQueueCheckBox.Enabled)
			{
				_ns.UseEmailQueue = useEmailQueueCheckBox.Checked;
				// Max attempts changes only when the queue is on and the text parses to a positive
				// int. "0", "-3" or "abc" keep the loaded value.
				if (_ns.UseEmailQueue)
				{
					int maxAttempts = 0;
					if (int.TryParse(emailQueueMaxAttemptsTextBox.Text, out maxAttempts))
						if (maxAttempts > 0)
							_ns.EmailQueueMaxSendAttempts = maxAttempts;
				}
			}

			int attachmentSize = 10240;
			// The attachment size is stored only if the text parses to a positive int. Otherwise
			// the loaded value stays.
			if (int.TryParse(maxAttachmentSizeTextBox.Text, out attachmentSize))
				if (attachmentSize > 0)
					_ns.MaxAttachmentSize = attachmentSize;

			_ns.SmtpServer = smtpServerTextBox.Text;
			// A blank, non-numeric or non-positive port falls back to 25: "587" stays 587, "abc"
			// becomes 25.
			if (!int.TryParse(portNumberTextBox.Text.Trim(),out _ns.SmtpPort) || _ns.SmtpPort <= 0)
				_ns.SmtpPort = 25;

			_ns.SmtpUseSsl = smtpUseSslCheckBox.Checked; 
			_ns.SmtpRequiresAuth = smtpRequiresAuthCheckBox.Checked;
			_ns.SmtpUserId = smtpUserNameTextBox.Text;
			_ns.SmtpPassword = smtpUserPasswordTextBox.Text;
			_ns.WebLinkBaseURL = baseURLTextBox.Text;
			if ((!String.IsNullOrEmpty(_ns.WebLinkBaseURL)) && (_ns.WebLinkBaseURL[_ns.WebLinkBaseURL.Length - 1] != '/'))
			{
				_ns.WebLinkBaseURL += "/";
			}
			_ns.UseDirectWindowsLink = windowsOntimeLinkRadioButton.Checked;
			_ns.SendNotifications = !supressAllCheckBox.Checked;
			// A negative index means nothing is selected, and the stored encoding is then left
			// alone.
			if (messageEncodingComboBox.SelectedIndex >= 0)
				_ns.DefaultMessageEncoding = (Plugins.Mail.MessageEncoding)messageEncodingComboBox.SelectedIndex;

			NotificationSettingsHandler notificationsHandler = new NotificationSettingsHandler();
			notificationsHandler.UpdateNotificationSettings(_ns);
			
			_lockManager.ReleaseLock(_lockId);
			
			DialogResult = DialogResult.OK;
			Close();
		}
		private void cancelButton_Click(object sender, System.EventArgs e) 
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		private void sendTestEmailButton_Click(object sender, System.EventArgs e)
		{
			// The address is trimmed only for this emptiness test; a box holding only spaces is
			// treated as empty.
			if(string.IsNullOrEmpty(emailAddressTextbox.Text.Trim()))
			{
				MessageBox.Show(_rm.GetString("notificationServices_Test_NoEmailFound_Message"),
					_rm.GetString("notificationServices_Test_NoEmailFound_Header"), MessageBoxButtons.OK);
				return;
			}

			mailAssemblyTestTextbox.Clear();
			AddTestResultMessage(string.Format(_rm.GetString("notificationServices_Test_Message_Loading"), _ns.SmtpAssembly));
			Mail mail = null;
			try
			{
				// Failures to create the mail sender are shown in the log and the run stops. A
				// null return and an exception end the same way.
				mail = Mail.CreateInstance();
			}
			catch(Exception ex)
			{
				AddTestResultMessage(ex.Message);
				mail = null;
			}

			if(mail == null)
			{
				AddTestResultMessage(string.Format(_rm.GetString("notificationServices_Test_Message_Loading_Error"), _ns.SmtpAssembly));
				return;
			}
			
			AddTestResultMessage(string.Format(_rm.GetString("notificationServices_Test_Message_Loading_Success"), _ns.SmtpAssembly));
			AddTestResultMessage(_rm.GetString("notificationServices_Test_Message_SmtpSetup"));	
			// The test uses the on-screen server, port, SSL and credential values, not the saved
			// ones, so settings can be tried before saving. The port falls back to 25 as in Save.
			mail.SmtpServer = smtpServerTextBox.Text;
			int port;
			if(!int.TryParse(portNumberTextBox.Text.Trim(), out port) || port <= 0)
			{
				port = 25;
			}
			mail.SmtpPort = port;
		    mail.SmtpUseSsl = smtpUseSslCheckBox.Checked;

			if (smtpRequiresAuthCheckBox.Checked)
			{
				mail.SmtpUser = smtpUserNameTextBox.Text;
				mail.SmtpPassword = smtpUserPasswordTextBox.Text;
			}

			AddTestResultMessage(_rm.GetString("notificationServices_Test_Message_Creating"));
			Plugins.Mail.IMailMessage message = Mail.CreateMessageInstance();

			if(message == null)
			{
				AddTestResultMessage(_rm.GetString("notificationServices_Test_Message_Creating_Error"));
				return;
			}
			AddTestResultMessage(_rm.GetString("notificationServices_Test_Message_Creating_Success"));

			AddTestResultMessage(_rm.GetString("notificationServices_Test_Message_MessageSetup"));
			// Several recipients can be separated by semicolons: "a@x;b@y" gives two addresses.
			// Spaces are trimmed only at the two ends of the whole string.
			message.EmailTo.AddRange(emailAddressTextbox.Text.Trim().Split(';'));
			message.EmailSubject = _rm.GetString("notificationServices_Test_MailSubject");
			message.MessageType = Plugins.Mail.MessageType.Html;
			message.EmailMessage = _rm.GetString("notificationServices_Test_MailBody");
			message.EmailFrom = smtpFromEmailTextBox.Text;

			AddTestResultMessage(_rm.GetString("notificationServices_Test_Message_Sending"));
			AddTestResultMessage(mail.SendEmail(message) 
				? _rm.GetString("notificationServices_Test_Message_Sending_Success") 
				: _rm.GetString("notificationServices_Test_Message_Sending_Error"));
	}

		private void AddTestResultMessage(string message)
		{
			// Update repaints the box at once, so each step shows while the send runs on the UI
			// thread.
			mailAssemblyTestTextbox.Text += message;
			mailAssemblyTestTextbox.Text += "\r\n";
			mailAssemblyTestTextbox.Update();
		}

		private void notificationServicesOptionsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The tags are the ones set in BuildOptionsMenu. Any other tag matches no case and
			// leaves the current page shown.
			switch(e.Node.Tag.ToString())
			{
				case "Configuration":
					ShowPanel(emailConfigurationGroupBox);
					break;
				case "NotificationSettings":
					ShowPanel(notificationSettingsGroupBox);
					break;
				case "NotificationLists":
					ShowPanel(otherNotificationsGroupBox);
					break;
				case "Test":
					ShowPanel(emailTestGroupBox);
					break;
			}
		}

		private void ShowPanel(GroupBox panel)
		{
			// Only group boxes placed directly on the form are toggled. Nested ones such as the
			// mail server and web edition boxes keep their own visibility inside their parent
			// page.
			foreach(Control childControl in Controls)
			{
				GroupBox gb = childControl as GroupBox;
				if(gb != null)
				{
					gb.Visible = false;
					if(gb == panel)
					{
						gb.Visible = true;
						gb.BringToFront();
						// The chosen page is docked to fill the space beside the tree and above
						// the button panel, whatever its designer position.
						gb.Dock = DockStyle.Fill;
					}
				}
			}
		}

		private void testSMTPButton_Click(object sender, EventArgs e)
		{
			// Selecting the last node raises AfterSelect, which shows the Test page and keeps the
			// tree highlight in step.
			notificationServicesOptionsTreeView.SelectedNode = notificationServicesOptionsTreeView.Nodes[notificationServicesOptionsTreeView.Nodes.Count - 1];
			ShowPanel(emailTestGroupBox);
		}
		private void lockTimer_Tick(object sender, EventArgs e)
		{
			// Runs on the interval set in OnLoad only when auto-refresh is on, keeping the lock
			// alive while the form stays open.
			_lockManager.RefreshLock(_lockId);
		}

		private void useEmailQueueCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			emailQueueMaxAttemptsTextBox.Enabled = useEmailQueueCheckBox.Checked;
		}

		private void smtpRequiresAuthCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void settings_Changed(object sender, System.EventArgs e)
		{
			_isDirty = true;
		}

		#endregion
	}
}
