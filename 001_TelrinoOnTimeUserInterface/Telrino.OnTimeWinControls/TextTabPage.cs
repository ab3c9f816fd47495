using System.Windows.Forms;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// A details tab made for a text field of the items (TableFieldName: its column), with the
	/// text it was made with and whether it is being edited.
	/// </summary>
	public class TextTabPage
	{
		public TextTabPage( TabPage tabPage, string text, bool editing, string tableFieldName )
		{
			TabPage = tabPage;
			Text = text;
			Editing = editing;
			TableFieldName = tableFieldName;
		}

		public TabPage TabPage { get; private set; }
		public string Text { get; set; }
		public bool Editing { get; set; }
		public string TableFieldName { get; private set; }
	}

	/// <summary>
	/// A details tab made for a comments field of the items (TableFieldName: its column).
	/// </summary>
	public class CommentTabPage
	{
		public CommentTabPage( TabPage tabPage, string tableFieldName )
		{
			TabPage = tabPage;
			TableFieldName = tableFieldName;
		}

		public TabPage TabPage { get; private set; }
		public string TableFieldName { get; private set; }
	}
}
