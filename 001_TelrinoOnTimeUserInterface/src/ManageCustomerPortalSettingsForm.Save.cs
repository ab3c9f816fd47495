/*
 * Copies the customer portal settings form back into three groups of objects and stores each one:
 * the anonymous user's contact and customer records, the contact and customer records that hold
 * defaults for new users, and the portal-wide settings. SaveSettings works through the groups in
 * that order, and skips a group when its fields are null. Anonymous permissions are checked before
 * anything is stored; a failing area shows a message, selects its panel and returns false. Each
 * group is stored inside its own try block, so an earlier group stays stored when a later one
 * fails. An exception from any store call is published and ends the method with false.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	public sealed partial class ManageCustomerPortalSettingsForm : Form
	{
		/// <summary>
		/// Returns true only when the portal settings object exists and its update succeeds. The
		/// anonymous and new-user groups can be stored while the result is still false, for example
		/// when _settings is null. Validation failures show a message, but a false result from a
		/// failed store gives no other sign of which step stopped.
		/// </summary>
		private bool SaveSettings()
		{
			// Stays false unless the portal settings block runs and its update call returns
			// without throwing.
			bool flag = false;
			// Both anonymous records must be present; if either is null, the whole anonymous block
			// is skipped, with its checks and its store.
			if (_anonymousCustomer != null && _anonymousContact != null)
			{
				// Each of the four work-item areas follows the same pattern. When access is on,
				// the permission flags and the project and filter choices come from the controls.
				// When access is off, every flag is cleared and each id is set to 0.
				if (allowAnonymousAccessDefectsCheckBox.Checked)
				{
					// Access that has neither add nor view-public checked is rejected. The areas
					// run in order, so when a later area fails, the flags of earlier areas are
					// already copied onto the in-memory records, though this call stores nothing.
					if (!allowAnonymousDefectAddCheckBox.Checked && !allowAnonymousDefectViewPublicCheckBox.Checked)
					{
						MessageBox.Show(_rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions_Message"), _rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions"));
						SelectPanel("Anonymous_Defects");
						return false;
					}
					// The five flags are copied as checked, so edit-public can be on while
					// view-public is off if add is on; only the add-or-view rule above is
					// enforced.
					_anonymousContact.AllowDefectAdd = allowAnonymousDefectAddCheckBox.Checked;
					_anonymousContact.AllowDefectViewPublic = allowAnonymousDefectViewPublicCheckBox.Checked;
					_anonymousContact.AllowDefectEditPublic = allowAnonymousDefectEditPublicCheckBox.Checked;
					_anonymousContact.AllowDefectAddAttachmentPublic = allowAnonymousDefectAddAttachmentPublic.Checked;
					_anonymousContact.AllowDefectViewAttachmentPublic = allowAnonymousDefectViewPublicAttachmentCheckBox.Checked;
					// Project and filter ids are taken from the combos only while access is on;
					// the off branch stores 0 instead.
					_anonymousCustomer.DefectViewProjectId = anonymousDefectViewProjectCombo.GetSelectedItemValue();
					_anonymousCustomer.DefectViewFilterId = anonymousDefectViewFilterCombo.GetSelectedItemValue();
					_anonymousCustomer.DefectAddEditProjectId = anonymousDefectAddEditProjectCombo.GetSelectedItemValue();
				}
				else
				{
					_anonymousContact.AllowDefectAdd = false;
					_anonymousContact.AllowDefectViewPublic = false;
					_anonymousContact.AllowDefectEditPublic = false;
					_anonymousContact.AllowDefectAddAttachmentPublic = false;
					_anonymousContact.AllowDefectViewAttachmentPublic = false;
					_anonymousCustomer.DefectViewProjectId = 0;
					_anonymousCustomer.DefectViewFilterId = 0;
					_anonymousCustomer.DefectAddEditProjectId = 0;
				}
				
				// These are set as false since these permissions are no longer applicable to anonymous users
				_anonymousContact.AllowDefectViewOwn = false;

				if (allowAnonymousAccessFeaturesCheckBox.Checked)
				{
					// Same rule as for defects: features that are enabled with neither add nor
					// view-public are rejected before anything is stored.
					if (!allowAnonymousFeatureAddCheckBox.Checked && !allowAnonymousFeatureViewPublicCheckBox.Checked)
					{
						MessageBox.Show(_rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions_Message"), _rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions"));
						SelectPanel("Anonymous_Features");
						return false;
					}
					_anonymousContact.AllowFeatureAdd = allowAnonymousFeatureAddCheckBox.Checked;
					_anonymousContact.AllowFeatureViewPublic = allowAnonymousFeatureViewPublicCheckBox.Checked;
					_anonymousContact.AllowFeatureEditPublic = allowAnonymousFeatureEditPublicCheckBox.Checked;
					_anonymousContact.AllowFeatureAddAttachmentPublic = allowAnonymousFeatureAddAttachmentPublic.Checked;
					_anonymousContact.AllowFeatureViewAttachmentPublic = allowAnonymousFeatureViewPublicAttachmentCheckBox.Checked;
					_anonymousCustomer.FeatureViewProjectId = anonymousFeatureViewProjectCombo.GetSelectedItemValue();
					_anonymousCustomer.FeatureViewFilterId = anonymousFeatureViewFilterCombo.GetSelectedItemValue();
					_anonymousCustomer.FeatureAddEditProjectId = anonymousFeatureAddEditProjectCombo.GetSelectedItemValue();
				}
				else
				{
					_anonymousContact.AllowFeatureAdd = false;
					_anonymousContact.AllowFeatureViewPublic = false;
					_anonymousContact.AllowFeatureEditPublic = false;
					_anonymousContact.AllowFeatureAddAttachmentPublic = false;
					_anonymousContact.AllowFeatureViewAttachmentPublic = false;
					_anonymousCustomer.FeatureViewProjectId = 0;
					_anonymousCustomer.FeatureViewFilterId = 0;
					_anonymousCustomer.FeatureAddEditProjectId = 0;
				}

				// These are set as false since these permissions are no longer applicable to anonymous users
				_anonymousContact.AllowFeatureViewOwn = false;

				if (allowAnonymousAccessTasksCheckBox.Checked)
				{
					// Same check for tasks; failing here leaves the defect and feature values
					// already written to the in-memory records.
					if (!allowAnonymousTaskAddCheckBox.Checked && !allowAnonymousTaskViewPublicCheckBox.Checked)
					{
						MessageBox.Show(_rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions_Message"), _rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions"));
						SelectPanel("Anonymous_Tasks");
						return false;
					}
					_anonymousContact.AllowTaskAdd = allowAnonymousTaskAddCheckBox.Checked;
					_anonymousContact.AllowTaskViewPublic = allowAnonymousTaskViewPublicCheckBox.Checked;
					_anonymousContact.AllowTaskEditPublic = allowAnonymousTaskEditPublicCheckBox.Checked;
					_anonymousContact.AllowTaskAddAttachmentPublic = allowAnonymousTaskAddAttachmentPublic.Checked;
					_anonymousContact.AllowTaskViewAttachmentPublic = allowAnonymousTaskViewPublicAttachmentCheckBox.Checked;
					_anonymousCustomer.TaskViewProjectId = anonymousTaskViewProjectCombo.GetSelectedItemValue();
					_anonymousCustomer.TaskViewFilterId = anonymousTaskViewFilterCombo.GetSelectedItemValue();
					_anonymousCustomer.TaskAddEditProjectId = anonymousTaskAddEditProjectCombo.GetSelectedItemValue();
				}
				else
				{
					_anonymousContact.AllowTaskAdd = false;
					_anonymousContact.AllowTaskViewPublic = false;
					_anonymousContact.AllowTaskEditPublic = false;
					_anonymousContact.AllowTaskAddAttachmentPublic = false;
					_anonymousContact.AllowTaskViewAttachmentPublic = false;
					_anonymousCustomer.TaskViewProjectId = 0;
					_anonymousCustomer.TaskViewFilterId = 0;
					_anonymousCustomer.TaskAddEditProjectId = 0;
				}

				// These are set as false since these permissions are no longer applicable to anonymous users
				_anonymousContact.AllowTaskViewOwn = false;

				if (allowAnonymousAccessIncidentsCheckBox.Checked)
				{
					// Incidents are the last area checked, so passing this check means the
					// anonymous block goes on to its store calls.
					if (!allowAnonymousIncidentAddCheckBox.Checked && !allowAnonymousIncidentViewPublicCheckBox.Checked)
					{
						MessageBox.Show(_rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions_Message"), _rm.GetString("manageCPSettings_Error_InvalidAnonymousPermissions"));
						SelectPanel("Anonymous_Incidents");
						return false;
					}
					_anonymousContact.AllowIncidentAdd = allowAnonymousIncidentAddCheckBox.Checked;
					_anonymousContact.AllowIncidentViewPublic = allowAnonymousIncidentViewPublicCheckBox.Checked;
					_anonymousContact.AllowIncidentEditPublic = allowAnonymousIncidentEditPublicCheckBox.Checked;
					_anonymousContact.AllowIncidentAddAttachmentPublic = allowAnonymousIncidentAddAttachmentPublic.Checked;
					_anonymousContact.AllowIncidentViewAttachmentPublic = allowAnonymousIncidentViewPublicAttachmentCheckBox.Checked;
					_anonymousCustomer.IncidentViewProjectId = anonymousIncidentViewProjectCombo.GetSelectedItemValue();
					_anonymousCustomer.IncidentViewFilterId = anonymousIncidentViewFilterCombo.GetSelectedItemValue();
					_anonymousCustomer.IncidentAddEditProjectId = anonymousIncidentAddEditProjectCombo.GetSelectedItemValue();
				}
				else
				{
					_anonymousContact.AllowIncidentAdd = false;
					_anonymousContact.AllowIncidentViewPublic = false;
					_anonymousContact.AllowIncidentEditPublic = false;
					_anonymousContact.AllowIncidentAddAttachmentPublic = false;
					_anonymousContact.AllowIncidentViewAttachmentPublic = false;
					_anonymousCustomer.IncidentViewProjectId = 0;
					_anonymousCustomer.IncidentViewFilterId = 0;
					_anonymousCustomer.IncidentAddEditProjectId = 0;
				}

				// These are set as false since these permissions are no longer applicable to anonymous users
				_anonymousContact.AllowIncidentViewOwn = false;

				// Wiki Pages
				_anonymousContact.AllowViewPublicWikiPages = allowAnonymousViewWikiPagesCheckBox.Checked;
				// Wiki flags form a chain. View-public gates the two project ids, add and edit of
				// pages, and comments. Add-wiki-attachments also needs add or edit, and
				// add-comments also needs view-comments. Each branch writes false at a broken
				// link, so a checked box below an unchecked one is not kept.
				if(_anonymousContact.AllowViewPublicWikiPages)
				{
					_anonymousCustomer.WikiPageViewProjectId = anonymousWikiPageProjectComboBox.GetSelectedItemValue();
					_anonymousCustomer.WikiPageAddEditProjectId = anonymousWikiPageAddEditProjectComboBox.GetSelectedItemValue();
					// Add and Edit
					_anonymousContact.AllowAddPublicWikiPages = allowAnonymousAddWikiPagesCheckBox.Checked;
					_anonymousContact.AllowEditPublicWikiPages = allowAnonymousEditWikiPagesCheckBox.Checked;
					// For example, with view on, add off, edit off and attachments checked,
					// AllowAddWikiAttachments is stored as false.
					if(_anonymousContact.AllowAddPublicWikiPages || _anonymousContact.AllowEditPublicWikiPages)
					{
						_anonymousContact.AllowAddWikiAttachments = allowAnonymousAddWikiAttachmentsCheckBox.Checked;
					}
					else
					{
						_anonymousContact.AllowAddWikiAttachments = false;
					}

					_anonymousContact.AllowViewWikiComments = allowAnonymousViewWikiCommentsCheckBox.Checked;
					if(_anonymousContact.AllowViewWikiComments)
					{
						_anonymousContact.AllowAddWikiComments = allowAnonymousAddWikiCommentsCheckBox.Checked;
					}
					else
					{
						_anonymousContact.AllowAddWikiComments = false;
					}
				}
				else
				{
					// With viewing off, every dependent wiki flag is cleared and both wiki project
					// ids are set to 0.
					_anonymousContact.AllowAddPublicWikiPages = false;
					_anonymousContact.AllowEditPublicWikiPages = false;
					_anonymousContact.AllowAddWikiAttachments = false;
					_anonymousCustomer.WikiPageViewProjectId = 0;
					_anonymousCustomer.WikiPageAddEditProjectId = 0;
					_anonymousContact.AllowViewWikiComments = false;
					_anonymousContact.AllowAddWikiComments = false;
				}

				// The text is parsed straight into the Settings.PageSize field. Input that can't
				// be parsed or isn't positive falls back to 5, so "abc" or "0" gives 5 and "20"
				// gives 20.
				if (!int.TryParse(anonymousRowCountTextBox.Text, out _anonymousContact.Settings.PageSize) || _anonymousContact.Settings.PageSize <= 0)
				{
					_anonymousContact.Settings.PageSize = 5;
				}

				// Page height must lie from 10 to 10000 inclusive, otherwise 340 is used; "5"
				// gives 340 while "10000" is kept.
				if(!int.TryParse(anonymousWikiPageHeightTextBox.Text, out _anonymousContact.Settings.WikiPageHeight) || _anonymousContact.Settings.WikiPageHeight < 10 || _anonymousContact.Settings.WikiPageHeight > 10000)
				{
					_anonymousContact.Settings.WikiPageHeight = 340;
				}

				// The customer is stored before the contact. If the customer update throws, the
				// contact update is not attempted, and the exception is published. False is
				// returned before the new-user and portal groups run.
				try
				{
					_customers.UpdateCustomer(_anonymousCustomer);
					_customerContacts.UpdateCustomerContact(_anonymousContact);
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					return false;
				}
			}

			// New-user defaults get no validation like the anonymous block; any mix of checkboxes
			// is accepted. The block is skipped if either record is null.
			if (_newUserDefaults != null && _newUserDefaultsCustomer != null)
			{
				// Each area has two separate chains: the own-item flags, with the include-company
				// flag, depend on view-own, and the public-item flags depend on view-public. Add
				// is copied as checked and depends on neither.
				_newUserDefaults.AllowDefectAdd = allowNewUserDefectAddCheckBox.Checked;
				_newUserDefaults.AllowDefectViewOwn = allowNewUserDefectViewOwnCheckBox.Checked;
				// For example, with view-own off and edit-own checked, AllowDefectEditOwn is
				// stored as false.
				if(_newUserDefaults.AllowDefectViewOwn)
				{
					_newUserDefaults.AllowDefectViewAttachmentOwn = allowNewUserDefectViewOwnAttachmentCheckBox.Checked;
					_newUserDefaults.AllowDefectAddAttachmentOwn = allowNewUserDefectAddAttachmentOwn.Checked;
					_newUserDefaults.AllowDefectEditOwn = allowNewUserDefectEditOwnCheckBox.Checked;
					_newUserDefaults.IncludeCompanyDefects = newUserDefectsIncludeCompanyDefectsCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowDefectViewAttachmentOwn = false;
					_newUserDefaults.AllowDefectAddAttachmentOwn = false;
					_newUserDefaults.AllowDefectEditOwn = false;
					_newUserDefaults.IncludeCompanyDefects = false;
				}
				// The public chain is read without regard to the own chain, so a new user can get
				// view-public without view-own.
				_newUserDefaults.AllowDefectViewPublic = allowNewUserDefectViewPublicCheckBox.Checked;
				if (_newUserDefaults.AllowDefectViewPublic)
				{
					_newUserDefaults.AllowDefectEditPublic = allowNewUserDefectEditPublicCheckBox.Checked;
					_newUserDefaults.AllowDefectAddAttachmentPublic = allowNewUserDefectAddAttachmentPublic.Checked;
					_newUserDefaults.AllowDefectViewAttachmentPublic = allowNewUserDefectViewPublicAttachmentCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowDefectViewAttachmentPublic = false;
					_newUserDefaults.AllowDefectAddAttachmentPublic = false;
					_newUserDefaults.AllowDefectEditPublic = false;
				}
				// Unlike the anonymous block, project and filter ids are copied from the combos
				// whatever the permission checkboxes say.
				_newUserDefaultsCustomer.DefectViewProjectId = newUserDefectViewProjectCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.DefectViewFilterId = newUserDefectViewFilterCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.DefectAddEditProjectId = newUserDefectAddEditProjectCombo.GetSelectedItemValue();

				// Features repeat the defect pattern field for field, as do tasks and incidents
				// below.
				_newUserDefaults.AllowFeatureAdd = allowNewUserFeatureAddCheckBox.Checked;
				_newUserDefaults.AllowFeatureViewOwn = allowNewUserFeatureViewOwnCheckBox.Checked;
				if(_newUserDefaults.AllowFeatureViewOwn)
				{
					_newUserDefaults.AllowFeatureViewAttachmentOwn = allowNewUserFeatureViewOwnAttachmentCheckBox.Checked;
					_newUserDefaults.AllowFeatureAddAttachmentOwn = allowNewUserFeatureAddAttachmentOwn.Checked;
					_newUserDefaults.AllowFeatureEditOwn = allowNewUserFeatureEditOwnCheckBox.Checked;
					_newUserDefaults.IncludeCompanyFeatures = newUserFeaturesIncludeCompanyFeaturesCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowFeatureViewAttachmentOwn = false;
					_newUserDefaults.AllowFeatureAddAttachmentOwn = false;
					_newUserDefaults.AllowFeatureEditOwn = false;
					_newUserDefaults.IncludeCompanyFeatures = false;
				}
				_newUserDefaults.AllowFeatureViewPublic = allowNewUserFeatureViewPublicCheckBox.Checked;
				if (_newUserDefaults.AllowFeatureViewPublic)
				{
					_newUserDefaults.AllowFeatureEditPublic = allowNewUserFeatureEditPublicCheckBox.Checked;
					_newUserDefaults.AllowFeatureAddAttachmentPublic = allowNewUserFeatureAddAttachmentPublic.Checked;
					_newUserDefaults.AllowFeatureViewAttachmentPublic = allowNewUserFeatureViewPublicAttachmentCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowFeatureViewAttachmentPublic = false;
					_newUserDefaults.AllowFeatureAddAttachmentPublic = false;
					_newUserDefaults.AllowFeatureEditPublic = false;
				}
				_newUserDefaultsCustomer.FeatureViewProjectId = newUserFeatureViewProjectCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.FeatureViewFilterId = newUserFeatureViewFilterCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.FeatureAddEditProjectId = newUserFeatureAddEditProjectCombo.GetSelectedItemValue();

				_newUserDefaults.AllowTaskAdd = allowNewUserTaskAddCheckBox.Checked;
				_newUserDefaults.AllowTaskViewOwn = allowNewUserTaskViewOwnCheckBox.Checked;
				if(_newUserDefaults.AllowTaskViewOwn)
				{
					_newUserDefaults.AllowTaskViewAttachmentOwn = allowNewUserTaskViewOwnAttachmentCheckBox.Checked;
					_newUserDefaults.AllowTaskAddAttachmentOwn = allowNewUserTaskAddAttachmentOwn.Checked;
					_newUserDefaults.AllowTaskEditOwn = allowNewUserTaskEditOwnCheckBox.Checked;
					_newUserDefaults.IncludeCompanyTasks = newUserTasksIncludeCompanyTasksCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowTaskViewAttachmentOwn = false;
					_newUserDefaults.AllowTaskAddAttachmentOwn = false;
					_newUserDefaults.AllowTaskEditOwn = false;
					_newUserDefaults.IncludeCompanyTasks = false;
				}
				_newUserDefaults.AllowTaskViewPublic = allowNewUserTaskViewPublicCheckBox.Checked;
				if (_newUserDefaults.AllowTaskViewPublic)
				{
					_newUserDefaults.AllowTaskEditPublic = allowNewUserTaskEditPublicCheckBox.Checked;
					_newUserDefaults.AllowTaskAddAttachmentPublic = allowNewUserTaskAddAttachmentPublic.Checked;
					_newUserDefaults.AllowTaskViewAttachmentPublic = allowNewUserTaskViewPublicAttachmentCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowTaskViewAttachmentPublic = false;
					_newUserDefaults.AllowTaskAddAttachmentPublic = false;
					_newUserDefaults.AllowTaskEditPublic = false;
				}
				_newUserDefaultsCustomer.TaskViewProjectId = newUserTaskViewProjectCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.TaskViewFilterId = newUserTaskViewFilterCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.TaskAddEditProjectId = newUserTaskAddEditProjectCombo.GetSelectedItemValue();

				_newUserDefaults.AllowIncidentAdd = allowNewUserIncidentAddCheckBox.Checked;
				_newUserDefaults.AllowIncidentViewOwn = allowNewUserIncidentViewOwnCheckBox.Checked;
				if(_newUserDefaults.AllowIncidentViewOwn)
				{
					_newUserDefaults.AllowIncidentViewAttachmentOwn = allowNewUserIncidentViewOwnAttachmentCheckBox.Checked;
					_newUserDefaults.AllowIncidentAddAttachmentOwn = allowNewUserIncidentAddAttachmentOwn.Checked;
					_newUserDefaults.AllowIncidentEditOwn = allowNewUserIncidentEditOwnCheckBox.Checked;
					_newUserDefaults.IncludeCompanyIncidents = newUserIncidentsIncludeCompanyIncidentsCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowIncidentViewAttachmentOwn = false;
					_newUserDefaults.AllowIncidentAddAttachmentOwn = false;
					_newUserDefaults.AllowIncidentEditOwn = false;
					_newUserDefaults.IncludeCompanyIncidents = false;
				}
				_newUserDefaults.AllowIncidentViewPublic = allowNewUserIncidentViewPublicCheckBox.Checked;
				if (_newUserDefaults.AllowIncidentViewPublic)
				{
					_newUserDefaults.AllowIncidentEditPublic = allowNewUserIncidentEditPublicCheckBox.Checked;
					_newUserDefaults.AllowIncidentAddAttachmentPublic = allowNewUserIncidentAddAttachmentPublic.Checked;
					_newUserDefaults.AllowIncidentViewAttachmentPublic = allowNewUserIncidentViewPublicAttachmentCheckBox.Checked;
				}
				else
				{
					_newUserDefaults.AllowIncidentViewAttachmentPublic = false;
					_newUserDefaults.AllowIncidentAddAttachmentPublic = false;
					_newUserDefaults.AllowIncidentEditPublic = false;
				}
				_newUserDefaultsCustomer.IncidentViewProjectId = newUserIncidentViewProjectCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.IncidentViewFilterId = newUserIncidentViewFilterCombo.GetSelectedItemValue();
				_newUserDefaultsCustomer.IncidentAddEditProjectId = newUserIncidentAddEditProjectCombo.GetSelectedItemValue();

				// Set the new user default permissions for wiki pages
				_newUserDefaults.AllowViewPublicWikiPages = allowNewUserViewWikiPagesCheckBox.Checked;
				// Same wiki chain as for anonymous users; only the view check gates the two wiki
				// project ids.
				if(_newUserDefaults.AllowViewPublicWikiPages)
				{
					_newUserDefaultsCustomer.WikiPageViewProjectId = newUserWikiPageProjectComboBox.GetSelectedItemValue();
					_newUserDefaultsCustomer.WikiPageAddEditProjectId = newUserWikiPageAddEditProjectComboBox.GetSelectedItemValue();
					// Add and Edit
					_newUserDefaults.AllowAddPublicWikiPages = allowNewUserAddWikiPagesCheckBox.Checked;
					_newUserDefaults.AllowEditPublicWikiPages = allowNewUserEditWikiPagesCheckBox.Checked;
					if(_newUserDefaults.AllowAddPublicWikiPages || _newUserDefaults.AllowEditPublicWikiPages)
					{
						_newUserDefaults.AllowAddWikiAttachments = allowNewUserAddWikiAttachmentsCheckBox.Checked;
					}
					else
					{
						_newUserDefaults.AllowAddWikiAttachments = false;
					}

					_newUserDefaults.AllowViewWikiComments = allowNewUserViewWikiCommentsCheckBox.Checked;
					if(_newUserDefaults.AllowViewWikiComments)
					{
						_newUserDefaults.AllowAddWikiComments = allowNewUserAddWikiCommentsCheckBox.Checked;
					}
					else
					{
						_newUserDefaults.AllowAddWikiComments = false;
					}
				}
				else
				{
					// With viewing off, both wiki project ids and every dependent wiki flag are
					// cleared.
					_newUserDefaultsCustomer.WikiPageViewProjectId = 0;
					_newUserDefaultsCustomer.WikiPageAddEditProjectId = 0;
                    _newUserDefaults.AllowAddPublicWikiPages = false;
                    _newUserDefaults.AllowEditPublicWikiPages = false;
                    _newUserDefaults.AllowAddWikiAttachments = false;
	                _newUserDefaults.AllowAddWikiComments = false;
					_newUserDefaults.AllowViewWikiComments = false;
                }

				// Same page size rule as for anonymous users, with a default of 5; no wiki page
				// height is set for new-user defaults here.
				if (!int.TryParse(newUserRowCountTextBox.Text, out _newUserDefaults.Settings.PageSize) || _newUserDefaults.Settings.PageSize <= 0)
				{
					_newUserDefaults.Settings.PageSize = 5;
				}

				// When the anonymous group is present it has already been stored by this point, so
				// a failure here still returns false with that group saved.
				try
				{
					_customers.UpdateCustomer(_newUserDefaultsCustomer);
					_customerContacts.UpdateCustomerContact(_newUserDefaults);
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					return false;
				}
			}

			// Portal settings are the only group that can set the result to true.
			if (_settings != null)
			{
				_settings.AllowWikiComments = allowCommentsCheckBox.Checked;
				_settings.AllowVoting = allowVotingCheckBox.Checked;
				_settings.AllowSelfRegistration = allowSelfRegistrationCheckBox.Checked;
				_settings.RequireRegistrationApproval = requireApprovalCheckBox.Checked;
				// Both notification fields are reset first, so they end up cleared whenever
				// self-registration is off, whatever the notification controls still hold.
				_settings.SendRegistrationNotification = false;
				_settings.RegistrationNotificationEmailAddress = string.Empty;
				
				// The trimmed address is kept only when self-registration and notification are
				// both on; otherwise the reset values above remain.
				if (_settings.AllowSelfRegistration)
				{
					_settings.SendRegistrationNotification = sendRegistrationNotificationCheckBox.Checked;

					if (_settings.SendRegistrationNotification)
						_settings.RegistrationNotificationEmailAddress = registrationNotificationEmailTextBox.Text.Trim();
				}

				// A feed that is turned off stores 0 as its item count. The counts are read with
				// int.Parse outside any try block, so a count that isn't numeric throws out of
				// SaveSettings without being published, and the earlier groups may already be
				// stored.
				_settings.DefectRSSFeedItemCount = enableDefectRSSFeed.Checked ? int.Parse(defectRSSFeedCount.Text) : 0;
				_settings.FeatureRSSFeedItemCount = enableFeatureRSSFeed.Checked ? int.Parse(featureRSSFeedCount.Text) : 0;
				_settings.TaskRSSFeedItemCount = enableTaskRSSFeed.Checked ? int.Parse(taskRSSFeedCount.Text) : 0;
				_settings.IncidentRSSFeedItemCount = enableIncidentRSSFeed.Checked ? int.Parse(incidentRSSFeedCount.Text) : 0;

				// The add-notification switches and most text fields below are copied as they are,
				// with no trimming or range check.
				_settings.AllowDefectAddNotification = allowDefectNotifyCheckBox.Checked;
				_settings.AllowFeatureAddNotification = allowFeatureNotifyCheckBox.Checked;
				_settings.AllowTaskAddNotification = allowTaskNotifyCheckBox.Checked;
				_settings.AllowIncidentAddNotification = allowIncidentNotifyCheckBox.Checked;

				_settings.AllowPasteAttachments = allowPasteCheckBox.Checked;

				_settings.CustomerPortalBaseUrl = customerPortalBaseUrl.Text;
				_settings.CustomerPortalTitle = titleTextBox.Text;

				_settings.FromEmailAddress = fromEmailAddress.Text;

				_settings.SendApprovalEmail = sendApprovalEmailCheckBox.Checked;
				_settings.RegistrationApprovalEmailSubject = approvalSubject.Text;
				_settings.RegistrationApprovalEmailMessage = approvalEmailBody.Text;

				_settings.ForgotPasswordEmailSubject = passwordReminderSubject.Text;
				_settings.ForgotPasswordEmailMessage = passwordReminderEmailBody.Text;
				_settings.ForgotPasswordText = forgotPasswordTextBox.Text;

				_settings.InvalidPasswordText = invalidPasswordTextBox.Text;

				_settings.FooterText = footerTextBox.Text;
				_settings.RegistrationPageText = registrationPageTextBox.Text;

				// Header images come from the form's _leftHeaderImage and _rightHeaderImage
				// fields, not from a control read in this method.
				_settings.LeftHeaderImage = _leftHeaderImage;
				_settings.RightHeaderImage = _rightHeaderImage;
				_settings.ShowHeader = showHeaderCheckBox.Checked;

				// Each grid's settings are loaded from the stored value, updated from the list
				// view and written back, so entries absent from the list view keep their stored
				// order and visibility.
				var defectGridSettings = new DefectGridSettings();
				defectGridSettings.SetSettings(_settings.DefectGridSettings);

				// The list item's Tag holds the id used to find the setting; ids with no matching
				// setting are skipped.
				foreach (ListViewItem item in defectGridSettingsListView.Items)
				{
					var id = item.Tag.ToString();
					var setting = defectGridSettings.FindSetting(id);
					if (setting != null)
					{
						// Display order counts from 1 by the item's row, so the third row gets 3.
						setting.DisplayOrder = item.Index + 1;
						setting.IsVisible = item.Checked;
					}
				}

				// GetSettings produces the value stored back on _settings; the same load, update
				// and write-back steps repeat for features, tasks and incidents.
				_settings.DefectGridSettings = defectGridSettings.GetSettings();

				var featureGridSettings = new FeatureGridSettings();
				featureGridSettings.SetSettings(_settings.FeatureGridSettings);

				foreach (ListViewItem item in featureGridSettingsListView.Items)
				{
					var id = item.Tag.ToString();
					var setting = featureGridSettings.FindSetting(id);
					if (setting != null)
					{
						setting.DisplayOrder = item.Index + 1;
						setting.IsVisible = item.Checked;
					}
				}

				_settings.FeatureGridSettings = featureGridSettings.GetSettings();

				var taskGridSettings = new TaskGridSettings();
				taskGridSettings.SetSettings(_settings.TaskGridSettings);

				foreach (ListViewItem item in taskGridSettingsListView.Items)
				{
					var id = item.Tag.ToString();
					var setting = taskGridSettings.FindSetting(id);
					if (setting != null)
					{
						setting.DisplayOrder = item.Index + 1;
						setting.IsVisible = item.Checked;
					}
				}

				_settings.TaskGridSettings = taskGridSettings.GetSettings();

				var incidentGridSettings = new IncidentGridSettings();
				incidentGridSettings.SetSettings(_settings.IncidentGridSettings);

				foreach (ListViewItem item in incidentGridSettingsListView.Items)
				{
					var id = item.Tag.ToString();
					var setting = incidentGridSettings.FindSetting(id);
					if (setting != null)
					{
						setting.DisplayOrder = item.Index + 1;
						setting.IsVisible = item.Checked;
					}
				}

				_settings.IncidentGridSettings = incidentGridSettings.GetSettings();

				// Each search field list is rebuilt from scratch with only the checked entries, in
				// the order CheckedItems returns them; when nothing is checked the list ends up
				// empty.
				_settings.DefectSearchFields.Clear();
				for (var i = 0; i < defectSearchFieldsCheckedListBox.CheckedItems.Count; i++)
				{
					_settings.DefectSearchFields.Add(((SearchFieldListItem)defectSearchFieldsCheckedListBox.CheckedItems[i]).FieldId);
				}

				_settings.FeatureSearchFields.Clear();
				for (var i = 0; i < featureSearchFieldsCheckedListBox.CheckedItems.Count; i++)
				{
					_settings.FeatureSearchFields.Add(((SearchFieldListItem)featureSearchFieldsCheckedListBox.CheckedItems[i]).FieldId);
				}

				_settings.TaskSearchFields.Clear();
				for (var i = 0; i < taskSearchFieldsCheckedListBox.CheckedItems.Count; i++)
				{
					_settings.TaskSearchFields.Add(((SearchFieldListItem)taskSearchFieldsCheckedListBox.CheckedItems[i]).FieldId);
				}

				_settings.IncidentSearchFields.Clear();
				for (var i = 0; i < incidentSearchFieldsCheckedListBox.CheckedItems.Count; i++)
				{
					_settings.IncidentSearchFields.Add(((SearchFieldListItem)incidentSearchFieldsCheckedListBox.CheckedItems[i]).FieldId);
				}

				// Integration URLs, login form names and cookie keys are trimmed before they are
				// stored, while the embed headers below keep their text as typed.
				_settings.IntegrationSettings.EnableExternalAuthentication = enableExternalAuthCheckBox.Checked;

				_settings.IntegrationSettings.EmailAddressLoginFormName = externalAuthEmailAddressFormField.Text.Trim();
				_settings.IntegrationSettings.PasswordLoginFormName = externalAuthPasswordFormField.Text.Trim();
				_settings.IntegrationSettings.ExternalLoginUrl = externalLoginUrlTextbox.Text.Trim();
				_settings.IntegrationSettings.ExternalLogoutUrl = externalLogoutUrlTextbox.Text.Trim();
				_settings.IntegrationSettings.ExternalRegistrationUrl = externalRegistrationUrlTextBox.Text.Trim();
				_settings.IntegrationSettings.ExternalForgotPasswordUrl = externalForgotPasswordTextBox.Text.Trim();

				_settings.IntegrationSettings.CompanyNameKey = companyNameCookieKey.Text.Trim();
				_settings.IntegrationSettings.EmailAddressKey = emailAddressCookieKey.Text.Trim();
				_settings.IntegrationSettings.FirstNameKey = firstNameCookieKey.Text.Trim();
				_settings.IntegrationSettings.LastNameKey = lastNameCookieKey.Text.Trim();
				// new Guid throws a FormatException for text that isn't a GUID, and this call also
				// sits outside any try block.
				_settings.IntegrationSettings.SecurityToken = new Guid(cookieSecurityGuid.Text);

				_settings.IntegrationSettings.AuthCookie.Domain = cookieDomainTextBox.Text.Trim();
				_settings.IntegrationSettings.AuthCookie.Path = cookiePathTextBox.Text.Trim();
				_settings.IntegrationSettings.AuthCookie.Name = cookieNameTextBox.Text.Trim();

				_settings.IntegrationSettings.EmbedCustomerPortal = embedCustomerPortalCheckBox.Checked;
				_settings.IntegrationSettings.ExternalDefaultUrl = embedCustomerPortalDefaultUrl.Text.Trim();
				_settings.IntegrationSettings.EmbedDefectHeader = txtEmbedDefectHeader.Text;
				_settings.IntegrationSettings.EmbedFeatureHeader = txtEmbedFeatureHeader.Text;
				_settings.IntegrationSettings.EmbedTaskHeader = txtEmbedTaskHeader.Text;
				_settings.IntegrationSettings.EmbedIncidentHeader = txtEmbedIncidentHeader.Text;
				_settings.IntegrationSettings.EmbedWikiHeader = txtEmbedWikiHeader.Text;

				_settings.IntegrationSettings.ReuseCustomerNames = reuseCompanyCheckBox.Checked;

				// The cookie list is rebuilt from the list view tags, skipping empty names and
				// repeats, so the tags "a", an empty one and "a" store only "a".
				_settings.IntegrationSettings.ExternalCookies.Clear();
				foreach (ListViewItem item in otherCookieListView.Items)
				{
					var cookieName = item.Tag.ToString();
					if (!string.IsNullOrEmpty(cookieName) && !_settings.IntegrationSettings.ExternalCookies.Contains(cookieName))
					{
						_settings.IntegrationSettings.ExternalCookies.Add(cookieName);
					}
				}

				// Only a successful portal settings update sets the result to true; a thrown
				// exception is published and false is returned.
				try
				{
					_settingsHandler.UpdateCustomerPortalSettings(_settings);
					flag = true;
				}
				catch (Exception ex)
				{
					ExceptionManager.Publish(ex);
					return false;
				}
			}
			// False comes back here when _settings is null, even if the other groups were stored.
			return flag;
		}
	}
}
