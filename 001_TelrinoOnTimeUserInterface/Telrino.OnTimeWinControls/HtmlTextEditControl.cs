using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// A detail text of an item (description, notes, a text field) in the HTML editor, with Edit,
	/// Save and Stamp buttons above it; the owner starts and saves the edit (Edit_Click,
	/// Save_Click). Without HTML the text is shown as plain text.
	/// </summary>
	public class HtmlTextEditControl : UserControl
	{
		public readonly AxoHTMLEdit axoHTMLEdit = new AxoHTMLEdit();
		private readonly ToolStrip _toolStrip = new ToolStrip();
		private readonly ToolStripButton _editButton = new ToolStripButton( "Edit" ) { Name = "editButton" };
		private readonly ToolStripButton _saveButton = new ToolStripButton( "Save" ) { Name = "saveButton", Enabled = false };
		private readonly ToolStripButton _stampButton = new ToolStripButton( "Stamp" ) { Name = "stampButton", Enabled = false };
		private bool _enabled = true;

		public event EventHandler Edit_Click;
		public event EventHandler Save_Click;

		public HtmlTextEditControl()
		{
			axoHTMLEdit.Dock = DockStyle.Fill;
			axoHTMLEdit.ReadOnly = true;
			_toolStrip.Items.AddRange( new ToolStripItem[] { _editButton, _saveButton, _stampButton } );
			_editButton.Click += delegate { if( Edit_Click != null ) Edit_Click( this, EventArgs.Empty ); };
			_saveButton.Click += delegate { if( Save_Click != null ) Save_Click( this, EventArgs.Empty ); };
			_stampButton.Click += delegate { Stamp(); };
			Controls.Add( axoHTMLEdit );
			Controls.Add( _toolStrip );
		}

		public User CurrentUser { get; set; }
		public bool HandleStampClick { get; set; } = true;
		public bool ShowButtons { get { return _toolStrip.Visible; } set { _toolStrip.Visible = value; } }
		public bool ShowEditButton { get { return _editButton.Visible; } set { _editButton.Visible = value; } }
		public bool ShowSaveButton { get { return _saveButton.Visible; } set { _saveButton.Visible = value; } }
		public bool ShowStampButton { get { return _stampButton.Visible; } set { _stampButton.Visible = value; } }
		public bool StampAtBottom { get; set; }
		public bool StampAtCursor { get; set; }
		public bool UseHtml { get; set; } = true;

		public override string Text
		{
			get { return axoHTMLEdit.HTML; }
			set { axoHTMLEdit.HTML = value; }
		}

		/// <summary>
		/// Whether the user may edit the text at all: the Edit button.
		/// </summary>
		public void SetEnabled( bool enabled )
		{
			_enabled = enabled;
			_editButton.Enabled = enabled;
		}

		/// <summary>
		/// Editing makes the text writable and offers Save and Stamp; after a failed lock only
		/// leaving the edit is offered.
		/// </summary>
		public void SetEditMode( bool editMode, bool lockFailed )
		{
			axoHTMLEdit.ReadOnly = !editMode || lockFailed;
			_editButton.Checked = editMode;
			_editButton.Enabled = _enabled;
			_saveButton.Enabled = editMode && !lockFailed;
			_stampButton.Enabled = editMode && !lockFailed;
		}

		public void SetCaret()
		{
			axoHTMLEdit.htmlEditorControl.Focus();
		}

		/// <summary>
		/// Writes the user's name and the time at the cursor, or at the top or bottom of the text.
		/// </summary>
		private void Stamp()
		{
			if( !HandleStampClick || CurrentUser == null ) return;
			string stamp = string.Format( "{0} {1} {2}: ", CurrentUser.FirstName, CurrentUser.LastName, DateTime.Now ).Trim() + " ";
			if( UseHtml ) stamp = "<p>" + stamp + "</p>";
			if( StampAtCursor ) axoHTMLEdit.StampHTML( stamp, true );
			else if( StampAtBottom ) axoHTMLEdit.StampHTML( stamp, false );
			else Text = stamp + Text;
		}
	}
}
