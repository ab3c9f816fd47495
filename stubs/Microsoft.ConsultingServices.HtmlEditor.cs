// Stand-in for the HTML editor control (Microsoft.ConsultingServices.HtmlEditor.HtmlEditorControl2),
// outside code that is not available here. It edits the document's markup as text: a tool bar
// with a button that inserts an image link, over a text box holding the HTML.
using System;
using System.Windows.Forms;

namespace Microsoft.ConsultingServices.HtmlEditor
{
	public class HtmlEditorControl2 : UserControl
	{
		private readonly ToolStrip _toolStrip = new ToolStrip();
		private readonly ToolStripButton _imageButton = new ToolStripButton( "<img>" );
		private readonly TextBox _textBox = new TextBox();

		public HtmlEditorControl2()
		{
			_textBox.Multiline = true;
			_textBox.ScrollBars = ScrollBars.Both;
			_textBox.Dock = DockStyle.Fill;
			_textBox.TextChanged += delegate { OnTextChanged( EventArgs.Empty ); };
			_imageButton.Click += delegate { InsertHtml( "<img src=\"\" alt=\"\">" ); };
			_toolStrip.Items.Add( _imageButton );
			Controls.Add( _textBox );
			Controls.Add( _toolStrip );
		}

		/// <summary>
		/// The markup of the document.
		/// </summary>
		public string InnerHtml
		{
			get { return _textBox.Text; }
			set { _textBox.Text = value ?? string.Empty; }
		}

		public bool ReadOnly
		{
			get { return _textBox.ReadOnly; }
			set
			{
				_textBox.ReadOnly = value;
				_toolStrip.Enabled = !value;
			}
		}

		/// <summary>
		/// Whether the tool bar offers to insert image links.
		/// </summary>
		public bool ShowImageLinks
		{
			get { return _imageButton.Visible; }
			set { _imageButton.Visible = value; }
		}

		/// <summary>
		/// Puts markup in place of the selection.
		/// </summary>
		public void InsertHtml( string html )
		{
			_textBox.SelectedText = html;
		}
			/// <summary>
		/// What the document belongs to, who edits it, and the port of the local server its
		/// attachment images are read from; the editor's own buttons for response templates and
		/// new attachments raise NewAttachment for the owner to add the file.
		/// </summary>
		public Telrino.OnTime.DataLayer.AttachmentSourceTypes AttachmentSourceType { get; set; }
		public int CurrentItemId { get; set; }
		public Telrino.OnTime.DataLayer.Items.ItemTypes CurrentItemType { get; set; }
		public Telrino.OnTime.DataLayer.User CurrentUser { get; set; }
		public int Port { get; set; }
		public bool ShowResponseTemplates { get; set; }
		public event EventHandler NewAttachment;

		/// <summary>
		/// Puts an image of the attachment (served by the local server) in place of the selection.
		/// </summary>
		public void AddAttachment( string fileName, int attachmentId )
		{
			InsertHtml( string.Format( "<img src=\"http://127.0.0.1:{0}/attachments/{1}\" alt=\"{2}\">", Port, attachmentId, fileName ) );
		}

		protected void OnNewAttachment()
		{
			EventHandler handler = NewAttachment;
			if( handler != null ) handler( this, EventArgs.Empty );
		}
	}
}
