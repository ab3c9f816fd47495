/*
 * Adds a Notes tab to the shared item dialog for tasks, loads the task's notes into it and writes
 * them back through DataTools.SaveWinBody.
 */
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Adds or edits a task: the item fields and its notes.
	/// </summary>
	public class AddEditTaskForm : BaseAddEditItemForm
	{
		private readonly TextBox notesTextBox = new TextBox { Name = "notesTextBox", Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

		public AddEditTaskForm() : base( ItemTypes.Task )
		{
			TabPage notesPage = new TabPage( "Notes" );
			notesPage.Controls.Add( notesTextBox );
			detailsTabControl.TabPages.Add( notesPage );
		}

		protected override void LoadItem( OnTimeItem item )
		{
			// The cast holds because the base class was built with ItemTypes.Task.
			notesTextBox.Text = ( ( Task )item ).Notes;
		}

		protected override void SaveItem( OnTimeItem item )
		{
			( ( Task )item ).Notes = DataTools.SaveWinBody( notesTextBox.Text, true );
		}
	}
}
