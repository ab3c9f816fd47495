// Placeholder until src/OnTimeApplication.cs joins the build (the start-up step): the two
// localizing helpers the item tabs call, as OnTimeApplication.cs has them. Delete this file when
// OnTimeApplication.cs comes in.
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface
{
	internal static class OnTimeApplication
	{
		public static void LocalizeControl( Control control )
		{
			Utils.LocalizeControls( control, Utils.GetResourceManager(), "res_", GlobalSettings.Get().ItemTypeReplacementStrings );
		}

		public static void LocalizeMenuItems( ToolStripItemCollection items )
		{
			foreach( ToolStripItem item in items )
			{
				if( !string.IsNullOrEmpty( item.Text ) && item.Text.StartsWith( "res_" ) ) item.Text = Utils.GetResourceString( Utils.GetResourceManager(), item.Text.Remove( 0, 4 ), GlobalSettings.Get().ItemTypeReplacementStrings );
				if( !string.IsNullOrEmpty( item.ToolTipText ) && item.ToolTipText.StartsWith( "res_" ) ) item.ToolTipText = Utils.GetResourceString( Utils.GetResourceManager(), item.ToolTipText.Remove( 0, 4 ), GlobalSettings.Get().ItemTypeReplacementStrings );
				ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
				if( dropDown != null && dropDown.DropDownItems.Count > 0 ) LocalizeMenuItems( dropDown.DropDownItems );
			}
		}
	}
}
