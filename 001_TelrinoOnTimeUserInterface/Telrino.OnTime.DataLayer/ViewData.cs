namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The view a user's lists are in, as it stands when taken: what the user has selected in
	/// the main window (tree tab, project, ...).
	/// </summary>
	public class ViewData
	{
		public ViewData( User user )
		{
			UserData = user.Settings.UserView.Copy();
		}

		public UserSettings.UserViewSettings UserData { get; }
	}
}
