/*
 * Two dialogs work on e-mail accounts through the EmailAccounts data class. The list form rebuilds
 * its ListView from GetAllDataSet on load and after every change, storing each account id in the
 * item's Tag. Add and edit open AddEditEmailAccountForm and afterwards reselect the saved account
 * by id. Delete confirms, deletes by id and reloads with nothing selected. The edit form loads an
 * account by id or starts a new one on port 110, and on Save it checks the fields, chooses a port
 * and saves.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The incoming e-mail accounts: the mailboxes the server side fetches mail from. Accounts are
	/// added and edited in AddEditEmailAccountForm and deleted after confirmation; the list is
	/// read again from the database after each change.
	/// </summary>
	public sealed class EmailAccountListForm : BaseForm
	{
		private ToolStrip toolStrip;
		private ToolStripButton addToolStripButton;
		private ToolStripButton editToolStripButton;
		private ToolStripButton deleteToolStripButton;
		private ListView listView;
		private ColumnHeader emailAddressColumnHeader;
		private ColumnHeader serverColumnHeader;
		private ColumnHeader portColumnHeader;
		private ColumnHeader userNameColumnHeader;
		private Panel panel1;
		private Button closeButton;

		/// <summary>
		/// One instance serves both the reads and the deletes.
		/// </summary>
		private readonly EmailAccounts _emailAccounts = new EmailAccounts();

		public EmailAccountListForm()
		{
			InitializeComponent();
		}

		public ActivationKey ActivationKey { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RefreshListView(0);
		}

		/// <summary>
		/// Rebuilds the list and selects the account whose id is selectedId (none for 0).
		/// </summary>
		private void RefreshListView(int selectedId)
		{
			// The list is emptied and refilled from a fresh DataSet, so whatever the edit dialog
			// saved shows up.
			listView.Items.Clear();
			using(DataSet ds = _emailAccounts.GetAllDataSet())
			{
				foreach(DataRow dr in ds.Tables[0].Rows)
				{
					ListViewItem lvi = new ListViewItem(new string[] { dr["EmailAddress"].ToString(), dr["Server"].ToString(), dr["Port"].ToString(), dr["UserName"].ToString() });
					// The id is boxed as an int; edit and delete cast it back.
					lvi.Tag = (int)dr["EmailAccountId"];
					// Selecting by id rather than by position keeps the added or edited account
					// selected after the rebuild.
					lvi.Selected = (int)lvi.Tag == selectedId;
					listView.Items.Add(lvi);
				}
			}
			// The list scrolls so that the reselected account is on screen.
			if(listView.SelectedIndices.Count > 0)
				listView.EnsureVisible(listView.SelectedIndices[0]);
			// The rebuild changes the selection, so the button states are recomputed.
			RefreshButtons();
		}

		private void RefreshButtons()
		{
			// MultiSelect is off, so the count is 0 or 1. Edit and delete need exactly one row.
			editToolStripButton.Enabled = listView.SelectedItems.Count == 1;
			deleteToolStripButton.Enabled = listView.SelectedItems.Count == 1;
		}

		private void AddEmailAccount()
		{
			using(AddEditEmailAccountForm form = new AddEditEmailAccountForm(0))
			{
				// After a save, EmailAccountId holds the id of the new account, which is then
				// selected.
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshListView(form.EmailAccountId);
			}
		}

		private void EditEmailAccount()
		{
			// This guard also covers a double-click that lands on no row.
			if(listView.SelectedItems.Count != 1)
				return;

			int id = (int)listView.SelectedItems[0].Tag;
			using(AddEditEmailAccountForm form = new AddEditEmailAccountForm(id))
			{
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshListView(id);
			}
		}

		private void DeleteEmailAccount()
		{
			if(listView.SelectedItems.Count != 1)
				return;

			// The prompt names the account by its first column, the e-mail address.
			if(MessageBox.Show(this, string.Format(_rm.GetString("emailAccounts_ConfirmDelete"), listView.SelectedItems[0].Text), _rm.GetString("confirmDelete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;

			// The account is deleted only after Yes.
			_emailAccounts.Delete((int)listView.SelectedItems[0].Tag);
			RefreshListView(0);
		}

		private void addToolStripButton_Click(object sender, EventArgs e)
		{
			AddEmailAccount();
		}

		private void editToolStripButton_Click(object sender, EventArgs e)
		{
			EditEmailAccount();
		}

		private void deleteToolStripButton_Click(object sender, EventArgs e)
		{
			DeleteEmailAccount();
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			EditEmailAccount();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.toolStrip = new ToolStrip();
			this.addToolStripButton = new ToolStripButton();
			this.editToolStripButton = new ToolStripButton();
			this.deleteToolStripButton = new ToolStripButton();
			this.listView = new ListView();
			this.emailAddressColumnHeader = new ColumnHeader();
			this.serverColumnHeader = new ColumnHeader();
			this.portColumnHeader = new ColumnHeader();
			this.userNameColumnHeader = new ColumnHeader();
			this.panel1 = new Panel();
			this.closeButton = new Button();
			this.toolStrip.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.addToolStripButton,
				this.editToolStripButton,
				this.deleteToolStripButton});
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.Professional;
			this.toolStrip.Size = new Size(565, 25);
			this.toolStrip.TabIndex = 0;
			// 
			// addToolStripButton
			// 
			this.addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.addToolStripButton.Image = Resources.add2;
			this.addToolStripButton.ImageTransparentColor = Color.Magenta;
			this.addToolStripButton.Name = "addToolStripButton";
			this.addToolStripButton.Size = new Size(23, 22);
			this.addToolStripButton.ToolTipText = "res_emailAccounts_Button_Add";
			this.addToolStripButton.Click += new EventHandler(this.addToolStripButton_Click);
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Image = Resources.edit;
			this.editToolStripButton.ImageTransparentColor = Color.Magenta;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.Size = new Size(23, 22);
			this.editToolStripButton.ToolTipText = "res_emailAccounts_Button_Edit";
			this.editToolStripButton.Click += new EventHandler(this.editToolStripButton_Click);
			// 
			// deleteToolStripButton
			// 
			this.deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.deleteToolStripButton.Image = Resources.delete2;
			this.deleteToolStripButton.ImageTransparentColor = Color.Magenta;
			this.deleteToolStripButton.Name = "deleteToolStripButton";
			this.deleteToolStripButton.Size = new Size(23, 22);
			this.deleteToolStripButton.ToolTipText = "res_emailAccounts_Button_Delete";
			this.deleteToolStripButton.Click += new EventHandler(this.deleteToolStripButton_Click);
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new ColumnHeader[] {
				this.emailAddressColumnHeader,
				this.serverColumnHeader,
				this.portColumnHeader,
				this.userNameColumnHeader});
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new Point(0, 25);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new Size(565, 307);
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
			this.listView.DoubleClick += new EventHandler(this.listView_DoubleClick);
			// 
			// emailAddressColumnHeader
			// 
			this.emailAddressColumnHeader.Text = "res_emailAccounts_EmailAddress";
			this.emailAddressColumnHeader.Width = 180;
			// 
			// serverColumnHeader
			// 
			this.serverColumnHeader.Text = "res_emailAccounts_Server";
			this.serverColumnHeader.Width = 160;
			// 
			// portColumnHeader
			// 
			this.portColumnHeader.Text = "res_emailAccounts_Port";
			this.portColumnHeader.Width = 50;
			// 
			// userNameColumnHeader
			// 
			this.userNameColumnHeader.Text = "res_notificationServices_UserName";
			this.userNameColumnHeader.Width = 150;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.FlatStyle = FlatStyle.System;
			this.closeButton.Location = new Point(487, 6);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "res_closeButton";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.closeButton);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 332);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(565, 32);
			this.panel1.TabIndex = 2;
			// 
			// EmailAccountListForm
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(565, 364);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(425, 300);
			this.Name = "EmailAccountListForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_emailAccounts_Title";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

	/// <summary>
	/// Adds an e-mail account (id 0) or edits one: its address, the mail server, port and SSL as
	/// in the SMTP settings, and the user name and password the mailbox is logged in to with. The
	/// account is saved on Save.
	/// </summary>
	public sealed class AddEditEmailAccountForm : BaseForm
	{
		private Label emailAddressLabel;
		private Label serverLabel;
		private Label portLabel;
		private Label userNameLabel;
		private Label passwordLabel;
		private TextBox emailAddressTextBox;
		private TextBox serverTextBox;
		private TextBox portTextBox;
		private CheckBox useSslCheckBox;
		private TextBox userNameTextBox;
		private TextBox passwordTextBox;
		private Button saveButton;
		private Button cancelButton;

		private readonly EmailAccounts _emailAccounts = new EmailAccounts();
		private EmailAccount _account;

		/// <summary>
		/// An id of 0 means a new account.
		/// </summary>
		public AddEditEmailAccountForm(int emailAccountId)
		{
			InitializeComponent();
			// An id that finds no account also falls back to a new one.
			_account = emailAccountId == 0 ? null : _emailAccounts.GetByEmailAccountId(emailAccountId);
			if(_account == null)
			{
				_account = new EmailAccount();
				// A new account starts on port 110.
				_account.Port = 110;
			}
			emailAddressTextBox.Text = _account.EmailAddress;
			serverTextBox.Text = _account.Server;
			portTextBox.Text = _account.Port.ToString();
			useSslCheckBox.Checked = _account.UseSsl;
			userNameTextBox.Text = _account.UserName;
			passwordTextBox.Text = _account.Password;
		}

		/// <summary>
		/// The account edited; once a new account is saved, its id.
		/// </summary>
		public int EmailAccountId
		{
			get { return _account.EmailAccountId; }
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			// Address and server must not be blank after trimming; the form stays open otherwise.
			if(emailAddressTextBox.Text.Trim().Length == 0 || serverTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, _rm.GetString("emailAccounts_Error_Required"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}

			int port;
			// A port that is not a positive number is replaced: 995 with SSL, 110 without. For
			// example, "abc" with SSL checked is saved as 995.
			if(!int.TryParse(portTextBox.Text.Trim(), out port) || port <= 0)
				port = useSslCheckBox.Checked ? 995 : 110;

			_account.EmailAddress = emailAddressTextBox.Text.Trim();
			_account.Server = serverTextBox.Text.Trim();
			_account.Port = port;
			_account.UseSsl = useSslCheckBox.Checked;
			// User name and password are stored exactly as typed, unlike the trimmed address and
			// server.
			_account.UserName = userNameTextBox.Text;
			_account.Password = passwordTextBox.Text;
			// Save runs before OK closes the form. The list form then reads EmailAccountId, which
			// for a new account the comment above says is its id once saved.
			_emailAccounts.Save(_account);
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.emailAddressLabel = new Label();
			this.serverLabel = new Label();
			this.portLabel = new Label();
			this.userNameLabel = new Label();
			this.passwordLabel = new Label();
			this.emailAddressTextBox = new TextBox();
			this.serverTextBox = new TextBox();
			this.portTextBox = new TextBox();
			this.useSslCheckBox = new CheckBox();
			this.userNameTextBox = new TextBox();
			this.passwordTextBox = new TextBox();
			this.saveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.emailAddressLabel.SetBounds(8, 11, 130, 18);
			this.emailAddressLabel.Text = "res_emailAccounts_EmailAddress";
			this.emailAddressTextBox.SetBounds(144, 8, 252, 20);
			this.emailAddressTextBox.Name = "emailAddressTextBox";
			this.serverLabel.SetBounds(8, 37, 130, 18);
			this.serverLabel.Text = "res_emailAccounts_Server";
			this.serverTextBox.SetBounds(144, 34, 252, 20);
			this.serverTextBox.Name = "serverTextBox";
			this.portLabel.SetBounds(8, 63, 130, 18);
			this.portLabel.Text = "res_emailAccounts_Port";
			this.portTextBox.SetBounds(144, 60, 61, 20);
			this.portTextBox.Name = "portTextBox";
			this.useSslCheckBox.SetBounds(144, 86, 252, 18);
			this.useSslCheckBox.FlatStyle = FlatStyle.System;
			this.useSslCheckBox.Name = "useSslCheckBox";
			this.useSslCheckBox.Text = "res_emailAccounts_UseSsl";
			this.userNameLabel.SetBounds(8, 113, 130, 18);
			this.userNameLabel.Text = "res_notificationServices_UserName";
			this.userNameTextBox.SetBounds(144, 110, 160, 20);
			this.userNameTextBox.Name = "userNameTextBox";
			this.passwordLabel.SetBounds(8, 139, 130, 18);
			this.passwordLabel.Text = "res_notificationServices_Password";
			this.passwordTextBox.SetBounds(144, 136, 160, 20);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.saveButton.SetBounds(240, 170, 75, 23);
			this.saveButton.Name = "saveButton";
			this.saveButton.Text = "res_saveButton";
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			this.cancelButton.SetBounds(321, 170, 75, 23);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "res_cancelButton";
			this.AcceptButton = this.saveButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(404, 201);
			this.Controls.AddRange(new Control[] { this.emailAddressLabel, this.emailAddressTextBox, this.serverLabel, this.serverTextBox, this.portLabel, this.portTextBox, this.useSslCheckBox,
				this.userNameLabel, this.userNameTextBox, this.passwordLabel, this.passwordTextBox, this.saveButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditEmailAccountForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_addEditEmailAccount_Title";
			this.ResumeLayout(false);
		}
	}
}
