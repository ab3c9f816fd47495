/*
 * Keeps two linked lists in step: the customers, and the contacts of the one selected customer.
 * Each list is rebuilt from a data-layer DataSet by FillList, with every item's Tag holding the
 * row's int id, and SelectedId reads that id back, with 0 meaning none. Refreshing runs in a
 * chain, RefreshCustomers then RefreshContacts then RefreshButtons, so any change to the customers
 * reloads the contacts and resets the toolbar state. The add and edit dialogs save their own
 * record and return OK, and the manager then rebuilds the list and reselects the touched id. The
 * two dialogs share AddField and AddButtons for their layout.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The customers, and the contacts of the selected customer: add, edit and delete. Opened
	/// modeless by the management console, so it is closed with its Close button.
	/// </summary>
	public sealed class ManageCustomersForm : BaseForm
	{
		/// <summary>
		/// The customers list and its toolbar fill the upper pane of the split, and the contacts
		/// list and its toolbar fill the lower pane.
		/// </summary>
		private SplitContainer splitContainer;
		private ToolStrip customersToolStrip;
		private ToolStripButton addCustomerButton;
		private ToolStripButton editCustomerButton;
		private ToolStripButton deleteCustomerButton;
		private ListView customersListView;
		private ColumnHeader companyNameColumnHeader;
		private ColumnHeader companyURLColumnHeader;
		private ToolStrip contactsToolStrip;
		private ToolStripButton addContactButton;
		private ToolStripButton editContactButton;
		private ToolStripButton deleteContactButton;
		private ListView contactsListView;
		private ColumnHeader lastNameColumnHeader;
		private ColumnHeader firstNameColumnHeader;
		private ColumnHeader emailColumnHeader;
		private Panel buttonPanel;
		private Button closeButton;

		public ManageCustomersForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Laid out again with the texts localised: Mono keeps the last button where its longer key
			// text had put it, over the first one.
			customersToolStrip.PerformLayout();
			// Loading with id 0 selects no customer, so the contacts are loaded for customer id 0
			// and every edit, delete and add-contact button starts off.
			RefreshCustomers(0);
		}

		private static int SelectedId(ListView list)
		{
			// The id comes back only when exactly one item is selected. Callers treat 0 as
			// "nothing selected", and the cast relies on FillList having stored an int in Tag.
			return list.SelectedItems.Count == 1 ? (int)list.SelectedItems[0].Tag : 0;
		}

		/// <summary>
		/// Fills a list from the rows, each item showing the columns and holding the id column as
		/// its Tag; the item of selectedId is selected.
		/// </summary>
		private static void FillList(ListView list, DataSet ds, string idColumn, int selectedId, params string[] columns)
		{
			// Clearing drops the old selection, which is why the caller passes the id to select
			// again.
			list.Items.Clear();
			// Only the first table of the DataSet is read.
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				string[] texts = new string[columns.Length];
				for(int i = 0; i < columns.Length; i++)
					texts[i] = row[columns[i]].ToString();
				ListViewItem item = list.Items.Add(new ListViewItem(texts));
				// The cast needs an int id column; any other type throws.
				item.Tag = (int)row[idColumn];
				// Passing 0 selects nothing unless a row has id 0. For example,
				// RefreshCustomers(5) selects only the customer whose CustomerId is 5.
				item.Selected = (int)item.Tag == selectedId;
			}
			if(list.SelectedIndices.Count > 0)
				list.EnsureVisible(list.SelectedIndices[0]);
		}

		private void RefreshCustomers(int selectedId)
		{
			// The DataSet is disposed right after the fill, because the items keep their own
			// strings and ids.
			using(DataSet ds = new Customers().GetAllDataSet())
				FillList(customersListView, ds, "CustomerId", selectedId, "CompanyName", "CompanyURL");
			// The contacts are reloaded after the fill, so they match whichever customer ended up
			// selected, or none.
			RefreshContacts(0);
		}

		private void RefreshContacts(int selectedId)
		{
			int customerId = SelectedId(customersListView);
			using(DataSet ds = new CustomerContacts().GetByCustomerId(customerId))
				FillList(contactsListView, ds, "CustomerContactId", selectedId, "LastName", "FirstName", "Email");
			RefreshButtons();
		}

		private void RefreshButtons()
		{
			// Editing or deleting a customer, and adding a contact, all need exactly one selected
			// customer.
			editCustomerButton.Enabled = deleteCustomerButton.Enabled = addContactButton.Enabled = customersListView.SelectedItems.Count == 1;
			editContactButton.Enabled = deleteContactButton.Enabled = contactsListView.SelectedItems.Count == 1;
		}

		private void customersListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing another customer reloads its contacts with none selected.
			RefreshContacts(0);
		}

		private void contactsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void addCustomerButton_Click(object sender, EventArgs e)
		{
			using(AddEditCustomerForm form = new AddEditCustomerForm())
			{
				// The id to select is the one the dialog's customer holds after it has saved.
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshCustomers(form.CustomerId);
			}
		}

		private void editCustomerButton_Click(object sender, EventArgs e)
		{
			int id = SelectedId(customersListView);
			// This handler also serves the list's ItemActivate, which CreateList wires up. It
			// therefore checks the selection itself rather than relying on the button being
			// enabled.
			if(id <= 0)
				return;
			using(AddEditCustomerForm form = new AddEditCustomerForm(id))
			{
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshCustomers(id);
			}
		}

		private void deleteCustomerButton_Click(object sender, EventArgs e)
		{
			int id = SelectedId(customersListView);
			// The || short-circuits, so no question is asked when nothing is selected. Only Yes
			// deletes.
			if(id <= 0 || MessageBox.Show(this, _rm.GetString("deleteCustomerConfirm"), _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			new Customers().Delete(id);
			RefreshCustomers(0);
		}

		private void addContactButton_Click(object sender, EventArgs e)
		{
			int customerId = SelectedId(customersListView);
			if(customerId <= 0)
				return;
			using(AddEditCustomerContactForm form = new AddEditCustomerContactForm(customerId))
			{
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshContacts(form.CustomerContactId);
			}
		}

		private void editContactButton_Click(object sender, EventArgs e)
		{
			int id = SelectedId(contactsListView);
			if(id <= 0)
				return;
			// The selected customer's id goes to the dialog, which writes it into the contact's
			// CustomerId before saving.
			using(AddEditCustomerContactForm form = new AddEditCustomerContactForm(SelectedId(customersListView), id))
			{
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshContacts(id);
			}
		}

		private void deleteContactButton_Click(object sender, EventArgs e)
		{
			int id = SelectedId(contactsListView);
			if(id <= 0 || MessageBox.Show(this, _rm.GetString("deleteCustomerContactConfirm"), _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			new CustomerContacts().Delete(id);
			RefreshContacts(0);
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Builds a single-select, full-row details list. HideSelection off keeps the selection
		/// drawn while focus is on a toolbar button, and activating an item runs the given handler,
		/// the edit handler here.
		/// </summary>
		private static ListView CreateList(string name, EventHandler selectedIndexChanged, EventHandler activate, params ColumnHeader[] columns)
		{
			ListView list = new ListView();
			list.Name = name;
			list.Dock = DockStyle.Fill;
			list.View = System.Windows.Forms.View.Details;
			list.FullRowSelect = true;
			list.HideSelection = false;
			list.MultiSelect = false;
			list.Columns.AddRange(columns);
			list.SelectedIndexChanged += selectedIndexChanged;
			list.ItemActivate += activate;
			return list;
		}

		private static ColumnHeader CreateColumn(string text, int width)
		{
			ColumnHeader column = new ColumnHeader();
			column.Text = text;
			column.Width = width;
			return column;
		}

		private static ToolStripButton CreateButton(string name, string text, Image image, EventHandler click)
		{
			// This constructor takes the text, then the image, then the click handler, then the
			// name. Magenta pixels of the image are drawn as transparent.
			ToolStripButton button = new ToolStripButton(text, image, click, name);
			button.ImageTransparentColor = Color.Magenta;
			return button;
		}

		/// <summary>
		/// Each list is added to its pane before its toolbar, and the split container is added
		/// before the bottom panel. This way the docked toolbars and the button panel take their
		/// edges and the filled controls get the rest. SplitterDistance is set last, once the
		/// container has its size and is on the form.
		/// </summary>
		private void InitializeComponent()
		{
			companyNameColumnHeader = CreateColumn("res_manageCustomersForm_CompanyName", 250);
			companyURLColumnHeader = CreateColumn("res_manageCustomersForm_CompanyURL", 250);
			lastNameColumnHeader = CreateColumn("res_manageCustomersForm_LastName", 150);
			firstNameColumnHeader = CreateColumn("res_manageCustomersForm_FirstName", 150);
			emailColumnHeader = CreateColumn("res_manageCustomersForm_Email", 200);
			customersListView = CreateList("customersListView", customersListView_SelectedIndexChanged, editCustomerButton_Click, companyNameColumnHeader, companyURLColumnHeader);
			contactsListView = CreateList("contactsListView", contactsListView_SelectedIndexChanged, editContactButton_Click, lastNameColumnHeader, firstNameColumnHeader, emailColumnHeader);

			addCustomerButton = CreateButton("addCustomerButton", "res_manageCustomersForm_AddCustomer", Properties.Resources.add2, addCustomerButton_Click);
			editCustomerButton = CreateButton("editCustomerButton", "res_manageCustomersForm_EditCustomer", Properties.Resources.edit, editCustomerButton_Click);
			deleteCustomerButton = CreateButton("deleteCustomerButton", "res_manageCustomersForm_DeleteCustomer", Properties.Resources.delete2, deleteCustomerButton_Click);
			// Items added to the strip (Mono's ToolStrip(items) leaves them without their owner, undrawn).
			customersToolStrip = new ToolStrip();
			customersToolStrip.Items.AddRange(new ToolStripItem[] { addCustomerButton, editCustomerButton, deleteCustomerButton });
			customersToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			addContactButton = CreateButton("addContactButton", "res_manageCustomersForm_AddContact", Properties.Resources.add2, addContactButton_Click);
			editContactButton = CreateButton("editContactButton", "res_manageCustomersForm_EditContact", Properties.Resources.edit, editContactButton_Click);
			deleteContactButton = CreateButton("deleteContactButton", "res_manageCustomersForm_DeleteContact", Properties.Resources.delete2, deleteContactButton_Click);
			contactsToolStrip = new ToolStrip();
			contactsToolStrip.Items.AddRange(new ToolStripItem[] { addContactButton, editContactButton, deleteContactButton });
			contactsToolStrip.GripStyle = ToolStripGripStyle.Hidden;

			splitContainer = new SplitContainer();
			splitContainer.Size = new Size(609, 440);
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Orientation = Orientation.Horizontal;
			splitContainer.Panel1.Controls.Add(customersListView);
			splitContainer.Panel1.Controls.Add(customersToolStrip);
			splitContainer.Panel2.Controls.Add(contactsListView);
			splitContainer.Panel2.Controls.Add(contactsToolStrip);

			closeButton = new Button();
			closeButton.Name = "closeButton";
			closeButton.Text = "res_close_Button";
			closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			closeButton.SetBounds(522, 8, 75, 23);
			closeButton.Click += closeButton_Click;
			buttonPanel = new Panel();
			buttonPanel.Size = new Size(609, 40);
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Controls.Add(closeButton);

			ClientSize = new Size(609, 480);
			Controls.Add(splitContainer);
			Controls.Add(buttonPanel);
			CancelButton = closeButton;
			MinimumSize = new Size(400, 300);
			Name = "ManageCustomersForm";
			ShowInTaskbar = true;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "res_manageCustomersForm_Title";
			splitContainer.SplitterDistance = 220;
		}
	}

	/// <summary>
	/// Adds a customer, or edits the name and web site of one. OK stays off while the name is empty.
	/// </summary>
	public sealed class AddEditCustomerForm : BaseForm
	{
		private TextBox companyNameTextBox;
		private TextBox companyURLTextBox;
		private Button okButton;

		/// <summary>
		/// Loaded once in the constructor. It holds the edited values and, after saving, the id
		/// that CustomerId returns.
		/// </summary>
		private readonly Customer _customer;

		/// <summary>
		/// Id 0 opens the dialog for a new customer.
		/// </summary>
		public AddEditCustomerForm() : this(0)
		{
		}

		public AddEditCustomerForm(int customerId)
		{
			// The controls must exist before the record's values are written into them.
			InitializeComponent();
			// This is also called with 0 when adding. The result is used without a null check, and
			// okButton_Click treats a CustomerId of 0 as a new customer to add.
			_customer = new Customers().GetByCustomerId(customerId);
			Text = customerId == 0 ? "res_manageCustomersForm_AddCustomer" : "res_manageCustomersForm_EditCustomer";
			companyNameTextBox.Text = _customer.CompanyName;
			companyURLTextBox.Text = _customer.CompanyURL;
			// When the loaded name is empty, setting Text to that same empty value raises no
			// TextChanged, so this call is what switches OK off at the start.
			RefreshOkButton(this, EventArgs.Empty);
		}

		public int CustomerId
		{
			get { return _customer.CustomerId; }
		}

		private void RefreshOkButton(object sender, EventArgs e)
		{
			// A name of only spaces counts as empty.
			okButton.Enabled = companyNameTextBox.Text.Trim().Length > 0;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Both values are trimmed before saving. The web site may be left empty.
			_customer.CompanyName = companyNameTextBox.Text.Trim();
			_customer.CompanyURL = companyURLTextBox.Text.Trim();
			if(_customer.CustomerId == 0)
				new Customers().AddCustomer(_customer);
			else
				new Customers().UpdateCustomer(_customer);
			// Setting DialogResult ends ShowDialog with OK, and the manager then refreshes its
			// list.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Adds a labelled text box, the label's text a "res_" key, on the row at top.
		/// </summary>
		internal static TextBox AddField(Form form, string name, string label, int top)
		{
			// The label sits 3 pixels below the row top so that it lines up with the text box. The
			// box spans x 128 to 372, inside the 384-wide client area that AddButtons sets.
			Label fieldLabel = new Label();
			fieldLabel.Text = label;
			fieldLabel.SetBounds(12, top + 3, 110, 20);
			TextBox textBox = new TextBox();
			textBox.Name = name;
			textBox.MaxLength = 255;
			textBox.SetBounds(128, top, 244, 20);
			form.Controls.Add(fieldLabel);
			form.Controls.Add(textBox);
			return textBox;
		}

		/// <summary>
		/// Adds the OK and Cancel buttons on the row at top and makes the form a fixed dialog
		/// that ends there; returns the OK button.
		/// </summary>
		internal static Button AddButtons(Form form, int top, EventHandler okClick)
		{
			// Cancel closes through its DialogResult alone. OK has none, so its click handler must
			// set the form's DialogResult. The client height is top + 35: a row at 74 gives 109,
			// which is the 23-pixel buttons plus a 12-pixel margin.
			Button okButton = new Button();
			okButton.Name = "okButton";
			okButton.Text = "res_ok_Button";
			okButton.SetBounds(216, top, 75, 23);
			okButton.Click += okClick;
			Button cancelButton = new Button();
			cancelButton.Text = "res_cancel_Button";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(297, top, 75, 23);
			form.Controls.AddRange(new Control[] { okButton, cancelButton });
			form.AcceptButton = okButton;
			form.CancelButton = cancelButton;
			form.ClientSize = new Size(384, top + 35);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
			return okButton;
		}

		/// <summary>
		/// Rows are 26 pixels apart. Only the name box drives the OK state.
		/// </summary>
		private void InitializeComponent()
		{
			companyNameTextBox = AddField(this, "companyNameTextBox", "res_manageCustomersForm_CompanyName", 12);
			companyNameTextBox.TextChanged += RefreshOkButton;
			companyURLTextBox = AddField(this, "companyURLTextBox", "res_manageCustomersForm_CompanyURL", 38);
			okButton = AddButtons(this, 74, okButton_Click);
		}
	}

	/// <summary>
	/// Adds a contact to a customer, or edits one's names and e-mail. OK stays off while both names are empty.
	/// </summary>
	public sealed class AddEditCustomerContactForm : BaseForm
	{
		private TextBox firstNameTextBox;
		private TextBox lastNameTextBox;
		private TextBox emailTextBox;
		private Button okButton;

		/// <summary>
		/// Loaded in the constructor, with CustomerId then overwritten by the customer passed in.
		/// </summary>
		private readonly CustomerContact _contact;

		public AddEditCustomerContactForm(int customerId) : this(customerId, 0)
		{
		}

		public AddEditCustomerContactForm(int customerId, int customerContactId)
		{
			InitializeComponent();
			// This is also called with id 0 when adding. okButton_Click then adds the contact,
			// because its CustomerContactId is 0.
			_contact = new CustomerContacts().GetByCustomerContactId(customerContactId);
			// Both adding and editing tie the contact to the customer given, and that is the value
			// saved.
			_contact.CustomerId = customerId;
			Text = customerContactId == 0 ? "res_manageCustomersForm_AddContact" : "res_manageCustomersForm_EditContact";
			firstNameTextBox.Text = _contact.FirstName;
			lastNameTextBox.Text = _contact.LastName;
			emailTextBox.Text = _contact.Email;
			RefreshOkButton(this, EventArgs.Empty);
		}

		public int CustomerContactId
		{
			get { return _contact.CustomerContactId; }
		}

		private void RefreshOkButton(object sender, EventArgs e)
		{
			// Either name is enough. The e-mail may stay empty.
			okButton.Enabled = firstNameTextBox.Text.Trim().Length > 0 || lastNameTextBox.Text.Trim().Length > 0;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			_contact.FirstName = firstNameTextBox.Text.Trim();
			_contact.LastName = lastNameTextBox.Text.Trim();
			_contact.Email = emailTextBox.Text.Trim();
			if(_contact.CustomerContactId == 0)
				new CustomerContacts().AddCustomerContact(_contact);
			else
				new CustomerContacts().UpdateCustomerContact(_contact);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Three rows at 12, 38 and 64, with the buttons at 100, give a client height of 135. Only
		/// the two name boxes are watched.
		/// </summary>
		private void InitializeComponent()
		{
			firstNameTextBox = AddEditCustomerForm.AddField(this, "firstNameTextBox", "res_manageCustomersForm_FirstName", 12);
			firstNameTextBox.TextChanged += RefreshOkButton;
			lastNameTextBox = AddEditCustomerForm.AddField(this, "lastNameTextBox", "res_manageCustomersForm_LastName", 38);
			lastNameTextBox.TextChanged += RefreshOkButton;
			emailTextBox = AddEditCustomerForm.AddField(this, "emailTextBox", "res_manageCustomersForm_Email", 64);
			okButton = AddEditCustomerForm.AddButtons(this, 100, okButton_Click);
		}
	}
}
