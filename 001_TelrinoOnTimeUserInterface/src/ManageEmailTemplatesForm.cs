/*
 * Edits the notification email templates stored in one DataSet. A tree groups the templates by
 * template type, user type, item type and detail type, and selecting a leaf loads that template
 * into the editor controls. UpdateCurrentTemplate copies edits back into _currentTemplate when the
 * selection moves, a preview opens or a save runs, and queues the template in _dirtyTemplates if
 * it changed. Returning to a template reuses its queued copy, so unsaved edits survive navigation.
 * Bulk toolbar actions rewrite every template, and the sender and format actions save and reload
 * at once.
 */
using Telrino.OnTime.DataLayer;
using Telrino.Plugins.Mail;
using Telrino.WinControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface
{
    public class ManageEmailTemplatesForm : BaseForm
    {

        #region Data Members

        /// <summary>
        /// Chooses whether the body inserts and the format switch work on the HTML editor or on the
        /// plain rich text box. formatComboBox_SelectedIndexChanged keeps it in step with the
        /// selected MessageType.
        /// </summary>
        private bool _html = true;
        private ActivationKey _ak;
        private TreeView optionsTreeView;
        private GroupBox editorGroupBox;
        private Panel panel2;
        private Button saveButton;
        private Button previewButton;
        private Button moveFieldDownButton;
        private Button moveFieldUpButton;
        /// <summary>
        /// Reads field definitions. GetFields caches its results per item type in the four field
        /// DataSets below.
        /// </summary>
        private Telrino.OnTime.DataLayer.Fields _fields = new Telrino.OnTime.DataLayer.Fields();
        private Telrino.OnTime.DataLayer.EmailTemplates _emailTemplates = new EmailTemplates();
        /// <summary>
        /// Form-wide flag: some change has been made since the last save. The cancel button asks
        /// about saving only when this is set.
        /// </summary>
        private bool _dirty;

        /// <summary>
        /// Tracks changes to the template that is currently shown only. It is reset on each
        /// template switch and decides whether UpdateCurrentTemplate queues that template.
        /// </summary>
        private bool _currentDirty;
        /// <summary>
        /// HTML body as it was when it was loaded or converted. The Leave handler of the HTML
        /// editor compares against it to detect edits.
        /// </summary>
        private string _oldHTML;
        private CheckedListBox emailFieldsCheckedListBox;
        private RichTextBox templateBodyRichTextBox;
        private Button addSubjectFieldButton;
        private TextBox emailSubjectTextBox;
        private TextBox emailFromTextBox;
        private DataComboBox subjectFieldsComboBox;
        private DataComboBox formatComboBox;
        private Label label1;
        private Label label2;
        private Button addChangesButton;
        private Button addUrlButton;
        private Button addDetailsButton;
        private GroupBox templatesGroupBox;
        private Label label4;
        private Label label3;
        private Telrino.OnTime.DataLayer.NotificationSettings _ns;
        private Panel fieldsPanel;
        private Button cancelButton;
        private AxoHTMLEdit templateBodyHtmlEditor;
        private Panel panel3;
        /// <summary>
        /// Set while LoadTemplateDetails fills the controls, so that their change events do not
        /// mark the template dirty or convert the body.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// EmailTemplateId taken from the selected tree leaf. It is 0 when a grouping node is
        /// selected.
        /// </summary>
        private int _templateId;
        private EmailTemplate _currentTemplate;
        private Label notesLabel;
        /// <summary>
        /// All templates as loaded. Each EmailTemplate object is built from one of its rows.
        /// </summary>
        private DataSet _emailTemplatesDS;
        private DataSet _defectFields;

        private DataSet _featureFields;

        private DataSet _taskFields;

        private DataSet _incidentFields;
        private Button revertTemplateButton;
        private ToolStrip mainToolStrip;
        private ToolStripButton revertAllToolStripButton;
        private ToolStripButton updateEmailFromToolStripButton;
        private ToolStripDropDownButton formatToolStripDropDownButton;
        private ToolStripMenuItem htmlToolStripMenuItem;
        private ToolStripMenuItem textToolStripMenuItem;
        /// <summary>
        /// Templates with unsaved changes, at most one entry per EmailTemplateId. SaveTemplates
        /// writes all of them and then empties the list.
        /// </summary>
        private List<EmailTemplate> _dirtyTemplates = new List<EmailTemplate>();
        private ToolTip notesToolTip;
        private IContainer components;
        private Button addCommentsButton;
        private Button addWindowsLinkButton;

        #endregion

        public ManageEmailTemplatesForm(ActivationKey ak)
        {
            _ak = ak;
            InitializeComponent();
        }

        /// <summary>
        /// Also disposes the template DataSet and the cached field DataSets, each only if it was
        /// ever loaded.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if(_emailTemplatesDS != null)
                    _emailTemplatesDS.Dispose();
                if(_defectFields != null)
                    _defectFields.Dispose();
                if(_featureFields != null)
                    _featureFields.Dispose();
                if(_taskFields != null)
                    _taskFields.Dispose();
                if(_incidentFields != null)
                    _incidentFields.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Load Data

        /// <summary>
        /// Load order matters. The templates must be read before BuildOptionsMenu, whose first leaf
        /// selection loads a template, and _dirty is cleared afterwards so that this initial load
        /// does not count as an edit.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if(DesignMode)
                return;
            
            templateBodyHtmlEditor.htmlEditorControl.ShowImageLinks = false;
            // Without a resource manager nothing else is loaded and the editor stays empty.
            if(_rm == null)
                return;

            _ns = new NotificationSettingsHandler().GetNotificationSettings();
            GetEmailTemplates();
            GetMessageTypes();
            BuildOptionsMenu();
            _dirty = false;

            // Each tooltip key is built from a note type name, for example "emailTemplates_Notes_"
            // plus ChangeDetails. The subject combo box and its add button share the Subject note.
            notesToolTip.SetToolTip(addChangesButton, Utils.GetResourceString(_rm, "emailTemplates_Notes_" + EmailTemplate.EmailTemplateNoteType.ChangeDetails.ToString(), _gs.ItemTypeReplacementStrings));
            notesToolTip.SetToolTip(addDetailsButton, Utils.GetResourceString(_rm, "emailTemplates_Notes_" + EmailTemplate.EmailTemplateNoteType.ItemDetails.ToString(), _gs.ItemTypeReplacementStrings));
            notesToolTip.SetToolTip(addUrlButton, Utils.GetResourceString(_rm, "emailTemplates_Notes_" + EmailTemplate.EmailTemplateNoteType.ItemLink.ToString(), _gs.ItemTypeReplacementStrings));
            notesToolTip.SetToolTip(addWindowsLinkButton, Utils.GetResourceString(_rm, "emailTemplates_Notes_" + EmailTemplate.EmailTemplateNoteType.ItemWindowsLink.ToString(), _gs.ItemTypeReplacementStrings));
            notesToolTip.SetToolTip(subjectFieldsComboBox, Utils.GetResourceString(_rm, "emailTemplates_Notes_" + EmailTemplate.EmailTemplateNoteType.Subject.ToString(), _gs.ItemTypeReplacementStrings));
            notesToolTip.SetToolTip(addSubjectFieldButton, Utils.GetResourceString(_rm, "emailTemplates_Notes_" + EmailTemplate.EmailTemplateNoteType.Subject.ToString(), _gs.ItemTypeReplacementStrings));

            // Viewer licenses can browse and preview, but cannot edit, save or revert single
            // templates.
            if (_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.Viewer)
            {
                editorGroupBox.Enabled = false;
                saveButton.Enabled = false;
                revertTemplateButton.Enabled = false;
            }
        }

        /// <summary>
        /// Loads the fields of one item type on first use and returns the same DataSet after that.
        /// Item types outside Defect, Feature, Task and Incident give null.
        /// </summary>
        private DataSet GetFields(ItemTypes itemType)
        {
            switch (itemType)
            {
                case ItemTypes.Defect:
                        if(_defectFields == null)
                            _defectFields = _fields.GetByItemType(itemType);
                         return _defectFields;

                case ItemTypes.Feature:
                        if(_featureFields == null)
                            _featureFields = _fields.GetByItemType(itemType);
                         return _featureFields;

                case ItemTypes.Task:
                        if(_taskFields == null)
                            _taskFields = _fields.GetByItemType(itemType);
                         return _taskFields;

                case ItemTypes.Incident:
                        if(_incidentFields == null)
                            _incidentFields = _fields.GetByItemType(itemType);
                         return _incidentFields;
            }
            return null;
        }

        private void GetEmailTemplates()
        {
            _emailTemplatesDS = _emailTemplates.GetAllDataSet();
        }

        private void GetMessageTypes()
        {
            UIUtils.FillComboFromEnum(formatComboBox, typeof(MessageType), _rm);
        }

        /// <summary>
        /// Builds the four-level tree. Sorting the view first keeps rows of the same template type,
        /// item type and user type together, and the lookups reuse existing nodes, so each grouping
        /// node is added once. Only leaves get an int tag, the EmailTemplateId. Grouping nodes
        /// carry their enum value, and optionsTreeView_AfterSelect relies on that difference.
        /// </summary>
        private void BuildOptionsMenu()
        {
            optionsTreeView.SuspendLayout();
            var firstPass = true;
            _emailTemplatesDS.Tables[0].DefaultView.Sort = "EmailTemplateType, ItemType, UserType";
            foreach (DataRowView emailTemplateRecord in _emailTemplatesDS.Tables[0].DefaultView)
            {
                var emailTemplateType = (EmailTemplateType)emailTemplateRecord["EmailTemplateType"];
                var emailTemplateUserType = (UserTypes)emailTemplateRecord["UserType"];
                var emailTemplateItemType = (NotificationItemType)emailTemplateRecord["ItemType"];
                var emailTemplateTemplateDetailType = (EmailTemplateDetailType)emailTemplateRecord["EmailTemplateDetailType"];
                var emailTemplateTypeNode = GetNodeByEmailTemplateType(emailTemplateType);
                if(emailTemplateTypeNode == null)
                    emailTemplateTypeNode = AddNavigationNode(Utils.GetEnumResourceString(_rm, emailTemplateType), optionsTreeView, emailTemplateType);

                var userTypeNode = GetNodeByType(emailTemplateUserType, emailTemplateTypeNode);
                if (userTypeNode == null)
                    userTypeNode = AddNavigationNode(Utils.GetEnumResourceString(_rm, emailTemplateUserType), emailTemplateTypeNode, emailTemplateUserType);

                // Templates for item types whose main tab is hidden get no item or leaf node.
                // Their template type and user type nodes are still created.
                if (_gs.MainTabSettings.ShowTab(emailTemplateItemType.ToMainTab()))
                {
                    var itemTypeNode = GetNodeByType(emailTemplateItemType, userTypeNode);
                    if (itemTypeNode == null)
                    {
                        // Wiki templates use a fixed resource label. Other item types use the
                        // configured replacement name for the item type.
                        var nodeText = emailTemplateItemType == NotificationItemType.WIKI ? _rm.GetString("NotificationDetailType.WikiPage") : _gs.GetItemReplacementString(emailTemplateItemType.ToItemType());
                        itemTypeNode = AddNavigationNode(nodeText, userTypeNode, emailTemplateItemType);
                    }

                    var templateDetailTypeNode = GetNodeByType(emailTemplateTemplateDetailType, itemTypeNode);
                    if (templateDetailTypeNode == null)
                        templateDetailTypeNode = AddNavigationNode(Utils.GetEnumResourceString(_rm, emailTemplateTemplateDetailType), itemTypeNode, (int)emailTemplateRecord["EmailTemplateId"]);

                    // Selecting the first leaf raises AfterSelect, which loads that template into
                    // the editor.
                    if (firstPass)
                    {
                        optionsTreeView.SelectedNode = templateDetailTypeNode;
                        firstPass = false;
                    }
                }
            }

            optionsTreeView.ResumeLayout();
        }

        /// <summary>
        /// Searches only the root nodes. Every root is created with an EmailTemplateType tag, so
        /// the cast holds.
        /// </summary>
        private TreeNode GetNodeByEmailTemplateType(EmailTemplateType emailTemplateType)
        {
            foreach (TreeNode node in optionsTreeView.Nodes)
            {
                var nodeType = (EmailTemplateType) node.Tag;
                if(nodeType == emailTemplateType)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// Equals on the boxed tag matches only a tag of the same enum type and value. This works
        /// because all children of one parent are tagged with the same kind of value.
        /// </summary>
        private TreeNode GetNodeByType<T>(T type, TreeNode parent) where T : struct, IConvertible
        {
            foreach (TreeNode node in parent.Nodes)
            {
                if(node.Tag.Equals(type))
                    return node;
            }

            return null;
        }

        private TreeNode AddNavigationNode(string nodeText, TreeNode parentNode, object tag)
        {
            return AddNavigationNode(nodeText, null, parentNode, tag);
        }

        private TreeNode AddNavigationNode(string nodeText, TreeView treeView, object tag)
        {
            return AddNavigationNode(nodeText, treeView, null, tag);
        }

        /// <summary>
        /// The tree view wins when both targets are given. Passing neither one throws
        /// ArgumentException.
        /// </summary>
        private TreeNode AddNavigationNode(string nodeText, TreeView treeView, TreeNode parentNode, object tag)
        {
            var node = new TreeNode();
            node.Text = nodeText;
            node.Tag = tag;
            if (treeView != null)
                treeView.Nodes.Add(node);
            else if (parentNode != null)
                parentNode.Nodes.Add(node);
            else
                throw new ArgumentException();

            return node;
        }

        /// <summary>
        /// Fills the subject placeholder list. Real fields keep their FieldId as the value. Tokens
        /// such as {TITLE}, {DETAILTYPE} or {ALERTNAME} get the value 0, which
        /// addSubjectFieldButton_Click uses to tell them apart.
        /// </summary>
        private void LoadSubjectFields()
        {
            if (_currentTemplate.ItemType == NotificationItemType.WIKI)
            {
                subjectFieldsComboBox.Items.Clear();
                subjectFieldsComboBox.Items.Add(new DataComboBox.DataComboBoxItem("{TITLE}", 0));
            }
            else
            {
                var fieldsDS = GetFields(_currentTemplate.ItemType.ToItemType());
                // File and Image fields are filtered out of the copied table, so they never appear
                // as subject placeholders.
                UIUtils.FillCombo(subjectFieldsComboBox, DataTools.CopySubTable(fieldsDS.Tables[0], String.Format("FieldType NOT IN ({0}, {1})", (int)FieldTypes.File, (int)FieldTypes.Image), "").DefaultView, "FieldId", "FieldLabel");

                if (_currentTemplate.EmailTemplateDetailType == EmailTemplateDetailType.Change)
                {
                    subjectFieldsComboBox.Items.Add(new DataComboBox.DataComboBoxItem("{DETAILTYPE}", 0));
                    subjectFieldsComboBox.Items.Add(new DataComboBox.DataComboBoxItem("{DETAILCHANGETYPE}", 0));
                }
                else if(_currentTemplate.EmailTemplateType == EmailTemplateType.Alert)
                {
                    subjectFieldsComboBox.Items.Add(new DataComboBox.DataComboBoxItem("{ALERTNAME}", 0));
                }
            }

            subjectFieldsComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The list shows the template's stored fields first, checked and in their sorted order,
        /// followed by every other field unchecked. For example, with 3 stored fields of which 2
        /// still exist, index ends at 2 and the extra fields get display orders 2, 3, 4 and so on.
        /// </summary>
        private void LoadNotificationFields()
        {
            // Wiki templates have no field list. The list is left empty, and LoadTemplate hides
            // it.
            emailFieldsCheckedListBox.Items.Clear();
            if (_currentTemplate.ItemType == NotificationItemType.WIKI)
                return;

            var notificationEmailFields = _currentTemplate.EmailFields;
            // A template with no stored fields gets the default field set for its item type.
            if (notificationEmailFields == null || notificationEmailFields.Count == 0)
            {
                NotificationEmailFields.InitializeFields(null, _currentTemplate.ItemType.ToItemType(),
                                                         out notificationEmailFields);
            }

            notificationEmailFields.Sort();

            var index = 0;
            var fieldDS = GetFields(_currentTemplate.ItemType.ToItemType());
            foreach (var notificationEmailField in notificationEmailFields)
            {
                // Rows.Find looks the FieldId up through the table's primary key. Stored fields
                // whose definition no longer exists are dropped from the list.
                DataRow row = fieldDS.Tables[0].Rows.Find(notificationEmailField.FieldId);
                if (row != null)
                {
                    emailFieldsCheckedListBox.Items.Add(notificationEmailField, true);
                    index++;
                }
            }

            foreach (DataRow fieldRow in fieldDS.Tables[0].Rows)
            {
                Field field = Field.FromDataRow(fieldRow);
                // Adds a field only if the template does not list it already. File and Image
                // fields are left out, as in the subject list.
                if (
                    notificationEmailFields.Find(delegate(NotificationEmailField f) { return f.FieldId == field.FieldId; }) ==
                    null && field.FieldType != FieldTypes.File && field.FieldType != FieldTypes.Image)
                {
                    emailFieldsCheckedListBox.Items.Add(
                        new NotificationEmailField(string.Empty, false, index++, field.FieldLabel, field.FieldId), false);
                }
            }
        }

        /// <summary>
        /// Writes the editor controls back into _currentTemplate. The body comes from whichever
        /// editor matches the format. The field list is rebuilt from the checked items only, in
        /// on-screen order, and numbered from 1. For example, checked items at positions 0 and 3
        /// get display orders 1 and 2, and unchecked fields are not kept. When the template
        /// changed, its entry in _dirtyTemplates is replaced by this object.
        /// </summary>
        private void UpdateCurrentTemplate(bool addToDirtyList)
        {
            if (_currentTemplate != null)
            {
                _currentTemplate.EmailFrom = emailFromTextBox.Text;
                _currentTemplate.EmailSubject = emailSubjectTextBox.Text;
                _currentTemplate.MessageType = (MessageType)formatComboBox.GetSelectedItemValue();
                if (_currentTemplate.MessageType == MessageType.Html)
                {
                    _currentTemplate.EmailBody = templateBodyHtmlEditor.HTML;
                }
                else
                {
                    _currentTemplate.EmailBody = templateBodyRichTextBox.Text;
                }

                _currentTemplate.EmailFields.Clear();
                var displayOrder = 0;
                foreach (int index in emailFieldsCheckedListBox.CheckedIndices)
                {
                    var field = (NotificationEmailField)emailFieldsCheckedListBox.Items[index];
                    field.IncludeInEmail = true;
                    field.DisplayOrder = ++displayOrder;
                    _currentTemplate.EmailFields.Add(field);
                }

                if (_currentDirty)
                {
                    var originalTemplate = _dirtyTemplates.Find(t => t.EmailTemplateId == _currentTemplate.EmailTemplateId);
                    if(originalTemplate != null)
                        _dirtyTemplates.Remove(originalTemplate);
                    _dirtyTemplates.Add(_currentTemplate);
                }
            }
        }

        /// <summary>
        /// Switches the editor to _templateId. The outgoing template is saved into the dirty list
        /// first, then the queued copy of the new one is used if there is one, otherwise a fresh
        /// copy from its row. _currentDirty is cleared only after the controls are filled.
        /// </summary>
        private void LoadTemplate()
        {
            DataRow[] rows = _emailTemplatesDS.Tables[0].Select("EmailTemplateId=" + _templateId);
            if (rows.Length != 1)
                return;

            UpdateCurrentTemplate(true);

            _currentTemplate = _dirtyTemplates.Find(t => t.EmailTemplateId == _templateId);
            if (_currentTemplate == null)
                _currentTemplate = EmailTemplate.EmailTemplateFromDataRow(rows[0]);

            LoadTemplateDetails();
            _currentDirty = false;

            // Past-due templates cannot take subject fields, details or links.
            addSubjectFieldButton.Enabled =
                subjectFieldsComboBox.Enabled =
                addDetailsButton.Enabled =
                addUrlButton.Enabled = addWindowsLinkButton.Enabled = _currentTemplate.EmailTemplateDetailType != EmailTemplateDetailType.PastDue;
            // The Windows link is offered only for non-User recipient types and non-wiki items.
            // For alerts it is further limited to the Due detail type.
            addWindowsLinkButton.Visible = _currentTemplate.UserType != UserTypes.User && _currentTemplate.ItemType != NotificationItemType.WIKI;
            if (addWindowsLinkButton.Visible && _currentTemplate.ItemType != NotificationItemType.WIKI && _currentTemplate.EmailTemplateType == EmailTemplateType.Alert)
                addWindowsLinkButton.Visible = _currentTemplate.EmailTemplateDetailType == EmailTemplateDetailType.Due;

            // Wiki templates have no field list, so the list, its move buttons and the details
            // button are hidden.
            moveFieldDownButton.Visible =
                moveFieldUpButton.Visible =
                addDetailsButton.Visible = emailFieldsCheckedListBox.Visible = _currentTemplate.ItemType != NotificationItemType.WIKI;

            addCommentsButton.Visible = _currentTemplate.ItemType == NotificationItemType.WIKI && (_currentTemplate.EmailTemplateDetailType == EmailTemplateDetailType.Edited || _currentTemplate.EmailTemplateDetailType == EmailTemplateDetailType.Change);
        }

        /// <summary>
        /// Setting the format combo first raises its change handler while _initializing is set, so
        /// that handler only switches editor visibility and does not convert the body. _oldHTML is
        /// refreshed for HTML bodies so that the Leave check starts clean.
        /// </summary>
        private void LoadTemplateDetails()
        {
            _initializing = true;
            formatComboBox.SelectItemByValue((int)_currentTemplate.MessageType);
            LoadSubjectFields();
            LoadNotificationFields();
            emailFromTextBox.Text = _currentTemplate.EmailFrom;
            emailSubjectTextBox.Text = _currentTemplate.EmailSubject;
            if (_currentTemplate.MessageType == MessageType.Html)
            {
                templateBodyHtmlEditor.HTML = _currentTemplate.EmailBody;
                _oldHTML = templateBodyHtmlEditor.HTML;
            }
            else
            {
                templateBodyRichTextBox.Text = _currentTemplate.EmailBody;
            }
            _initializing = false;
        }

        /// <summary>
        /// Pulls the latest edits into the current template, then saves every queued template and
        /// clears both dirty flags.
        /// </summary>
        private void SaveTemplates()
        {
            if (_ak.ActivationKeyLicenseType != ActivationKey.LicenseType.Viewer)
                UpdateCurrentTemplate(true);
            foreach (var template in _dirtyTemplates)
            {
                _emailTemplates.Save(template);
            }
            _dirtyTemplates.Clear();
            _dirty = _currentDirty = false;
        }

        /// <summary>
        /// Reloads the DataSet after saving so that later template loads read the saved values,
        /// then reloads the same template. _currentDirty is false by then, so LoadTemplate does not
        /// queue it again.
        /// </summary>
        private void SaveAndReload()
        {
            if(_ak.ActivationKeyLicenseType == ActivationKey.LicenseType.Viewer)
                return;
            SaveTemplates();
            if(_emailTemplatesDS != null)
                _emailTemplatesDS.Dispose();
            GetEmailTemplates();
            LoadTemplate();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Copies the current edits into the template so that the preview shows them.
        /// </summary>
        private void previewButton_Click(object sender, EventArgs e)
        {
            UpdateCurrentTemplate(false);
            using(var previewForm = new PreviewForm())
            {
                previewForm.EmailTemplate = _currentTemplate;
                previewForm.ShowDialog();
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            SaveTemplates();
            Close();
        }

        /// <summary>
        /// Yes saves and closes. No closes without saving. Cancel sets DialogResult to None so that
        /// the form stays open.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            if(_dirty)
            {
                var result = MessageBox.Show(_rm.GetString("emailTemplates_SaveChanges_Message"),
                                             _rm.GetString("emailTemplates_SaveChanges_Header"), MessageBoxButtons.YesNoCancel);
                if(result == DialogResult.Yes)
                    SaveTemplates();
                else if (result == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }
                

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Revert changes only _currentTemplate in memory. The template is flagged dirty so that
        /// the next UpdateCurrentTemplate or save queues it.
        /// </summary>
        private void revertTemplateButton_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(_rm.GetString("emailTemplates_Revert_Message"),
                             _rm.GetString("emailTemplates_Revert_Header"), MessageBoxButtons.YesNo);
            if(result == DialogResult.Yes)
            {
                _currentTemplate.Revert(_rm, _gs);
                _dirty = _currentDirty = true;
                LoadTemplateDetails();
            }
        }

        #endregion

        /// <summary>
        /// Grouping nodes have enum tags and give 0. Selecting a grouping node moves the selection
        /// to its first child, which raises AfterSelect again until a leaf is reached and loaded.
        /// </summary>
        private void optionsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _templateId = e.Node.Tag is int ? (int) e.Node.Tag : 0;
            if (_templateId != 0)
            {
                LoadTemplate();
                return;
            }

            e.Node.TreeView.SelectedNode = e.Node.FirstNode;
        }

        /// <summary>
        /// Works only for one selected item that is not already at the top. Removing and
        /// reinserting an item drops its check state, so the check is restored by hand. For
        /// example, a checked item at 3 moves to 2 and stays checked.
        /// </summary>
        private void moveFieldUpButton_Click(object sender, EventArgs e)
        {
            if (emailFieldsCheckedListBox.SelectedIndex <= 0 || emailFieldsCheckedListBox.SelectedIndices.Count != 1) return;
            var selectedIndex = emailFieldsCheckedListBox.SelectedIndex;
            var isChecked = emailFieldsCheckedListBox.CheckedIndices.Contains(selectedIndex);
            var selectedItem = emailFieldsCheckedListBox.Items[selectedIndex] as NotificationEmailField;
            emailFieldsCheckedListBox.Items.RemoveAt(selectedIndex);
            selectedIndex--;
            emailFieldsCheckedListBox.Items.Insert(selectedIndex, selectedItem);
            if (isChecked)
            {
                emailFieldsCheckedListBox.SetItemChecked(selectedIndex, true);
            }

            emailFieldsCheckedListBox.SelectedIndex = selectedIndex;
            _dirty = _currentDirty = true;
        }

        /// <summary>
        /// Same as moving up, but the last item cannot move down.
        /// </summary>
        private void moveFieldDownButton_Click(object sender, EventArgs e)
        {
            if (emailFieldsCheckedListBox.SelectedIndex == emailFieldsCheckedListBox.Items.Count - 1 || emailFieldsCheckedListBox.SelectedIndices.Count != 1) return;
            var selectedIndex = emailFieldsCheckedListBox.SelectedIndex;
            var isChecked = emailFieldsCheckedListBox.CheckedIndices.Contains(selectedIndex);
            var selectedItem = emailFieldsCheckedListBox.Items[selectedIndex] as NotificationEmailField;
            emailFieldsCheckedListBox.Items.RemoveAt(selectedIndex);
            selectedIndex++;
            emailFieldsCheckedListBox.Items.Insert(selectedIndex, selectedItem);
            if(isChecked)
            {
                emailFieldsCheckedListBox.SetItemChecked(selectedIndex, true);
            }

            emailFieldsCheckedListBox.SelectedIndex = selectedIndex;
            _dirty = _currentDirty = true;
        }

        /// <summary>
        /// Values of 0 or less are the tokens from LoadSubjectFields. They are appended as they are
        /// only for Change, Due and PastDue details and for wiki templates. Any other case adds
        /// nothing.
        /// </summary>
        private void addSubjectFieldButton_Click(object sender, EventArgs e)
        {
            var fieldId = subjectFieldsComboBox.GetSelectedItemValue();
            if(fieldId <= 0)
            {
                if (_currentTemplate.EmailTemplateDetailType ==  EmailTemplateDetailType.Change || _currentTemplate.ItemType == NotificationItemType.WIKI
                || _currentTemplate.EmailTemplateDetailType == EmailTemplateDetailType.Due || _currentTemplate.EmailTemplateDetailType == EmailTemplateDetailType.PastDue)
                    emailSubjectTextBox.AppendText(subjectFieldsComboBox.GetSelectedItemText());
                return;
            }
           
            // A field becomes a placeholder of the form <<id:label>>. For example, field 12
            // labelled Status gives <<12:Status>>. If the field row is missing, the label part
            // stays empty, as in <<12:>>.
            System.Text.StringBuilder field = new System.Text.StringBuilder();
            field.Append("<<");
            field.Append(fieldId.ToString());
            field.Append(":");
            if (fieldId > 0)
            {
                var row = GetFields(_currentTemplate.ItemType.ToItemType()).Tables[0].Rows.Find(fieldId);
                if (row != null)
                {
                    field.Append(row["FieldLabel"].ToString());
                }
            }
            else
            {
                field.Append(subjectFieldsComboBox.GetSelectedItemText());
            }

            field.Append(">>");

            emailSubjectTextBox.AppendText(field.ToString());
        }

        private void addDetailsButton_Click(object sender, EventArgs e)
        {
            AddBodyText("{ITEMDETAILS}");
        }

        private void addCommentsButton_Click(object sender, EventArgs e)
        {
            AddBodyText("{COMMENT}");
        }

        private void addUrlButton_Click(object sender, EventArgs e)
        {
            AddBodyText("{ITEMLINK}");
        }

        private void addWindowsLinkButton_Click(object sender, EventArgs e)
        {
            AddBodyText("{ITEMWINDOWSLINK}");
        }

        private void addChangesButton_Click(object sender, EventArgs e)
        {
            AddBodyText("{CHANGEDETAILS}");
        }

        /// <summary>
        /// Placeholder tokens go into the editor that matches the current format. Plain text also
        /// gets a line break after each token.
        /// </summary>
        private void AddBodyText(string text)
        {
            if (_html)
            {
                templateBodyHtmlEditor.StampHTML(text, true);
            }
            else
            {
                templateBodyRichTextBox.AppendText(text);
                templateBodyRichTextBox.AppendText(Environment.NewLine);
            }
        }

        /// <summary>
        /// Outside initialization, switching format converts the current body into the other editor
        /// with TextHelper and marks the template dirty. Either way, only the matching editor is
        /// shown.
        /// </summary>
        private void formatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MessageType format = (MessageType)formatComboBox.GetSelectedItemValue();
            _html = format == MessageType.Html;
            if (_initializing == false)
            {
                string html;
                if (_html)
                {
                    html = templateBodyRichTextBox.Text;
                    templateBodyHtmlEditor.HTML = TextHelper.ConvertTextToHtml(html);
                    _oldHTML = templateBodyHtmlEditor.HTML;
                }
                else
                {
                    html = templateBodyHtmlEditor.HTML;
                    templateBodyRichTextBox.Text = TextHelper.ConvertHtmlToText(html);
                }

                _dirty = _currentDirty = true;
            }

            templateBodyHtmlEditor.Visible = _html;
            templateBodyRichTextBox.Visible = !_html;
        }

        private void emailFromTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_initializing == false)
            {
                _dirty = _currentDirty = true;
            }
        }

        private void emailSubjectTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_initializing == false)
            {
                _dirty = _currentDirty = true;
            }
        }

        private void templateBodyRichTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_initializing == false)
            {
                _dirty = _currentDirty = true;
            }
        }

        private void emailFieldsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_initializing == false)
            {
                _dirty = _currentDirty = true;
            }
        }

        /// <summary>
        /// Compares the HTML on focus loss with the baseline stored when it was loaded or
        /// converted.
        /// </summary>
        private void templateBodyHtmlEditor_Leave(object sender, EventArgs e)
        {
            if (!_oldHTML.Equals(templateBodyHtmlEditor.HTML))
            {
                _dirty = _currentDirty = true;
            }
        }

        /// <summary>
        /// Reverts every template. The current one is reverted in place and flagged dirty, so it is
        /// queued on the next update or save. Every other template is rebuilt from its DataSet row,
        /// reverted and queued, which replaces any pending copy because the list is cleared first.
        /// Nothing is saved until the user saves.
        /// </summary>
        private void revertAllToolStripButton_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(_rm.GetString("emailTemplates_RevertAll_Message"),
                             _rm.GetString("emailTemplates_Revert_Header"), MessageBoxButtons.YesNo);
            if(result == DialogResult.Yes)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    _dirtyTemplates.Clear();
                    _currentTemplate.Revert(_rm, _gs);
                    _dirty = _currentDirty = true;
                    foreach (DataRow row in _emailTemplatesDS.Tables[0].Rows)
                    {
                        var template = EmailTemplate.EmailTemplateFromDataRow(row);
                        if (template.EmailTemplateId != _currentTemplate.EmailTemplateId)
                        {
                            template.Revert(_rm, _gs);
                            _dirtyTemplates.Add(template);
                        }
                    }

                    LoadTemplateDetails();
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
                
            }            
        }

        /// <summary>
        /// Sets one sender on every template and saves at once. The input box is given a default
        /// value. Clearing the list first means that each other template is rebuilt from its loaded
        /// DataSet row, not from a pending copy.
        /// </summary>
        private void updateEmailFromToolStripButton_Click(object sender, EventArgs e)
        {
            var result = MessageBox.Show(_rm.GetString("emailTemplates_UpdateAllFrom_Message"),
                             _rm.GetString("emailTemplates_UpdateAll_Header"), MessageBoxButtons.YesNo);
            if(result == DialogResult.Yes)
            {
                string email;
                var dr = UIUtils.InputBox(_rm.GetString("emailTemplates_UpdateFrom_Title"),
                                          _rm.GetString("emailTemplates_UpdateFrom_Title"),
                                          _rm.GetString("emailTemplates_UpdateFrom_Label"),
                                          "notifications@mailer.example", out email);
                if(dr == DialogResult.OK)
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        _dirtyTemplates.Clear();
                        _currentTemplate.EmailFrom = email;
                        _dirtyTemplates.Add(_currentTemplate);
                        _dirty = _currentDirty = true;
                        foreach(DataRow row in _emailTemplatesDS.Tables[0].Rows)
                        {
                            var template = EmailTemplate.EmailTemplateFromDataRow(row);
                            if(template.EmailTemplateId != _currentTemplate.EmailTemplateId)
                            {
                                template.EmailFrom = email;
                                _dirtyTemplates.Add(template);
                            }
                        }

                        // Refreshes the controls from the updated template before SaveAndReload,
                        // whose UpdateCurrentTemplate would otherwise copy the old sender back
                        // from the text box.
                        LoadTemplateDetails();
                        SaveAndReload();
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        private void htmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateAllFormats(true);
        }

        private void textToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateAllFormats(false);
        }

        /// <summary>
        /// Applies one MessageType to all templates through UpdateFormat. It rebuilds the other
        /// templates from their rows, refreshes the controls from the current template and saves
        /// and reloads, just like the sender update.
        /// </summary>
        private void UpdateAllFormats(bool html)
        {
            var result = MessageBox.Show(_rm.GetString("emailTemplates_UpdateAllFormat_Message"),
                             _rm.GetString("emailTemplates_UpdateAll_Header"), MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    _dirtyTemplates.Clear();
                    MessageType messageType = MessageType.Html;
                    if(!html)
                        messageType = MessageType.Text;

                    _currentTemplate.UpdateFormat(messageType);
                    _dirtyTemplates.Add(_currentTemplate);
                    _dirty = _currentDirty = true;
                    foreach(DataRow row in _emailTemplatesDS.Tables[0].Rows)
                    {
                        var template = EmailTemplate.EmailTemplateFromDataRow(row);
                        if(template.EmailTemplateId != _currentTemplate.EmailTemplateId)
                        {
                            template.UpdateFormat(messageType);
                            _dirtyTemplates.Add(template);
                        }
                    }

                    LoadTemplateDetails();
                    SaveAndReload();
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        #region Designer Code
        /// <summary>
        /// Designer layout. The HTML editor and the rich text box share the same bounds and only
        /// one is visible at a time. The cancel button also serves as the form's CancelButton, so
        /// Escape runs the same save prompt.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageEmailTemplatesForm));
            this.optionsTreeView = new System.Windows.Forms.TreeView();
            this.editorGroupBox = new System.Windows.Forms.GroupBox();
            this.fieldsPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.emailFieldsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.addChangesButton = new System.Windows.Forms.Button();
            this.moveFieldUpButton = new System.Windows.Forms.Button();
            this.addUrlButton = new System.Windows.Forms.Button();
            this.moveFieldDownButton = new System.Windows.Forms.Button();
            this.addCommentsButton = new System.Windows.Forms.Button();
            this.addWindowsLinkButton = new System.Windows.Forms.Button();
            this.addDetailsButton = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.formatComboBox = new Telrino.WinControls.DataComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.addSubjectFieldButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.emailSubjectTextBox = new System.Windows.Forms.TextBox();
            this.subjectFieldsComboBox = new Telrino.WinControls.DataComboBox();
            this.emailFromTextBox = new System.Windows.Forms.TextBox();
            this.templateBodyRichTextBox = new System.Windows.Forms.RichTextBox();
            this.templateBodyHtmlEditor = new Telrino.WinControls.AxoHTMLEdit();
            this.notesLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.revertTemplateButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.previewButton = new System.Windows.Forms.Button();
            this.templatesGroupBox = new System.Windows.Forms.GroupBox();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.revertAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.updateEmailFromToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.formatToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.htmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notesToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.editorGroupBox.SuspendLayout();
            this.fieldsPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.templatesGroupBox.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // optionsTreeView
            // 
            this.optionsTreeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.optionsTreeView.FullRowSelect = true;
            this.optionsTreeView.HideSelection = false;
            this.optionsTreeView.Location = new System.Drawing.Point(3, 16);
            this.optionsTreeView.Name = "optionsTreeView";
            this.optionsTreeView.Size = new System.Drawing.Size(207, 586);
            this.optionsTreeView.TabIndex = 1;
            this.optionsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.optionsTreeView_AfterSelect);
            // 
            // editorGroupBox
            // 
            this.editorGroupBox.Controls.Add(this.fieldsPanel);
            this.editorGroupBox.Controls.Add(this.panel3);
            this.editorGroupBox.Controls.Add(this.templateBodyRichTextBox);
            this.editorGroupBox.Controls.Add(this.templateBodyHtmlEditor);
            this.editorGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editorGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.editorGroupBox.Location = new System.Drawing.Point(210, 74);
            this.editorGroupBox.Name = "editorGroupBox";
            this.editorGroupBox.Size = new System.Drawing.Size(704, 490);
            this.editorGroupBox.TabIndex = 1;
            this.editorGroupBox.TabStop = false;
            this.editorGroupBox.Text = "res_emailTemplates_Details_Group_Title";
            // 
            // fieldsPanel
            // 
            this.fieldsPanel.Controls.Add(this.label2);
            this.fieldsPanel.Controls.Add(this.emailFieldsCheckedListBox);
            this.fieldsPanel.Controls.Add(this.addChangesButton);
            this.fieldsPanel.Controls.Add(this.moveFieldUpButton);
            this.fieldsPanel.Controls.Add(this.addUrlButton);
            this.fieldsPanel.Controls.Add(this.moveFieldDownButton);
            this.fieldsPanel.Controls.Add(this.addCommentsButton);
            this.fieldsPanel.Controls.Add(this.addWindowsLinkButton);
            this.fieldsPanel.Controls.Add(this.addDetailsButton);
            this.fieldsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.fieldsPanel.Location = new System.Drawing.Point(471, 97);
            this.fieldsPanel.Name = "fieldsPanel";
            this.fieldsPanel.Size = new System.Drawing.Size(230, 390);
            this.fieldsPanel.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(222, 28);
            this.label2.TabIndex = 8;
            this.label2.Text = "res_emailTemplates_PlaceHolders_Label";
            // 
            // emailFieldsCheckedListBox
            // 
            this.emailFieldsCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.emailFieldsCheckedListBox.CheckOnClick = true;
            this.emailFieldsCheckedListBox.FormattingEnabled = true;
            this.emailFieldsCheckedListBox.HorizontalScrollbar = true;
            this.emailFieldsCheckedListBox.Location = new System.Drawing.Point(8, 183);
            this.emailFieldsCheckedListBox.Name = "emailFieldsCheckedListBox";
            this.emailFieldsCheckedListBox.Size = new System.Drawing.Size(168, 184);
            this.emailFieldsCheckedListBox.TabIndex = 5;
            this.emailFieldsCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.emailFieldsCheckedListBox_ItemCheck);
            // 
            // addChangesButton
            // 
            this.addChangesButton.Location = new System.Drawing.Point(6, 65);
            this.addChangesButton.Name = "addChangesButton";
            this.addChangesButton.Size = new System.Drawing.Size(132, 23);
            this.addChangesButton.TabIndex = 7;
            this.addChangesButton.Text = "res_emailTemplates_InsertChanges_Button";
            this.addChangesButton.UseVisualStyleBackColor = true;
            this.addChangesButton.Click += new System.EventHandler(this.addChangesButton_Click);
            // 
            // moveFieldUpButton
            // 
            this.moveFieldUpButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.arrow_up_blue;
            this.moveFieldUpButton.Location = new System.Drawing.Point(182, 183);
            this.moveFieldUpButton.Name = "moveFieldUpButton";
            this.moveFieldUpButton.Size = new System.Drawing.Size(28, 23);
            this.moveFieldUpButton.TabIndex = 6;
            this.moveFieldUpButton.UseVisualStyleBackColor = true;
            this.moveFieldUpButton.Click += new System.EventHandler(this.moveFieldUpButton_Click);
            // 
            // addUrlButton
            // 
            this.addUrlButton.Location = new System.Drawing.Point(6, 36);
            this.addUrlButton.Name = "addUrlButton";
            this.addUrlButton.Size = new System.Drawing.Size(132, 23);
            this.addUrlButton.TabIndex = 7;
            this.addUrlButton.Text = "res_emailTemplates_InsertLink_Button";
            this.addUrlButton.UseVisualStyleBackColor = true;
            this.addUrlButton.Click += new System.EventHandler(this.addUrlButton_Click);
            // 
            // moveFieldDownButton
            // 
            this.moveFieldDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.arrow_down_blue;
            this.moveFieldDownButton.Location = new System.Drawing.Point(182, 216);
            this.moveFieldDownButton.Name = "moveFieldDownButton";
            this.moveFieldDownButton.Size = new System.Drawing.Size(28, 23);
            this.moveFieldDownButton.TabIndex = 6;
            this.moveFieldDownButton.UseVisualStyleBackColor = true;
            this.moveFieldDownButton.Click += new System.EventHandler(this.moveFieldDownButton_Click);
            // 
            // addCommentsButton
            // 
            this.addCommentsButton.Location = new System.Drawing.Point(6, 152);
            this.addCommentsButton.Name = "addCommentsButton";
            this.addCommentsButton.Size = new System.Drawing.Size(132, 23);
            this.addCommentsButton.TabIndex = 7;
            this.addCommentsButton.Text = "res_emailTemplates_InsertComment_Button";
            this.addCommentsButton.UseVisualStyleBackColor = true;
            this.addCommentsButton.Click += new System.EventHandler(this.addCommentsButton_Click);
            // 
            // addWindowsLinkButton
            // 
            this.addWindowsLinkButton.Location = new System.Drawing.Point(6, 123);
            this.addWindowsLinkButton.Name = "addWindowsLinkButton";
            this.addWindowsLinkButton.Size = new System.Drawing.Size(132, 23);
            this.addWindowsLinkButton.TabIndex = 7;
            this.addWindowsLinkButton.Text = "res_emailTemplates_InsertWindowsLink_Button";
            this.addWindowsLinkButton.UseVisualStyleBackColor = true;
            this.addWindowsLinkButton.Click += new System.EventHandler(this.addWindowsLinkButton_Click);
            // 
            // addDetailsButton
            // 
            this.addDetailsButton.Location = new System.Drawing.Point(6, 94);
            this.addDetailsButton.Name = "addDetailsButton";
            this.addDetailsButton.Size = new System.Drawing.Size(132, 23);
            this.addDetailsButton.TabIndex = 7;
            this.addDetailsButton.Text = "res_emailTemplates_InsertDetails_Button";
            this.addDetailsButton.UseVisualStyleBackColor = true;
            this.addDetailsButton.Click += new System.EventHandler(this.addDetailsButton_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.formatComboBox);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.addSubjectFieldButton);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.emailSubjectTextBox);
            this.panel3.Controls.Add(this.subjectFieldsComboBox);
            this.panel3.Controls.Add(this.emailFromTextBox);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(698, 81);
            this.panel3.TabIndex = 10;
            // 
            // formatComboBox
            // 
            this.formatComboBox.DataTableSource = null;
            this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.formatComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.formatComboBox.FormattingEnabled = true;
            this.formatComboBox.Location = new System.Drawing.Point(106, 1);
            this.formatComboBox.Name = "formatComboBox";
            this.formatComboBox.Size = new System.Drawing.Size(77, 21);
            this.formatComboBox.TabIndex = 1;
            this.formatComboBox.SelectedIndexChanged += new System.EventHandler(this.formatComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "res_emailTemplates_MessageType_Label";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(6, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "res_emailTemplates_Sender_Label";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // addSubjectFieldButton
            // 
            this.addSubjectFieldButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.addSubjectFieldButton.Location = new System.Drawing.Point(444, 48);
            this.addSubjectFieldButton.Name = "addSubjectFieldButton";
            this.addSubjectFieldButton.Size = new System.Drawing.Size(35, 23);
            this.addSubjectFieldButton.TabIndex = 3;
            this.addSubjectFieldButton.Text = "<<";
            this.addSubjectFieldButton.UseVisualStyleBackColor = true;
            this.addSubjectFieldButton.Click += new System.EventHandler(this.addSubjectFieldButton_Click);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(6, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "res_emailTemplates_Subject_Label";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // emailSubjectTextBox
            // 
            this.emailSubjectTextBox.Location = new System.Drawing.Point(106, 51);
            this.emailSubjectTextBox.Name = "emailSubjectTextBox";
            this.emailSubjectTextBox.Size = new System.Drawing.Size(332, 20);
            this.emailSubjectTextBox.TabIndex = 2;
            this.emailSubjectTextBox.TextChanged += new System.EventHandler(this.emailSubjectTextBox_TextChanged);
            // 
            // subjectFieldsComboBox
            // 
            this.subjectFieldsComboBox.DataTableSource = null;
            this.subjectFieldsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subjectFieldsComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.subjectFieldsComboBox.FormattingEnabled = true;
            this.subjectFieldsComboBox.Location = new System.Drawing.Point(485, 50);
            this.subjectFieldsComboBox.Name = "subjectFieldsComboBox";
            this.subjectFieldsComboBox.Size = new System.Drawing.Size(121, 21);
            this.subjectFieldsComboBox.TabIndex = 1;
            // 
            // emailFromTextBox
            // 
            this.emailFromTextBox.Location = new System.Drawing.Point(106, 25);
            this.emailFromTextBox.Name = "emailFromTextBox";
            this.emailFromTextBox.Size = new System.Drawing.Size(332, 20);
            this.emailFromTextBox.TabIndex = 2;
            this.emailFromTextBox.TextChanged += new System.EventHandler(this.emailFromTextBox_TextChanged);
            // 
            // templateBodyRichTextBox
            // 
            this.templateBodyRichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.templateBodyRichTextBox.DetectUrls = false;
            this.templateBodyRichTextBox.Location = new System.Drawing.Point(9, 102);
            this.templateBodyRichTextBox.Name = "templateBodyRichTextBox";
            this.templateBodyRichTextBox.Size = new System.Drawing.Size(456, 382);
            this.templateBodyRichTextBox.TabIndex = 4;
            this.templateBodyRichTextBox.Text = "";
            this.templateBodyRichTextBox.TextChanged += new System.EventHandler(this.templateBodyRichTextBox_TextChanged);
            // 
            // templateBodyHtmlEditor
            // 
            this.templateBodyHtmlEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.templateBodyHtmlEditor.HTML = "<DIV></DIV>";
            this.templateBodyHtmlEditor.Location = new System.Drawing.Point(9, 102);
            this.templateBodyHtmlEditor.Name = "templateBodyHtmlEditor";
            this.templateBodyHtmlEditor.ReadOnly = false;
            this.templateBodyHtmlEditor.ShowEditHtmlButton = false;
            this.templateBodyHtmlEditor.ShowImageLinks = true;
            this.templateBodyHtmlEditor.ShowProjectLinks = false;
            this.templateBodyHtmlEditor.Size = new System.Drawing.Size(456, 382);
            this.templateBodyHtmlEditor.TabIndex = 2;
            this.templateBodyHtmlEditor.Leave += new System.EventHandler(this.templateBodyHtmlEditor_Leave);
            // 
            // notesLabel
            // 
            this.notesLabel.BackColor = System.Drawing.SystemColors.Info;
            this.notesLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.notesLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.notesLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notesLabel.Location = new System.Drawing.Point(210, 16);
            this.notesLabel.Name = "notesLabel";
            this.notesLabel.Padding = new System.Windows.Forms.Padding(2);
            this.notesLabel.Size = new System.Drawing.Size(704, 58);
            this.notesLabel.TabIndex = 8;
            this.notesLabel.Text = "res_emailTemplates_Notes_Default";
            this.notesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.revertTemplateButton);
            this.panel2.Controls.Add(this.cancelButton);
            this.panel2.Controls.Add(this.saveButton);
            this.panel2.Controls.Add(this.previewButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(210, 564);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(704, 38);
            this.panel2.TabIndex = 0;
            // 
            // revertTemplateButton
            // 
            this.revertTemplateButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.revertTemplateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.revertTemplateButton.Location = new System.Drawing.Point(184, 6);
            this.revertTemplateButton.Name = "revertTemplateButton";
            this.revertTemplateButton.Size = new System.Drawing.Size(75, 23);
            this.revertTemplateButton.TabIndex = 1;
            this.revertTemplateButton.Text = "res_emailTemplates_RevertButton";
            this.revertTemplateButton.UseVisualStyleBackColor = true;
            this.revertTemplateButton.Click += new System.EventHandler(this.revertTemplateButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(445, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "res_cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.saveButton.Location = new System.Drawing.Point(364, 6);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 0;
            this.saveButton.Text = "res_saveButton";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // previewButton
            // 
            this.previewButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.previewButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.previewButton.Location = new System.Drawing.Point(265, 6);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(93, 23);
            this.previewButton.TabIndex = 0;
            this.previewButton.Text = "res_emailTemplates_PreviewButton";
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Click += new System.EventHandler(this.previewButton_Click);
            // 
            // templatesGroupBox
            // 
            this.templatesGroupBox.Controls.Add(this.editorGroupBox);
            this.templatesGroupBox.Controls.Add(this.panel2);
            this.templatesGroupBox.Controls.Add(this.notesLabel);
            this.templatesGroupBox.Controls.Add(this.optionsTreeView);
            this.templatesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.templatesGroupBox.Location = new System.Drawing.Point(0, 25);
            this.templatesGroupBox.Name = "templatesGroupBox";
            this.templatesGroupBox.Size = new System.Drawing.Size(917, 605);
            this.templatesGroupBox.TabIndex = 9;
            this.templatesGroupBox.TabStop = false;
            this.templatesGroupBox.Text = "res_emailTemplates_Group_Title";
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.revertAllToolStripButton,
            this.updateEmailFromToolStripButton,
            this.formatToolStripDropDownButton});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(917, 25);
            this.mainToolStrip.TabIndex = 2;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // revertAllToolStripButton
            // 
            this.revertAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.revertAllToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.data_refresh1;
            this.revertAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.revertAllToolStripButton.Name = "revertAllToolStripButton";
            this.revertAllToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.revertAllToolStripButton.Text = "res_emailTemplates_Toolbar_RevertAll";
            this.revertAllToolStripButton.Click += new System.EventHandler(this.revertAllToolStripButton_Click);
            // 
            // updateEmailFromToolStripButton
            // 
            this.updateEmailFromToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.updateEmailFromToolStripButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_write;
            this.updateEmailFromToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.updateEmailFromToolStripButton.Name = "updateEmailFromToolStripButton";
            this.updateEmailFromToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.updateEmailFromToolStripButton.Text = "res_emailTemplates_Toolbar_UpdateAllFrom";
            this.updateEmailFromToolStripButton.Click += new System.EventHandler(this.updateEmailFromToolStripButton_Click);
            // 
            // formatToolStripDropDownButton
            // 
            this.formatToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.formatToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.htmlToolStripMenuItem,
            this.textToolStripMenuItem});
            this.formatToolStripDropDownButton.Image = global::Telrino.OnTime.UserInterface.Properties.Resources.mail_earth;
            this.formatToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.formatToolStripDropDownButton.Name = "formatToolStripDropDownButton";
            this.formatToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
            this.formatToolStripDropDownButton.Text = "res_emailTemplates_Toolbar_FormatAll";
            // 
            // htmlToolStripMenuItem
            // 
            this.htmlToolStripMenuItem.Name = "htmlToolStripMenuItem";
            this.htmlToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.htmlToolStripMenuItem.Text = "res_MessageType.HTML";
            this.htmlToolStripMenuItem.Click += new System.EventHandler(this.htmlToolStripMenuItem_Click);
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.textToolStripMenuItem.Text = "res_MessageType.Text";
            this.textToolStripMenuItem.Click += new System.EventHandler(this.textToolStripMenuItem_Click);
            // 
            // notesToolTip
            // 
            this.notesToolTip.AutoPopDelay = 15000;
            this.notesToolTip.InitialDelay = 500;
            this.notesToolTip.IsBalloon = true;
            this.notesToolTip.ReshowDelay = 100;
            // 
            // ManageEmailTemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(917, 630);
            this.Controls.Add(this.templatesGroupBox);
            this.Controls.Add(this.mainToolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(925, 600);
            this.Name = "ManageEmailTemplatesForm";
            this.ShowInTaskbar = false;
            this.Text = "res_emailTemplates_Form_Title";
            this.editorGroupBox.ResumeLayout(false);
            this.fieldsPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.templatesGroupBox.ResumeLayout(false);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
