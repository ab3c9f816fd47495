using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Resources;
using System.Windows.Forms;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Help > Check for updates. Stand-in for the maker's update service, which is not part of this
	/// program: the window asks the address of the setting UpdateServerUrl and shows the text it
	/// answers; with no address, or no answer, it says that no update information is available.
	/// </summary>
	public static class AvailableUpgrades
	{
		public static ResourceManager ResourceManager { get; set; }
		public static string Url { get; set; }

		/// <summary>
		/// A new window holding the update information of Url.
		/// </summary>
		public static Form Instance
		{
			get
			{
				TextBox infoTextBox = new TextBox { Name = "infoTextBox", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
				Button closeButton = new Button { Name = "closeButton", Text = GetString("close_Button"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
				Form form = new Form { Text = GetString("availableUpgrades_Title"), ClientSize = new Size(420, 240), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, CancelButton = closeButton };
				form.Controls.Add(infoTextBox);
				form.Controls.Add(closeButton);
				infoTextBox.Text = GetUpdateInformation() ?? GetString("availableUpgrades_NoInformation");
				return form;
			}
		}

		private static string GetString(string key)
		{
			return ResourceManager == null ? key : ResourceManager.GetString(key);
		}

		private static string GetUpdateInformation()
		{
			if(string.IsNullOrEmpty(Url))
				return null;
			try
			{
				WebRequest request = WebRequest.Create(Url);
				request.Timeout = 10000;
				using(WebResponse response = request.GetResponse())
				using(StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					string text = reader.ReadToEnd();
					return text.Length == 0 ? null : text;
				}
			}
			catch(Exception e) when(e is WebException || e is UriFormatException || e is NotSupportedException || e is IOException)
			{
				return null;
			}
		}
	}
}
