/*
 * Lists one item's e-mail messages and renders the selected one as HTML in a browser pane below
 * the list. RefreshEmailList clears both parts and checks the user's permission for the e-mail
 * feature of the item's kind in the project. It then loads rows and keeps each message id in its
 * row's Tag. Selecting a row loads that message by id and builds its HTML with the local
 * attachment server's port.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The e-mails tab of an item: its messages (sender, subject, date), newest first, when the
	/// user's role may see the kind's e-mails in the item's project, and the selected one shown
	/// under them.
	/// </summary>
	public class EmailListControl : UserControl
	{
		private readonly ListView emailsListView = new ListView();
		private readonly WebBrowserControl previewWebBrowser = new WebBrowserControl();

		public EmailListControl()
		{
			emailsListView.Dock = DockStyle.Top;
			emailsListView.Height = 150;
			emailsListView.View = System.Windows.Forms.View.Details;
			emailsListView.FullRowSelect = true;
			emailsListView.MultiSelect = false;
			emailsListView.Columns.Add( "From", 200 );
			emailsListView.Columns.Add( "Subject", 400 );
			emailsListView.Columns.Add( "Sent", 150 );
			emailsListView.SelectedIndexChanged += emailsListView_SelectedIndexChanged;
			previewWebBrowser.Dock = DockStyle.Fill;
			Controls.Add( previewWebBrowser );
			// Added after the browser, so docking places the list at the top first and the browser
			// fills what is left.
			Controls.Add( emailsListView );
		}

		public User CurrentUser { get; set; }

		/// <summary>
		/// Lists the messages of the item (none for item id -1).
		/// </summary>
		public void RefreshEmailList( int itemId, ItemTypes itemType, int projectId, User user )
		{
			emailsListView.Items.Clear();
			// The preview is cleared on every refresh, including when nothing ends up listed.
			previewWebBrowser.ShowHTML( string.Empty );
			// Builds the feature name from the item type's number: 0 gives DefectsEmails, 1
			// FeaturesEmails, 2 TasksEmails and 3 IncidentsEmails. Values outside 0 to 3 fall
			// outside the array. This runs even for item id -1.
			SecuredProjectFeatures emailsFeature = ( SecuredProjectFeatures )Enum.Parse( typeof( SecuredProjectFeatures ), new[] { "Defects", "Features", "Tasks", "Incidents" }[( int )itemType] + "Emails" );
			// The user is consulted only for a positive item id, because the id test comes first.
			if( itemId <= 0 || !user.Permissions.HasProjectFeatureAccess( projectId, emailsFeature ) )
			{
				return;
			}
			using( DataSet ds = new EmailMessages().GetByItem( itemType, itemId ) )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					ListViewItem item = new ListViewItem( new[] { ( string )row["EmailFrom"], ( string )row["Subject"], ( ( DateTime )row["SentDate"] ).ToString( "g" ) } );
					// The selection handler casts this message id back to int to load the full
					// message.
					item.Tag = row["EmailMessageId"];
					emailsListView.Items.Add( item );
				}
			}
		}

		private void emailsListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			// No selection, or a cleared one, leaves the current preview in place.
			if( emailsListView.SelectedItems.Count != 1 )
			{
				return;
			}
			using( DataSet ds = new EmailMessages().GetById( ( int )emailsListView.SelectedItems[0].Tag ) )
			{
				if( ds.Tables[0].Rows.Count > 0 )
				{
					// Port points the message's attachment links at the loopback server, which
					// serves only after LocalRequestHandler.Init has run.
					previewWebBrowser.ShowHTML( EmailMessages.GetHTMLMessage( EmailMessages.EmailMessageFromDataRow( ds.Tables[0].Rows[0] ), LocalRequestHandler.Port ) );
				}
			}
		}
	}
}
