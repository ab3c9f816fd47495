/*
 * Incident variant of BaseAddEditItemForm. It adds an incident-number box beside the base fields
 * and a Notes tab, and copies both by table field name in the LoadItem and SaveItem hooks.
 */
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds or edits an incident: the item fields, the number it is known by (its id when left
	/// blank) and its notes.
	/// </summary>
	public class AddEditIncidentForm : BaseAddEditItemForm
	{
		private readonly TextBox incidentNumberTextBox = new TextBox { Name = "incidentNumberTextBox", Left = 380, Top = 70, Width = 90 };
		private readonly TextBox notesTextBox = new TextBox { Name = "notesTextBox", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

		public AddEditIncidentForm() : base( ItemTypes.Incident )
		{
			Controls.Add( new Label { Text = "Number", Left = 320, Top = 73, Width = 55 } );
			Controls.Add( incidentNumberTextBox );
			TabPage notesPage = new TabPage( "Notes" );
			notesPage.Controls.Add( notesTextBox );
			detailsTabControl.TabPages.Add( notesPage );
		}

		protected override void LoadItem( OnTimeItem item )
		{
			incidentNumberTextBox.Text = item.GetValueByTableFieldName( "IncidentNumber" ).ToString();
			notesTextBox.Text = item.GetValueByTableFieldName( "Notes" ).ToString();
		}

		protected override void SaveItem( OnTimeItem item )
		{
			// The number is stored trimmed, so a blank or all-space box stores an empty string.
			item.SetValueByTableFieldName( "IncidentNumber", incidentNumberTextBox.Text.Trim() );
			item.SetValueByTableFieldName( "Notes", DataTools.SaveWinBody( notesTextBox.Text, true ) );
		}
	}
}
