/*
 * GetPage joins each message to its item through the union of the four item tables. It builds the
 * WHERE clause from the user's e-mail filter, search text and selected project, and sorts by a
 * whitelisted column. Then, in memory, it drops rows the user may not see, pages what is left and
 * fills ItemTypeName. GetTotalEmailMessagesCount reuses the whole of GetPage. GetHTMLMessage
 * renders one message with attachment links on a local HTTP port.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using MySqlConnector;
using Telrino.Common.Data;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The e-mails of items (table EmailMessages) and their attachments (table Attachments).
	/// </summary>
	public class EmailMessages
	{
		/// <summary>
		/// The body is left out here. The queries that need it append Body and IsHtml, and
		/// EmailMessageFromDataRow reads them only when present.
		/// </summary>
		private const string MessageSelect = "SELECT m.EmailMessageId, m.ItemType, m.ItemId, m.IsIncomingMessage, m.IsAutoReply, m.PubliclyViewable, m.EmailFrom, m.EmailTo, m.Subject, m.SentDate, m.HasAttachments, m.UserId";

		/// <summary>
		/// Every item with its kind, name, project and archived flag.
		/// </summary>
		private const string ItemsSelect = "(SELECT 0 AS ItemType, DefectId AS ItemId, Name, ProjectId, Archived FROM Defects UNION ALL SELECT 1, FeatureId, Name, ProjectId, Archived FROM Features " +
			"UNION ALL SELECT 2, TaskId, Name, ProjectId, Archived FROM Tasks UNION ALL SELECT 3, IncidentId, Name, ProjectId, Archived FROM Incidents)";
		/// <summary>
		/// Only these names reach ORDER BY as given, because the sort string is pasted into the
		/// SQL.
		/// </summary>
		private static readonly string[] SortFields = { "IsIncomingMessage", "Subject", "EmailFrom", "EmailTo", "SentDate", "ItemType", "ItemName", "ProjectName", "EmailMessageId" };
		/// <summary>
		/// The search column name is also pasted into the SQL, so it must be one of these.
		/// </summary>
		private static readonly string[] SearchFields = { "Subject", "EmailFrom", "EmailTo", "Body" };

		/// <summary>
		/// The message with the id (with its body), in a data set; no rows when there is none.
		/// </summary>
		public DataSet GetById( int emailMessageId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, MessageSelect + ", m.Body, m.IsHtml FROM EmailMessages m WHERE m.EmailMessageId = @id", new MySqlParameter( "@id", emailMessageId ) );
		}

		/// <summary>
		/// The messages of an item, newest first.
		/// </summary>
		public DataSet GetByItem( ItemTypes itemType, int itemId )
		{
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, MessageSelect + " FROM EmailMessages m WHERE m.ItemType = @itemType AND m.ItemId = @itemId ORDER BY m.SentDate DESC, m.EmailMessageId DESC",
				new MySqlParameter( "@itemType", ( int )itemType ), new MySqlParameter( "@itemId", itemId ) );
		}

		/// <summary>
		/// The direct casts need non-NULL values in these columns. Only Body tolerates NULL,
		/// becoming an empty string, and it is read only when the row's table has a Body column.
		/// </summary>
		public static EmailMessage EmailMessageFromDataRow( DataRow row )
		{
			EmailMessage email = new EmailMessage();
			email.EmailMessageId = ( int )row["EmailMessageId"];
			email.ItemType = ( ItemTypes )( int )row["ItemType"];
			email.ItemId = ( int )row["ItemId"];
			email.IsIncomingMessage = ( bool )row["IsIncomingMessage"];
			email.IsAutoReply = ( bool )row["IsAutoReply"];
			email.PubliclyViewable = ( bool )row["PubliclyViewable"];
			email.EmailFrom = ( string )row["EmailFrom"];
			email.EmailTo = ( string )row["EmailTo"];
			email.Subject = ( string )row["Subject"];
			email.SentDate = ( DateTime )row["SentDate"];
			email.HasAttachments = ( bool )row["HasAttachments"];
			email.UserId = ( int )row["UserId"];
			if( row.Table.Columns.Contains( "Body" ) )
			{
				email.Body = row["Body"] as string ?? string.Empty;
				email.IsHtml = ( bool )row["IsHtml"];
			}
			return email;
		}

		/// <summary>
		/// Stores a new message and gives it its id.
		/// </summary>
		public void Add( EmailMessage email )
		{
			// Null strings are stored as empty text. The id comes from LAST_INSERT_ID on the same
			// connection.
			email.EmailMessageId = Convert.ToInt32( SqlHelper.ExecuteScalar( DataTools.GetConnectionString(), CommandType.Text,
				"INSERT INTO EmailMessages (ItemType, ItemId, IsIncomingMessage, IsAutoReply, PubliclyViewable, EmailFrom, EmailTo, Subject, Body, IsHtml, SentDate, HasAttachments, UserId) " +
				"VALUES (@itemType, @itemId, @incoming, @autoReply, @public, @from, @to, @subject, @body, @isHtml, @sent, @attachments, @userId); SELECT LAST_INSERT_ID();",
				new MySqlParameter( "@itemType", ( int )email.ItemType ), new MySqlParameter( "@itemId", ( object )email.ItemId ), new MySqlParameter( "@incoming", email.IsIncomingMessage ),
				new MySqlParameter( "@autoReply", email.IsAutoReply ), new MySqlParameter( "@public", email.PubliclyViewable ), new MySqlParameter( "@from", email.EmailFrom ?? string.Empty ),
				new MySqlParameter( "@to", email.EmailTo ?? string.Empty ), new MySqlParameter( "@subject", email.Subject ?? string.Empty ), new MySqlParameter( "@body", email.Body ?? string.Empty ),
				new MySqlParameter( "@isHtml", email.IsHtml ), new MySqlParameter( "@sent", email.SentDate ), new MySqlParameter( "@attachments", email.HasAttachments ),
				new MySqlParameter( "@userId", ( object )email.UserId ) ) );
		}

		/// <summary>
		/// Deletes the message with its attachments and the marks of the users who read it.
		/// </summary>
		public void Delete( int emailMessageId )
		{
			// Attachments and read marks are removed before the message itself, all in one command
			// but without a transaction.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text,
				"DELETE FROM Attachments WHERE EmailMessageId = @id; DELETE FROM UserReadEmailMessages WHERE EmailMessageId = @id; DELETE FROM EmailMessages WHERE EmailMessageId = @id",
				new MySqlParameter( "@id", emailMessageId ) );
		}

		/// <summary>
		/// The message as an HTML page: sender, recipients, date and subject, the body (a text
		/// body as HTML), and a link to each attachment on the local request handler's port.
		/// </summary>
		public static string GetHTMLMessage( EmailMessage email, int port )
		{
			// Header values are HTML-encoded, but an HTML body goes in as stored, while TextHelper
			// converts a text body. The date uses the current culture's short date and time
			// pattern.
			StringBuilder html = new StringBuilder( "<html><body><table>" );
			html.Append( "<tr><td><b>From:</b></td><td>" ).Append( WebUtility.HtmlEncode( email.EmailFrom ) ).Append( "</td></tr>" );
			html.Append( "<tr><td><b>To:</b></td><td>" ).Append( WebUtility.HtmlEncode( email.EmailTo ) ).Append( "</td></tr>" );
			html.Append( "<tr><td><b>Sent:</b></td><td>" ).Append( email.SentDate.ToString( "g" ) ).Append( "</td></tr>" );
			html.Append( "<tr><td><b>Subject:</b></td><td>" ).Append( WebUtility.HtmlEncode( email.Subject ) ).Append( "</td></tr></table><hr>" );
			html.Append( email.IsHtml ? email.Body : TextHelper.ConvertTextToHtml( email.Body ) );
			using( DataTable attachments = new Attachments().GetAttachments( email.EmailMessageId, 0, 0 ).Tables[0] )
			{
				// The rule line appears only when there is at least one attachment.
				if( attachments.Rows.Count > 0 )
				{
					html.Append( "<hr>" );
				}
				foreach( DataRow row in attachments.Rows )
				{
					html.AppendFormat( "<a href=\"http://127.0.0.1:{0}/attachments/{1}\">{2}</a><br>", port, row["AttachmentId"], WebUtility.HtmlEncode( ( string )row["FileName"] ) );
				}
			}
			return html.Append( "</body></html>" ).ToString();
		}

		/// <summary>
		/// The number of messages GetPage lists (column EmailCount).
		/// </summary>
		public DataSet GetTotalEmailMessagesCount( PageIdType pageIdType, User user )
		{
			// Runs GetPage with a page size of 0. The count is therefore taken after the
			// permission check and matches what the pages show, at the cost of loading every
			// matching message.
			DataSet result = new DataSet();
			result.Tables.Add().Columns.Add( "EmailCount", typeof( int ) );
			using( DataSet page = GetPage( pageIdType, 0, 0, user ) )
			{
				result.Tables[0].Rows.Add( page.Tables[0].Rows.Count );
			}
			return result;
		}

		/// <summary>
		/// The messages the user's e-mail filters and search let through, of the items of the
		/// selected project (and its subprojects when they are shown) on the projects tree, else of
		/// every item, in the projects where the user's role may see the kind's e-mails; sorted by
		/// the user's sort, newest first by default. A page size of 0 gives every message.
		/// </summary>
		public DataSet GetPage( PageIdType pageIdType, int pageNumber, int pageSize, User user )
		{
			UserSettings settings = user.Settings;
			EmailsFilter filter = settings.EmailsFilterSettings;
			// The range is given today's date before its values are read below.
			filter.SentDateRange.SetBounds( DateTime.Today );
			// The always-true start lets each filter append its condition with AND.
			StringBuilder where = new StringBuilder( " WHERE 1 = 1" );
			List<MySqlParameter> parameters = new List<MySqlParameter>();
			// When both directions are set, there is no direction filter. Otherwise Incoming alone
			// keeps incoming messages, and any other value, including neither flag, keeps outgoing
			// ones.
			if( filter.Direction != ( EmailsFilter.DirectionFlags.Incoming | EmailsFilter.DirectionFlags.Outgoing ) )
			{
				where.Append( " AND m.IsIncomingMessage = " ).Append( filter.Direction == EmailsFilter.DirectionFlags.Incoming ? "1" : "0" );
			}
			// The same rule applies here: both flags mean no filter, Yes alone keeps public
			// messages, and anything else keeps non-public ones.
			if( filter.PubliclyViewable != ( EmailsFilter.PubliclyViewableFlags.Yes | EmailsFilter.PubliclyViewableFlags.No ) )
			{
				where.Append( " AND m.PubliclyViewable = " ).Append( filter.PubliclyViewable == EmailsFilter.PubliclyViewableFlags.Yes ? "1" : "0" );
			}
			// When no kind is selected the list becomes IN (-1), which matches no message and
			// keeps the SQL valid.
			List<string> itemTypes = new List<string>();
			foreach( ItemTypes itemType in new[] { ItemTypes.Defect, ItemTypes.Feature, ItemTypes.Task, ItemTypes.Incident } )
			{
				// Each kind is one bit: 1 shifted left by the kind's value. A kind whose value is
				// 2 is included when the bit with value 4 is set in IncludeItemTypes.
				if( ( ( int )filter.IncludeItemTypes & ( 1 << ( int )itemType ) ) != 0 )
				{
					itemTypes.Add( ( ( int )itemType ).ToString() );
				}
			}
			where.Append( " AND m.ItemType IN (" ).Append( itemTypes.Count == 0 ? "-1" : string.Join( ", ", itemTypes ) ).Append( ")" );
			// Archived comes from the item's row in the union, not from the message.
			if( !filter.IncludeArchived )
			{
				where.Append( " AND i.Archived = 0" );
			}
			if( filter.SentDateRange.UseFromDate )
			{
				where.Append( " AND m.SentDate >= @from" );
				parameters.Add( new MySqlParameter( "@from", filter.SentDateRange.FromDate ) );
			}
			if( filter.SentDateRange.UseToDate )
			{
				where.Append( " AND m.SentDate <= @to" );
				parameters.Add( new MySqlParameter( "@to", filter.SentDateRange.ToDate ) );
			}
			// A search on a field outside SearchFields is ignored, not reported.
			if( !string.IsNullOrEmpty( settings.EmailsSearchString ) && Array.IndexOf( SearchFields, settings.EmailsSearchField ) >= 0 )
			{
				where.Append( " AND m." ).Append( settings.EmailsSearchField ).Append( " LIKE @search" );
				parameters.Add( new MySqlParameter( "@search", "%" + settings.EmailsSearchString + "%" ) );
			}
			int projectId = settings.UserView.SelectedProjectId;
			// Only the project page with a selected project narrows by project. When subprojects
			// are shown, an item also matches when its project's Path contains the id between
			// pipes; for project 7, that is "|7|".
			if( pageIdType == PageIdType.Project && projectId > 0 )
			{
				where.Append( settings.SubprojectItemsVisible ? " AND (i.ProjectId = @projectId OR p.Path LIKE CONCAT('%|', @projectId, '|%'))" : " AND i.ProjectId = @projectId" );
				parameters.Add( new MySqlParameter( "@projectId", ( object )projectId ) );
			}
			// Only the first saved sort counts. ItemTypeName is filled in after the query, so
			// sorting by it uses ItemType instead, and an unlisted field falls back to newest
			// first. The message id always breaks ties; "Subject" descending gives "Subject DESC,
			// m.EmailMessageId DESC".
			string sort = settings.WindowSettings.MainWindow.EmailsSortStrings[0];
			string sortField = sort.GetSortDisregardingDirection();
			sortField = sortField == "ItemTypeName" ? "ItemType" : sortField;
			string orderBy = Array.IndexOf( SortFields, sortField ) >= 0 ? sortField + ( sort.IsSortAscending() ? "" : " DESC" ) : "SentDate DESC";

			DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text,
				MessageSelect + ", i.Name AS ItemName, i.ProjectId, p.Name AS ProjectName FROM EmailMessages m JOIN " + ItemsSelect + " i ON i.ItemType = m.ItemType AND i.ItemId = m.ItemId " +
				"LEFT JOIN Projects p ON p.ProjectId = i.ProjectId" + where + " ORDER BY " + orderBy + ", m.EmailMessageId DESC", parameters.ToArray() );
			DataTable table = ds.Tables[0];
			// This column is added after the query because the names come from
			// Items.GetItemTypeNames, not from the database.
			table.Columns.Add( "ItemTypeName", typeof( string ) );
			// Rows.Find below requires this table's primary key to be the item type.
			DataTable itemTypeNames = Telrino.OnTime.Settings.Items.GetItemTypeNames( GlobalSettings.Get() );
			int index = 0;
			// Select() returns a snapshot array, so rows can be removed from the table inside the
			// loop, which iterating Rows directly would not allow.
			foreach( DataRow row in table.Select() )
			{
				// The feature name is built from the kind: a kind K parses K + "sEmails".
				// Enum.Parse throws if SecuredProjectFeatures has no such member.
				SecuredProjectFeatures emailsFeature = ( SecuredProjectFeatures )Enum.Parse( typeof( SecuredProjectFeatures ), OnTimeItems.Kinds[( int )row["ItemType"]] + "sEmails" );
				// Permission is checked first, so index counts only visible rows, and pageNumber
				// is zero-based. With pageSize 25 and pageNumber 1, visible rows 25 to 49
				// (counting from 0) are kept, since each gives 1 when divided by 25. A page size
				// of 0 skips paging.
				if( !user.Permissions.HasProjectFeatureAccess( ( int )row["ProjectId"], emailsFeature ) || ( pageSize > 0 && index++ / pageSize != pageNumber ) )
				{
					table.Rows.Remove( row );
					continue;
				}
				row["ItemTypeName"] = itemTypeNames.Rows.Find( row["ItemType"] )["ResourceName"];
			}
			// Fill leaves rows unchanged and the ItemTypeName writes mark them modified; this
			// marks them unchanged again. The removed rows are already gone from the table.
			table.AcceptChanges();
			return ds;
		}
	}
}
