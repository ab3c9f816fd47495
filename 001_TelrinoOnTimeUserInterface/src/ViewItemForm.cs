using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Shows an item read-only: its name as the title and its description. VisibleItemIds are the
	/// items of the list it was opened from.
	/// </summary>
	public class ViewItemForm : BaseForm
	{
		private readonly TextBox descriptionTextBox = new TextBox();
		private readonly Button closeButton = new Button();

		public ViewItemForm()
		{
			descriptionTextBox.SetBounds( 8, 8, 544, 300 );
			descriptionTextBox.Multiline = true;
			descriptionTextBox.ReadOnly = true;
			descriptionTextBox.ScrollBars = ScrollBars.Vertical;
			closeButton.SetBounds( 477, 316, 75, 23 );
			closeButton.Text = "res_closeButton";
			closeButton.Click += delegate { Close(); };
			Controls.AddRange( new Control[] { descriptionTextBox, closeButton } );
			CancelButton = closeButton;
			ClientSize = new Size( 560, 347 );
			StartPosition = FormStartPosition.CenterParent;
		}

		public OnTimeItem OnTimeItem { get; set; }
		public List<int> VisibleItemIds { get; set; }
		public ItemTypes ItemType { get; set; }

		protected override void OnLoad( System.EventArgs e )
		{
			base.OnLoad( e );
			Text = _gs.GetItemReplacementString( ItemType ) + ": " + OnTimeItem.Name;
			descriptionTextBox.Text = TextHelper.ConvertHtmlToText( OnTimeItem.Description );
		}
	}
}
