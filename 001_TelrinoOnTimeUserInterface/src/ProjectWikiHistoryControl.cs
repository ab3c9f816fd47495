/*
 * Shows a project's wiki page history in a list, lets the user filter it by page, preview or
 * revert a chosen revision, and view the comment attached to it. RefreshHistoryList loads a
 * single-table DataSet, builds the page-to-title map and fills the page combo box. RefreshListView
 * then renders the rows that pass the current page filter. Selection changes decide which toolbar
 * buttons are enabled. A revert may take a page lock and gather a comment, then saves, reloads and
 * raises WikiPageReverted. While _loading is set, the combo box handler ignores selection changes
 * that the code makes itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface
{
    public partial class ProjectWikiHistoryControl : UserControl
    {
        #region Fields

        /// <summary>
        /// History data from the last RefreshHistoryList; replaced and disposed on each reload and
        /// in Dispose. Only Tables[0] is read, and its DefaultView carries the sort and page filter
        /// used by RefreshListView.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// True while the code changes the combo box selection itself, so
        /// wikiPagesToolStripComboBox_SelectedIndexChanged returns early instead of re-rendering
        /// the list again.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Maps a page id to its title; key 0 is the localized "all" entry. RefreshHistoryList adds
        /// rows in ascending date order, so each page keeps the title of its earliest history
        /// entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, string> _wikiPages;
        private readonly WikiPages _wikiPageHandler = new WikiPages();
        /// <summary>
        /// Created on the first revert of an existing page, then reused.
        /// </summary>
        private LockManager _lockManager;
        /// <summary>
        /// History id to reselect after the next RefreshListView; set by a revert and reset to 0 at
        /// the end of RefreshListView, so it applies only once.
        /// </summary>
        private int _wikiPageHistoryId;
        /// <summary>
        /// Page filter for the list; 0 or below shows every page, as the "all" item (id 0) does.
        /// </summary>
        private int _currentWikiPageId;

        #endregion

        #region Properties

        private System.Resources.ResourceManager _rm
        {
            get { return Utils.GetResourceManager(); }
        }

        private GlobalSettings _gs
        {
            get { return GlobalSettings.Get(); }
        }

        /// <summary>
        /// Read from the AppDomain data slot "CurrentUser" on each access; the permission checks
        /// below dereference it without a null check.
        /// </summary>
        private User _currentUser
        {
            get { return (User)AppDomain.CurrentDomain.GetData("CurrentUser"); }
        }

        public int CurrentWikiPageId
        {
            get { return _currentWikiPageId; }
            // Selects the matching combo item under _loading so the combo handler does not fire a
            // second refresh, falls back to the first item when no id matches, and then stores the
            // requested value whatever the combo shows.
            set
            {
                _loading = true;
                bool found = false;
                foreach (ComboBoxItem item in wikiPagesToolStripComboBox.Items)
                {
                    if (item.Id != value) continue;
                    wikiPagesToolStripComboBox.SelectedItem = item;
                    found = true;
                    break;
                }
                if (!found && wikiPagesToolStripComboBox.Items.Count > 0)
                    wikiPagesToolStripComboBox.SelectedIndex = 0;
                _loading = false;
                _currentWikiPageId = value;
                RefreshListView();
            }
        }

        #endregion

        #region Events

        #region WikiPageReverted

        private void OnWikiPageReverted(int wikiPageId)
        {
            // Copying the delegate to a local means a handler unsubscribing between the null check
            // and the call cannot cause a null invocation.
            var wikiPageReverted = WikiPageReverted;
            if (wikiPageReverted != null)
                wikiPageReverted(this, new WikiPageRevertedEventArgs(wikiPageId));
        }
        public event EventHandler<WikiPageRevertedEventArgs> WikiPageReverted;

        /// <summary>
        /// Carries the id of the page that the revert saved; when a deleted page is recreated, this
        /// is the id the WikiPage holds after Save.
        /// </summary>
        public sealed class WikiPageRevertedEventArgs : EventArgs
        {
            private readonly int _wikiPageId;
            public int WikiPageId
            {
                get { return _wikiPageId; }
            }
            public WikiPageRevertedEventArgs(int wikiPageId)
            {
                _wikiPageId = wikiPageId;
            }
        }
        #endregion
        #endregion

        #region Constructors and Destructors
        public ProjectWikiHistoryControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Passing -1 disables the control. Otherwise it disposes the previous data and fetches
        /// fresh history, and the control stays disabled unless exactly one table comes back.
        /// </summary>
        public void RefreshHistoryList(int projectId)
        {
            if (projectId == -1)
            {
                Enabled = false;
                return;
            }
            _loading = true;
            Enabled = true;
            wikiPagesToolStripComboBox.Items.Clear();
            if (_ds != null)
            {
                _ds.Dispose();
                _ds = null;
            }
            _ds = _wikiPageHandler.GetHistory(projectId);
            if (_ds == null || _ds.Tables.Count != 1)
            {
                Enabled = false;
                return;
            }

            _wikiPages = new System.Collections.Generic.Dictionary<int, string>();
            _wikiPages.Add(0, _rm.GetString("all"));
            // RefreshListView enumerates this DefaultView, and its per-page version numbers depend
            // on the rows arriving in ascending date order.
            _ds.Tables[0].DefaultView.Sort = "ChangeDateTime ASC";
            // Uses the same ascending sort, so the first row seen for each page supplies its
            // title.
            foreach (DataRow pageRow in _ds.Tables[0].Select(string.Empty, "ChangeDateTime ASC"))
            {
                int pageId = (int)pageRow["WikiPageId"];
                if (!_wikiPages.ContainsKey(pageId))
                    _wikiPages.Add(pageId, pageRow["Title"].ToString());
            }
            // Rendered before the combo box is filled, using whatever _currentWikiPageId held from
            // earlier, so a page filter survives a reload.
            RefreshListView();

            bool found = false;
            foreach (int id in _wikiPages.Keys)
            {
                var item = new ComboBoxItem(_wikiPages[id], id);
                wikiPagesToolStripComboBox.Items.Add(item);
                // Reselects the previously filtered page if it still has history; an id of 0
                // ("all") or a vanished page falls through to index 0.
                if (_currentWikiPageId > 0 && item.Id == _currentWikiPageId)
                {
                    wikiPagesToolStripComboBox.SelectedItem = item;
                    found = true;
                }
            }
            if (!found)
                wikiPagesToolStripComboBox.SelectedIndex = 0;
            _loading = false;

            // Called directly because selection restored inside RefreshListView happens while the
            // toolbar state may be stale; this resyncs the buttons.
            historyListView_SelectedIndexChanged(null, EventArgs.Empty);
        }

        #endregion

        #region Private

        /// <summary>
        /// Rebuilds the list rows from the filtered view and numbers each page's revisions.
        /// Counters are per page in view order, so a page with three entries sorted by date gets
        /// versions 1, 2 and 3, with or without the page filter.
        /// </summary>
        private void RefreshListView()
        {
            if (_ds == null)
                return;

            historyListView.Items.Clear();

            System.Collections.Generic.Dictionary<int, int> auditCounters = new System.Collections.Generic.Dictionary<int, int>();
            // The filter string is built from an int, so no quoting is needed.
            if (_currentWikiPageId <= 0)
                _ds.Tables[0].DefaultView.RowFilter = string.Empty;
            else
                _ds.Tables[0].DefaultView.RowFilter = "WikiPageId=" + _currentWikiPageId.ToString();

            foreach (DataRowView drv in _ds.Tables[0].DefaultView)
            {
                int wikiPageId = (int)drv["WikiPageId"];
                string title;
                // Covers pages missing from the title map by adding them with this row's title.
                if (!_wikiPages.TryGetValue(wikiPageId, out title))
                {
                    title = drv["Title"].ToString();
                    _wikiPages.Add(wikiPageId, title);
                }

                // TryGetValue sets v to 0 on a miss, which is why the miss branch sets it back to
                // 1.
                int v = 1;
                if (!auditCounters.TryGetValue(wikiPageId, out v))
                {
                    v = 1;
                    auditCounters.Add(wikiPageId, v);
                }
                else
                {
                    v++;
                    auditCounters[wikiPageId] = v;
                }

                var auditType = (WikiPageHistoryType) (int) drv["AuditType"];
                var auditTypeString = Utils.GetEnumResourceString(_rm, auditType);
                var item = new ListViewItem(
                    new[]
                    {
                        ((DateTime) drv["ChangeDateTime"]).ToShortDateString(), auditTypeString,
                        drv["UserName"].ToString(),
                        title, v.ToString(),
                        ((int)drv["CommentId"] > 0) ? _rm.GetString("yes") : _rm.GetString("no")
                    }
                    );
                // The history id stored in Tag is the key GetHistoryRow uses to find the data row
                // again.
                item.Tag = (int) drv["WikiPageHistoryId"];
                // After a revert, this reselects the entry that was reverted to; otherwise the
                // selection is left untouched.
                if (_wikiPageHistoryId > 0)
                {
                    var id = (int) drv["WikiPageHistoryId"];
                    item.Selected = (id == _wikiPageHistoryId);
                }
                historyListView.Items.Add(item);
            }
            _wikiPageHistoryId = 0;
        }

        /// <summary>
        /// Returns null unless exactly one item is selected. Rows.Find searches by the table's
        /// primary key, which must be the history id stored in Tag; it returns null when nothing
        /// matches.
        /// </summary>
        private DataRow GetHistoryRow()
        {
            if (historyListView.SelectedItems.Count != 1)
                return null;
            var revisionId = (int) historyListView.SelectedItems[0].Tag;
            return _ds.Tables[0].Rows.Find(revisionId);
        }

        /// <summary>
        /// Newest change time recorded for the page, or DateTime.MinValue when it has no rows. Used
        /// to tell whether a selected entry is the page's latest.
        /// </summary>
        private DateTime GetLastHistoryDateTime(int wikiPageId)
        {
            var rows = _ds.Tables[0].Select("WikiPageId=" + wikiPageId.ToString(), "ChangeDateTime DESC");
            if (rows == null || rows.Length == 0)
                return DateTime.MinValue;
            return (DateTime) rows[0]["ChangeDateTime"];
        }

        /// <summary>
        /// Enables View for any single selection. Revert is enabled only for an entry that is not
        /// the page's newest, or for a deleted-page entry. A deleted-page entry needs add/update
        /// permission because reverting recreates the page; other entries need the history-revert
        /// permission. For example, selecting version 3 of a page whose newest entry is version 3
        /// disables Revert. The newest check compares change times, so every entry sharing the
        /// newest time counts as newest. View Comment also requires CommentId &gt; 0.
        /// </summary>
        private void historyListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (historyListView.SelectedItems.Count == 1)
            {
                viewHistoryToolStripButton.Enabled = true;

                var row = GetHistoryRow();
                if (row != null)
                {
                    var changeDateTime = (DateTime)row["ChangeDateTime"];
                    var auditType = (WikiPageHistoryType)(int)row["AuditType"];
                    if ((GetLastHistoryDateTime((int)row["WikiPageId"]) != changeDateTime) || (auditType == WikiPageHistoryType.PageDeleted))
                    {
                        if (auditType == WikiPageHistoryType.PageDeleted)
                            revertToolStripButton.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.WikiPages_AddUpdate);
                        else
                            revertToolStripButton.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.WikiPages_HistoryRevert);
                    }
                    else
                        revertToolStripButton.Enabled = false;
                    
                    viewCommentToolStripButton.Enabled = _currentUser.Permissions.HasProjectFeatureAccess(_currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.WikiPages_CommentView) && ((int)row["CommentId"] > 0);
                }
                else
                    viewCommentToolStripButton.Enabled = revertToolStripButton.Enabled = false;
            }
            else
                viewHistoryToolStripButton.Enabled = viewCommentToolStripButton.Enabled = revertToolStripButton.Enabled = false;
        }

        /// <summary>
        /// Previews the revision by building a WikiPage that is never saved, filled from the
        /// history row's title and body. The form text and labels are passed as resource keys.
        /// </summary>
        private void viewHistoryToolStripButton_Click(object sender, EventArgs e)
        {
            var row = GetHistoryRow();
            if (row == null)
                return;
            using (var f = new PreviewForm())
            {
                var wikiPage = new WikiPage();
                wikiPage.Title = row["Title"].ToString();
                wikiPage.Body = row["Body"].ToString();
                f.WikiPage = wikiPage;
                f.Icon = Resources.view1;
                f.Text = "res_projects_wikiHistory_FormTitle";
                f.SubjectLabel = "res_projects_wikiHistory_TitleLabel";
                f.GroupLabel = "res_projects_wikiHistory_GroupLabel";
                f.ShowDialog();
            }
        }

        private void wikiPagesToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;
            // Changes only the filter and re-renders; the combo items are not rebuilt.
            var id = ((ComboBoxItem)wikiPagesToolStripComboBox.SelectedItem).Id;
            _currentWikiPageId = id;
            RefreshListView();
        }

        private void historyListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click behaves exactly like the View button.
            viewHistoryToolStripButton_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Reverts the selected page to the chosen revision. When comments are both asked for and
        /// required, a user without the comment-required permission is stopped before any
        /// confirmation or lock. Deleted-page entries, or pages that no longer load, are recreated
        /// as new pages; existing pages are locked and overwritten. Afterwards the list reloads
        /// with the source entry reselected, and WikiPageReverted is raised.
        /// </summary>
        private void revertToolStripButton_Click(object sender, EventArgs e)
        {
            var row = GetHistoryRow();
            if (row == null)
                return;

            if (_gs.AskForCommentSaveWikiPages && _gs.RequireCommentSaveWikiPages)
            {
                if (!_currentUser.Permissions.HasProjectFeatureAccess(_currentUser.Settings.UserView.SelectedProjectId, SecuredProjectFeatures.CommentRequiredViewChange))
                {
                    MessageBox.Show(_rm.GetString("comments_CommentRequired_NoPermission_Edit_Message"), _rm.GetString("comments_CommentRequired_NoPermission_Edit_Header"), MessageBoxButtons.OK);
                    return;
                }
            }
            
            var wikiPageId = (int)row["WikiPageId"];
            var auditType = (WikiPageHistoryType)(int)row["AuditType"];
            WikiPage wp = null;
            string msg;
            string title;
            // Both a deleted-page entry and a page that no longer loads get the "new page"
            // confirmation text.
            if (auditType == WikiPageHistoryType.PageDeleted)
            {
                msg = _rm.GetString("projects_wikiHistory_RevertConfirm_NewPage_Message");
                title = _rm.GetString("projects_wikiHistory_RevertConfirm_Header");
            }
            else
            {
                wp = _wikiPageHandler.GetWikiPageById(wikiPageId);
                if (wp == null)
                {
                    msg = _rm.GetString("projects_wikiHistory_RevertConfirm_NewPage_Message");
                    title = _rm.GetString("projects_wikiHistory_RevertConfirm_Header");
                }
                else
                {
                    msg = _rm.GetString("projects_wikiHistory_RevertConfirm_Message");
                    title = _rm.GetString("projects_wikiHistory_RevertConfirm_Header");
                }
            }

            if (MessageBox.Show(msg, title, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                return;

            // Passed as the last argument to Save: true when updating an existing page, false for
            // either new-page branch.
            bool save = true;
            int lockId = 0;
            try
            {
                Comment comment = null;
                // Both new-page branches build the same non-public page, owned by the current user
                // in the user's selected project.
                if (auditType == WikiPageHistoryType.PageDeleted)
                {
                    wp = new WikiPage();
                    wp.ProjectId = _currentUser.Settings.UserView.SelectedProjectId;
                    wp.PubliclyEditable = false;
                    wp.PubliclyViewable = false;
                    wp.CreatedById = _currentUser.UserId;
                    wp.CreatedByType = UserTypes.Standard;
                    wp.CreatedDateTime = DateTime.Now;
                    save = false;
                }
                else if (wp == null)
                {
                    wp = new WikiPage();
                    wp.ProjectId = _currentUser.Settings.UserView.SelectedProjectId;
                    wp.PubliclyEditable = false;
                    wp.PubliclyViewable = false;
                    wp.CreatedById = _currentUser.UserId;
                    wp.CreatedByType = UserTypes.Standard;
                    wp.CreatedDateTime = DateTime.Now;
                    save = false;
                }
                else
                {
                    if (_lockManager == null)
                        _lockManager = new LockManager();
                    string errorMsg;
                    // A lockId of 0 means the lock failed. A non-empty errorMsg is formatted into
                    // the message text.
                    lockId = _lockManager.AcquireLock(wikiPageId, LockTypes.WikiPage, _currentUser.UserId, UserTypes.Standard, ApplicationCheck.LockSessionId, _gs.LockTimeout, true, out errorMsg);
                    if (lockId == 0)
                    {
                        msg = !String.IsNullOrEmpty(errorMsg) ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), errorMsg) : _rm.GetString("lockManager_LockFailed_Message");
                        MessageBox.Show(msg, _rm.GetString("lockManager_LockFailed_Header"));
                        return;
                    }
                    wp.LastUpdatedById = _currentUser.UserId;
                    wp.LastUpdatedByType = UserTypes.Standard;
                    wp.LastUpdatedDateTime = DateTime.Now;
                    if (_gs.AskForCommentSaveWikiPages)
                    {
                        // The form is told not to save the comment itself. The returned comment is
                        // stored through AddComment and then passed to Save. Cancelling aborts
                        // only when a comment is required; the finally block still releases the
                        // lock.
                        using (var f = new AddCommentForm())
                        {
                            f.CurrentUser = _currentUser;
                            f.ItemId = wikiPageId;
                            f.ItemType = Comment.CommentItemType.WikiPage;
                            f.CommentType = Comment.CommentType.Plain;
                            f.SaveComment = false;
                            var dr = f.ShowDialog();
                            if (dr == System.Windows.Forms.DialogResult.Cancel && _gs.RequireCommentSaveWikiPages)
                            {
                                MessageBox.Show(_rm.GetString("comment_CommentRequired_Message"), _rm.GetString("comment_CommentRequired_Header"), MessageBoxButtons.OK);
                                return;
                            }
                            comment = f.Comment;
                        }
                    }
                }
                if (comment != null)
                    (new Comments()).AddComment(comment, false);
                // Title and body come from the history row, overwriting those of the loaded page.
                wp.Body = row["Body"].ToString();
                wp.Title = row["Title"].ToString();
                _wikiPageHandler.Save(wp, _currentUser, null, comment, save);
            }
            finally
            {
                // Runs on every exit after a lock was taken, including the early return on a
                // cancelled required comment.
                if (lockId > 0)
                    _lockManager.ReleaseLock(lockId);
            }
            // Set before the reload so RefreshListView reselects the entry that was reverted from,
            // not the new revision.
            _wikiPageHistoryId = (int)row["WikiPageHistoryId"];
            // Reloads using the user's selected project id.
            RefreshHistoryList(_currentUser.Settings.UserView.SelectedProjectId);
            OnWikiPageReverted(wp.WikiPageId);
        }

        /// <summary>
        /// Loads the entry's comment by id and shows it read-only; does nothing for entries with
        /// CommentId 0 or below.
        /// </summary>
        private void viewCommentToolStripButton_Click(object sender, EventArgs e)
        {
            var row = GetHistoryRow();
            if (row == null)
                return;
            var commentId = (int)row["CommentId"];
            if (commentId <= 0)
                return;
            using (var f = new PreviewForm())
            {
                f.Comment = (new Comments()).GetByCommentId(commentId);
                f.Icon = Resources.view1;
                f.Text = "res_projects_wikiHistory_Comment_FormTitle";
                f.BodyLabel = "res_projects_wikiHistory_Comment_BodyLabel";
                f.GroupLabel = string.Empty;
                f.ShowDialog();
            }
        }

        #endregion

        #endregion

        #region Types

        /// <summary>
        /// Combo box entry whose ToString returns Label, so the combo shows the page title. Id is
        /// the page id, with 0 for "all".
        /// </summary>
        private sealed class ComboBoxItem
        {
            public string Label;
            public int Id;

            public ComboBoxItem(string label, int id)
            {
                Label = label;
                Id = id;
            }

            public override string ToString()
            {
                return Label;
            }
        }

        #endregion
    }
}
