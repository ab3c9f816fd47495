using System.Drawing;
using System.Windows.Forms;

namespace Telrino.WinControls
{
	/// <summary>
	/// The tab control of the client's dialogs. With HighlightNonemptyTabs the title of a page
	/// that shows some text in a text box is drawn bold.
	/// </summary>
	public class AxoTabControl : TabControl
	{
		private bool _highlightNonemptyTabs;

		public bool HighlightNonemptyTabs
		{
			get { return _highlightNonemptyTabs; }
			set
			{
				_highlightNonemptyTabs = value;
				DrawMode = value ? TabDrawMode.OwnerDrawFixed : TabDrawMode.Normal;
				Invalidate();
			}
		}

		protected override void OnDrawItem( DrawItemEventArgs e )
		{
			base.OnDrawItem( e );
			TabPage page = TabPages[e.Index];
			using( Font font = new Font( Font, HasText( page ) ? FontStyle.Bold : FontStyle.Regular ) )
			{
				TextRenderer.DrawText( e.Graphics, page.Text, font, e.Bounds, ForeColor );
			}
		}

		private static bool HasText( Control control )
		{
			foreach( Control child in control.Controls )
			{
				if( ( child is TextBoxBase && child.Text.Length > 0 ) || HasText( child ) )
				{
					return true;
				}
			}
			return false;
		}
		public void ClearPages()
		{
			TabPages.Clear();
		}

		public void AddPage( TabPage page )
		{
			TabPages.Add( page );
		}
	}
}
