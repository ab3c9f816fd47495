using System;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// An e-mail of an item (a row of table EmailMessages): one that came in to the item, or one
	/// sent from the client (IsIncomingMessage false). Body is HTML when IsHtml.
	/// </summary>
	public class EmailMessage
	{
		public int EmailMessageId { get; set; }
		public ItemTypes ItemType { get; set; }
		public int ItemId { get; set; }
		public bool IsIncomingMessage { get; set; }
		public bool IsAutoReply { get; set; }
		public bool PubliclyViewable { get; set; }
		public string EmailFrom { get; set; } = string.Empty;

		/// <summary>
		/// The recipients, separated by semicolons.
		/// </summary>
		public string EmailTo { get; set; } = string.Empty;
		public string Subject { get; set; } = string.Empty;
		public string Body { get; set; } = string.Empty;
		public bool IsHtml { get; set; } = true;
		public DateTime SentDate { get; set; }
		public bool HasAttachments { get; set; }

		/// <summary>
		/// The user who sent it from the client (0 for an incoming message).
		/// </summary>
		public int UserId { get; set; }
	}
}
