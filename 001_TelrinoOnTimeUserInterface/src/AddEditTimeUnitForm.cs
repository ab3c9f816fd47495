/*
 * Edits or creates a time unit. OnLoad fills the fields from the stored unit when the id is not 0.
 * On Save the name and factor are checked first. The unit is then read again, or created at the
 * next display order, and added or updated. A newly added unit's id is kept in _timeUnitTypeId for
 * the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds a time unit (id 0) or edits one: its name, abbreviation and the number of minutes
	/// one unit is. The unit is saved on Save.
	/// </summary>
	public sealed class AddEditTimeUnitForm : BaseForm
	{
		private Label nameLabel;
		private Label abbreviationLabel;
		private Label conversionFactorLabel;
		private TextBox nameTextBox;
		private TextBox abbreviationTextBox;
		private TextBox conversionFactorTextBox;
		private Button saveButton;
		private Button cancelButton;

		private readonly TimeUnitTypes _timeUnitTypes = new TimeUnitTypes();
		/// <summary>
		/// Starts at 0 for a new unit and becomes the id returned by AddTimeUnitType once it is
		/// added.
		/// </summary>
		private int _timeUnitTypeId;

		public AddEditTimeUnitForm(int timeUnitTypeId)
		{
			InitializeComponent();
			_timeUnitTypeId = timeUnitTypeId;
		}

		/// <summary>
		/// The unit edited; once a new unit is saved, its id.
		/// </summary>
		public int TimeUnitTypeId
		{
			get { return _timeUnitTypeId; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// An id of 0 skips the lookup, and an id that is not found leaves the fields blank.
			TimeUnitType timeUnitType = _timeUnitTypeId == 0 ? null : _timeUnitTypes.GetByTimeUnitTypeId(_timeUnitTypeId);
			if(timeUnitType != null)
			{
				nameTextBox.Text = timeUnitType.Name;
				abbreviationTextBox.Text = timeUnitType.Abbreviation;
				conversionFactorTextBox.Text = timeUnitType.ConversionFactor.ToString();
			}
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			double conversionFactor;
			if(nameTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, _rm.GetString("addEditTimeUnit_Error_NameRequired"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}
			// The text is parsed in the current culture. Text that is not a number, 0 and
			// negatives are all rejected: "0" fails, "60" is accepted.
			if(!double.TryParse(conversionFactorTextBox.Text, out conversionFactor) || conversionFactor <= 0)
			{
				MessageBox.Show(this, _rm.GetString("addEditTimeUnit_Error_ConversionFactor"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}

			// The unit is fetched again rather than kept from OnLoad. If it no longer exists, a
			// new one is created at the next display order.
			TimeUnitType timeUnitType = _timeUnitTypeId == 0 ? null : _timeUnitTypes.GetByTimeUnitTypeId(_timeUnitTypeId);
			if(timeUnitType == null)
			{
				timeUnitType = new TimeUnitType();
				timeUnitType.DisplayOrder = _timeUnitTypes.GetNextDisplayOrder();
			}
			// The name is stored untrimmed; the trim above is used only for the empty check.
			timeUnitType.Name = nameTextBox.Text;
			timeUnitType.Abbreviation = abbreviationTextBox.Text;
			timeUnitType.ConversionFactor = conversionFactor;
			if(timeUnitType.TimeUnitTypeId == 0)
				_timeUnitTypeId = _timeUnitTypes.AddTimeUnitType(timeUnitType);
			else
				_timeUnitTypes.UpdateTimeUnitType(timeUnitType);
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.abbreviationLabel = new Label();
			this.conversionFactorLabel = new Label();
			this.nameTextBox = new TextBox();
			this.abbreviationTextBox = new TextBox();
			this.conversionFactorTextBox = new TextBox();
			this.saveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.SetBounds(8, 11, 110, 18);
			this.nameLabel.Text = "res_nameColumnName";
			this.nameTextBox.SetBounds(124, 8, 180, 20);
			this.nameTextBox.Name = "nameTextBox";
			this.abbreviationLabel.SetBounds(8, 37, 110, 18);
			this.abbreviationLabel.Text = "res_abbreviationColumnName";
			this.abbreviationTextBox.SetBounds(124, 34, 80, 20);
			this.abbreviationTextBox.Name = "abbreviationTextBox";
			this.conversionFactorLabel.SetBounds(8, 63, 110, 18);
			this.conversionFactorLabel.Text = "res_data_TimeUnitTypes_Minutes";
			this.conversionFactorTextBox.SetBounds(124, 60, 80, 20);
			this.conversionFactorTextBox.Name = "conversionFactorTextBox";
			this.saveButton.SetBounds(148, 94, 75, 23);
			this.saveButton.Name = "saveButton";
			this.saveButton.Text = "res_saveButton";
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			this.cancelButton.SetBounds(229, 94, 75, 23);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "res_cancelButton";
			this.AcceptButton = this.saveButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(312, 125);
			this.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.abbreviationLabel, this.abbreviationTextBox, this.conversionFactorLabel, this.conversionFactorTextBox, this.saveButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditTimeUnitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_addEditTimeUnit_Title";
			this.ResumeLayout(false);
		}
	}
}
