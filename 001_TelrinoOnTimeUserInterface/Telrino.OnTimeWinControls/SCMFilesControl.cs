using System;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// Stand-in for the source control files tab: the program links items to files of a source
	/// control server, which cannot be reached here. It shows the repository path of the item's
	/// project and that no server is connected.
	/// </summary>
	public class SCMFilesControl : UserControl
	{
		private readonly Label _label = new Label { Dock = DockStyle.Fill };

		public event EventHandler SCMItemWorkflowChanged;

		public SCMFilesControl()
		{
			Controls.Add( _label );
		}

		public User CurrentUser { get; set; }
		public bool EditItemMode { get; set; }
		public int ItemId { get; set; }
		public ItemTypes ItemType { get; set; }
		public string ProjectPath { get; set; }

		public void RefreshSCMLinks( int itemId, ItemTypes itemType, User user, string repositoryPath )
		{
			ItemId = itemId;
			ItemType = itemType;
			CurrentUser = user;
			ProjectPath = repositoryPath;
			_label.Text = itemId > 0 ? string.Format( "{0}: no source control server is connected.", repositoryPath ) : string.Empty;
		}

		protected void OnSCMItemWorkflowChanged()
		{
			if( SCMItemWorkflowChanged != null ) SCMItemWorkflowChanged( this, EventArgs.Empty );
		}
	}
}
