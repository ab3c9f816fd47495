/*
 * A borderless start-up window, centred and kept out of the taskbar, that shows the program name
 * with the executing assembly's version; the caller updates CurrentMessage as start-up goes on.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The window shown while the program starts: its name and version and what it is doing.
	/// </summary>
	public class SplashScreenForm : Form
	{
		private readonly Label titleLabel = new Label();
		private readonly Label messageLabel = new Label();

		/// <summary>
		/// Writes straight to the label, so each new message replaces the last.
		/// </summary>
		public string CurrentMessage
		{
			get { return messageLabel.Text; }
			set { messageLabel.Text = value; }
		}

		public SplashScreenForm()
		{
			titleLabel.Text = "OnTime v" + Utils.GetAssemblyVersion( Assembly.GetExecutingAssembly() );
			titleLabel.Font = new Font( Font.FontFamily, 16F, FontStyle.Bold );
			titleLabel.SetBounds( 16, 24, 368, 40 );
			messageLabel.SetBounds( 16, 100, 368, 20 );
			Controls.Add( titleLabel );
			Controls.Add( messageLabel );
			BackColor = Color.White;
			ClientSize = new Size( 400, 140 );
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
