/*
 * Loads the customer portal settings into this form's controls and fills its project and filter
 * pickers. FillOtherSettings copies values from _settings into check boxes, text boxes,
 * grid-layout list views, search-field lists and header picture boxes, and writes default grid
 * layouts back into _settings when none are stored. GetProjects collects the project IDs that the
 * anonymous and new-user customer records point at, loads the visible projects once, binds that
 * table to eighteen hierarchy combos and selects value 0 in each. GetFilters loads the defect,
 * feature, task and incident filter sets into fields, and PopulateFilters binds one of those sets
 * to a combo with a no-filter root entry. _anonymousCustomer and _newUserDefaultsCustomer must be
 * set before GetProjects runs, and _settings must be set before FillOtherSettings does anything.
 */
namespace Telrino.OnTime.UserInterface
{
	#region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using Telrino.Common.ExceptionManagement;
    using Telrino.Common.Utilities;
    using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

    #endregion

	public sealed partial class ManageCustomerPortalSettingsForm : Form
	{
		#region Methods

		/// <summary>
		/// Pushes every non-project portal setting from _settings into the controls, in the order
		/// the tabs read them; some steps also change _settings or run event handlers by hand.
		/// </summary>
		private void FillOtherSettings()
		{
			// With no settings loaded the method leaves every control as it is rather than
			// clearing it.
			if (_settings == null) { return; }

            allowCommentsCheckBox.Checked = _settings.AllowWikiComments;
            allowVotingCheckBox.Checked = _settings.AllowVoting;
            allowSelfRegistrationCheckBox.Checked = _settings.AllowSelfRegistration;
			requireApprovalCheckBox.Checked = _settings.RequireRegistrationApproval;

			// The notification check box and e-mail box are only loaded when self-registration is
			// on; when it is off they keep their earlier or designer values, and the address is
			// also skipped whenever notification is off.
			if (allowSelfRegistrationCheckBox.Checked)
			{
				sendRegistrationNotificationCheckBox.Checked = _settings.SendRegistrationNotification;
				if (sendRegistrationNotificationCheckBox.Checked)
				{
					registrationNotificationEmailTextBox.Text = _settings.RegistrationNotificationEmailAddress;
				}
			}

			// Each RSS feed shows its item count as text and derives its enable box from that
			// count: a count of 10 gives the text "10" and a checked box, while 0 or any negative
			// count leaves the box unchecked.
			defectRSSFeedCount.Text = _settings.DefectRSSFeedItemCount.ToString();
			enableDefectRSSFeed.Checked = _settings.DefectRSSFeedItemCount > 0;

			featureRSSFeedCount.Text = _settings.FeatureRSSFeedItemCount.ToString();
			enableFeatureRSSFeed.Checked = _settings.FeatureRSSFeedItemCount > 0;

            taskRSSFeedCount.Text = _settings.TaskRSSFeedItemCount.ToString();
            enableTaskRSSFeed.Checked = _settings.TaskRSSFeedItemCount > 0;

            incidentRSSFeedCount.Text = _settings.IncidentRSSFeedItemCount.ToString();
            enableIncidentRSSFeed.Checked = _settings.IncidentRSSFeedItemCount > 0;

			customerPortalBaseUrl.Text = _settings.CustomerPortalBaseUrl;
			titleTextBox.Text = _settings.CustomerPortalTitle;

			allowDefectNotifyCheckBox.Checked = _settings.AllowDefectAddNotification;
			allowFeatureNotifyCheckBox.Checked = _settings.AllowFeatureAddNotification;
            allowTaskNotifyCheckBox.Checked = _settings.AllowTaskAddNotification;
            allowIncidentNotifyCheckBox.Checked = _settings.AllowIncidentAddNotification;
										   
			allowPasteCheckBox.Checked = _settings.AllowPasteAttachments;

			fromEmailAddress.Text = _settings.FromEmailAddress;
																			  			
			// An empty layout string is replaced by a fresh default layout with the AssignedToName
			// column hidden, and its serialized form is stored back into _settings, so the
			// settings object changes even if the user edits nothing.
			if (String.IsNullOrEmpty(_settings.DefectGridSettings))
			{
				DefectGridSettings defectSettings = new DefectGridSettings();
				// The null check covers default layouts that have no AssignedToName column;
				// FindSetting is called a second time to set the flag.
				if (defectSettings.FindSetting("AssignedToName") != null)
					defectSettings.FindSetting("AssignedToName").IsVisible = false;
				_settings.DefectGridSettings = defectSettings.GetSettings();
			}

			if (String.IsNullOrEmpty(_settings.FeatureGridSettings))
			{
				FeatureGridSettings featureSettings = new FeatureGridSettings();
				if (featureSettings.FindSetting("AssignedToName") != null)
					featureSettings.FindSetting("AssignedToName").IsVisible = false;
				_settings.FeatureGridSettings = featureSettings.GetSettings();
			}

            if (String.IsNullOrEmpty( _settings.TaskGridSettings ))
            {
                var taskSettings = new TaskGridSettings();
                if (taskSettings.FindSetting( "AssignedToName" ) != null)
                    taskSettings.FindSetting( "AssignedToName" ).IsVisible = false;
                _settings.TaskGridSettings = taskSettings.GetSettings();
            }

            if (String.IsNullOrEmpty( _settings.IncidentGridSettings ))
            {
                var incidentSettings = new IncidentGridSettings();
                if (incidentSettings.FindSetting( "AssignedToName" ) != null)
                    incidentSettings.FindSetting( "AssignedToName" ).IsVisible = false;
                _settings.IncidentGridSettings = incidentSettings.GetSettings();
            }

			// Each stored layout string, now never empty, is loaded into a new settings object,
			// which GetFields receives together with the list view that shows it.
			DefectGridSettings dgs = new DefectGridSettings();
			dgs.SetSettings ( _settings.DefectGridSettings );

            GetFields( dgs, defectGridSettingsListView );

			FeatureGridSettings fgs = new FeatureGridSettings();
			fgs.SetSettings( _settings.FeatureGridSettings );

            GetFields( fgs, featureGridSettingsListView );

            TaskGridSettings tgs = new TaskGridSettings();
            tgs.SetSettings( _settings.TaskGridSettings );

            GetFields( tgs, taskGridSettingsListView );

            IncidentGridSettings igs = new IncidentGridSettings();
            igs.SetSettings( _settings.IncidentGridSettings );

            GetFields( igs, incidentGridSettingsListView );


            // For each record type the available search fields come from Fields, and the saved
            // selection string is passed alongside so GetSearchFields can mark which entries are
            // chosen.
            GetSearchFields( new Fields().GetSearchFields( FieldRecordTypes.Defect, ValidProducts.OnTime), defectSearchFieldsCheckedListBox, _settings.DefectSearchFields );
            GetSearchFields( new Fields().GetSearchFields( FieldRecordTypes.Feature, ValidProducts.OnTime), featureSearchFieldsCheckedListBox, _settings.FeatureSearchFields );
            GetSearchFields( new Fields().GetSearchFields( FieldRecordTypes.Task, ValidProducts.OnTime), taskSearchFieldsCheckedListBox, _settings.TaskSearchFields );
            GetSearchFields( new Fields().GetSearchFields( FieldRecordTypes.Incident, ValidProducts.OnTime), incidentSearchFieldsCheckedListBox, _settings.IncidentSearchFields );

			sendApprovalEmailCheckBox.Checked = _settings.SendApprovalEmail;
			approvalSubject.Text = _settings.RegistrationApprovalEmailSubject;
			approvalEmailBody.Text = _settings.RegistrationApprovalEmailMessage;

			passwordReminderSubject.Text = _settings.ForgotPasswordEmailSubject;
			passwordReminderEmailBody.Text = _settings.ForgotPasswordEmailMessage;

			forgotPasswordTextBox.Text = _settings.ForgotPasswordText;
			invalidPasswordTextBox.Text = _settings.InvalidPasswordText;
			footerTextBox.Text = _settings.FooterText;

			registrationPageTextBox.Text = _settings.RegistrationPageText;

			showHeaderCheckBox.Checked = _settings.ShowHeader;
			// The raw header image bytes are kept in fields as well as being shown, so the picture
			// boxes are not the only copy.
			_leftHeaderImage = _settings.LeftHeaderImage;
			_rightHeaderImage = _settings.RightHeaderImage;

			// Both images share one try block: if the left image cannot be decoded, the right one
			// is not attempted, the error text is shown, and loading of the remaining settings
			// continues.
			try
			{
				// An image reads from its stream for as long as it lives, so the streams stay open.
				if (_leftHeaderImage != null)
				{
					MemoryStream ms = new MemoryStream(_leftHeaderImage);
					Image image = Image.FromStream(ms);
					leftHeaderPictureBox.Image = image;
				}

				if (_rightHeaderImage != null)
				{
					MemoryStream ms = new MemoryStream(_rightHeaderImage);
					Image image = Image.FromStream(ms);
					rightHeaderPictureBox.Image = image;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			// Setting Checked to the value it already has raises no CheckedChanged event, so the
			// handler is called directly to bring its dependent controls into line with the loaded
			// value.
			enableExternalAuthCheckBox.Checked = _settings.IntegrationSettings.EnableExternalAuthentication;
			enableExternalAuthCheckBox_CheckedChanged(this, EventArgs.Empty);

			externalAuthEmailAddressFormField.Text = _settings.IntegrationSettings.EmailAddressLoginFormName;
			externalAuthPasswordFormField.Text = _settings.IntegrationSettings.PasswordLoginFormName;
			externalLoginUrlTextbox.Text = _settings.IntegrationSettings.ExternalLoginUrl;
			externalLogoutUrlTextbox.Text = _settings.IntegrationSettings.ExternalLogoutUrl;
            externalRegistrationUrlTextBox.Text = _settings.IntegrationSettings.ExternalRegistrationUrl;
            externalForgotPasswordTextBox.Text = _settings.IntegrationSettings.ExternalForgotPasswordUrl;

			embedCustomerPortalCheckBox.Checked = _settings.IntegrationSettings.EmbedCustomerPortal;
			embedCustomerPortalDefaultUrl.Text = _settings.IntegrationSettings.ExternalDefaultUrl;

            reuseCompanyCheckBox.Checked = _settings.IntegrationSettings.ReuseCustomerNames;

			txtEmbedDefectHeader.Text = _settings.IntegrationSettings.EmbedDefectHeader;
            txtEmbedFeatureHeader.Text = _settings.IntegrationSettings.EmbedFeatureHeader;
			txtEmbedTaskHeader.Text = _settings.IntegrationSettings.EmbedTaskHeader;
			txtEmbedIncidentHeader.Text = _settings.IntegrationSettings.EmbedIncidentHeader;
            txtEmbedWikiHeader.Text = _settings.IntegrationSettings.EmbedWikiHeader;

			companyNameCookieKey.Text = _settings.IntegrationSettings.CompanyNameKey;
			emailAddressCookieKey.Text = _settings.IntegrationSettings.EmailAddressKey;
			firstNameCookieKey.Text = _settings.IntegrationSettings.FirstNameKey;
			lastNameCookieKey.Text = _settings.IntegrationSettings.LastNameKey;
			// The security token is shown in its string form.
			cookieSecurityGuid.Text = _settings.IntegrationSettings.SecurityToken.ToString();

			cookieDomainTextBox.Text = _settings.IntegrationSettings.AuthCookie.Domain;
			cookiePathTextBox.Text = _settings.IntegrationSettings.AuthCookie.Path;
			cookieNameTextBox.Text = _settings.IntegrationSettings.AuthCookie.Name;

			// Null or empty entries in the stored cookie list are skipped, so blank cookie names
			// never reach the list view.
			foreach (string s in _settings.IntegrationSettings.ExternalCookies)
			{
                if( !string.IsNullOrEmpty( s ) )
				{
					AddCookieToListView(s);
				}
			}

			// The selection handler is run once after the cookie list is filled so its effects
			// match the list's current state without waiting for a selection change.
			otherCookieListView_SelectedIndexChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Builds the project table and binds it to all eighteen project combos for the anonymous
		/// and new-user customer records.
		/// </summary>
		private void GetProjects()
		{
            // Ten project IDs per customer record, twenty in all, are gathered so projects those
            // records already use can still be returned when they are inactive; the list may hold
            // duplicates.
            List<int> projectIDsToIncludeIfInactive = new List<int>();

            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.DefectAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.DefectViewProjectId );
            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.FeatureAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.FeatureViewProjectId );

            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.TaskAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.TaskViewProjectId );

            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.IncidentAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.IncidentViewProjectId );

            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.WikiPageViewProjectId );
            projectIDsToIncludeIfInactive.Add( _anonymousCustomer.WikiPageAddEditProjectId );


            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.DefectAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.DefectViewProjectId );
            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.FeatureAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.FeatureViewProjectId );

            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.TaskAddEditProjectId );
            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.TaskViewProjectId );

            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.IncidentAddEditProjectId );
            projectIDsToIncludeIfInactive.Add(_newUserDefaultsCustomer.IncidentViewProjectId );

            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.WikiPageViewProjectId );
            projectIDsToIncludeIfInactive.Add( _newUserDefaultsCustomer.WikiPageAddEditProjectId );

            // The result is kept in _dsProjects, and only its first table is used below.
            _dsProjects = _projects.GetVisibleProjects( _currentUser.Permissions, null, _currentUser.Settings.InactiveProjectsVisible, projectIDsToIncludeIfInactive );


            // A missing result or one with anything other than exactly one table abandons the
            // method, leaving every project combo as it was.
            if (_dsProjects == null || _dsProjects.Tables.Count != 1)
				return;


            // The two-argument overload is used, so each combo shows the root item and builds its
            // tree from parent ID 0.
            FillProjectCombos(anonymousDefectViewProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(anonymousDefectAddEditProjectCombo,		_dsProjects.Tables[0] );
            FillProjectCombos(anonymousFeatureViewProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(anonymousFeatureAddEditProjectCombo,		_dsProjects.Tables[0] );
            FillProjectCombos(anonymousTaskViewProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(anonymousTaskAddEditProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(anonymousIncidentViewProjectCombo,		_dsProjects.Tables[0] );
            FillProjectCombos(anonymousIncidentAddEditProjectCombo,		_dsProjects.Tables[0] );
            FillProjectCombos(anonymousWikiPageProjectComboBox,			_dsProjects.Tables[0] );
            FillProjectCombos(newUserDefectViewProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(newUserDefectAddEditProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(newUserFeatureViewProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(newUserFeatureAddEditProjectCombo,		_dsProjects.Tables[0] );
            FillProjectCombos(newUserTaskViewProjectCombo,				_dsProjects.Tables[0] );
            FillProjectCombos(newUserTaskAddEditProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(newUserIncidentViewProjectCombo,			_dsProjects.Tables[0] );
            FillProjectCombos(newUserIncidentAddEditProjectCombo,		_dsProjects.Tables[0] );
            FillProjectCombos(newUserWikiPageProjectComboBox,			_dsProjects.Tables[0] );

            // Each combo starts on the item whose value is 0; the projects the customer records
            // point at are not selected in this method.
            anonymousDefectViewProjectCombo.SelectItemByValue(0);
            anonymousDefectAddEditProjectCombo.SelectItemByValue(0);
            anonymousFeatureViewProjectCombo.SelectItemByValue(0);
            anonymousFeatureAddEditProjectCombo.SelectItemByValue(0);
            anonymousTaskViewProjectCombo.SelectItemByValue(0);
            anonymousTaskAddEditProjectCombo.SelectItemByValue(0);
			anonymousIncidentViewProjectCombo.SelectItemByValue(0);
			anonymousIncidentAddEditProjectCombo.SelectItemByValue(0);
			anonymousWikiPageProjectComboBox.SelectItemByValue(0);
			newUserDefectViewProjectCombo.SelectItemByValue(0);
			newUserDefectAddEditProjectCombo.SelectItemByValue(0);
			newUserFeatureViewProjectCombo.SelectItemByValue(0);
			newUserFeatureAddEditProjectCombo.SelectItemByValue(0);
			newUserTaskViewProjectCombo.SelectItemByValue(0);
			newUserTaskAddEditProjectCombo.SelectItemByValue(0);
			newUserIncidentViewProjectCombo.SelectItemByValue(0);
			newUserIncidentAddEditProjectCombo.SelectItemByValue(0);
			newUserWikiPageProjectComboBox.SelectItemByValue(0);
		}

		/// <summary>
		/// Loads each filter type's set into its own field; binding them to combos is left to
		/// PopulateFilters.
		/// </summary>
		private void GetFilters()
		{
            _defectFilters = _filters.GetByFilterType( FilterTypes.Defect, false );
            _featureFilters = _filters.GetByFilterType( FilterTypes.Feature, false );
            _taskFilters = _filters.GetByFilterType( FilterTypes.Task, false );
            _incidentFilters = _filters.GetByFilterType( FilterTypes.Incident, false );
		}

        /// <summary>
        /// Shorthand that binds with the root item shown and the tree starting at parent ID 0.
        /// </summary>
        private void FillProjectCombos(HierarchyComboBox cbx, DataTable dt)
        {
            FillProjectCombos(cbx, dt, true, 0);
        }

		/// <summary>
		/// Configures a hierarchy combo's column mapping and root entry, assigns the table and then
		/// refreshes it so the items are rebuilt from the new source.
		/// </summary>
		private void FillProjectCombos(HierarchyComboBox cbx, DataTable dt, bool showRootItem, int parentItemId)
		{
            // Existing items are cleared first so that repeated fills do not stack duplicate
            // entries.
            cbx.Items.Clear();

			// The table must supply ProjectId, Name and ParentId columns, which give each item its
			// value, its label and its place in the tree.
			cbx.DataIdField = "ProjectId";
			cbx.DataTextField = "Name";
			cbx.DataParentField = "ParentId";
			cbx.ShowRootItem = showRootItem;
			cbx.ParentItemId = parentItemId;
			// The root entry's label is read from the form's resource manager rather than being
			// fixed in code.
			cbx.RootItemText = _rm.GetString("manageCPSettingsForm_AllProjects");
			cbx.DataTableSource = dt;

            cbx.RefreshDataComboBox();
		}

		/// <summary>
		/// Binds a filter set to a combo with a no-filter root entry whose value is 0, then selects
		/// that value.
		/// </summary>
		private void PopulateFilters(DataSet ds, DataComboBox cbx)
		{
			// Only a data set with exactly one table is bound; for a null or differently shaped
			// set the combo keeps whatever binding and items it already had.
			if (ds != null && ds.Tables.Count == 1)
			{
				cbx.ShowRootItem = true;
				cbx.RootItemText = _rm.GetString("manageCPSettingsForm_NoFilter");
				cbx.RootItemValue = 0;
				cbx.DataIdField = "FilterId";
				cbx.DataTextField = "Name";
				cbx.DataTableSource = ds.Tables[0];
				cbx.RefreshDataComboBox();
			}

			// Selecting 0 runs even when nothing was bound, so with a fresh binding the no-filter
			// root entry becomes the current choice.
			cbx.SelectItemByValue(0);
		}

		#endregion
	}
}
