/*
 * Dialog that applies one chosen value to one field across a list of items of a single type, one
 * item at a time. The constructor stores the field name and item ids. OnLoad then checks every
 * item, and any failure closes the dialog with Cancel. It next loads the field definitions for the
 * item type and shows the one stacked input panel that suits the field. Save validates the entered
 * value, then for each item takes an edit lock, sets the field, updates the item, releases the
 * lock and appends a result line. The workflow, escalation, definitions and panel visibility set
 * during load are read by save, so load must come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Exceptions;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;
using ItemTypes = Telrino.OnTime.DataLayer.Items.ItemTypes;

namespace Telrino.OnTime.UserInterface
{
  /// <summary>
  /// A form that edits one field over many items; a save can run at most once per instance.
  /// </summary>
  public sealed class MultiEditForm : Form
  {
    /// <summary>
    /// Item accessor for the item type, used both to read each item and to write it back. It stays
    /// unset in design mode.
    /// </summary>
    private readonly OnTimeItems _ontimeItems;
    private readonly ItemTypes _itemType;

    /// <summary>
    /// Field key that drives every switch in this class: a built-in name such as "Priority" or
    /// "Reschedule", or "Custom_" followed by a numeric field id.
    /// </summary>
    private readonly string _fieldName;
    /// <summary>
    /// Table field names that the user must be able to see in each item's project for the edit to
    /// be allowed.
    /// </summary>
    private readonly string[] _tableFieldNames;
    private readonly List<int> _itemIds;
    /// <summary>
    /// Display numbers of the items, filled in the same order as _itemIds so both lists share an
    /// index. Incidents use their incident number; other types use the id as text.
    /// </summary>
    private readonly List<string> _itemNumbers;

    /// <summary>
    /// Field definitions for the item type, loaded in OnLoad and disposed with the form. Until
    /// then, GetFieldLabel falls back to raw names.
    /// </summary>
    private DataSet _fields;

    /// <summary>
    /// The single workflow shared by all items, set by CheckItemPermissions only when the field is
    /// "Workflow".
    /// </summary>
    private Workflow _workflow;
    /// <summary>
    /// The single escalation shared by all incidents, set only when editing EscalationLevel.
    /// </summary>
    private Escalation _escalation;

    /// <summary>
    /// Designer heights captured before the panels are hidden, so the form can later grow by
    /// exactly these amounts when a panel is shown.
    /// </summary>
    private int resultsHeight;
    private int workflowWarningHeight;

    /// <summary>
    /// Set once the save loop starts. It blocks a second save and makes Close return OK.
    /// </summary>
    private bool _saved = false;

    private IContainer components;
    private HierarchyComboBox fieldValueComboBox;
    private CheckBox adminOverrideCheckBox;
    private Button closeButton;
    private GroupBox resultsGroupBox;
    private AxoPlainTextBox resultsTextBox;
    private Label fieldInfoLabel;
    private Label itemListLabel;
    private Button saveButton;
    private GroupBox mainGroupBox;
    private Panel buttonPanel;
    private Panel workflowWarningPanel;
    private Panel dropdownPanel;
    private Panel panel1;
    private Panel dateTimePanel;
    private AxoDateTimePicker dateTimePicker;
    private Label fieldInfoLabel2;
    private Panel stringPanel;
    private TextBox fieldValueTextBox;
    private Label fieldInfoLabel1;
    private Panel customerSearchPanel;
    private CustomerSearchControl customerSearchControl;
    private Panel durationPanel;
    private Label fieldInfoLabel3;
    private TextBox durationFieldValueTextBox;
    private DataComboBox durationFieldValueComboBox;
    private Panel reschedulePanel;
    private DataComboBox rescheduleDirectionComboBox;
    private DataComboBox rescheduleDurationTypeComboBox;
    private TextBox rescheduleAmountTextBox;
    private HierarchyComboBox rescheduleDateFieldComboBox;
    private Label label2;
    private Label label1;
    private Label workflowWarningLabel;

    /// <summary>
    /// User stored in the application domain's data under "CurrentUser". It is re-read on every
    /// access and cast without a null check.
    /// </summary>
    private static User _currentUser
    {
      get { return (User)AppDomain.CurrentDomain.GetData("CurrentUser"); }
    }

    private static GlobalSettings _gs
    {
      get { return GlobalSettings.Get(); }
    }

    /// <summary>
    /// Uses the multi-edit field's own list of table field names for the access check.
    /// </summary>
    public MultiEditForm(ItemTypes itemType, MultiEditField multiEditField, List<int> itemIds)
      : this(itemType, multiEditField.Name, multiEditField.TableFieldNames, itemIds)
    { }

    /// <summary>
    /// For a custom field, the field name itself is the only table field name checked.
    /// </summary>
    public MultiEditForm(ItemTypes itemType, string customFieldName, List<int> itemIds)
      : this(itemType, customFieldName, new[]{customFieldName}, itemIds)
    { }

    /// <summary>
    /// Field initializers run inside the private constructor before its body, so _rm is available
    /// to every overload and to OnLoad.
    /// </summary>
    private readonly ResourceManager _rm = Utils.GetResourceManager();

    private MultiEditForm(ItemTypes itemType, string fieldName, string[] tableFieldNames, List<int> itemIds)
    {
      InitializeComponent();
      
      this._itemType = itemType;
      this._fieldName = fieldName;
      this._tableFieldNames = tableFieldNames;
      this._itemIds = itemIds;
      // Capacity matches the id count because CheckItemPermissions adds one number per id.
      this._itemNumbers = new List<string>(itemIds.Count);

      // Skips data access when the form is opened in the designer.
      if (!DesignMode)
      {
        this._ontimeItems = OnTimeItems.GetOnTimeItems(itemType);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        // _fields is a DataSet owned by this form, so it is released here along with the designer
        // components.
        if (_fields != null)
        {
          _fields.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Load sequence: localize, validate the items, load field definitions, choose the input panel,
    /// then fill the labels. Each later step depends on state set by an earlier one.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Without resources no labels can be built, so the form is left in its designer state.
      if (_rm == null) return;

      // Starts small; showing the workflow warning, the reschedule panel or the results box adds
      // to Height later.
      Width = 506;
      Height = 215;

      FormBorderStyle = FormBorderStyle.Fixed3D;

      Localize();

      // Any item that fails the permission or consistency check shows its message and cancels the
      // whole dialog before anything is edited.
      try
      {
        CheckItemPermissions();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        DialogResult = DialogResult.Cancel;
        Close();
        return;
      }

      // Loaded after the permission check, so HasFieldAccess uses its own per-project query and
      // does not depend on _fields.
      _fields = new Fields().GetByRecordType(_ontimeItems.FieldRecordType);

      adminOverrideCheckBox.Visible = false;

      // Heights must be read before hiding the panels; GetFieldValues and saveButton_Click add
      // them back when the panels appear.
      workflowWarningHeight = workflowWarningPanel.Height;
      resultsHeight = resultsGroupBox.Height;
      workflowWarningPanel.Visible = false;
      resultsGroupBox.Visible = false;

      // Needs _workflow, _escalation and _fields, all set above.
      GetFieldValues();

      // Shows at most five item numbers via GetHeaderString. The same generic label text is copied
      // to the caption of each input panel.
      itemListLabel.Text = string.Format(_rm.GetString("multiEdit_ItemList"), GetHeaderString());
      fieldInfoLabel.Text = string.Format(_rm.GetString("multiEdit_FormGeneric"), GetFieldLabel(_fieldName));
      fieldInfoLabel1.Text = fieldInfoLabel.Text;
      fieldInfoLabel2.Text = fieldInfoLabel.Text;
      fieldInfoLabel3.Text = fieldInfoLabel.Text;
    }

    private void Localize()
    {
      Utils.LocalizeControls(this, _rm, "res_", _gs.ItemTypeReplacementStrings);
    }

    /// <summary>
    /// Walks every item once and builds _itemNumbers as it goes. For Workflow, each item's current
    /// step is checked against one shared workflow. For incident EscalationLevel, all incidents
    /// must resolve to one escalation. For every other field, the user needs field access and edit
    /// permission on each item's project. Any violation throws, and OnLoad turns that into a
    /// cancelled dialog.
    /// </summary>
    private void CheckItemPermissions()
    {
      Workflow workflow = null;
      Escalation escalation = null;

      foreach (var id in _itemIds)
      {
        var item = _ontimeItems.GetByItemId(id);

        // Cast is safe because the item type was fixed when the accessor was created.
        _itemNumbers.Add(_itemType == ItemTypes.Incident ? ((Incident)item).IncidentNumber : id.ToString());

        if (_fieldName == "Workflow")
        {
          // The workflow is passed by ref so the first item can set it and later items are
          // compared against it.
          Workflows.CheckMultiEditWorkflowStep(item, _currentUser, ref workflow);
        }
        else if (_itemType == ItemTypes.Incident && _fieldName == "EscalationLevel")
        {
          // An incident with a level takes its escalation from that level. One without a level
          // falls back to its project's escalation setting.
          var escalationLevelId = ((Incident)item).EscalationLevelId;
          if (escalationLevelId > 0)
          {
            var level = new EscalationLevels().GetByEscalationLevelId(escalationLevelId);

            if (level != null)
            {
              // The first incident seen fixes the escalation. Later incidents only need their
              // level to belong to it; for example, a level from a different escalation throws.
              if (escalation == null)
              {
                // the following line will load fully
                var esc = new Escalations().GetByEscalationIdWithLevels(level.EscalationId);
                if (esc != null)
                {
                  escalation = esc;
                }
              }
              else
              {
                if (escalation.EscalationLevels.Find(l => l.EscalationLevelId == level.EscalationLevelId) == null)
                {
                  throw new ApplicationException(_rm.GetString("multiEditEscalationException"));
                }
              }
            }
          }
          else
          {
            // No current level, so the project must have an escalation configured for incidents.
            // Otherwise there would be no level list to choose from.
            var pes = new ProjectEscalationSettingsHandler().GetByProjectAndItemType(item.ProjectId, ItemTypes.Incident);

            if (pes == null || pes.EscalationId <= 0)
            {
              throw new ApplicationException(_rm.GetString("multiEditEscalationException"));
            }

            var esc = new Escalations().GetByEscalationIdWithLevels(pes.EscalationId);

            if (escalation == null)
            {
              escalation = esc;
            }
            else if (escalation.EscalationId != esc.EscalationId)
            {
              throw new ApplicationException(_rm.GetString("multiEditEscalationException"));
            }
          }

          // Covers a level id that finds no level, or a lookup that returns nothing for the first
          // item.
          if (escalation == null)
          {
            throw new ApplicationException(_rm.GetString("multiEditEscalationException"));
          }
        }
        else if (!HasFieldAccess(item.ProjectId, item.FieldRecordType)
            || !_currentUser.Permissions.HasProjectFeatureAccess(item.ProjectId, UserSecurityCache.EditPermission(_itemType)))
        {
          // Reached only for fields other than Workflow and incident EscalationLevel. Those two
          // rely on the workflow and escalation checks above instead of this field-access and
          // permission check.
          throw new Exception(_rm.GetString("securityException"));
        }
      }
      // After the loop, an empty item list or a workflow that was never resolved also fails here.
      if (_fieldName == "Workflow")
      {
        if (workflow == null)
        {
          throw new Exception(_rm.GetString("multiEditWorkflowException"));
        }
        _workflow = workflow;
      }
      else if (_itemType == ItemTypes.Incident && _fieldName == "EscalationLevel")
      {
        if (escalation == null)
        {
          throw new ApplicationException(_rm.GetString("multiEditEscalationException"));
        }
        _escalation = escalation;
      }
    }

    /// <summary>
    /// Shows the dropdown panel by default and hides the others. Each case then either sets a data
    /// source for the shared combo or swaps in the panel that fits the field type. Reschedule and
    /// duration fill their own combos, and an unknown or malformed field name throws
    /// ArgumentException.
    /// </summary>
    private void GetFieldValues()
    {
      dropdownPanel.Visible = true;
      dropdownPanel.Dock = DockStyle.Fill;

      stringPanel.Visible = false;
      dateTimePanel.Visible = false;
      customerSearchPanel.Visible = false;
      durationPanel.Visible = false;
      reschedulePanel.Visible = false;

      DataSet dataSource = null;
      // Defaults suit simple lookup tables: the id is in "Id", the text in "Name", and there is no
      // parent column, so the list is flat.
      string idField = "Id";
      string textField = "Name";
      string parentField = String.Empty;
      bool showRootItem = true;

      switch (_fieldName)
      {
        case "Workflow":
          // Without a resolved workflow nothing is bound, leaving the dropdown empty.
          if (_workflow == null) return;

          dataSource = _workflow.WorkflowSteps.ToDataSet();
          idField = "WorkflowStepId";
          textField = "StepName";
          // No blank root entry, because an item must always move to a real step.
          showRootItem = false;

          // Grows the form by the saved warning height and makes the warning panel 20 pixels
          // taller than its designer height.
          Height += workflowWarningHeight;
          workflowWarningPanel.Visible = true;
          workflowWarningPanel.Height += 20;

          // The override checkbox changes which steps GetAllowedSteps permits at save time, so
          // only admins see it.
          adminOverrideCheckBox.Visible = _currentUser.Permissions.IsAdmin();
          break;
        case "EscalationLevel":
          idField = "EscalationLevelId";
          dataSource = new EscalationLevels().GetByEscalationId(_escalation.EscalationId);
          // The blank root entry lets the level be cleared. It is offered only when skipping is
          // allowed or the user is an admin, the same condition that relaxes the step-by-step rule
          // at save.
          showRootItem = _escalation.AllowSkipping || _currentUser.Permissions.IsAdmin();

          break;
        case "Priority":
          idField = "PriorityTypeId";
          dataSource = new PriorityTypes().GetAllDataSet();

          break;
        case "Severity":
          idField = "SeverityTypeId";
          dataSource = new SeverityTypes().GetAllDataSet();

          break;
        case "Status":
          idField = "StatusTypeId";
          dataSource = new StatusTypes().GetAllDataSet();

          break;
        case "Category":
          idField = "CategoryTypeId";
          dataSource = new CategoryTypes().GetAllDataSet();

          break;
        // Both user fields share one user-name list keyed by UserId.
        case "ReportedBy":
        case "AssignedTo":
          idField = "UserId";
          dataSource = new Users().GetUserNames();

          break;
        // Customer contact is picked through the search control and not through the shared combo,
        // so no data source is set.
        case "CustomerContact":
          dropdownPanel.Visible = false;
          customerSearchPanel.Visible = true;
          customerSearchControl.BringToFront();
          break;
        case "DateFound":
        case "DateFixed":
        case "StartDate":
        case "DueDate":
        case "CompletionDate":
        case "ReportedDate":
          dropdownPanel.Visible = false;
          dateTimePanel.Visible = true;
          dateTimePanel.Dock = DockStyle.Fill;

          // Short format here matches saving with Value.Date, which drops the time.
          dateTimePicker.Format = DateTimePickerFormat.Short;

          break;
        case "BuildNumber":
        case "BuildNumberOfFix":
        case "PlannedBuildNumber":
          dropdownPanel.Visible = false;
          stringPanel.Visible = true;
          stringPanel.Dock = DockStyle.Fill;

          break;
        case "EstimatedDuration":
        case "ActualDuration":
        case "RemainingDuration":
          dropdownPanel.Visible = false;
          durationPanel.Visible = true;
          durationPanel.Dock = DockStyle.Fill;

          // The time-unit list is copied into the combo by FillCombo, so the DataSet can be
          // disposed right after.
          using (var ds = new TimeUnitTypes().GetAllDataSet())
          {
            FillCombo(durationFieldValueComboBox, ds.Tables[0].DefaultView, "TimeUnitTypeId", "Name");
          }

          break;
        case "Reschedule":
          dropdownPanel.Visible = false;
          reschedulePanel.Visible = true;
          reschedulePanel.Dock = DockStyle.Fill;

          // The reschedule panel has two rows, so the form grows by 30 pixels.
          Height += 30;

          rescheduleDirectionComboBox.Items.Add(_rm.GetString("multiEdit_Reschedule_Later"));
          rescheduleDirectionComboBox.Items.Add(_rm.GetString("multiEdit_Reschedule_Earlier"));
          rescheduleDirectionComboBox.SelectedIndex = 0;

          // Index 0 means days and index 1 means weeks. The save code relies on these indices, so
          // they must stay in this order.
          rescheduleDurationTypeComboBox.Items.Add(_rm.GetString("data_TimeUnitTypes_Days"));
          rescheduleDurationTypeComboBox.Items.Add(_rm.GetString("data_TimeUnitTypes_Weeks"));
          rescheduleDurationTypeComboBox.SelectedIndex = 0;

          rescheduleDateFieldComboBox.Items.Add(GetFieldLabel("DueDate"));
          // Defects get only the due date. Other types get due date (0), start date (1) and both
          // (2), and save reads these same indices.
          if (_itemType != ItemTypes.Defect)
          {
            rescheduleDateFieldComboBox.Items.Add(GetFieldLabel("StartDate"));
            rescheduleDateFieldComboBox.Items.Add(_rm.GetString("multiEdit_Reschedule_Both"));
          }
          rescheduleDateFieldComboBox.SelectedIndex = 0;

          // set focus
          ActiveControl = rescheduleAmountTextBox;

          break;
        default:
          // The numeric id follows the seven-character "Custom_" prefix; for example, "Custom_42"
          // gives 42.
          if (_fieldName.StartsWith("Custom_"))
          {
            var fieldId = 0;
            if (int.TryParse(_fieldName.Substring(7), out fieldId))
            {
              // Rows.Find looks up by the table's primary key with the parsed id. An id with no
              // definition row throws.
              var row = _fields.Tables[0].Rows.Find(fieldId);

              if (row == null)
              {
                throw new ArgumentException();
              }
              dropdownPanel.Visible = false;
              stringPanel.Visible = false;
              dateTimePanel.Visible = false;

              // Decimal and text fields both use the text box; decimal input is only parsed at
              // save time.
              switch ((int)row["FieldType"])
              {
                  // decimal
                case (int)Fields.FieldTypes.DecimalF:
                  // text
                case (int)Fields.FieldTypes.Text:
                  stringPanel.Visible = true;
                  stringPanel.Dock = DockStyle.Fill;
                  break;
                case (int)Fields.FieldTypes.Date:
                  dateTimePanel.Visible = true;
                  dateTimePanel.Dock = DockStyle.Fill;

                  // The stored display format picks the picker style: "{0:g}" shows date and time
                  // in the current culture's short patterns, "{0:t}" shows time only with up/down
                  // buttons, and anything else shows a short date.
                  switch (row["Format"].ToString())
                  {
                    case "{0:g}":
                      dateTimePicker.Format = DateTimePickerFormat.Custom;
                      dateTimePicker.CustomFormat = string.Format(
                        "{0}, {1}",
                        DateTimeFormatInfo.CurrentInfo.ShortDatePattern,
                        DateTimeFormatInfo.CurrentInfo.ShortTimePattern);
                      break;
                    case "{0:t}":
                      dateTimePicker.Format = DateTimePickerFormat.Time;
                      dateTimePicker.ShowUpDown = true;
                      break;
                    default:
                      dateTimePicker.Format = DateTimePickerFormat.Short;
                      break;
                  }
                  break;
                // Pick-list values bind to the shared combo by PickListValueId with Value as the
                // text.
                case (int)Fields.FieldTypes.PickList:
                  dataSource = new PickListValues().GetByPickListId((int)row["PickListId"]);
                  idField = "PickListValueId";
                  textField = "Value";
                  dropdownPanel.Visible = true;
                  dropdownPanel.Dock = DockStyle.Fill;

                  break;
                // Other custom field types get no input panel. The dropdown, text and date panels
                // were hidden above, so none of them is visible and save writes nothing for such a
                // field.
                default:
                  return;
              }
            }
            else
            {
              throw new ArgumentException();
            }
          }
          else
          {
            throw new ArgumentException();
          }
          break;
      }
      // Panel-only fields (dates, text, durations, reschedule, customer) end here with nothing
      // bound.
      if (dataSource == null) return;

      try
      {
        // DataParentField is empty, so the hierarchy combo shows a flat list. The root item, if
        // shown, reads as the localized blank text.
        fieldValueComboBox.DataTableSource = dataSource.Tables[0];
        fieldValueComboBox.DataIdField = idField;
        fieldValueComboBox.DataTextField = textField;
        fieldValueComboBox.DataParentField = parentField;

        fieldValueComboBox.ShowRootItem = showRootItem;
        fieldValueComboBox.RootItemText = _rm.GetString("multiEdit_Blank");
        fieldValueComboBox.RefreshDataComboBox();
        // Selects the first entry, which is the blank root item when ShowRootItem is true.
        if (fieldValueComboBox.Items.Count > 0)
        {
          fieldValueComboBox.SelectedIndex = 0;
        }
      }
      finally
      {
        // The DataSet is disposed after the combo refresh, whether or not binding succeeded.
        dataSource.Dispose();
      }
    }
    /// <summary>
    /// Returns true only when every table field name in _tableFieldNames has a row in the fields
    /// the user can see for that project and record type. A missing or empty result denies access.
    /// </summary>
    private bool HasFieldAccess(int projectId, FieldRecordTypes recordType)
    {
      using (var ds = new Fields().GetByUserAndProject(_currentUser.UserId, projectId, recordType, false))
      {
        if (ds == null || ds.Tables.Count == 0) return false;

        foreach (var fieldName in _tableFieldNames)
        {
          // The name is put into a DataTable.Select filter inside single quotes.
          var rows = ds.Tables[0].Select(string.Format("TableFieldName='{0}'", fieldName));
          if (rows == null || rows.Length == 0) return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Maps a multi-edit field name to the label stored in the field definitions. Built-in names
    /// are first translated to their table field names, and custom names are matched by FieldId.
    /// When nothing matches, the table field name is returned, e.g. "PriorityTypeId" for
    /// "Priority".
    /// </summary>
    private string GetFieldLabel(string fieldName)
    {
      // Before OnLoad has loaded the definitions, the raw name is used as the label.
      if (_fields == null) return fieldName;

      var tableName = fieldName;

      switch (fieldName)
      {
        case "Workflow":
          tableName = "WorkflowStepId";
          break;
        case "EscalationLevel":
          tableName = "EscalationLevelId";
          break;
        case "Priority":
          tableName = "PriorityTypeId";
          break;
        case "Severity":
          tableName = "SeverityTypeId";
          break;
        case "Status":
          tableName = "StatusTypeId";
          break;
        case "Category":
          tableName = "CategoryTypeId";
          break;
        case "ReportedBy":
          tableName = "ReportedById";
          break;
        case "AssignedTo":
          tableName = "AssignedToId";
          break;
        default:
          if (fieldName.StartsWith("Custom_"))
          {
            // The text after "Custom_" goes straight into a numeric filter. A non-numeric suffix
            // makes Select throw here, outside the try below.
            var customFields = _fields.Tables[0].Select(string.Format("FieldId={0}", fieldName.Substring(7)));
            if (customFields != null && customFields.Length > 0)
            {
              return customFields[0]["FieldLabel"].ToString();
            }
          }
          break;
      }

      // Any error from the filter is swallowed so a label lookup cannot stop the dialog; the
      // fallback name is returned instead.
      try
      {
        var rows = _fields.Tables[0].Select(string.Format("TableFieldName='{0}'", tableName));
        if (rows != null && rows.Length > 0)
        {
          return rows[0]["FieldLabel"].ToString();
        }
      }
      catch
      {
      }

      return tableName;
    }

    /// <summary>
    /// Joins up to five item numbers with ", " and ends with "..." if there are more. For items A
    /// through G, this gives "A, B, C, D, E...".
    /// </summary>
    private string GetHeaderString()
    {
      var idString = new StringBuilder(64);
      for (var i = 0; i < _itemNumbers.Count; i++)
      {
        if (idString.Length > 0)
        {
          // At i = 5 the builder already holds five numbers, so the marker replaces the sixth and
          // the loop stops.
          if (i < 5)
          {
            idString.Append(", ");
          }
          else
          {
            idString.Append("...");
            break;
          }
        }
        idString.Append(_itemNumbers[i]);
      }
      return idString.ToString();
    }

    /// <summary>
    /// The root item's value defaults to 0.
    /// </summary>
    private static void FillCombo(DataComboBox comboBox, DataView dv, string idField, string textField)
    {
      FillCombo(comboBox, dv, idField, textField, 0);
    }

    /// <summary>
    /// Binds a DataComboBox to the view's underlying table, not the view itself, so any filter or
    /// sort on the view is not applied. The root item has empty text and the given value.
    /// </summary>
    private static void FillCombo(DataComboBox comboBox, DataView dv, string idField, string textField, int rootItemValue)
    {
      if (dv == null || dv.Table == null) return;

      comboBox.DataIdField = idField;
      comboBox.DataTextField = textField;
      comboBox.DataTableSource = dv.Table;

      comboBox.RootItemText = string.Empty;
      comboBox.RootItemValue = rootItemValue;
      comboBox.ShowRootItem = true;

      comboBox.RefreshDataComboBox();
    }

    /// <summary>
    /// Resolves a pick-list value id to its text for storage in a custom field. It goes from the
    /// field to its pick list, then to the value, and any missing link or unknown pick-list type
    /// yields an empty string.
    /// </summary>
    private static string GetPickListValue(int pickListValueId, int customFieldId)
    {
      Field customField = new Fields().GetByFieldId(customFieldId);
      if (customField == null || customField.PickListId <= 0) return string.Empty;

      PickList pickList = new PickLists().GetByPickListId(customField.PickListId);
      if (pickList == null) return string.Empty;

      switch (pickList.PickListType)
      {
        case PickLists.PickListTypes.Manual:
          var pickListValue = new PickListValues().GetByPickListValueId(pickListValueId);
          if (pickListValue == null) return string.Empty;

          return pickListValue.Value;
        // External lists are resolved by loading all their values and filtering by id. The text is
        // returned only when exactly one row matches.
        case PickLists.PickListTypes.External:
          using (var ds = new PickListValues().GetByPickListId(pickList.PickListId))
          {
            if (ds == null || ds.Tables.Count == 0) return string.Empty;

            var rows = ds.Tables[0].Select("PickListValueId=" + pickListValueId);

            return rows != null && rows.Length == 1 ? rows[0]["Value"].ToString() : string.Empty;
          }
        default:
          return string.Empty;
      }

    }
    private void closeButton_Click(object sender, EventArgs ea)
    {
      // OK tells the caller that at least one save attempt ran, even if every item failed.
      DialogResult = _saved ? DialogResult.OK : DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// First validates the typed input and stops with a message box, leaving the dialog editable.
    /// Past that point it commits: the button is disabled, the results box appears, and each item
    /// is locked, edited and saved on its own. A failure on one item is logged and the loop moves
    /// on, so items can end up partly updated.
    /// </summary>
    private void saveButton_Click(object sender, EventArgs ea)
    {
      // Guards against a second run. The button is also disabled below.
      if (_saved) return;

      double doubleValue = -1;
      int intValue = -1;
      DataRow row = null;

      if (_fieldName == "Reschedule")
      {
        // amount - require a positive integer
        if (!int.TryParse(rescheduleAmountTextBox.Text, out intValue) || intValue <= 0 || intValue > 999)
        {
          // Accepts 1 to 999, which matches the text box MaxLength of three digits.
          MessageBox.Show(
            _rm.GetString("multiEdit_Error_InvalidAmountMessage"),
            _rm.GetString("multiEdit_DataTypeError_Header"));
          return;
        }
      }
      else if (_fieldName.StartsWith("Custom_"))
      {
        // Looks up the definition row again. The row is kept for the per-item write below, which
        // reads its FieldType and Format.
        int fieldId = 0;
        if (int.TryParse(_fieldName.Substring(7), out fieldId))
        {
          if (fieldId > 0)
          {
            row = _fields.Tables[0].Rows.Find(fieldId);

            if (row != null)
            {
              switch ((int)row["FieldType"])
              {
                case (int)Fields.FieldTypes.DecimalF:
                  // Every decimal format except "{0:0}" is parsed as a double through the shared
                  // default branch. "{0:0}" needs a whole number, so "2.5" is rejected for it.
                  switch (row["Format"].ToString())
                  {
                    case "{0:0.00}":
                    case "{0:P}":
                    case "{0:C}":
                    default:
                      if (!double.TryParse(fieldValueTextBox.Text, out doubleValue))
                      {
                        MessageBox.Show(
                          _rm.GetString("multiEdit_DataTypeError_Message"),
                          _rm.GetString("multiEdit_DataTypeError_Header"));
                        return;
                      }
                      break;
                    case "{0:0}":
                      if (!int.TryParse(fieldValueTextBox.Text, out intValue))
                      {
                        MessageBox.Show(
                          _rm.GetString("multiEdit_DataTypeError_Message"),
                          _rm.GetString("multiEdit_DataTypeError_Header"));
                        return;
                      }
                      break;
                  }
                  break;
              }
            }
          }
        }
      }

      // From here on the dialog is in its results state. The cancel button becomes a close button
      // and the form grows to show the log.
      closeButton.Text = _rm.GetString("multiEdit_CloseButton");

      _saved = true;
      resultsGroupBox.Visible = true;
      Height += resultsHeight;
      resultsGroupBox.BringToFront();
      saveButton.Enabled = false;

      resultsTextBox.Text = String.Empty;

      // One value is read from the shared combo and used for every item. Fields that do not use
      // the combo ignore it.
      var selectedId = fieldValueComboBox.GetSelectedItemValue();

      var workflows = new Workflows();

      // A single lock manager is shared by the loop; each lock is released in the finally block
      // for its item.
      var lockMan = new LockManager();
      // Only workflow edits need the manager that runs step actions.
      var workflowManager = _fieldName == "Workflow" ? new WorkflowManager() : null;
      var itemType = Conversion.ToLockType(_itemType);
      for (var i = 0; i < _itemIds.Count; i++)
      {
        var itemId = _itemIds[i];

        // Each item's log line starts with the type name and its number, taken from _itemNumbers
        // at the same index.
        resultsTextBox.Text += string.Format(_rm.GetString("multiEdit_LogStart"),
          _gs.GetItemReplacementString(_itemType, false), _itemNumbers[i]);
        string lockMessage;
        var lockId = lockMan.AcquireLock(itemId, itemType, _currentUser.UserId,
          UserTypes.Standard, ApplicationCheck.LockSessionId, _gs.LockTimeout, false, out lockMessage);

        // A zero lock id means the item is locked elsewhere. It is logged and skipped, and the
        // continue comes before the try, so no release is attempted.
        if (lockId == 0)
        {
          resultsTextBox.Text += _rm.GetString("multiEdit_LogFailure_ItemLocked") + "\n";
          continue;
        }

        try
        {
          // The item is reloaded after the lock is taken, so the edit applies to its current saved
          // state.
          OnTimeItem item = _ontimeItems.GetByItemId(itemId);
          bool performedWorkflowActions = false;


          switch (_fieldName)
          {
            case "Workflow":
              // Allowed steps are worked out from the item's current step, the user and the admin
              // override. A target step not in that set fails this item only.
              var newWorkflowSteps = Workflows.GetAllowedSteps(
                _workflow,
                _currentUser,
                _workflow.WorkflowSteps.GetByWorkflowStepId(item.WorkflowStepId),
                adminOverrideCheckBox.Checked);

              // check for clearances
              if (newWorkflowSteps.GetByWorkflowStepId(selectedId) == null)
              {
                throw new WorkflowStepException(_rm.GetString("multiEditWorkflowStepException"));
              }

              // Step actions run first and may return a changed item; the step's process is then
              // run on that result.
              item = workflowManager.PerformItemWorkflowStepActions(item, newWorkflowSteps.GetByWorkflowStepId(selectedId));
              workflowManager.PerformItemProcess(item, newWorkflowSteps.GetByWorkflowStepId(selectedId));

              // Passed to UpdateItem so the save knows workflow actions already ran.
              performedWorkflowActions = true;

              break;
            case "EscalationLevel":
              if (_itemType != ItemTypes.Incident) break;

              var escalatedIncident = (Incident)item;
              var newEscalationLevel = new EscalationLevels().GetByEscalationLevelId(selectedId);
              var currentEscalationLevel = new EscalationLevels().GetByEscalationLevelId(escalatedIncident.EscalationLevelId);

              // Unless skipping is allowed or the user is an admin, the new level must be the next
              // one. An incident with no level can only go to level 1, and one at level 2 can only
              // go to level 3.
              if (!_escalation.AllowSkipping && !_currentUser.Permissions.IsAdmin())
              {
                if (currentEscalationLevel == null)
                {
                  if (newEscalationLevel.LevelNumber != 1)
                  {
                    throw new EscalationLevelException(_rm.GetString("multiEditEscalationLevelException"));
                  }
                }
                else
                {
                  if ((currentEscalationLevel.LevelNumber + 1) != newEscalationLevel.LevelNumber)
                  {
                    throw new EscalationLevelException(_rm.GetString("multiEditEscalationLevelException"));
                  }
                }
              }

              // Selecting the blank root item (where shown) writes its value, which clears the
              // level.
              escalatedIncident.EscalationLevelId = selectedId;

              break;
            case "Priority":
              if (_itemType == ItemTypes.Task) break;

              item.PriorityTypeId = selectedId;

              break;
            case "Severity":
              switch (_itemType)
              {
                case ItemTypes.Defect:
                  var defect = (Defect)item;
                  defect.SeverityTypeId = selectedId;

                  break;
                case ItemTypes.Incident:
                  var incident = (Incident)item;
                  incident.SeverityTypeId = selectedId;

                  break;
              }
              break;
            case "Status":
              item.StatusTypeId = selectedId;
              break;
            case "Category":
              if (_itemType != ItemTypes.Task) break;

              var task = (Task)item;
              task.CategoryTypeId = selectedId;

              break;
            case "CustomerContact":
              // With no contact chosen in the search control, 0 is stored.
              item.ReportedByCustomerContactId = customerSearchControl.CustomerContact != null ? customerSearchControl.CustomerContact.CustomerContactId : 0;

              break;
            case "ReportedBy":
              if (_itemType == ItemTypes.Task) break;

              item.ReportedById = selectedId;

              break;
            case "AssignedTo":
            case "AssignedToId":
              item.AssignedToId = selectedId;
              break;
            case "DueDate":
              // An unchecked picker clears the date by storing MinValidDate; a checked one stores
              // the date with no time. The other date cases below follow the same rule.
              item.DueDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

              break;
            case "DateFound":
              if (_itemType != ItemTypes.Defect) break;
              var defect2 = (Defect)item;
              defect2.DateFound = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

              break;
            case "DateFixed":
              if (_itemType != ItemTypes.Defect) break;
              var defect3 = (Defect)item;
              defect3.DateFixed = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

              break;
            case "StartDate":
              switch (_itemType)
              {
                case ItemTypes.Feature:
                  var feature = (Feature)item;
                  feature.StartDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

                  break;
                case ItemTypes.Task:
                  var assignment = (Task)item;
                  assignment.StartDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

                  break;
                case ItemTypes.Incident:
                  var incident = (Incident)item;
                  incident.StartDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

                  break;
              }
              break;
            case "CompletionDate":
              switch (_itemType)
              {
                case ItemTypes.Feature:
                  var feature = (Feature)item;
                  feature.CompletionDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

                  break;
                case ItemTypes.Task:
                  var assignment = (Task)item;
                  assignment.CompletionDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

                  break;
                case ItemTypes.Incident:
                  var incident = (Incident)item;
                  incident.CompletionDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

                  break;
              }
              break;
            case "ReportedDate":
              if (_itemType != ItemTypes.Incident) break;
              var incident3 = (Incident)item;
              incident3.ReportedDate = dateTimePicker.Checked ? dateTimePicker.Value.Date : OnTimeConstants.MinValidDate;

              break;
            case "Reschedule":
              // The amount is parsed again for every item because intValue is negated and
              // multiplied in place. Reusing it would flip the sign and compound on each pass.
              // Input was already validated to 1 to 999.
              int.TryParse(rescheduleAmountTextBox.Text, out intValue);
              // Index 1 is "earlier" and index 2 of the unit list is "weeks". For example, 3,
              // earlier, weeks gives -3 × 7 = -21 days.
              if (rescheduleDirectionComboBox.SelectedIndex != 0) // that would be earlier
              {
                intValue *= -1;
              }
              if (rescheduleDurationTypeComboBox.SelectedIndex != 0) // that would be weeks
              {
                intValue *= 7;
              }

              if (_itemType != ItemTypes.Defect)
              {
                // Index 0 (due) or 2 (both) shifts the due date. Dates equal to MinValidDate count
                // as unset and are left alone.
                if (rescheduleDateFieldComboBox.SelectedIndex == 0
                  || rescheduleDateFieldComboBox.SelectedIndex == 2)
                {
                  if (item.DueDate > OnTimeConstants.MinValidDate)
                  {
                    item.DueDate = item.DueDate.AddDays(intValue);
                  }
                }
                switch (_itemType)
                {
                  case ItemTypes.Feature:
                    var feature = (Feature)item;
                    if ((rescheduleDateFieldComboBox.SelectedIndex == 1
                      || rescheduleDateFieldComboBox.SelectedIndex == 2)
                      && feature.StartDate > OnTimeConstants.MinValidDate)
                    {
                      feature.StartDate = feature.StartDate.AddDays(intValue);
                    }
                    break;
                  case ItemTypes.Task:
                    var assignment = (Task)item;
                    if ((rescheduleDateFieldComboBox.SelectedIndex == 1
                      || rescheduleDateFieldComboBox.SelectedIndex == 2)
                      && assignment.StartDate > OnTimeConstants.MinValidDate)
                    {
                      assignment.StartDate = assignment.StartDate.AddDays(intValue);
                    }
                    break;
                  case ItemTypes.Incident:
                    var incident = (Incident)item;
                    if ((rescheduleDateFieldComboBox.SelectedIndex == 1
                      || rescheduleDateFieldComboBox.SelectedIndex == 2)
                      && incident.StartDate > OnTimeConstants.MinValidDate)
                    {
                      incident.StartDate = incident.StartDate.AddDays(intValue);
                    }
                    break;
                }
              }
              else
              {
                // Defects only offer the due date, at index 0.
                if (rescheduleDateFieldComboBox.SelectedIndex == 0
                  && item.DueDate > OnTimeConstants.MinValidDate)
                {
                  item.DueDate = item.DueDate.AddDays(intValue);
                }
              }

              break;
            case "EstimatedDuration":
            case "ActualDuration":
            case "RemainingDuration":
              var durationType = durationFieldValueComboBox.GetSelectedItemValue();
              float f;
              // Accepts 0 to 1,000,000. Outside that range, the exception is caught below and
              // logged with the field label and limits.
              if (!float.TryParse(durationFieldValueTextBox.Text, out f) || f < 0 || f > 1000000)
              {
                throw new FieldValueOutOfRangeException(GetFieldLabel(_fieldName), 0, 1000000);
              }
              switch (_fieldName)
              {
                case "EstimatedDuration":
                  item.EstimatedDuration = f;
                  item.DurationUnitTypeId = durationType;
                  break;
                case "ActualDuration":
                  item.ActualDuration = f;
                  item.ActualUnitTypeId = durationType;
                  break;
                case "RemainingDuration":
                  item.RemainingDuration = f;
                  item.RemainingUnitTypeId = durationType;
                  break;
              }

              break;
            case "BuildNumber":
              if (_itemType != ItemTypes.Defect) break;
              var defect5 = (Defect)item;
              defect5.BuildNumber = fieldValueTextBox.Text;

              break;
            case "BuildNumberOfFix":
              if (_itemType != ItemTypes.Defect) break;
              var defect6 = (Defect)item;
              defect6.BuildNumberOfFix = fieldValueTextBox.Text;

              break;
            case "PlannedBuildNumber":
              if (_itemType != ItemTypes.Feature) break;
              var feature2 = (Feature)item;
              feature2.PlannedBuildNumber = fieldValueTextBox.Text;

              break;
            default:
              // item fields
              if (_fieldName.StartsWith("Custom_"))
              {
                var fieldId = 0;
                if (int.TryParse(_fieldName.Substring(7), out fieldId))
                {
                  if (fieldId > 0)
                  {
                    // string/text/number fields
                    if (stringPanel.Visible)
                    {
                      // Which panel is visible, as chosen during load, decides how the custom
                      // value is written. Integer-format decimals store intValue and others store
                      // doubleValue, both parsed during validation.
                      switch ((int)row["FieldType"])
                      {
                        case (int)Fields.FieldTypes.DecimalF:
                          if (row["Format"].ToString() == "{0:0}")
                          {
                            // integer value
                            item.SetValueByFieldId(fieldId, intValue);
                          }
                          else
                          {
                            item.SetValueByFieldId(fieldId, doubleValue);
                          }
                          break;
                        default:
                          item.SetValueByFieldId(fieldId, fieldValueTextBox.Text);
                          break;
                      }
                    }
                    else if (dateTimePanel.Visible)
                    {
                      // A short-format picker stores only the date part; time or date-time formats
                      // keep the full value.
                      item.SetValueByFieldId(fieldId, dateTimePicker.Format == DateTimePickerFormat.Short ? dateTimePicker.Value.Date : dateTimePicker.Value);
                    }
                    else if (dropdownPanel.Visible && selectedId > -1)
                    {
                      // The combo value 0 is the blank root item and clears the field; any other
                      // id is turned into its pick-list text.
                      item.SetValueByFieldId(fieldId, selectedId != 0 ? GetPickListValue(selectedId, fieldId) : string.Empty);
                    }
                  }
                }
              }

              break;
          }

          // Every non-skipped case is saved here, including field and type combinations where the
          // switch changed nothing.
          _ontimeItems.UpdateItem(item, AuditSources.Web, performedWorkflowActions);
          resultsTextBox.Text += _rm.GetString("multiEdit_LogSuccess");
        }
        catch (FieldValueOutOfRangeException ex)
        {
          // Expected per-item failures add a formatted reason to the log. Anything else is
          // published with the field, value, type and id, and logged as a generic failure.
          this.resultsTextBox.Text += string.Format(this._rm.GetString("error_FieldValueOutOfRangeMessage"), ex.FieldLabel, ex.MinRangeValue, ex.MaxRangeValue);
        }
        catch (WorkflowStepException ex)
        {
          this.resultsTextBox.Text += string.Format(this._rm.GetString("multiEdit_LogFailureFormatted"), ex.Message);
        }
        catch (EscalationLevelException ex)
        {
          this.resultsTextBox.Text += string.Format(this._rm.GetString("multiEdit_LogFailureFormatted"), ex.Message);
        }
        catch (Exception ex)
        {
          var additionalInfo = new Dictionary<string, string>(10);
          additionalInfo.Add("FieldLabel", _fieldName);
          additionalInfo.Add("FieldValue", selectedId.ToString());
          additionalInfo.Add("ItemType", _itemType.ToString());
          additionalInfo.Add("ItemId", itemId.ToString());

          ExceptionManager.Publish(ex, additionalInfo);

          this.resultsTextBox.Text += _rm.GetString("multiEdit_LogFailure");
        }
        finally
        {
          // The lock is always released, and each item's log entry ends with a newline whatever
          // the outcome.
          lockMan.ReleaseLock(lockId);
          this.resultsTextBox.Text += "\n";
        }
      }
    }

    /// <summary>
    /// Builds the stacked layout. The input panels dock to the top of the main group box in reverse
    /// order of being added. The warning panel, results box and buttons dock to the bottom. Texts
    /// starting with "res_" are replaced later by Localize, and the sizes set here are overridden
    /// in OnLoad.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiEditForm));
      this.mainGroupBox = new GroupBox();
      this.reschedulePanel = new Panel();
      this.rescheduleDirectionComboBox = new DataComboBox();
      this.rescheduleDurationTypeComboBox = new DataComboBox();
      this.rescheduleAmountTextBox = new TextBox();
      this.rescheduleDateFieldComboBox = new HierarchyComboBox();
      this.label2 = new Label();
      this.label1 = new Label();
      this.durationPanel = new Panel();
      this.durationFieldValueComboBox = new DataComboBox();
      this.durationFieldValueTextBox = new TextBox();
      this.fieldInfoLabel3 = new Label();
      this.customerSearchPanel = new Panel();
      this.customerSearchControl = new CustomerSearchControl();
      this.dateTimePanel = new Panel();
      this.dateTimePicker = new AxoDateTimePicker();
      this.fieldInfoLabel2 = new Label();
      this.stringPanel = new Panel();
      this.fieldValueTextBox = new TextBox();
      this.fieldInfoLabel1 = new Label();
      this.dropdownPanel = new Panel();
      this.fieldValueComboBox = new HierarchyComboBox();
      this.adminOverrideCheckBox = new CheckBox();
      this.fieldInfoLabel = new Label();
      this.panel1 = new Panel();
      this.itemListLabel = new Label();
      this.closeButton = new Button();
      this.saveButton = new Button();
      this.buttonPanel = new Panel();
      this.resultsGroupBox = new GroupBox();
      this.resultsTextBox = new AxoPlainTextBox();
      this.workflowWarningPanel = new Panel();
      this.workflowWarningLabel = new Label();
      this.mainGroupBox.SuspendLayout();
      this.reschedulePanel.SuspendLayout();
      this.durationPanel.SuspendLayout();
      this.customerSearchPanel.SuspendLayout();
      this.dateTimePanel.SuspendLayout();
      this.stringPanel.SuspendLayout();
      this.dropdownPanel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.buttonPanel.SuspendLayout();
      this.resultsGroupBox.SuspendLayout();
      this.workflowWarningPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainGroupBox
      // 
      this.mainGroupBox.Controls.Add(this.reschedulePanel);
      this.mainGroupBox.Controls.Add(this.durationPanel);
      this.mainGroupBox.Controls.Add(this.customerSearchPanel);
      this.mainGroupBox.Controls.Add(this.dateTimePanel);
      this.mainGroupBox.Controls.Add(this.stringPanel);
      this.mainGroupBox.Controls.Add(this.dropdownPanel);
      this.mainGroupBox.Controls.Add(this.panel1);
      this.mainGroupBox.Dock = DockStyle.Fill;
      this.mainGroupBox.FlatStyle = FlatStyle.System;
      this.mainGroupBox.Location = new Point(3, 3);
      this.mainGroupBox.Name = "mainGroupBox";
      this.mainGroupBox.Size = new Size(623, 457);
      this.mainGroupBox.TabIndex = 0;
      this.mainGroupBox.TabStop = false;
      this.mainGroupBox.Text = "res_multiEditForm_Title";
      // 
      // reschedulePanel
      // 
      this.reschedulePanel.Controls.Add(this.rescheduleDirectionComboBox);
      this.reschedulePanel.Controls.Add(this.rescheduleDurationTypeComboBox);
      this.reschedulePanel.Controls.Add(this.rescheduleAmountTextBox);
      this.reschedulePanel.Controls.Add(this.rescheduleDateFieldComboBox);
      this.reschedulePanel.Controls.Add(this.label2);
      this.reschedulePanel.Controls.Add(this.label1);
      this.reschedulePanel.Dock = DockStyle.Top;
      this.reschedulePanel.Location = new Point(3, 278);
      this.reschedulePanel.Name = "reschedulePanel";
      this.reschedulePanel.Size = new Size(617, 72);
      this.reschedulePanel.TabIndex = 11;
      // 
      // rescheduleDirectionComboBox
      // 
      this.rescheduleDirectionComboBox.DataTableSource = null;
      this.rescheduleDirectionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.rescheduleDirectionComboBox.FormattingEnabled = true;
      this.rescheduleDirectionComboBox.Location = new Point(305, 39);
      this.rescheduleDirectionComboBox.Name = "rescheduleDirectionComboBox";
      this.rescheduleDirectionComboBox.Size = new Size(97, 21);
      this.rescheduleDirectionComboBox.TabIndex = 2;
      // 
      // rescheduleDurationTypeComboBox
      // 
      this.rescheduleDurationTypeComboBox.DataTableSource = null;
      this.rescheduleDurationTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.rescheduleDurationTypeComboBox.FormattingEnabled = true;
      this.rescheduleDurationTypeComboBox.Location = new Point(224, 39);
      this.rescheduleDurationTypeComboBox.Name = "rescheduleDurationTypeComboBox";
      this.rescheduleDurationTypeComboBox.Size = new Size(75, 21);
      this.rescheduleDurationTypeComboBox.TabIndex = 1;
      // 
      // rescheduleAmountTextBox
      // 
      this.rescheduleAmountTextBox.Location = new Point(171, 39);
      this.rescheduleAmountTextBox.MaxLength = 3;
      this.rescheduleAmountTextBox.Name = "rescheduleAmountTextBox";
      this.rescheduleAmountTextBox.Size = new Size(48, 20);
      this.rescheduleAmountTextBox.TabIndex = 0;
      // 
      // rescheduleDateFieldComboBox
      // 
      this.rescheduleDateFieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.rescheduleDateFieldComboBox.Location = new Point(171, 10);
      this.rescheduleDateFieldComboBox.Name = "rescheduleDateFieldComboBox";
      this.rescheduleDateFieldComboBox.Size = new Size(148, 21);
      this.rescheduleDateFieldComboBox.TabIndex = 3;
      // 
      // label2
      // 
      this.label2.FlatStyle = FlatStyle.System;
      this.label2.Location = new Point(9, 40);
      this.label2.Name = "label2";
      this.label2.Size = new Size(156, 16);
      this.label2.TabIndex = 4;
      this.label2.Text = "res_multiEdit_Reschedule_ToBe";
      this.label2.TextAlign = ContentAlignment.MiddleRight;
      // 
      // label1
      // 
      this.label1.FlatStyle = FlatStyle.System;
      this.label1.Location = new Point(9, 13);
      this.label1.Name = "label1";
      this.label1.Size = new Size(156, 16);
      this.label1.TabIndex = 4;
      this.label1.Text = "res_multiEdit_Reschedule_Adjust";
      this.label1.TextAlign = ContentAlignment.MiddleRight;
      // 
      // durationPanel
      // 
      this.durationPanel.Controls.Add(this.durationFieldValueComboBox);
      this.durationPanel.Controls.Add(this.durationFieldValueTextBox);
      this.durationPanel.Controls.Add(this.fieldInfoLabel3);
      this.durationPanel.Dock = DockStyle.Top;
      this.durationPanel.Location = new Point(3, 232);
      this.durationPanel.Name = "durationPanel";
      this.durationPanel.Size = new Size(617, 46);
      this.durationPanel.TabIndex = 10;
      // 
      // durationFieldValueComboBox
      // 
      this.durationFieldValueComboBox.DataTableSource = null;
      this.durationFieldValueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.durationFieldValueComboBox.FormattingEnabled = true;
      this.durationFieldValueComboBox.Location = new Point(225, 12);
      this.durationFieldValueComboBox.Name = "durationFieldValueComboBox";
      this.durationFieldValueComboBox.Size = new Size(75, 21);
      this.durationFieldValueComboBox.TabIndex = 1;
      // 
      // durationFieldValueTextBox
      // 
      this.durationFieldValueTextBox.Location = new Point(171, 13);
      this.durationFieldValueTextBox.Name = "durationFieldValueTextBox";
      this.durationFieldValueTextBox.Size = new Size(48, 20);
      this.durationFieldValueTextBox.TabIndex = 0;
      // 
      // fieldInfoLabel3
      // 
      this.fieldInfoLabel3.FlatStyle = FlatStyle.System;
      this.fieldInfoLabel3.Location = new Point(9, 13);
      this.fieldInfoLabel3.Name = "fieldInfoLabel3";
      this.fieldInfoLabel3.Size = new Size(156, 16);
      this.fieldInfoLabel3.TabIndex = 3;
      this.fieldInfoLabel3.Text = "res_multiEdit_Generic";
      this.fieldInfoLabel3.TextAlign = ContentAlignment.MiddleRight;
      // 
      // customerSearchPanel
      // 
      this.customerSearchPanel.Controls.Add(this.customerSearchControl);
      this.customerSearchPanel.Dock = DockStyle.Top;
      this.customerSearchPanel.Location = new Point(3, 186);
      this.customerSearchPanel.Name = "customerSearchPanel";
      this.customerSearchPanel.Size = new Size(617, 46);
      this.customerSearchPanel.TabIndex = 9;
      // 
      // customerSearchControl
      // 
      this.customerSearchControl.CustomerContact = null;
      this.customerSearchControl.CustomerId = 0;
      this.customerSearchControl.DisplayShowHide = false;
      this.customerSearchControl.Dock = DockStyle.Fill;
      this.customerSearchControl.Location = new Point(0, 0);
      this.customerSearchControl.Margin = new Padding(4);
      this.customerSearchControl.Name = "customerSearchControl";
      this.customerSearchControl.ShowNewButton = false;
      this.customerSearchControl.Size = new Size(617, 46);
      this.customerSearchControl.TabIndex = 0;
      // 
      // dateTimePanel
      // 
      this.dateTimePanel.Controls.Add(this.dateTimePicker);
      this.dateTimePanel.Controls.Add(this.fieldInfoLabel2);
      this.dateTimePanel.Dock = DockStyle.Top;
      this.dateTimePanel.Location = new Point(3, 140);
      this.dateTimePanel.Name = "dateTimePanel";
      this.dateTimePanel.Size = new Size(617, 46);
      this.dateTimePanel.TabIndex = 8;
      // 
      // dateTimePicker
      // 
      this.dateTimePicker.Format = DateTimePickerFormat.Long;
      this.dateTimePicker.Location = new Point(171, 11);
      this.dateTimePicker.Name = "dateTimePicker";
      this.dateTimePicker.ShowCheckBox = true;
      this.dateTimePicker.Size = new Size(192, 20);
      this.dateTimePicker.TabIndex = 0;
      // 
      // fieldInfoLabel2
      // 
      this.fieldInfoLabel2.FlatStyle = FlatStyle.System;
      this.fieldInfoLabel2.Location = new Point(9, 13);
      this.fieldInfoLabel2.Name = "fieldInfoLabel2";
      this.fieldInfoLabel2.Size = new Size(156, 16);
      this.fieldInfoLabel2.TabIndex = 2;
      this.fieldInfoLabel2.Text = "res_multiEdit_Generic";
      this.fieldInfoLabel2.TextAlign = ContentAlignment.MiddleRight;
      // 
      // stringPanel
      // 
      this.stringPanel.Controls.Add(this.fieldValueTextBox);
      this.stringPanel.Controls.Add(this.fieldInfoLabel1);
      this.stringPanel.Dock = DockStyle.Top;
      this.stringPanel.Location = new Point(3, 94);
      this.stringPanel.Name = "stringPanel";
      this.stringPanel.Size = new Size(617, 46);
      this.stringPanel.TabIndex = 7;
      // 
      // fieldValueTextBox
      // 
      this.fieldValueTextBox.Location = new Point(171, 12);
      this.fieldValueTextBox.Name = "fieldValueTextBox";
      this.fieldValueTextBox.Size = new Size(148, 20);
      this.fieldValueTextBox.TabIndex = 0;
      // 
      // fieldInfoLabel1
      // 
      this.fieldInfoLabel1.FlatStyle = FlatStyle.System;
      this.fieldInfoLabel1.Location = new Point(9, 13);
      this.fieldInfoLabel1.Name = "fieldInfoLabel1";
      this.fieldInfoLabel1.Size = new Size(156, 16);
      this.fieldInfoLabel1.TabIndex = 2;
      this.fieldInfoLabel1.Text = "res_multiEdit_Generic";
      this.fieldInfoLabel1.TextAlign = ContentAlignment.MiddleRight;
      // 
      // dropdownPanel
      // 
      this.dropdownPanel.Controls.Add(this.fieldValueComboBox);
      this.dropdownPanel.Controls.Add(this.adminOverrideCheckBox);
      this.dropdownPanel.Controls.Add(this.fieldInfoLabel);
      this.dropdownPanel.Dock = DockStyle.Top;
      this.dropdownPanel.Location = new Point(3, 48);
      this.dropdownPanel.Name = "dropdownPanel";
      this.dropdownPanel.Size = new Size(617, 46);
      this.dropdownPanel.TabIndex = 5;
      // 
      // fieldValueComboBox
      // 
      this.fieldValueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.fieldValueComboBox.Location = new Point(171, 10);
      this.fieldValueComboBox.Name = "fieldValueComboBox";
      this.fieldValueComboBox.Size = new Size(148, 21);
      this.fieldValueComboBox.TabIndex = 0;
      // 
      // adminOverrideCheckBox
      // 
      this.adminOverrideCheckBox.FlatStyle = FlatStyle.System;
      this.adminOverrideCheckBox.Location = new Point(333, 10);
      this.adminOverrideCheckBox.Name = "adminOverrideCheckBox";
      this.adminOverrideCheckBox.Size = new Size(152, 20);
      this.adminOverrideCheckBox.TabIndex = 3;
      this.adminOverrideCheckBox.Text = "res_multi_EditAdminOverride";
      // 
      // fieldInfoLabel
      // 
      this.fieldInfoLabel.FlatStyle = FlatStyle.System;
      this.fieldInfoLabel.Location = new Point(9, 13);
      this.fieldInfoLabel.Name = "fieldInfoLabel";
      this.fieldInfoLabel.Size = new Size(156, 16);
      this.fieldInfoLabel.TabIndex = 2;
      this.fieldInfoLabel.Text = "res_multiEdit_Generic";
      this.fieldInfoLabel.TextAlign = ContentAlignment.MiddleRight;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.itemListLabel);
      this.panel1.Dock = DockStyle.Top;
      this.panel1.Location = new Point(3, 16);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(617, 32);
      this.panel1.TabIndex = 6;
      // 
      // itemListLabel
      // 
      this.itemListLabel.Location = new Point(60, 10);
      this.itemListLabel.Name = "itemListLabel";
      this.itemListLabel.Size = new Size(352, 16);
      this.itemListLabel.TabIndex = 4;
      this.itemListLabel.Text = "label2";
      // 
      // closeButton
      // 
      this.closeButton.Anchor = AnchorStyles.Bottom;
      this.closeButton.DialogResult = DialogResult.Cancel;
      this.closeButton.FlatStyle = FlatStyle.System;
      this.closeButton.Location = new Point(318, 8);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new Size(75, 23);
      this.closeButton.TabIndex = 1;
      this.closeButton.Text = "res_multiEdit_CancelButton";
      this.closeButton.Click += new EventHandler(this.closeButton_Click);
      // 
      // saveButton
      // 
      this.saveButton.Anchor = AnchorStyles.Bottom;
      this.saveButton.FlatStyle = FlatStyle.System;
      this.saveButton.Location = new Point(226, 8);
      this.saveButton.Name = "saveButton";
      this.saveButton.Size = new Size(75, 23);
      this.saveButton.TabIndex = 0;
      this.saveButton.Text = "res_multiEdit_SaveButton";
      this.saveButton.Click += new EventHandler(this.saveButton_Click);
      // 
      // buttonPanel
      // 
      this.buttonPanel.Controls.Add(this.closeButton);
      this.buttonPanel.Controls.Add(this.saveButton);
      this.buttonPanel.Dock = DockStyle.Bottom;
      this.buttonPanel.Location = new Point(3, 606);
      this.buttonPanel.Name = "buttonPanel";
      this.buttonPanel.Size = new Size(623, 36);
      this.buttonPanel.TabIndex = 2;
      // 
      // resultsGroupBox
      // 
      this.resultsGroupBox.Controls.Add(this.resultsTextBox);
      this.resultsGroupBox.Dock = DockStyle.Bottom;
      this.resultsGroupBox.Location = new Point(3, 479);
      this.resultsGroupBox.Name = "resultsGroupBox";
      this.resultsGroupBox.Size = new Size(623, 127);
      this.resultsGroupBox.TabIndex = 1;
      this.resultsGroupBox.TabStop = false;
      this.resultsGroupBox.Text = "res_multiEditResults";
      // 
      // resultsTextBox
      // 
      this.resultsTextBox.Dock = DockStyle.Fill;
      this.resultsTextBox.Location = new Point(3, 16);
      this.resultsTextBox.Name = "resultsTextBox";
      this.resultsTextBox.ResourceManager = null;
      this.resultsTextBox.Size = new Size(617, 108);
      this.resultsTextBox.TabIndex = 0;
      this.resultsTextBox.Text = "";
      // 
      // workflowWarningPanel
      // 
      this.workflowWarningPanel.Controls.Add(this.workflowWarningLabel);
      this.workflowWarningPanel.Dock = DockStyle.Bottom;
      this.workflowWarningPanel.Location = new Point(3, 460);
      this.workflowWarningPanel.Name = "workflowWarningPanel";
      this.workflowWarningPanel.Size = new Size(623, 19);
      this.workflowWarningPanel.TabIndex = 4;
      // 
      // workflowWarningLabel
      // 
      this.workflowWarningLabel.BackColor = SystemColors.Info;
      this.workflowWarningLabel.Dock = DockStyle.Fill;
      this.workflowWarningLabel.FlatStyle = FlatStyle.System;
      this.workflowWarningLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.workflowWarningLabel.ForeColor = Color.Red;
      this.workflowWarningLabel.Location = new Point(0, 0);
      this.workflowWarningLabel.Name = "workflowWarningLabel";
      this.workflowWarningLabel.Size = new Size(623, 19);
      this.workflowWarningLabel.TabIndex = 0;
      this.workflowWarningLabel.Text = "res_multiEdit_WorkflowWarning";
      this.workflowWarningLabel.TextAlign = ContentAlignment.BottomCenter;
      // 
      // MultiEditForm
      // 
      this.AutoScaleBaseSize = new Size(5, 13);
      this.CancelButton = this.closeButton;
      this.ClientSize = new Size(629, 645);
      this.Controls.Add(this.mainGroupBox);
      this.Controls.Add(this.workflowWarningPanel);
      this.Controls.Add(this.resultsGroupBox);
      this.Controls.Add(this.buttonPanel);
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MultiEditForm";
      this.Padding = new Padding(3);
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "res_multiEditForm_Title";
      this.mainGroupBox.ResumeLayout(false);
      this.reschedulePanel.ResumeLayout(false);
      this.reschedulePanel.PerformLayout();
      this.durationPanel.ResumeLayout(false);
      this.durationPanel.PerformLayout();
      this.customerSearchPanel.ResumeLayout(false);
      this.dateTimePanel.ResumeLayout(false);
      this.stringPanel.ResumeLayout(false);
      this.stringPanel.PerformLayout();
      this.dropdownPanel.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.buttonPanel.ResumeLayout(false);
      this.resultsGroupBox.ResumeLayout(false);
      this.workflowWarningPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
