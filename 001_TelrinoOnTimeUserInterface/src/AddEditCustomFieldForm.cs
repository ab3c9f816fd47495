/*
 * Shows a dialog that creates or edits one custom field definition for a record type. The caller
 * sets RecordType and CustomFieldIdToEdit before showing the form, and an id of 0 means add mode.
 * On Load, the form localizes the controls, loads or creates the CustomField, fills the type and
 * pick-list combos, and then copies stored values into the controls when editing. Changing the
 * field type enables or disables the size, format, pick-list and multi-select controls. OK checks
 * the input, then inserts or updates through CustomFields and closes with DialogResult.OK.
 */
#region Using directives

using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Telrino.OnTime.UserInterface {
  /// <summary>
  /// Summary description for AddEditCustomFieldForm.
  /// </summary>
  public class AddEditCustomFieldForm : Form {
    private GroupBox groupBox1;
    private Button okButton;
    private Button cancelButton;
    private Label label1;
    private TextBox fieldLabelTextBox;
    private Label label2;
    private Label label3;
    private Label label4;
    private TextBox fieldSizeTextBox;
    private DataComboBox fieldTypesComboBox;
    private DataComboBox formatComboBox;
    private DataComboBox pickListsComboBox;
    private LinkLabel pickListLinkLabel;
    private CheckBox multiSelectCheckBox;
    private AxoGroupBox additionalInfoGroupBox;

    private User currentUser;

    /// <summary>
    /// Serves both Localize and the message lookups; keys passed to GetString here omit the "res_"
    /// prefix that the designer texts carry.
    /// </summary>
    private ResourceManager _rm;

    /// <summary>
    /// Working copy of the field; it is created or fetched in PutIntoAddEditMode and written to
    /// only in okButton_Click.
    /// </summary>
    private CustomField _customField;

    /// <summary>
    /// Record type given to a new field; in edit mode the loaded field keeps its own record type.
    /// </summary>
    private CustomRecordTypes _recordType;
    /// <summary>
    /// Zero selects add mode; any other value is loaded and also locks type, size and multi-select
    /// in RefreshControls.
    /// </summary>
    private int _customFieldIdToEdit;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public AddEditCustomFieldForm() {      
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      _rm = Utils.GetResourceManager();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.additionalInfoGroupBox = new Telrino.WinControls.AxoGroupBox();
      this.multiSelectCheckBox = new System.Windows.Forms.CheckBox();
      this.pickListLinkLabel = new System.Windows.Forms.LinkLabel();
      this.label3 = new System.Windows.Forms.Label();
      this.formatComboBox = new DataComboBox();
      this.fieldSizeTextBox = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.pickListsComboBox = new DataComboBox();
      this.fieldTypesComboBox = new DataComboBox();
      this.fieldLabelTextBox = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.okButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.additionalInfoGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.additionalInfoGroupBox);
      this.groupBox1.Controls.Add(this.fieldTypesComboBox);
      this.groupBox1.Controls.Add(this.fieldLabelTextBox);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.groupBox1.Location = new System.Drawing.Point(4, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(324, 200);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "res_addEditCustomField_Group_Title";
      // 
      // additionalInfoGroupBox
      // 
      this.additionalInfoGroupBox.Controls.Add(this.multiSelectCheckBox);
      this.additionalInfoGroupBox.Controls.Add(this.pickListLinkLabel);
      this.additionalInfoGroupBox.Controls.Add(this.label3);
      this.additionalInfoGroupBox.Controls.Add(this.formatComboBox);
      this.additionalInfoGroupBox.Controls.Add(this.fieldSizeTextBox);
      this.additionalInfoGroupBox.Controls.Add(this.label4);
      this.additionalInfoGroupBox.Controls.Add(this.pickListsComboBox);
      this.additionalInfoGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.additionalInfoGroupBox.Location = new System.Drawing.Point(8, 72);
      this.additionalInfoGroupBox.Name = "additionalInfoGroupBox";
      this.additionalInfoGroupBox.Size = new System.Drawing.Size(308, 120);
      this.additionalInfoGroupBox.TabIndex = 4;
      this.additionalInfoGroupBox.TabStop = false;
      this.additionalInfoGroupBox.Text = "res_addEditCustomField_AdditionalInfo_Group";
      // 
      // multiSelectCheckBox
      // 
      this.multiSelectCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.multiSelectCheckBox.Location = new System.Drawing.Point(116, 92);
      this.multiSelectCheckBox.Name = "multiSelectCheckBox";
      this.multiSelectCheckBox.Size = new System.Drawing.Size(184, 20);
      this.multiSelectCheckBox.TabIndex = 6;
      this.multiSelectCheckBox.Text = "res_addEditCustomField_FieldIsMultiSelect";
      // 
      // pickListLinkLabel
      // 
      this.pickListLinkLabel.Location = new System.Drawing.Point(8, 72);
      this.pickListLinkLabel.Name = "pickListLinkLabel";
      this.pickListLinkLabel.Size = new System.Drawing.Size(104, 16);
      this.pickListLinkLabel.TabIndex = 4;
      this.pickListLinkLabel.TabStop = true;
      this.pickListLinkLabel.Text = "res_addEditCustomField_FieldPickList";
      this.pickListLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.pickListLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.pickListLinkLabel_LinkClicked);
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(8, 48);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(104, 16);
      this.label3.TabIndex = 2;
      this.label3.Text = "res_addEditCustomField_FieldFormat";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // formatComboBox
      // 
      this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.formatComboBox.Location = new System.Drawing.Point(116, 44);
      this.formatComboBox.Name = "formatComboBox";
      this.formatComboBox.Size = new System.Drawing.Size(184, 21);
      this.formatComboBox.TabIndex = 3;
      // 
      // fieldSizeTextBox
      // 
      this.fieldSizeTextBox.Location = new System.Drawing.Point(116, 20);
      this.fieldSizeTextBox.Name = "fieldSizeTextBox";
      this.fieldSizeTextBox.Size = new System.Drawing.Size(32, 20);
      this.fieldSizeTextBox.TabIndex = 1;
      this.fieldSizeTextBox.Text = "";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 24);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(104, 16);
      this.label4.TabIndex = 0;
      this.label4.Text = "res_addEditCustomField_FieldSize";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // pickListsComboBox
      // 
      this.pickListsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.pickListsComboBox.Location = new System.Drawing.Point(116, 68);
      this.pickListsComboBox.Name = "pickListsComboBox";
      this.pickListsComboBox.Size = new System.Drawing.Size(184, 21);
      this.pickListsComboBox.TabIndex = 5;
      // 
      // fieldTypesComboBox
      // 
      this.fieldTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.fieldTypesComboBox.Location = new System.Drawing.Point(124, 44);
      this.fieldTypesComboBox.Name = "fieldTypesComboBox";
      this.fieldTypesComboBox.Size = new System.Drawing.Size(192, 21);
      this.fieldTypesComboBox.TabIndex = 3;
      this.fieldTypesComboBox.SelectedIndexChanged += new System.EventHandler(this.fieldTypesComboBox_SelectedIndexChanged);
      // 
      // fieldLabelTextBox
      // 
      this.fieldLabelTextBox.Location = new System.Drawing.Point(124, 20);
      this.fieldLabelTextBox.Name = "fieldLabelTextBox";
      this.fieldLabelTextBox.Size = new System.Drawing.Size(192, 20);
      this.fieldLabelTextBox.TabIndex = 1;
      this.fieldLabelTextBox.Text = "";
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(112, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "res_addEditCustomField_FieldLabel";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 48);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(112, 16);
      this.label2.TabIndex = 2;
      this.label2.Text = "res_addEditCustomField_FieldType";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // okButton
      // 
      this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.okButton.Location = new System.Drawing.Point(336, 12);
      this.okButton.Name = "okButton";
      this.okButton.TabIndex = 1;
      this.okButton.Text = "res_ok_Button";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.cancelButton.Location = new System.Drawing.Point(336, 40);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.TabIndex = 2;
      this.cancelButton.Text = "res_cancel_Button";
      // 
      // AddEditCustomFieldForm
      // 
      this.AcceptButton = this.okButton;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(418, 212);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.cancelButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddEditCustomFieldForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "res_addEditCustomField_Form_Title";
      this.Load += new System.EventHandler(this.AddEditCustomFieldForm_Load);
      this.groupBox1.ResumeLayout(false);
      this.additionalInfoGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    
    public CustomRecordTypes RecordType {
      get { return _recordType; }
      set { _recordType = value; }
    }

    public int CustomFieldIdToEdit {
      get { return _customFieldIdToEdit; }
      set { _customFieldIdToEdit = value; }
    }
    
    #region Event Handlers
    /// <summary>
    /// The order matters: PutIntoAddEditMode must set _customField before PopulateDataFields reads
    /// it, and the type combo must be filled before a stored type can be selected.
    /// </summary>
    private void AddEditCustomFieldForm_Load(object sender, EventArgs e) {
      Localize();

      currentUser = (User)(AppDomain.CurrentDomain.GetData("CurrentUser"));

      PutIntoAddEditMode();
      PopulateStaticControls();
      PopulateDataFields();
    }
    #endregion

    #region Setup Methods
    private void Localize() {
      Utils.LocalizeControls(this, _rm, "res_");
    }

    private void PopulateStaticControls() {
      // Items show the ResourceName text and carry EnumId as their value, so GetSelectedItemValue
      // can be cast straight to CustomFieldTypes.
      UIUtils.FillDataComboBoxFromDataSetResource(fieldTypesComboBox, CustomFields.GetCustomFieldTypes(), "ResourceName", "EnumId", "");
      fieldTypesComboBox.SelectItemByValue((int)CustomFieldTypes.SingleLineText);

      PopulatePickLists();
    }

    private void PopulatePickLists() {
      PickLists pickLists = new PickLists();
      DataSet dsPickList = pickLists.GetAllDataSet();
      // The root item stands for "none"; okButton_Click treats a pick-list id of 0 as no list
      // chosen.
      pickListsComboBox.ShowRootItem = true;
      pickListsComboBox.RootItemText = _rm.GetString("addEditCustomField_None");
      pickListsComboBox.DataTableSource = dsPickList.Tables[0];
      pickListsComboBox.DataIdField = "PickListId";
      pickListsComboBox.DataTextField = "Name";
      pickListsComboBox.RefreshDataComboBox();
      pickListsComboBox.SelectItemByValue(0);
    }

    private void PopulateDataFields() {
      if(_customFieldIdToEdit != 0) {

        fieldLabelTextBox.Text = _customField.FieldLabel;
        fieldTypesComboBox.SelectItemByValue((int)_customField.FieldType);
        // Needed here because RefreshControls skips the format refresh in edit mode, and the list
        // must hold this type's formats before the stored format is selected.
        RefreshFormatCombo();

        fieldSizeTextBox.Text = _customField.StringSize.ToString();

        try {
          formatComboBox.SelectedValue = _customField.Format;
        }
        catch { } // Just catch an error if the combo box for some reason doesn't have the format set in there

        pickListsComboBox.SelectItemByValue(_customField.PickListId);

        multiSelectCheckBox.Checked = _customField.IsMultiSelect;
      }
    }

    private void PutIntoAddEditMode() {
      if(_customFieldIdToEdit == 0) {
        Text = _rm.GetString("addEditCustomField_Form_Add");
        _customField = new CustomField();
        _customField.RecordType = _recordType;
      }
      else {
        Text = _rm.GetString("addEditCustomField_Form_Edit");
        CustomFields customFields = new CustomFields();
        _customField = customFields.GetByCustomFieldId(_customFieldIdToEdit);
      }
    }
    #endregion

    private void RefreshControls() {
      // Sets fixed sizes per type. For example, Currency forces "5", which is the lowest size
      // okButton_Click accepts. SingleLineText leaves the text as it is, and the change handler
      // supplies its default.
      CustomFieldTypes type = (CustomFieldTypes)fieldTypesComboBox.GetSelectedItemValue();
      switch(type) {
        case CustomFieldTypes.Boolean:
          fieldSizeTextBox.Text = "8";
          fieldSizeTextBox.Enabled = false;
          formatComboBox.Enabled = true;
          pickListsComboBox.Enabled = false;
          multiSelectCheckBox.Enabled = false;
          break;
        case CustomFieldTypes.YesNo:
          fieldSizeTextBox.Text = "8";
          fieldSizeTextBox.Enabled = false;
          formatComboBox.Enabled = true;
          pickListsComboBox.Enabled = false;
          multiSelectCheckBox.Enabled = false;
          break;
        case CustomFieldTypes.PickList:
          fieldSizeTextBox.Text = "50";
          fieldSizeTextBox.Enabled = false;
          formatComboBox.Enabled = false;
          pickListsComboBox.Enabled = true;

          multiSelectCheckBox.Enabled = true;
          break;
        case CustomFieldTypes.SingleLineText:
          fieldSizeTextBox.Enabled = true;
          formatComboBox.Enabled = false;
          pickListsComboBox.Enabled = false;
          multiSelectCheckBox.Enabled = false;
          break;
        case CustomFieldTypes.Date:
          fieldSizeTextBox.Text = "16";
          fieldSizeTextBox.Enabled = false;
          formatComboBox.Enabled = false;
          pickListsComboBox.Enabled = false;
          multiSelectCheckBox.Enabled = false;
          break;
        case CustomFieldTypes.Currency:
          fieldSizeTextBox.Text = "5";
          fieldSizeTextBox.Enabled = false;
          formatComboBox.Enabled = false;
          pickListsComboBox.Enabled = false;
          multiSelectCheckBox.Enabled = false;
          break;
      }

      // Once a field exists, its type, size and multi-select setting stay read-only, and the
      // format list is left as PopulateDataFields filled it.
      if(_customFieldIdToEdit != 0) {
        fieldTypesComboBox.Enabled = false;
        fieldSizeTextBox.Enabled = false;
        multiSelectCheckBox.Enabled = false;
      }
      else
        RefreshFormatCombo();

    }

    private void RefreshFormatCombo() {
      CustomFieldTypes type = (CustomFieldTypes)fieldTypesComboBox.GetSelectedItemValue();
      // Keeps only the format rows whose FieldType matches the selection. For example, a type with
      // value 2 gives the filter "FieldType = 2". The FormatString column becomes each item's
      // value.
      DataTable dt = DataTools.CopySubTable(CustomFields.GetCustomFieldFormats(), "FieldType = " + ((int)type).ToString(), "");
      UIUtils.FillListFromDataSetResource(formatComboBox, dt, "ResourceName", "FormatString", "ResourceName");
    }

    private void fieldTypesComboBox_SelectedIndexChanged(object sender, EventArgs e) {
      RefreshControls();
      // Default size for new text fields. PopulateDataFields writes the stored size after
      // selecting the type, so in edit mode the saved size replaces this.
      if( fieldTypesComboBox.GetSelectedItemValue() == (int)CustomFieldTypes.SingleLineText)
        fieldSizeTextBox.Text = "50";
      
      if (fieldTypesComboBox.GetSelectedItemValue() == (int)CustomFieldTypes.PickList) {
        // Resets to the first entry, so switching to PickList does not keep an earlier choice.
        pickListsComboBox.SelectedIndex = 0;
      }
    }

    private void pickListLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      ManagePickListsForm f = new ManagePickListsForm();
      f.ShowDialog();

      // The list is rebuilt because the dialog may have added or removed lists. The reselect uses
      // the id held by _customField, so a choice that has not been saved yet is replaced.
      PopulatePickLists();
      pickListsComboBox.SelectItemByValue(_customField.PickListId);
    }

    private void okButton_Click(object sender, EventArgs e) {
      // Rejects empty or whitespace-only labels, but the label is stored untrimmed below.
      if(fieldLabelTextBox.Text.Trim() == "") {
        MessageBox.Show(_rm.GetString("addEditCustomField_Error_NoBlank_Message"), _rm.GetString("addEditCustomField_Error_NoBlank_Header"));
        return;
      }
      
      _customField.FieldLabel = fieldLabelTextBox.Text;
      _customField.FieldType = (CustomFieldTypes)fieldTypesComboBox.GetSelectedItemValue();
  
      // A non-numeric size such as "abc" makes int.Parse throw and shows the same size message as
      // an out-of-range value.
      try {
        _customField.StringSize = int.Parse(fieldSizeTextBox.Text);
      }
      catch {
        MessageBox.Show(_rm.GetString("addEditCustomField_Error_Size_Message"), _rm.GetString("addEditCustomField_Error_Size_Header"));
        return;
      }
      // The accepted range is 5 to 400 inclusive: "401" and "4" are rejected, while "5" and "400"
      // pass.
      if(_customField.StringSize < 5 || _customField.StringSize > 400) {
        MessageBox.Show(_rm.GetString("addEditCustomField_Error_Size_Message"), _rm.GetString("addEditCustomField_Error_Size_Header"));
        return;
      }

      // Types with no formats leave the combo empty, so an empty string is stored.
      if(formatComboBox.Items.Count > 0) {
        _customField.Format = formatComboBox.SelectedValue.ToString();
      } else {
        _customField.Format = "";
      }

      // Saved for every type, not only for PickList.
      _customField.PickListId = pickListsComboBox.GetSelectedItemValue();
      
      if(_customField.FieldType == CustomFieldTypes.PickList && _customField.PickListId == 0) {
        MessageBox.Show(_rm.GetString("addEditCustomField_Error_PickList_Message"), _rm.GetString("addEditCustomField_Error_PickList_Header"));
        return;
      }

      _customField.IsMultiSelect = multiSelectCheckBox.Checked;

      CustomFields customFields = new CustomFields();
      // Add versus update is decided by the field's own id, not by _customFieldIdToEdit. After an
      // insert, the returned id is kept so the instance matches the saved row.
      if(_customField.CustomFieldId == 0) {
        _customField.DisplayOrder = customFields.GetNextDisplayOrder(_customField.RecordType);
        _customField.CustomFieldId = customFields.AddCustomField(_customField);
      }
      else {
        customFields.UpdateCustomField(_customField);
      }

      // Lets the caller tell a saved change apart from the Cancel button, which returns
      // DialogResult.Cancel.
      DialogResult = DialogResult.OK;
      
      Close();
    }
  }
}
