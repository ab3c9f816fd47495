using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
    /// <summary>
    /// Searchable, pageable tree of customers and their contacts. Search, paging and selection
    /// state live in the current user's settings rather than in the control, so every handler
    /// writes the settings first and then rebuilds from them.
    /// </summary>
    public sealed class CustomersTreeControl : UserControl
    {
        #region Nested Classes
        /// <summary>
        /// Combo box entry for one searchable field. The stored type and field name are what get
        /// written to the search settings.
        /// </summary>
        private sealed class SearchFieldComboBoxItem
        {
            public readonly FieldRecordTypes FieldType;
            public readonly string Text;
            public readonly string SearchField;
            public SearchFieldComboBoxItem(ResourceManager rm, FieldRecordTypes fieldType, string text, string searchField)
            {
                FieldType = fieldType;
                Text = text;
                SearchField = searchField;
            }

            /// <summary>
            /// ComboBox shows items through ToString, so this is the label the user sees.
            /// </summary>
            public override string ToString()
            {
                return Text;
            }
        }
        #endregion

        #region Constants and Enums
        private enum NodeType
        {
            Customer, Contact
        }

        /// <summary>
        /// Tags of the "..." paging nodes. AfterSelect treats any negative Tag as a paging node and
        /// any Tag of zero or more as a record id.
        /// </summary>
        private const int PreviousPage = -1;
        private const int NextPage = -2;
        #endregion

        #region Instance Variables
        /// <summary>
        /// Set only by RefreshData(false). The paging controls, the last-page button and the
        /// next-page node all read PageCount from here, so a full refresh must run before any of
        /// them is used.
        /// </summary>
        private Telrino.OnTime.DataLayer.Customers.TreeCountResult _countResult;
        /// <summary>
        /// True while InitFromUserSettings sets controls in code, so their change handlers neither
        /// reset the page number nor reload.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// True while the tree is rebuilt, so setting SelectedNode in code does not overwrite the
        /// saved selection or raise selection events.
        /// </summary>
        private bool _treeRefreshing;
        private bool _loaded;
        #endregion

        #region Properties

        /// <summary>
        /// Read again on every access from the AppDomain slot "CurrentUser". It is null if nothing
        /// has been stored under that key.
        /// </summary>
        private static User _currentUser
        {
            get
            {
                return (User)AppDomain.CurrentDomain.GetData("CurrentUser");
            }
        }

        public bool Loaded
        {
            get { return _loaded; }
        }

        public DataSet ProjectsData
        {
            get
            {
                return projectSelectionControl.ProjectsData;
            }
            set
            {
                projectSelectionControl.ProjectsData = value;
            }
        }
        #endregion

        #region Custom Events
        public event EventHandler SelectedProjectChanged
        {
            add { projectSelectionControl.SelectedProjectChanged += value; }
            remove { projectSelectionControl.SelectedProjectChanged -= value; }
        }
        public event EventHandler FilterByProjectChanged
        {
            add { projectSelectionControl.FilterByProjectChanged += value; }
            remove { projectSelectionControl.FilterByProjectChanged -= value; }
        }
        public event EventHandler SelectedCustomerChanged;
        /// <summary>
        /// The toolbar is refreshed before subscribers run, so they see buttons that match the new
        /// selection.
        /// </summary>
        private void OnSelectedCustomerChanged()
        {
            RefreshToolbar();
            EventHandler handler = SelectedCustomerChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion

        private readonly ResourceManager _rm = Utils.GetResourceManager();

        #region Constructors
        public CustomersTreeControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Designer mode and a missing resource manager skip all setup, so the control can still be
        /// shown in the designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode || _rm == null)
            {
                return;
            }

            // The order must match NodeType: Customer is 0 and Contact is 1, and CreateTreeNode
            // uses the enum value as the image index.
            nodeImages.Images.Add(Resources.server);
            nodeImages.Images.Add(Resources.businessman);

            Localize();

            InitFromUserSettings();

            _loaded = true;
        }
        #endregion

        /// <summary>
        /// Localizing changes label widths, so the text box and combo box are moved to start just
        /// after their labels. With the designer values, 3 + 201 + 3 + 3 = 210, which equals
        /// tbSearch.Left, so the shift is 0.
        /// </summary>
        private void Localize()
        {
            Utils.LocalizeControls(this, _rm, "res_", GlobalSettings.Get().ItemTypeReplacementStrings);

            // adjust the left and width of the search text box
            int newLeft = lblSearch.Left + lblSearch.Width + lblSearch.Margin.Right + tbSearch.Margin.Left;
            newLeft -= tbSearch.Left; // newLeft is the amount to shift
            tbSearch.Left += newLeft;
            // Fills the space between the label and the search tool strip, which is anchored
            // right.
            tbSearch.Width = tsSearch.Left - tsSearch.Margin.Left - tbSearch.Margin.Horizontal - (lblSearch.Right + lblSearch.Margin.Right);

            // adjust the left and width of the search field combo box
            newLeft = lblSearchField.Left + lblSearchField.Width + lblSearchField.Margin.Right + cbSearchField.Margin.Left;
            newLeft -= cbSearchField.Left; // newLeft is the amount to shift
            cbSearchField.Left += newLeft;
            // The width shrinks by the same shift so the anchored right edge stays in place.
            cbSearchField.Width -= newLeft;
        }

        /// <summary>
        /// Edit, delete and add contact need a saved customer or contact id above 0. The root "all
        /// customers" node leaves both at 0, so it disables them. Moving needs a contact.
        /// </summary>
        private void RefreshToolbar()
        {
            int customerId = _currentUser.Settings.UserView.SelectedCustomerId;
            int contactId = _currentUser.Settings.UserView.SelectedCustomerContactId;
            bool hasCustomerEditAccess = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers);

            miAddCustomer.Enabled = tsbAddCustomer.Enabled = hasCustomerEditAccess;
            miAddContact.Enabled = tsbAddContact.Enabled = hasCustomerEditAccess && (customerId > 0 || contactId > 0);
            miEditSelected.Enabled = tsbEditSelectedItem.Enabled = hasCustomerEditAccess && (customerId > 0 || contactId > 0);
            miDeleteSelected.Enabled = tsbDeleteSelectedItem.Enabled = hasCustomerEditAccess && (customerId > 0 || contactId > 0);
            tsbMoveContacts.Enabled = hasCustomerEditAccess && contactId > 0;

            // Text and tooltips follow the selection: a contact id above 0 means contact wording,
            // otherwise customer wording.
            tsbEditSelectedItem.Text = _rm.GetString(contactId > 0 ? "customersControl_EditCustomerContactTooltip" : "customersControl_EditCustomerTooltip");
            tsbEditSelectedItem.ToolTipText = tsbEditSelectedItem.Text;

            tsbDeleteSelectedItem.Text = _rm.GetString(contactId > 0 ? "customersControl_DeleteCustomerContactTooltip" : "customersControl_DeleteCustomerTooltip");
            tsbDeleteSelectedItem.ToolTipText = tsbDeleteSelectedItem.Text;

            miEditSelected.Text = _rm.GetString(contactId > 0 ? "main_ContextMenu_Contacts_Edit" : "main_ContextMenu_Customers_Edit");
            miDeleteSelected.Text = _rm.GetString(contactId > 0 ? "main_ContextMenu_Contacts_Delete" : "main_ContextMenu_Customers_Delete");
        }

        /// <summary>
        /// When suppressCountUpdate is true the cached page count is reused. Page navigation passes
        /// true because the filters have not changed.
        /// </summary>
        private void RefreshData(bool suppressCountUpdate)
        {
            UserSettings userSettings = _currentUser.Settings;
            MainWindowSettings mainWindowSettings = userSettings.WindowSettings.MainWindow;

            if (!suppressCountUpdate)
            {
                // One less than the saved page size is passed: a setting of 25 asks for 24 per
                // page. With paging off, int.MaxValue puts everything on one page.
                int pageSize = mainWindowSettings.CustomersTreePagingEnabled ? userSettings.UserView.CustomersTreePageSize - 1 : int.MaxValue;
                _countResult = new Telrino.OnTime.DataLayer.Customers().GetCustomersTreeCount(
                                                userSettings.UserView.CustomersTreeSearchValue,
                                                userSettings.UserView.CustomersTreeSearchFieldString,
                                                userSettings.UserView.CustomersTreeSearchFieldType,
                                                userSettings.UserView.CustomersTreeShowAllContactsForMatchingCustomers,
                                                pageSize);

                // Fewer than one page means nothing matched, so the saved selection is cleared. A
                // saved page past the end is clamped: 3 pages with page 5 saved gives page 3.
                if (_countResult.PageCount < 1)
                {
                    _currentUser.Settings.UserView.SelectedCustomerContactId = _currentUser.Settings.UserView.SelectedCustomerId = 0;
                }
                else if (_countResult.PageCount < userSettings.UserView.CustomersTreePageNumber)
                {
                    userSettings.UserView.CustomersTreePageNumber = _countResult.PageCount;
                }
            }

            // Must run after the clamp above. UpdatePagingControls assigns the page number to the
            // track bar, which rejects values above its Maximum.
            UpdatePagingControls();

            RefreshTree();
        }

        private void RefreshTree()
        {
            UserSettings userSettings = _currentUser.Settings;
            MainWindowSettings mainWindowSettings = userSettings.WindowSettings.MainWindow;

            // The finally block resets the flag and refreshes the toolbar even when the data set
            // is empty and the method returns early.
            _treeRefreshing = true;
            customersTree.BeginUpdate();

            try
            {
                customersTree.Nodes.Clear();
                // Root node with id 0. Selecting it stores customer id 0, which means no customer
                // is selected.
                customersTree.Nodes.Add(CreateTreeNode(NodeType.Customer, 0, _rm.GetString("customersControl_AllCustomers"), string.Empty, false));
                int pageSize = mainWindowSettings.CustomersTreePagingEnabled ? userSettings.UserView.CustomersTreePageSize - 1 : int.MaxValue;
                // With paging off, page 1 is always requested, whatever page number is saved.
                int pageNumber = mainWindowSettings.CustomersTreePagingEnabled ? userSettings.UserView.CustomersTreePageNumber : 1;
                using (DataSet ds = new Telrino.OnTime.DataLayer.Customers().GetCustomersTree(
                                    userSettings.UserView.CustomersTreeSearchValue, 
                                    userSettings.UserView.CustomersTreeSearchFieldString,
                                    userSettings.UserView.CustomersTreeSearchFieldType,
                                    userSettings.UserView.CustomersTreeShowAllContactsForMatchingCustomers,
                                    pageNumber,
                                    pageSize))
                {
                    // With no data, only the root node remains.
                    if (ds == null || ds.Tables.Count == 0)
                    {
                        return;
                    }

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow customerRow = ds.Tables[0].Rows[i];
                        int customerId = (int)customerRow["CustomerId"];
                        // Rows with these ids are never shown as customers.
                        if (customerId == -101)
                        {
                            continue;
                        }
                        if (customerId == -201)
                        {
                            continue;
                        }
                        TreeNode customerNode = CreateTreeNode(NodeType.Customer, customerId, customerRow["CompanyName"].ToString(), customerRow["CompanyURL"].ToString(), (bool)customerRow["CustomerIsMatch"]);
                        customersTree.Nodes.Add(customerNode);
                        if (_currentUser.Settings.UserView.SelectedCustomerId == customerId)
                        {
                            customersTree.SelectedNode = customerNode;
                        }

                        // First and last follow the row position in the table. They decide where
                        // the previous-page and next-page nodes may appear.
                        bool isFirstCustomer = (i == 0);
                        bool isLastCustomer = (i == (ds.Tables[0].Rows.Count - 1));
                        PopulateContacts(customerRow, customerNode, isFirstCustomer, isLastCustomer);
                    }

                    // If the saved selection is not on this page, the root node is selected and
                    // any saved non-zero selection is cleared. The change is raised only after
                    // OnLoad has finished.
                    if (customersTree.SelectedNode != null || customersTree.Nodes.Count <= 0)
                    {
                        return;
                    }
                    customersTree.SelectedNode = customersTree.Nodes[0];
                    if (_currentUser.Settings.UserView.SelectedCustomerId == 0 && _currentUser.Settings.UserView.SelectedCustomerContactId == 0)
                    {
                        return;
                    }
                    _currentUser.Settings.UserView.SelectedCustomerContactId = _currentUser.Settings.UserView.SelectedCustomerId = 0;
                    if (_loaded)
                    {
                        OnSelectedCustomerChanged();
                    }
                }
            }
            finally
            {
                customersTree.EndUpdate();
                _treeRefreshing = false;
                RefreshToolbar();
            }
        }

        private void UpdatePagingControls()
        {
            UserSettings userSettings = _currentUser.Settings;
            MainWindowSettings mainWindowSettings = userSettings.WindowSettings.MainWindow;

            pnlPagingControls.Enabled = mainWindowSettings.CustomersTreePagingEnabled && (_countResult.PageCount > 1);
            pnlPagingControls.Visible = pnlPagingControls.Enabled;
            if (pnlPagingControls.Enabled)
            {
                tsbFirstPage.Enabled = (userSettings.UserView.CustomersTreePageNumber > 1);
                tsbPreviousPage.Enabled = tsbFirstPage.Enabled;
                // Maximum must be set before Value, or a page above the old Maximum would be
                // rejected.
                trkPage.Maximum = _countResult.PageCount;
                trkPage.Value = userSettings.UserView.CustomersTreePageNumber;
                tsbNextPage.Enabled = (userSettings.UserView.CustomersTreePageNumber < _countResult.PageCount);
                tsbLastPage.Enabled = tsbNextPage.Enabled;
                lblPageInfo.Text = string.Format("{0} {1} {2} {3} ({4} {5})",
                    _rm.GetString("customersControl_PageInfoPageLabel"),
                    userSettings.UserView.CustomersTreePageNumber.ToString(),
                    _rm.GetString("customersControl_PageInfoOfLabel"),
                    _countResult.PageCount.ToString(),
                    _countResult.NodeCount.ToString(),
                    _rm.GetString("customersControl_PageInfoItemsLabel"));
                lblCurrentPageSize.Text = string.Format("({0})", userSettings.UserView.CustomersTreePageSize.ToString());
                // The size label changes width with its number, so it and the "+" link are laid
                // out right to left from the "-" link.
                lblCurrentPageSize.Left = llDecreasePageSize.Left - (lblCurrentPageSize.Width + lblCurrentPageSize.Margin.Right + llDecreasePageSize.Margin.Left);
                llIncreasePageSize.Left = lblCurrentPageSize.Left - (llIncreasePageSize.Width + llIncreasePageSize.Margin.Right + lblCurrentPageSize.Margin.Left);
                // The page size cannot go below 10: at 15 one decrease gives 10 and then the link
                // is disabled.
                llDecreasePageSize.Enabled = (userSettings.UserView.CustomersTreePageSize > 10);
            }
        }

        /// <summary>
        /// Tag holds the record id, or a negative paging marker. Matching records are highlighted
        /// with system colours.
        /// </summary>
        private TreeNode CreateTreeNode(NodeType nodeType, int id, string text, string description, bool highlight)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = id;
            node.ToolTipText = description;
            node.ImageIndex = (int)nodeType;
            node.SelectedImageIndex = node.ImageIndex;
            if (highlight)
            {
                node.ForeColor = SystemColors.HotTrack;
                node.BackColor = SystemColors.ButtonFace;
            }
            return node;
        }

        private TreeNode CreateEllipsesNode(int id)
        {
            return CreateTreeNode(NodeType.Contact, id, "...", string.Empty, false);
        }

        /// <summary>
        /// A customer's contacts can be split across pages. Only the first customer on a page can
        /// get a "..." node to the previous page, and only the last customer can get one to the
        /// next page.
        /// </summary>
        private void PopulateContacts(DataRow customerRow, TreeNode customerNode, bool isFirstCustomer, bool isLastCustomer)
        {
            int matchingContacts = (int)customerRow["MatchingContacts"];
            DataRow[] contacts = customerRow.GetChildRows("CustomerContact");
            if (isFirstCustomer && (bool)customerRow["ContactsOnPreviousPage"])
            {
                // adding "previous page" node for first customer's contacts
                customerNode.Nodes.Add(CreateEllipsesNode(PreviousPage));
            }
            
            foreach (DataRow contactRow in contacts)
            {
                int contactId = (int)contactRow["CustomerContactId"];
                TreeNode contactNode = CreateTreeNode(NodeType.Contact, contactId, string.Format("{0}, {1}", contactRow["LastName"], contactRow["FirstName"]), contactRow["Email"].ToString(), (bool)contactRow["ContactIsMatch"]);
                if (_currentUser.Settings.UserView.SelectedCustomerContactId == contactId)
                {
                    customersTree.SelectedNode = contactNode;
                }
                customerNode.Nodes.Add(contactNode);
            }
            // The next-page node needs fewer contacts shown than match and a following page. For
            // example, 12 matching contacts with 5 shown, on page 2 of 3, adds the node.
            if (isLastCustomer && (contacts.Length != matchingContacts) && (_currentUser.Settings.UserView.CustomersTreePageNumber < _countResult.PageCount))
            {
                // adding "next page" node for last customer's contacts
                customerNode.Nodes.Add(CreateEllipsesNode(NextPage));
            }
            customerNode.Expand();
        }

        private void PerformSearch()
        {
            if (tbSearch.Text != _currentUser.Settings.UserView.CustomersTreeSearchValue)
            {
                _currentUser.Settings.UserView.CustomersTreeSearchValue = tbSearch.Text;
            }

            // Any new search starts again at page 1, since the old page may not exist in the new
            // results.
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;

            RefreshData();
        }

        #region User Settings Support
        public void InitFromUserSettings()
        {
            _initializing = true;
            
            try
            {
                tbSearch.Text = _currentUser.Settings.UserView.CustomersTreeSearchValue;

                // The field list is loaded only once. Later calls only reselect the saved field.
                if (cbSearchField.Items.Count == 0)
                {
                    List<SearchFieldComboBoxItem> items = new List<SearchFieldComboBoxItem>();
                    using (DataSet dsFields = new Fields().GetSearchFields(new[] { FieldRecordTypes.Customer, FieldRecordTypes.CustomerContact }))
                    {
                        if (dsFields != null && dsFields.Tables.Count > 0)
                        {
                            object recordTypeResult;
                            foreach (DataRow row in dsFields.Tables[0].Rows)
                            {
                                recordTypeResult = row["RecordType"];
                                items.Add(new SearchFieldComboBoxItem(
                                    _rm,
                                    recordTypeResult != DBNull.Value ? (FieldRecordTypes)recordTypeResult : FieldRecordTypes.None,
                                    row["FieldLabel"].ToString(),
                                    row["TableFieldName"].ToString()));
                            }
                        }
                    }
                    cbSearchField.Items.AddRange(items.ToArray());
                }

                foreach (SearchFieldComboBoxItem searchItem in cbSearchField.Items)
                {
                    // A saved field matches only when both its type and its field name match an
                    // entry.
                    if (searchItem.FieldType == _currentUser.Settings.UserView.CustomersTreeSearchFieldType && searchItem.SearchField == _currentUser.Settings.UserView.CustomersTreeSearchFieldString)
                    {
                        cbSearchField.SelectedItem = searchItem;
                        break;
                    }
                }
                // With no match, the first entry is selected and the saved field is reset to
                // "[ALL]" with type None.
                if (cbSearchField.SelectedIndex < 0)
                {
                    cbSearchField.SelectedIndex = 0;
                    _currentUser.Settings.UserView.CustomersTreeSearchFieldString = "[ALL]";
                    _currentUser.Settings.UserView.CustomersTreeSearchFieldType = FieldRecordTypes.None;
                }

                chkPageSearchResults.Checked = _currentUser.Settings.WindowSettings.MainWindow.CustomersTreePagingEnabled;
                chkShowAllContacts.Checked = _currentUser.Settings.UserView.CustomersTreeShowAllContactsForMatchingCustomers;

                projectSelectionControl.InitFromUserSettings();
            }
            finally
            {
                _initializing = false;
            }
        }
        #endregion

        #region Public Client API
        public void RefreshData()
        {
            RefreshData(false);
        }

        public void InvalidateSelectedProject()
        {
            projectSelectionControl.InvalidateSelectedProject();
        }

        public void AddCustomer()
        {
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            using (AddEditCustomerForm frm = new AddEditCustomerForm())
            {
                if (frm.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// If a contact is selected instead of a customer, the contact's customer is looked up so
        /// the new contact is added to the same customer.
        /// </summary>
        public void AddContact()
        {
            int customerId = _currentUser.Settings.UserView.SelectedCustomerId;
            if (customerId <= 0)
            {
                int customerContactId = _currentUser.Settings.UserView.SelectedCustomerContactId;
                if (customerContactId <= 0)
                {
                    return;
                }
                customerId = new Telrino.OnTime.DataLayer.CustomerContacts().GetByCustomerContactId(customerContactId).CustomerId;
            }
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            using (AddEditCustomerContactForm frm = new AddEditCustomerContactForm(customerId))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }
        }

        public void EditSelectedCustomer()
        {
            int id = _currentUser.Settings.UserView.SelectedCustomerId;
            if (id <= 0)
            {
                return;
            }
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            using (AddEditCustomerForm frm = new AddEditCustomerForm(id))
            {
                if (frm.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    RefreshData();
                }
            }
        }

        public void EditSelectedContact()
        {
            int contactId = _currentUser.Settings.UserView.SelectedCustomerContactId;
            if (contactId <= 0)
            {
                return;
            }
            int customerId = new Telrino.OnTime.DataLayer.CustomerContacts().GetByCustomerContactId(contactId).CustomerId;
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            using (AddEditCustomerContactForm frm = new AddEditCustomerContactForm(customerId, contactId))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    RefreshData();
                }
            }
        }

        public void DeleteSelectedCustomer()
        {
            int id = _currentUser.Settings.UserView.SelectedCustomerId;
            if (id <= 0)
            {
                return;
            }
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            if (MessageBox.Show(_rm.GetString("deleteCustomerConfirm"), _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            new Telrino.OnTime.DataLayer.Customers().Delete(id);
            // Deleting can remove pages, so the view returns to page 1 before the full refresh.
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            RefreshData();
        }

        public void DeleteSelectedContact()
        {
            int id = _currentUser.Settings.UserView.SelectedCustomerContactId;
            if (id <= 0)
            {
                return;
            }
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.General_Modify_Customers))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            if (MessageBox.Show(_rm.GetString("deleteCustomerContactConfirm"), _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            new Telrino.OnTime.DataLayer.CustomerContacts().Delete(id);
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            RefreshData();
        }
        #endregion
        #endregion

        #region Control Event Handlers
        private void tbSearch_KeyPress(object sender, KeyPressEventArgs ea)
        {
            if (ea.KeyChar == '\r')
            {
                ea.Handled = true;
                PerformSearch();
            }
        }

        private void tsbSearch_Click(object sender, EventArgs ea)
        {
            PerformSearch();
        }

        private void tsbClearSearch_Click(object sender, EventArgs ea)
        {
            tbSearch.Clear();
            PerformSearch();
        }

        /// <summary>
        /// Only shows or hides the options panel and swaps its icon and text. No search is run.
        /// </summary>
        private void tsbToggleSearchOptions_Click(object sender, EventArgs ea)
        {
            pnlSearchOptions.Visible = !pnlSearchOptions.Visible;

            tsbToggleSearchOptions.Image = pnlSearchOptions.Visible ? Resources.arrow_up_blue : Resources.arrow_down_blue;
            tsbToggleSearchOptions.Text = _rm.GetString(pnlSearchOptions.Visible ? "customersControl_HideSearchOptions" : "customersControl_ShowSearchOptions");
            tsbToggleSearchOptions.ToolTipText = tsbToggleSearchOptions.Text;
        }

        private void cbSearchField_SelectedIndexChanged(object sender, EventArgs ea)
        {
            // Items added during initialization, or a cleared selection, must not change the saved
            // field.
            if (_initializing == true || cbSearchField.SelectedItem == null)
            {
                return;
            }
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            SearchFieldComboBoxItem searchItem = (SearchFieldComboBoxItem)cbSearchField.SelectedItem;
            _currentUser.Settings.UserView.CustomersTreeSearchFieldString = searchItem.SearchField;
            _currentUser.Settings.UserView.CustomersTreeSearchFieldType = searchItem.FieldType;
            RefreshData();
        }

        private void chkShowAllContacts_CheckedChanged(object sender, EventArgs ea)
        {
            if (_initializing == true)
            {
                return;
            }

            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            _currentUser.Settings.UserView.CustomersTreeShowAllContactsForMatchingCustomers = chkShowAllContacts.Checked;

            RefreshData();
        }

        private void chkPageSearchResults_CheckedChanged(object sender, EventArgs ea)
        {
            if (_initializing == true)
            {
                return;
            }
            // Turning paging on or off changes the page count, so a full refresh with a recount
            // runs.
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            _currentUser.Settings.WindowSettings.MainWindow.CustomersTreePagingEnabled = chkPageSearchResults.Checked;
            RefreshData();
        }

        private void tsbAddCustomer_Click(object sender, EventArgs ea)
        {
            AddCustomer();
        }

        private void tsbAddContact_Click(object sender, EventArgs ea)
        {
            AddContact();
        }

        /// <summary>
        /// A contact id takes precedence. AfterSelect keeps only one of the two ids non-zero.
        /// </summary>
        private void tsbEditSelectedItem_Click(object sender, EventArgs ea)
        {
            if (_currentUser.Settings.UserView.SelectedCustomerContactId > 0)
            {
                EditSelectedContact();
            }
            else if (_currentUser.Settings.UserView.SelectedCustomerId > 0)
            {
                EditSelectedCustomer();
            }
        }

        private void tsbDeleteSelectedItem_Click(object sender, EventArgs ea)
        {
            if (_currentUser.Settings.UserView.SelectedCustomerContactId > 0)
            {
                DeleteSelectedContact();
            }
            else if (_currentUser.Settings.UserView.SelectedCustomerId > 0)
            {
                DeleteSelectedCustomer();
            }
        }

        private void tsbRefresh_Click(object sender, EventArgs ea)
        {
            RefreshData();
        }

        /// <summary>
        /// A right-click selects the node under the cursor, so the context menu acts on that node.
        /// </summary>
        private void customersTree_MouseDown(object sender, MouseEventArgs ea)
        {
            if (ea.Button == MouseButtons.Right)
            {
                customersTree.SelectedNode = customersTree.GetNodeAt(ea.X, ea.Y);
            }
        }

        /// <summary>
        /// Top-level nodes are customers and child nodes are contacts. A negative Tag is a "..."
        /// node: it moves one page, selects its parent customer and reloads without a recount.
        /// </summary>
        private void customersTree_AfterSelect(object sender, TreeViewEventArgs ea)
        {
            if (_treeRefreshing == true)
            {
                return;
            }

            int id = (int)ea.Node.Tag;
            if (id >= 0)
            {
                if (ea.Node.Parent == null)
                {
                    _currentUser.Settings.UserView.SelectedCustomerId = id;
                    _currentUser.Settings.UserView.SelectedCustomerContactId = 0;
                }
                else
                {
                    _currentUser.Settings.UserView.SelectedCustomerId = 0;
                    _currentUser.Settings.UserView.SelectedCustomerContactId = id;
                }
                OnSelectedCustomerChanged();
            }
            else
            {
                if (id == PreviousPage)
                {
                    _currentUser.Settings.UserView.CustomersTreePageNumber -= 1;
                }
                else
                {
                    _currentUser.Settings.UserView.CustomersTreePageNumber += 1;
                }

                int custId = (int)ea.Node.Parent.Tag;
                // The selection is saved before the reload so the rebuilt tree can select that
                // customer on the new page.
                if ((_currentUser.Settings.UserView.SelectedCustomerId != custId) || (_currentUser.Settings.UserView.SelectedCustomerContactId != 0))
                {
                    _currentUser.Settings.UserView.SelectedCustomerId = custId;
                    _currentUser.Settings.UserView.SelectedCustomerContactId = 0;
                    OnSelectedCustomerChanged();
                }
                RefreshData(true);
            }
        }

        private void tsbFirstPage_Click(object sender, EventArgs ea)
        {
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            RefreshData(true);
        }

        private void tsbPreviousPage_Click(object sender, EventArgs ea)
        {
            _currentUser.Settings.UserView.CustomersTreePageNumber -= 1;
            RefreshData(true);
        }

        /// <summary>
        /// Only the arrow and page keys commit a page change, so typing other keys does not reload.
        /// </summary>
        private void trkPage_KeyUp(object sender, KeyEventArgs ea)
        {
            if ((ea.KeyCode != Keys.Up) && (ea.KeyCode != Keys.Down) && (ea.KeyCode != Keys.PageUp) && (ea.KeyCode != Keys.PageDown))
            {
                return;
            }
            if (_currentUser.Settings.UserView.CustomersTreePageNumber != trkPage.Value)
            {
                _currentUser.Settings.UserView.CustomersTreePageNumber = trkPage.Value;
                RefreshData(true);
                ea.Handled = true;
            }
        }

        /// <summary>
        /// The page is committed on mouse release, so dragging the slider reloads once rather than
        /// at each step.
        /// </summary>
        private void trkPage_MouseUp(object sender, MouseEventArgs ea)
        {
            if (_currentUser.Settings.UserView.CustomersTreePageNumber != trkPage.Value)
            {
                _currentUser.Settings.UserView.CustomersTreePageNumber = trkPage.Value;
                RefreshData(true);
            }
        }

        private void tsbNextPage_Click(object sender, EventArgs ea)
        {
            _currentUser.Settings.UserView.CustomersTreePageNumber += 1;
            RefreshData(true);
        }

        private void tsbLastPage_Click(object sender, EventArgs ea)
        {
            // Uses the page count cached by the last full refresh.
            _currentUser.Settings.UserView.CustomersTreePageNumber = _countResult.PageCount;
            RefreshData(true);
        }

        /// <summary>
        /// A new page size changes the page count, so a full refresh with a recount runs.
        /// </summary>
        private void llIncreasePageSize_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ea)
        {
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            _currentUser.Settings.UserView.CustomersTreePageSize += 5;
            RefreshData();
        }

        private void llDecreasePageSize_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ea)
        {
            _currentUser.Settings.UserView.CustomersTreePageNumber = 1;
            _currentUser.Settings.UserView.CustomersTreePageSize -= 5;
            RefreshData();
        }

        private void tsbExpandAll_Click(object sender, EventArgs e)
        {
            customersTree.ExpandAll();
        }

        private void tsbCollapseAll_Click(object sender, EventArgs e)
        {
            customersTree.CollapseAll();
        }

        /// <summary>
        /// Cancelling the picker or answering No to the confirmation leaves the contact unchanged.
        /// The chosen id is read before the picker is disposed.
        /// </summary>
        private void tsbMoveContacts_Click(object sender, EventArgs e)
        {
            int contactId = _currentUser.Settings.UserView.SelectedCustomerContactId;
            if (contactId <= 0)
            {
                return;
            }
            DialogResult result;
            int newCustValue;
            using (SearchUsersForm form = new SearchUsersForm())
            {
                form.UserType = UserTypes.User;
                form.SearchOnlyCustomers = true;
                result = form.ShowDialog();
                if (result != DialogResult.OK || MessageBox.Show(_rm.GetString("manageCustomersForm_Message_MoveContacts"), _rm.GetString("manageCustomersForm_ConfirmMove"), MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                newCustValue = form.SelectedId;
            }
            Telrino.OnTime.DataLayer.CustomerContacts dlCustomerContacts = new Telrino.OnTime.DataLayer.CustomerContacts();
            CustomerContact contact = dlCustomerContacts.GetByCustomerContactId(_currentUser.Settings.UserView.SelectedCustomerContactId);
            // If the contact no longer exists, nothing is updated, but the tree still reloads.
            if (contact != null)
            {
                contact.CustomerId = newCustValue;
                dlCustomerContacts.UpdateCustomerContact(contact);
            }
            RefreshData();
        }

        private void miAddCustomer_Click(object sender, EventArgs e)
        {
            AddCustomer();
        }

        private void mi_AddContact_Click(object sender, EventArgs e)
        {
            AddContact();
        }

        private void miEditSelected_Click(object sender, EventArgs e)
        {
            tsbEditSelectedItem_Click(sender, e);
        }

        private void miDeleteSelected_Click(object sender, EventArgs e)
        {
            tsbDeleteSelectedItem_Click(sender, e);
        }
        #endregion

        private IContainer components;
        private ProjectSelectionControl projectSelectionControl;
        private TreeView customersTree;
        private Panel pnlSearch;
        private WinControls.DralelorToolStrip tsSearch;
        private TextBox tbSearch;
        private Label lblSearch;
        private ToolStripButton tsbSearch;
        private ToolStripButton tsbClearSearch;
        private ToolStripButton tsbToggleSearchOptions;
        private Panel pnlSearchOptions;
        private WinControls.DralelorToolStrip tsCustomers;
        private Panel pnlPagingControls;
        private CheckBox chkShowAllContacts;
        private ComboBox cbSearchField;
        private Label lblSearchField;
        private ToolStripButton tsbAddCustomer;
        private ToolStripButton tsbAddContact;
        private ToolStripButton tsbEditSelectedItem;
        private ToolStripButton tsbDeleteSelectedItem;
        private CheckBox chkPageSearchResults;
        private WinControls.DralelorToolStrip tsNavigateNext;
        private WinControls.DralelorToolStrip tsNavigatePrevious;
        private ToolStripButton tsbNextPage;
        private ToolStripButton tsbLastPage;
        private ToolStripButton tsbFirstPage;
        private ToolStripButton tsbPreviousPage;
        private TrackBar trkPage;
        private Label lblPageInfo;
        private Label lblCurrentPageSize;
        private ImageList nodeImages;
        private LinkLabel llDecreasePageSize;
        private LinkLabel llIncreasePageSize;
        private GroupBox gbSearch;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbExpandAll;
        private ToolStripButton tsbCollapseAll;
        private ToolStripButton tsbMoveContacts;
        private ToolStripSeparator toolStripSeparator2;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem miAddCustomer;
        private ToolStripMenuItem miEditSelected;
        private ToolStripMenuItem miDeleteSelected;
        private ToolStripMenuItem miAddContact;

        private void InitializeComponent()
        {
            components = new Container();
            customersTree = new TreeView();
            contextMenu = new ContextMenuStrip(components);
            miAddCustomer = new ToolStripMenuItem();
            miAddContact = new ToolStripMenuItem();
            miEditSelected = new ToolStripMenuItem();
            miDeleteSelected = new ToolStripMenuItem();
            nodeImages = new ImageList(components);
            pnlSearch = new Panel();
            tbSearch = new TextBox();
            tsSearch = new WinControls.DralelorToolStrip();
            tsbSearch = new ToolStripButton();
            tsbClearSearch = new ToolStripButton();
            tsbToggleSearchOptions = new ToolStripButton();
            lblSearch = new Label();
            pnlSearchOptions = new Panel();
            chkPageSearchResults = new CheckBox();
            chkShowAllContacts = new CheckBox();
            cbSearchField = new ComboBox();
            lblSearchField = new Label();
            pnlPagingControls = new Panel();
            llDecreasePageSize = new LinkLabel();
            llIncreasePageSize = new LinkLabel();
            lblCurrentPageSize = new Label();
            lblPageInfo = new Label();
            trkPage = new TrackBar();
            tsNavigateNext = new WinControls.DralelorToolStrip();
            tsbNextPage = new ToolStripButton();
            tsbLastPage = new ToolStripButton();
            tsNavigatePrevious = new WinControls.DralelorToolStrip();
            tsbFirstPage = new ToolStripButton();
            tsbPreviousPage = new ToolStripButton();
            gbSearch = new GroupBox();
            projectSelectionControl = new ProjectSelectionControl();
            tsCustomers = new WinControls.DralelorToolStrip();
            tsbAddCustomer = new ToolStripButton();
            tsbAddContact = new ToolStripButton();
            tsbEditSelectedItem = new ToolStripButton();
            tsbDeleteSelectedItem = new ToolStripButton();
            tsbRefresh = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            tsbMoveContacts = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            tsbExpandAll = new ToolStripButton();
            tsbCollapseAll = new ToolStripButton();
            contextMenu.SuspendLayout();
            pnlSearch.SuspendLayout();
            tsSearch.SuspendLayout();
            pnlSearchOptions.SuspendLayout();
            pnlPagingControls.SuspendLayout();
            ((ISupportInitialize)(trkPage)).BeginInit();
            tsNavigateNext.SuspendLayout();
            tsNavigatePrevious.SuspendLayout();
            gbSearch.SuspendLayout();
            tsCustomers.SuspendLayout();
            SuspendLayout();
            // 
            // customersTree
            // 
            customersTree.ContextMenuStrip = contextMenu;
            customersTree.Dock = DockStyle.Fill;
            customersTree.HideSelection = false;
            customersTree.HotTracking = true;
            customersTree.ImageIndex = 0;
            customersTree.ImageList = nodeImages;
            customersTree.Location = new Point(0, 218);
            customersTree.Name = "customersTree";
            customersTree.SelectedImageIndex = 0;
            customersTree.ShowLines = false;
            customersTree.ShowNodeToolTips = true;
            customersTree.Size = new Size(361, 296);
            customersTree.TabIndex = 2;
            customersTree.AfterSelect += new TreeViewEventHandler(customersTree_AfterSelect);
            customersTree.MouseDown += new MouseEventHandler(customersTree_MouseDown);
            // 
            // contextMenu
            // 
            contextMenu.Items.AddRange(new ToolStripItem[] { miAddCustomer, miAddContact, miEditSelected, miDeleteSelected });
            contextMenu.Name = "contextMenu";
            contextMenu.Size = new Size(290, 114);
            // 
            // miAddCustomer
            // 
            miAddCustomer.Image = Resources.businessmen_add;
            miAddCustomer.Name = "miAddCustomer";
            miAddCustomer.Size = new Size(298, 22);
            miAddCustomer.Text = "res_main_ContextMenu_Customers_New";
            miAddCustomer.Click += new EventHandler(miAddCustomer_Click);
            // 
            // miAddContact
            // 
            miAddContact.Image = Resources.businessman_add;
            miAddContact.Name = "miAddContact";
            miAddContact.Size = new Size(298, 22);
            miAddContact.Text = "res_main_ContextMenu_Contacts_New";
            miAddContact.Click += new EventHandler(mi_AddContact_Click);
            // 
            // miEditSelected
            // 
            miEditSelected.Image = Resources.edit;
            miEditSelected.Name = "miEditSelected";
            miEditSelected.Size = new Size(289, 22);
            miEditSelected.Text = "Customer/Contact Edit";
            miEditSelected.Click += new EventHandler(miEditSelected_Click);
            // 
            // miDeleteSelected
            // 
            miDeleteSelected.Image = Resources.delete2;
            miDeleteSelected.Name = "miDeleteSelected";
            miDeleteSelected.Size = new Size(289, 22);
            miDeleteSelected.Text = "Customer/Contact Delete";
            miDeleteSelected.Click += new EventHandler(miDeleteSelected_Click);
            // 
            // nodeImages
            // 
            nodeImages.ColorDepth = ColorDepth.Depth32Bit;
            nodeImages.ImageSize = new Size(16, 16);
            nodeImages.TransparentColor = Color.Transparent;
            // 
            // pnlSearch
            // 
            pnlSearch.Controls.Add(tbSearch);
            pnlSearch.Controls.Add(tsSearch);
            pnlSearch.Controls.Add(lblSearch);
            pnlSearch.Dock = DockStyle.Top;
            pnlSearch.Location = new Point(3, 90);
            pnlSearch.Name = "pnlSearch";
            pnlSearch.Size = new Size(355, 26);
            pnlSearch.TabIndex = 1;
            // 
            // tbSearch
            // 
            tbSearch.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            tbSearch.Location = new Point(210, 3);
            tbSearch.Name = "tbSearch";
            tbSearch.Size = new Size(55, 20);
            tbSearch.TabIndex = 1;
            tbSearch.KeyPress += new KeyPressEventHandler(tbSearch_KeyPress);
            // 
            // tsSearch
            // 
            tsSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tsSearch.Dock = DockStyle.None;
            tsSearch.GripStyle = ToolStripGripStyle.Hidden;
            tsSearch.Items.AddRange(new ToolStripItem[] { tsbSearch, tsbClearSearch, tsbToggleSearchOptions });
            tsSearch.Location = new Point(283, 3);
            tsSearch.Name = "tsSearch";
            tsSearch.RenderMode = ToolStripRenderMode.System;
            tsSearch.Size = new Size(72, 25);
            tsSearch.TabIndex = 2;
            // 
            // tsbSearch
            // 
            tsbSearch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbSearch.Image = Resources.find;
            tsbSearch.ImageTransparentColor = Color.Magenta;
            tsbSearch.Name = "tsbSearch";
            tsbSearch.Size = new Size(23, 22);
            tsbSearch.Text = "res_search";
            tsbSearch.Click += new EventHandler(tsbSearch_Click);
            // 
            // tsbClearSearch
            // 
            tsbClearSearch.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbClearSearch.Image = Resources.find_clear;
            tsbClearSearch.ImageTransparentColor = Color.Magenta;
            tsbClearSearch.Name = "tsbClearSearch";
            tsbClearSearch.Size = new Size(23, 22);
            tsbClearSearch.Text = "res_searchClear";
            tsbClearSearch.Click += new EventHandler(tsbClearSearch_Click);
            // 
            // tsbToggleSearchOptions
            // 
            tsbToggleSearchOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbToggleSearchOptions.Image = Resources.arrow_down_blue;
            tsbToggleSearchOptions.ImageTransparentColor = Color.Magenta;
            tsbToggleSearchOptions.Name = "tsbToggleSearchOptions";
            tsbToggleSearchOptions.Size = new Size(23, 22);
            tsbToggleSearchOptions.Text = "res_customersControl_ShowSearchOptions";
            tsbToggleSearchOptions.Click += new EventHandler(tsbToggleSearchOptions_Click);
            // 
            // lblSearch
            // 
            lblSearch.AutoSize = true;
            lblSearch.FlatStyle = FlatStyle.System;
            lblSearch.Location = new Point(3, 6);
            lblSearch.Name = "lblSearch";
            lblSearch.Size = new Size(201, 13);
            lblSearch.TabIndex = 0;
            lblSearch.Text = "res_customersControl_SearchValueLabel";
            // 
            // pnlSearchOptions
            // 
            pnlSearchOptions.Controls.Add(chkPageSearchResults);
            pnlSearchOptions.Controls.Add(chkShowAllContacts);
            pnlSearchOptions.Controls.Add(cbSearchField);
            pnlSearchOptions.Controls.Add(lblSearchField);
            pnlSearchOptions.Dock = DockStyle.Top;
            pnlSearchOptions.Location = new Point(3, 116);
            pnlSearchOptions.Name = "pnlSearchOptions";
            pnlSearchOptions.Size = new Size(355, 74);
            pnlSearchOptions.TabIndex = 2;
            pnlSearchOptions.Visible = false;
            // 
            // chkPageSearchResults
            // 
            chkPageSearchResults.AutoSize = true;
            chkPageSearchResults.FlatStyle = FlatStyle.System;
            chkPageSearchResults.Location = new Point(6, 54);
            chkPageSearchResults.Name = "chkPageSearchResults";
            chkPageSearchResults.Size = new Size(235, 18);
            chkPageSearchResults.TabIndex = 3;
            chkPageSearchResults.Text = "res_customersControl_PageCustomersTree";
            chkPageSearchResults.UseVisualStyleBackColor = true;
            chkPageSearchResults.CheckedChanged += new EventHandler(chkPageSearchResults_CheckedChanged);
            // 
            // chkShowAllContacts
            // 
            chkShowAllContacts.AutoSize = true;
            chkShowAllContacts.FlatStyle = FlatStyle.System;
            chkShowAllContacts.Location = new Point(6, 30);
            chkShowAllContacts.Name = "chkShowAllContacts";
            chkShowAllContacts.Size = new Size(245, 18);
            chkShowAllContacts.TabIndex = 2;
            chkShowAllContacts.Text = "res_customersControl_ShowAllContactsLabel";
            chkShowAllContacts.UseVisualStyleBackColor = true;
            chkShowAllContacts.CheckedChanged += new EventHandler(chkShowAllContacts_CheckedChanged);
            // 
            // cbSearchField
            // 
            cbSearchField.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            cbSearchField.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSearchField.FlatStyle = FlatStyle.System;
            cbSearchField.FormattingEnabled = true;
            cbSearchField.Location = new Point(205, 3);
            cbSearchField.Name = "cbSearchField";
            cbSearchField.Size = new Size(147, 21);
            cbSearchField.TabIndex = 1;
            cbSearchField.SelectedIndexChanged += new EventHandler(cbSearchField_SelectedIndexChanged);
            // 
            // lblSearchField
            // 
            lblSearchField.AutoSize = true;
            lblSearchField.FlatStyle = FlatStyle.System;
            lblSearchField.Location = new Point(3, 6);
            lblSearchField.Name = "lblSearchField";
            lblSearchField.Size = new Size(196, 13);
            lblSearchField.TabIndex = 0;
            lblSearchField.Text = "res_customersControl_SearchFieldLabel";
            // 
            // pnlPagingControls
            // 
            pnlPagingControls.Controls.Add(llDecreasePageSize);
            pnlPagingControls.Controls.Add(llIncreasePageSize);
            pnlPagingControls.Controls.Add(lblCurrentPageSize);
            pnlPagingControls.Controls.Add(lblPageInfo);
            pnlPagingControls.Controls.Add(trkPage);
            pnlPagingControls.Controls.Add(tsNavigateNext);
            pnlPagingControls.Controls.Add(tsNavigatePrevious);
            pnlPagingControls.Dock = DockStyle.Bottom;
            pnlPagingControls.Location = new Point(0, 514);
            pnlPagingControls.Name = "pnlPagingControls";
            pnlPagingControls.Size = new Size(361, 64);
            pnlPagingControls.TabIndex = 4;
            // 
            // llDecreasePageSize
            // 
            llDecreasePageSize.ActiveLinkColor = SystemColors.HotTrack;
            llDecreasePageSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            llDecreasePageSize.AutoSize = true;
            llDecreasePageSize.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            llDecreasePageSize.LinkBehavior = LinkBehavior.HoverUnderline;
            llDecreasePageSize.LinkColor = SystemColors.HotTrack;
            llDecreasePageSize.Location = new Point(346, 46);
            llDecreasePageSize.Margin = new Padding(0, 0, 3, 0);
            llDecreasePageSize.Name = "llDecreasePageSize";
            llDecreasePageSize.Size = new Size(12, 16);
            llDecreasePageSize.TabIndex = 6;
            llDecreasePageSize.TabStop = true;
            llDecreasePageSize.Text = "-";
            llDecreasePageSize.VisitedLinkColor = SystemColors.HotTrack;
            llDecreasePageSize.LinkClicked += new LinkLabelLinkClickedEventHandler(llDecreasePageSize_LinkClicked);
            // 
            // llIncreasePageSize
            // 
            llIncreasePageSize.ActiveLinkColor = SystemColors.HotTrack;
            llIncreasePageSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            llIncreasePageSize.AutoSize = true;
            llIncreasePageSize.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            llIncreasePageSize.LinkBehavior = LinkBehavior.HoverUnderline;
            llIncreasePageSize.LinkColor = SystemColors.HotTrack;
            llIncreasePageSize.Location = new Point(229, 46);
            llIncreasePageSize.Name = "llIncreasePageSize";
            llIncreasePageSize.Size = new Size(15, 16);
            llIncreasePageSize.TabIndex = 4;
            llIncreasePageSize.TabStop = true;
            llIncreasePageSize.Text = "+";
            llIncreasePageSize.VisitedLinkColor = SystemColors.HotTrack;
            llIncreasePageSize.LinkClicked += new LinkLabelLinkClickedEventHandler(llIncreasePageSize_LinkClicked);
            // 
            // lblCurrentPageSize
            // 
            lblCurrentPageSize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblCurrentPageSize.AutoSize = true;
            lblCurrentPageSize.FlatStyle = FlatStyle.System;
            lblCurrentPageSize.Location = new Point(250, 48);
            lblCurrentPageSize.Margin = new Padding(3, 0, 0, 0);
            lblCurrentPageSize.Name = "lblCurrentPageSize";
            lblCurrentPageSize.Size = new Size(96, 13);
            lblCurrentPageSize.TabIndex = 5;
            lblCurrentPageSize.Text = "lblCurrentPageSize";
            // 
            // lblPageInfo
            // 
            lblPageInfo.AutoSize = true;
            lblPageInfo.FlatStyle = FlatStyle.System;
            lblPageInfo.Location = new Point(3, 48);
            lblPageInfo.Name = "lblPageInfo";
            lblPageInfo.Size = new Size(60, 13);
            lblPageInfo.TabIndex = 3;
            lblPageInfo.Text = "lblPageInfo";
            // 
            // trkPage
            // 
            trkPage.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            trkPage.Location = new Point(58, 3);
            trkPage.Minimum = 1;
            trkPage.Name = "trkPage";
            trkPage.Size = new Size(248, 45);
            trkPage.TabIndex = 1;
            trkPage.Value = 1;
            trkPage.KeyUp += new KeyEventHandler(trkPage_KeyUp);
            trkPage.MouseUp += new MouseEventHandler(trkPage_MouseUp);
            // 
            // tsNavigateNext
            // 
            tsNavigateNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tsNavigateNext.Dock = DockStyle.None;
            tsNavigateNext.GripStyle = ToolStripGripStyle.Hidden;
            tsNavigateNext.Items.AddRange(new ToolStripItem[] { tsbNextPage, tsbLastPage });
            tsNavigateNext.Location = new Point(309, 3);
            tsNavigateNext.Name = "tsNavigateNext";
            tsNavigateNext.RenderMode = ToolStripRenderMode.Professional;
            tsNavigateNext.Size = new Size(49, 25);
            tsNavigateNext.TabIndex = 2;
            tsNavigateNext.Text = "toolStrip2";
            // 
            // tsbNextPage
            // 
            tsbNextPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbNextPage.Image = Resources.navigate_right;
            tsbNextPage.ImageTransparentColor = Color.Magenta;
            tsbNextPage.Name = "tsbNextPage";
            tsbNextPage.Size = new Size(23, 22);
            tsbNextPage.Click += new EventHandler(tsbNextPage_Click);
            // 
            // tsbLastPage
            // 
            tsbLastPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLastPage.Image = Resources.navigate_right2;
            tsbLastPage.ImageTransparentColor = Color.Magenta;
            tsbLastPage.Name = "tsbLastPage";
            tsbLastPage.Size = new Size(23, 22);
            tsbLastPage.Click += new EventHandler(tsbLastPage_Click);
            // 
            // tsNavigatePrevious
            // 
            tsNavigatePrevious.Dock = DockStyle.None;
            tsNavigatePrevious.GripStyle = ToolStripGripStyle.Hidden;
            tsNavigatePrevious.Items.AddRange(new ToolStripItem[] { tsbFirstPage, tsbPreviousPage });
            tsNavigatePrevious.Location = new Point(6, 3);
            tsNavigatePrevious.Name = "tsNavigatePrevious";
            tsNavigatePrevious.RenderMode = ToolStripRenderMode.Professional;
            tsNavigatePrevious.Size = new Size(49, 25);
            tsNavigatePrevious.TabIndex = 0;
            tsNavigatePrevious.Text = "toolStrip1";
            // 
            // tsbFirstPage
            // 
            tsbFirstPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbFirstPage.Image = Resources.navigate_left2;
            tsbFirstPage.ImageTransparentColor = Color.Magenta;
            tsbFirstPage.Name = "tsbFirstPage";
            tsbFirstPage.Size = new Size(23, 22);
            tsbFirstPage.Click += new EventHandler(tsbFirstPage_Click);
            // 
            // tsbPreviousPage
            // 
            tsbPreviousPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbPreviousPage.Image = Resources.navigate_left;
            tsbPreviousPage.ImageTransparentColor = Color.Magenta;
            tsbPreviousPage.Name = "tsbPreviousPage";
            tsbPreviousPage.Size = new Size(23, 22);
            tsbPreviousPage.Click += new EventHandler(tsbPreviousPage_Click);
            // 
            // gbSearch
            // 
            gbSearch.AutoSize = true;
            gbSearch.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gbSearch.Controls.Add(pnlSearchOptions);
            gbSearch.Controls.Add(pnlSearch);
            gbSearch.Controls.Add(projectSelectionControl);
            gbSearch.Dock = DockStyle.Top;
            gbSearch.FlatStyle = FlatStyle.System;
            gbSearch.Location = new Point(0, 0);
            gbSearch.Name = "gbSearch";
            gbSearch.Size = new Size(361, 193);
            gbSearch.TabIndex = 0;
            gbSearch.TabStop = false;
            gbSearch.Text = "res_customersControl_SearchHeader";
            // 
            // projectSelectionControl
            // 
            projectSelectionControl.Dock = DockStyle.Top;
            projectSelectionControl.Location = new Point(3, 16);
            projectSelectionControl.Name = "projectSelectionControl";
            projectSelectionControl.ProjectsData = null;
            projectSelectionControl.Size = new Size(355, 74);
            projectSelectionControl.TabIndex = 0;
            // 
            // tsCustomers
            // 
            tsCustomers.GripStyle = ToolStripGripStyle.Hidden;
            tsCustomers.Items.AddRange(new ToolStripItem[] { tsbAddCustomer, tsbAddContact, tsbEditSelectedItem, tsbDeleteSelectedItem, tsbRefresh, toolStripSeparator1, tsbMoveContacts, toolStripSeparator2, tsbExpandAll, tsbCollapseAll });
            tsCustomers.Location = new Point(0, 193);
            tsCustomers.Name = "tsCustomers";
            tsCustomers.RenderMode = ToolStripRenderMode.Professional;
            tsCustomers.Size = new Size(361, 25);
            tsCustomers.TabIndex = 1;
            // 
            // tsbAddCustomer
            // 
            tsbAddCustomer.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbAddCustomer.Image = Resources.businessmen_add;
            tsbAddCustomer.ImageTransparentColor = Color.Magenta;
            tsbAddCustomer.Name = "tsbAddCustomer";
            tsbAddCustomer.Size = new Size(23, 22);
            tsbAddCustomer.Text = "res_toolTipAddCustomer";
            tsbAddCustomer.Click += new EventHandler(tsbAddCustomer_Click);
            // 
            // tsbAddContact
            // 
            tsbAddContact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbAddContact.Image = Resources.businessman_add;
            tsbAddContact.ImageTransparentColor = Color.Magenta;
            tsbAddContact.Name = "tsbAddContact";
            tsbAddContact.Size = new Size(23, 22);
            tsbAddContact.Text = "res_toolTipAddCustomerContact";
            tsbAddContact.Click += new EventHandler(tsbAddContact_Click);
            // 
            // tsbEditSelectedItem
            // 
            tsbEditSelectedItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbEditSelectedItem.Image = Resources.edit;
            tsbEditSelectedItem.ImageTransparentColor = Color.Magenta;
            tsbEditSelectedItem.Name = "tsbEditSelectedItem";
            tsbEditSelectedItem.Size = new Size(23, 22);
            tsbEditSelectedItem.Text = "res_customersControl_EditCustomerTooltip";
            tsbEditSelectedItem.Click += new EventHandler(tsbEditSelectedItem_Click);
            // 
            // tsbDeleteSelectedItem
            // 
            tsbDeleteSelectedItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbDeleteSelectedItem.Image = Resources.delete2;
            tsbDeleteSelectedItem.ImageTransparentColor = Color.Magenta;
            tsbDeleteSelectedItem.Name = "tsbDeleteSelectedItem";
            tsbDeleteSelectedItem.Size = new Size(23, 22);
            tsbDeleteSelectedItem.Text = "res_customersControl_DeleteCustomerTooltip";
            tsbDeleteSelectedItem.Click += new EventHandler(tsbDeleteSelectedItem_Click);
            // 
            // tsbRefresh
            // 
            tsbRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbRefresh.Image = Resources.folder_refresh;
            tsbRefresh.ImageTransparentColor = Color.Magenta;
            tsbRefresh.Name = "tsbRefresh";
            tsbRefresh.Size = new Size(23, 22);
            tsbRefresh.Text = "res_customersControl_RefreshTooltip";
            tsbRefresh.Click += new EventHandler(tsbRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            // 
            // tsbMoveContacts
            // 
            tsbMoveContacts.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbMoveContacts.Image = Resources.users_into;
            tsbMoveContacts.ImageTransparentColor = Color.Magenta;
            tsbMoveContacts.Name = "tsbMoveContacts";
            tsbMoveContacts.Size = new Size(23, 22);
            tsbMoveContacts.ToolTipText = "res_manageCustomersForm_MoveContacts";
            tsbMoveContacts.Click += new EventHandler(tsbMoveContacts_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);
            // 
            // tsbExpandAll
            // 
            tsbExpandAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbExpandAll.Image = Resources.navigate_down2;
            tsbExpandAll.ImageTransparentColor = Color.Magenta;
            tsbExpandAll.Name = "tsbExpandAll";
            tsbExpandAll.Size = new Size(23, 22);
            tsbExpandAll.ToolTipText = "res_expandAll";
            tsbExpandAll.Click += new EventHandler(tsbExpandAll_Click);
            // 
            // tsbCollapseAll
            // 
            tsbCollapseAll.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbCollapseAll.Image = Resources.navigate_up2;
            tsbCollapseAll.ImageTransparentColor = Color.Magenta;
            tsbCollapseAll.Name = "tsbCollapseAll";
            tsbCollapseAll.Size = new Size(23, 22);
            tsbCollapseAll.ToolTipText = "res_collapseAll";
            tsbCollapseAll.Click += new EventHandler(tsbCollapseAll_Click);
            // 
            // CustomersTreeControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(customersTree);
            Controls.Add(pnlPagingControls);
            Controls.Add(tsCustomers);
            Controls.Add(gbSearch);
            Name = "CustomersTreeControl";
            Size = new Size(361, 578);
            contextMenu.ResumeLayout(false);
            pnlSearch.ResumeLayout(false);
            pnlSearch.PerformLayout();
            tsSearch.ResumeLayout(false);
            tsSearch.PerformLayout();
            pnlSearchOptions.ResumeLayout(false);
            pnlSearchOptions.PerformLayout();
            pnlPagingControls.ResumeLayout(false);
            pnlPagingControls.PerformLayout();
            ((ISupportInitialize)(trkPage)).EndInit();
            tsNavigateNext.ResumeLayout(false);
            tsNavigateNext.PerformLayout();
            tsNavigatePrevious.ResumeLayout(false);
            tsNavigatePrevious.PerformLayout();
            gbSearch.ResumeLayout(false);
            tsCustomers.ResumeLayout(false);
            tsCustomers.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
