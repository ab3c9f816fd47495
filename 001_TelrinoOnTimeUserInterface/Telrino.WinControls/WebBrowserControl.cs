/*
 * Renders an HTML string as plain text in a read-only box and turns each anchor whose href ends in
 * /attachments/ followed by digits into a clickable label below it. ShowHTML strips those anchors
 * from the text, then rebuilds the link panel from the same matches. Each label carries its parsed
 * id in Tag, and clicking one raises AttachmentLinkClick with that id.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telrino.Common.Utilities;

namespace Telrino.WinControls
{
	/// <summary>
	/// Shows an HTML page read-only: its text, and under it a link for each attachment link of the
	/// page (an address ending in /attachments/id), which raises AttachmentLinkClick.
	/// </summary>
	public class WebBrowserControl : UserControl
	{
		/// <summary>
		/// Group 1 is the numeric id and group 2 the anchor's inner HTML; Singleline lets the lazy
		/// inner match span line breaks.
		/// </summary>
		private static readonly Regex AttachmentLink = new Regex( "<a\\s[^>]*href=\"[^\"]*/attachments/(\\d+)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline );
		private readonly TextBox textBox = new TextBox();
		private readonly FlowLayoutPanel linksPanel = new FlowLayoutPanel();

		public event EventHandler<AttachmentLinkClickEventArgs> AttachmentLinkClick;

		public WebBrowserControl()
		{
			textBox.Multiline = true;
			textBox.ReadOnly = true;
			textBox.ScrollBars = ScrollBars.Both;
			textBox.Dock = DockStyle.Fill;
			linksPanel.Dock = DockStyle.Bottom;
			linksPanel.AutoSize = true;
			Controls.Add( textBox );
			// The Fill box is added before the Bottom panel, so the panel claims its strip first
			// and the text fills what remains.
			Controls.Add( linksPanel );
		}

		/// <summary>
		/// The page shown.
		/// </summary>
		public string DocumentText { get; private set; } = string.Empty;

		public void ShowHTML( string html )
		{
			DocumentText = html ?? string.Empty;
			textBox.Text = TextHelper.ConvertHtmlToText( AttachmentLink.Replace( DocumentText, string.Empty ) );
			// Old labels are dropped so repeated calls do not stack links.
			linksPanel.Controls.Clear();
			foreach( Match match in AttachmentLink.Matches( DocumentText ) )
			{
				LinkLabel link = new LinkLabel();
				link.AutoSize = true;
				link.Text = TextHelper.ConvertHtmlToText( match.Groups[2].Value );
				// The id rides in Tag so the one shared click handler can read it back.
				link.Tag = int.Parse( match.Groups[1].Value );
				link.LinkClicked += link_LinkClicked;
				linksPanel.Controls.Add( link );
			}
		}

		private void link_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			EventHandler<AttachmentLinkClickEventArgs> handler = AttachmentLinkClick;
			if( handler != null )
			{
				handler( this, new AttachmentLinkClickEventArgs( ( int )( ( Control )sender ).Tag ) );
			}
		}
	}

	public class AttachmentLinkClickEventArgs : EventArgs
	{
		public AttachmentLinkClickEventArgs( int attachmentId )
		{
			AttachmentId = attachmentId;
		}

		public int AttachmentId { get; private set; }
	}
}
