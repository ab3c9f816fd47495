namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The choices of a user in the program; UserView: what the user has selected in the main window.
	/// </summary>
	public class UserSettings
	{
		public UserViewSettings UserView { get; } = new UserViewSettings();

		public class UserViewSettings
		{
			/// <summary>
			/// The project selected in the projects tree (-1: none).
			/// </summary>
			public int SelectedProjectId { get; set; } = -1;
		}
	}
}
