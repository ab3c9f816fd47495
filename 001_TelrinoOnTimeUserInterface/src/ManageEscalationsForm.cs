/*
 * Shows the escalations in one list box and the levels of the selected escalation in another.
 * Items are Entry objects that carry an id and show their name. RefreshEscalations reloads the
 * escalations and then calls RefreshLevels, which also sets the skipping check box and enables the
 * buttons. The _refreshing flag is held while RefreshLevels rewrites the check box and the levels
 * list, so that programmatic changes are not saved as user edits. Each change goes to the data
 * layer first, and the lists are then rebuilt with the affected id reselected.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The incident escalations: added, renamed and deleted, whether levels may be skipped, and
	/// the levels of the selected one, added, deleted and put in order.
	/// </summary>
	public sealed class ManageEscalationsForm : BaseForm
	{
		private ListBox escalationsListBox;
		private Button addEscalationButton;
		private Button renameEscalationButton;
		private Button deleteEscalationButton;
		private CheckBox allowSkippingCheckBox;
		private ListBox levelsListBox;
		private Button addLevelButton;
		private Button deleteLevelButton;
		private Button levelUpButton;
		private Button levelDownButton;
		private Button closeButton;
		/// <summary>
		/// Set only inside RefreshLevels, and read by the check box handler and the escalations
		/// list handler.
		/// </summary>
		private bool _refreshing;

		public ManageEscalationsForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RefreshEscalations(0);
		}

		/// <summary>
		/// The list box displays what ToString returns, which is the name.
		/// </summary>
		private sealed class Entry
		{
			public int Id;
			public string Name;

			public override string ToString()
			{
				return Name;
			}
		}

		private static int SelectedId(ListBox list)
		{
			// Gives 0 when nothing is selected.
			return list.SelectedItem == null ? 0 : ((Entry)list.SelectedItem).Id;
		}

		private static void Fill(ListBox list, DataSet ds, string idColumn, int selectedId)
		{
			list.Items.Clear();
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				int index = list.Items.Add(new Entry { Id = (int)row[idColumn], Name = (string)row["Name"] });
				if((int)row[idColumn] == selectedId)
					list.SelectedIndex = index;
			}
		}

		private void RefreshEscalations(int selectedId)
		{
			using(DataSet ds = new Escalations().GetAllDataSet())
				Fill(escalationsListBox, ds, "EscalationId", selectedId);
			// Called even when no escalation was selected, so the levels and the buttons are
			// cleared in that case.
			RefreshLevels(0);
		}

		private void RefreshLevels(int selectedId)
		{
			// Raised before the check box changes, so that its CheckedChanged handler does not
			// save the reloaded value.
			_refreshing = true;
			Escalation escalation = new Escalations().GetByEscalationIdWithLevels(SelectedId(escalationsListBox));
			// A null escalation, which the code expects when none is selected, leaves the box
			// cleared and the escalation buttons off.
			allowSkippingCheckBox.Checked = escalation != null && escalation.AllowSkipping;
			using(DataSet ds = new EscalationLevels().GetByEscalationId(escalation == null ? 0 : escalation.EscalationId))
				Fill(levelsListBox, ds, "EscalationLevelId", selectedId);
			renameEscalationButton.Enabled = deleteEscalationButton.Enabled = allowSkippingCheckBox.Enabled = addLevelButton.Enabled = escalation != null;
			// The level buttons need a selected level. After a refresh with 0, that happens only
			// if a level has id 0.
			deleteLevelButton.Enabled = levelUpButton.Enabled = levelDownButton.Enabled = levelsListBox.SelectedItem != null;
			_refreshing = false;
		}

		private string AskName(string defaultValue)
		{
			string name;
			// Cancel, or a name that is blank after trimming, gives null, and callers then do
			// nothing.
			if(UIUtils.InputBox(Text, null, _rm.GetString("nameColumnName"), defaultValue, out name) != DialogResult.OK || name.Trim().Length == 0)
				return null;
			return name.Trim();
		}

		private void addEscalationButton_Click(object sender, EventArgs e)
		{
			string name = AskName(string.Empty);
			if(name != null)
				RefreshEscalations(new Escalations().Save(new Escalation { Name = name }));
		}

		private void renameEscalationButton_Click(object sender, EventArgs e)
		{
			Escalation escalation = new Escalations().GetByEscalationIdWithLevels(SelectedId(escalationsListBox));
			string name = AskName(escalation.Name);
			if(name == null)
				return;
			escalation.Name = name;
			RefreshEscalations(new Escalations().Save(escalation));
		}

		private void deleteEscalationButton_Click(object sender, EventArgs e)
		{
			if(MessageBox.Show(this, _rm.GetString("manageEscalations_DeleteConfirm"), _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			new Escalations().Delete(SelectedId(escalationsListBox));
			RefreshEscalations(0);
		}

		private void allowSkippingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if(_refreshing)
				return;
			Escalation escalation = new Escalations().GetByEscalationIdWithLevels(SelectedId(escalationsListBox));
			escalation.AllowSkipping = allowSkippingCheckBox.Checked;
			// Saved at once. The lists need no refresh because no name has changed.
			new Escalations().Save(escalation);
		}

		private void addLevelButton_Click(object sender, EventArgs e)
		{
			string name = AskName(string.Empty);
			if(name != null)
				RefreshLevels(new EscalationLevels().Add(SelectedId(escalationsListBox), name));
		}

		private void deleteLevelButton_Click(object sender, EventArgs e)
		{
			new EscalationLevels().Delete(SelectedId(levelsListBox));
			RefreshLevels(0);
		}

		/// <summary>
		/// A step of -1 moves the level up and +1 moves it down. Reselecting the same id keeps the
		/// moved level selected in its new place.
		/// </summary>
		private void MoveLevel(int step)
		{
			int id = SelectedId(levelsListBox);
			new EscalationLevels().Move(id, step);
			RefreshLevels(id);
		}

		private Button AddButton(Control parent, string name, string text, int x, int y, EventHandler click)
		{
			Button button = new Button { Name = name, Text = text, Location = new Point(x, y), Size = new Size(100, 23) };
			button.Click += click;
			parent.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// The escalations list reloads the levels only outside a refresh, while the levels list
		/// just updates its buttons. Close doubles as the CancelButton, so Esc closes the form.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			escalationsListBox = new ListBox { Name = "escalationsListBox", Location = new Point(12, 12), Size = new Size(200, 250) };
			escalationsListBox.SelectedIndexChanged += delegate { if(!_refreshing) RefreshLevels(0); };
			addEscalationButton = AddButton(this, "addEscalationButton", "res_manageEscalations_Add", 12, 270, addEscalationButton_Click);
			renameEscalationButton = AddButton(this, "renameEscalationButton", "res_manageEscalations_Rename", 112, 270, renameEscalationButton_Click);
			deleteEscalationButton = AddButton(this, "deleteEscalationButton", "res_delete", 12, 296, deleteEscalationButton_Click);
			allowSkippingCheckBox = new CheckBox { Name = "allowSkippingCheckBox", Text = "res_manageEscalations_AllowSkipping", Location = new Point(230, 12), AutoSize = true };
			allowSkippingCheckBox.CheckedChanged += allowSkippingCheckBox_CheckedChanged;
			levelsListBox = new ListBox { Name = "levelsListBox", Location = new Point(230, 38), Size = new Size(200, 224) };
			levelsListBox.SelectedIndexChanged += delegate { deleteLevelButton.Enabled = levelUpButton.Enabled = levelDownButton.Enabled = levelsListBox.SelectedItem != null; };
			addLevelButton = AddButton(this, "addLevelButton", "res_manageEscalations_AddLevel", 230, 270, addLevelButton_Click);
			deleteLevelButton = AddButton(this, "deleteLevelButton", "res_delete", 330, 270, deleteLevelButton_Click);
			levelUpButton = AddButton(this, "levelUpButton", "res_moveup", 440, 38, delegate { MoveLevel(-1); });
			levelDownButton = AddButton(this, "levelDownButton", "res_movedown", 440, 64, delegate { MoveLevel(1); });
			closeButton = AddButton(this, "closeButton", "res_close_Button", 440, 296, delegate { Close(); });
			CancelButton = closeButton;
			ClientSize = new Size(552, 331);
			Controls.Add(escalationsListBox);
			Controls.Add(allowSkippingCheckBox);
			Controls.Add(levelsListBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_manageEscalations_Title";
			ResumeLayout(false);
		}
	}
}
