/*
 * Holds one field a notification e-mail may list, with its label, its place and whether it is
 * included.
 */
using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A field that a notification e-mail lists, in DisplayOrder; lists show its label.
	/// </summary>
	public class NotificationEmailField : IComparable<NotificationEmailField>
	{
		public NotificationEmailField( string tableFieldName, bool includeInEmail, int displayOrder, string fieldLabel, int fieldId )
		{
			TableFieldName = tableFieldName;
			IncludeInEmail = includeInEmail;
			DisplayOrder = displayOrder;
			FieldLabel = fieldLabel;
			FieldId = fieldId;
		}

		public string TableFieldName { get; set; }
		public bool IncludeInEmail { get; set; }
		public int DisplayOrder { get; set; }
		public string FieldLabel { get; set; }
		public int FieldId { get; set; }

		/// <summary>
		/// Sorting by DisplayOrder alone; equal orders compare as equal, and List.Sort does not
		/// keep their relative order.
		/// </summary>
		public int CompareTo( NotificationEmailField other )
		{
			return DisplayOrder.CompareTo( other.DisplayOrder );
		}

		/// <summary>
		/// Lets lists show the label.
		/// </summary>
		public override string ToString()
		{
			return FieldLabel;
		}
	}
}
