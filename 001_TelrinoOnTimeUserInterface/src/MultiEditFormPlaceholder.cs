// Placeholder until src/MultiEditForm.cs joins the build (the MultiEditForm step): the two
// constructors BaseItemControl opens it with. Delete this file when MultiEditForm.cs comes in.
using System.Collections.Generic;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.UserInterface
{
	public class MultiEditForm : Form
	{
		public MultiEditForm( ItemTypes itemType, MultiEditField field, List<int> itemIds ) : this( itemType, field.Name, itemIds )
		{
		}

		public MultiEditForm( ItemTypes itemType, string field, List<int> itemIds )
		{
			Text = field;
			Load += delegate { DialogResult = DialogResult.Cancel; };
		}
	}
}
