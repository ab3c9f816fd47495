using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The base of the item editing forms: the fields every item has (name, project, status,
	/// priority, assigned to, description), saved with OK. ItemUpdated tells the main tabs that
	/// an item was saved, ItemChanged the item lists; an item open in a form is not opened twice
	/// (GetSyncedItemForm).
	/// </summary>
	public class BaseAddEditItemForm : Form
	{
		public static event EventHandler<ItemUpdatedEventArgs> ItemUpdated;
		public static event EventHandler<ItemUpdatedEventArgs> ItemChanged;
		public static event EventHandler<VoteUpdatedEventArgs> ItemVoteUpdated;

		private static readonly List<BaseAddEditItemForm> _openForms = new List<BaseAddEditItemForm>();

		protected readonly TextBox nameTextBox = new TextBox { Name = "nameTextBox", Left = 110, Top = 10, Width = 360 };
		protected readonly ComboBox projectComboBox = new ComboBox { Name = "projectComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 40, Width = 200 };
		protected readonly ComboBox statusComboBox = new ComboBox { Name = "statusComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 70, Width = 200 };
		protected readonly ComboBox priorityComboBox = new ComboBox { Name = "priorityComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 100, Width = 200 };
		protected readonly ComboBox assignedToComboBox = new ComboBox { Name = "assignedToComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 110, Top = 130, Width = 200 };
		protected readonly ComboBox workflowStepComboBox = new ComboBox { Name = "workflowStepComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 380, Top = 100, Width = 90 };
		protected readonly TabControl detailsTabControl = new TabControl { Left = 10, Top = 160, Width = 460, Height = 200 };
		protected readonly TextBox descriptionTextBox = new TextBox { Name = "descriptionTextBox", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
		protected readonly Button okButton = new Button { Name = "okButton", Text = "OK", Left = 310, Top = 370 };
		protected readonly Button cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 395, Top = 370 };
		private ItemTypes _itemType;
		private OnTimeItem _item;
		private bool _loaded;

		protected BaseAddEditItemForm()
		{
			_openForms.Add( this );
		}

		public BaseAddEditItemForm( ItemTypes itemType )
		{
			_itemType = itemType;
			ClientSize = new System.Drawing.Size( 480, 400 );
			int top = 13;
			foreach( string label in new[] { "Name", "Project", "Status", "Priority", "Assigned to" } )
			{
				Controls.Add( new Label { Text = label, Left = 10, Top = top, Width = 95 } );
				top += 30;
			}
			TabPage descriptionPage = new TabPage( "Description" );
			descriptionPage.Controls.Add( descriptionTextBox );
			detailsTabControl.TabPages.Add( descriptionPage );
			Controls.Add( new Label { Text = "Step", Left = 320, Top = 103, Width = 55 } );
			AddCustomFieldsPage();
			Controls.AddRange( new Control[] { nameTextBox, projectComboBox, statusComboBox, priorityComboBox, assignedToComboBox, workflowStepComboBox, detailsTabControl, okButton, cancelButton } );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Fill( projectComboBox, new Projects().GetAllDataSet(), "ProjectId", false );
			Fill( statusComboBox, new StatusTypes().GetAllDataSet(), "StatusTypeId", true );
			Fill( priorityComboBox, new PriorityTypes().GetAllDataSet(), "PriorityTypeId", true );
			Fill( assignedToComboBox, new Users().GetUserNames(), "UserId", true );
			okButton.Click += delegate { Save(); };
			// The form is shown modeless, where a button's DialogResult does not close it.
			cancelButton.Click += delegate { Close(); };
			_openForms.Add( this );
		}

		public int DefaultProjectId { get; set; }
		public int DefaultWorkflowStepId { get; set; }
		public int DefaultAssignedToId { get; set; }
		public int DefaultCustomerContactId { get; set; }
		public int DefaultReleaseId { get; set; }
		public bool FullEdit { get; set; } = true;
		public bool ForcedEdit { get; set; }
		public bool SendWorkflowNotifications { get; set; }
		public int[] ListOfItemIds { get; set; }

		/// <summary>
		/// The kind and id of the item a subclass reads itself.
		/// </summary>
		public ItemTypes ItemType { get { return _itemType; } set { _itemType = value; } }
		public int ItemId { get; set; }

		/// <summary>
		/// The item edited; a new, unsaved item when the form adds one.
		/// </summary>
		public OnTimeItem OnTimeItem { get { return _item; } }

		/// <summary>
		/// The form that adds an item of the kind.
		/// </summary>
		public static BaseAddEditItemForm GetEditItemForm( ItemTypes itemType )
		{
			return GetEditItemForm( itemType, 0 );
		}

		/// <summary>
		/// The form that edits the item (0: adds one), the form of its kind; the form already open on
		/// it, if any.
		/// </summary>
		public static BaseAddEditItemForm GetEditItemForm( ItemTypes itemType, int itemId )
		{
			BaseAddEditItemForm form = itemId > 0 ? GetSyncedItemForm( itemType, itemId ) : null;
			if( form != null ) return form;
			form = itemType == ItemTypes.Feature ? new AddEditFeatureForm() : itemType == ItemTypes.Defect ? new AddEditDefectForm() : itemType == ItemTypes.Task ? new AddEditTaskForm() : itemType == ItemTypes.Incident ? ( BaseAddEditItemForm )new AddEditIncidentForm() : new BaseAddEditItemForm( itemType );
			OnTimeItems items = OnTimeItems.GetOnTimeItems( itemType );
			form._item = itemId > 0 ? items.GetByItemId( itemId ) : NewItem( itemType );
			return form;
		}

		/// <summary>
		/// The form of the item's kind on the item, for ViewItemForm to show read-only; it is none
		/// of the open edit forms.
		/// </summary>
		public static BaseAddEditItemForm GetViewItemForm( OnTimeItem item )
		{
			BaseAddEditItemForm form = GetEditItemForm( item.ItemType );
			form._item = item;
			_openForms.Remove( form );
			return form;
		}

		private static OnTimeItem NewItem( ItemTypes itemType )
		{
			switch( itemType )
			{
				case ItemTypes.Defect: return new Defect();
				case ItemTypes.Feature: return new Feature();
				case ItemTypes.Task: return new Task();
				default: return new Incident();
			}
		}

		/// <summary>
		/// The form open on the item, or null.
		/// </summary>
		public static BaseAddEditItemForm GetSyncedItemForm( ItemTypes itemType, int itemId )
		{
			return _openForms.Find( f => f._itemType == itemType && ( f._item != null ? f._item.ItemId : f.ItemId ) == itemId && !f.IsDisposed );
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			if( _item == null ) return;
			Text = string.Format( "{0} {1}", GlobalSettings.Get().GetItemReplacementString( _itemType, false ), _item.ItemId > 0 ? _item.ItemId.ToString() : string.Empty ).Trim();
			if( _item.ItemId == 0 )
			{
				_item.ProjectId = DefaultProjectId;
				_item.AssignedToId = DefaultAssignedToId;
				_item.ReportedByCustomerContactId = DefaultCustomerContactId;
				_item.ReleaseId = DefaultReleaseId;
			}
			if( DefaultWorkflowStepId > 0 ) _item.WorkflowStepId = DefaultWorkflowStepId;
			nameTextBox.Text = _item.Name;
			projectComboBox.SelectedValue = _item.ProjectId;
			statusComboBox.SelectedValue = _item.StatusTypeId;
			priorityComboBox.SelectedValue = _item.PriorityTypeId;
			assignedToComboBox.SelectedValue = _item.AssignedToId;
			descriptionTextBox.Text = _item.Description;
			LoadCustomFields();
			nameTextBox.Enabled = projectComboBox.Enabled = FullEdit;
			// The steps of its workflow the item may move to (none while a new item has no step).
			WorkflowStep step = new WorkflowSteps().GetWorkflowStepById( _item.WorkflowStepId );
			workflowStepComboBox.DataSource = Workflows.GetAllowedSteps( step == null ? null : new Workflows().GetEntireWorkflow( step.WorkflowId ), AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User, step );
			workflowStepComboBox.DisplayMember = "StepName";
			workflowStepComboBox.ValueMember = "WorkflowStepId";
			if( step != null ) workflowStepComboBox.SelectedValue = step.WorkflowStepId;
			LoadItem( _item );
			_loaded = true;
		}

		protected override void OnFormClosed( FormClosedEventArgs e )
		{
			_openForms.Remove( this );
			base.OnFormClosed( e );
		}

		/// <summary>
		/// The kind's own fields, shown and stored by the subclass.
		/// </summary>
		protected virtual void LoadItem( OnTimeItem item )
		{
		}

		protected virtual void SaveItem( OnTimeItem item )
		{
		}

		/// <summary>
		/// Stores the item (a name is required) and tells the tabs and lists.
		/// </summary>
		private void Save()
		{
			if( !_loaded ) return;
			if( nameTextBox.Text.Trim().Length == 0 )
			{
				MessageBox.Show( this, Telrino.Common.Utilities.Utils.GetResourceManager().GetString( "addEditItem_NameRequired" ) ?? "Name", Text );
				nameTextBox.Focus();
				return;
			}
			if( !SaveCustomFields() ) return;
			_item.Name = nameTextBox.Text.Trim();
			_item.ProjectId = projectComboBox.SelectedValue == null ? 0 : ( int )projectComboBox.SelectedValue;
			_item.StatusTypeId = statusComboBox.SelectedValue == null ? 0 : ( int )statusComboBox.SelectedValue;
			_item.PriorityTypeId = priorityComboBox.SelectedValue == null ? 0 : ( int )priorityComboBox.SelectedValue;
			_item.AssignedToId = assignedToComboBox.SelectedValue == null ? 0 : ( int )assignedToComboBox.SelectedValue;
			_item.Description = DataTools.SaveWinBody( descriptionTextBox.Text, true );
			if( workflowStepComboBox.SelectedValue != null ) _item.WorkflowStepId = ( int )workflowStepComboBox.SelectedValue;
			SaveItem( _item );
			int oldId = _item.ItemId;
			OnTimeItems items = OnTimeItems.GetOnTimeItems( _itemType );
			if( oldId == 0 ) items.AddItem( _item );
			else items.UpdateItem( _item, AuditSources.Manual, SendWorkflowNotifications );
			ItemUpdatedEventArgs ea = new ItemUpdatedEventArgs( _itemType, oldId, _item.ItemId );
			OnItemUpdated( this, ea );
			if( ItemChanged != null ) ItemChanged( this, ea );
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The Custom fields tab, when the kind has custom fields: a control for each, named by the
		/// field (Custom_[FieldId]), by its type: a text box for text and numbers, a date picker
		/// that can be left blank, the pick list's values, a check box for yes/no.
		/// </summary>
		private void AddCustomFieldsPage()
		{
			DataRow[] fields = new CustomFields().GetAllDataSet().Tables[0].Select( "TableFieldName IS NOT NULL AND RecordType = " + ( int )Conversion.ToFieldRecordType( _itemType ), "DisplayOrder" );
			if( fields.Length == 0 ) return;
			TabPage page = new TabPage( "Custom fields" ) { Name = "customFieldsTabPage", AutoScroll = true };
			int top = 8;
			foreach( DataRow field in fields )
			{
				Control control;
				switch( ( CustomFieldTypes )( int )field["FieldType"] )
				{
					case CustomFieldTypes.Date:
						bool withTime = field["Format"].ToString() == "{0:g}";
						control = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = withTime ? DateTimePickerFormat.Custom : DateTimePickerFormat.Short,
							CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern };
						break;
					case CustomFieldTypes.PickList:
						ComboBox values = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
						values.Items.Add( string.Empty );
						foreach( DataRow value in new PickListValues().GetByPickListId( ( int )field["PickListId"] ).Tables[0].Rows ) values.Items.Add( value["Value"].ToString() );
						control = values;
						break;
					case CustomFieldTypes.Boolean:
					case CustomFieldTypes.YesNo:
						control = new CheckBox();
						break;
					default:
						int size = ( int )field["StringSize"];
						control = new TextBox { MaxLength = ( int )field["FieldType"] == ( int )CustomFieldTypes.SingleLineText && size > 0 ? size : 32767 };
						break;
				}
				control.Name = ( string )field["TableFieldName"];
				control.Tag = field;
				control.SetBounds( 110, top, control is CheckBox ? 20 : 300, control.Height );
				page.Controls.Add( new Label { Text = field["FieldLabel"].ToString(), Left = 5, Top = top + 3, Width = 100 } );
				page.Controls.Add( control );
				top += 30;
			}
			detailsTabControl.TabPages.Add( page );
		}

		private IEnumerable<Control> CustomFieldControls()
		{
			foreach( TabPage page in detailsTabControl.TabPages )
			{
				foreach( Control control in page.Controls )
				{
					if( control.Tag is DataRow ) yield return control;
				}
			}
		}

		/// <summary>
		/// Shows the item's custom field values (stored as text; dates as yyyy-MM-dd HH:mm:ss).
		/// </summary>
		private void LoadCustomFields()
		{
			foreach( Control control in CustomFieldControls() )
			{
				string value = _item.GetValueByTableFieldName( control.Name ).ToString();
				DateTime date;
				if( control is DateTimePicker && DateTime.TryParse( value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date ) ) ( ( DateTimePicker )control ).Value = date;
				if( control is DateTimePicker ) ( ( DateTimePicker )control ).Checked = value.Length > 0;
				else if( control is CheckBox ) ( ( CheckBox )control ).Checked = value == bool.TrueString;
				else if( control is ComboBox )
				{
					ComboBox values = ( ComboBox )control;
					values.SelectedIndex = values.Items.IndexOf( value ) >= 0 ? values.Items.IndexOf( value ) : values.Items.Add( value );
				}
				else control.Text = value;
			}
		}

		/// <summary>
		/// Puts the custom field values on the item; false (with a message) when a number field holds
		/// no number.
		/// </summary>
		private bool SaveCustomFields()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach( Control control in CustomFieldControls() )
			{
				double number;
				DataRow field = ( DataRow )control.Tag;
				if( ( int )field["FieldType"] == ( int )CustomFieldTypes.Currency && control.Text.Trim().Length > 0 && !double.TryParse( control.Text, out number ) )
				{
					System.Resources.ResourceManager rm = Telrino.Common.Utilities.Utils.GetResourceManager();
					MessageBox.Show( this, rm.GetString( "multiEdit_DataTypeError_Message" ), rm.GetString( "multiEdit_DataTypeError_Header" ) );
					detailsTabControl.SelectedTab = ( TabPage )control.Parent;
					control.Focus();
					return false;
				}
				DateTimePicker picker = control as DateTimePicker;
				if( picker != null ) values[control.Name] = !picker.Checked ? ( object )string.Empty : picker.Format == DateTimePickerFormat.Short ? picker.Value.Date : picker.Value;
				else if( control is CheckBox ) values[control.Name] = ( ( CheckBox )control ).Checked;
				else if( ( int )field["FieldType"] == ( int )CustomFieldTypes.Currency && control.Text.Trim().Length > 0 ) values[control.Name] = double.Parse( control.Text );
				else values[control.Name] = control.Text.Trim();
			}
			foreach( KeyValuePair<string, object> value in values ) _item.SetValueByTableFieldName( value.Key, value.Value );
			return true;
		}

		/// <summary>
		/// A list with a blank entry (id 0) first when blank is allowed.
		/// </summary>
		private static void Fill( ComboBox comboBox, DataSet ds, string idColumn, bool blank )
		{
			DataTable table = ds.Tables[0];
			if( blank )
			{
				DataRow row = table.NewRow();
				row[idColumn] = 0;
				row["Name"] = string.Empty;
				table.Rows.InsertAt( row, 0 );
			}
			comboBox.DataSource = table;
			comboBox.DisplayMember = "Name";
			comboBox.ValueMember = idColumn;
		}

		protected static void OnItemUpdated( object sender, ItemUpdatedEventArgs ea )
		{
			EventHandler<ItemUpdatedEventArgs> handler = ItemUpdated;
			if( handler != null )
			{
				handler( sender, ea );
			}
		}

		protected static void OnItemVoteUpdated( object sender, VoteUpdatedEventArgs ea )
		{
			if( ItemVoteUpdated != null ) ItemVoteUpdated( sender, ea );
		}
	}
}
