/*
 * Lists the main window's keyboard shortcuts in a two-column list. OnLoad walks the static
 * Shortcuts table row by row, showing the keys as written and the action text looked up by its
 * string key with _gs.ItemTypeReplacementStrings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The keyboard shortcuts of the main window: its menus' and those its KeyDown handles.
	/// </summary>
	public sealed class ShortcutsHelpForm : BaseForm
	{
		/// <summary>
		/// The keys and the string table key of what they do.
		/// </summary>
		private static readonly string[,] Shortcuts =
		{
			{ "Ctrl+N", "shortcuts_NewItem" }, { "Ctrl+S", "shortcuts_Search" }, { "Ctrl+G", "shortcuts_GoToItem" },
			{ "Ctrl+Shift+T", "shortcuts_ToggleFilter" }, { "Ctrl+Shift+F", "shortcuts_Filter" }, { "Ctrl+Shift+W", "shortcuts_Workflow" },
			{ "Ctrl+Shift+M", "shortcuts_ManagementConsole" }, { "Ctrl+P", "shortcuts_NewProject" },
			{ "Ctrl+D", "shortcuts_NewDefect" }, { "Ctrl+F", "shortcuts_NewFeature" }, { "Ctrl+T", "shortcuts_NewTask" }, { "Ctrl+I", "shortcuts_NewIncident" },
			{ "F5", "shortcuts_Refresh" },
			{ "Shift+D", "shortcuts_DefectsTab" }, { "Shift+F", "shortcuts_FeaturesTab" }, { "Shift+T", "shortcuts_TasksTab" }, { "Shift+I", "shortcuts_IncidentsTab" },
			{ "Shift+P", "shortcuts_ProjectsTab" }, { "Shift+A", "shortcuts_AuditTrailsTab" }, { "Shift+E", "shortcuts_EmailsTab" }, { "Shift+W", "shortcuts_WorklogsTab" }
		};

		private ListView shortcutsListView;
		private Button closeButton;

		public ShortcutsHelpForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// GetLength(0) counts the rows of the two-dimensional table, 21 here; column 0 holds
			// the keys and column 1 the string key.
			for(int i = 0; i < Shortcuts.GetLength(0); i++)
				shortcutsListView.Items.Add(new ListViewItem(new[] { Shortcuts[i, 0], Utils.GetResourceString(_rm, Shortcuts[i, 1], _gs.ItemTypeReplacementStrings) }));
		}

		/// <summary>
		/// The list is anchored on all four sides, so it grows with the window while the close
		/// button stays at the bottom right; Escape also closes the form through CancelButton.
		/// </summary>
		private void InitializeComponent()
		{
			shortcutsListView = new ListView();
			closeButton = new Button();
			SuspendLayout();
			shortcutsListView.Name = "shortcutsListView";
			shortcutsListView.View = View.Details;
			shortcutsListView.FullRowSelect = true;
			shortcutsListView.Location = new Point(12, 12);
			shortcutsListView.Size = new Size(400, 380);
			shortcutsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			shortcutsListView.Columns.Add("res_shortcuts_Keys", 110);
			shortcutsListView.Columns.Add("res_shortcuts_Action", 270);
			closeButton.Name = "closeButton";
			closeButton.Text = "res_close_Button";
			closeButton.Location = new Point(337, 402);
			closeButton.Size = new Size(75, 23);
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.Click += delegate { Close(); };
			CancelButton = closeButton;
			ClientSize = new Size(424, 437);
			Controls.Add(shortcutsListView);
			Controls.Add(closeButton);
			StartPosition = FormStartPosition.CenterScreen;
			Text = "res_shortcuts_Title";
			ResumeLayout(false);
		}
	}
}
