/*
 * Defect variant of BaseAddEditItemForm. It adds a severity drop-down and a Notes tab, and uses
 * the base's LoadItem and SaveItem hooks to move those two fields between the controls and the
 * OnTimeItem by table field name.
 */
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds or edits a defect: the item fields, its severity and its notes.
	/// </summary>
	public class AddEditDefectForm : BaseAddEditItemForm
	{
		private readonly ComboBox severityComboBox = new ComboBox { Name = "severityComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Left = 380, Top = 70, Width = 90 };
		private readonly TextBox notesTextBox = new TextBox { Name = "notesTextBox", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

		public AddEditDefectForm() : base( ItemTypes.Defect )
		{
			Controls.Add( new Label { Text = "Severity", Left = 320, Top = 73, Width = 55 } );
			Controls.Add( severityComboBox );
			DataTable severities = new SeverityTypes().GetAllDataSet().Tables[0];
			// A blank row with id 0 goes first so a defect can have no severity; LoadItem and
			// SaveItem both map that "none" to 0.
			severities.Rows.InsertAt( severities.NewRow(), 0 );
			severities.Rows[0]["SeverityTypeId"] = 0;
			severities.Rows[0]["Name"] = string.Empty;
			severityComboBox.DataSource = severities;
			severityComboBox.DisplayMember = "Name";
			severityComboBox.ValueMember = "SeverityTypeId";
			TabPage notesPage = new TabPage( "Notes" );
			notesPage.Controls.Add( notesTextBox );
			detailsTabControl.TabPages.Add( notesPage );
		}

		protected override void LoadItem( OnTimeItem item )
		{
			object severity = item.GetValueByTableFieldName( "SeverityTypeId" );
			// A null or DBNull severity is not an int, so it selects the blank row.
			severityComboBox.SelectedValue = severity is int ? ( int )severity : 0;
			notesTextBox.Text = item.GetValueByTableFieldName( "Notes" ).ToString();
		}

		protected override void SaveItem( OnTimeItem item )
		{
			item.SetValueByTableFieldName( "SeverityTypeId", severityComboBox.SelectedValue == null ? 0 : ( int )severityComboBox.SelectedValue );
			item.SetValueByTableFieldName( "Notes", DataTools.SaveWinBody( notesTextBox.Text, true ) );
		}
	}
}
