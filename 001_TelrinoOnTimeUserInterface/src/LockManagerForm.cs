/*
 * Lists every lock returned by LockManager.GetAllLocks, one row per lock, with its type, item,
 * user, session and expiry. The selected rows are released through LockManager.ReleaseLock. The
 * list is rebuilt from the data layer on load, on Refresh and after each release. Each row carries
 * its LockId in Tag for the release step.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The locks sessions hold (table Locks): what is locked, by whom and until when; the selected
	/// ones are released, e.g. those a program that ended without closing left.
	/// </summary>
	public sealed class LockManagerForm : BaseForm
	{
		private ListView locksListView;
		private Button releaseButton;
		private Button refreshButton;
		private Button closeButton;

		public LockManagerForm()
		{
			InitializeComponent();
		}

		public User CurrentUser { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			RefreshLocks();
		}

		private void RefreshLocks()
		{
			locksListView.Items.Clear();
			using(DataSet ds = new LockManager().GetAllLocks())
			{
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					// LockType is read as an int and shown as its localized LockTypes name. The
					// other values appear as their string forms, in the same order as the column
					// headers.
					ListViewItem item = new ListViewItem(new[] { Utils.GetEnumResourceString(_rm, (LockTypes)(int)row["LockType"]), row["ItemId"].ToString(), row["UserName"].ToString(), row["SessionId"].ToString(), row["Expires"].ToString() });
					item.Tag = (int)row["LockId"];
					locksListView.Items.Add(item);
				}
			}
			// Rebuilding drops the selection, so Release stays disabled until SelectedIndexChanged
			// sees new rows selected.
			releaseButton.Enabled = false;
		}

		private void releaseButton_Click(object sender, EventArgs e)
		{
			LockManager lockManager = new LockManager();
			// Every selected lock is released in turn, and the list is reloaded only once, after
			// all of them.
			foreach(ListViewItem item in locksListView.SelectedItems)
				lockManager.ReleaseLock((int)item.Tag);
			RefreshLocks();
		}

		private void InitializeComponent()
		{
			locksListView = new ListView();
			releaseButton = new Button();
			refreshButton = new Button();
			closeButton = new Button();
			SuspendLayout();
			locksListView.Name = "locksListView";
			locksListView.View = System.Windows.Forms.View.Details;
			locksListView.FullRowSelect = true;
			locksListView.HideSelection = false;
			locksListView.Location = new Point(12, 12);
			locksListView.Size = new Size(560, 300);
			locksListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			foreach(string key in new[] { "res_lockManagerForm_LockType", "res_lockManagerForm_ItemId", "res_lockManagerForm_User", "res_lockManagerForm_Session", "res_lockManagerForm_Expires" })
				locksListView.Columns.Add(key, 110);
			locksListView.SelectedIndexChanged += delegate { releaseButton.Enabled = locksListView.SelectedItems.Count > 0; };
			releaseButton.Name = "releaseButton";
			releaseButton.Text = "res_lockManagerForm_Release";
			releaseButton.Location = new Point(12, 322);
			releaseButton.Size = new Size(110, 23);
			releaseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			releaseButton.Click += releaseButton_Click;
			refreshButton.Name = "refreshButton";
			refreshButton.Text = "res_lockManagerForm_Refresh";
			refreshButton.Location = new Point(128, 322);
			refreshButton.Size = new Size(110, 23);
			refreshButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			refreshButton.Click += delegate { RefreshLocks(); };
			closeButton.Name = "closeButton";
			closeButton.Text = "res_close_Button";
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Location = new Point(497, 322);
			closeButton.Size = new Size(75, 23);
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			CancelButton = closeButton;
			ClientSize = new Size(584, 357);
			Controls.Add(locksListView);
			Controls.Add(releaseButton);
			Controls.Add(refreshButton);
			Controls.Add(closeButton);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_lockManagerForm_Title";
			ResumeLayout(false);
		}
	}
}
