/*
 * Edits the global list of term replacements in a two-column grid: OnLoad copies each
 * TermReplacement into a row, and OK rebuilds the list from the rows, saves the settings and
 * closes. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The system's words replaced in the texts of the program for this database (e.g. "Project"
	/// by "Product"), as the item type names are; OK saves them in the global settings, and the
	/// screens opened afterwards show them.
	/// </summary>
	public sealed class ManageSystemResourcesForm : BaseForm
	{
		private DataGridView termsDataGridView;
		private Button okButton;
		private Button cancelButton;

		public ManageSystemResourcesForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			termsDataGridView.Columns[0].HeaderText = _rm.GetString("MSRF_Term");
			termsDataGridView.Columns[1].HeaderText = _rm.GetString("MSRF_Replacement");
			foreach(TermReplacement term in _gs.TermReplacements)
				termsDataGridView.Rows.Add(term.Term, term.Replacement);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// Commits a cell that is still being typed in, so its value is read below.
			termsDataGridView.EndEdit();
			_gs.TermReplacements.Clear();
			foreach(DataGridViewRow row in termsDataGridView.Rows)
			{
				// Convert.ToString turns an empty (null) cell into an empty string, so Trim never
				// sees null. The new row and rows with a blank term are skipped.
				string term = Convert.ToString(row.Cells[0].Value).Trim();
				if(!row.IsNewRow && term.Length > 0)
					_gs.TermReplacements.Add(new TermReplacement { Term = term, Replacement = Convert.ToString(row.Cells[1].Value).Trim() });
			}
			_gs.Save();
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			termsDataGridView = new DataGridView { Name = "termsDataGridView", Location = new Point(12, 12), Size = new Size(460, 300), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, RowHeadersVisible = false };
			termsDataGridView.Columns.Add("termColumn", "");
			termsDataGridView.Columns.Add("replacementColumn", "");
			okButton = new Button { Name = "okButton", Text = "res_ok_Button", Location = new Point(316, 322), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			okButton.Click += okButton_Click;
			cancelButton = new Button { Name = "cancelButton", Text = "res_cancel_Button", DialogResult = DialogResult.Cancel, Location = new Point(397, 322), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			CancelButton = cancelButton;
			ClientSize = new Size(484, 357);
			Controls.Add(termsDataGridView);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_MSRF_Title";
			ResumeLayout(false);
		}
	}
}
