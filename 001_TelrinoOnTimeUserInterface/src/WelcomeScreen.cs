/*
 * A small dialog of links and a start-up check box. The box is filled from the current user's
 * setting on load and, on close, written back and saved through Users only when it changed. Each
 * link opens the address stored under its resource key.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The user resources: links to the new-user videos, the document center and the forums, and
	/// whether this screen opens when the program starts (kept in the signed-in user's settings).
	/// </summary>
	public sealed class WelcomeScreen : BaseForm
	{
		private Label welcomeLabel;
		private LinkLabel videosLinkLabel;
		private LinkLabel documentCenterLinkLabel;
		private LinkLabel forumsLinkLabel;
		private CheckBox showOnStartupCheckBox;
		private Button closeButton;

		public WelcomeScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Whether the signed-in user has the screen open at start-up.
		/// </summary>
		public static bool ShowWelcomeScreen
		{
			get
			{
				// This is static, so it can be read before any form exists; with no "CurrentUser"
				// in the app domain it returns false.
				User user = AppDomain.CurrentDomain.GetData("CurrentUser") as User;
				return user != null && user.Settings.ShowWelcomeScreen;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			showOnStartupCheckBox.Checked = ShowWelcomeScreen;
		}

		protected override void OnClosed(EventArgs e)
		{
			if(_currentUser != null && _currentUser.Settings.ShowWelcomeScreen != showOnStartupCheckBox.Checked)
			{
				_currentUser.Settings.ShowWelcomeScreen = showOnStartupCheckBox.Checked;
				new Users().UpdateUserSettings(_currentUser);
			}
			base.OnClosed(e);
		}

		private void OpenLink(string key)
		{
			try
			{
				// Process.Start opens the string found under the key; failures are shown in a
				// message box instead of being thrown.
				Process.Start(_rm.GetString(key));
			}
			catch(Exception ex) when(ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
			{
				MessageBox.Show(this, ex.Message, Text);
			}
		}

		private LinkLabel AddLink(string name, string textKey, string urlKey, int top)
		{
			// The handler keeps urlKey, and the link adds itself to Controls, so
			// InitializeComponent adds only the other controls.
			LinkLabel link = new LinkLabel { Name = name, Text = textKey, Location = new Point(24, top), AutoSize = true };
			link.LinkClicked += delegate { OpenLink(urlKey); };
			Controls.Add(link);
			return link;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			welcomeLabel = new Label { Name = "welcomeLabel", Text = "res_welcomeScreen_Text", Location = new Point(12, 12), Size = new Size(400, 40) };
			videosLinkLabel = AddLink("videosLinkLabel", "res_main_Menu_Help_NewUserVideos", "url_NewUserVideos", 60);
			documentCenterLinkLabel = AddLink("documentCenterLinkLabel", "res_main_Menu_Help_Support", "url_DocumentCenter", 85);
			forumsLinkLabel = AddLink("forumsLinkLabel", "res_main_Menu_Help_Feedback", "url_Forums", 110);
			showOnStartupCheckBox = new CheckBox { Name = "showOnStartupCheckBox", Text = "res_welcomeScreen_ShowOnStartup", Location = new Point(12, 150), AutoSize = true };
			closeButton = new Button { Name = "closeButton", Text = "res_close_Button", DialogResult = DialogResult.Cancel, Location = new Point(337, 146), Size = new Size(75, 23) };
			CancelButton = closeButton;
			ClientSize = new Size(424, 181);
			Controls.Add(welcomeLabel);
			Controls.Add(showOnStartupCheckBox);
			Controls.Add(closeButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_welcomeScreen_Title";
			ResumeLayout(false);
		}
	}
}
