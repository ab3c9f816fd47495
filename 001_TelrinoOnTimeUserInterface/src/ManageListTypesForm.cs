/*
 * Lets a user maintain six lookup lists (statuses, priorities, severities, categories, work log
 * types and time units) through one dialog. The tab strip picks the list, and SelectedListType
 * turns that tab into a ListTypes value. Each toolbar action switches on that value to a per-list
 * Add, Edit, Delete or Move method, which calls the matching data-layer object. RefreshListView
 * then reloads the rows and reselects the affected id. All tabs share one ListView, one ImageList
 * of colour swatches and the ListViewItem.Tag ids, so every reload clears and rebuilds all three
 * together.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTimeWinControls;
using Telrino.OnTime.UserInterface.Properties;

#endregion

namespace Telrino.OnTime.UserInterface
{
	public sealed class ManageListTypesForm : Telrino.WinControls.BaseForm
	{
		/// <summary>
		/// One value per tab. It exists only so that the dispatch switches can choose the
		/// data-layer calls; its numeric values are not used.
		/// </summary>
		private enum ListTypes
		{
			Status,
			Priority,
			Severity,
			Category,
			WorkLog,
			TimeUnit
		}

		private IContainer components;
		private TabControl listTypesTabControl;
		private Button closeButton;
		private TabPage priorityTabPage;
		private TabPage statusTabPage;
		private TabPage severityTabPage;
		private Panel panel1;
		private TabPage categoryTabPage;
		private TabPage workLogTypeTabPage;
		private ToolStrip toolStrip;
		private ToolStripButton addToolStripButton;
		private ToolStripButton editToolStripButton;
		private ToolStripButton deleteToolStripButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton moveDownToolStripButton;
		private ToolStripButton moveUpToolStripButton;
		private ListView listView;
		private ColumnHeader nameColumnHeader;
		private ImageList imageList;
		private TabPage timeUnitTabPage;

		/// <summary>
		/// One data-layer object per list, created with the form and reused for every reload, add,
		/// edit, delete and move while the dialog is open.
		/// </summary>
		private readonly StatusTypes _statusTypes = new StatusTypes();
		private readonly PriorityTypes _priorityTypes = new PriorityTypes();
		private readonly SeverityTypes _severityTypes = new SeverityTypes();
		private readonly CategoryTypes _categoryTypes = new CategoryTypes();
		private readonly WorkLogTypes _workLogTypes = new WorkLogTypes();
		private readonly TimeUnitTypes _timeUnitTypes = new TimeUnitTypes();

		public ManageListTypesForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Besides the designer components, the colour swatch images that RefreshListView generated
		/// are cleared from imageList before the base class disposes the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				    components.Dispose();

				Utils.ClearImageList(imageList);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Maps between the selected tab page and a ListTypes value. The getter throws
		/// ArgumentException when no known tab is selected. The setter throws for a value outside
		/// the enum. Adding a tab means extending both branches and every dispatch switch below.
		/// </summary>
		private ListTypes SelectedListType
		{
			get
			{
				if(listTypesTabControl.SelectedTab == statusTabPage)
					return ListTypes.Status;
				else if(listTypesTabControl.SelectedTab == priorityTabPage)
					return ListTypes.Priority;
				else if(listTypesTabControl.SelectedTab == severityTabPage)
					return ListTypes.Severity;
				else if(listTypesTabControl.SelectedTab == categoryTabPage)
					return ListTypes.Category;
				else if(listTypesTabControl.SelectedTab == workLogTypeTabPage)
					return ListTypes.WorkLog;
				else if(listTypesTabControl.SelectedTab == timeUnitTabPage)
					return ListTypes.TimeUnit;
				else
					throw new ArgumentException("SelectedListType");
			}
			set
			{
				switch(value)
				{
					case ListTypes.Status:
						listTypesTabControl.SelectedTab = statusTabPage;
						break;
					case ListTypes.Priority:
						listTypesTabControl.SelectedTab = priorityTabPage;
						break;
					case ListTypes.Severity:
						listTypesTabControl.SelectedTab = severityTabPage;
						break;
					case ListTypes.Category:
						listTypesTabControl.SelectedTab = categoryTabPage;
						break;
					case ListTypes.WorkLog:
						listTypesTabControl.SelectedTab = workLogTypeTabPage;
						break;
					case ListTypes.TimeUnit:
						listTypesTabControl.SelectedTab = timeUnitTabPage;
						break;
					default:
				        throw new ArgumentException("SelectedListType");
				}
			}
		}

		#region Form Events

		/// <summary>
		/// Loads the first list once the form is shown. It is skipped in the designer and when _rm
		/// is null, because GetListTypeData and the action methods read all their strings through
		/// _rm.GetString.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			if(DesignMode || _rm == null)
				return;

			RefreshListView(0);
		}

		#endregion

		#region List View

		/// <summary>
		/// Rebuilds the list for the current tab. GetListTypeData fills columns with the id column
		/// first, then the display columns. Each row becomes an item whose text comes from
		/// GetColumns and whose Tag is the id. The row whose id equals selectedId is selected.
		/// Passing 0 selects a row only if some row's id is 0.
		/// </summary>
		private void RefreshListView(int selectedId)
		{
			listView.Items.Clear();
			// The swatch images belong to the previous contents, so they are dropped here. Each
			// image index set below then starts again from 0.
			Utils.ClearImageList(imageList);

			List<string>	columns								= new List<string>(1);
			using(DataSet ds = GetListTypeData(columns))
			{
				// Two columns is the minimum: one id column plus at least one display column.
				// Anything less would leave the items without text.
				if(ds != null && ds.Tables.Count > 0 && columns.Count >= 2)
				{
					int imageCount	= 0;
					foreach(DataRow dr in ds.Tables[0].Rows)
					{
						ListViewItem lvi							= new ListViewItem(GetColumns(dr, columns));
						// This is an unboxing cast, so the id column must hold Int32 values, or an
						// InvalidCastException is thrown.
						lvi.Tag										= (int)dr[columns[0]];
						lvi.Selected								= (int)lvi.Tag == selectedId;

						// Only some lists carry a DefaultColor column. For those, a 10x10 swatch
						// is drawn and added to the image list. imageCount tracks the index of the
						// image just added, because the image list was emptied above and gains
						// exactly one image per item that gets an image.
						if(dr.Table.Columns.Contains("DefaultColor") && dr["DefaultColor"] != Convert.DBNull)
						{
							Color defaultColor						= Color.FromArgb((int)dr["DefaultColor"]);

							if(!defaultColor.IsEmpty)
							{
								imageList.Images.Add(Utils.CreateColorCodingImage(defaultColor, listView.ForeColor, imageList.ImageSize));
								lvi.ImageIndex						= imageCount++;
							}
						}

						listView.Items.Add(lvi);
					}
				}
			}

			// The selection was made while the items were built, so the list is scrolled here to
			// keep a reselected row, such as a newly added item, in view.
			if(listView.SelectedIndices.Count > 0)
				listView.EnsureVisible(listView.SelectedIndices[0]);

			RefreshButtons();
		}

		/// <summary>
		/// Edit and delete need exactly one selected row. Move up is enabled only when that row is
		/// not the first, and move down only when it is not the last. For example, with 3 items and
		/// index 2 selected, up is enabled and down is disabled.
		/// </summary>
		private void RefreshButtons()
		{
			this.editToolStripButton.Enabled						= (this.listView.SelectedItems.Count == 1);
			this.deleteToolStripButton.Enabled						= (this.listView.SelectedItems.Count == 1);
			this.moveDownToolStripButton.Enabled					= false;
			this.moveUpToolStripButton.Enabled						= false;

			if(this.listView.SelectedIndices.Count == 1)
			{
				this.moveDownToolStripButton.Enabled				= (this.listView.SelectedIndices[0] < (this.listView.Items.Count - 1));
				this.moveUpToolStripButton.Enabled					= (this.listView.SelectedIndices[0] > 0);
			}
		}

		/// <summary>
		/// Resets both the column names and the ListView's visible columns, then reports the id and
		/// field names for the current list and returns its rows. Every column except the first
		/// (Name) is removed so that the two extra time-unit columns do not pile up when switching
		/// tabs. The method returns null when no case matches, and the caller checks for that.
		/// </summary>
		private DataSet GetListTypeData(List<string> columns)
		{
			columns.Clear();
			while(listView.Columns.Count > 1)
				listView.Columns.RemoveAt(listView.Columns.Count - 1);

			switch(SelectedListType)
			{
				case ListTypes.Status:
					columns.Add("StatusTypeId");
					columns.Add("Name");
					return this._statusTypes.GetAllDataSet();
				case ListTypes.Priority:
					columns.Add("PriorityTypeId");
					columns.Add("Name");
					return this._priorityTypes.GetAllDataSet();
				case ListTypes.Severity:
					columns.Add("SeverityTypeId");
					columns.Add("Name");
					return this._severityTypes.GetAllDataSet();
				case ListTypes.Category:
					columns.Add("CategoryTypeId");
					columns.Add("Name");
					// Only categories with owner id 0 are listed. AddCategory and the category
					// Move calls use the same owner id.
					return this._categoryTypes.GetByOwnerId(0);
				case ListTypes.WorkLog:
					columns.Add("WorkLogTypeId");
					columns.Add("Name");
					return this._workLogTypes.GetAllDataSet();
				case ListTypes.TimeUnit:
					columns.Add("TimeUnitTypeId");
					columns.Add("Name");
					// For time units there are four names but only three display values. Name goes
					// into the designer's name column and the other two into the columns added
					// here, which keeps the display fields aligned with the ListView columns.
					columns.Add("Abbreviation");
					columns.Add("ConversionFactor");
					this.listView.Columns.Add(_rm.GetString("abbreviationColumnName"), 80);
					this.listView.Columns.Add(_rm.GetString("data_TimeUnitTypes_Minutes"), 80);
					return this._timeUnitTypes.GetAllDataSet();
			}

			return null;
		}

		#endregion

		#region Button Actions

		/// <summary>
		/// newId stays 0 when the user cancels. The reload then normally selects nothing, while a
		/// successful add reselects the new row by the id the data layer returned.
		/// </summary>
		private void AddListType()
		{
			int		newId	= 0;

			switch(SelectedListType)
			{
				case ListTypes.Status:
					newId	= AddStatus();
					break;
				case ListTypes.Priority:
					newId	= AddPriority();
					break;
				case ListTypes.Severity:
					newId	= AddSeverity();
					break;
				case ListTypes.Category:
					newId	= AddCategory();
					break;
				case ListTypes.WorkLog:
					newId	= AddWorkLogType();
					break;
                case ListTypes.TimeUnit:
					newId	= AddTimeUnit();
					break;
			}

			RefreshListView(newId);
		}

		/// <summary>
		/// Works on the single selected row. Afterwards the list is reloaded whether or not the
		/// edit was saved, and the same id is reselected.
		/// </summary>
		private void EditListType()
		{
			if(listView.SelectedItems.Count != 1)
				return;

			int		id		= (int)listView.SelectedItems[0].Tag;

			switch(SelectedListType)
			{
				case ListTypes.Status:
					EditStatus(id);
					break;
				case ListTypes.Priority:
					EditPriority(id);
					break;
				case ListTypes.Severity:
					EditSeverity(id);
					break;
				case ListTypes.Category:
					EditCategory(id);
					break;
				case ListTypes.WorkLog:
					EditWorkLogType(id);
					break;
				case ListTypes.TimeUnit:
					EditTimeUnit(id);
					break;
			}

			RefreshListView(id);
		}

		/// <summary>
		/// The row text is passed as the name shown in the confirmation. The list is reloaded, with
		/// nothing selected, only when the per-list method reports that it actually deleted.
		/// </summary>
		private void DeleteListType()
		{
			if(listView.SelectedItems.Count != 1)
				return;

			int		id				= (int)listView.SelectedItems[0].Tag;
			string	name			= listView.SelectedItems[0].Text;
			bool	refresh			= false;

			switch(SelectedListType)
			{
				case ListTypes.Status:
					refresh			= DeleteStatus(id, name);
					break;
				case ListTypes.Priority:
					refresh			= DeletePriority(id, name);
					break;
				case ListTypes.Severity:
					refresh			= DeleteSeverity(id, name);
					break;
				case ListTypes.Category:
					refresh			= DeleteCategory(id, name);
					break;
				case ListTypes.WorkLog:
					refresh			= DeleteWorkLogType(id, name);
					break;
				case ListTypes.TimeUnit:
					refresh			= DeleteTimeUnit(id, name);
					break;
			}

			if(refresh)
				RefreshListView(0);
		}

		/// <summary>
		/// Index 0 is rejected because the first row cannot move up. After the data layer reorders,
		/// the reload reselects the moved id at its new position.
		/// </summary>
		private void MoveListTypeUp()
		{
			if(listView.SelectedItems.Count != 1 || listView.SelectedIndices[0] < 1)
				return;

			int					id			= (int)listView.SelectedItems[0].Tag;

			switch(SelectedListType)
			{
				case ListTypes.Status:
					MoveStatusUp(id);
					break;
				case ListTypes.Priority:
					MovePriorityUp(id);
					break;
				case ListTypes.Severity:
					MoveSeverityUp(id);
					break;
				case ListTypes.Category:
					MoveCategoryUp(id);
					break;
				case ListTypes.WorkLog:
					MoveWorkLogTypeUp(id);
					break;
				case ListTypes.TimeUnit:
					MoveTimeUnitUp(id);
					break;
			}

			RefreshListView(id);
		}

		/// <summary>
		/// Mirrors MoveListTypeUp. The data layer changes the stored order, and the reload
		/// reselects the moved row by id.
		/// </summary>
		private void MoveListTypeDown()
		{
			if(listView.SelectedItems.Count != 1 || listView.SelectedIndices[0] > (listView.Items.Count - 1))
				return;

			int					id			= (int)listView.SelectedItems[0].Tag;

			switch(SelectedListType)
			{
				case ListTypes.Status:
					MoveStatusDown(id);
					break;
				case ListTypes.Priority:
					MovePriorityDown(id);
					break;
				case ListTypes.Severity:
					MoveSeverityDown(id);
					break;
				case ListTypes.Category:
					MoveCategoryDown(id);
					break;
				case ListTypes.WorkLog:
					MoveWorkLogTypeDown(id);
					break;
				case ListTypes.TimeUnit:
					MoveTimeUnitDown(id);
					break;
			}

			RefreshListView(id);
		}

		#endregion

		#region Status Actions

		/// <summary>
		/// Asks for a name and a colour. The colour starts as Color.Empty, and InputBox can change
		/// it through ref. Cancelling returns 0. Otherwise the new status is placed at the next
		/// display order, and the id returned by the data layer is passed back for reselection.
		/// </summary>
		private int AddStatus()
		{
			string					value;
			Color					defaultColor		= Color.Empty;
			if(UIUtils.InputBox(_rm.GetString("manageListTypes_AddNewStatus"), _rm.GetString("manageListTypes_AddNewStatus"), _rm.GetString("manageListTypes_EnterStatusName"), "",
			   out value, ref defaultColor, _rm.GetString("saveButton"), _rm.GetString("cancelButton")) != DialogResult.OK)
				return 0;

			StatusType				status				= new StatusType();
			status.Name											= value;
			status.DisplayOrder									= this._statusTypes.GetNextDisplayOrder();
			status.DefaultColor									= defaultColor;
			return this._statusTypes.AddStatusType(status);
		}

		/// <summary>
		/// The out and ref arguments write straight into the loaded object's fields, which the
		/// language allows only because Name and DefaultColor are fields, not properties. The
		/// object is saved only when the dialog returns OK. A missing id does nothing.
		/// </summary>
		private void EditStatus(int id)
		{
			StatusType				status				= this._statusTypes.GetByStatusTypeId(id);
			if(status == null)
				return;

			if(UIUtils.InputBox(_rm.GetString("manageListTypes_EditStatus"), _rm.GetString("manageListTypes_EditStatus"), _rm.GetString("manageListTypes_EnterStatusName"),
			   status.Name, out status.Name, ref status.DefaultColor, _rm.GetString("saveButton"), _rm.GetString("cancelButton")) == DialogResult.OK)
				this._statusTypes.UpdateStatusType(status);
		}

		/// <summary>
		/// Returns true only after the user confirms with Yes and Delete has run. This tells
		/// DeleteListType whether to reload.
		/// </summary>
		private bool DeleteStatus(int id, string name)
		{
			if(MessageBox.Show(string.Format(_rm.GetString("manageListTypes_ConfirmDelete_Status"), name), _rm.GetString("manageListTypes_ConfirmDelete"),
			   MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;

			this._statusTypes.Delete(id);
			return true;
		}

		private void MoveStatusUp(int id)
		{
			this._statusTypes.MoveUp(id);
		}

		private void MoveStatusDown(int id)
		{
			this._statusTypes.MoveDown(id);
		}

		#endregion

		#region Priority Actions

		/// <summary>
		/// Same flow as AddStatus, applied to priorities: name and colour input, next display
		/// order, and the new id returned (0 on cancel).
		/// </summary>
		private int AddPriority()
		{
			string					value;
			Color					defaultColor		= Color.Empty;
			if(UIUtils.InputBox(_rm.GetString("manageListTypes_AddNewPriority"), _rm.GetString("manageListTypes_AddNewPriority"), _rm.GetString("manageListTypes_EnterPriorityName"), "",
			   out value, ref defaultColor, _rm.GetString("saveButton"), _rm.GetString("cancelButton")) != DialogResult.OK)
				return 0;

			PriorityType			priority			= new PriorityType();
			priority.Name										= value;
			priority.DisplayOrder								= this._priorityTypes.GetNextDisplayOrder();
			priority.DefaultColor								= defaultColor;
			return this._priorityTypes.AddPriorityType(priority);
		}

		/// <summary>
		/// As in EditStatus, the dialog edits the fetched object's fields in place, and
		/// UpdatePriorityType runs only on OK.
		/// </summary>
		private void EditPriority(int id)
		{
			PriorityType			priority			= this._priorityTypes.GetByPriorityTypeId(id);
			if(priority == null)
				return;

			if(UIUtils.InputBox(_rm.GetString("manageListTypes_EditPriority"), _rm.GetString("manageListTypes_EditPriority"), _rm.GetString("manageListTypes_EnterPriorityName"),
			   priority.Name, out priority.Name, ref priority.DefaultColor, _rm.GetString("saveButton"), _rm.GetString("cancelButton")) == DialogResult.OK)
				this._priorityTypes.UpdatePriorityType(priority);
		}

		/// <summary>
		/// Returns true only when the user confirms and the priority has been deleted.
		/// </summary>
		private bool DeletePriority(int id, string name)
		{
			if(MessageBox.Show(string.Format(_rm.GetString("manageListTypes_ConfirmDelete_Priority"), name), _rm.GetString("manageListTypes_ConfirmDelete"),
			   MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;

			this._priorityTypes.Delete(id);
			return true;
		}

		private void MovePriorityUp(int id)
		{
			this._priorityTypes.MoveUp(id);
		}

		private void MovePriorityDown(int id)
		{
			this._priorityTypes.MoveDown(id);
		}

		#endregion

		#region Serverity Actions

		/// <summary>
		/// Same flow as AddStatus, applied to severities. It returns the new id, or 0 when
		/// cancelled.
		/// </summary>
		private int AddSeverity()
		{
			string					value;
			Color					defaultColor		= Color.Empty;
			if(UIUtils.InputBox(_rm.GetString("manageListTypes_AddNewSeverity"), _rm.GetString("manageListTypes_AddNewSeverity"), _rm.GetString("manageListTypes_EnterSeverityName"), "",
			   out value, ref defaultColor, _rm.GetString("saveButton"), _rm.GetString("cancelButton")) != DialogResult.OK)
				return 0;

			SeverityType			severity			= new SeverityType();
			severity.Name										= value;
			severity.DisplayOrder								= this._severityTypes.GetNextDisplayOrder();
			severity.DefaultColor								= defaultColor;
			return this._severityTypes.AddSeverityType(severity);
		}

		/// <summary>
		/// The fetched severity's Name and DefaultColor fields are edited in place and saved only
		/// on OK.
		/// </summary>
		private void EditSeverity(int id)
		{
			SeverityType			severity			= this._severityTypes.GetBySeverityTypeId(id);
			if(severity == null)
				return;

			if(UIUtils.InputBox(_rm.GetString("manageListTypes_EditSeverity"), _rm.GetString("manageListTypes_EditSeverity"), _rm.GetString("manageListTypes_EnterSeverityName"),
			   severity.Name, out severity.Name, ref severity.DefaultColor, _rm.GetString("saveButton"), _rm.GetString("cancelButton")) == DialogResult.OK)
				this._severityTypes.UpdateSeverityType(severity);
		}

		private bool DeleteSeverity(int id, string name)
		{
			if(MessageBox.Show(string.Format(_rm.GetString("manageListTypes_ConfirmDelete_Severity"), name), _rm.GetString("manageListTypes_ConfirmDelete"),
			   MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;

			this._severityTypes.Delete(id);
			return true;
		}

		private void MoveSeverityUp(int id)
		{
			this._severityTypes.MoveUp(id);
		}

		private void MoveSeverityDown(int id)
		{
			this._severityTypes.MoveDown(id);
		}

		#endregion

		#region Category Actions

		/// <summary>
		/// Categories have no colour, so the InputBox overload without a colour is used. OwnerId 0
		/// places the new category in the set that GetListTypeData lists with GetByOwnerId(0).
		/// </summary>
		private int AddCategory()
		{
			string						value;
			if(UIUtils.InputBox(_rm.GetString("manageListTypes_AddNewCategory"), _rm.GetString("manageListTypes_AddNewCategory"), _rm.GetString("manageListTypes_EnterCategoryName"), "",
			   out value, _rm.GetString("saveButton"), _rm.GetString("cancelButton"), 0) != DialogResult.OK)
				return 0;

			CategoryType				category				= new CategoryType();
			category.Name											= value;
			category.DisplayOrder									= this._categoryTypes.GetNextDisplayOrder();
			category.OwnerId										= 0;
			return this._categoryTypes.AddCategoryType(category);
		}

		/// <summary>
		/// Only the name is edited, written into the object's field through out and saved on OK.
		/// </summary>
		private void EditCategory(int id)
		{
			CategoryType				category				= this._categoryTypes.GetByCategoryTypeId(id);
			if(category == null)
				return;

			if(UIUtils.InputBox(_rm.GetString("manageListTypes_EditCategory"), _rm.GetString("manageListTypes_EditCategory"), _rm.GetString("manageListTypes_EnterCategoryName"),
			   category.Name, out category.Name, _rm.GetString("saveButton"), _rm.GetString("cancelButton"), 0) == DialogResult.OK)
				this._categoryTypes.UpdateCategoryType(category);
		}

		private bool DeleteCategory(int id, string name)
		{
			if(MessageBox.Show(string.Format(_rm.GetString("manageListTypes_ConfirmDelete_Category"), name), _rm.GetString("manageListTypes_ConfirmDelete"),
			   MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;

			this._categoryTypes.Delete(id);
			return true;
		}

		/// <summary>
		/// The owner id 0 is passed so that reordering stays within the same set of categories this
		/// form displays.
		/// </summary>
		private void MoveCategoryUp(int id)
		{
			this._categoryTypes.MoveUp(id, 0);
		}

		private void MoveCategoryDown(int id)
		{
			this._categoryTypes.MoveDown(id, 0);
		}

		#endregion

		#region Work Log Functions

		/// <summary>
		/// Work log types have neither a colour nor an owner. Only the name and the next display
		/// order are set before adding. The method returns 0 on cancel.
		/// </summary>
		private int AddWorkLogType()
		{
			string						value;
			if(UIUtils.InputBox(_rm.GetString("manageListTypes_AddNewWorkLog"), _rm.GetString("manageListTypes_AddNewWorkLog"), _rm.GetString("manageListTypes_EnterWorkLogName"), "",
			   out value, _rm.GetString("saveButton"), _rm.GetString("cancelButton"), 0) != DialogResult.OK)
				return 0;

			WorkLogType					workLogType				= new WorkLogType();
			workLogType.Name										= value;
			workLogType.DisplayOrder								= this._workLogTypes.GetNextDisplayOrder();
			return this._workLogTypes.AddWorkLogType(workLogType);
		}

		/// <summary>
		/// Renames in place through the out argument. UpdateWorkLogType runs only on OK.
		/// </summary>
		private void EditWorkLogType(int id)
		{
			WorkLogType					workLogType				= this._workLogTypes.GetByWorkLogTypeId(id);
			if(workLogType == null)
				return;

			if(UIUtils.InputBox(_rm.GetString("manageListTypes_EditWorkLog"), _rm.GetString("manageListTypes_EditWorkLog"), _rm.GetString("manageListTypes_EnterWorkLogName"),
			   workLogType.Name, out workLogType.Name, _rm.GetString("saveButton"), _rm.GetString("cancelButton"), 0) == DialogResult.OK)
				this._workLogTypes.UpdateWorkLogType(workLogType);
		}

		private bool DeleteWorkLogType(int id, string name)
		{
			if(MessageBox.Show(string.Format(_rm.GetString("manageListTypes_ConfirmDelete_WorkLog"), name), _rm.GetString("manageListTypes_ConfirmDelete"),
			   MessageBoxButtons.YesNo) != DialogResult.Yes)
				return false;

			this._workLogTypes.Delete(id);
			return true;
		}

		private void MoveWorkLogTypeUp(int id)
		{
			this._workLogTypes.MoveUp(id);
		}

		private void MoveWorkLogTypeDown(int id)
		{
			this._workLogTypes.MoveDown(id);
		}

		#endregion

		#region Time Unit Functions

		/// <summary>
		/// Time units need more than a name, so a separate dialog does the add and the save itself.
		/// Id 0 opens it for a new entry, and on OK the dialog's TimeUnitTypeId is returned for
		/// reselection.
		/// </summary>
		private int AddTimeUnit()
		{
			using(AddEditTimeUnitForm form = new AddEditTimeUnitForm(0))
			{
				if(form.ShowDialog() == DialogResult.OK)
					return form.TimeUnitTypeId;
			}

			return 0;
		}

		/// <summary>
		/// The dialog's result is ignored. EditListType reloads the list afterwards whatever the
		/// outcome.
		/// </summary>
		private void EditTimeUnit(int id)
		{
			using(AddEditTimeUnitForm form = new AddEditTimeUnitForm(id))
			{
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Unlike the other lists, the confirmation defaults to No (Button2). After confirmation,
		/// deletion is refused with a message when this is the only time unit left or when the unit
		/// is in use. In those cases false is returned and no reload happens.
		/// </summary>
		private bool DeleteTimeUnit(int id, string name)
		{
			if(MessageBox.Show(string.Format(_rm.GetString("manageListTypes_ConfirmDelete_TimeUnit"), name), _rm.GetString("manageListTypes_ConfirmDelete"),
			   MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return false;

			if(this._timeUnitTypes.GetTimeUnitTypeCount() == 1)
			{
				MessageBox.Show(this._rm.GetString("addEditFieldTemplate_Error_Delete_LastTimeUnitType"), this._rm.GetString("securitySettings_Error_CannotDelete"));
				return false;
			}

			if(this._timeUnitTypes.IsTimeUnitTypeInUse(id))
			{
				MessageBox.Show(this._rm.GetString("addEditFieldTemplate_Error_Delete_TimeUnitTypeInUse"), this._rm.GetString("securitySettings_Error_CannotDelete"));
				return false;
			}

			this._timeUnitTypes.Delete(id);
			return true;
		}

		private void MoveTimeUnitUp(int id)
		{
			this._timeUnitTypes.MoveUp(id);
		}

		private void MoveTimeUnitDown(int id)
		{
			this._timeUnitTypes.MoveDown(id);
		}

		#endregion

		#region Control Events

		/// <summary>
		/// Switching tabs swaps the whole list content in the shared ListView, with nothing
		/// selected.
		/// </summary>
		private void listTypesTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshListView(0);
		}

		private void addToolStripButton_Click(object sender, System.EventArgs e)
		{
			AddListType();
		}

		private void editToolStripButton_Click(object sender, System.EventArgs e)
		{
			EditListType();
		}

		private void deleteToolStripButton_Click(object sender, System.EventArgs e)
		{
			DeleteListType();
		}

		private void moveUpToolStripButton_Click(object sender, System.EventArgs e)
		{
			MoveListTypeUp();
		}

		private void moveDownToolStripButton_Click(object sender, System.EventArgs e)
		{
			MoveListTypeDown();
		}

		/// <summary>
		/// Keeps the edit, delete and move buttons in step with the current selection.
		/// </summary>
		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshButtons();
		}

		/// <summary>
		/// Double-click is the same as the Edit button. EditListType ignores it unless exactly one
		/// row is selected.
		/// </summary>
		private void listView_DoubleClick(object sender, System.EventArgs e)
		{
			EditListType();
		}

		#endregion

		#region Utility Functions

		/// <summary>
		/// Skips columns[0], the id column, and converts each remaining field to its display
		/// string. For the time-unit columns the result is {Name, Abbreviation, ConversionFactor},
		/// three strings for the three ListView columns.
		/// </summary>
		private string[] GetColumns(DataRow dr, List<string> columns)
		{
			List<string>			result			    = new List<string>(columns.Count - 1);
			for(int n = 1; n < columns.Count; n++)
				result.Add(dr[columns[n]].ToString());

			return result.ToArray();
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the layout. The tab control is docked at the top with a height of 24 and empty
		/// pages, so it works only as a tab strip. The single ListView below it fills the rest and
		/// shows whichever list is selected. The close button is the form's CancelButton with
		/// DialogResult.Cancel, so Esc also closes the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageListTypesForm));
			this.listTypesTabControl = new TabControl();
			this.statusTabPage = new TabPage();
			this.priorityTabPage = new TabPage();
			this.severityTabPage = new TabPage();
			this.categoryTabPage = new TabPage();
			this.workLogTypeTabPage = new TabPage();
			this.timeUnitTabPage = new TabPage();
			this.closeButton = new Button();
			this.panel1 = new Panel();
			this.toolStrip = new ToolStrip();
			this.addToolStripButton = new ToolStripButton();
			this.editToolStripButton = new ToolStripButton();
			this.deleteToolStripButton = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.moveUpToolStripButton = new ToolStripButton();
			this.moveDownToolStripButton = new ToolStripButton();
			this.listView = new ListView();
			this.nameColumnHeader = new ColumnHeader();
			this.imageList = new ImageList(this.components);
			this.listTypesTabControl.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// listTypesTabControl
			// 
			this.listTypesTabControl.Controls.Add(this.statusTabPage);
			this.listTypesTabControl.Controls.Add(this.priorityTabPage);
			this.listTypesTabControl.Controls.Add(this.severityTabPage);
			this.listTypesTabControl.Controls.Add(this.categoryTabPage);
			this.listTypesTabControl.Controls.Add(this.workLogTypeTabPage);
			this.listTypesTabControl.Controls.Add(this.timeUnitTabPage);
			this.listTypesTabControl.Dock = DockStyle.Top;
			this.listTypesTabControl.Location = new Point(0, 25);
			this.listTypesTabControl.Name = "listTypesTabControl";
			this.listTypesTabControl.SelectedIndex = 0;
			this.listTypesTabControl.Size = new Size(565, 24);
			this.listTypesTabControl.TabIndex = 0;
			this.listTypesTabControl.SelectedIndexChanged += new EventHandler(this.listTypesTabControl_SelectedIndexChanged);
			// 
			// statusTabPage
			// 
			this.statusTabPage.BorderStyle = BorderStyle.Fixed3D;
			this.statusTabPage.Location = new Point(4, 22);
			this.statusTabPage.Name = "statusTabPage";
			this.statusTabPage.Size = new Size(557, 0);
			this.statusTabPage.TabIndex = 1;
			this.statusTabPage.Text = "res_manageListTypes_Tab_StatusTypes";
			this.statusTabPage.UseVisualStyleBackColor = true;
			// 
			// priorityTabPage
			// 
			this.priorityTabPage.BorderStyle = BorderStyle.Fixed3D;
			this.priorityTabPage.Location = new Point(4, 22);
			this.priorityTabPage.Name = "priorityTabPage";
			this.priorityTabPage.Size = new Size(401, 0);
			this.priorityTabPage.TabIndex = 0;
			this.priorityTabPage.Text = "res_manageListTypes_Tab_PriorityTypes";
			this.priorityTabPage.UseVisualStyleBackColor = true;
			// 
			// severityTabPage
			// 
			this.severityTabPage.BorderStyle = BorderStyle.Fixed3D;
			this.severityTabPage.Location = new Point(4, 22);
			this.severityTabPage.Name = "severityTabPage";
			this.severityTabPage.Size = new Size(401, 0);
			this.severityTabPage.TabIndex = 2;
			this.severityTabPage.Text = "res_manageListTypes_Tab_SeverityTypes";
			this.severityTabPage.UseVisualStyleBackColor = true;
			// 
			// categoryTabPage
			// 
			this.categoryTabPage.BorderStyle = BorderStyle.Fixed3D;
			this.categoryTabPage.Location = new Point(4, 22);
			this.categoryTabPage.Name = "categoryTabPage";
			this.categoryTabPage.Size = new Size(401, 0);
			this.categoryTabPage.TabIndex = 3;
			this.categoryTabPage.Text = "res_manageListTypes_Tab_CategoryTypes";
			this.categoryTabPage.UseVisualStyleBackColor = true;
			// 
			// workLogTypeTabPage
			// 
			this.workLogTypeTabPage.BorderStyle = BorderStyle.Fixed3D;
			this.workLogTypeTabPage.Location = new Point(4, 22);
			this.workLogTypeTabPage.Name = "workLogTypeTabPage";
			this.workLogTypeTabPage.Size = new Size(401, 0);
			this.workLogTypeTabPage.TabIndex = 4;
			this.workLogTypeTabPage.Text = "res_manageListTypes_Tab_WorkLogTypes";
			this.workLogTypeTabPage.UseVisualStyleBackColor = true;
			// 
			// timeUnitTabPage
			// 
			this.timeUnitTabPage.BorderStyle = BorderStyle.Fixed3D;
			this.timeUnitTabPage.Location = new Point(4, 22);
			this.timeUnitTabPage.Name = "timeUnitTabPage";
			this.timeUnitTabPage.Size = new Size(401, 0);
			this.timeUnitTabPage.TabIndex = 5;
			this.timeUnitTabPage.Text = "res_manageListTypes_Tab_TimeUnitTypes";
			this.timeUnitTabPage.UseVisualStyleBackColor = true;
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
			this.closeButton.Text = "res_manageListTypes_Button_Close";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.closeButton);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 332);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(565, 32);
			this.panel1.TabIndex = 1;
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.addToolStripButton,
				this.editToolStripButton,
				this.deleteToolStripButton,
				this.toolStripSeparator1,
				this.moveUpToolStripButton,
				this.moveDownToolStripButton});
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.Professional;
			this.toolStrip.Size = new Size(565, 25);
			this.toolStrip.TabIndex = 9;
			// 
			// addToolStripButton
			// 
			this.addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.addToolStripButton.Image = Resources.add2;
			this.addToolStripButton.ImageTransparentColor = Color.Magenta;
			this.addToolStripButton.Name = "addToolStripButton";
			this.addToolStripButton.Size = new Size(23, 22);
			this.addToolStripButton.ToolTipText = "res_manageListTypes_Button_Add";
			this.addToolStripButton.Click += new EventHandler(this.addToolStripButton_Click);
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Image = Resources.edit;
			this.editToolStripButton.ImageTransparentColor = Color.Magenta;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.Size = new Size(23, 22);
			this.editToolStripButton.ToolTipText = "res_manageListTypes_Button_Edit";
			this.editToolStripButton.Click += new EventHandler(this.editToolStripButton_Click);
			// 
			// deleteToolStripButton
			// 
			this.deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.deleteToolStripButton.Image = Resources.delete2;
			this.deleteToolStripButton.ImageTransparentColor = Color.Magenta;
			this.deleteToolStripButton.Name = "deleteToolStripButton";
			this.deleteToolStripButton.Size = new Size(23, 22);
			this.deleteToolStripButton.ToolTipText = "res_manageListTypes_Button_Delete";
			this.deleteToolStripButton.Click += new EventHandler(this.deleteToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 25);
			// 
			// moveUpToolStripButton
			// 
			this.moveUpToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.moveUpToolStripButton.Image = Resources.arrow_up_blue;
			this.moveUpToolStripButton.ImageTransparentColor = Color.Magenta;
			this.moveUpToolStripButton.Name = "moveUpToolStripButton";
			this.moveUpToolStripButton.Size = new Size(23, 22);
			this.moveUpToolStripButton.ToolTipText = "res_manageListTypes_Button_Up";
			this.moveUpToolStripButton.Click += new EventHandler(this.moveUpToolStripButton_Click);
			// 
			// moveDownToolStripButton
			// 
			this.moveDownToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.moveDownToolStripButton.Image = Resources.arrow_down_blue;
			this.moveDownToolStripButton.ImageTransparentColor = Color.Magenta;
			this.moveDownToolStripButton.Name = "moveDownToolStripButton";
			this.moveDownToolStripButton.Size = new Size(23, 22);
			this.moveDownToolStripButton.ToolTipText = "res_manageListTypes_Button_Down";
			this.moveDownToolStripButton.Click += new EventHandler(this.moveDownToolStripButton_Click);
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new ColumnHeader[] {
				this.nameColumnHeader});
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.Location = new Point(0, 49);
			this.listView.Name = "listView";
			this.listView.Size = new Size(565, 283);
			this.listView.SmallImageList = this.imageList;
			this.listView.TabIndex = 10;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
			this.listView.DoubleClick += new EventHandler(this.listView_DoubleClick);
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Tag = "Name";
			this.nameColumnHeader.Text = "res_nameColumnName";
			this.nameColumnHeader.Width = 379;
			// 
			// imageList
			// 
			this.imageList.ColorDepth = ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new Size(10, 10);
			this.imageList.TransparentColor = Color.Transparent;
			// 
			// ManageListTypesForm
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(565, 364);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.listTypesTabControl);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.panel1);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(425, 400);
			this.Name = "ManageListTypesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_manageListTypes_Title";
			this.listTypesTabControl.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
