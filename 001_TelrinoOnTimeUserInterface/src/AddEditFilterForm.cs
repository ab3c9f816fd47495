/*
 * Dialog that edits a filter's name, privacy and condition list. Conditions are stored against the
 * filter's id, so a new filter is saved on the first condition Add or Edit, and _storedHere
 * records that. Save clears the flag; closing in any other way deletes that filter again in
 * OnFormClosed. The condition list is reloaded from the database after each change rather than
 * kept in memory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds a filter of FilterType (FilterIdForEdit 0) or edits the one of FilterIdForEdit: its
	/// name, whether it is private, and its conditions, each edited in AddEditConditionForm. A
	/// condition is stored with its filter, so a new filter is stored (it needs a name) before its
	/// first condition is added; cancelling the dialog deletes a filter it stored so.
	/// </summary>
	public sealed class AddEditFilterForm : BaseForm
	{
		private Label nameLabel;
		private TextBox nameTextBox;
		private CheckBox privateCheckBox;
		private ListView conditionsListView;
		private ColumnHeader conditionColumnHeader;
		private Button addConditionButton;
		private Button editConditionButton;
		private Button deleteConditionButton;
		private Button saveButton;
		private Button cancelButton;

		private readonly Filters _filters = new Filters();
		private Filter _filter;
		/// <summary>
		/// True while this dialog has stored a filter that was new when loaded and the user has not
		/// yet saved; OnFormClosed deletes it.
		/// </summary>
		private bool _storedHere;

		public AddEditFilterForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 0 adds a new filter; any other value is the filter to edit.
		/// </summary>
		public int FilterIdForEdit { get; set; }
		public FilterTypes FilterType { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// An id that no longer resolves falls back to a new filter, just like id 0.
			_filter = FilterIdForEdit == 0 ? null : _filters.GetByFilterId(FilterIdForEdit);
			if(_filter == null)
			{
				Text = _rm.GetString("addEditFilter_Title_Add");
				_filter = new Filter();
				_filter.FilterType = FilterType;
				_filter.UserId = _currentUser.UserId;
			}
			nameTextBox.Text = _filter.Name;
			privateCheckBox.Checked = _filter.Private;
			RefreshConditions();
		}

		private void RefreshConditions()
		{
			conditionsListView.Items.Clear();
			foreach(FilterCondition condition in new FilterConditions().GetByFilterId(_filter.FilterId))
			{
				string text = condition.GetDisplayString();
				// The first condition is shown bare and each later one gets its joiner prefixed,
				// e.g. "A", "AND B", "OR C".
				if(conditionsListView.Items.Count > 0)
					text = (condition.IsAnd ? "AND " : "OR ") + text;
				conditionsListView.Items.Add(text).Tag = condition.FilterConditionId;
			}
			RefreshButtons();
		}

		private void RefreshButtons()
		{
			editConditionButton.Enabled = conditionsListView.SelectedItems.Count == 1;
			deleteConditionButton.Enabled = conditionsListView.SelectedItems.Count == 1;
		}

		/// <summary>
		/// Stores the name and privacy typed; an empty name is refused with a message.
		/// </summary>
		private bool StoreFilter()
		{
			if(nameTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, _rm.GetString("addEditFilter_Error_NoName"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return false;
			}
			// The |= keeps the flag once set: only the first store of a new filter (id still 0)
			// turns it on, and later stores of that filter leave it on.
			_storedHere |= _filter.FilterId == 0;
			_filter.Name = nameTextBox.Text;
			_filter.Private = privateCheckBox.Checked;
			_filters.Save(_filter);
			return true;
		}

		private void EditCondition(int conditionId)
		{
			// A new filter has no id yet, so it is stored first; a missing name cancels the
			// condition edit.
			if(_filter.FilterId == 0 && !StoreFilter())
				return;
			using(AddEditConditionForm conditionForm = new AddEditConditionForm())
			{
				conditionForm.FilterId = _filter.FilterId;
				conditionForm.FilterType = _filter.FilterType;
				conditionForm.ConditionToEditId = conditionId;
				// A new condition goes after the current ones, e.g. order 4 when three are listed.
				conditionForm.ConditionOrder = conditionsListView.Items.Count + 1;
				conditionForm.ShowDialog(this);
			}
			RefreshConditions();
		}

		private void addConditionButton_Click(object sender, EventArgs e)
		{
			EditCondition(0);
		}

		private void editConditionButton_Click(object sender, EventArgs e)
		{
			if(conditionsListView.SelectedItems.Count == 1)
				EditCondition((int)conditionsListView.SelectedItems[0].Tag);
		}

		private void deleteConditionButton_Click(object sender, EventArgs e)
		{
			if(conditionsListView.SelectedItems.Count == 1)
			{
				new FilterConditions().Delete((int)conditionsListView.SelectedItems[0].Tag);
				RefreshConditions();
			}
		}

		private void conditionsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			if(!StoreFilter())
				return;
			// Cleared so the cleanup in OnFormClosed keeps the now-saved filter.
			_storedHere = false;
			DialogResult = DialogResult.OK;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if(_storedHere)
				_filters.Delete(_filter.FilterId);
			base.OnFormClosed(e);
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.privateCheckBox = new CheckBox();
			this.conditionsListView = new ListView();
			this.conditionColumnHeader = new ColumnHeader();
			this.addConditionButton = new Button();
			this.editConditionButton = new Button();
			this.deleteConditionButton = new Button();
			this.saveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.SetBounds(8, 11, 80, 18);
			this.nameLabel.Text = "res_manageFilters_Column_Name";
			this.nameTextBox.SetBounds(92, 8, 292, 20);
			this.nameTextBox.Name = "nameTextBox";
			this.privateCheckBox.SetBounds(92, 34, 292, 20);
			this.privateCheckBox.Name = "privateCheckBox";
			this.privateCheckBox.Text = "res_manageFilters_Column_Private";
			this.conditionColumnHeader.Text = "res_addEditFilter_Conditions";
			this.conditionColumnHeader.Width = 370;
			this.conditionsListView.Columns.Add(this.conditionColumnHeader);
			this.conditionsListView.FullRowSelect = true;
			this.conditionsListView.HideSelection = false;
			this.conditionsListView.MultiSelect = false;
			this.conditionsListView.SetBounds(8, 60, 376, 160);
			this.conditionsListView.Name = "conditionsListView";
			this.conditionsListView.View = System.Windows.Forms.View.Details;
			this.conditionsListView.SelectedIndexChanged += new EventHandler(this.conditionsListView_SelectedIndexChanged);
			this.conditionsListView.DoubleClick += new EventHandler(this.editConditionButton_Click);
			this.addConditionButton.SetBounds(8, 226, 75, 23);
			this.addConditionButton.Name = "addConditionButton";
			this.addConditionButton.Text = "res_add";
			this.addConditionButton.Click += new EventHandler(this.addConditionButton_Click);
			this.editConditionButton.SetBounds(89, 226, 75, 23);
			this.editConditionButton.Name = "editConditionButton";
			this.editConditionButton.Text = "res_edit";
			this.editConditionButton.Click += new EventHandler(this.editConditionButton_Click);
			this.deleteConditionButton.SetBounds(170, 226, 75, 23);
			this.deleteConditionButton.Name = "deleteConditionButton";
			this.deleteConditionButton.Text = "res_delete";
			this.deleteConditionButton.Click += new EventHandler(this.deleteConditionButton_Click);
			this.saveButton.SetBounds(228, 262, 75, 23);
			this.saveButton.Name = "saveButton";
			this.saveButton.Text = "res_saveButton";
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			this.cancelButton.SetBounds(309, 262, 75, 23);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "res_cancelButton";
			this.AcceptButton = this.saveButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(392, 293);
			this.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.privateCheckBox, this.conditionsListView, this.addConditionButton, this.editConditionButton, this.deleteConditionButton, this.saveButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditFilterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_addEditFilter_Title_Edit";
			this.ResumeLayout(false);
		}
	}
}
