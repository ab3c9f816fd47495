using Telrino.Plugins.Mail;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// Links to items for the people told of them.
	/// </summary>
	public static class NotificationServices
	{
		/// <summary>
		/// The web address of the item for the kind of user (the portal's for portal users), or
		/// an empty string when no base address is set.
		/// </summary>
		public static string GetItemLink( UserTypes userType, NotificationSettings settings, NotificationItemType itemType, int itemId, string itemNumber, MessageType messageType )
		{
			string baseUrl = userType == UserTypes.User ? settings.PortalBaseUrl : settings.WebLinkBaseURL;
			if( string.IsNullOrEmpty( baseUrl ) ) return string.Empty;
			return string.Format( "{0}/{1}/{2}", baseUrl.TrimEnd( '/' ), itemType.ToString().ToLowerInvariant(), string.IsNullOrEmpty( itemNumber ) ? itemId.ToString() : itemNumber );
		}
	}
}
