/*
 * Lists the users with their security role and opens a nested dialog to add or edit one.
 * RefreshUsers rebuilds the list from the database after every add, edit or delete, and keeps each
 * user id in its row's Tag for the toolbar actions. AddEditUserForm lays out its fields in code,
 * checks them on OK and writes the user through Users. It sets a password only when one is typed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface {
	/// <summary>
	/// The users of the program: their name, e-mail and security role; users are added, edited
	/// (name, e-mail, role, Windows sign-in, password) and deleted here.
	/// </summary>
	public sealed class ManageUsersForm : Form {
		private readonly ResourceManager _rm = Utils.GetResourceManager();
		/// <summary>
		/// Maps role id to role name; RefreshUsers refills it each time, so the list shows the
		/// current names.
		/// </summary>
		private Dictionary<int, string> _roleNames = new Dictionary<int, string>();

		private ToolStrip toolStrip;
		private ToolStripButton addToolStripButton;
		private ToolStripButton editToolStripButton;
		private ToolStripButton deleteToolStripButton;
		private ListView usersListView;
		private ColumnHeader nameColumnHeader;
		private ColumnHeader emailColumnHeader;
		private ColumnHeader roleColumnHeader;
		private Panel buttonsPanel;
		private Button closeButton;

		public User CurrentUser { get; set; }
		public AppSettings Settings { get; set; }
		public ValidProducts ProductToActivate { get; set; }

		public ManageUsersForm() {
			InitializeComponent();
			// Runs after InitializeComponent, so the "res_" texts set there exist before they are
			// localized.
			Utils.LocalizeControls(this, _rm, "res_");
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			RefreshUsers();
		}

		/// <summary>
		/// The list (Dock Fill) is added to Controls before the toolstrip and the button panel.
		/// Docking lays out the last-added control first, so the fill control gets only the space
		/// the top and bottom bars leave.
		/// </summary>
		private void InitializeComponent() {
			this.toolStrip = new ToolStrip();
			this.addToolStripButton = new ToolStripButton();
			this.editToolStripButton = new ToolStripButton();
			this.deleteToolStripButton = new ToolStripButton();
			this.usersListView = new ListView();
			this.nameColumnHeader = new ColumnHeader();
			this.emailColumnHeader = new ColumnHeader();
			this.roleColumnHeader = new ColumnHeader();
			this.buttonsPanel = new Panel();
			this.closeButton = new Button();
			this.toolStrip.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.addToolStripButton,
				this.editToolStripButton,
				this.deleteToolStripButton});
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.Professional;
			this.toolStrip.TabIndex = 0;
			// 
			// addToolStripButton
			// 
			this.addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.addToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.add2;
			this.addToolStripButton.Name = "addToolStripButton";
			this.addToolStripButton.ToolTipText = "res_add";
			this.addToolStripButton.Click += new EventHandler(this.addToolStripButton_Click);
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Enabled = false;
			this.editToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.edit;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.ToolTipText = "res_edit";
			this.editToolStripButton.Click += new EventHandler(this.editToolStripButton_Click);
			// 
			// deleteToolStripButton
			// 
			this.deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.deleteToolStripButton.Enabled = false;
			this.deleteToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.delete2;
			this.deleteToolStripButton.Name = "deleteToolStripButton";
			this.deleteToolStripButton.ToolTipText = "res_delete";
			this.deleteToolStripButton.Click += new EventHandler(this.deleteToolStripButton_Click);
			// 
			// usersListView
			// 
			this.usersListView.Columns.AddRange(new ColumnHeader[] {
				this.nameColumnHeader,
				this.emailColumnHeader,
				this.roleColumnHeader});
			this.usersListView.Dock = DockStyle.Fill;
			this.usersListView.FullRowSelect = true;
			this.usersListView.GridLines = true;
			this.usersListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.usersListView.HideSelection = false;
			this.usersListView.MultiSelect = false;
			this.usersListView.Name = "usersListView";
			this.usersListView.TabIndex = 1;
			this.usersListView.UseCompatibleStateImageBehavior = false;
			this.usersListView.View = System.Windows.Forms.View.Details;
			this.usersListView.SelectedIndexChanged += new EventHandler(this.usersListView_SelectedIndexChanged);
			this.nameColumnHeader.Text = "res_nameColumnName";
			this.nameColumnHeader.Width = 160;
			this.emailColumnHeader.Text = "res_manageUsers_Email";
			this.emailColumnHeader.Width = 170;
			this.roleColumnHeader.Text = "res_manageUsers_SecurityRole";
			this.roleColumnHeader.Width = 120;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.closeButton);
			this.buttonsPanel.Dock = DockStyle.Bottom;
			// Sized as the form's client width, so the right-anchored Close button keeps its place.
			this.buttonsPanel.Size = new Size(482, 35);
			this.buttonsPanel.Name = "buttonsPanel";
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(383, 6);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(93, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "res_closeButton";
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// ManageUsersForm
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(482, 360);
			this.Controls.Add(this.usersListView);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.buttonsPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(300, 220);
			this.Name = "ManageUsersForm";
			this.Padding = new Padding(3);
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_manageUsers_Title";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.buttonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Roles are read before users so each user row can look up its role name. The list is
		/// cleared first and the toolbar refreshed last, since clearing drops the selection.
		/// </summary>
		private void RefreshUsers() {
			usersListView.Items.Clear();

			DataTable roles = new SecurityRoles().GetAllDataSet().Tables[0];
			_roleNames.Clear();
			foreach (DataRow row in roles.Rows) {
				_roleNames[(int)row["SecurityRoleId"]] = (string)row["RoleName"];
			}

			using (DataSet ds = new Users().GetAllDataSet()) {
				foreach (DataRow row in ds.Tables[0].Rows) {
					string roleName;
					// An unknown role id leaves roleName null, and the cell is shown empty.
					_roleNames.TryGetValue((int)row["SecurityRoleId"], out roleName);
					// The parts are joined with a space and trimmed, so a user with only a first
					// name shows "Ann" and not "Ann ".
					ListViewItem item = new ListViewItem((row["FirstName"] + " " + row["LastName"]).Trim());
					item.SubItems.Add((string)row["Email"]);
					item.SubItems.Add(roleName ?? string.Empty);
					// Edit and delete read this user id back from the selected row.
					item.Tag = (int)row["UserId"];
					usersListView.Items.Add(item);
				}
			}

			RefreshToolBar();
		}

		private void RefreshToolBar() {
			// Both actions need exactly one selected row.
			editToolStripButton.Enabled = deleteToolStripButton.Enabled = usersListView.SelectedItems.Count == 1;
		}

		private void usersListView_SelectedIndexChanged(object sender, EventArgs e) {
			RefreshToolBar();
		}

		private void addToolStripButton_Click(object sender, EventArgs e) {
			EditUser(0);
		}

		private void editToolStripButton_Click(object sender, EventArgs e) {
			if (usersListView.SelectedItems.Count == 1) {
				EditUser((int)usersListView.SelectedItems[0].Tag);
			}
		}

		/// <summary>
		/// The list reloads only when the dialog closes with OK; Cancel leaves it as it was.
		/// </summary>
		private void EditUser(int userId) {
			using (AddEditUserForm form = new AddEditUserForm(userId)) {
				if (form.ShowDialog(this) == DialogResult.OK) {
					RefreshUsers();
				}
			}
		}

		private void deleteToolStripButton_Click(object sender, EventArgs e) {
			if (usersListView.SelectedItems.Count != 1) return;

			// The confirmation names the user by the row's displayed text; any answer but Yes
			// keeps the user.
			string message = string.Format(_rm.GetString("manageUsers_DeleteConfirm"), usersListView.SelectedItems[0].Text);
			if (DialogResult.Yes != MessageBox.Show(this, message, _rm.GetString("confirmDelete"), MessageBoxButtons.YesNo)) {
				return;
			}

			new Users().Delete((int)usersListView.SelectedItems[0].Tag);
			RefreshUsers();
		}

		/// <summary>
		/// Adds (user id 0) or edits a user: first and last name, e-mail, security role, Windows
		/// sign-in, and a password to set (left empty: no password for a new user, the old one
		/// kept for an existing user).
		/// </summary>
		internal sealed class AddEditUserForm : Form {
			private readonly ResourceManager _rm = Utils.GetResourceManager();
			/// <summary>
			/// A fresh User when adding, otherwise the stored user loaded by id; OK writes the
			/// fields back into this object.
			/// </summary>
			private readonly User _user;
			private readonly TextBox firstNameTextBox = new TextBox();
			private readonly TextBox lastNameTextBox = new TextBox();
			private readonly TextBox emailTextBox = new TextBox();
			private readonly DataComboBox securityRoleComboBox = new DataComboBox();
			private readonly CheckBox windowsAuthCheckBox = new CheckBox();
			private readonly TextBox passwordTextBox = new TextBox();
			private readonly TextBox confirmPasswordTextBox = new TextBox();
			private readonly Button okButton = new Button();
			private readonly Button cancelButton = new Button();

			public AddEditUserForm(int userId) {
				_user = userId == 0 ? new User() : new Users().GetByUserId(userId, false);

				// Each field row sits 28 pixels below the last, starting at y 8. After the seven
				// rows y is 204, so the buttons go at 210 and the client height is 241.
				int y = 8;
				foreach (object[] row in new object[][] {
					new object[] { "res_manageUsers_FirstName", firstNameTextBox }, new object[] { "res_manageUsers_LastName", lastNameTextBox },
					new object[] { "res_manageUsers_EmailLabel", emailTextBox }, new object[] { "res_manageUsers_SecurityRoleLabel", securityRoleComboBox },
					new object[] { null, windowsAuthCheckBox },
					new object[] { "res_changePassword_NewPassword", passwordTextBox }, new object[] { "res_changePassword_ConfirmPassword", confirmPasswordTextBox } }) {
					// The check box row has no label but still uses the control column.
					if (row[0] != null) {
						Label label = new Label();
						label.Text = (string)row[0];
						label.SetBounds(8, y + 3, 120, 18);
						Controls.Add(label);
					}
					Control control = (Control)row[1];
					control.SetBounds(132, y, 216, 20);
					Controls.Add(control);
					y += 28;
				}
				passwordTextBox.UseSystemPasswordChar = confirmPasswordTextBox.UseSystemPasswordChar = true;
				windowsAuthCheckBox.Text = "res_manageUsers_UseWindowsAuth";
				// The handler is attached before Checked is set from the user, so a Windows
				// sign-in user opens with the password boxes disabled.
				windowsAuthCheckBox.CheckedChanged += delegate { passwordTextBox.Enabled = confirmPasswordTextBox.Enabled = !windowsAuthCheckBox.Checked; };

				securityRoleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				securityRoleComboBox.DataTableSource = new SecurityRoles().GetAllDataSet().Tables[0];
				securityRoleComboBox.DataIdField = "SecurityRoleId";
				securityRoleComboBox.DataTextField = "RoleName";
				securityRoleComboBox.RefreshDataComboBox();

				firstNameTextBox.Text = _user.FirstName;
				lastNameTextBox.Text = _user.LastName;
				emailTextBox.Text = _user.Email;
				windowsAuthCheckBox.Checked = _user.UseWindowsAuth;
				// A new user starts with the first role in the list, or with none when the list is
				// empty.
				if (userId == 0) {
					securityRoleComboBox.SelectedIndex = securityRoleComboBox.Items.Count > 0 ? 0 : -1;
				} else {
					securityRoleComboBox.SelectItemByValue(_user.SecurityRoleId);
				}

				okButton.Text = "res_ok_Button";
				okButton.SetBounds(192, y + 6, 75, 23);
				okButton.Click += new EventHandler(okButton_Click);
				cancelButton.Text = "res_cancel_Button";
				cancelButton.SetBounds(273, y + 6, 75, 23);
				cancelButton.DialogResult = DialogResult.Cancel;
				Controls.Add(okButton);
				Controls.Add(cancelButton);
				AcceptButton = okButton;
				CancelButton = cancelButton;
				Text = userId == 0 ? "res_manageUsers_AddTitle" : "res_manageUsers_EditTitle";
				ClientSize = new Size(356, y + 37);
				FormBorderStyle = FormBorderStyle.FixedDialog;
				MaximizeBox = false;
				MinimizeBox = false;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
				// Runs last, so every "res_" text set above, including the title and the check
				// box, is localized.
				Utils.LocalizeControls(this, _rm, "res_");
			}

			/// <summary>
			/// Saves the user and closes; the dialog stays open while the name or the role is
			/// missing or the two passwords differ.
			/// </summary>
			private void okButton_Click(object sender, EventArgs e) {
				// A first or a last name is enough; a value of -1 from the combo means no role is
				// chosen.
				if ((firstNameTextBox.Text + lastNameTextBox.Text).Trim().Length == 0 || securityRoleComboBox.GetSelectedItemValue() == -1) {
					MessageBox.Show(this, _rm.GetString("manageUsers_Error_Required"), _rm.GetString("error_Header"));
					return;
				}
				// Passwords are compared only without Windows sign-in, the only case in which the
				// boxes are enabled.
				if (!windowsAuthCheckBox.Checked && passwordTextBox.Text != confirmPasswordTextBox.Text) {
					MessageBox.Show(this, _rm.GetString("changePassword_Mismatch"), _rm.GetString("error_Header"));
					return;
				}

				_user.FirstName = firstNameTextBox.Text.Trim();
				_user.LastName = lastNameTextBox.Text.Trim();
				_user.Email = emailTextBox.Text.Trim();
				_user.SecurityRoleId = securityRoleComboBox.GetSelectedItemValue();
				_user.UseWindowsAuth = windowsAuthCheckBox.Checked;

				Users users = new Users();
				// UserId 0 marks a user not yet stored, so it is added; any other id is updated.
				if (_user.UserId == 0) {
					users.AddUser(_user);
				} else {
					users.UpdateUserDetails(_user);
				}
				// The password is set in its own call after the save. An empty box, or Windows
				// sign-in, leaves the stored password alone.
				if (!_user.UseWindowsAuth && passwordTextBox.Text.Length > 0) {
					users.SetPassword(_user.UserId, passwordTextBox.Text);
				}
				DialogResult = DialogResult.OK;
			}
		}
	}
}
