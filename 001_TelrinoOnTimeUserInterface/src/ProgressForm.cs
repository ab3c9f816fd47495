using System.Windows.Forms;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// A small window telling what a long task is doing and how far it is (percent).
	/// </summary>
	public class ProgressForm : Form
	{
		private readonly Label _label = new Label { Dock = DockStyle.Top, Height = 40 };
		private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Top };

		public ProgressForm( string description, string title )
		{
			Text = title;
			_label.Text = description;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size( 360, 70 );
			ControlBox = false;
			Controls.Add( _progressBar );
			Controls.Add( _label );
		}

		public void UpdateProgress( string text, int percent )
		{
			_label.Text = text;
			_progressBar.Value = System.Math.Max( 0, System.Math.Min( 100, percent ) );
			Application.DoEvents();
		}
	}
}
