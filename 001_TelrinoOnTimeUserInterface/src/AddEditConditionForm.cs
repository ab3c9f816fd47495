/*
 * Dialog that creates or edits one filter condition: the user picks a filterable column, an AND/OR
 * link and parentheses, then an operator and value on a panel that depends on the column type.
 * Save writes a FilterCondition through FilterConditions. OnLoad localizes the form, binds the
 * column list, fills every operator combo and, when editing, loads the stored condition into the
 * controls. Each column change moves the matching tab page's controls into conditionsGroupBox and
 * sends the previous page's controls back, so the hidden tab control only stores them. The caller
 * sets FilterId, FilterType, ConditionOrder and ConditionToEditId before the form loads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using Telrino.OnTime.DataLayer;
using Telrino.OnTimeWinControls;
using Telrino.Common.Utilities;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	public sealed class AddEditConditionForm : BaseForm
	{
		/// <summary>
		/// Rows for the current list or hierarchy column; in table 0 the IsSelected column (0 or 1)
		/// decides which list box shows each row, and table 1, when present, feeds the grouping
		/// combo.
		/// </summary>
		private DataSet _listItemsDs = null;
		/// <summary>
		/// Either empty or a clause such as " And GroupId = 4" that BindListItems appends to the
		/// available-items filter.
		/// </summary>
		private string _listMainFilter = string.Empty;
		/// <summary>
		/// Definition of the column chosen in columnNameComboBox; PutIntoAddEditMode and
		/// saveButton_Click switch on its ColumnType.
		/// </summary>
		private FilterableColumn _selectedColumn = null;
		private FilterCondition _condition;
		/// <summary>
		/// Tab page whose controls currently sit in conditionsGroupBox, so the next column change
		/// can move them back to it.
		/// </summary>
		private TabPage _oldTabPage;
		private int _filterId;
		private FilterTypes _filterType;
		/// <summary>
		/// Zero means add a new condition; any other value is loaded and updated on save.
		/// </summary>
		private int _conditionToEditId;
		private int _conditionOrder;
		private Container components = null;
		private Label label1;
		private GroupBox groupBox1;
		private Label label2;
		private Label label3;
		private Label label4;
		private GroupBox conditionsGroupBox;
		private Label label6;
		private Label label7;
		private Label label10;
		private Label label11;
		private Button cancelButton;
		private Button saveButton;
		private Label label9;
		private Label label12;
		private Label label13;
		private ComboBox columnNameComboBox;
		private RadioButton andConditionRadioButton;
		private RadioButton orConditionRadioButton;
		private ComboBox openParenComboBox;
		private ComboBox closeParenComboBox;
		private ComboBox numericOperatorsComboBox;
		private TextBox numericValue1TextBox;
		private TextBox numericValue2TextBox;
		private RadioButton booleanTrueRadioButton;
		private RadioButton booleanFalseRadioButton;
		private RadioButton dateIsWithinRadioButton;
		private RadioButton dateIsRadioButton;
		private RadioButton dateIsWithinLastRadioButton;
		private ComboBox dateIsWithinComboBox;
		private ComboBox dateIsWithinLastComboBox;
		private TextBox dateIsWithinLastTextBox;
		private ComboBox dateOperatorsComboBox;
		private AxoDateTimePicker dateValue1DateTimePicker;
		private AxoDateTimePicker dateValue2DateTimePicker;
		private TextBox textValueTextBox;
		private ComboBox textOperatorsComboBox;
		private ComboBox listOperatorsComboBox;
		private ListBox listSelectedItemsListBox;
		private ListBox listAvailableItemsListBox;
		private Button listSelectAllButton;
		private Button listSelectOneButton;
		private Button listDeselectOneButton;
		private Button listDeselectAllButton;
		private TabPage booleanTabPage;
		private TabPage dateTabPage;
		private TabPage textTabPage;
		private TabPage listTabPage;
		private TabPage numberTabPage;
		private AxoTabControl conditionsTabControl;
		private ComboBox dateOperatorsNonRangeComboBox;
		private Label dateAndLabel;
		private Label numericAndLabel;
		private ComboBox listMainAvailableItemsComboBox;
		private TabPage hierarchyTabPage;
		private DataTreeView hierarchyTreeView;
		private ComboBox hierarchyOperatorsComboBox;
		private Panel buttonsPanel;
		private TableLayoutPanel tableLayoutPanel;
		private Panel panel1;
		private Panel panel2;
		private RadioButton dateIsEmptyRadioButton;

		public int FilterId { set { _filterId = value; } }
		public FilterTypes FilterType { set { _filterType = value; } }
		public int ConditionToEditId { get { return _conditionToEditId; } set { _conditionToEditId = value; } }
		public int ConditionOrder { set { _conditionOrder = value; } }

		public AddEditConditionForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Besides the designer components, disposes the list dataset and drops the tab page
		/// reference that the control swapping keeps.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				if (_listItemsDs != null)
					_listItemsDs.Dispose();
				_oldTabPage = null;
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The early return keeps data access out of the designer and away from a form with no
			// _rm.
			if (DesignMode || _rm == null)
				return;
			// The order matters: binding the columns selects one and sets _selectedColumn, the
			// operator combos must be filled before edit mode can select values in them, and edit
			// mode comes last.
			Localize();
			LoadFilterableColumns();
			PopulateConditionTabs();
			PutIntoAddEditMode();
		}

		private void Localize()
		{
			Utils.LocalizeControls(this, _rm, "res_");
		}

		private void LoadFilterableColumns()
		{
			FilterableColumns filterableColumns = new FilterableColumns();
			DataSet filColumnsDs = filterableColumns.GetByFilterType(_filterType);
			// Localized names replace resource keys before the sort is applied, so the list is
			// ordered by the text the user sees.
			foreach (DataRow row in filColumnsDs.Tables[0].Rows)
				if ((bool)row["UseResourceName"])
					row["ResourceName"] = _rm.GetString(row["ResourceName"].ToString());
			columnNameComboBox.DisplayMember = "ResourceName";
			columnNameComboBox.ValueMember = "FilterableColumnId";
			filColumnsDs.Tables[0].DefaultView.Sort = "ResourceName";
			// DataSource is set after DisplayMember, ValueMember and the sort, so the first
			// selection already uses them and raises columnNameComboBox_SelectedIndexChanged.
			columnNameComboBox.DataSource = filColumnsDs.Tables[0];
		}

		private void PopulateConditionTabs()
		{
			FilterOperators filOperators = new FilterOperators();

			using (DataSet opsDs = filOperators.GetByColumnType(ColumnTypes.Int))
			{
				UIUtils.FillListFromDataSetResource(numericOperatorsComboBox, opsDs.Tables[0],
					"ResourceName", "FilterOperatorId", "");
			}

			using (DataSet opsDs2 = filOperators.GetByColumnType(ColumnTypes.DateTime))
			{
				// The four relative operators go into their own table for
				// dateOperatorsNonRangeComboBox, where they are combined with a count and a unit.
				DataTable dt = DataTools.CopySubTable(opsDs2.Tables[0],
					"operator = 'older than' Or operator = 'within last' Or operator = 'within next' Or operator = 'beyond next'", "");
				// This hides the same four operators from dateOperatorsComboBox; the pattern
				// 'within%' also matches the plain 'within' operator, which has its own radio
				// button and combo.
				opsDs2.Tables[0].DefaultView.RowFilter = "operator not like 'within%' And operator not like 'older%' And operator not like 'beyond%'";
				UIUtils.FillListFromDataSetResource(dateOperatorsComboBox, opsDs2.Tables[0],
					"ResourceName", "FilterOperatorId", "");

				UIUtils.FillListFromDataSetResource(dateIsWithinComboBox, WithinDateOperators.GetOperators(),
					"ResourceName", "OperatorId", "");

				UIUtils.FillListFromDataSetResource(dateOperatorsNonRangeComboBox, dt,
					"ResourceName", "FilterOperatorId", "");

				UIUtils.FillListFromDataSetResource(dateIsWithinLastComboBox, WithinLastDateOperators.GetOperators(),
					"ResourceName", "OperatorId", "");
			}

			// At this point _selectedColumn comes from the binding done in LoadFilterableColumns;
			// columnNameComboBox_SelectedIndexChanged refills this combo when the column changes.
			PopulateTextOperators(_selectedColumn != null && _selectedColumn.ColumnType == ColumnTypes.Text
				&& IsFieldLargeText(_selectedColumn.DatabaseField, _selectedColumn.FilterType));

			using (DataSet opsDs5 = filOperators.GetByColumnType(ColumnTypes.List))
			{
				UIUtils.FillListFromDataSetResource(listOperatorsComboBox, opsDs5.Tables[0],
					"ResourceName", "FilterOperatorId", "");
			}

			using (DataSet opsDs7 = filOperators.GetByColumnType(ColumnTypes.Hierarchy))
			{
				UIUtils.FillListFromDataSetResource(hierarchyOperatorsComboBox, opsDs7.Tables[0],
					"ResourceName", "FilterOperatorId", "");
			}
		}

		/// <summary>
		/// The flag is true for BigText fields; it then removes the '=' and '&lt;&gt;' operators,
		/// while any other column gets the full text operator list.
		/// </summary>
		private void PopulateTextOperators(bool isText)
		{
			FilterOperators filOperators = new FilterOperators();
			using (DataSet opsDs3 = filOperators.GetByColumnType(ColumnTypes.Text))
			{
				if (isText)
					opsDs3.Tables[0].DefaultView.RowFilter = "operator <> '=' And operator <> '<>'";
				UIUtils.FillListFromDataSetResource(textOperatorsComboBox, opsDs3.Tables[0],
					"ResourceName", "FilterOperatorId", "");
			}
		}

		private void PutIntoAddEditMode()
		{
			// Add mode builds a blank condition tied to the filter and its position; edit mode
			// loads the stored condition and copies it into the controls.
			if (_conditionToEditId == 0)
			{
				Text = _rm.GetString("filterCondition_Form_Title_Add");
				_condition = new FilterCondition();
				_condition.FilterId = _filterId;
				_condition.ConditionOrder = _conditionOrder;
			}
			else
			{
				Text = _rm.GetString("filterCondition_Form_Title_Edit");
				FilterConditions filterConditions = new FilterConditions();
				_condition = filterConditions.GetByFilterConditionId(_conditionToEditId);

				andConditionRadioButton.Checked = _condition.IsAnd;
				orConditionRadioButton.Checked  = !_condition.IsAnd;

				// FindStringExact gives -1 when the stored text is not among the items, which
				// leaves the combo with no selection.
				openParenComboBox.SelectedIndex	= openParenComboBox.FindStringExact(_condition.OpenParenthesis);
				closeParenComboBox.SelectedIndex= closeParenComboBox.FindStringExact(_condition.CloseParenthesis);

				// This selects the column and, through columnNameComboBox_SelectedIndexChanged,
				// sets _selectedColumn and shows that column's controls, which the switch below
				// needs.
				columnNameComboBox.SelectedValue = _condition.FilterableColumnId;

				switch (_selectedColumn.ColumnType)
				{
					case ColumnTypes.Boolean:
						bool val = false;
						// Accepts "True"/"False" and otherwise treats only "1" as true, so "1"
						// gives true and "0" or an empty value give false; saving writes "1" or
						// "0".
						if (!bool.TryParse(_condition.FilterValue1, out val))
							val = _condition.FilterValue1 == "1";
						booleanTrueRadioButton.Checked = val;
						booleanFalseRadioButton.Checked= !val;
						break;
					case ColumnTypes.DateTime:
						FilterOperators filterOperators = new FilterOperators();
						FilterOperator filterOperator = filterOperators.GetByFilterOperatorId(_condition.FilterOperatorId);

						// The operator's text, not its id, decides which of the four date modes is
						// shown.
						switch (filterOperator.Operator)
						{
							case "within":
								dateIsWithinRadioButton.Checked = true;
								dateIsWithinComboBox.SelectedValue = _condition.FilterValue1;
								break;
							case "within last":
							case "older than":
							case "within next":
							case "beyond next":
								dateOperatorsNonRangeComboBox.SelectedValue = _condition.FilterOperatorId;
								dateIsWithinLastRadioButton.Checked = true;
								// The relative modes keep the count in FilterValue1 and the unit
								// in FilterValue2, matching what saveButton_Click writes.
								dateIsWithinLastTextBox.Text		= _condition.FilterValue1;
								dateIsWithinLastComboBox.SelectedValue = _condition.FilterValue2;
								break;
							case "is empty":
								dateIsEmptyRadioButton.Checked = true;
								break;
							default:
								dateIsRadioButton.Checked = true;
								dateOperatorsComboBox.SelectedValue = _condition.FilterOperatorId;
								// Dates that do not parse fall back to today, so both pickers
								// always get a value.
								DateTime dt = DateTime.Today;
								if (DateTime.TryParse(_condition.FilterValue1, out dt))
									dateValue1DateTimePicker.Value = dt;
								else
									dateValue1DateTimePicker.Value = DateTime.Today;
								if (DateTime.TryParse(_condition.FilterValue2, out dt))
									dateValue2DateTimePicker.Value = dt;
								else
									dateValue2DateTimePicker.Value = DateTime.Today;
								break;
						}
						break;
					case ColumnTypes.Int:
					case ColumnTypes.Decimal:
						numericOperatorsComboBox.SelectedValue = _condition.FilterOperatorId;
						numericValue1TextBox.Text = _condition.FilterValue1;
						numericValue2TextBox.Text = _condition.FilterValue2;
						break;
					case ColumnTypes.List:
					case ColumnTypes.MultiList:
						listOperatorsComboBox.SelectedValue = _condition.FilterOperatorId;
						// FilterValue1 is a comma-separated list of item values; "3,7" marks the
						// rows with values 3 and 7 as selected, and values with no row are
						// ignored.
						foreach (string valueStr in _condition.FilterValue1.Split(','))
							SelectListItem(valueStr);
						BindListItems();
						break;
					case ColumnTypes.Hierarchy:
						hierarchyOperatorsComboBox.SelectedValue = _condition.FilterOperatorId;

						// Event is firing for each node checked. This is a huge performance hit. Turn off the event temporarily.
						int tagInt = 0;
						hierarchyTreeView.AfterCheck -= this.hierarchyTreeView_AfterCheck;
						// Parts that are not integers are skipped.
						foreach (string valueStr in _condition.FilterValue1.Split(','))
						{
							if (int.TryParse(valueStr, out tagInt))
							{
								hierarchyTreeView.CheckNodeByTag(tagInt);
							}
						}
						hierarchyTreeView.AfterCheck += this.hierarchyTreeView_AfterCheck;
						break;
					case ColumnTypes.Text:
						textOperatorsComboBox.SelectedValue = _condition.FilterOperatorId;
						textValueTextBox.Text = _condition.FilterValue1;
						break;
				}
			}
		}

		private void columnNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FilterableColumns filterableColumns = new FilterableColumns();
			// SelectedValue is cast to int, which assumes the combo is bound to the
			// FilterableColumnId column set up in LoadFilterableColumns.
			_selectedColumn = filterableColumns.GetByFilterableColumnId((int) columnNameComboBox.SelectedValue);

			switch (_selectedColumn.ColumnType)
			{
				case ColumnTypes.Boolean:
					// Each case swaps the controls into the group box and records the page that
					// now owns them.
					CopyTabPageControls(booleanTabPage, _oldTabPage, conditionsGroupBox);
					_oldTabPage = booleanTabPage;
					break;
				case ColumnTypes.DateTime:
					CopyTabPageControls(dateTabPage, _oldTabPage, conditionsGroupBox);
					_oldTabPage = dateTabPage;

					if (dateIsWithinComboBox.SelectedIndex < 0)
						dateIsWithinComboBox.SelectedValue = "withinYesterday"; //had to used the xceptional case, where this is the string type, otherwise you could have just used SelectedIndex = 0;
					if ((dateOperatorsNonRangeComboBox.SelectedIndex < 0) && (dateOperatorsNonRangeComboBox.Items.Count > 1))
						dateOperatorsNonRangeComboBox.SelectedIndex = 1; //there will always be at least one item here, don't want to change it from 0 to 1 if its already on 1
					break;
				case ColumnTypes.Int:
				case ColumnTypes.Decimal:
					CopyTabPageControls(numberTabPage, _oldTabPage, conditionsGroupBox);
					_oldTabPage = numberTabPage;
					break;
				case ColumnTypes.List:
				case ColumnTypes.MultiList:
					CopyTabPageControls(listTabPage, _oldTabPage, conditionsGroupBox);
					_oldTabPage = listTabPage;

					// Both list boxes are unbound before their member names change, so the new
					// names only apply to the new column's data.
					listAvailableItemsListBox.DataSource = null;
					listSelectedItemsListBox.DataSource = null;

					listAvailableItemsListBox.DisplayMember = _selectedColumn.ListDisplayColumn;
					listAvailableItemsListBox.ValueMember = _selectedColumn.ListValueColumn;

					listSelectedItemsListBox.DisplayMember = _selectedColumn.ListDisplayColumn;
					listSelectedItemsListBox.ValueMember = _selectedColumn.ListValueColumn;

					// Replaces the list data with this column's items for the current user;
					// BindMainList then sets up the optional grouping combo and BindListItems
					// fills both list boxes.
					_listItemsDs = _selectedColumn.GetListItems(_currentUser.UserId, true, true);
					BindMainList();
					BindListItems();
					break;
				case ColumnTypes.Hierarchy:
					CopyTabPageControls(hierarchyTabPage, _oldTabPage, conditionsGroupBox);
					_oldTabPage = hierarchyTabPage;

					_listItemsDs = _selectedColumn.GetListItems(_currentUser.UserId, false, true);
					// The tree is built from the value, display and parent columns of the column
					// definition, then fully expanded and scrolled back to its first node.
					UIUtils.FillDataTreeView(
						hierarchyTreeView,
						_listItemsDs.Tables[0],
						_selectedColumn.ListValueColumn,
						_selectedColumn.ListDisplayColumn,
						_selectedColumn.ListParentColumn,
						0,
						string.Empty,
						false);
					hierarchyTreeView.ExpandAll();
					if (hierarchyTreeView.Nodes.Count > 0)
					{
						hierarchyTreeView.Nodes[0].EnsureVisible();
					}
					break;
				case ColumnTypes.Text:
					CopyTabPageControls(textTabPage, _oldTabPage, conditionsGroupBox);
					_oldTabPage = textTabPage;

					// Large text fields get the reduced operator list from PopulateTextOperators.
					PopulateTextOperators(IsFieldLargeText(_selectedColumn.DatabaseField, _selectedColumn.FilterType));
					break;
			}
		}

		private void dateOperatorsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FilterOperators filterOperators = new FilterOperators();
			// The second date and its "and" label are enabled only for the 'between' operator.
			FilterOperator filOperator = filterOperators.GetByFilterOperatorId((int)dateOperatorsComboBox.SelectedValue);
			dateAndLabel.Enabled             = (filOperator.Operator == "between");
			dateValue2DateTimePicker.Enabled = (filOperator.Operator == "between");
		}

		private void numericOperatorsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FilterOperators filterOperators = new FilterOperators();
			// Besides the display, numericValue2TextBox.Enabled tells saveButton_Click whether the
			// second number must be checked.
			FilterOperator filOperator = filterOperators.GetByFilterOperatorId((int)numericOperatorsComboBox.SelectedValue);
			numericAndLabel.Enabled     = (filOperator.Operator == "between");
			numericValue2TextBox.Enabled= (filOperator.Operator == "between");
		}

		private void listSelectAllButton_Click(object sender, EventArgs e)
		{
			// With a grouping value chosen, only rows of that group are selected; otherwise every
			// row moves to the selected list.
			if (listMainAvailableItemsComboBox.Visible && listMainAvailableItemsComboBox.SelectedValue != null)
			{
				// The filter is ValueMember = value, so with ValueMember "GroupId" and value 4 it
				// reads "GroupId = 4".
				foreach (DataRow row in _listItemsDs.Tables[0].Select(listMainAvailableItemsComboBox.ValueMember + " = " +
					listMainAvailableItemsComboBox.SelectedValue.ToString()))
					row["IsSelected"] = 1;
			}
			else
			{
				foreach (DataRow row in _listItemsDs.Tables[0].Rows)
					row["IsSelected"] = 1;
			}

			BindListItems();
		}

		private void listSelectOneButton_Click(object sender, EventArgs e)
		{
			if (listAvailableItemsListBox.SelectedIndex >= 0)
			{
				// Marks the row with the highlighted value and rebinds both lists, so the item
				// moves from the available list to the selected one.
				SelectListItem(listAvailableItemsListBox.SelectedValue.ToString());
				BindListItems();
			}
		}

		private void listDeselectOneButton_Click(object sender, EventArgs e)
		{
			if (listSelectedItemsListBox.SelectedIndex >= 0)
			{
				// Looks up the row by the list's value column and takes the first match.
				DataRow row = _listItemsDs.Tables[0].Select(
					_selectedColumn.ListValueColumn + " = " + listSelectedItemsListBox.SelectedValue.ToString())[0];
				row["IsSelected"] = 0;
				BindListItems();
			}
		}

		private void listDeselectAllButton_Click(object sender, EventArgs e)
		{
			// Mirrors listSelectAllButton_Click: clears the flag for the chosen group, or for
			// every row when no group is chosen.
			if (listMainAvailableItemsComboBox.Visible && listMainAvailableItemsComboBox.SelectedValue != null)
			{
				foreach (DataRow row in _listItemsDs.Tables[0].Select(listMainAvailableItemsComboBox.ValueMember + " = " +
					listMainAvailableItemsComboBox.SelectedValue.ToString()))
					row["IsSelected"] = 0;
			}
			else
			{
				foreach (DataRow row in _listItemsDs.Tables[0].Rows)
					row["IsSelected"] = 0;
			}

			BindListItems();
		}

		private void listMainAvailableItemsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the available list is narrowed by the group; the selected list always shows
			// every selected row.
			if (listMainAvailableItemsComboBox.SelectedValue != null)
				_listMainFilter = " And " + listMainAvailableItemsComboBox.ValueMember + " = " +
					listMainAvailableItemsComboBox.SelectedValue.ToString();
			else
				_listMainFilter = "";

			BindListItems();
		}

		#region Hierarchy

		/// <summary>
		/// Checking a node checks all its descendants; unchecking changes only that node.
		/// BeginUpdate and EndUpdate hold off repainting while the children change.
		/// </summary>
		private void hierarchyTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			hierarchyTreeView.BeginUpdate();
			if (e.Node.Checked)
			{
				CheckAllChildNodes(e.Node, true, true);
			}
			hierarchyTreeView.EndUpdate();
		}

		#endregion

		private void saveButton_Click(object sender, EventArgs e)
		{
			// Each validation failure shows a message and returns before anything is saved,
			// leaving the form open.
			bool unconvertable = false;
			_condition.IsAnd			= andConditionRadioButton.Checked;
			_condition.OpenParenthesis	= openParenComboBox.Text;
			_condition.CloseParenthesis	= closeParenComboBox.Text;
			_condition.FilterableColumnId= (int)columnNameComboBox.SelectedValue;

			FilterOperators filterOperators = new FilterOperators();
			switch (_selectedColumn.ColumnType)
			{
				case ColumnTypes.Boolean:
					// Boolean conditions always use the '=' operator for Boolean columns and store
					// "1" or "0".
					FilterOperator filOp = filterOperators.GetByOperator("=", ColumnTypes.Boolean);
					_condition.FilterOperatorId = filOp.FilterOperatorId;
					_condition.FilterValue1		= booleanTrueRadioButton.Checked ? "1" : "0";
					break;
				case ColumnTypes.DateTime:
					if (dateIsWithinRadioButton.Checked)
					{
						FilterOperator withinOp = filterOperators.GetByOperator("within", ColumnTypes.DateTime);
						_condition.FilterOperatorId = withinOp.FilterOperatorId;
						_condition.FilterValue1 = dateIsWithinComboBox.SelectedValue.ToString();
					}
					else if (dateIsWithinLastRadioButton.Checked)
					{
						unconvertable = false;
						try
						{
							// The count must be a whole number above zero: "5" passes, while "0",
							// "-2" and "abc" are rejected.
							unconvertable = (int.Parse(dateIsWithinLastTextBox.Text) <= 0);
						}
						catch
						{
							unconvertable = true;
						}

						if (unconvertable)
						{
							MessageBox.Show(_rm.GetString("addEditCondition_InvalidNumber_Message"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
							return;
						}
						_condition.FilterOperatorId = (int)dateOperatorsNonRangeComboBox.SelectedValue;
						_condition.FilterValue1		= dateIsWithinLastTextBox.Text;
						_condition.FilterValue2		= dateIsWithinLastComboBox.SelectedValue.ToString();
					}
					else if (dateIsEmptyRadioButton.Checked)
					{
						FilterOperator emptyOp = filterOperators.GetByOperator("is empty", ColumnTypes.DateTime);
						_condition.FilterOperatorId = emptyOp.FilterOperatorId;
						_condition.FilterValue1 = String.Empty;
					}
					else
					{
						_condition.FilterOperatorId = (int) dateOperatorsComboBox.SelectedValue;
						// Dates are stored as short date strings in the current culture, which
						// PutIntoAddEditMode reads back with DateTime.TryParse.
						_condition.FilterValue1		= dateValue1DateTimePicker.Value.ToShortDateString();
						_condition.FilterValue2		= dateValue2DateTimePicker.Value.ToShortDateString();
					}
					break;
				case ColumnTypes.Int:
				case ColumnTypes.Decimal:
					unconvertable = false;
					// The second number is parsed only while its text box is enabled, that is for
					// 'between'; both values are stored either way.
					try{double.Parse(numericValue1TextBox.Text);if (numericValue2TextBox.Enabled){double.Parse(numericValue2TextBox.Text);}}
					catch{unconvertable = true;}

					if (unconvertable)
					{
						MessageBox.Show(_rm.GetString("filterCondition_Error_BadNumber_Message"),
							_rm.GetString("filterCondition_Error_BadNumber_Header"), MessageBoxButtons.OK);
						return;
					}
					_condition.FilterOperatorId = (int) numericOperatorsComboBox.SelectedValue;
					_condition.FilterValue1		= numericValue1TextBox.Text;
					_condition.FilterValue2		= numericValue2TextBox.Text;
					break;
				case ColumnTypes.List:
				case ColumnTypes.MultiList:
					// At least one selected item is required for list conditions.
					if (listSelectedItemsListBox.Items.Count == 0)
					{
						MessageBox.Show(_rm.GetString("filterCondition_Error_SelectItem_Message"),
							_rm.GetString("filterCondition_Error_SelectItem_Message"), MessageBoxButtons.OK);
						return;
					}
					_condition.FilterOperatorId = (int) listOperatorsComboBox.SelectedValue;
					StringBuilder sb = new StringBuilder();
					// Values of all selected rows are joined with commas, such as "3,7", the
					// format PutIntoAddEditMode splits again.
					foreach (DataRow row in _listItemsDs.Tables[0].Select("IsSelected = 1"))
					{
						if (sb.Length > 0)
							sb.Append(',');
						sb.Append(row[_selectedColumn.ListValueColumn]);
					}
					_condition.FilterValue1 = sb.ToString();
					break;
				case ColumnTypes.Hierarchy:
					_condition.FilterOperatorId = (int)hierarchyOperatorsComboBox.SelectedValue;
					StringBuilder sbHierarchy = new StringBuilder();
					// Tags of the checked tree nodes are joined in the same comma-separated form.
					foreach (object tag in hierarchyTreeView.GetCheckedTags())
					{
						if (sbHierarchy.Length > 0)
							sbHierarchy.Append(',');
						sbHierarchy.Append(tag);
					}
					_condition.FilterValue1 = sbHierarchy.ToString();
					break;
				case ColumnTypes.Text:
					_condition.FilterOperatorId = (int) textOperatorsComboBox.SelectedValue;
					_condition.FilterValue1	 = textValueTextBox.Text;
					break;
			}

			FilterConditions filterConditions = new FilterConditions();
			// The same id that chose the add or edit mode decides between insert and update, after
			// which the form closes.
			if (_conditionToEditId == 0)
				filterConditions.AddFilterCondition(_condition);
			else
				filterConditions.UpdateFilterCondition(_condition);
			Close();
		}

		#region Internal Logic

		/// <summary>
		/// The grouping combo stays hidden and the group filter stays empty unless the list data
		/// has a second table with at least two columns, whose first column is the value and second
		/// the display text, sorted by display text.
		/// </summary>
		private void BindMainList()
		{
			listMainAvailableItemsComboBox.Visible = false;
			listMainAvailableItemsComboBox.DataSource = null;
			_listMainFilter = "";
			if (_listItemsDs != null && _listItemsDs.Tables.Count > 1 && _listItemsDs.Tables[1].Columns.Count > 1)
			{
				listMainAvailableItemsComboBox.Visible = true;
				listMainAvailableItemsComboBox.ValueMember = _listItemsDs.Tables[1].Columns[0].ColumnName;
				listMainAvailableItemsComboBox.DisplayMember = _listItemsDs.Tables[1].Columns[1].ColumnName;
				listMainAvailableItemsComboBox.DataSource = DataTools.CopySubTable(_listItemsDs.Tables[1], "",
					listMainAvailableItemsComboBox.DisplayMember);
			}
		}

		/// <summary>
		/// Both list boxes are rebuilt from table 0 on each call, split by IsSelected and ordered
		/// by the table's default view sort; it does nothing when no list data is loaded.
		/// </summary>
		private void BindListItems()
		{
			if (_listItemsDs != null)
			{
				listAvailableItemsListBox.DataSource = DataTools.CopySubTable(_listItemsDs.Tables[0],
					"IsSelected = 0" + _listMainFilter, _listItemsDs.Tables[0].DefaultView.Sort);
				listSelectedItemsListBox.DataSource = DataTools.CopySubTable(_listItemsDs.Tables[0],
					"IsSelected = 1", _listItemsDs.Tables[0].DefaultView.Sort);
			}
		}

		/// <summary>
		/// Needs _listItemsDs loaded; an id with no matching row is ignored.
		/// </summary>
		private void SelectListItem(string selectedItemId)
		{
			DataRow[] values = _listItemsDs.Tables[0].Select(
				_selectedColumn.ListValueColumn + " = " + selectedItemId);
			if (values != null && values.Length > 0)
				values[0]["IsSelected"] = 1;
		}

		/// <summary>
		/// A field that is not found counts as not large text.
		/// </summary>
		private bool IsFieldLargeText(string tableFieldName, FilterTypes filterType)
		{
			Fields fields = new Fields();
			Field field = fields.GetByTableFieldName(tableFieldName, Conversion.ToFieldRecordType(filterType));
			if (field == null)
				return false;
			return (field.FieldType == FieldTypes.BigText);
		}

		/// <summary>
		/// conditionsGroupBox keeps the hidden tab control as its first child, so everything from
		/// index 1 on belongs to the previous page and goes back to it. With [tab control, a, b]
		/// the loop moves a, then b, until one control is left. Adding a control to a new parent
		/// removes it from the old one, which is why both loops keep reading the same index.
		/// </summary>
		private void CopyTabPageControls(TabPage tabPage, TabPage oldTabPage, Control parent)
		{
			parent.SuspendLayout();
			// If condition will be false on 1st run... Don't want first control on parent
			if ((oldTabPage != null) && (parent.Controls.Count > 0))
				for(;parent.Controls.Count > 1;)
					oldTabPage.Controls.Add(parent.Controls[1]);
			while(tabPage.Controls.Count > 0)
				parent.Controls.Add(tabPage.Controls[0]);
			parent.ResumeLayout();
		}

		/// <summary>
		/// Only nodes whose state differs are written; with allDescendants true the whole subtree
		/// below the node is visited.
		/// </summary>
		private void CheckAllChildNodes(TreeNode node, bool check, bool allDescendants)
		{
			foreach (TreeNode childNode in node.Nodes)
			{
				if (childNode.Checked != check)
					childNode.Checked = check;
				if (allDescendants)
					CheckAllChildNodes(childNode, check, allDescendants);
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditConditionForm));
			this.columnNameComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.andConditionRadioButton = new System.Windows.Forms.RadioButton();
			this.orConditionRadioButton = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.openParenComboBox = new System.Windows.Forms.ComboBox();
			this.closeParenComboBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.conditionsTabControl = new Telrino.WinControls.AxoTabControl();
			this.numberTabPage = new System.Windows.Forms.TabPage();
			this.numericAndLabel = new System.Windows.Forms.Label();
			this.numericValue1TextBox = new System.Windows.Forms.TextBox();
			this.numericOperatorsComboBox = new System.Windows.Forms.ComboBox();
			this.numericValue2TextBox = new System.Windows.Forms.TextBox();
			this.textTabPage = new System.Windows.Forms.TabPage();
			this.textValueTextBox = new System.Windows.Forms.TextBox();
			this.textOperatorsComboBox = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.listTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.listAvailableItemsListBox = new System.Windows.Forms.ListBox();
			this.listSelectedItemsListBox = new System.Windows.Forms.ListBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.listSelectAllButton = new System.Windows.Forms.Button();
			this.listDeselectAllButton = new System.Windows.Forms.Button();
			this.listDeselectOneButton = new System.Windows.Forms.Button();
			this.listSelectOneButton = new System.Windows.Forms.Button();
			this.listOperatorsComboBox = new System.Windows.Forms.ComboBox();
			this.listMainAvailableItemsComboBox = new System.Windows.Forms.ComboBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.booleanTabPage = new System.Windows.Forms.TabPage();
			this.booleanFalseRadioButton = new System.Windows.Forms.RadioButton();
			this.booleanTrueRadioButton = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.dateTabPage = new System.Windows.Forms.TabPage();
			this.dateOperatorsNonRangeComboBox = new System.Windows.Forms.ComboBox();
			this.dateValue1DateTimePicker = new Telrino.WinControls.AxoDateTimePicker();
			this.dateAndLabel = new System.Windows.Forms.Label();
			this.dateOperatorsComboBox = new System.Windows.Forms.ComboBox();
			this.dateIsWithinLastTextBox = new System.Windows.Forms.TextBox();
			this.dateIsWithinRadioButton = new System.Windows.Forms.RadioButton();
			this.dateIsRadioButton = new System.Windows.Forms.RadioButton();
			this.dateIsWithinLastRadioButton = new System.Windows.Forms.RadioButton();
			this.dateIsWithinComboBox = new System.Windows.Forms.ComboBox();
			this.dateIsWithinLastComboBox = new System.Windows.Forms.ComboBox();
			this.dateValue2DateTimePicker = new Telrino.WinControls.AxoDateTimePicker();
			this.hierarchyTabPage = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.hierarchyTreeView = new Telrino.WinControls.DataTreeView();
			this.hierarchyOperatorsComboBox = new System.Windows.Forms.ComboBox();
			this.conditionsGroupBox = new System.Windows.Forms.GroupBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.dateIsEmptyRadioButton = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.conditionsTabControl.SuspendLayout();
			this.numberTabPage.SuspendLayout();
			this.textTabPage.SuspendLayout();
			this.listTabPage.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.booleanTabPage.SuspendLayout();
			this.dateTabPage.SuspendLayout();
			this.hierarchyTabPage.SuspendLayout();
			this.panel2.SuspendLayout();
			this.conditionsGroupBox.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// columnNameComboBox
			// 
			this.columnNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.columnNameComboBox.Location = new System.Drawing.Point(140, 100);
			this.columnNameComboBox.Name = "columnNameComboBox";
			this.columnNameComboBox.Size = new System.Drawing.Size(264, 21);
			this.columnNameComboBox.TabIndex = 0;
			this.columnNameComboBox.SelectedIndexChanged += new System.EventHandler(this.columnNameComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "res_filterCondition_Column_Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.andConditionRadioButton);
			this.groupBox1.Controls.Add(this.columnNameComboBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.orConditionRadioButton);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.openParenComboBox);
			this.groupBox1.Controls.Add(this.closeParenComboBox);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(418, 132);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "res_filterCondition_Column_Group_Title";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(152, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(256, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "res_filterCondition_Column_Previous";
			// 
			// andConditionRadioButton
			// 
			this.andConditionRadioButton.Checked = true;
			this.andConditionRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.andConditionRadioButton.Location = new System.Drawing.Point(12, 28);
			this.andConditionRadioButton.Name = "andConditionRadioButton";
			this.andConditionRadioButton.Size = new System.Drawing.Size(56, 16);
			this.andConditionRadioButton.TabIndex = 2;
			this.andConditionRadioButton.TabStop = true;
			this.andConditionRadioButton.Text = "res_filterCondition_Column_AND";
			// 
			// orConditionRadioButton
			// 
			this.orConditionRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.orConditionRadioButton.Location = new System.Drawing.Point(80, 28);
			this.orConditionRadioButton.Name = "orConditionRadioButton";
			this.orConditionRadioButton.Size = new System.Drawing.Size(56, 16);
			this.orConditionRadioButton.TabIndex = 2;
			this.orConditionRadioButton.Text = "res_filterCondition_Column_OR";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.TabIndex = 1;
			this.label3.Text = "res_filterCondition_Column_Open_Parenthesis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// openParenComboBox
			// 
			this.openParenComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.openParenComboBox.Items.AddRange(new object[] {
				"",
				"(",
				"((",
				"(((",
				"(((("
			});
			this.openParenComboBox.Location = new System.Drawing.Point(140, 52);
			this.openParenComboBox.Name = "openParenComboBox";
			this.openParenComboBox.Size = new System.Drawing.Size(64, 21);
			this.openParenComboBox.TabIndex = 0;
			// 
			// closeParenComboBox
			// 
			this.closeParenComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.closeParenComboBox.Items.AddRange(new object[] {
				"",
				")",
				"))",
				")))",
				"))))"
			});
			this.closeParenComboBox.Location = new System.Drawing.Point(140, 76);
			this.closeParenComboBox.Name = "closeParenComboBox";
			this.closeParenComboBox.Size = new System.Drawing.Size(64, 21);
			this.closeParenComboBox.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(128, 16);
			this.label4.TabIndex = 1;
			this.label4.Text = "res_filterCondition_Column_Close_Parenthesis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(208, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(200, 16);
			this.label12.TabIndex = 3;
			this.label12.Text = "res_filterCondition_Column_InsertedBefore";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(208, 80);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(200, 16);
			this.label13.TabIndex = 3;
			this.label13.Text = "res_filterCondition_Column_InsertedAfter";
			// 
			// conditionsTabControl
			// 
			this.conditionsTabControl.Controls.Add(this.numberTabPage);
			this.conditionsTabControl.Controls.Add(this.textTabPage);
			this.conditionsTabControl.Controls.Add(this.listTabPage);
			this.conditionsTabControl.Controls.Add(this.booleanTabPage);
			this.conditionsTabControl.Controls.Add(this.dateTabPage);
			this.conditionsTabControl.Controls.Add(this.hierarchyTabPage);
			this.conditionsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conditionsTabControl.HighlightNonemptyTabs = false;
			this.conditionsTabControl.Location = new System.Drawing.Point(3, 16);
			this.conditionsTabControl.Name = "conditionsTabControl";
			this.conditionsTabControl.SelectedIndex = 0;
			this.conditionsTabControl.Size = new System.Drawing.Size(412, 256);
			this.conditionsTabControl.TabIndex = 3;
			this.conditionsTabControl.Visible = false;
			// 
			// numberTabPage
			// 
			this.numberTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.numberTabPage.Controls.Add(this.numericAndLabel);
			this.numberTabPage.Controls.Add(this.numericValue1TextBox);
			this.numberTabPage.Controls.Add(this.numericOperatorsComboBox);
			this.numberTabPage.Controls.Add(this.numericValue2TextBox);
			this.numberTabPage.Location = new System.Drawing.Point(4, 22);
			this.numberTabPage.Name = "numberTabPage";
			this.numberTabPage.Size = new System.Drawing.Size(404, 230);
			this.numberTabPage.TabIndex = 0;
			this.numberTabPage.Text = "res_filterCondition_Type_Number_Tab";
			// 
			// numericAndLabel
			// 
			this.numericAndLabel.Enabled = false;
			this.numericAndLabel.Location = new System.Drawing.Point(192, 24);
			this.numericAndLabel.Name = "numericAndLabel";
			this.numericAndLabel.Size = new System.Drawing.Size(32, 16);
			this.numericAndLabel.TabIndex = 2;
			this.numericAndLabel.Text = "res_filterCondition_Type_Number_And";
			// 
			// numericValue1TextBox
			// 
			this.numericValue1TextBox.Location = new System.Drawing.Point(124, 20);
			this.numericValue1TextBox.Name = "numericValue1TextBox";
			this.numericValue1TextBox.Size = new System.Drawing.Size(64, 20);
			this.numericValue1TextBox.TabIndex = 1;
			// 
			// numericOperatorsComboBox
			// 
			this.numericOperatorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.numericOperatorsComboBox.Location = new System.Drawing.Point(36, 20);
			this.numericOperatorsComboBox.Name = "numericOperatorsComboBox";
			this.numericOperatorsComboBox.Size = new System.Drawing.Size(84, 21);
			this.numericOperatorsComboBox.TabIndex = 0;
			this.numericOperatorsComboBox.SelectedIndexChanged += new System.EventHandler(this.numericOperatorsComboBox_SelectedIndexChanged);
			// 
			// numericValue2TextBox
			// 
			this.numericValue2TextBox.Enabled = false;
			this.numericValue2TextBox.Location = new System.Drawing.Point(228, 20);
			this.numericValue2TextBox.Name = "numericValue2TextBox";
			this.numericValue2TextBox.Size = new System.Drawing.Size(64, 20);
			this.numericValue2TextBox.TabIndex = 1;
			// 
			// textTabPage
			// 
			this.textTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textTabPage.Controls.Add(this.textValueTextBox);
			this.textTabPage.Controls.Add(this.textOperatorsComboBox);
			this.textTabPage.Controls.Add(this.label7);
			this.textTabPage.Controls.Add(this.label9);
			this.textTabPage.Location = new System.Drawing.Point(4, 22);
			this.textTabPage.Name = "textTabPage";
			this.textTabPage.Size = new System.Drawing.Size(404, 230);
			this.textTabPage.TabIndex = 3;
			this.textTabPage.Text = "res_filterCondition_Type_Text_Tab";
			// 
			// textValueTextBox
			// 
			this.textValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textValueTextBox.Location = new System.Drawing.Point(148, 20);
			this.textValueTextBox.Name = "textValueTextBox";
			this.textValueTextBox.Size = new System.Drawing.Size(244, 20);
			this.textValueTextBox.TabIndex = 0;
			// 
			// textOperatorsComboBox
			// 
			this.textOperatorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.textOperatorsComboBox.Location = new System.Drawing.Point(56, 20);
			this.textOperatorsComboBox.Name = "textOperatorsComboBox";
			this.textOperatorsComboBox.Size = new System.Drawing.Size(88, 21);
			this.textOperatorsComboBox.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 16);
			this.label7.TabIndex = 3;
			this.label7.Text = "res_filterCondition_Type_Text_Is";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label9.BackColor = System.Drawing.SystemColors.Info;
			this.label9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label9.Location = new System.Drawing.Point(8, 56);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(384, 72);
			this.label9.TabIndex = 3;
			this.label9.Text = "res_filterCondition_Type_Text_Tip";
			// 
			// listTabPage
			// 
			this.listTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.listTabPage.Controls.Add(this.tableLayoutPanel);
			this.listTabPage.Location = new System.Drawing.Point(4, 22);
			this.listTabPage.Name = "listTabPage";
			this.listTabPage.Size = new System.Drawing.Size(404, 230);
			this.listTabPage.TabIndex = 4;
			this.listTabPage.Text = "res_filterCondition_Type_List_Tab";
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 3;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel.Controls.Add(this.listAvailableItemsListBox, 2, 2);
			this.tableLayoutPanel.Controls.Add(this.listSelectedItemsListBox, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.panel1, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.listOperatorsComboBox, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.listMainAvailableItemsComboBox, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.label10, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.label11, 2, 1);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
			this.tableLayoutPanel.RowCount = 3;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel.Size = new System.Drawing.Size(400, 226);
			this.tableLayoutPanel.TabIndex = 6;
			// 
			// listAvailableItemsListBox
			// 
			this.listAvailableItemsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listAvailableItemsListBox.Location = new System.Drawing.Point(222, 58);
			this.listAvailableItemsListBox.Name = "listAvailableItemsListBox";
			this.listAvailableItemsListBox.Size = new System.Drawing.Size(172, 160);
			this.listAvailableItemsListBox.TabIndex = 4;
			// 
			// listSelectedItemsListBox
			// 
			this.listSelectedItemsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listSelectedItemsListBox.Location = new System.Drawing.Point(6, 58);
			this.listSelectedItemsListBox.Name = "listSelectedItemsListBox";
			this.listSelectedItemsListBox.Size = new System.Drawing.Size(172, 160);
			this.listSelectedItemsListBox.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.listSelectAllButton);
			this.panel1.Controls.Add(this.listDeselectAllButton);
			this.panel1.Controls.Add(this.listDeselectOneButton);
			this.panel1.Controls.Add(this.listSelectOneButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(184, 58);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(32, 162);
			this.panel1.TabIndex = 7;
			// 
			// listSelectAllButton
			// 
			this.listSelectAllButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.listSelectAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.listSelectAllButton.Location = new System.Drawing.Point(4, 3);
			this.listSelectAllButton.Name = "listSelectAllButton";
			this.listSelectAllButton.Size = new System.Drawing.Size(25, 20);
			this.listSelectAllButton.TabIndex = 5;
			this.listSelectAllButton.Text = "<<";
			this.listSelectAllButton.Click += new System.EventHandler(this.listSelectAllButton_Click);
			// 
			// listDeselectAllButton
			// 
			this.listDeselectAllButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.listDeselectAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.listDeselectAllButton.Location = new System.Drawing.Point(4, 63);
			this.listDeselectAllButton.Name = "listDeselectAllButton";
			this.listDeselectAllButton.Size = new System.Drawing.Size(25, 20);
			this.listDeselectAllButton.TabIndex = 5;
			this.listDeselectAllButton.Text = ">>";
			this.listDeselectAllButton.Click += new System.EventHandler(this.listDeselectAllButton_Click);
			// 
			// listDeselectOneButton
			// 
			this.listDeselectOneButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.listDeselectOneButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.listDeselectOneButton.Location = new System.Drawing.Point(4, 43);
			this.listDeselectOneButton.Name = "listDeselectOneButton";
			this.listDeselectOneButton.Size = new System.Drawing.Size(25, 20);
			this.listDeselectOneButton.TabIndex = 5;
			this.listDeselectOneButton.Text = ">";
			this.listDeselectOneButton.Click += new System.EventHandler(this.listDeselectOneButton_Click);
			// 
			// listSelectOneButton
			// 
			this.listSelectOneButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.listSelectOneButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.listSelectOneButton.Location = new System.Drawing.Point(4, 23);
			this.listSelectOneButton.Name = "listSelectOneButton";
			this.listSelectOneButton.Size = new System.Drawing.Size(25, 20);
			this.listSelectOneButton.TabIndex = 5;
			this.listSelectOneButton.Text = "<";
			this.listSelectOneButton.Click += new System.EventHandler(this.listSelectOneButton_Click);
			// 
			// listOperatorsComboBox
			// 
			this.listOperatorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listOperatorsComboBox.Location = new System.Drawing.Point(6, 6);
			this.listOperatorsComboBox.Name = "listOperatorsComboBox";
			this.listOperatorsComboBox.Size = new System.Drawing.Size(128, 21);
			this.listOperatorsComboBox.TabIndex = 0;
			// 
			// listMainAvailableItemsComboBox
			// 
			this.listMainAvailableItemsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listMainAvailableItemsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listMainAvailableItemsComboBox.Location = new System.Drawing.Point(222, 6);
			this.listMainAvailableItemsComboBox.Name = "listMainAvailableItemsComboBox";
			this.listMainAvailableItemsComboBox.Size = new System.Drawing.Size(172, 21);
			this.listMainAvailableItemsComboBox.TabIndex = 0;
			this.listMainAvailableItemsComboBox.Visible = false;
			this.listMainAvailableItemsComboBox.SelectedIndexChanged += new System.EventHandler(this.listMainAvailableItemsComboBox_SelectedIndexChanged);
			// 
			// label10
			// 
			this.label10.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label10.Location = new System.Drawing.Point(6, 39);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(172, 16);
			this.label10.TabIndex = 3;
			this.label10.Text = "res_filterCondition_Type_List_Selected";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label11.Location = new System.Drawing.Point(222, 39);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(172, 16);
			this.label11.TabIndex = 3;
			this.label11.Text = "res_filterCondition_Type_List_Available";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// booleanTabPage
			// 
			this.booleanTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.booleanTabPage.Controls.Add(this.booleanFalseRadioButton);
			this.booleanTabPage.Controls.Add(this.booleanTrueRadioButton);
			this.booleanTabPage.Controls.Add(this.label6);
			this.booleanTabPage.Location = new System.Drawing.Point(4, 22);
			this.booleanTabPage.Name = "booleanTabPage";
			this.booleanTabPage.Size = new System.Drawing.Size(404, 230);
			this.booleanTabPage.TabIndex = 1;
			this.booleanTabPage.Text = "res_filterCondition_Type_Boolean_Tab";
			// 
			// booleanFalseRadioButton
			// 
			this.booleanFalseRadioButton.Location = new System.Drawing.Point(268, 20);
			this.booleanFalseRadioButton.Name = "booleanFalseRadioButton";
			this.booleanFalseRadioButton.Size = new System.Drawing.Size(72, 16);
			this.booleanFalseRadioButton.TabIndex = 2;
			this.booleanFalseRadioButton.Text = "res_filterCondition_Type_Bool_False";
			// 
			// booleanTrueRadioButton
			// 
			this.booleanTrueRadioButton.Checked = true;
			this.booleanTrueRadioButton.Location = new System.Drawing.Point(184, 20);
			this.booleanTrueRadioButton.Name = "booleanTrueRadioButton";
			this.booleanTrueRadioButton.Size = new System.Drawing.Size(72, 16);
			this.booleanTrueRadioButton.TabIndex = 2;
			this.booleanTrueRadioButton.TabStop = true;
			this.booleanTrueRadioButton.Text = "res_filterCondition_Type_Bool_True";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(160, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "res_filterCondition_Type_Bool_SelectedColumn";
			// 
			// dateTabPage
			// 
			this.dateTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dateTabPage.Controls.Add(this.dateIsEmptyRadioButton);
			this.dateTabPage.Controls.Add(this.dateOperatorsNonRangeComboBox);
			this.dateTabPage.Controls.Add(this.dateValue1DateTimePicker);
			this.dateTabPage.Controls.Add(this.dateAndLabel);
			this.dateTabPage.Controls.Add(this.dateOperatorsComboBox);
			this.dateTabPage.Controls.Add(this.dateIsWithinLastTextBox);
			this.dateTabPage.Controls.Add(this.dateIsWithinRadioButton);
			this.dateTabPage.Controls.Add(this.dateIsRadioButton);
			this.dateTabPage.Controls.Add(this.dateIsWithinLastRadioButton);
			this.dateTabPage.Controls.Add(this.dateIsWithinComboBox);
			this.dateTabPage.Controls.Add(this.dateIsWithinLastComboBox);
			this.dateTabPage.Controls.Add(this.dateValue2DateTimePicker);
			this.dateTabPage.Location = new System.Drawing.Point(4, 22);
			this.dateTabPage.Name = "dateTabPage";
			this.dateTabPage.Size = new System.Drawing.Size(404, 230);
			this.dateTabPage.TabIndex = 2;
			this.dateTabPage.Text = "res_filterCondition_Type_Date_Tab";
			// 
			// dateOperatorsNonRangeComboBox
			// 
			this.dateOperatorsNonRangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dateOperatorsNonRangeComboBox.Location = new System.Drawing.Point(76, 48);
			this.dateOperatorsNonRangeComboBox.Name = "dateOperatorsNonRangeComboBox";
			this.dateOperatorsNonRangeComboBox.Size = new System.Drawing.Size(104, 21);
			this.dateOperatorsNonRangeComboBox.TabIndex = 10;
			// 
			// dateValue1DateTimePicker
			// 
			this.dateValue1DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateValue1DateTimePicker.Location = new System.Drawing.Point(156, 80);
			this.dateValue1DateTimePicker.Name = "dateValue1DateTimePicker";
			this.dateValue1DateTimePicker.Size = new System.Drawing.Size(92, 20);
			this.dateValue1DateTimePicker.TabIndex = 9;
			// 
			// dateAndLabel
			// 
			this.dateAndLabel.Location = new System.Drawing.Point(252, 84);
			this.dateAndLabel.Name = "dateAndLabel";
			this.dateAndLabel.Size = new System.Drawing.Size(28, 16);
			this.dateAndLabel.TabIndex = 8;
			this.dateAndLabel.Text = "res_filterCondition_Type_Date_And";
			// 
			// dateOperatorsComboBox
			// 
			this.dateOperatorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dateOperatorsComboBox.Location = new System.Drawing.Point(76, 80);
			this.dateOperatorsComboBox.Name = "dateOperatorsComboBox";
			this.dateOperatorsComboBox.Size = new System.Drawing.Size(76, 21);
			this.dateOperatorsComboBox.TabIndex = 5;
			this.dateOperatorsComboBox.SelectedIndexChanged += new System.EventHandler(this.dateOperatorsComboBox_SelectedIndexChanged);
			// 
			// dateIsWithinLastTextBox
			// 
			this.dateIsWithinLastTextBox.Location = new System.Drawing.Point(184, 48);
			this.dateIsWithinLastTextBox.Name = "dateIsWithinLastTextBox";
			this.dateIsWithinLastTextBox.Size = new System.Drawing.Size(40, 20);
			this.dateIsWithinLastTextBox.TabIndex = 4;
			// 
			// dateIsWithinRadioButton
			// 
			this.dateIsWithinRadioButton.Checked = true;
			this.dateIsWithinRadioButton.Location = new System.Drawing.Point(24, 20);
			this.dateIsWithinRadioButton.Name = "dateIsWithinRadioButton";
			this.dateIsWithinRadioButton.Size = new System.Drawing.Size(100, 16);
			this.dateIsWithinRadioButton.TabIndex = 2;
			this.dateIsWithinRadioButton.TabStop = true;
			this.dateIsWithinRadioButton.Text = "res_filterCondition_Type_Date_IsWithin";
			// 
			// dateIsRadioButton
			// 
			this.dateIsRadioButton.Location = new System.Drawing.Point(24, 84);
			this.dateIsRadioButton.Name = "dateIsRadioButton";
			this.dateIsRadioButton.Size = new System.Drawing.Size(48, 16);
			this.dateIsRadioButton.TabIndex = 2;
			this.dateIsRadioButton.Text = "res_filterCondition_Type_Date_Is";
			// 
			// dateIsWithinLastRadioButton
			// 
			this.dateIsWithinLastRadioButton.Location = new System.Drawing.Point(24, 52);
			this.dateIsWithinLastRadioButton.Name = "dateIsWithinLastRadioButton";
			this.dateIsWithinLastRadioButton.Size = new System.Drawing.Size(48, 16);
			this.dateIsWithinLastRadioButton.TabIndex = 2;
			this.dateIsWithinLastRadioButton.Text = "res_filterCondition_Type_Date_Is";
			// 
			// dateIsWithinComboBox
			// 
			this.dateIsWithinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dateIsWithinComboBox.Location = new System.Drawing.Point(128, 16);
			this.dateIsWithinComboBox.Name = "dateIsWithinComboBox";
			this.dateIsWithinComboBox.Size = new System.Drawing.Size(164, 21);
			this.dateIsWithinComboBox.TabIndex = 0;
			// 
			// dateIsWithinLastComboBox
			// 
			this.dateIsWithinLastComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dateIsWithinLastComboBox.Location = new System.Drawing.Point(228, 48);
			this.dateIsWithinLastComboBox.Name = "dateIsWithinLastComboBox";
			this.dateIsWithinLastComboBox.Size = new System.Drawing.Size(88, 21);
			this.dateIsWithinLastComboBox.TabIndex = 0;
			// 
			// dateValue2DateTimePicker
			// 
			this.dateValue2DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateValue2DateTimePicker.Location = new System.Drawing.Point(284, 80);
			this.dateValue2DateTimePicker.Name = "dateValue2DateTimePicker";
			this.dateValue2DateTimePicker.Size = new System.Drawing.Size(92, 20);
			this.dateValue2DateTimePicker.TabIndex = 9;
			// 
			// hierarchyTabPage
			// 
			this.hierarchyTabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.hierarchyTabPage.Controls.Add(this.panel2);
			this.hierarchyTabPage.Location = new System.Drawing.Point(4, 22);
			this.hierarchyTabPage.Name = "hierarchyTabPage";
			this.hierarchyTabPage.Size = new System.Drawing.Size(404, 230);
			this.hierarchyTabPage.TabIndex = 5;
			this.hierarchyTabPage.Text = "res_filterCondition_Type_List_Tab";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.hierarchyTreeView);
			this.panel2.Controls.Add(this.hierarchyOperatorsComboBox);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(400, 226);
			this.panel2.TabIndex = 2;
			// 
			// hierarchyTreeView
			// 
			this.hierarchyTreeView.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hierarchyTreeView.CheckBoxes = true;
			this.hierarchyTreeView.DataTableSource = null;
			this.hierarchyTreeView.FullRowSelect = true;
			this.hierarchyTreeView.HideSelection = false;
			this.hierarchyTreeView.Location = new System.Drawing.Point(3, 30);
			this.hierarchyTreeView.Name = "hierarchyTreeView";
			this.hierarchyTreeView.Size = new System.Drawing.Size(392, 193);
			this.hierarchyTreeView.TabIndex = 0;
			this.hierarchyTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.hierarchyTreeView_AfterCheck);
			// 
			// hierarchyOperatorsComboBox
			// 
			this.hierarchyOperatorsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.hierarchyOperatorsComboBox.Location = new System.Drawing.Point(3, 3);
			this.hierarchyOperatorsComboBox.Name = "hierarchyOperatorsComboBox";
			this.hierarchyOperatorsComboBox.Size = new System.Drawing.Size(128, 21);
			this.hierarchyOperatorsComboBox.TabIndex = 1;
			// 
			// conditionsGroupBox
			// 
			this.conditionsGroupBox.Controls.Add(this.conditionsTabControl);
			this.conditionsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.conditionsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.conditionsGroupBox.Location = new System.Drawing.Point(3, 135);
			this.conditionsGroupBox.Name = "conditionsGroupBox";
			this.conditionsGroupBox.Size = new System.Drawing.Size(418, 275);
			this.conditionsGroupBox.TabIndex = 4;
			this.conditionsGroupBox.TabStop = false;
			this.conditionsGroupBox.Text = "res_filterCondition_Type_Group_Title";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(217, 5);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(84, 23);
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "res_filterCondition_Cancel";
			// 
			// saveButton
			// 
			this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveButton.Location = new System.Drawing.Point(117, 5);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(84, 23);
			this.saveButton.TabIndex = 8;
			this.saveButton.Text = "res_filterCondition_Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Controls.Add(this.saveButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonsPanel.Location = new System.Drawing.Point(3, 410);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(418, 31);
			this.buttonsPanel.TabIndex = 10;
			// 
			// dateIsEmptyRadioButton
			// 
			this.dateIsEmptyRadioButton.AutoSize = true;
			this.dateIsEmptyRadioButton.Location = new System.Drawing.Point(24, 116);
			this.dateIsEmptyRadioButton.Name = "dateIsEmptyRadioButton";
			this.dateIsEmptyRadioButton.Size = new System.Drawing.Size(210, 17);
			this.dateIsEmptyRadioButton.TabIndex = 11;
			this.dateIsEmptyRadioButton.TabStop = true;
			this.dateIsEmptyRadioButton.Text = "res_filterCondition_Type_Date_IsEmpty";
			this.dateIsEmptyRadioButton.UseVisualStyleBackColor = true;
			// 
			// AddEditConditionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(424, 444);
			this.Controls.Add(this.conditionsGroupBox);
			this.Controls.Add(this.buttonsPanel);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(440, 480);
			this.Name = "AddEditConditionForm";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "res_filterCondition_Form_Title";
			this.groupBox1.ResumeLayout(false);
			this.conditionsTabControl.ResumeLayout(false);
			this.numberTabPage.ResumeLayout(false);
			this.numberTabPage.PerformLayout();
			this.textTabPage.ResumeLayout(false);
			this.textTabPage.PerformLayout();
			this.listTabPage.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.booleanTabPage.ResumeLayout(false);
			this.dateTabPage.ResumeLayout(false);
			this.dateTabPage.PerformLayout();
			this.hierarchyTabPage.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.conditionsGroupBox.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
