using System.Windows.Forms;
using Microsoft.ConsultingServices.HtmlEditor;

namespace Telrino.WinControls
{
	/// <summary>
	/// The HTML editor of the client's dialogs, around the HTML editor control.
	/// </summary>
	public class AxoHTMLEdit : UserControl
	{
		public readonly HtmlEditorControl2 htmlEditorControl = new HtmlEditorControl2();

		public AxoHTMLEdit()
		{
			htmlEditorControl.Dock = DockStyle.Fill;
			Controls.Add( htmlEditorControl );
		}

		public string HTML
		{
			get { return htmlEditorControl.InnerHtml; }
			set { htmlEditorControl.InnerHtml = value; }
		}

		public bool ReadOnly
		{
			get { return htmlEditorControl.ReadOnly; }
			set { htmlEditorControl.ReadOnly = value; }
		}

		public bool ShowImageLinks
		{
			get { return htmlEditorControl.ShowImageLinks; }
			set { htmlEditorControl.ShowImageLinks = value; }
		}

		/// <summary>
		/// Whether a button shows the markup for editing; the editor here always edits the markup.
		/// </summary>
		public bool ShowEditHtmlButton { get; set; }

		/// <summary>
		/// Whether links to projects can be inserted; the editor here offers none.
		/// </summary>
		public bool ShowProjectLinks { get; set; }

		/// <summary>
		/// Puts markup in the document: in place of the selection, or at its end.
		/// </summary>
		public void StampHTML( string html, bool atSelection )
		{
			if( atSelection )
			{
				htmlEditorControl.InsertHtml( html );
			}
			else
			{
				HTML += html;
			}
		}
	}
}
