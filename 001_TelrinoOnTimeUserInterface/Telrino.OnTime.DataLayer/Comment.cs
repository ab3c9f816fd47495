using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A comment a user gave on an item (a row of table Comments).
	/// </summary>
	public class Comment
	{
		public enum CommentItemType
		{
			Undefined = 0,
			WikiPage = 1,
			Defect = 2,
			Feature = 3,
			Task = 4,
			Incident = 5
		}

		public enum CommentType
		{
			Plain = 0
		}

		public int CommentId { get; internal set; }
		public CommentItemType ItemType { get; set; }
		public int ItemId { get; set; }
		public CommentType Type { get; set; }
		public string Body { get; set; }
		public int UserId { get; set; }
		public UserTypes UserType { get; set; }
		public DateTime CreatedDateTime { get; set; }
	}
}
