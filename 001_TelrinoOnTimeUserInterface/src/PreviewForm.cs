using System;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.Plugins.Mail;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Shows an e-mail template as its e-mail reads: sender, subject and the text of its body; or a
	/// version of a wiki page (title and text), or a comment, under the labels the caller names.
	/// </summary>
	public class PreviewForm : BaseForm
	{
		private readonly Label fromLabel = new Label();
		private readonly TextBox fromTextBox = new TextBox();
		private readonly Label subjectLabel = new Label();
		private readonly TextBox subjectTextBox = new TextBox();
		private readonly TextBox bodyTextBox = new TextBox();
		private readonly Button closeButton = new Button();

		public PreviewForm()
		{
			ClientSize = new Size( 580, 431 );
			fromLabel.SetBounds( 8, 11, 80, 16 );
			fromLabel.Text = "res_emailTemplates_Sender_Label";
			fromTextBox.SetBounds( 92, 8, 480, 20 );
			subjectLabel.SetBounds( 8, 37, 80, 16 );
			subjectLabel.Text = "res_emailTemplates_Subject_Label";
			subjectTextBox.SetBounds( 92, 34, 480, 20 );
			bodyTextBox.SetBounds( 8, 62, 564, 330 );
			bodyTextBox.Multiline = true;
			bodyTextBox.ScrollBars = ScrollBars.Vertical;
			bodyTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fromTextBox.ReadOnly = subjectTextBox.ReadOnly = bodyTextBox.ReadOnly = true;
			closeButton.SetBounds( 497, 400, 75, 23 );
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.Text = "res_closeButton";
			closeButton.DialogResult = DialogResult.Cancel;
			Controls.AddRange( new Control[] { fromLabel, fromTextBox, subjectLabel, subjectTextBox, bodyTextBox, closeButton } );
			CancelButton = closeButton;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "res_emailTemplates_PreviewButton";
		}

		public EmailTemplate EmailTemplate { get; set; }
		public WikiPage WikiPage { get; set; }
		public Comment Comment { get; set; }

		/// <summary>
		/// The texts ("res_" keys) over the title, over the body group and over the body.
		/// </summary>
		public string SubjectLabel { get; set; }
		public string GroupLabel { get; set; }
		public string BodyLabel { get; set; }

		protected override void OnLoad( EventArgs e )
		{
			if( EmailTemplate == null )
			{
				// The first row heads the body (the group's label or the body's), the second holds the title.
				fromTextBox.Visible = false;
				fromLabel.Width = 564;
				fromLabel.Text = string.IsNullOrEmpty( GroupLabel ) ? BodyLabel : GroupLabel;
				subjectLabel.Text = SubjectLabel;
				subjectLabel.Visible = subjectTextBox.Visible = WikiPage != null;
			}
			base.OnLoad( e );
			if( WikiPage != null )
			{
				subjectTextBox.Text = WikiPage.Title;
				bodyTextBox.Text = TextHelper.ConvertHtmlToText( WikiPage.Body );
			}
			else if( Comment != null )
			{
				bodyTextBox.Text = Comment.Body;
			}
			else
			{
				fromTextBox.Text = EmailTemplate.EmailFrom;
				subjectTextBox.Text = EmailTemplate.EmailSubject;
				bodyTextBox.Text = EmailTemplate.MessageType == MessageType.Html ? TextHelper.ConvertHtmlToText( EmailTemplate.EmailBody ) : EmailTemplate.EmailBody;
			}
		}
	}
}
