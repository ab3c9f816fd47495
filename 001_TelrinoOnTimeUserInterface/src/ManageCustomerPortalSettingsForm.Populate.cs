/*
 * Loads the customer-portal settings form. It builds the navigation tree, fills grid-column and
 * search-field choice lists, and reads the stored portal settings and two special contact/customer
 * records. It then copies their permission flags and project and filter choices into the anonymous
 * and new-user controls. Tree nodes depend on which main tabs _gs.MainTabSettings shows, so a
 * hidden item type gets no entry. PopulateForm sets the load order: filter combos are filled
 * before the Fill methods select values in them, and the change handlers run after the values are
 * in place. The records used by the Fill methods come from GetCustomerInfo, so it must run before
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;
using System.Linq;
using System.Windows.Forms;


namespace Telrino.OnTime.UserInterface
{
	public sealed partial class ManageCustomerPortalSettingsForm : Form
	{
		/// <summary>
		/// Builds six top-level groups in a fixed order: General, Appearance, Anonymous, New User,
		/// Email and External Authentication. Each node's visible text comes from a resource
		/// string, while its Tag holds a fixed key string. The text can change with the resources
		/// or replacement strings, but the Tag cannot. Nodes are appended and the tree is never
		/// cleared here, so a second call would add a second copy of every group.
		/// </summary>
		private void BuildOptionsMenu()
		{
			//General Group
			TreeNode genNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_GeneralGroup", _gs.ItemTypeReplacementStrings));
			genNode.Tag = "General";

			TreeNode subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_RSSGroup", null));
			subGenNode.Tag = "RSS";
			genNode.Nodes.Add(subGenNode);

			// The Comments child is gated on the projects tab. The same flag gates the wiki-page
			// children in the Anonymous and New User groups.
			if (_gs.MainTabSettings.ShowProjectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_CommentsGroup", null));
				subGenNode.Tag = "Projects_Comments";
				genNode.Nodes.Add(subGenNode);
			}

			// All the grid nodes are added first, in the order defects, features, tasks,
			// incidents. A second pass then adds the search nodes in that same order. For example,
			// with only the defects and tasks tabs shown, General's children are RSS,
			// Defects_Grid, Tasks_Grid, Defects_Search and Tasks_Search.
			if (_gs.MainTabSettings.ShowDefectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_DefectGridSettingsGroup", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Defects_Grid";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowFeaturesTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_FeatureGridSettingsGroup", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Features_Grid";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowTasksTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_TaskGridSettingsGroup", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Tasks_Grid";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowIncidentsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_IncidentGridSettingsGroup", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Incidents_Grid";
				genNode.Nodes.Add(subGenNode);
			}

			// This is the second pass over the same four tab flags, so each item type that has a
			// grid node also gets a search node.
			if (_gs.MainTabSettings.ShowDefectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_DefectSearchOption", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Defects_Search";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowFeaturesTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_FeatureSearchOption", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Features_Search";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowTasksTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_TaskSearchOption", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Tasks_Search";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowIncidentsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_IncidentSearchOption", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Incidents_Search";
				genNode.Nodes.Add(subGenNode);
			}

			customerPortalSettingsTreeView.Nodes.Add(genNode);
			// genNode is reused for every following group, so this keeps a separate reference to
			// the General node for the initial selection at the end.
			TreeNode defHtmlNode = genNode;

			//Appearance Group
			genNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AppearanceGroup", _gs.ItemTypeReplacementStrings));
			genNode.Tag = "Appearance";

			// The Appearance children do not depend on any tab flag, so both of them are always
			// present.
			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AppearanceTextGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "Appearance_Text";
			genNode.Nodes.Add(subGenNode);

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AppearanceImagesGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "Appearance_Images";
			genNode.Nodes.Add(subGenNode);

			customerPortalSettingsTreeView.Nodes.Add(genNode);

			//Anonymous User
			genNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AnonymousGroup", _gs.ItemTypeReplacementStrings));
			// The Anonymous group node is added even when every tab flag is false. In that case it
			// has no children.
			genNode.Tag = "Anonymous";

			if (_gs.MainTabSettings.ShowDefectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AnonymousDefects", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Anonymous_Defects";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowFeaturesTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AnonymousFeatures", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Anonymous_Features";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowTasksTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AnonymousTasks", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Anonymous_Tasks";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowIncidentsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AnonymousIncidents", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Anonymous_Incidents";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowProjectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_AnonymousWikiPages", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "Anonymous_WikiPages";
				genNode.Nodes.Add(subGenNode);
			}

			customerPortalSettingsTreeView.Nodes.Add(genNode);

			//New User Defaults
			genNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_NewUserGroup", _gs.ItemTypeReplacementStrings));
			// Gated by the same five flags as the Anonymous group, so the two groups always list
			// matching item types.
			genNode.Tag = "NewUser";

			if (_gs.MainTabSettings.ShowDefectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_NewUserDefects", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "NewUser_Defects";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowFeaturesTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_NewUserFeatures", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "NewUser_Features";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowTasksTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_NewUserTasks", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "NewUser_Tasks";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowIncidentsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_NewUserIncidents", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "NewUser_Incidents";
				genNode.Nodes.Add(subGenNode);
			}

			if (_gs.MainTabSettings.ShowProjectsTab)
			{
				subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_NewUserWikiPages", _gs.ItemTypeReplacementStrings));
				subGenNode.Tag = "NewUser_WikiPages";
				genNode.Nodes.Add(subGenNode);
			}

			customerPortalSettingsTreeView.Nodes.Add(genNode);

			//Email Settings
			genNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettingForm_EmailBaseGroup", _gs.ItemTypeReplacementStrings));
			// The group Tag is "Notifications", while its children's Tags start with "Email_".
			// Code that matches on Tags must use these exact strings.
			genNode.Tag = "Notifications";

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_EmailNotificationGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "Email_Notifications";
			genNode.Nodes.Add(subGenNode);

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_EmailApprovalGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "Email_Approval";
			genNode.Nodes.Add(subGenNode);

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_EmailPasswordGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "Email_Password";
			genNode.Nodes.Add(subGenNode);

			customerPortalSettingsTreeView.Nodes.Add(genNode);

			//External Authentication
			genNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_ExternalAuthGroup", _gs.ItemTypeReplacementStrings));
			// The External Authentication children are unconditional, like those of the Appearance
			// and Email groups.
			genNode.Tag = "ExternalAuth";

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_ExternalAuthCookieGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "ExternalAuthCookie";
			genNode.Nodes.Add(subGenNode);

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_EmbedHeadingsGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "EmbedHeaders";
			genNode.Nodes.Add(subGenNode);

			subGenNode = new TreeNode(Utils.GetResourceString(_rm, "manageCPSettings_OtherCookiesGroup", _gs.ItemTypeReplacementStrings));
			subGenNode.Tag = "OtherCookies";
			genNode.Nodes.Add(subGenNode);

			customerPortalSettingsTreeView.Nodes.Add(genNode);

			// Expanding happens after every group is added, so every node added above is expanded.
			customerPortalSettingsTreeView.ExpandAll();

			// Setting SelectedNode in code raises the TreeView's selection events, so any handler
			// wired to them runs during this call, with General as the selection.
			customerPortalSettingsTreeView.SelectedNode = defHtmlNode;
		}

		/// <summary>
		/// Fills a checkable ListView from the grid's column settings, keeping the order of
		/// ColumnSettings. Each item shows HeaderName, keeps DataFieldName in its Tag and is
		/// checked when the column is visible.
		/// </summary>
		void GetFields(GridSettings gridSettings, ListView lv)
		{
			// Clearing first means repeated calls replace the items rather than append to them.
			lv.Items.Clear();
			ListViewItem lvItem;
			foreach (ColumnSetting columnSetting in gridSettings.ColumnSettings)
			{
				// When voting is off, the two vote columns are left out. The list can then hold
				// fewer items than ColumnSettings. For example, 10 settings including both vote
				// columns give 8 items.
				if (!_gs.UseVoting && (columnSetting.DataFieldName == "VoteAverage" || columnSetting.DataFieldName == "VoteCount"))
				{
					continue;
				}

				lvItem = new ListViewItem(columnSetting.HeaderName);
				lvItem.Tag = columnSetting.DataFieldName;
				lvItem.Checked = columnSetting.IsVisible;
				lv.Items.Add(lvItem);
			}
		}

		/// <summary>
		/// Adds one checked-list item per search field with a positive FieldId. An item is
		/// pre-checked when its id appears in selectedSearchFields. The box is not cleared first,
		/// so calling this twice on the same box appends a second set.
		/// </summary>
		void GetSearchFields(DataSet searchFields, CheckedListBox lb, List<int> selectedSearchFields)
		{
			DataRow[] rows;

			lb.DisplayMember = "FieldLabel";

			// The row filter drops ids of zero or below. For example, rows with FieldId 0, 3 and 7
			// and a selected list of {7} produce two items, 3 unchecked and 7 checked.
			rows = searchFields.Tables[0].Select("FieldId > 0");
			foreach (DataRow dr in rows)
			{
				// The (int) casts require FieldId to be stored as an int. A column of another type
				// makes the unboxing cast throw.
				lb.Items.Add(new SearchFieldListItem((int)dr["FieldId"], dr["FieldLabel"].ToString()), selectedSearchFields.Contains((int)dr["FieldId"]));
			}

			if (searchFields != null)
			{
				// The DataSet is disposed here, so the caller must not use it after this call.
				searchFields.Dispose();
				searchFields = null;
			}
		}

		private void GetSettings()
		{
			// Replaces _settings with a fresh read from the settings handler, discarding any
			// earlier value.
			_settings = _settingsHandler.GetCustomerPortalSettings();
		}

		private void GetCustomerInfo()
		{
			// The fixed id -101 loads the records held in the anonymous fields, and -201 loads
			// those held in the new-user-defaults fields. The same id is used for both the contact
			// lookup and the customer lookup.
			_anonymousContact = _customerContacts.GetByCustomerContactId(-101);
			_newUserDefaults = _customerContacts.GetByCustomerContactId(-201);
			_anonymousCustomer = _customers.GetByCustomerId(-101);
			_newUserDefaultsCustomer = _customers.GetByCustomerId(-201);
		}

		/// <summary>
		/// Copies the anonymous contact's permission flags into checkboxes and the anonymous
		/// customer's project and filter ids into combos, one block per item type followed by a
		/// wiki block.
		/// </summary>
		private void FillAnonymousDetails()
		{
			if (_anonymousContact == null ||
				_anonymousCustomer == null)
			{
				// If either record is missing, nothing is filled and every anonymous control keeps
				// whatever state it had before.
				return;
			}

			// Page size and wiki page height are shown as plain text via ToString.
			anonymousRowCountTextBox.Text = _anonymousContact.Settings.PageSize.ToString();
			anonymousWikiPageHeightTextBox.Text = _anonymousContact.Settings.WikiPageHeight.ToString();

			allowAnonymousDefectAddCheckBox.Checked = _anonymousContact.AllowDefectAdd;
			allowAnonymousDefectViewPublicCheckBox.Checked = _anonymousContact.AllowDefectViewPublic;
			allowAnonymousDefectEditPublicCheckBox.Checked = _anonymousContact.AllowDefectEditPublic;

			allowAnonymousDefectAddAttachmentPublic.Checked = _anonymousContact.AllowDefectAddAttachmentPublic;
			allowAnonymousDefectViewPublicAttachmentCheckBox.Checked = _anonymousContact.AllowDefectViewAttachmentPublic;

			// This master checkbox is not read from a stored flag. It is computed as true when any
			// of the five defect flags is true. For example, if only
			// AllowDefectViewAttachmentPublic is set, the access box is still checked. The
			// feature, task and incident blocks follow the same rule.
			allowAnonymousAccessDefectsCheckBox.Checked = _anonymousContact.AllowDefectAdd ||
				_anonymousContact.AllowDefectViewPublic ||
				_anonymousContact.AllowDefectEditPublic ||
				_anonymousContact.AllowDefectAddAttachmentPublic ||
				_anonymousContact.AllowDefectViewAttachmentPublic;

			// The project and filter combos are matched by the stored ids. The filter combos were
			// filled by PopulateFilters before this method runs.
			anonymousDefectViewProjectCombo.SelectItemByValue(_anonymousCustomer.DefectViewProjectId);
			anonymousDefectViewFilterCombo.SelectItemByValue(_anonymousCustomer.DefectViewFilterId);
			anonymousDefectAddEditProjectCombo.SelectItemByValue(_anonymousCustomer.DefectAddEditProjectId);

			allowAnonymousFeatureAddCheckBox.Checked = _anonymousContact.AllowFeatureAdd;
			allowAnonymousFeatureViewPublicCheckBox.Checked = _anonymousContact.AllowFeatureViewPublic;
			allowAnonymousFeatureEditPublicCheckBox.Checked = _anonymousContact.AllowFeatureEditPublic;

			allowAnonymousFeatureAddAttachmentPublic.Checked = _anonymousContact.AllowFeatureAddAttachmentPublic;
			allowAnonymousFeatureViewPublicAttachmentCheckBox.Checked = _anonymousContact.AllowFeatureViewAttachmentPublic;

			allowAnonymousAccessFeaturesCheckBox.Checked = _anonymousContact.AllowFeatureAdd ||
				_anonymousContact.AllowFeatureViewPublic ||
				_anonymousContact.AllowFeatureEditPublic ||
				_anonymousContact.AllowFeatureAddAttachmentPublic ||
				_anonymousContact.AllowFeatureViewAttachmentPublic;

			anonymousFeatureViewProjectCombo.SelectItemByValue(_anonymousCustomer.FeatureViewProjectId);
			anonymousFeatureViewFilterCombo.SelectItemByValue(_anonymousCustomer.FeatureViewFilterId);
			anonymousFeatureAddEditProjectCombo.SelectItemByValue(_anonymousCustomer.FeatureAddEditProjectId);

			allowAnonymousTaskAddCheckBox.Checked = _anonymousContact.AllowTaskAdd;
			allowAnonymousTaskViewPublicCheckBox.Checked = _anonymousContact.AllowTaskViewPublic;
			allowAnonymousTaskEditPublicCheckBox.Checked = _anonymousContact.AllowTaskEditPublic;

			allowAnonymousTaskAddAttachmentPublic.Checked = _anonymousContact.AllowTaskAddAttachmentPublic;
			allowAnonymousTaskViewPublicAttachmentCheckBox.Checked = _anonymousContact.AllowTaskViewAttachmentPublic;

			allowAnonymousAccessTasksCheckBox.Checked = _anonymousContact.AllowTaskAdd ||
				_anonymousContact.AllowTaskViewPublic ||
				_anonymousContact.AllowTaskEditPublic ||
				_anonymousContact.AllowTaskAddAttachmentPublic ||
				_anonymousContact.AllowTaskViewAttachmentPublic;

			anonymousTaskViewProjectCombo.SelectItemByValue(_anonymousCustomer.TaskViewProjectId);
			anonymousTaskViewFilterCombo.SelectItemByValue(_anonymousCustomer.TaskViewFilterId);
			anonymousTaskAddEditProjectCombo.SelectItemByValue(_anonymousCustomer.TaskAddEditProjectId);

			allowAnonymousIncidentAddCheckBox.Checked = _anonymousContact.AllowIncidentAdd;
			allowAnonymousIncidentViewPublicCheckBox.Checked = _anonymousContact.AllowIncidentViewPublic;
			allowAnonymousIncidentEditPublicCheckBox.Checked = _anonymousContact.AllowIncidentEditPublic;
			allowAnonymousIncidentAddAttachmentPublic.Checked = _anonymousContact.AllowIncidentAddAttachmentPublic;
			allowAnonymousIncidentViewPublicAttachmentCheckBox.Checked = _anonymousContact.AllowIncidentViewAttachmentPublic;

			allowAnonymousAccessIncidentsCheckBox.Checked = _anonymousContact.AllowIncidentAdd ||
				_anonymousContact.AllowIncidentViewPublic ||
				_anonymousContact.AllowIncidentEditPublic ||
				_anonymousContact.AllowIncidentAddAttachmentPublic ||
				_anonymousContact.AllowIncidentViewAttachmentPublic;

			anonymousIncidentViewProjectCombo.SelectItemByValue(_anonymousCustomer.IncidentViewProjectId);
			anonymousIncidentViewFilterCombo.SelectItemByValue(_anonymousCustomer.IncidentViewFilterId);
			anonymousIncidentAddEditProjectCombo.SelectItemByValue(_anonymousCustomer.IncidentAddEditProjectId);

			allowAnonymousViewWikiPagesCheckBox.Checked = _anonymousContact.AllowViewPublicWikiPages;
			// The wiki project combos and the child checkboxes are set only when viewing public
			// wiki pages is allowed. Otherwise they are left unchanged.
			if (_anonymousContact.AllowViewPublicWikiPages)
			{
				anonymousWikiPageProjectComboBox.SelectItemByValue(_anonymousCustomer.WikiPageViewProjectId);
				anonymousWikiPageAddEditProjectComboBox.SelectItemByValue(_anonymousCustomer.WikiPageAddEditProjectId);
				allowAnonymousAddWikiPagesCheckBox.Checked = _anonymousContact.AllowAddPublicWikiPages;
				allowAnonymousEditWikiPagesCheckBox.Checked = _anonymousContact.AllowEditPublicWikiPages;

				// The attachment box is set only when adding or editing wiki pages is allowed.
				// This nests one level below the view check.
				if (_anonymousContact.AllowAddPublicWikiPages || _anonymousContact.AllowEditPublicWikiPages)
				{
					allowAnonymousAddWikiAttachmentsCheckBox.Checked = _anonymousContact.AllowAddWikiAttachments;
				}

				allowAnonymousViewWikiCommentsCheckBox.Checked = _anonymousContact.AllowViewWikiComments;
				// Adding wiki comments is set only when viewing comments is allowed.
				if (_anonymousContact.AllowViewWikiComments)
				{
					allowAnonymousAddWikiCommentsCheckBox.Checked = _anonymousContact.AllowAddWikiComments;
				}
			}
		}

		/// <summary>
		/// Mirrors FillAnonymousDetails for the new-user-defaults records. It also sets the "own"
		/// view, edit and attachment flags and the include-company flags. It does not compute the
		/// per-type master access checkboxes and does not set a wiki page height.
		/// </summary>
		private void FillNewUserDefaultDetails()
		{
			if (_newUserDefaults == null ||
				_newUserDefaultsCustomer == null)
			{
				// If either new-user record is missing, these controls are left as they were.
				return;
			}

			newUserRowCountTextBox.Text = _newUserDefaults.Settings.PageSize.ToString();

			allowNewUserDefectAddCheckBox.Checked = _newUserDefaults.AllowDefectAdd;
			allowNewUserDefectViewOwnCheckBox.Checked = _newUserDefaults.AllowDefectViewOwn;
			allowNewUserDefectViewPublicCheckBox.Checked = _newUserDefaults.AllowDefectViewPublic;
			allowNewUserDefectEditPublicCheckBox.Checked = _newUserDefaults.AllowDefectEditPublic;

			allowNewUserDefectAddAttachmentPublic.Checked = _newUserDefaults.AllowDefectAddAttachmentPublic;
			allowNewUserDefectViewPublicAttachmentCheckBox.Checked = _newUserDefaults.AllowDefectViewAttachmentPublic;
			allowNewUserDefectViewOwnAttachmentCheckBox.Checked = _newUserDefaults.AllowDefectViewAttachmentOwn;
			allowNewUserDefectAddAttachmentOwn.Checked = _newUserDefaults.AllowDefectAddAttachmentOwn;

			allowNewUserDefectEditOwnCheckBox.Checked = _newUserDefaults.AllowDefectEditOwn;
			// This include-company flag exists only for new-user defaults. The anonymous block has
			// no equivalent.
			newUserDefectsIncludeCompanyDefectsCheckBox.Checked = _newUserDefaults.IncludeCompanyDefects;

			newUserDefectViewProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.DefectViewProjectId);
			newUserDefectViewFilterCombo.SelectItemByValue(_newUserDefaultsCustomer.DefectViewFilterId);
			newUserDefectAddEditProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.DefectAddEditProjectId);

			allowNewUserFeatureAddCheckBox.Checked = _newUserDefaults.AllowFeatureAdd;
			allowNewUserFeatureViewOwnCheckBox.Checked = _newUserDefaults.AllowFeatureViewOwn;
			allowNewUserFeatureViewPublicCheckBox.Checked = _newUserDefaults.AllowFeatureViewPublic;
			allowNewUserFeatureEditPublicCheckBox.Checked = _newUserDefaults.AllowFeatureEditPublic;

			allowNewUserFeatureAddAttachmentPublic.Checked = _newUserDefaults.AllowFeatureAddAttachmentPublic;
			allowNewUserFeatureViewPublicAttachmentCheckBox.Checked = _newUserDefaults.AllowFeatureViewAttachmentPublic;
			allowNewUserFeatureViewOwnAttachmentCheckBox.Checked = _newUserDefaults.AllowFeatureViewAttachmentOwn;
			allowNewUserFeatureAddAttachmentOwn.Checked = _newUserDefaults.AllowFeatureAddAttachmentOwn;

			allowNewUserFeatureEditOwnCheckBox.Checked = _newUserDefaults.AllowFeatureEditOwn;
			newUserFeaturesIncludeCompanyFeaturesCheckBox.Checked = _newUserDefaults.IncludeCompanyFeatures;

			newUserFeatureViewProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.FeatureViewProjectId);
			newUserFeatureViewFilterCombo.SelectItemByValue(_newUserDefaultsCustomer.FeatureViewFilterId);
			newUserFeatureAddEditProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.FeatureAddEditProjectId);

			allowNewUserTaskAddCheckBox.Checked = _newUserDefaults.AllowTaskAdd;
			allowNewUserTaskViewOwnCheckBox.Checked = _newUserDefaults.AllowTaskViewOwn;
			allowNewUserTaskViewPublicCheckBox.Checked = _newUserDefaults.AllowTaskViewPublic;
			allowNewUserTaskEditPublicCheckBox.Checked = _newUserDefaults.AllowTaskEditPublic;

			allowNewUserTaskAddAttachmentPublic.Checked = _newUserDefaults.AllowTaskAddAttachmentPublic;
			allowNewUserTaskViewPublicAttachmentCheckBox.Checked = _newUserDefaults.AllowTaskViewAttachmentPublic;
			allowNewUserTaskViewOwnAttachmentCheckBox.Checked = _newUserDefaults.AllowTaskViewAttachmentOwn;
			allowNewUserTaskAddAttachmentOwn.Checked = _newUserDefaults.AllowTaskAddAttachmentOwn;

			allowNewUserTaskEditOwnCheckBox.Checked = _newUserDefaults.AllowTaskEditOwn;
			newUserTasksIncludeCompanyTasksCheckBox.Checked = _newUserDefaults.IncludeCompanyTasks;

			newUserTaskViewProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.TaskViewProjectId);
			newUserTaskViewFilterCombo.SelectItemByValue(_newUserDefaultsCustomer.TaskViewFilterId);
			newUserTaskAddEditProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.TaskAddEditProjectId);

			allowNewUserIncidentAddCheckBox.Checked = _newUserDefaults.AllowIncidentAdd;
			allowNewUserIncidentViewOwnCheckBox.Checked = _newUserDefaults.AllowIncidentViewOwn;
			allowNewUserIncidentViewPublicCheckBox.Checked = _newUserDefaults.AllowIncidentViewPublic;
			allowNewUserIncidentEditPublicCheckBox.Checked = _newUserDefaults.AllowIncidentEditPublic;

			allowNewUserIncidentAddAttachmentPublic.Checked = _newUserDefaults.AllowIncidentAddAttachmentPublic;
			allowNewUserIncidentViewPublicAttachmentCheckBox.Checked = _newUserDefaults.AllowIncidentViewAttachmentPublic;
			allowNewUserIncidentViewOwnAttachmentCheckBox.Checked = _newUserDefaults.AllowIncidentViewAttachmentOwn;
			allowNewUserIncidentAddAttachmentOwn.Checked = _newUserDefaults.AllowIncidentAddAttachmentOwn;

			allowNewUserIncidentEditOwnCheckBox.Checked = _newUserDefaults.AllowIncidentEditOwn;
			newUserIncidentsIncludeCompanyIncidentsCheckBox.Checked = _newUserDefaults.IncludeCompanyIncidents;

			newUserIncidentViewProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.IncidentViewProjectId);
			newUserIncidentViewFilterCombo.SelectItemByValue(_newUserDefaultsCustomer.IncidentViewFilterId);
			newUserIncidentAddEditProjectCombo.SelectItemByValue(_newUserDefaultsCustomer.IncidentAddEditProjectId);

			allowNewUserViewWikiPagesCheckBox.Checked = _newUserDefaults.AllowViewPublicWikiPages;
			// The wiki nesting matches the anonymous block: the project combos and child boxes
			// need view rights, attachments need add or edit rights, and adding comments needs
			// view-comment rights.
			if (_newUserDefaults.AllowViewPublicWikiPages)
			{
				newUserWikiPageProjectComboBox.SelectItemByValue(_newUserDefaultsCustomer.WikiPageViewProjectId);
				newUserWikiPageAddEditProjectComboBox.SelectItemByValue(_newUserDefaultsCustomer.WikiPageAddEditProjectId);
				allowNewUserAddWikiPagesCheckBox.Checked = _newUserDefaults.AllowAddPublicWikiPages;
				allowNewUserEditWikiPagesCheckBox.Checked = _newUserDefaults.AllowEditPublicWikiPages;

				if (_newUserDefaults.AllowAddPublicWikiPages || _newUserDefaults.AllowEditPublicWikiPages)
				{
					allowNewUserAddWikiAttachmentsCheckBox.Checked = _newUserDefaults.AllowAddWikiAttachments;
				}

				allowNewUserViewWikiCommentsCheckBox.Checked = _newUserDefaults.AllowViewWikiComments;
				if (_newUserDefaults.AllowViewWikiComments)
				{
					allowNewUserAddWikiCommentsCheckBox.Checked = _newUserDefaults.AllowAddWikiComments;
				}
			}
		}

		/// <summary>
		/// Runs the load sequence for the form. GetCustomerInfo is not called here, so the four
		/// record fields must already be loaded before this runs, or both Fill methods return
		/// early.
		/// </summary>
		private void PopulateForm()
		{
			GetProjects();
			GetFilters();

			// The same filter lists fill both the anonymous and the new-user combos, and they are
			// filled before the Fill methods try to select stored filter ids in them.
			PopulateFilters(_defectFilters, anonymousDefectViewFilterCombo);
			PopulateFilters(_featureFilters, anonymousFeatureViewFilterCombo);
			PopulateFilters(_taskFilters, anonymousTaskViewFilterCombo);
			PopulateFilters(_incidentFilters, anonymousIncidentViewFilterCombo);

			PopulateFilters(_defectFilters, newUserDefectViewFilterCombo);
			PopulateFilters(_featureFilters, newUserFeatureViewFilterCombo);
			PopulateFilters(_taskFilters, newUserTaskViewFilterCombo);
			PopulateFilters(_incidentFilters, newUserIncidentViewFilterCombo);

			// The anonymous and new-user Fill methods read separate fields, so each can skip its
			// own section without affecting the other.
			FillAnonymousDetails();
			FillNewUserDefaultDetails();

			// The handlers are called directly with this and EventArgs.Empty. Their logic
			// therefore runs once after loading, whether or not setting a Checked value raised a
			// CheckedChanged event.
			allowSelfRegistrationCheckBox_CheckedChanged(this, EventArgs.Empty);
			enableDefectRSSFeed_CheckedChanged(this, EventArgs.Empty);
			enableFeatureRSSFeed_CheckedChanged(this, EventArgs.Empty);
			enableTaskRSSFeed_CheckedChanged(this, EventArgs.Empty);
			enableIncidentRSSFeed_CheckedChanged(this, EventArgs.Empty);
			sendApprovalEmailCheckBox_CheckedChanged(this, EventArgs.Empty);
			// FillOtherSettings runs last, after the handler calls above.
			FillOtherSettings();
		}
	}
}
