using System.Resources;
using Telrino.Common.Utilities;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The string tables of the program's screens by screen; all of them are the one string table.
	/// </summary>
	internal static class Localizer
	{
		public static ResourceManager PreferencesForm
		{
			get { return Utils.GetResourceManager(); }
		}
	}
}
