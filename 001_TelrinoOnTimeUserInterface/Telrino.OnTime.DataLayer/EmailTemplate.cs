using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer.Items;
using Telrino.Plugins.Mail;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The e-mail sent to one kind of recipient on one event of one kind of item (a row of table
	/// EmailTemplates): sender, subject and body with their place holders, and the fields the
	/// body's item details list.
	/// </summary>
	public class EmailTemplate
	{
		/// <summary>
		/// The notes the template screen shows on each place holder.
		/// </summary>
		public enum EmailTemplateNoteType
		{
			Subject,
			ItemDetails,
			ChangeDetails,
			ItemLink,
			ItemWindowsLink
		}

		public int EmailTemplateId { get; set; }
		public EmailTemplateType EmailTemplateType { get; set; }
		public UserTypes UserType { get; set; }
		public NotificationItemType ItemType { get; set; }
		public EmailTemplateDetailType EmailTemplateDetailType { get; set; }
		public string EmailFrom { get; set; }
		public string EmailSubject { get; set; }
		public string EmailBody { get; set; }
		public MessageType MessageType { get; set; }
		public List<NotificationEmailField> EmailFields { get; private set; } = new List<NotificationEmailField>();

		public static EmailTemplate EmailTemplateFromDataRow( DataRow row )
		{
			EmailTemplate template = new EmailTemplate();
			template.EmailTemplateId = ( int )row["EmailTemplateId"];
			template.EmailTemplateType = ( EmailTemplateType )( int )row["EmailTemplateType"];
			template.UserType = ( UserTypes )( int )row["UserType"];
			template.ItemType = ( NotificationItemType )( int )row["ItemType"];
			template.EmailTemplateDetailType = ( EmailTemplateDetailType )( int )row["EmailTemplateDetailType"];
			template.EmailFrom = ( string )row["EmailFrom"];
			template.EmailSubject = ( string )row["EmailSubject"];
			template.EmailBody = ( string )row["EmailBody"];
			template.MessageType = ( MessageType )( int )row["MessageType"];
			string fieldIds = ( string )row["EmailFields"];
			if( fieldIds.Length > 0 && template.ItemType != NotificationItemType.WIKI )
			{
				List<NotificationEmailField> fields;
				NotificationEmailFields.InitializeFields( fieldIds, template.ItemType.ToItemType(), out fields );
				template.EmailFields = fields;
			}
			return template;
		}

		/// <summary>
		/// The stored form of EmailFields: the ids in display order, comma separated.
		/// </summary>
		public string GetEmailFieldIds()
		{
			EmailFields.Sort();
			return string.Join( ",", EmailFields.ConvertAll( f => f.FieldId.ToString() ).ToArray() );
		}

		/// <summary>
		/// Sets subject, body, format and fields back to those of a new database (the sender
		/// stays): the subject worded per event with the database's name for the items, an HTML
		/// body of the place holders the event offers, and the default fields.
		/// </summary>
		public void Revert( ResourceManager rm, GlobalSettings gs )
		{
			string itemName = ItemType == NotificationItemType.WIKI ? rm.GetString( "NotificationDetailType.WikiPage" ) : gs.GetItemReplacementString( ItemType.ToItemType() );
			EmailSubject = string.Format( Utils.GetResourceString( rm, "emailTemplates_DefaultSubject_" + EmailTemplateDetailType, null ), itemName );
			string details = ItemType == NotificationItemType.WIKI ? "{COMMENT}" : EmailTemplateDetailType == EmailTemplateDetailType.Change ? "{CHANGEDETAILS}" : "{ITEMDETAILS}";
			EmailBody = "<p>" + details + "</p>" + ( EmailTemplateDetailType == EmailTemplateDetailType.PastDue ? string.Empty : "<p>{ITEMLINK}</p>" );
			MessageType = MessageType.Html;
			EmailFields.Clear();
		}

		/// <summary>
		/// Changes the format, converting the body between HTML and text.
		/// </summary>
		public void UpdateFormat( MessageType messageType )
		{
			if( messageType == MessageType )
			{
				return;
			}
			EmailBody = messageType == MessageType.Html ? TextHelper.ConvertTextToHtml( EmailBody ) : TextHelper.ConvertHtmlToText( EmailBody );
			MessageType = messageType;
		}
	}
}
