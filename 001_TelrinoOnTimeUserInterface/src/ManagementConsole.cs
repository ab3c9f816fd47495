/*
 * Shows a borderless window of image tiles, each of which opens one administration dialog. On
 * load, every tagged PictureBox gets a localized tooltip from the key Tag + "_tip" and then goes
 * through SecurityCheck. When the current user or the activation key lacks the right for a tile,
 * SecurityCheck swaps in its "_off" image and clears its Tag, and a null Tag makes the hover and
 * click handlers ignore the tile. A click passes the Tag to ManagementAction, which calls one of
 * the public static Manage methods; callers outside the window can use these too, and most of them
 * raise the static ManagementActionSuccess event after their dialog closes. The user's startup and
 * tooltip choices are written back and saved when the window closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTimeWinControls;
using Telrino.Common.Utilities;
using System.Resources;

namespace Telrino.OnTime.UserInterface
{
	public sealed class ManagementConsole : Form
	{
		/// <summary>
		/// Carried in ManagementConsoleEventArgs to tell subscribers which action finished;
		/// ManageResponseTemplates has no member here and raises no event.
		/// </summary>
		public enum ManagementActions
		{
			ManageSecurityRoles,
			ManageUsers,
			ManagePortalSettings,
			ManageCustomers,
			ManageReleaseTypes,
			ManageListTypes,
			ManageCustomFields,
			ManageFieldTemplates,
			ManageWorkflow,
			ManagePickLists,
			ManageRelatedItemTypes,
			ManageEmailNotifications,
			ManageEmailAccounts,
			ManageEmailTemplates,
			ManageSystemOptions,
			ArchiveData,
			ImportData
		}

		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;


		/// <summary>
		/// One shared modeless customers window for the whole process, kept static so a second
		/// console or an outside caller reuses it; the Closed handler set in ManageCustomers resets
		/// it to null.
		/// </summary>
		private static ManageCustomersForm _manageCustomersForm = null;


		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		/// <summary>
		/// Set by the constructor; SecurityCheck reads it for the portal tile, and the email
		/// dialogs receive it as an argument.
		/// </summary>
		private ActivationKey _ak;

		private IContainer components;
		private PictureBox mc1ArrowPictureBox;
		private PictureBox mc1SecurityRolesPictureBox;
		private PictureBox mc1UsersPictureBox;
		private PictureBox closePictureBox;
		private PictureBox mc2ArrowPictureBox;
		private PictureBox mc2PortalSettingsPictureBox;
		private PictureBox mc2CustomersPictureBox;
		private PictureBox mc4EmailNotificationsPictureBox;
		private PictureBox mc4EmailAccountsPictureBox;
		private PictureBox mc4EmailTemplatesPictureBox;
		private PictureBox mc5SystemOptionsPictureBox;
		private PictureBox mc5ArchiveDataPictureBox;
		private PictureBox mc5ImportDataPictureBox;
		private PictureBox mc3ListTypesPictureBox;
		private PictureBox mc3WorkflowPictureBox;
		private PictureBox mc3CustomFieldsPictureBox;
		private PictureBox mc3FieldTemplatesPictureBox;
		private PictureBox mc3PickListsPictureBox;
		private PictureBox mc3RelatedItemTypesPictureBox;
		private PictureBox mc3Arrow1PictureBox;
		private PictureBox mc3Arrow3PictureBox;
		private PictureBox mc3Arrow2PictureBox;
		private PictureBox mc3Arrow4PictureBox;
		private ToolTip toolTip;
		private CheckBox dontShowOnStartupCheckBox;
		private CheckBox hideToolTipsCheckBox;
		private PictureBox mc3ReleaseTypesPictureBox;

		/// <summary>
		/// Read from the AppDomain slot on every access, so it reflects whatever the host has
		/// stored there at that moment; of the members here, only ArchiveData checks it for null.
		/// </summary>
		private static User _currentUser
		{
			get { return (User)AppDomain.CurrentDomain.GetData("CurrentUser"); }
		}

		/// <summary>
		/// Read from the AppDomain slot on every access; only ManageUsers uses it.
		/// </summary>
		private static AppSettings _settings
		{
			get { return (AppSettings)AppDomain.CurrentDomain.GetData("AppSettings"); }
		}

		private static ResourceManager _rm
		{
			get { return Utils.GetResourceManager(); }
		}

		private static ResourceManager _rmImages
		{
			get { return Utils.GetImagesResourceManager(); }
		}

		#region Ctor and Init
		public ManagementConsole(ActivationKey ak)
		{
			_ak = ak;
			InitializeComponent();
		}
		#endregion

		#region Override methods
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			Utils.LocalizeControls(this, _rm, "res_");
			Utils.LocalizeControlsImages(this, _rmImages);

			// Only direct children of the form are visited, and every tile is one; untagged
			// controls such as the two check boxes are skipped. Arrow tags have no case in
			// SecurityCheck, so arrows are never changed there.
			foreach (Control c in Controls)
			{
				if (c.Tag != null)
				{
					if (c is PictureBox)
					{
						PictureBox pb = (PictureBox) c;
						// For example, the tag "mc_1_button_users" looks up
						// "mc_1_button_users_tip"; a missing or empty string leaves the tile
						// without a tooltip.
						string tooltip = _rm.GetString(pb.Tag + "_tip");
						if (!string.IsNullOrEmpty(tooltip))
						{
							toolTip.SetToolTip(pb, tooltip);
						}
						// Runs after the tooltip lookup because it may set the Tag to null, so
						// tiles that end up disabled still keep their tooltip.
						SecurityCheck(pb);
					}
				}
			}
			// The check box shows the inverse of the stored flag; OnClosed inverts it again when
			// saving.
			dontShowOnStartupCheckBox.Checked = !_currentUser.Settings.ShowManagementConsoleOnStartup;
			// The presence of "managementconsole" in FormsNotShowingHelp means tooltips are
			// hidden. Setting Checked fires CheckedChanged, and the next line sets Active directly
			// as well.
			hideToolTipsCheckBox.Checked = _currentUser.Settings.FormsNotShowingHelp.Contains("managementconsole");
			toolTip.Active = !hideToolTipsCheckBox.Checked;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Every PictureBox is created hidden and the form starts at Opacity 0. The tiles
			// appear only once the form is shown, and the form becomes opaque last, after the
			// close button is placed.
			foreach (Control c in Controls)
			{
				if (c is PictureBox)
				{
					c.Visible = true;
				}
			}
			// Places the close button 20 pixels from the right edge using its actual image width;
			// for a width of 800 and a 61-pixel image, Left becomes 719.
			closePictureBox.Left = Width - closePictureBox.Width - 20;

			Opacity = 100;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so Escape reaches the form even while a
			// check box has focus.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
			else
			{
				base.OnKeyDown(e);
			}
		}

		// Mono disables the console while a screen it opened is shown; with no window manager
		// nothing gives it the keys (Escape) back when that screen closes.
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Refocuses only when the form has just been re-enabled, is visible, remembers an
			// active control and has lost focus, so an ordinary enable does not steal focus.
			if (Enabled && Visible && ActiveControl != null && !ContainsFocus)
			{
				ActiveControl.Focus();
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Runs on every close, and UpdateUserSettings saves the user's settings even when
			// nothing changed.
			_currentUser.Settings.ShowManagementConsoleOnStartup = !dontShowOnStartupCheckBox.Checked;
			// The Contains check before Add keeps at most one "managementconsole" entry, and
			// unchecking removes it.
			if (!hideToolTipsCheckBox.Checked)
			{
				_currentUser.Settings.FormsNotShowingHelp.Remove("managementconsole");
			}
			else if (!_currentUser.Settings.FormsNotShowingHelp.Contains("managementconsole"))
			{
				_currentUser.Settings.FormsNotShowingHelp.Add("managementconsole");
			}
			Users users = new Users();
			users.UpdateUserSettings(_currentUser);
			base.OnClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Starts from true, so tags with no case, such as the close button and the arrows, stay
		/// enabled. A refused tile gets the image key Tag + "_off", a null Tag and the No cursor;
		/// after that, the hover and click handlers return early for it.
		/// </summary>
		private void SecurityCheck(PictureBox pb)
		{
			bool hasSecurity = true;
			switch (pb.Tag.ToString())
			{
				case "mc_1_button_security_roles":
					hasSecurity = _currentUser.Permissions.IsAdmin();
					break;
				case "mc_1_button_users":
					hasSecurity = _currentUser.Permissions.HasManageUsersAccess();
					break;
				case "mc_2_button_portal_settings":
					// The portal tile needs a license other than the demo type, a customer portal
					// and at least one portal user before the EditOrgSettings permission is even
					// consulted; otherwise the tile is disabled.
					if ((_ak.ActivationKeyLicenseType != ActivationKey.LicenseType.AS6DemoVersion) &&
						_ak.HasCustomerPortal && _ak.CustomerPortalUsers > 0)
					{
						hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditOrgSettings);
					}
					else
					{
						hasSecurity = false;
					}
					break;
				case "mc_2_button_customers":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditCustomers);
					break;
				case "mc_3_button_list_types":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditLookupValues);
					break;
				case "mc_3_button_custom_fields":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditCustomFields);
					break;
				case "mc_3_button_field_templates":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditFieldTemplates);
					break;
				case "mc_3_button_workflow":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditWorkflow);
					break;
				case "mc_3_button_pick_lists":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditPicklists);
					break;
				case "mc_3_button_related_item_types":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditLookupValues);
					break;
				case "mc_3_button_release_types":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditVersions);
					break;
				case "mc_4_button_email_notifications":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditEmailTempaltes);
					break;
				case "mc_4_button_email_accounts":
					hasSecurity = _currentUser.Permissions.IsAdmin();
					break;
				case "mc_4_button_email_templates":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.EditEmailTempaltes);
					break;
				case "mc_5_button_system_options":
					hasSecurity = _currentUser.Permissions.IsAdmin();
					break;
				case "mc_5_button_archive_data":
					hasSecurity = _currentUser.Permissions.HasProjectFeatureAccess(ProjectPermissions.AllProjects,
					                                                               SecuredProjectFeatures.ArchiveData);
					break;
				case "mc_5_button_import_data":
					hasSecurity = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.Import);
					break;
			}
			if (!hasSecurity)
			{
				SetImage(pb, pb.Tag + "_off");
				pb.Tag = null;
				pb.Cursor = Cursors.No;
			}
		}

		/// <summary>
		/// ResourceManager.GetObject returns null for a missing key, and in that case the current
		/// image is left as it is.
		/// </summary>
		private void SetImage(PictureBox pb, string resource)
		{
			object o = _rmImages.GetObject(resource);
			if (o != null)
			{
				pb.Image = (Bitmap)o;
			}
		}

		/// <summary>
		/// The tag strings must match those in SecurityCheck and in InitializeComponent. Some
		/// actions use fixed arguments: custom fields opens on the Incident tab, workflow on Defect
		/// and import with the Default template. Unknown tags do nothing, and the returned booleans
		/// are discarded.
		/// </summary>
		private void ManagementAction(string tag)
		{
			switch (tag)
			{
				case "mc_1_button_security_roles":
					ManageSecurityRoles();
					break;
				case "mc_1_button_users":
					ManageUsers();
					break;
				case "mc_2_button_portal_settings":
					ManagePortalSettings();
					break;
				case "mc_2_button_customers":
					ManageCustomers();
					break;
				case "mc_3_button_list_types":
					ManageListTypes();
					break;
				case "mc_3_button_custom_fields":
					ManageCustomFields(CustomRecordTypes.Incident);
					break;
				case "mc_3_button_field_templates":
					ManageFieldTemplates();
					break;
				case "mc_3_button_workflow":
					ManageWorkflow(ItemTypes.Defect);
					break;
				case "mc_3_button_pick_lists":
					ManagePickLists();
					break;
				case "mc_3_button_related_item_types":
					ManageItemRelationTypes();
					break;
				case "mc_3_button_release_types":
					ManageReleaseTypes();
					break;
				case "mc_4_button_email_notifications":
					ManageEmailNotifications(_ak);
					break;
				case "mc_4_button_email_accounts":
					ManageEmailAccounts(_ak);
					break;
				case "mc_4_button_email_templates":
					ManageEmailTemplates(_ak);
					break;
				case "mc_5_button_system_options":
					ManageSystemOptions();
					break;
				case "mc_5_button_archive_data":
					ArchiveData();
					break;
				case "mc_5_button_import_data":
					Import(TemplateTypes.Default);
					break;
				default:
					break;
			}
		}

		#region Events
		/// <summary>
		/// Releasing the mouse capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows
		/// treat the press as a title-bar drag. This lets the borderless form be moved. Where
		/// user32 is missing (Mono off Windows) the press does not drag.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				try
				{
					ReleaseCapture();
					SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
				}
				catch (DllNotFoundException)
				{
				}
				catch (EntryPointNotFoundException)
				{
				}
			}
			base.OnMouseDown(e);
		}

		private void closePictureBox_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// AutoSize resizes the box to the "_on" image; BringToFront keeps it drawn above any
		/// neighbour it then overlaps.
		/// </summary>
		private void pictureBox_MouseEnter(object sender, EventArgs e)
		{
			PictureBox pb = (PictureBox) sender;
			if (pb == null || pb.Tag == null || !pb.Enabled)
			{
				return;
			}
			SetImage(pb, pb.Tag.ToString() + "_on");
			pb.BringToFront();
		}

		private void pictureBox_MouseLeave(object sender, EventArgs e)
		{
			PictureBox pb = (PictureBox) sender;
			if (pb == null || pb.Tag == null || !pb.Enabled)
			{
				return;
			}
			// Restores the base image named by the Tag itself.
			SetImage(pb, pb.Tag.ToString());
		}

		private void pictureBox_Click(object sender, EventArgs e)
		{
			PictureBox pb = (PictureBox) sender;
			// A null Tag here means SecurityCheck refused the tile, so clicking it does nothing.
			if (pb == null || pb.Tag == null || !pb.Enabled)
			{
				return;
			}
			ManagementAction(pb.Tag.ToString());
		}

		private void hideToolTipsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			toolTip.Active = !hideToolTipsCheckBox.Checked;
		}
		#endregion

		/// <summary>
		/// Static, so handlers stay attached across console instances; the sender passed is
		/// typeof(ManagementConsole), not a form instance.
		/// </summary>
		public static event EventHandler<ManagementConsoleEventArgs> ManagementActionSuccess;

		private static void OnManagementActionSuccess(ManagementActions ma)
		{
			OnManagementActionSuccess(ma, null);
		}

		/// <summary>
		/// Results are null for most actions. System options passes LabelsChanged and
		/// HtmlEditorChanged, and import passes four flags in the order defects, features, tasks,
		/// incidents.
		/// </summary>
		private static void OnManagementActionSuccess(ManagementActions ma, bool[] results)
		{
			// Copying to a local means that a handler removed between the null check and the call
			// cannot cause a null invocation.
			EventHandler<ManagementConsoleEventArgs> temp = ManagementActionSuccess;
			if (temp != null)
			{
				temp(typeof(ManagementConsole), new ManagementConsoleEventArgs(ma, results));
			}
		}

		/// <summary>
		/// The pattern used by most of the following methods: refuse with a message and false,
		/// otherwise show a modal dialog, raise the event and return true. The event is raised
		/// however the dialog was closed.
		/// </summary>
		public static bool ManageSecurityRoles()
		{
			if (!_currentUser.Permissions.IsAdmin())
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (SecuritySettingsForm form = new SecuritySettingsForm())
			{
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageSecurityRoles);
			return true;
		}

		public static bool ManageUsers()
		{
			if (!_currentUser.Permissions.HasManageUsersAccess())
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (ManageUsersForm form = new ManageUsersForm())
			{
				form.CurrentUser = _currentUser;
				form.Settings = _settings;
				form.ProductToActivate = Telrino.Common.Utilities.ValidProducts.ASixDemoVersion;
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageUsers);
			return true;
		}

		public static bool ManagePortalSettings()
		{
			using (ManageCustomerPortalSettingsForm form = new ManageCustomerPortalSettingsForm())
			{
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManagePortalSettings);
			return true;
		}

		/// <summary>
		/// Modeless: if the shared window still exists and is not being disposed, it is brought
		/// forward and false is returned; otherwise a new one is shown and true is returned. No
		/// success event is raised here.
		/// </summary>
		public static bool ManageCustomers()
		{
			if (_manageCustomersForm != null && _manageCustomersForm.Created && !_manageCustomersForm.Disposing && !_manageCustomersForm.IsDisposed)
			{
				_manageCustomersForm.BringToFront();
				return false;
			}
			else
			{
				_manageCustomersForm = new ManageCustomersForm();
				_manageCustomersForm.Closed += delegate
				{
					_manageCustomersForm = null;
				};
				_manageCustomersForm.Show();
				return true;
			}
		}

		public static bool ManageReleaseTypes()
		{
			using (ManageReleaseTypesForm form = new ManageReleaseTypesForm())
			{
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageReleaseTypes);
			return true;
		}

		public static bool ManageListTypes()
		{
			using (ManageListTypesForm form = new ManageListTypesForm())
			{
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageListTypes);
			return true;
		}

		public static bool ManagePickLists()
		{
			if (!_currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.SecuredFeatures.EditPicklists))
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (ManagePickListsForm form = new ManagePickListsForm())
			{
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManagePickLists);
			return true;
		}

		public static bool ManageCustomFields(CustomRecordTypes recordType)
		{
			if (!_currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.SecuredFeatures.EditCustomFields))
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (ManageCustomFieldsForm form = new ManageCustomFieldsForm())
			{
				form.SelectedTab = recordType;
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageCustomFields);
			return true;
		}

		public static bool ManageFieldTemplates()
		{
			using (ManageFieldTemplatesForm form = new ManageFieldTemplatesForm())
			{
				try
				{
					// If the user's selected main tab does not convert and throws
					// ArgumentException, EditingFieldType keeps the form's own default.
					form.EditingFieldType = Conversion.ToFieldRecordType(_currentUser.Settings.SelectedMainTab);
				}
				catch (ArgumentException)
				{
					//ignore
				}
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageFieldTemplates);
			return true;
		}

		public static bool ManageItemRelationTypes()
		{
			using (ManageItemRelationTypesForm form = new ManageItemRelationTypesForm())
			{
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageRelatedItemTypes);
			return true;
		}

		public static bool ManageWorkflow(ItemTypes itemType)
		{
			using (ManageWorkflowForm form = new ManageWorkflowForm())
			{
				form.ItemType = itemType;
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageWorkflow);
			return true;
		}

		public static bool ManageEmailNotifications(ActivationKey ak)
		{
			if (!_currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.SecuredFeatures.EditEmailTempaltes))
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (NotificationServicesForm form = new NotificationServicesForm())
			{
				form.ActivationKey = ak;
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageEmailNotifications);
			return true;
		}

		public static bool ManageEmailAccounts(ActivationKey ak)
		{
			if (!_currentUser.Permissions.IsAdmin())
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (EmailAccountListForm form = new EmailAccountListForm())
			{
				form.ActivationKey = ak;
				form.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageEmailAccounts);
			return true;
		}

		public static bool ManageEmailTemplates(ActivationKey ak)
		{
			if (!_currentUser.Permissions.HasFeatureAccess(Telrino.OnTime.DataLayer.SecuredFeatures.EditEmailTempaltes))
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}
			using (ManageEmailTemplatesForm templatesDialog = new ManageEmailTemplatesForm(ak))
			{
				templatesDialog.ShowDialog();
			}
			OnManagementActionSuccess(ManagementActions.ManageEmailTemplates);
			return true;
		}

		/// <summary>
		/// Has no ManagementActions member and raises no event.
		/// </summary>
		public static bool ManageResponseTemplates()
		{
			using (ManageResponseTemplatesForm templatesDialog = new ManageResponseTemplatesForm())
			{
				templatesDialog.ShowDialog();

			}
			return true;
		}

		public static bool ManageSystemOptions()
		{
			using (SystemOptionsForm form = new SystemOptionsForm())
			{
				// Any result other than OK returns false without raising the event. The event is
				// raised inside the using block, so the form's flags are read before it is
				// disposed.
				if (form.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				OnManagementActionSuccess(ManagementActions.ManageSystemOptions, new[] { form.LabelsChanged, form.HtmlEditorChanged });
			}
			return true;
		}

		public static bool ArchiveData()
		{
			// Checks archive rights for the project currently selected in the user's view, and
			// treats a missing user as refused.
			if (_currentUser == null || !_currentUser.Permissions.HasProjectFeatureAccess(
				_currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.ArchiveData))
			{
				MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
				return false;
			}

			using (ArchiveForm form = new ArchiveForm())
			{
				// Only an OK result raises the event.
				if (form.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
			}
			OnManagementActionSuccess(ManagementActions.ArchiveData);
			return true;
		}

		public static bool Import(TemplateTypes importType)
		{
			using (ImportForm form = new ImportForm())
			{
				// Converts TemplateTypes to ItemTypes by numeric value, so the two enums must line
				// up. The event is raised whatever the dialog result, inside the using block so
				// the import flags are read before disposal.
				form.ImportType = (ItemTypes)importType;
				form.ShowDialog();

				OnManagementActionSuccess(ManagementActions.ImportData,
				                          new[]
				                          {form.DefectsImported, form.FeaturesImported, form.TasksImported, form.IncidentsImported});
			}
			return true;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Every tile and arrow is created hidden, and the form is borderless, hidden from the
		/// taskbar and starts at Opacity 0; OnShown reveals them. Each Tag doubles as the image and
		/// tooltip resource key and as the switch key in SecurityCheck and ManagementAction.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ManagementConsole));
			mc1ArrowPictureBox = new PictureBox();
			mc1SecurityRolesPictureBox = new PictureBox();
			mc1UsersPictureBox = new PictureBox();
			closePictureBox = new PictureBox();
			mc2ArrowPictureBox = new PictureBox();
			mc2PortalSettingsPictureBox = new PictureBox();
			mc2CustomersPictureBox = new PictureBox();
			mc4EmailNotificationsPictureBox = new PictureBox();
			mc4EmailAccountsPictureBox = new PictureBox();
			mc4EmailTemplatesPictureBox = new PictureBox();
			mc5SystemOptionsPictureBox = new PictureBox();
			mc5ArchiveDataPictureBox = new PictureBox();
			mc5ImportDataPictureBox = new PictureBox();
			mc3ListTypesPictureBox = new PictureBox();
			mc3WorkflowPictureBox = new PictureBox();
			mc3CustomFieldsPictureBox = new PictureBox();
			mc3FieldTemplatesPictureBox = new PictureBox();
			mc3PickListsPictureBox = new PictureBox();
			mc3RelatedItemTypesPictureBox = new PictureBox();
			mc3Arrow1PictureBox = new PictureBox();
			mc3Arrow3PictureBox = new PictureBox();
			mc3Arrow2PictureBox = new PictureBox();
			mc3Arrow4PictureBox = new PictureBox();
			toolTip = new ToolTip(components);
			dontShowOnStartupCheckBox = new CheckBox();
			hideToolTipsCheckBox = new CheckBox();
			mc3ReleaseTypesPictureBox = new PictureBox();
			((ISupportInitialize)(mc1ArrowPictureBox)).BeginInit();
			((ISupportInitialize)(mc1SecurityRolesPictureBox)).BeginInit();
			((ISupportInitialize)(mc1UsersPictureBox)).BeginInit();
			((ISupportInitialize)(closePictureBox)).BeginInit();
			((ISupportInitialize)(mc2ArrowPictureBox)).BeginInit();
			((ISupportInitialize)(mc2PortalSettingsPictureBox)).BeginInit();
			((ISupportInitialize)(mc2CustomersPictureBox)).BeginInit();
			((ISupportInitialize)(mc4EmailNotificationsPictureBox)).BeginInit();
			((ISupportInitialize)(mc4EmailAccountsPictureBox)).BeginInit();
			((ISupportInitialize)(mc4EmailTemplatesPictureBox)).BeginInit();
			((ISupportInitialize)(mc5SystemOptionsPictureBox)).BeginInit();
			((ISupportInitialize)(mc5ArchiveDataPictureBox)).BeginInit();
			((ISupportInitialize)(mc5ImportDataPictureBox)).BeginInit();
			((ISupportInitialize)(mc3ListTypesPictureBox)).BeginInit();
			((ISupportInitialize)(mc3WorkflowPictureBox)).BeginInit();
			((ISupportInitialize)(mc3CustomFieldsPictureBox)).BeginInit();
			((ISupportInitialize)(mc3FieldTemplatesPictureBox)).BeginInit();
			((ISupportInitialize)(mc3PickListsPictureBox)).BeginInit();
			((ISupportInitialize)(mc3RelatedItemTypesPictureBox)).BeginInit();
			((ISupportInitialize)(mc3Arrow1PictureBox)).BeginInit();
			((ISupportInitialize)(mc3Arrow3PictureBox)).BeginInit();
			((ISupportInitialize)(mc3Arrow2PictureBox)).BeginInit();
			((ISupportInitialize)(mc3Arrow4PictureBox)).BeginInit();
			((ISupportInitialize)(mc3ReleaseTypesPictureBox)).BeginInit();
			SuspendLayout();
			// 
			// mc1ArrowPictureBox
			// 
			mc1ArrowPictureBox.Location = new Point(194, 100);
			mc1ArrowPictureBox.Name = "mc1ArrowPictureBox";
			mc1ArrowPictureBox.Size = new Size(22, 20);
			mc1ArrowPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc1ArrowPictureBox.TabIndex = 0;
			mc1ArrowPictureBox.TabStop = false;
			mc1ArrowPictureBox.Tag = "mc_1_arrow";
			mc1ArrowPictureBox.Visible = false;
			// 
			// mc1SecurityRolesPictureBox
			// 
			mc1SecurityRolesPictureBox.Cursor = Cursors.Hand;
			mc1SecurityRolesPictureBox.Location = new Point(46, 74);
			mc1SecurityRolesPictureBox.Name = "mc1SecurityRolesPictureBox";
			mc1SecurityRolesPictureBox.Size = new Size(142, 70);
			mc1SecurityRolesPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc1SecurityRolesPictureBox.TabIndex = 0;
			mc1SecurityRolesPictureBox.TabStop = false;
			mc1SecurityRolesPictureBox.Tag = "mc_1_button_security_roles";
			mc1SecurityRolesPictureBox.Visible = false;
			mc1SecurityRolesPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc1SecurityRolesPictureBox.Click += new EventHandler(pictureBox_Click);
			mc1SecurityRolesPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc1UsersPictureBox
			// 
			mc1UsersPictureBox.Cursor = Cursors.Hand;
			mc1UsersPictureBox.Location = new Point(222, 74);
			mc1UsersPictureBox.Name = "mc1UsersPictureBox";
			mc1UsersPictureBox.Size = new Size(142, 70);
			mc1UsersPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc1UsersPictureBox.TabIndex = 0;
			mc1UsersPictureBox.TabStop = false;
			mc1UsersPictureBox.Tag = "mc_1_button_users";
			mc1UsersPictureBox.Visible = false;
			mc1UsersPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc1UsersPictureBox.Click += new EventHandler(pictureBox_Click);
			mc1UsersPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// closePictureBox
			// 
			closePictureBox.BackColor = Color.Transparent;
			closePictureBox.Location = new Point(718, 18);
			closePictureBox.Name = "closePictureBox";
			closePictureBox.Size = new Size(61, 21);
			closePictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			closePictureBox.TabIndex = 0;
			closePictureBox.TabStop = false;
			closePictureBox.Tag = "mc_0_button_close";
			closePictureBox.Visible = false;
			closePictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			closePictureBox.Click += new EventHandler(closePictureBox_Click);
			closePictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc2ArrowPictureBox
			// 
			mc2ArrowPictureBox.Location = new Point(581, 100);
			mc2ArrowPictureBox.Name = "mc2ArrowPictureBox";
			mc2ArrowPictureBox.Size = new Size(21, 20);
			mc2ArrowPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc2ArrowPictureBox.TabIndex = 0;
			mc2ArrowPictureBox.TabStop = false;
			mc2ArrowPictureBox.Tag = "mc_2_arrow";
			mc2ArrowPictureBox.Visible = false;
			// 
			// mc2PortalSettingsPictureBox
			// 
			mc2PortalSettingsPictureBox.Cursor = Cursors.Hand;
			mc2PortalSettingsPictureBox.Location = new Point(433, 74);
			mc2PortalSettingsPictureBox.Name = "mc2PortalSettingsPictureBox";
			mc2PortalSettingsPictureBox.Size = new Size(142, 70);
			mc2PortalSettingsPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc2PortalSettingsPictureBox.TabIndex = 0;
			mc2PortalSettingsPictureBox.TabStop = false;
			mc2PortalSettingsPictureBox.Tag = "mc_2_button_portal_settings";
			mc2PortalSettingsPictureBox.Visible = false;
			mc2PortalSettingsPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc2PortalSettingsPictureBox.Click += new EventHandler(pictureBox_Click);
			mc2PortalSettingsPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc2CustomersPictureBox
			// 
			mc2CustomersPictureBox.Cursor = Cursors.Hand;
			mc2CustomersPictureBox.Location = new Point(609, 74);
			mc2CustomersPictureBox.Name = "mc2CustomersPictureBox";
			mc2CustomersPictureBox.Size = new Size(142, 70);
			mc2CustomersPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc2CustomersPictureBox.TabIndex = 0;
			mc2CustomersPictureBox.TabStop = false;
			mc2CustomersPictureBox.Tag = "mc_2_button_customers";
			mc2CustomersPictureBox.Visible = false;
			mc2CustomersPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc2CustomersPictureBox.Click += new EventHandler(pictureBox_Click);
			mc2CustomersPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc4EmailNotificationsPictureBox
			// 
			mc4EmailNotificationsPictureBox.Cursor = Cursors.Hand;
			mc4EmailNotificationsPictureBox.Location = new Point(153, 399);
			mc4EmailNotificationsPictureBox.Name = "mc4EmailNotificationsPictureBox";
			mc4EmailNotificationsPictureBox.Size = new Size(142, 70);
			mc4EmailNotificationsPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc4EmailNotificationsPictureBox.TabIndex = 0;
			mc4EmailNotificationsPictureBox.TabStop = false;
			mc4EmailNotificationsPictureBox.Tag = "mc_4_button_email_notifications";
			mc4EmailNotificationsPictureBox.Visible = false;
			mc4EmailNotificationsPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc4EmailNotificationsPictureBox.Click += new EventHandler(pictureBox_Click);
			mc4EmailNotificationsPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc4EmailAccountsPictureBox
			// 
			mc4EmailAccountsPictureBox.Cursor = Cursors.Hand;
			mc4EmailAccountsPictureBox.Location = new Point(329, 399);
			mc4EmailAccountsPictureBox.Name = "mc4EmailAccountsPictureBox";
			mc4EmailAccountsPictureBox.Size = new Size(142, 70);
			mc4EmailAccountsPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc4EmailAccountsPictureBox.TabIndex = 0;
			mc4EmailAccountsPictureBox.TabStop = false;
			mc4EmailAccountsPictureBox.Tag = "mc_4_button_email_accounts";
			mc4EmailAccountsPictureBox.Visible = false;
			mc4EmailAccountsPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc4EmailAccountsPictureBox.Click += new EventHandler(pictureBox_Click);
			mc4EmailAccountsPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc4EmailTemplatesPictureBox
			// 
			mc4EmailTemplatesPictureBox.Cursor = Cursors.Hand;
			mc4EmailTemplatesPictureBox.Location = new Point(505, 399);
			mc4EmailTemplatesPictureBox.Name = "mc4EmailTemplatesPictureBox";
			mc4EmailTemplatesPictureBox.Size = new Size(142, 70);
			mc4EmailTemplatesPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc4EmailTemplatesPictureBox.TabIndex = 0;
			mc4EmailTemplatesPictureBox.TabStop = false;
			mc4EmailTemplatesPictureBox.Tag = "mc_4_button_email_templates";
			mc4EmailTemplatesPictureBox.Visible = false;
			mc4EmailTemplatesPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc4EmailTemplatesPictureBox.Click += new EventHandler(pictureBox_Click);
			mc4EmailTemplatesPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc5SystemOptionsPictureBox
			// 
			mc5SystemOptionsPictureBox.Cursor = Cursors.Hand;
			mc5SystemOptionsPictureBox.Location = new Point(153, 510);
			mc5SystemOptionsPictureBox.Name = "mc5SystemOptionsPictureBox";
			mc5SystemOptionsPictureBox.Size = new Size(142, 70);
			mc5SystemOptionsPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc5SystemOptionsPictureBox.TabIndex = 0;
			mc5SystemOptionsPictureBox.TabStop = false;
			mc5SystemOptionsPictureBox.Tag = "mc_5_button_system_options";
			mc5SystemOptionsPictureBox.Visible = false;
			mc5SystemOptionsPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc5SystemOptionsPictureBox.Click += new EventHandler(pictureBox_Click);
			mc5SystemOptionsPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc5ArchiveDataPictureBox
			// 
			mc5ArchiveDataPictureBox.Cursor = Cursors.Hand;
			mc5ArchiveDataPictureBox.Location = new Point(329, 510);
			mc5ArchiveDataPictureBox.Name = "mc5ArchiveDataPictureBox";
			mc5ArchiveDataPictureBox.Size = new Size(142, 70);
			mc5ArchiveDataPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc5ArchiveDataPictureBox.TabIndex = 0;
			mc5ArchiveDataPictureBox.TabStop = false;
			mc5ArchiveDataPictureBox.Tag = "mc_5_button_archive_data";
			mc5ArchiveDataPictureBox.Visible = false;
			mc5ArchiveDataPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc5ArchiveDataPictureBox.Click += new EventHandler(pictureBox_Click);
			mc5ArchiveDataPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc5ImportDataPictureBox
			// 
			mc5ImportDataPictureBox.Cursor = Cursors.Hand;
			mc5ImportDataPictureBox.Location = new Point(505, 510);
			mc5ImportDataPictureBox.Name = "mc5ImportDataPictureBox";
			mc5ImportDataPictureBox.Size = new Size(142, 70);
			mc5ImportDataPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc5ImportDataPictureBox.TabIndex = 0;
			mc5ImportDataPictureBox.TabStop = false;
			mc5ImportDataPictureBox.Tag = "mc_5_button_import_data";
			mc5ImportDataPictureBox.Visible = false;
			mc5ImportDataPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc5ImportDataPictureBox.Click += new EventHandler(pictureBox_Click);
			mc5ImportDataPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3ListTypesPictureBox
			// 
			mc3ListTypesPictureBox.Cursor = Cursors.Hand;
			mc3ListTypesPictureBox.Location = new Point(46, 189);
			mc3ListTypesPictureBox.Name = "mc3ListTypesPictureBox";
			mc3ListTypesPictureBox.Size = new Size(142, 70);
			mc3ListTypesPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3ListTypesPictureBox.TabIndex = 0;
			mc3ListTypesPictureBox.TabStop = false;
			mc3ListTypesPictureBox.Tag = "mc_3_button_list_types";
			mc3ListTypesPictureBox.Visible = false;
			mc3ListTypesPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3ListTypesPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3ListTypesPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3WorkflowPictureBox
			// 
			mc3WorkflowPictureBox.Cursor = Cursors.Hand;
			mc3WorkflowPictureBox.Location = new Point(609, 189);
			mc3WorkflowPictureBox.Name = "mc3WorkflowPictureBox";
			mc3WorkflowPictureBox.Size = new Size(142, 70);
			mc3WorkflowPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3WorkflowPictureBox.TabIndex = 0;
			mc3WorkflowPictureBox.TabStop = false;
			mc3WorkflowPictureBox.Tag = "mc_3_button_workflow";
			mc3WorkflowPictureBox.Visible = false;
			mc3WorkflowPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3WorkflowPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3WorkflowPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3CustomFieldsPictureBox
			// 
			mc3CustomFieldsPictureBox.Cursor = Cursors.Hand;
			mc3CustomFieldsPictureBox.Location = new Point(234, 189);
			mc3CustomFieldsPictureBox.Name = "mc3CustomFieldsPictureBox";
			mc3CustomFieldsPictureBox.Size = new Size(142, 70);
			mc3CustomFieldsPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3CustomFieldsPictureBox.TabIndex = 0;
			mc3CustomFieldsPictureBox.TabStop = false;
			mc3CustomFieldsPictureBox.Tag = "mc_3_button_custom_fields";
			mc3CustomFieldsPictureBox.Visible = false;
			mc3CustomFieldsPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3CustomFieldsPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3CustomFieldsPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3FieldTemplatesPictureBox
			// 
			mc3FieldTemplatesPictureBox.Cursor = Cursors.Hand;
			mc3FieldTemplatesPictureBox.Location = new Point(421, 189);
			mc3FieldTemplatesPictureBox.Name = "mc3FieldTemplatesPictureBox";
			mc3FieldTemplatesPictureBox.Size = new Size(142, 70);
			mc3FieldTemplatesPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3FieldTemplatesPictureBox.TabIndex = 0;
			mc3FieldTemplatesPictureBox.TabStop = false;
			mc3FieldTemplatesPictureBox.Tag = "mc_3_button_field_templates";
			mc3FieldTemplatesPictureBox.Visible = false;
			mc3FieldTemplatesPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3FieldTemplatesPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3FieldTemplatesPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3PickListsPictureBox
			// 
			mc3PickListsPictureBox.Cursor = Cursors.Hand;
			mc3PickListsPictureBox.Location = new Point(153, 289);
			mc3PickListsPictureBox.Name = "mc3PickListsPictureBox";
			mc3PickListsPictureBox.Size = new Size(142, 70);
			mc3PickListsPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3PickListsPictureBox.TabIndex = 0;
			mc3PickListsPictureBox.TabStop = false;
			mc3PickListsPictureBox.Tag = "mc_3_button_pick_lists";
			mc3PickListsPictureBox.Visible = false;
			mc3PickListsPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3PickListsPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3PickListsPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3RelatedItemTypesPictureBox
			// 
			mc3RelatedItemTypesPictureBox.Cursor = Cursors.Hand;
			mc3RelatedItemTypesPictureBox.Location = new Point(329, 289);
			mc3RelatedItemTypesPictureBox.Name = "mc3RelatedItemTypesPictureBox";
			mc3RelatedItemTypesPictureBox.Size = new Size(142, 70);
			mc3RelatedItemTypesPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3RelatedItemTypesPictureBox.TabIndex = 0;
			mc3RelatedItemTypesPictureBox.TabStop = false;
			mc3RelatedItemTypesPictureBox.Tag = "mc_3_button_related_item_types";
			mc3RelatedItemTypesPictureBox.Visible = false;
			mc3RelatedItemTypesPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3RelatedItemTypesPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3RelatedItemTypesPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// mc3Arrow1PictureBox
			// 
			mc3Arrow1PictureBox.Location = new Point(200, 215);
			mc3Arrow1PictureBox.Name = "mc3Arrow1PictureBox";
			mc3Arrow1PictureBox.Size = new Size(22, 20);
			mc3Arrow1PictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3Arrow1PictureBox.TabIndex = 0;
			mc3Arrow1PictureBox.TabStop = false;
			mc3Arrow1PictureBox.Tag = "mc_3_arrow";
			mc3Arrow1PictureBox.Visible = false;
			// 
			// mc3Arrow3PictureBox
			// 
			mc3Arrow3PictureBox.Location = new Point(575, 215);
			mc3Arrow3PictureBox.Name = "mc3Arrow3PictureBox";
			mc3Arrow3PictureBox.Size = new Size(22, 20);
			mc3Arrow3PictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3Arrow3PictureBox.TabIndex = 0;
			mc3Arrow3PictureBox.TabStop = false;
			mc3Arrow3PictureBox.Tag = "mc_3_arrow";
			mc3Arrow3PictureBox.Visible = false;
			// 
			// mc3Arrow2PictureBox
			// 
			mc3Arrow2PictureBox.Location = new Point(387, 215);
			mc3Arrow2PictureBox.Name = "mc3Arrow2PictureBox";
			mc3Arrow2PictureBox.Size = new Size(22, 20);
			mc3Arrow2PictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3Arrow2PictureBox.TabIndex = 0;
			mc3Arrow2PictureBox.TabStop = false;
			mc3Arrow2PictureBox.Tag = "mc_3_arrow";
			mc3Arrow2PictureBox.Visible = false;
			// 
			// mc3Arrow4PictureBox
			// 
			mc3Arrow4PictureBox.Location = new Point(243, 263);
			mc3Arrow4PictureBox.Name = "mc3Arrow4PictureBox";
			mc3Arrow4PictureBox.Size = new Size(41, 22);
			mc3Arrow4PictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3Arrow4PictureBox.TabIndex = 0;
			mc3Arrow4PictureBox.TabStop = false;
			mc3Arrow4PictureBox.Tag = "mc_3_arrow_up_down";
			mc3Arrow4PictureBox.Visible = false;
			// 
			// toolTip
			// 
			toolTip.AutoPopDelay = 15000;
			toolTip.InitialDelay = 1000;
			toolTip.IsBalloon = true;
			toolTip.ReshowDelay = 1000;
			// Shown whether or not the window manager reports the console active (none does under Xvfb).
			toolTip.ShowAlways = true;
			// 
			// dontShowOnStartupCheckBox
			// 
			dontShowOnStartupCheckBox.BackColor = Color.Transparent;
			dontShowOnStartupCheckBox.Location = new Point(26, 590);
			dontShowOnStartupCheckBox.Name = "dontShowOnStartupCheckBox";
			dontShowOnStartupCheckBox.Size = new Size(400, 17);
			dontShowOnStartupCheckBox.TabIndex = 1;
			dontShowOnStartupCheckBox.UseVisualStyleBackColor = false;
			// 
			// hideToolTipsCheckBox
			// 
			hideToolTipsCheckBox.BackColor = Color.Transparent;
			hideToolTipsCheckBox.Location = new Point(496, 590);
			hideToolTipsCheckBox.Name = "hideToolTipsCheckBox";
			hideToolTipsCheckBox.Size = new Size(79, 17);
			hideToolTipsCheckBox.TabIndex = 1;
			hideToolTipsCheckBox.UseVisualStyleBackColor = false;
			hideToolTipsCheckBox.CheckedChanged += new EventHandler(hideToolTipsCheckBox_CheckedChanged);
			// 
			// mc3ReleaseTypesPictureBox
			// 
			mc3ReleaseTypesPictureBox.Cursor = Cursors.Hand;
			mc3ReleaseTypesPictureBox.Location = new Point(505, 289);
			mc3ReleaseTypesPictureBox.Name = "mc3ReleaseTypesPictureBox";
			mc3ReleaseTypesPictureBox.Size = new Size(142, 70);
			mc3ReleaseTypesPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			mc3ReleaseTypesPictureBox.TabIndex = 0;
			mc3ReleaseTypesPictureBox.TabStop = false;
			mc3ReleaseTypesPictureBox.Tag = "mc_3_button_release_types";
			mc3ReleaseTypesPictureBox.Visible = false;
			mc3ReleaseTypesPictureBox.MouseLeave += new EventHandler(pictureBox_MouseLeave);
			mc3ReleaseTypesPictureBox.Click += new EventHandler(pictureBox_Click);
			mc3ReleaseTypesPictureBox.MouseEnter += new EventHandler(pictureBox_MouseEnter);
			// 
			// ManagementConsole
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = SystemColors.Control;
			ClientSize = new Size(800, 620);
			Controls.Add(hideToolTipsCheckBox);
			Controls.Add(dontShowOnStartupCheckBox);
			Controls.Add(mc3WorkflowPictureBox);
			Controls.Add(mc2CustomersPictureBox);
			Controls.Add(mc3ReleaseTypesPictureBox);
			Controls.Add(mc3RelatedItemTypesPictureBox);
			Controls.Add(mc3FieldTemplatesPictureBox);
			Controls.Add(mc2PortalSettingsPictureBox);
			Controls.Add(mc5ImportDataPictureBox);
			Controls.Add(mc5ArchiveDataPictureBox);
			Controls.Add(mc4EmailTemplatesPictureBox);
			Controls.Add(mc5SystemOptionsPictureBox);
			Controls.Add(mc4EmailAccountsPictureBox);
			Controls.Add(mc3PickListsPictureBox);
			Controls.Add(mc4EmailNotificationsPictureBox);
			Controls.Add(mc3CustomFieldsPictureBox);
			Controls.Add(mc3ListTypesPictureBox);
			Controls.Add(mc1UsersPictureBox);
			Controls.Add(mc1SecurityRolesPictureBox);
			Controls.Add(mc2ArrowPictureBox);
			Controls.Add(closePictureBox);
			Controls.Add(mc3Arrow3PictureBox);
			Controls.Add(mc3Arrow2PictureBox);
			Controls.Add(mc3Arrow4PictureBox);
			Controls.Add(mc3Arrow1PictureBox);
			Controls.Add(mc1ArrowPictureBox);
			FormBorderStyle = FormBorderStyle.None;
			Icon = ((Icon)(resources.GetObject("$this.Icon")));
			KeyPreview = true;
			Name = "ManagementConsole";
			Opacity = 0;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Tag = "mc_0_main_container";
			Text = "res_main_Menu_Tools_ManagementConsole";
			((ISupportInitialize)(mc1ArrowPictureBox)).EndInit();
			((ISupportInitialize)(mc1SecurityRolesPictureBox)).EndInit();
			((ISupportInitialize)(mc1UsersPictureBox)).EndInit();
			((ISupportInitialize)(closePictureBox)).EndInit();
			((ISupportInitialize)(mc2ArrowPictureBox)).EndInit();
			((ISupportInitialize)(mc2PortalSettingsPictureBox)).EndInit();
			((ISupportInitialize)(mc2CustomersPictureBox)).EndInit();
			((ISupportInitialize)(mc4EmailNotificationsPictureBox)).EndInit();
			((ISupportInitialize)(mc4EmailAccountsPictureBox)).EndInit();
			((ISupportInitialize)(mc4EmailTemplatesPictureBox)).EndInit();
			((ISupportInitialize)(mc5SystemOptionsPictureBox)).EndInit();
			((ISupportInitialize)(mc5ArchiveDataPictureBox)).EndInit();
			((ISupportInitialize)(mc5ImportDataPictureBox)).EndInit();
			((ISupportInitialize)(mc3ListTypesPictureBox)).EndInit();
			((ISupportInitialize)(mc3WorkflowPictureBox)).EndInit();
			((ISupportInitialize)(mc3CustomFieldsPictureBox)).EndInit();
			((ISupportInitialize)(mc3FieldTemplatesPictureBox)).EndInit();
			((ISupportInitialize)(mc3PickListsPictureBox)).EndInit();
			((ISupportInitialize)(mc3RelatedItemTypesPictureBox)).EndInit();
			((ISupportInitialize)(mc3Arrow1PictureBox)).EndInit();
			((ISupportInitialize)(mc3Arrow3PictureBox)).EndInit();
			((ISupportInitialize)(mc3Arrow2PictureBox)).EndInit();
			((ISupportInitialize)(mc3Arrow4PictureBox)).EndInit();
			((ISupportInitialize)(mc3ReleaseTypesPictureBox)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
