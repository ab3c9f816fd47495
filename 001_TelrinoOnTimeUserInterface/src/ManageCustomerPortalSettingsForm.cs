/*
 * A Windows Forms dialog for editing customer portal settings. It covers anonymous and new-user
 * access to defects, features, tasks, incidents and wiki pages, plus external authentication and
 * cookies, embedding, RSS, e-mail text, header images and grid and search columns. OnLoad first
 * sizes and centres the form and shows or hides controls from the global settings. It then runs
 * every checkbox handler once to set the initial enabled states, and next calls BuildOptionsMenu,
 * Localize, GetSettings, GetCustomerInfo and PopulateForm in that order. Change notification is
 * hooked only at the very end. Dispose releases the designer container and the filter and project
 * DataSets the form holds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface {
	public sealed partial class ManageCustomerPortalSettingsForm : Form {
		#region Controls

		/// <summary>
		/// Shared resource lookup used by Localize for control captions and dialog filter text;
		/// OnLoad stops before any setup when it is null.
		/// </summary>
		private readonly ResourceManager _rm = Utils.GetResourceManager();

		private CustomerPortalSettings _settings;

		/// <summary>
		/// The external-authentication controls from here down to the cookie group are enabled or
		/// disabled by enableExternalAuthCheckBox_CheckedChanged, which OnLoad runs once before the
		/// settings are loaded.
		/// </summary>
		private GroupBox externalAuthGroup;
		private CheckBox enableExternalAuthCheckBox;
		private TextBox externalLoginUrlTextbox;
		private Label label45;
		private TextBox externalLogoutUrlTextbox;
		private Label label48;
		private Label label47;
		private Label label46;
		private TextBox externalAuthPasswordFormField;
		private TextBox externalAuthEmailAddressFormField;
		private GroupBox externalAuthCookieGroup;
		private TextBox emailAddressCookieKey;
		private Label label49;
		/// <summary>
		/// Paired with cookieSecurityGuid, the text box that sits beside it among the cookie
		/// fields.
		/// </summary>
		private Button generateNewExternalAuthSecurityGuid;
		private TextBox cookieSecurityGuid;
		private TextBox lastNameCookieKey;
		private TextBox firstNameCookieKey;
		private TextBox companyNameCookieKey;
		private Label label53;
		private Label label52;
		private Label label51;
		private Label label50;
		private TextBox cookiePathTextBox;
		private TextBox cookieDomainTextBox;
		private TextBox cookieNameTextBox;
		private Label label56;
		private Label label55;
		private Label label54;
		private Label label57;
		private Label label58;
		private TextBox externalForgotPasswordTextBox;
		private TextBox externalRegistrationUrlTextBox;
		private CheckBox embedCustomerPortalCheckBox;
		private Label label59;
		private TextBox embedCustomerPortalDefaultUrl;
		private GroupBox embedHeadersGroupBox;
		/// <summary>
		/// Each embed header text box and its label are shown in OnLoad only when the matching main
		/// tab is enabled in the global settings.
		/// </summary>
		private AxoPlainTextBox txtEmbedDefectHeader;
		private Label lblEmbedDefectHeader;
		private AxoPlainTextBox txtEmbedIncidentHeader;
		private AxoPlainTextBox txtEmbedFeatureHeader;
		private Label lblEmbedIncidentHeader;
		private Label lblEmbedFeatureHeader;
		private GroupBox otherCookiesGroupBox;
		private AxoToolStrip otherCookiesToolStrip;
		private ListView otherCookieListView;
		private ColumnHeader otherCookieNameColumn;
		private ToolStripButton addOtherCookieToolStripButton;
		private ToolStripButton deleteOtherCookieToolStripButton;
		private CheckBox sendRegistrationNotificationCheckBox;
		private TextBox registrationNotificationEmailTextBox;
		private Label label15;
		private CheckBox newUserDefectsIncludeCompanyDefectsCheckBox;
		private CheckBox newUserIncidentsIncludeCompanyIncidentsCheckBox;
		private CheckBox newUserFeaturesIncludeCompanyFeaturesCheckBox;
		private TreeView customerPortalSettingsTreeView;
		private Button saveButton;
		private Button cancelButton;
		private Panel panel1;
		/// <summary>
		/// Each item type has its own set of view-project, add/edit-project and view-filter combos,
		/// once for anonymous access and once for new-user defaults.
		/// </summary>
		private HierarchyComboBox anonymousDefectViewProjectCombo;
		private HierarchyComboBox anonymousDefectAddEditProjectCombo;
		private DataComboBox anonymousDefectViewFilterCombo;
		private CheckBox allowAnonymousDefectViewPublicCheckBox;
		private CheckBox allowAnonymousDefectAddCheckBox;
		private Label label1;
		private Label label2;
		private Label label3;
		private GroupBox anonymousFeaturesUserGroup;
		private GroupBox anonymousDefectsUserGroup;
		private Label label4;
		private Label label5;
		private Label label6;
		private GroupBox generalSettingsGroup;
		private CheckBox allowAnonymousAccessDefectsCheckBox;
		private CheckBox allowAnonymousAccessFeaturesCheckBox;
		private GroupBox newUserFeaturesGroup;
		private GroupBox newUserDefectsGroup;
		private Label label7;
		private Label label8;
		private Label label9;
		private Label label10;
		private Label label11;
		private Label label12;
		private DataComboBox anonymousFeatureViewFilterCombo;
		private HierarchyComboBox anonymousFeatureViewProjectCombo;
		private HierarchyComboBox anonymousFeatureAddEditProjectCombo;
		private CheckBox allowAnonymousFeatureViewPublicCheckBox;
		private CheckBox allowAnonymousFeatureAddCheckBox;
		private DataComboBox newUserFeatureViewFilterCombo;
		private HierarchyComboBox newUserFeatureViewProjectCombo;
		private HierarchyComboBox newUserFeatureAddEditProjectCombo;
		private CheckBox allowNewUserFeatureViewPublicCheckBox;
		private CheckBox allowNewUserFeatureAddCheckBox;
		private DataComboBox newUserDefectViewFilterCombo;
		private HierarchyComboBox newUserDefectViewProjectCombo;
		private HierarchyComboBox newUserDefectAddEditProjectCombo;
		private CheckBox allowNewUserDefectViewPublicCheckBox;
		private CheckBox allowNewUserDefectAddCheckBox;
		private CheckBox allowAnonymousDefectViewPublicAttachmentCheckBox;
		private CheckBox allowAnonymousFeatureViewPublicAttachmentCheckBox;
		private CheckBox allowAnonymousFeatureEditPublicCheckBox;
		private CheckBox allowAnonymousFeatureAddAttachmentPublic;
		private CheckBox allowNewUserFeatureViewPublicAttachmentCheckBox;
		private CheckBox allowAnonymousDefectEditPublicCheckBox;
		private CheckBox allowAnonymousDefectAddAttachmentPublic;
		private CheckBox allowNewUserDefectViewPublicAttachmentCheckBox;
		private CheckBox allowNewUserFeatureEditPublicCheckBox;
		private CheckBox allowNewUserFeatureAddAttachmentPublic;
		private CheckBox allowNewUserDefectEditPublicCheckBox;
		private CheckBox allowNewUserDefectAddAttachmentPublic;
		private CheckBox allowNewUserFeatureEditOwnCheckBox;
		private CheckBox allowNewUserDefectEditOwnCheckBox;
		private CheckBox allowNewUserFeatureAddAttachmentOwn;
		private CheckBox allowNewUserDefectAddAttachmentOwn;
		private CheckBox allowSelfRegistrationCheckBox;
		private CheckBox requireApprovalCheckBox;
		private CheckBox enableDefectRSSFeed;
		private CheckBox enableFeatureRSSFeed;
		/// <summary>
		/// RSS item counts are entered as free text in plain TextBoxes, not numeric controls.
		/// </summary>
		private TextBox defectRSSFeedCount;
		private TextBox featureRSSFeedCount;
		private Label label13;
		private Label label14;
		private GroupBox defectGridSettingsGroup;
		private GroupBox featureGridSettingsGroup;
		private Label label21;
		private GroupBox emailSettingsGroup;
		private TextBox customerPortalBaseUrl;
		private TextBox fromEmailAddress;
		private Label label22;
		private Label label24;
		private Label label25;
		private TextBox approvalSubject;
		private TextBox passwordReminderSubject;
		private AxoPlainTextBox approvalEmailBody;
		private AxoPlainTextBox passwordReminderEmailBody;
		private Label label26;
		/// <summary>
		/// Its Filter string is built in Localize from two resource strings, not set by the
		/// designer.
		/// </summary>
		private OpenFileDialog openFileDialog;
		private Button leftHeaderBrowseButton;
		private Button rightHeaderBrowseButton;
		private AxoPlainTextBox forgotPasswordTextBox;
		private Label label27;
		private TextBox invalidPasswordTextBox;
		private TextBox footerTextBox;
		private Label label28;
		private AxoPlainTextBox registrationPageTextBox;
		private Label label29;
		private Label label30;
		private Label label31;
		private PictureBox leftHeaderPictureBox;
		private PictureBox rightHeaderPictureBox;
		private CheckBox showHeaderCheckBox;
		private Button clearLeftHeaderButton;
		private Button clearRightHeaderButton;
		private GroupBox mainGroupBox;
		private Label label33;
		private Label label34;
		private Button defectGridSettingsMoveUpButton;
		private Button defectGridSettingsMoveDownButton;
		private Button featureGridSettingsMoveUpButton;
		private Button featureGridSettingsMoveDownButton;
		/// <summary>
		/// Selection changes in this list and the other three grid-settings lists are wired to
		/// settings_Changed at the end of OnLoad.
		/// </summary>
		private ListView defectGridSettingsListView;
		private ColumnHeader columnHeader1;
		private ListView featureGridSettingsListView;
		private ColumnHeader columnHeader2;
		private GroupBox approvalEmailGroupBox;
		private GroupBox passwordEmailGroupBox;
		private CheckBox sendApprovalEmailCheckBox;
		private GroupBox appearanceSettingsTextGroup;
		private GroupBox appearanceImagesGroupBox;
		private CheckBox allowNewUserFeatureViewOwnCheckBox;
		private CheckBox allowNewUserFeatureViewOwnAttachmentCheckBox;
		private CheckBox allowNewUserDefectViewOwnAttachmentCheckBox;
		private CheckBox allowNewUserDefectViewOwnCheckBox;
		private Label label23;
		private TextBox incidentRSSFeedCount;
		private CheckBox enableIncidentRSSFeed;
		private Label label35;
		private GroupBox incidentGridSettingsGroup;
		private ListView incidentGridSettingsListView;
		private ColumnHeader columnHeader3;
		private Button incidentGridSettingsMoveUpButton;
		private Button incidentGridSettingsMoveDownButton;
		private GroupBox newUserIncidentsGroup;
		private CheckBox allowNewUserIncidentAddAttachmentOwn;
		private CheckBox allowNewUserIncidentViewPublicAttachmentCheckBox;
		private Label label38;
		private DataComboBox newUserIncidentViewFilterCombo;
		private HierarchyComboBox newUserIncidentViewProjectCombo;
		private HierarchyComboBox newUserIncidentAddEditProjectCombo;
		private CheckBox allowNewUserIncidentViewPublicCheckBox;
		private CheckBox allowNewUserIncidentAddCheckBox;
		private CheckBox allowNewUserIncidentEditPublicCheckBox;
		private CheckBox allowNewUserIncidentAddAttachmentPublic;
		private Label label39;
		private Label label40;
		private CheckBox allowNewUserIncidentEditOwnCheckBox;
		private CheckBox allowNewUserIncidentViewOwnCheckBox;
		private CheckBox allowNewUserIncidentViewOwnAttachmentCheckBox;
		private GroupBox anonymousIncidentsUserGroup;
		private Label label42;
		private DataComboBox anonymousIncidentViewFilterCombo;
		private HierarchyComboBox anonymousIncidentViewProjectCombo;
		private HierarchyComboBox anonymousIncidentAddEditProjectCombo;
		private CheckBox allowAnonymousIncidentViewPublicCheckBox;
		private CheckBox allowAnonymousIncidentAddCheckBox;
		private CheckBox allowAnonymousIncidentEditPublicCheckBox;
		private CheckBox allowAnonymousIncidentAddAttachmentPublic;
		private Label label43;
		private Label label44;
		private CheckBox allowAnonymousAccessIncidentsCheckBox;
		private CheckBox allowAnonymousIncidentViewPublicAttachmentCheckBox;
		private GroupBox defectSearchFieldsGroupBox;
		private GroupBox incidentSearchFieldsGroupBox;
		private GroupBox featureSearchFieldsGroupBox;
		private CheckedListBox defectSearchFieldsCheckedListBox;
		private CheckedListBox incidentSearchFieldsCheckedListBox;
		private CheckedListBox featureSearchFieldsCheckedListBox;
		private GroupBox anonymousGeneralGroupBox;
		private TextBox anonymousRowCountTextBox;
		private Label label16;
		private GroupBox newUserGeneralGroupBox;
		private TextBox newUserRowCountTextBox;
		private Label label17;
		private CheckBox allowDefectNotifyCheckBox;
		private CheckBox allowIncidentNotifyCheckBox;
		private CheckBox allowFeatureNotifyCheckBox;
		private CheckBox reuseCompanyCheckBox;
		private CheckBox allowPasteCheckBox;
		private HierarchyComboBox newUserWikiPageProjectComboBox;
		private HierarchyComboBox anonymousWikiPageProjectComboBox;
		private Label label18;
		private Label label19;
		private GroupBox newUserWikiPagesGroupBox;
		private Label label20;
		private GroupBox anonymousWikiPagesGroupBox;
		private CheckBox allowNewUserAddWikiPagesCheckBox;
		private CheckBox allowNewUserEditWikiPagesCheckBox;
		private CheckBox allowNewUserViewWikiPagesCheckBox;
		private CheckBox allowAnonymousAddWikiPagesCheckBox;
		private CheckBox allowAnonymousEditWikiPagesCheckBox;
		private CheckBox allowAnonymousViewWikiPagesCheckBox;
		private CheckBox allowNewUserAddWikiAttachmentsCheckBox;
		private CheckBox allowAnonymousAddWikiAttachmentsCheckBox;
		private AxoPlainTextBox txtEmbedWikiHeader;
		private Label lblEmbedWikiHeader;
		private Label label36;
		private HierarchyComboBox newUserWikiPageAddEditProjectComboBox;
		private Label label37;
		private HierarchyComboBox anonymousWikiPageAddEditProjectComboBox;
		private TextBox anonymousWikiPageHeightTextBox;
		private Label label32;
		private CheckBox allowTaskNotifyCheckBox;
		private TextBox taskRSSFeedCount;
		private CheckBox enableTaskRSSFeed;
		private Label label41;
		private GroupBox anonymousTasksUserGroup;
		private CheckBox allowAnonymousTaskViewPublicAttachmentCheckBox;
		private Label label60;
		private DataComboBox anonymousTaskViewFilterCombo;
		private HierarchyComboBox anonymousTaskViewProjectCombo;
		private HierarchyComboBox anonymousTaskAddEditProjectCombo;
		private CheckBox allowAnonymousTaskViewPublicCheckBox;
		private CheckBox allowAnonymousTaskAddCheckBox;
		private CheckBox allowAnonymousTaskEditPublicCheckBox;
		private CheckBox allowAnonymousTaskAddAttachmentPublic;
		private Label label61;
		private Label label62;
		private CheckBox allowAnonymousAccessTasksCheckBox;
		private GroupBox taskSearchFieldsGroupBox;
		private CheckedListBox taskSearchFieldsCheckedListBox;
		private GroupBox taskGridSettingsGroup;
		private ListView taskGridSettingsListView;
		private ColumnHeader columnHeader4;
		private Button taskGridSettingsMoveUpButton;
		private Button taskGridSettingsMoveDownButton;
		private GroupBox newUserTasksGroup;
		private CheckBox allowNewUserTaskAddAttachmentOwn;
		private CheckBox allowNewUserTaskViewPublicAttachmentCheckBox;
		private Label label63;
		private DataComboBox newUserTaskViewFilterCombo;
		private HierarchyComboBox newUserTaskViewProjectCombo;
		private HierarchyComboBox newUserTaskAddEditProjectCombo;
		private CheckBox allowNewUserTaskViewPublicCheckBox;
		private CheckBox allowNewUserTaskAddCheckBox;
		private CheckBox allowNewUserTaskEditPublicCheckBox;
		private CheckBox allowNewUserTaskAddAttachmentPublic;
		private Label label64;
		private Label label65;
		private CheckBox allowNewUserTaskEditOwnCheckBox;
		private CheckBox allowNewUserTaskViewOwnCheckBox;
		private CheckBox newUserTasksIncludeCompanyTasksCheckBox;
		private CheckBox allowNewUserTaskViewOwnAttachmentCheckBox;
		private AxoPlainTextBox txtEmbedTaskHeader;
		private Label lblEmbedTaskHeader;
		private GroupBox commentSettingsGroupBox;
		private CheckBox allowCommentsCheckBox;
		private CheckBox allowNewUserAddWikiCommentsCheckBox;
		private CheckBox allowNewUserViewWikiCommentsCheckBox;
		private CheckBox allowAnonymousAddWikiCommentsCheckBox;
		private CheckBox allowAnonymousViewWikiCommentsCheckBox;
		private CheckBox allowVotingCheckBox;
		private GroupBox rssSettingsGroupBox;
		private TextBox titleTextBox;
		private Label label66;
		/// <summary>
		/// These four labels sit with the RSS controls, one per item type.
		/// </summary>
		private Label anonymousViewRequiredDefectRSS;
		private Label anonymousViewRequiredFeatureRSS;
		private Label anonymousViewRequiredTaskRSS;
		private Label anonymousViewRequiredIncidentRSS;

		#endregion
		#region Member variables

		/// <summary>
		/// Data-layer helpers created once per form instance and kept for its lifetime; the
		/// readonly modifier only stops the references from being replaced.
		/// </summary>
		private readonly Projects _projects = new Projects();
		private readonly Filters _filters = new Filters();
		private readonly CustomerContacts _customerContacts = new CustomerContacts();
		private readonly Customers _customers = new Customers();
        /// <summary>
        /// Created with the form like the helpers above, so every dialog instance has its own
        /// handler.
        /// </summary>
        private readonly CustomerPortalSettingsHandler _settingsHandler = new CustomerPortalSettingsHandler();

		private CustomerContact _anonymousContact;
		private CustomerContact _newUserDefaults;
        private Customer _anonymousCustomer;
        private Customer _newUserDefaultsCustomer;

		/// <summary>
		/// Reads the "CurrentUser" slot of the current AppDomain on every access. It yields null if
		/// nothing was stored there, and the cast throws InvalidCastException if the slot holds
		/// something other than a User.
		/// </summary>
		private static User _currentUser {
			get {
				return (User) AppDomain.CurrentDomain.GetData("CurrentUser");
			}
		}

        /// <summary>
        /// Calls GlobalSettings.Get() on each access, so OnLoad's repeated reads of
        /// MainTabSettings, UseVoting and ItemTypeReplacementStrings each go through that call.
        /// </summary>
        private static GlobalSettings _gs {
            get { return GlobalSettings.Get(); }
        }

		/// <summary>
		/// The form owns these DataSets; Dispose disposes each one that is non-null and clears the
		/// field.
		/// </summary>
		private DataSet _dsProjects;
		private DataSet _defectFilters;
		private DataSet _featureFilters;
		private DataSet _taskFilters;
		private DataSet _incidentFilters;
		/// <summary>
		/// Raw header image bytes kept alongside leftHeaderPictureBox and rightHeaderPictureBox.
		/// </summary>
		private byte[] _leftHeaderImage;
		private byte[] _rightHeaderImage;
		/// <summary>
		/// Starts false for each new form instance.
		/// </summary>
		private bool _isDirty;

		#endregion
        #region Initialization / Destruction
        /* Constructor */

        public ManageCustomerPortalSettingsForm() {
            // Creates and lays out all controls; nothing here reads settings, so the data work
            // waits for OnLoad.
            InitializeComponent();
		}

		/// <summary>
		/// Null unless the designer code assigns it, which is why Dispose checks it before
		/// disposing.
		/// </summary>
		private Container components = null;

		/* Dispose */

		protected override void Dispose(bool disposing) {
			// Managed objects are released only when disposing is true, meaning the call came from
			// Dispose() rather than a finalizer.
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}

				// Each DataSet is disposed and set to null, so a second Dispose call finds null
				// and skips it instead of disposing twice.
				if(_dsProjects != null) {
					_dsProjects.Dispose();
					_dsProjects = null;
				}
				if(_defectFilters != null) {
					_defectFilters.Dispose();
					_defectFilters = null;
				}
				if(_featureFilters != null) {
					_featureFilters.Dispose();
					_featureFilters = null;
				}
				if(_taskFilters != null) {
					_taskFilters.Dispose();
					_taskFilters = null;
				}
				if(_incidentFilters != null) {
					_incidentFilters.Dispose();
					_incidentFilters = null;
				}
			}
			// The base Form dispose runs after the form's own resources are released, whether or
			// not disposing is true.
			base.Dispose(disposing);
		}

		#endregion
		#region OnLoad [Form Event]

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// Skipping setup in the designer keeps design-time rendering from touching global
			// settings or the database. With a null resource manager the form keeps its designer
			// defaults and no change handlers are hooked.
			if (DesignMode || _rm == null) {
				return;
			}

			// The size is fixed before centring, because CenterToParent places the form from its
			// current Size; centring first would position a larger window.
			Size = MinimumSize;
			StartPosition = FormStartPosition.CenterParent;
			CenterToParent();

			// taking out the sizable border
			FormBorderStyle = FormBorderStyle.Fixed3D;

			// A chained assignment, so the label and its text box always share one visibility
			// value taken from the main tab setting.
			lblEmbedDefectHeader.Visible = txtEmbedDefectHeader.Visible = _gs.MainTabSettings.ShowDefectsTab;
			lblEmbedFeatureHeader.Visible = txtEmbedFeatureHeader.Visible = _gs.MainTabSettings.ShowFeaturesTab;
			lblEmbedTaskHeader.Visible = txtEmbedTaskHeader.Visible = _gs.MainTabSettings.ShowTasksTab;
			lblEmbedIncidentHeader.Visible = txtEmbedIncidentHeader.Visible = _gs.MainTabSettings.ShowIncidentsTab;
			// The wiki embed header follows ShowProjectsTab; there is no separate wiki tab flag
			// used here.
			lblEmbedWikiHeader.Visible = txtEmbedWikiHeader.Visible = _gs.MainTabSettings.ShowProjectsTab;

			// When UseVoting is off, the voting checkbox is hidden but still keeps whatever value
			// it is given.
			allowVotingCheckBox.Visible = _gs.UseVoting;

			// These handlers are called directly with this and EventArgs.Empty, so each runs once
			// against the designer-default checkbox states before any stored settings are loaded.
			// Their ordering among themselves is kept as written.
			allowAnonymousAccessDefectsCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousAccessFeaturesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousAccessTasksCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousAccessIncidentsCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousDefectViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousFeatureViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousTaskViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousIncidentViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			// Set after the anonymous access and view handlers above, so these four add/edit
			// project combos start disabled whatever those handlers did to them.
			anonymousDefectAddEditProjectCombo.Enabled = false;
			anonymousFeatureAddEditProjectCombo.Enabled = false;
			anonymousTaskAddEditProjectCombo.Enabled = false;
			anonymousIncidentAddEditProjectCombo.Enabled = false;
			// The wiki and comment handlers follow the same pattern, first for anonymous access
			// and then for new-user defaults.
			allowAnonymousViewWikiPagesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousAddWikiPagesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousEditWikiPagesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowAnonymousViewWikiCommentsCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserDefectViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserFeatureViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserTaskViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserIncidentViewPublicCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserDefectViewOwnCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserFeatureViewOwnCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserTaskViewOwnCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserIncidentViewOwnCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserDefectAddCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserFeatureAddCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserTaskAddCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserIncidentAddCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserViewWikiPagesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserAddWikiPagesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserEditWikiPagesCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowNewUserViewWikiCommentsCheckBox_CheckedChanged(this, EventArgs.Empty);
			allowCommentsCheckBox_CheckedChanged(this, EventArgs.Empty);
			enableExternalAuthCheckBox_CheckedChanged(this, EventArgs.Empty);
			embedCustomerPortalCheckBox_CheckedChanged(this, EventArgs.Empty);

			// The order matters. Localize needs the controls built, GetSettings and
			// GetCustomerInfo run before PopulateForm fills the controls, and the change hooks
			// come last. Because of that, filling the controls from stored values does not raise
			// settings_Changed.
			BuildOptionsMenu();
			Localize();
			GetSettings();
			GetCustomerInfo();
			PopulateForm();
			// Hooked only after PopulateForm, so only edits made after loading reach
			// settings_Changed.
			UIUtils.HookChangeEvent(this, settings_Changed);
			// Attached explicitly for the four grid-settings list views, so selecting a row in any
			// of them also raises settings_Changed.
			defectGridSettingsListView.SelectedIndexChanged += settings_Changed;
			featureGridSettingsListView.SelectedIndexChanged += settings_Changed;
			taskGridSettingsListView.SelectedIndexChanged += settings_Changed;
			incidentGridSettingsListView.SelectedIndexChanged += settings_Changed;
		}

		#endregion
		#region Localize
		/// <summary>
		/// Localizes every control under the form through the "res_" resource prefix, passing the
		/// global item-type replacement strings, and then builds the image dialog filter.
		/// </summary>
		private void Localize() {
			Utils.LocalizeControls(this, _rm, "res_", _gs.ItemTypeReplacementStrings);
			// OpenFileDialog filters are pairs of description and pattern separated by "|". If the
			// two resources read "Image Files" and "All Files", the result is "Image
			// Files|*.jpg;*.jpeg;*.gif;*.png|All Files|*.*", which gives two choices. A missing
			// resource returns null, and null concatenates as an empty description.
			openFileDialog.Filter = _rm.GetString("manageCPSettings_OpenImage_Filter_ImageFiles") + "|*.jpg;*.jpeg;*.gif;*.png|" + _rm.GetString("manageCPSettings_OpenImage_Filter_AllFiles") + "|*.*";
		}
		#endregion
	}
}
