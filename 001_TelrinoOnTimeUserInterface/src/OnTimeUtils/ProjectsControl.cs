/*
 * Shows the project selected in the trees, with its fields and subprojects, and lets the user
 * browse, add, edit and delete that project's wiki pages. ShowDetails reads the project's row from
 * the data set the main window assigns and labels its values with the cached project field
 * definitions. RefreshWikiPages reloads the page list from the database, and ShowPage loads the
 * chosen page. An edit starts from New, or from Edit after taking the page's lock, and ends in
 * EndEdit through Save or Cancel; EndEdit gives the lock back and reloads the list. Whether
 * _editedPage is null is the only state that switches the toolbar, the text boxes and the page
 * list between viewing and editing. VerifyItemLeave must run before anything replaces the shown
 * page, so that an open edit is saved or dropped and its lock returned.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Telrino.Common.Utilities;
using Telrino.WinControls;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;


namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	/// <summary>
	/// The Projects main tab: the details of the project selected in the trees (its fields, as
	/// the project fields name them, and its subprojects) and the project's wiki: its pages, one
	/// shown at a time, added, edited under the page's lock and deleted, over the wiki history.
	/// </summary>
	[System.CLSCompliant( false )]
	public class ProjectsControl : MainTabControl
	{
		private GroupBox gbDetails;
		private ListView lvDetails;
		private ColumnHeader chField;
		private ColumnHeader chValue;
		private ListBox lbSubprojects;
		private SplitContainer splitContainer;
		private AxoToolStrip tsWiki;
		private ToolStripButton tsbNewPage;
		private ToolStripButton tsbEditPage;
		private ToolStripButton tsbSavePage;
		private ToolStripButton tsbCancelEdit;
		private ToolStripButton tsbDeletePage;
		private ListBox lbPages;
		private TextBox tbTitle;
		private AxoHTMLEdit htmlBody;
		private ProjectWikiHistoryControl wikiHistoryControl;

		/// <summary>
		/// A page or project of the lists: its id, shown by its text.
		/// </summary>
		private sealed class ComboBoxItem
		{
			public readonly int Id;
			public readonly string Text;

			public ComboBoxItem( int id, string text )
			{
				Id = id;
				Text = text;
			}

			public override string ToString()
			{
				return Text;
			}
		}

		/// <summary>
		/// Data-layer helpers kept for the control's lifetime; every page read, save and delete and
		/// every lock call goes through them.
		/// </summary>
		private readonly WikiPages _wikiPages = new WikiPages();
		private readonly LockManager _lockManager = new LockManager();
		/// <summary>
		/// Assigned from outside through ProjectsDataSet. GetProjectRow looks only in its first
		/// table, so a null set or one with no tables makes every project count as not found.
		/// </summary>
		private DataSet _projectsDataSet;
		/// <summary>
		/// Cached field definitions. Null means ShowDetails reads them again; RefreshControl(true)
		/// and ResetDatasets clear the cache.
		/// </summary>
		private DataSet _projectFields;
		/// <summary>
		/// The project whose pages are listed (-1: none yet).
		/// </summary>
		private int _wikiProjectId = -1;
		/// <summary>
		/// The page being edited (a new one has id 0), null while none is; _lockId is its lock.
		/// </summary>
		private WikiPage _editedPage;
		/// <summary>
		/// 0 while no lock is held. ReleaseLock calls the lock manager only for a positive id and
		/// then sets it back to 0.
		/// </summary>
		private int _lockId;
		/// <summary>
		/// True while RefreshWikiPages refills lbPages, so the selection changes it causes do not
		/// each call ShowPage; ShowPage runs once at the end instead.
		/// </summary>
		private bool _loadingPages;

		public ProjectsControl()
		{
			_mainTab = MainTabs.Projects;
			InitializeComponent();
		}

		#region Properties and events

		public DataSet ProjectsDataSet
		{
			get { return _projectsDataSet; }
			set
			{
				_projectsDataSet = value;
				// SelectedProjectId reads the current user's settings, so details are not shown
				// before a user is set; OnLoad shows them later.
				if( _currentUser != null )
				{
					ShowDetails();
				}
			}
		}

		protected override SplitContainer _splitContainer
		{
			get { return splitContainer; }
		}

		/// <summary>
		/// The tab has no auto-refresh menu.
		/// </summary>
		protected override ToolStripSplitButton _refreshToolStripSplitButton
		{
			get { return null; }
		}

		/// <summary>
		/// Raised with the project chosen among the subprojects, which the user settings then hold.
		/// </summary>
		public event EventHandler SelectedProjectChanged;

		private void OnSelectedProjectChanged()
		{
			EventHandler handler = SelectedProjectChanged;
			if( handler != null )
			{
				handler( this, EventArgs.Empty );
			}
		}

		private int SelectedProjectId
		{
			get { return _currentUser.Settings.UserView.SelectedProjectId; }
		}

		private int SelectedPageId
		{
			// 0 means no page is selected. Callers treat SelectedPageId > 0 as "a stored page is
			// shown".
			get { return lbPages.SelectedItem == null ? 0 : ( ( ComboBoxItem )lbPages.SelectedItem ).Id; }
		}

		#endregion

		#region Main window API

		/// <summary>
		/// Shows the selected project again; hitDatabase reads its fields and wiki pages again
		/// from the database, which is done anyway when the project is not the one shown.
		/// </summary>
		public void RefreshControl( bool hitDatabase )
		{
			// The edit is closed first because ShowDetails and RefreshWikiPages replace the shown
			// title and body. Skipping this would drop unsaved text and keep the page's lock.
			VerifyItemLeave();
			if( hitDatabase )
			{
				_projectFields = null;
			}
			ShowDetails();
			// Example: the tree moves from project 5 to project 7, so _wikiProjectId is 5 and
			// SelectedProjectId is 7. The pages are reloaded even without hitDatabase, and the
			// first page is shown unless a page keeps the old selected id.
			if( hitDatabase || _wikiProjectId != SelectedProjectId )
			{
				RefreshWikiPages( SelectedPageId );
			}
		}

		/// <summary>
		/// Ends the edit of a wiki page: a changed page is saved when the user says so, and the
		/// page's lock is given back.
		/// </summary>
		public void VerifyItemLeave()
		{
			if( _editedPage == null )
			{
				return;
			}
			// A null title or body counts as empty, so an untouched page that has no body is not
			// seen as changed.
			bool changed = tbTitle.Text != ( _editedPage.Title ?? string.Empty ) || htmlBody.HTML != ( _editedPage.Body ?? string.Empty );
			// The edit is discarded here when nothing changed, when the user answers No, or when
			// SavePage fails (no title, or a required comment was refused). A successful SavePage
			// already ends the edit itself.
			if( !changed || MessageBox.Show( _rm.GetString( "projectsControl_SaveWikiPage_Message" ), _rm.GetString( "featuresControl_Message_SaveChanges" ), MessageBoxButtons.YesNo ) != DialogResult.Yes || !SavePage() )
			{
				EndEdit( _editedPage.WikiPageId );
			}
		}

		/// <summary>
		/// Applies the wiki height the user options may have reset.
		/// </summary>
		public void SetUserPreferences()
		{
			RefreshSplitLayout();
		}

		public void SaveUserSettings()
		{
			// The splitter position is stored as the wiki height; SetUserPreferences applies the
			// stored height again.
			_currentUser.Settings.WindowSettings.MainWindow.ProjectWikiHeight = splitContainer.SplitterDistance;
		}

		public override void RefreshData()
		{
			RefreshControl( true );
		}

		public override void ResetDatasets()
		{
			_projectFields = null;
			// -1 matches no project, so the next RefreshControl reloads the pages even without
			// hitDatabase.
			_wikiProjectId = -1;
		}

		/// <summary>
		/// Items do not show on this tab, so their changes leave it as it is.
		/// </summary>
		protected override void ItemUpdatedRefreshData( ItemUpdatedEventArgs ea )
		{
		}

		protected override void ItemUpdatedResetData( ItemUpdatedEventArgs ea )
		{
		}

		#endregion

		#region Details

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Every later step reads the current user's settings or permissions, so nothing is
			// loaded without a user.
			if( _currentUser == null )
			{
				return;
			}
			// Replaces the "res_" placeholder texts set in InitializeComponent with the resource
			// strings.
			Utils.LocalizeControls( this, _rm, "res_" );
			RefreshSplitLayout();
			RefreshControl( true );
		}

		private DataRow GetProjectRow( int projectId )
		{
			if( _projectsDataSet == null || _projectsDataSet.Tables.Count == 0 )
			{
				return null;
			}
			// The filter is built from the integer id; the first matching row is used.
			DataRow[] rows = _projectsDataSet.Tables[0].Select( "ProjectId = " + projectId );
			return rows.Length == 0 ? null : rows[0];
		}

		/// <summary>
		/// The group shows the project's name; the list its fields that the projects' rows hold,
		/// labelled as the project fields are, dates before 1900 left blank.
		/// </summary>
		private void ShowDetails()
		{
			lvDetails.Items.Clear();
			lbSubprojects.Items.Clear();
			DataRow project = GetProjectRow( SelectedProjectId );
			gbDetails.Text = project == null ? _rm.GetString( "allProjects" ) : project["Name"].ToString();
			if( project == null )
			{
				return;
			}
			if( _projectFields == null )
			{
				_projectFields = new Fields().GetByRecordType( FieldRecordTypes.Project );
			}
			foreach( DataRow field in _projectFields.Tables[0].Rows )
			{
				string column = field["TableFieldName"].ToString();
				// The field list sets the order and the labels, but only fields that have a column
				// in the projects table are shown.
				if( !project.Table.Columns.Contains( column ) )
				{
					continue;
				}
				object value = project[column];
				string text = value.ToString();
				if( value is DateTime )
				{
					// A date not later than OnTimeConstants.MinValidDate shows as an empty cell.
					text = ( DateTime )value > OnTimeConstants.MinValidDate ? ( ( DateTime )value ).ToShortDateString() : string.Empty;
				}
				else if( value is bool )
				{
					text = _rm.GetString( ( bool )value ? "yes" : "no" );
				}
				lvDetails.Items.Add( new ListViewItem( new[] { field["FieldLabel"].ToString(), text } ) );
			}
			// Children are found by ParentId and sorted by name. Each item keeps its id so that a
			// double-click can select that project.
			foreach( DataRow child in _projectsDataSet.Tables[0].Select( "ParentId = " + SelectedProjectId, "Name" ) )
			{
				lbSubprojects.Items.Add( new ComboBoxItem( ( int )child["ProjectId"], child["Name"].ToString() ) );
			}
		}

		private void lbSubprojects_DoubleClick( object sender, EventArgs e )
		{
			ComboBoxItem item = lbSubprojects.SelectedItem as ComboBoxItem;
			if( item == null )
			{
				return;
			}
			// The settings are written before the event is raised, so handlers that read the
			// selected project see the new one; the selection is marked as not a favorite.
			_currentUser.Settings.UserView.SelectedProjectId = item.Id;
			_currentUser.Settings.UserView.SelectedProjectIsFavorite = false;
			OnSelectedProjectChanged();
		}

		#endregion

		#region Wiki

		/// <summary>
		/// Lists the selected project's pages again and shows the page with the id (the first
		/// page when it is gone).
		/// </summary>
		private void RefreshWikiPages( int wikiPageId )
		{
			// Stored first so that RefreshControl can later tell whether the listed pages belong
			// to the selected project.
			_wikiProjectId = SelectedProjectId;
			_loadingPages = true;
			lbPages.Items.Clear();
			// When there is no project row, as with all projects, the list stays empty and the
			// history list is refreshed with -1.
			if( GetProjectRow( _wikiProjectId ) != null )
			{
				using( DataSet pages = _wikiPages.GetByProjectId( _wikiProjectId ) )
				{
					foreach( DataRow row in pages.Tables[0].Rows )
					{
						ComboBoxItem item = new ComboBoxItem( ( int )row["WikiPageId"], row["Title"].ToString() );
						lbPages.Items.Add( item );
						if( item.Id == wikiPageId )
						{
							// Selecting the item here does not show the page yet, because
							// _loadingPages is set.
							lbPages.SelectedItem = item;
						}
					}
				}
				// Example: the page with id 12 was deleted elsewhere, so no item matches and the
				// first page is selected.
				if( lbPages.SelectedIndex < 0 && lbPages.Items.Count > 0 )
				{
					lbPages.SelectedIndex = 0;
				}
				wikiHistoryControl.RefreshHistoryList( _wikiProjectId );
			}
			else
			{
				wikiHistoryControl.RefreshHistoryList( -1 );
			}
			_loadingPages = false;
			ShowPage();
		}

		private void ShowPage()
		{
			// The page is read from the database each time it is shown, not taken from the list
			// row.
			WikiPage page = SelectedPageId > 0 ? _wikiPages.GetWikiPageById( SelectedPageId ) : null;
			tbTitle.Text = page == null ? string.Empty : page.Title;
			htmlBody.HTML = page == null ? string.Empty : page.Body;
			if( wikiHistoryControl.Enabled )
			{
				wikiHistoryControl.CurrentWikiPageId = SelectedPageId;
			}
			RefreshWikiToolbar();
		}

		private void RefreshWikiToolbar()
		{
			bool editing = _editedPage != null;
			// Adding, editing and deleting all need a real project and the WikiPages_AddUpdate
			// permission for it.
			bool canEdit = GetProjectRow( SelectedProjectId ) != null && _currentUser.Permissions.HasProjectFeatureAccess( SelectedProjectId, SecuredProjectFeatures.WikiPages_AddUpdate );
			tsbNewPage.Enabled = canEdit && !editing;
			tsbEditPage.Enabled = tsbDeletePage.Enabled = canEdit && !editing && SelectedPageId > 0;
			tsbSavePage.Enabled = tsbCancelEdit.Enabled = editing;
			// The boxes are writable, and the page list is disabled, only during an edit, so the
			// selection cannot change under an open edit.
			tbTitle.ReadOnly = htmlBody.ReadOnly = !editing;
			lbPages.Enabled = !editing;
		}

		private void lbPages_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( !_loadingPages )
			{
				ShowPage();
			}
		}

		/// <summary>
		/// Takes the page's lock; false, after telling who holds it, when another session does.
		/// </summary>
		private bool AcquireLock( int wikiPageId )
		{
			string lockedBy;
			// A lock id of 0 means the lock was refused; lockedBy may then name the user who holds
			// it.
			_lockId = _lockManager.AcquireLock( wikiPageId, LockTypes.WikiPage, _currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out lockedBy );
			if( _lockId == 0 )
			{
				MessageBox.Show( !string.IsNullOrEmpty( lockedBy ) ? string.Format( _rm.GetString( "lockManager_LockFailed_Message_UserName" ), lockedBy ) : _rm.GetString( "lockManager_LockFailed_Message" ), _rm.GetString( "lockManager_LockFailed_Header" ) );
				return false;
			}
			return true;
		}

		private void ReleaseLock()
		{
			if( _lockId > 0 )
			{
				_lockManager.ReleaseLock( _lockId );
				_lockId = 0;
			}
		}

		private void tsbNewPage_Click( object sender, EventArgs e )
		{
			// A new page keeps id 0 and takes no lock; SavePage treats id 0 as an insert.
			_editedPage = new WikiPage { ProjectId = SelectedProjectId, CreatedById = _currentUser.UserId, CreatedByType = UserTypes.Standard };
			tbTitle.Text = string.Empty;
			htmlBody.HTML = string.Empty;
			RefreshWikiToolbar();
			tbTitle.Focus();
		}

		private void tsbEditPage_Click( object sender, EventArgs e )
		{
			WikiPage page = _wikiPages.GetWikiPageById( SelectedPageId );
			// When the page is gone or its lock is refused, the control stays in view mode.
			if( page == null || !AcquireLock( page.WikiPageId ) )
			{
				return;
			}
			_editedPage = page;
			tbTitle.Text = page.Title;
			htmlBody.HTML = page.Body;
			RefreshWikiToolbar();
		}

		private void tsbSavePage_Click( object sender, EventArgs e )
		{
			SavePage();
		}

		private void tsbCancelEdit_Click( object sender, EventArgs e )
		{
			// Cancel discards the edit. For a new page the id is 0, so the first page is shown
			// afterwards.
			EndEdit( _editedPage.WikiPageId );
		}

		/// <summary>
		/// Stores the page being edited; a changed page is stored with a comment when the system
		/// options ask for one. False when the page has no title or a required comment is not
		/// given: the edit goes on.
		/// </summary>
		private bool SavePage()
		{
			if( tbTitle.Text.Trim().Length == 0 )
			{
				MessageBox.Show( _rm.GetString( "projectsControl_WikiPageTitleRequired" ), _rm.GetString( "featuresControl_Message_SaveChanges" ) );
				return false;
			}
			// Only an update of a stored page can ask for a comment; a new page never does.
			bool update = _editedPage.WikiPageId > 0;
			Comment comment = null;
			if( update && _gs.AskForCommentSaveWikiPages )
			{
				using( AddCommentForm f = new AddCommentForm() )
				{
					f.CurrentUser = _currentUser;
					f.ItemId = _editedPage.WikiPageId;
					f.ItemType = Comment.CommentItemType.WikiPage;
					f.CommentType = Comment.CommentType.Plain;
					f.SaveComment = false;
					// Cancelling the dialog stops the save only when comments are required;
					// otherwise the save goes on with whatever comment the form returns.
					if( f.ShowDialog() == DialogResult.Cancel && _gs.RequireCommentSaveWikiPages )
					{
						MessageBox.Show( _rm.GetString( "comment_CommentRequired_Message" ), _rm.GetString( "comment_CommentRequired_Header" ), MessageBoxButtons.OK );
						return false;
					}
					comment = f.Comment;
				}
			}
			if( comment != null )
			{
				new Comments().AddComment( comment, false );
			}
			_editedPage.Title = tbTitle.Text.Trim();
			_editedPage.Body = htmlBody.HTML;
			if( update )
			{
				_editedPage.LastUpdatedById = _currentUser.UserId;
				_editedPage.LastUpdatedByType = UserTypes.Standard;
				_editedPage.LastUpdatedDateTime = DateTime.Now;
			}
			else
			{
				_editedPage.CreatedDateTime = DateTime.Now;
			}
			// After the save, EndEdit selects the page again by _editedPage.WikiPageId.
			_wikiPages.Save( _editedPage, _currentUser, null, comment, update );
			// The edit is ended before returning true, so VerifyItemLeave does not end it a second
			// time.
			EndEdit( _editedPage.WikiPageId );
			return true;
		}

		/// <summary>
		/// Leaves the edit, gives the lock back and lists the pages again with the page shown.
		/// </summary>
		private void EndEdit( int wikiPageId )
		{
			// For a new page the lock id is 0, so ReleaseLock does nothing.
			ReleaseLock();
			_editedPage = null;
			RefreshWikiPages( wikiPageId );
		}

		private void tsbDeletePage_Click( object sender, EventArgs e )
		{
			WikiPage page = _wikiPages.GetWikiPageById( SelectedPageId );
			// Deleting needs the page to exist, the user's confirmation and the page's lock; if
			// any of these fails, everything stays as it is.
			if( page == null || MessageBox.Show( string.Format( _rm.GetString( "projectsControl_DeleteWikiPage_Message" ), page.Title ), _rm.GetString( "main_Message_ConfirmDelete" ), MessageBoxButtons.YesNo ) != DialogResult.Yes || !AcquireLock( page.WikiPageId ) )
			{
				return;
			}
			try
			{
				_wikiPages.Delete( page, _currentUser );
			}
			finally
			{
				// The lock is given back even when Delete throws.
				ReleaseLock();
			}
			// 0 matches no page, so the first remaining page is shown.
			RefreshWikiPages( 0 );
		}

		private void wikiHistoryControl_WikiPageReverted( object sender, ProjectWikiHistoryControl.WikiPageRevertedEventArgs e )
		{
			// After a revert in the history control, the pages are reloaded with the reverted page
			// selected.
			RefreshWikiPages( e.WikiPageId );
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			gbDetails = new GroupBox();
			lvDetails = new ListView();
			chField = new ColumnHeader();
			chValue = new ColumnHeader();
			lbSubprojects = new ListBox();
			splitContainer = new SplitContainer();
			tsWiki = new AxoToolStrip();
			tsbNewPage = new ToolStripButton();
			tsbEditPage = new ToolStripButton();
			tsbSavePage = new ToolStripButton();
			tsbCancelEdit = new ToolStripButton();
			tsbDeletePage = new ToolStripButton();
			lbPages = new ListBox();
			tbTitle = new TextBox();
			htmlBody = new AxoHTMLEdit();
			wikiHistoryControl = new ProjectWikiHistoryControl();
			gbDetails.SuspendLayout();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			tsWiki.SuspendLayout();
			SuspendLayout();
			// 
			// gbDetails
			// 
			gbDetails.Controls.Add( lvDetails );
			gbDetails.Controls.Add( lbSubprojects );
			gbDetails.Dock = DockStyle.Top;
			gbDetails.FlatStyle = FlatStyle.System;
			gbDetails.Name = "gbDetails";
			gbDetails.Size = new Size( 600, 140 );
			gbDetails.TabIndex = 0;
			gbDetails.TabStop = false;
			// 
			// lvDetails
			// 
			lvDetails.Columns.AddRange( new ColumnHeader[] { chField, chValue } );
			lvDetails.Dock = DockStyle.Fill;
			lvDetails.FullRowSelect = true;
			lvDetails.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			lvDetails.Name = "lvDetails";
			lvDetails.TabIndex = 0;
			lvDetails.View = System.Windows.Forms.View.Details;
			chField.Text = "res_projectsControl_FieldColumn";
			chField.Width = 150;
			chValue.Text = "res_projectsControl_ValueColumn";
			chValue.Width = 250;
			// 
			// lbSubprojects
			// 
			lbSubprojects.Dock = DockStyle.Right;
			lbSubprojects.IntegralHeight = false;
			lbSubprojects.Name = "lbSubprojects";
			lbSubprojects.Size = new Size( 180, 120 );
			lbSubprojects.TabIndex = 1;
			lbSubprojects.DoubleClick += lbSubprojects_DoubleClick;
			// 
			// splitContainer
			// 
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Name = "splitContainer";
			splitContainer.Orientation = Orientation.Horizontal;
			splitContainer.Panel1.Controls.Add( htmlBody );
			splitContainer.Panel1.Controls.Add( tbTitle );
			splitContainer.Panel1.Controls.Add( lbPages );
			splitContainer.Panel1.Controls.Add( tsWiki );
			splitContainer.Panel2.Controls.Add( wikiHistoryControl );
			splitContainer.Size = new Size( 600, 460 );
			splitContainer.SplitterDistance = 300;
			splitContainer.TabIndex = 1;
			// 
			// tsWiki
			// 
			tsWiki.GripStyle = ToolStripGripStyle.Hidden;
			tsWiki.Items.AddRange( new ToolStripItem[] { tsbNewPage, tsbEditPage, tsbSavePage, tsbCancelEdit, tsbDeletePage } );
			tsWiki.Name = "tsWiki";
			tsWiki.RenderMode = ToolStripRenderMode.Professional;
			tsWiki.TabIndex = 0;
			tsbNewPage.Image = Resources.document_add;
			tsbNewPage.Name = "tsbNewPage";
			tsbNewPage.Text = "res_projectsControl_NewWikiPage";
			tsbNewPage.Click += tsbNewPage_Click;
			tsbEditPage.Image = Resources.document_edit;
			tsbEditPage.Name = "tsbEditPage";
			tsbEditPage.Text = "res_projectsControl_EditWikiPage";
			tsbEditPage.Click += tsbEditPage_Click;
			tsbSavePage.Image = Resources.disk_blue;
			tsbSavePage.Name = "tsbSavePage";
			tsbSavePage.Text = "res_saveButton";
			tsbSavePage.Click += tsbSavePage_Click;
			tsbCancelEdit.Image = Resources.disk_blue_error;
			tsbCancelEdit.Name = "tsbCancelEdit";
			tsbCancelEdit.Text = "res_cancelButton";
			tsbCancelEdit.Click += tsbCancelEdit_Click;
			tsbDeletePage.Image = Resources.document_delete;
			tsbDeletePage.Name = "tsbDeletePage";
			tsbDeletePage.Text = "res_delete";
			tsbDeletePage.Click += tsbDeletePage_Click;
			// 
			// lbPages
			// 
			lbPages.Dock = DockStyle.Left;
			lbPages.IntegralHeight = false;
			lbPages.Name = "lbPages";
			lbPages.Size = new Size( 180, 250 );
			lbPages.TabIndex = 1;
			lbPages.SelectedIndexChanged += lbPages_SelectedIndexChanged;
			// 
			// tbTitle
			// 
			tbTitle.Dock = DockStyle.Top;
			tbTitle.Name = "tbTitle";
			tbTitle.TabIndex = 2;
			// 
			// htmlBody
			// 
			htmlBody.Dock = DockStyle.Fill;
			htmlBody.Name = "htmlBody";
			htmlBody.TabIndex = 3;
			// 
			// wikiHistoryControl
			// 
			wikiHistoryControl.Dock = DockStyle.Fill;
			wikiHistoryControl.Name = "wikiHistoryControl";
			wikiHistoryControl.TabIndex = 0;
			wikiHistoryControl.WikiPageReverted += wikiHistoryControl_WikiPageReverted;
			// 
			// ProjectsControl
			// 
			Controls.Add( splitContainer );
			Controls.Add( gbDetails );
			Name = "ProjectsControl";
			Size = new Size( 600, 600 );
			gbDetails.ResumeLayout( false );
			splitContainer.Panel1.ResumeLayout( false );
			splitContainer.Panel1.PerformLayout();
			splitContainer.Panel2.ResumeLayout( false );
			splitContainer.ResumeLayout( false );
			tsWiki.ResumeLayout( false );
			tsWiki.PerformLayout();
			ResumeLayout( false );
		}

		#endregion
	}
}
