using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Shows the progress of a long job: a label, the job's latest message and a progress bar,
	/// with a Cancel button that raises Cancelled when the job can be cancelled. While DelayClose
	/// is set the form stays open until the job closes it.
	/// </summary>
	public class ProgressForm : BaseForm
	{
		private readonly Label label = new Label { Location = new Point( 12, 12 ), Size = new Size( 360, 18 ) };
		private readonly Label messageLabel = new Label { Location = new Point( 12, 34 ), Size = new Size( 360, 18 ) };
		private readonly ProgressBar progressBar = new ProgressBar { Location = new Point( 12, 58 ), Size = new Size( 360, 20 ) };
		private readonly Button cancelButton = new Button { Location = new Point( 297, 88 ), Text = "res_cancelButton" };

		public ProgressForm( string label, string title ) : this( label, title, false )
		{
		}

		public ProgressForm( string label, string title, bool cancellable )
		{
			this.label.Text = label;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 384, cancellable ? 123 : 90 );
			cancelButton.Visible = cancellable;
			cancelButton.Click += cancelButton_Click;
			Controls.AddRange( new Control[] { this.label, messageLabel, progressBar, cancelButton } );
		}

		public bool DelayClose { get; set; }

		public event EventHandler Cancelled;

		public void SetProgressBarStyle( ProgressBarStyle style )
		{
			progressBar.Style = style;
		}

		/// <summary>
		/// Shows the message and, on a continuous bar, the percentage done.
		/// </summary>
		public void UpdateProgress( string message, int percent )
		{
			messageLabel.Text = message;
			if( progressBar.Style != ProgressBarStyle.Marquee )
			{
				progressBar.Value = Math.Max( progressBar.Minimum, Math.Min( percent, progressBar.Maximum ) );
			}
		}

		private void cancelButton_Click( object sender, EventArgs e )
		{
			cancelButton.Enabled = false;
			Cancelled?.Invoke( this, EventArgs.Empty );
			Close();
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			e.Cancel = DelayClose;
			base.OnFormClosing( e );
		}
	}
}
