/*
 * Sets up the e-mail grid's columns in display order; each AddColumn takes a data field and a
 * header, and some columns also get a DataGroupName to group by.
 */
namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The columns of the e-mails list, the visible ones first.
	/// </summary>
	public class EmailsGridSettings : GridSettings
	{
		public EmailsGridSettings()
		{
			VisibleColumnsFirst = true;
			AddColumn( "IsIncomingMessage", "In/Out" );
			AddColumn( "Subject", "Subject" );
			AddColumn( "EmailFrom", "From" ).DataGroupName = "EmailFrom";
			AddColumn( "EmailTo", "To" );
			ColumnSetting sent = AddColumn( "SentDate", "Sent" );
			// The "g" format shows the short date and the short time of the current culture.
			sent.FormatString = "{0:g}";
			sent.DataGroupName = "SentDate";
			AddColumn( "ItemTypeName", "Item Type" ).DataGroupName = "ItemType";
			AddColumn( "ItemName", "Item" );
			AddColumn( "ProjectName", "Project" ).DataGroupName = "ProjectId";
		}
	}
}
