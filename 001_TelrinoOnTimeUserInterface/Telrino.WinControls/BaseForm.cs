using System;
using System.Resources;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;

namespace Telrino.WinControls
{
	/// <summary>
	/// The base of the client's dialogs: the string table, the global settings of the database,
	/// the user the application published as "CurrentUser", and the localisation of the "res_" texts of a form.
	/// </summary>
	public class BaseForm : Form
	{
		protected readonly ResourceManager _rm = Utils.GetResourceManager();
		protected readonly GlobalSettings _gs = GlobalSettings.Get();
		protected readonly User _currentUser = AppDomain.CurrentDomain.GetData( "CurrentUser" ) as User;

		protected void LocalizeControl( Control control )
		{
			Utils.LocalizeControls( control, _rm, "res_", _gs.ItemTypeReplacementStrings );
		}

		/// <summary>
		/// The "res_" texts of the form are replaced before it is shown.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			LocalizeControl( this );
			base.OnLoad( e );
		}
	}
}
