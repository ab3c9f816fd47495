/*
 * Logs work on an item or edits a logged entry. The constructor lays out the controls and binds
 * the user, unit and type lists to tables. OnLoad then selects the entry's values. Save copies the
 * controls onto the WorkLog and runs an INSERT or UPDATE on WorkLogs, chosen by WorkLogId. The
 * percent and remaining-estimate choices are not stored here; the caller reads them from the
 * public properties after the dialog closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Logs work on an item, or edits a logged entry (table WorkLogs): who, when, how long, in which
	/// unit, what was done; it can also set the item's new percent complete and remaining estimate.
	/// </summary>
	public class AddEditWorkLogForm : Form
	{
		private readonly ComboBox _userComboBox = new ComboBox { Name = "userComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 90, Top = 10, Width = 200 };
		private readonly DateTimePicker _datePicker = new DateTimePicker { Name = "datePicker", Format = DateTimePickerFormat.Short, Left = 90, Top = 40, Width = 200 };
		/// <summary>
		/// Accepts 0 to 100000 with two decimals; a value outside that range cannot be set.
		/// </summary>
		private readonly NumericUpDown _durationUpDown = new NumericUpDown { Name = "durationUpDown", DecimalPlaces = 2, Maximum = 100000, Left = 90, Top = 70, Width = 80 };
		private readonly ComboBox _unitComboBox = new ComboBox { Name = "unitComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 180, Top = 70, Width = 110 };
		private readonly ComboBox _typeComboBox = new ComboBox { Name = "typeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 90, Top = 100, Width = 200 };
		private readonly TextBox _descriptionTextBox = new TextBox { Name = "descriptionTextBox", Left = 90, Top = 130, Width = 300 };
		private readonly CheckBox _percentCheckBox = new CheckBox { Name = "percentCheckBox", Text = "% complete", Left = 10, Top = 160, Width = 100 };
		/// <summary>
		/// Accepts 0 to 100 in whole numbers, so the value always fits in a byte.
		/// </summary>
		private readonly NumericUpDown _percentUpDown = new NumericUpDown { Name = "percentUpDown", Maximum = 100, Left = 110, Top = 160, Width = 60 };
		private readonly CheckBox _remainingCheckBox = new CheckBox { Name = "remainingCheckBox", Text = "Remaining", Left = 10, Top = 190, Width = 100 };
		private readonly NumericUpDown _remainingUpDown = new NumericUpDown { Name = "remainingUpDown", DecimalPlaces = 2, Maximum = 100000, Left = 110, Top = 190, Width = 60 };
		private readonly Button _okButton = new Button { Name = "okButton", Text = "OK", Left = 230, Top = 220 };
		private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 315, Top = 220 };
		private readonly WorkLog _workLog;

		public AddEditWorkLogForm( WorkLog workLog, int projectId )
		{
			_workLog = workLog;
			Text = "Work log";
			ClientSize = new System.Drawing.Size( 400, 250 );
			int top = 13;
			// Labels start at 13 and are spaced 30 apart (13, 43, 73, 103, 133), 3 below each
			// matching control in the column at left 90.
			foreach( string label in new[] { "User", "Date", "Work", "Type", "Description" } )
			{
				Controls.Add( new Label { Text = label, Left = 10, Top = top, Width = 75 } );
				top += 30;
			}
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Controls.AddRange( new Control[] { _userComboBox, _datePicker, _durationUpDown, _unitComboBox, _typeComboBox, _descriptionTextBox, _percentCheckBox, _percentUpDown, _remainingCheckBox, _remainingUpDown, _okButton, _cancelButton } );
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
			_userComboBox.DataSource = new Users().GetUserNames().Tables[0];
			_userComboBox.DisplayMember = "Name";
			_userComboBox.ValueMember = "UserId";
			_unitComboBox.DataSource = new TimeUnitTypes().GetAllDataSet().Tables[0];
			_unitComboBox.DisplayMember = "Name";
			_unitComboBox.ValueMember = "TimeUnitTypeId";
			_typeComboBox.DataSource = new WorkLogTypes().GetAllDataSet().Tables[0];
			_typeComboBox.DisplayMember = "Name";
			_typeComboBox.ValueMember = "WorkLogTypeId";
			// Save runs on an OK click, and through AcceptButton on Enter as well.
			_okButton.Click += delegate { Save(); };
		}

		/// <summary>
		/// The entry's values are shown once the lists are bound (a new entry: its user and date).
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			_userComboBox.SelectedValue = _workLog.UserId;
			// A date not after the picker's MinDate, such as an unset one, is replaced by now,
			// because a Value below MinDate cannot be set.
			_datePicker.Value = _workLog.WorkDateTime > _datePicker.MinDate ? _workLog.WorkDateTime : DateTime.Now;
			// A new entry stops here, so duration, unit, type and description keep their control
			// defaults.
			if( _workLog.WorkLogId == 0 ) return;
			// The stored duration must lie within the control's 0 to 100000 range to be shown.
			_durationUpDown.Value = ( decimal )_workLog.WorkDuration;
			_unitComboBox.SelectedValue = _workLog.WorkDurationUnitTypeId;
			_typeComboBox.SelectedValue = _workLog.WorkLogTypeId;
			_descriptionTextBox.Text = _workLog.Description;
		}

		public bool UpdatePercentComplete { get { return _percentCheckBox.Checked; } }
		public byte? NewPercentComplete { get { return _percentCheckBox.Checked ? ( byte? )_percentUpDown.Value : null; } }
		public bool UpdateNewRemainingEstimate { get { return _remainingCheckBox.Checked; } }
		/// <summary>
		/// The remaining estimate uses the unit chosen for the logged work. For example, 2.5 in
		/// unit 3 gives Duration(2.5, 3); an unticked box gives Duration.Empty.
		/// </summary>
		public Duration NewRemainingEstimate { get { return _remainingCheckBox.Checked ? new Duration( ( float )_remainingUpDown.Value, UnitId ) : Duration.Empty; } }

		/// <summary>
		/// No selection, as with an empty unit table, gives unit 0.
		/// </summary>
		private int UnitId { get { return _unitComboBox.SelectedValue == null ? 0 : Convert.ToInt32( _unitComboBox.SelectedValue ); } }

		private void Save()
		{
			// Keeps the entry's previous user when no user is selected.
			_workLog.UserId = _userComboBox.SelectedValue == null ? _workLog.UserId : Convert.ToInt32( _userComboBox.SelectedValue );
			_workLog.WorkDateTime = _datePicker.Value;
			_workLog.WorkDuration = ( float )_durationUpDown.Value;
			_workLog.WorkDurationUnitTypeId = UnitId;
			_workLog.Description = _descriptionTextBox.Text;
			_workLog.WorkLogTypeId = _typeComboBox.SelectedValue == null ? 0 : Convert.ToInt32( _typeComboBox.SelectedValue );
			// The UPDATE leaves ItemType and ItemId unchanged, so an edited entry stays on its
			// item.
			string sql = _workLog.WorkLogId == 0
				? "INSERT INTO WorkLogs (ItemType, ItemId, UserId, WorkDateTime, WorkDuration, WorkDurationUnitTypeId, WorkLogTypeId, Description) VALUES (@type, @item, @user, @date, @duration, @unit, @workLogType, @description)"
				: "UPDATE WorkLogs SET UserId = @user, WorkDateTime = @date, WorkDuration = @duration, WorkDurationUnitTypeId = @unit, WorkLogTypeId = @workLogType, Description = @description WHERE WorkLogId = @id";
			// All nine parameters are passed to both statements; the INSERT does not use @id, and
			// the UPDATE does not use @type or @item.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, sql,
				new MySqlParameter( "@type", ( int )_workLog.ItemType ), new MySqlParameter( "@item", _workLog.ItemId ), new MySqlParameter( "@user", _workLog.UserId ), new MySqlParameter( "@date", _workLog.WorkDateTime ),
				new MySqlParameter( "@duration", _workLog.WorkDuration ), new MySqlParameter( "@unit", _workLog.WorkDurationUnitTypeId ), new MySqlParameter( "@workLogType", _workLog.WorkLogTypeId ), new MySqlParameter( "@description", _workLog.Description ),
				new MySqlParameter( "@id", _workLog.WorkLogId ) );
			// DialogResult is set only after the write, so if ExecuteNonQuery throws, the dialog
			// stays open.
			DialogResult = DialogResult.OK;
		}
	}
}
