/*
 * Reads every user or customer row once on load, then refilters the list in memory on each
 * keystroke; OK is enabled only while exactly one row is selected, and SelectedId returns that
 * row's id or 0.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Picks one person or customer: the list shows the names holding the text typed, and OK
	/// gives the id of the one selected. With SearchOnlyCustomers it lists the customers, else the
	/// users; UserType names the kind of person looked for.
	/// </summary>
	public sealed class SearchUsersForm : BaseForm
	{
		private TextBox searchTextBox;
		private ListView resultsListView;
		private Button okButton;

		/// <summary>
		/// All rows read in OnLoad; FillResults filters these without another query.
		/// </summary>
		private DataTable _rows;

		public SearchUsersForm()
		{
			InitializeComponent();
		}

		public UserTypes UserType { get; set; }

		public bool SearchOnlyCustomers { get; set; }

		public int SelectedId
		{
			get { return resultsListView.SelectedItems.Count == 1 ? (int)resultsListView.SelectedItems[0].Tag : 0; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_rows = SearchOnlyCustomers ? new Customers().GetAllDataSet().Tables[0] : new Users().GetAllDataSet().Tables[0];
			FillResults(this, EventArgs.Empty);
		}

		private void FillResults(object sender, EventArgs e)
		{
			resultsListView.Items.Clear();
			foreach(DataRow row in _rows.Rows)
			{
				string name = SearchOnlyCustomers ? row["CompanyName"].ToString() : row["FirstName"] + " " + row["LastName"];
				// Case-insensitive match on the trimmed text; empty text matches every name.
				if(name.IndexOf(searchTextBox.Text.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					resultsListView.Items.Add(new ListViewItem(name) { Tag = row[SearchOnlyCustomers ? "CustomerId" : "UserId"] });
				}
			}
			// Clearing the list drops the selection, so the button state is recomputed.
			RefreshOkButton(this, EventArgs.Empty);
		}

		private void RefreshOkButton(object sender, EventArgs e)
		{
			okButton.Enabled = resultsListView.SelectedItems.Count == 1;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// A double-click accepts only when OK is enabled, that is, with one row selected.
		/// </summary>
		private void InitializeComponent()
		{
			searchTextBox = AddEditCustomerForm.AddField(this, "searchTextBox", "res_customersControl_SearchValueLabel", 12);
			searchTextBox.TextChanged += FillResults;
			resultsListView = new ListView();
			resultsListView.Name = "resultsListView";
			resultsListView.View = System.Windows.Forms.View.List;
			resultsListView.MultiSelect = false;
			resultsListView.HideSelection = false;
			resultsListView.SetBounds(12, 38, 360, 200);
			resultsListView.SelectedIndexChanged += RefreshOkButton;
			resultsListView.DoubleClick += (sender, e) => { if(okButton.Enabled) okButton.PerformClick(); };
			Controls.Add(resultsListView);
			okButton = AddEditCustomerForm.AddButtons(this, 248, okButton_Click);
			Text = "res_search";
		}
	}
}
