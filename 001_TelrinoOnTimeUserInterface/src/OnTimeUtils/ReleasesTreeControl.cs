/*
 * Shows the release hierarchy in a data-bound tree, with a toolbar, a context menu, a search box
 * and view options. Users can add, edit, copy, delete and rename releases, and can drag items onto
 * a release to move or copy them there. RefreshData loads the release types and their icons,
 * rebuilds the sort menu, then loads releases into a DataSet that the tree binds to and rebuilds
 * from. Nothing is loaded until RefreshData is called. The selected release, collapsed nodes, sort
 * order and shown dates live in the current user's settings, so the tree handlers write that state
 * and RefreshToolbar and the action methods read it. The _treeRefreshing flag stops the tree's own
 * events from overwriting that state while the tree is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;

using System.Windows.Forms;

using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;
using Telrino.OnTimeWinControls;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
    /// <summary>
    /// Owns the release DataSet and the ReleaseType objects it loads, and disposes both in Dispose;
    /// the projects DataSet is only borrowed.
    /// </summary>
    public class ReleasesTreeControl : UserControl
    {


        #region Member variables

        /// <summary>
        /// If this is null, OnLoad skips localization and Loaded never becomes true.
        /// </summary>
        private readonly ResourceManager _rm = Utils.GetResourceManager();

        /// <summary>
        /// One gateway serves every load and update; LoadReleases resets its cache before each
        /// fetch.
        /// </summary>
        private readonly Releases _releases                           = new Releases();
        /// <summary>
        /// Null until the first LoadReleaseTypes, and SetIcons does nothing while it is null. After
        /// loading it is sorted by ascending Level, and its entries are disposed by
        /// ClearReleaseTypes.
        /// </summary>
        private          List<ReleaseType> _releaseTypes              = null;
        /// <summary>
        /// The node highlighted under the pointer during a drag; ResetDropTarget restores its
        /// colours and clears it.
        /// </summary>
        private          TreeNode _dropTarget                         = null;
        /// <summary>
        /// Set only while RefreshTree rebuilds the tree, so the select, expand and collapse
        /// handlers ignore the changes the rebuild itself causes.
        /// </summary>
        private          bool _treeRefreshing                         = false;
        private          bool _loaded                                 = false;
        /// <summary>
        /// Replaced and disposed on every LoadReleases and in Dispose. Table 0 is searched with
        /// Rows.Find by release id, which needs a primary key on that table.
        /// </summary>
        private          DataSet _releasesData                        = null;
        /// <summary>
        /// Set by the host and only passed on to the add/edit form; this control never disposes it.
        /// </summary>
        private          DataSet _projectsData                        = null;
        /// <summary>
        /// Fed back into TreeViewSearcher on each find so the next search can continue from the
        /// last match; reset to Empty when the search text is empty.
        /// </summary>
        private          TreeViewSearcher.PreviousSearch _previousTreeSearch = TreeViewSearcher.PreviousSearch.Empty;

        #endregion


        #region Properties

        /// <summary>
        /// Read from AppDomain data on every access, so it always reflects the object stored there
        /// at that moment. Its Settings hold the stored selection, collapsed nodes, sort string and
        /// date flags that this control reads and writes.
        /// </summary>
        private static User _currentUser => (User)AppDomain.CurrentDomain.GetData("CurrentUser");

        private static GlobalSettings _gs => GlobalSettings.Get();

        /// <summary>
        /// True only after OnLoad has localized the control outside design mode with a resource
        /// manager available.
        /// </summary>
        public bool Loaded => _loaded;

        /// <summary>
        /// This instance is disposed at the next reload, so holders should read it again after
        /// ReleasesDataChanged.
        /// </summary>
        public DataSet ReleasesData => _releasesData;

        public DataSet ProjectsData
        {
            set { _projectsData = value; }
        }

        /// <summary>
        /// Comes from the tree's selected node, not the stored setting. It is 0 when nothing is
        /// selected or the node has no tag.
        /// </summary>
        public int SelectedReleaseId => releasesTree.SelectedNode == null || releasesTree.SelectedNode.Tag == null ? 0 : (int)releasesTree.SelectedNode.Tag;

        #endregion


        #region Constructor

        public ReleasesTreeControl()
        {
            InitializeComponent();

            // Overrides the designer's SelectedImageIndex of 0 after the components exist.
            releasesTree.SelectedImageIndex = 1;
        }

        #endregion


        #region Events

        public event EventHandler ReleasesDataChanged;
        /// <summary>
        /// Refreshes the toolbar before notifying subscribers; RefreshToolbar's result is ignored
        /// here, so the event is always raised.
        /// </summary>
        private void OnReleasesDataChanged()
        {
            RefreshToolbar();

            if(ReleasesDataChanged != null)
                ReleasesDataChanged(this, EventArgs.Empty);
        }

        public event EventHandler SelectedReleaseChanged;
        /// <summary>
        /// If the stored selected id is missing from the current data, RefreshToolbar returns false
        /// and no event is raised.
        /// </summary>
        private void OnSelectedReleaseChanged()
        {
            if(!RefreshToolbar()) return;

            if(SelectedReleaseChanged != null)
                SelectedReleaseChanged(this, EventArgs.Empty);
        }

        public event EventHandler SelectedProjectChanged;
        private void OnSelectedProjectChanged()
        {
            if(!RefreshToolbar()) return;

            // Copies the delegate to a local so that an unsubscribe between the null test and the
            // call cannot make it null.
            EventHandler handler = SelectedProjectChanged;
            if(handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion Events


        #region Overrides

        /// <summary>
        /// The release types and the release DataSet are released only on explicit disposal;
        /// _projectsData is left to its owner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null){ components.Dispose(); }

                ClearReleaseTypes();
                if(_releasesData != null)
                    _releasesData.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skips localization in the designer, where the current user and resources are not set
            // up.
            if(_rm == null
                || DesignMode)
                return;

            OnTimeApplication.LocalizeControl(this);
            OnTimeApplication.LocalizeMenuItems(contextMenu.Items);
            // Sets the date menu checks from the user's flags and decides whether labels can be
            // edited.
            CheckShownDatesMenuItem();
            _loaded = true;
        }

        #endregion


        #region Public functions

        /// <summary>
        /// Does a full reload and tree rebuild; OnLoad loads no data, so this is the first load.
        /// </summary>
        public void RefreshData()
        {
            RefreshData(true);
        }

        #endregion


        #region Services


        #region Local private functions

        /// <summary>
        /// Release types load first because RefreshTree, reached through LoadReleases, calls
        /// SetIcons, which needs _releaseTypes and the rebuilt image list. With refreshTree false,
        /// the data is rebound but the nodes are not rebuilt.
        /// </summary>
        private void RefreshData( bool refreshTree)
        {
            LoadReleaseTypes();
            FillSortMenu();
            LoadReleases(refreshTree);
        }

        private bool RefreshToolbar()
        {
            // Starts as true so that with no release selected (id 0) the delete button stays
            // disabled.
            bool releaseHasChildren = true;
            // Reads the stored selection rather than the tree node, so it also works while the
            // tree is being rebuilt.
            int releaseId = _currentUser.Settings.UserView.SelectedReleaseId;

            if( releaseId > 0)
            {
                DataRow drCurRelease = _releasesData.Tables[0].Rows.Find(releaseId);
                // A stale id leaves every button as it was and returns false, which suppresses the
                // selection events.
                if(drCurRelease == null) return false;

                releaseHasChildren = (bool)drCurRelease["HasChildren"];
            }

            // Each context menu item copies the enabled state of its matching toolbar button.
            tsbAdd.Enabled             = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesAdd);
            miAddRelease.Enabled       = tsbAdd.Enabled;

            tsbEdit.Enabled            = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesEdit)
                                            && releaseId > 0;
            miEditRelease.Enabled      = tsbEdit.Enabled;

            // Delete also needs a real selection and no child releases, which matches the checks
            // in DeleteRelease.
            tsbDelete.Enabled          = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesDelete)
                                            && releaseId > 0
                                            && !releaseHasChildren;
            miDeleteReleaseMenu.Enabled = tsbDelete.Enabled;

            // Copying creates a release, so it is gated on the add permission, not the edit
            // permission.
            tsbCopy.Enabled            = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesAdd)
                                            && releaseId > 0;
            miCopyReleaseMenu.Enabled  = tsbCopy.Enabled;

            tsbManageReleaseTypes.Enabled = _currentUser.Permissions.HasFeatureAccess(SecuredFeatures.AdministrationGeneralManageReleaseTypes);

            return true;
        }

        private void RefreshTree()
        {
            // The flag is set before any node changes so that AfterSelect, AfterExpand and
            // AfterCollapse ignore everything this method does.
            _treeRefreshing = true;
            releasesTree.BeginUpdate();

            // Binding settings are reapplied on every rebuild: parent id for nesting, release id
            // as the node Tag, and DisplayName as the text, under a root node with localized text.
            releasesTree.ShowRootParent = true;
            releasesTree.RootNodeText = _rm.GetString("allReleases");
            releasesTree.DataParentField = "ParentReleaseId";
            releasesTree.DataTagField = "ReleaseId";
            releasesTree.DataTextField = "DisplayName";
            // Each node's tooltip text comes from the GetToolTip delegate, which is given that
            // node's data row.
            releasesTree.GetToolTip = GetToolTip;
            releasesTree.ToolTipField = "doesntmatter";

            // The tree is rebuilt and fully expanded first, and then SetTreeState reapplies the
            // stored selection and collapsed releases.
            releasesTree.RefreshDataTree();
            releasesTree.ExpandAll();
            releasesTree.SetTreeState(_currentUser.Settings.UserView.SelectedReleaseId,
                _currentUser.Settings.UserView.ReleasesTreeCollapsedReleases);

            // When the stored release cannot be selected, the setting is reset to 0 and the first
            // node is selected. Because the flag is still set, AfterSelect does not write that
            // choice back.
            if(releasesTree.SelectedNode == null)
            {
                _currentUser.Settings.UserView.SelectedReleaseId = 0;
                if(releasesTree.Nodes.Count > 0)
                {
                    releasesTree.SelectedNode = releasesTree.Nodes[0];
                }
            }

            // Icons are applied recursively from the first top-level node after the rebuild, since
            // the rebuild creates new nodes.
            SetIcons(releasesTree.Nodes[0]);

            releasesTree.EndUpdate();
            _treeRefreshing = false;

            // Scrolling happens after EndUpdate so the selected node is actually brought into
            // view.
            if(releasesTree.SelectedNode != null)
            {
                releasesTree.SelectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Builds two lines, start date then due date, in short date format ("d"). Any date not
        /// later than OnTimeConstants.MinValidDate shows the localized "None" text instead.
        /// </summary>
        private string GetToolTip(DataRow dr)
        {
            DateTime startDate = (DateTime)dr["StartDate"];
            DateTime dueDate = (DateTime)dr["DueDate"];
            StringBuilder bld = new StringBuilder();
            bld.AppendFormat("{0}: {1}", _rm.GetString("data_Fields_StartDate"), startDate > OnTimeConstants.MinValidDate ? startDate.ToString("d") : _rm.GetString("None"));
            bld.AppendLine();
            bld.AppendFormat("{0}: {1}", _rm.GetString("data_Fields_DueDate"), dueDate > OnTimeConstants.MinValidDate ? dueDate.ToString("d") : _rm.GetString("None"));
            return bld.ToString();
        }

        /// <summary>
        /// Walks the subtree recursively. A node whose release row is found gets the image at its
        /// type's Level minus 1, so Level 1 maps to index 0 and Level 3 to index 2, and inactive
        /// rows are drawn in grey text. A node with no matching row gets the last image, which
        /// LoadReleaseTypes always adds as the blank image.
        /// </summary>
        private void SetIcons(TreeNode node)
        {
            if(_releaseTypes == null) return;

            int releaseId = (int)node.Tag;

            DataRow dr = _releasesData.Tables[0].Rows.Find(releaseId);
            if(dr != null)
            {
                ReleaseType rt = _releaseTypes.Find(match => match.ReleaseTypeId == (int)dr["ReleaseTypeId"]);
                if(rt != null)
                {
                    // The Level-1 index relies on the image list order built by LoadReleaseTypes
                    // from the level-sorted types.
                    node.ImageIndex = node.SelectedImageIndex = rt.Level - 1;
                }
                if(!(bool)dr["IsActive"])
                {
                    node.ForeColor = System.Drawing.SystemColors.GrayText;
                }
            }
            else
            {
                node.ImageIndex = node.SelectedImageIndex = nodeImages.Images.Count - 1;
            }
            foreach(TreeNode child in node.Nodes)
            {
                SetIcons(child);
            }
        }

        private void LoadReleases(bool refreshTree)
        {
            // The permission cache is reset only on reloads; the first load, when no DataSet
            // exists yet, skips it.
            if(_releasesData != null)
            {
                _currentUser.Permissions.ResetCache();
            }
            _releases.ResetCache();
            // The old DataSet is disposed before it is replaced, so any reference to it from
            // ReleasesData is dead after this point.
            if(_releasesData != null)   _releasesData.Dispose();
            // The inactive-release filter and the sort string both come from the user's settings,
            // so changing either takes effect at the next load.
            _releasesData = _releases.GetAllVisibleReleases(_currentUser.Settings.InactiveReleasesVisible, _currentUser.Settings.ReleasesSortString);

            // Each fresh DataSet needs the DisplayName column added before AddNameWithDate fills
            // it according to the date flags; the tree uses it as node text.
            _releasesData.Tables[0].Columns.Add("DisplayName", typeof(System.String));
            _releases.AddNameWithDate(_releasesData, _currentUser.Settings.DateOnReleaseTree);

            releasesTree.DataTableSource = _releasesData.Tables[0];

            // Passing false only rebinds the data. Existing nodes keep their text, which is what
            // an in-place rename needs.
            if(refreshTree)     RefreshTree();

            // Raised after every load, whether or not the tree was rebuilt.
            OnReleasesDataChanged();
        }

        private void LoadReleaseTypes()
        {
            // Cleanup first
            ClearReleaseTypes();

            ReleaseTypes releaseTypes = new ReleaseTypes();
            _releaseTypes = releaseTypes.GetAllReleaseTypes();
            // Sorting by ascending Level makes the image order follow the levels that SetIcons
            // indexes by.
            _releaseTypes.Sort((a, b) => a.Level.CompareTo(b.Level));

            // The image list is cleared so that indexes restart at 0 on every reload.
            Utils.ClearImageList(nodeImages);

            foreach(ReleaseType releaseType in _releaseTypes)
            {
                // Types without an icon add no image.
                if(releaseType.Icon != null)    nodeImages.Images.Add(releaseType.Icon);
            }

            // The blank image always takes the last index, the fallback that SetIcons uses for
            // nodes with no matching row.
            nodeImages.Images.Add(Resources.blank);
        }

        private void ClearReleaseTypes()
        {
            if(_releaseTypes == null) return;

            // Removes each entry from the front and disposes it, leaving an empty list rather than
            // null.
            while(_releaseTypes.Count > 0)
            {
                ReleaseType rt = _releaseTypes[0];
                _releaseTypes.RemoveAt(0);
                rt.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the stored selection is 0 (the root); otherwise it looks up the
        /// release by id through the gateway.
        /// </summary>
        private Release GetSelectedRelease()
        {
            int releaseId = _currentUser.Settings.UserView.SelectedReleaseId;
            if ( releaseId == 0 ) return null;

            return _releases.GetByReleaseId( releaseId );
        }

        #region Filter/Sort Stuff

        /// <summary>
        /// Clears the designer's sort items and rebuilds three groups: Name, StartDate and DueDate.
        /// Each group is tagged with its field, its ascending child has the same tag, and its
        /// descending child has " DESC" appended.
        /// </summary>
        public void FillSortMenu()
        {
            Utils.ClearToolStripItemCollection(sortReleaseSprintsByToolStripMenuItem.DropDownItems);

            FillSortMenuDetails("Name", _rm.GetString("filterName"));
            FillSortMenuDetails("StartDate", _rm.GetString("filterStartDate"));
            FillSortMenuDetails("DueDate", _rm.GetString("filterDueDate"));

            // Checks are applied right after rebuilding because the new items start unchecked.
            CheckSortMenuButtonItem();
        }

        private void FillSortMenuDetails(string fieldName, string fieldLabel)
        {
            ToolStripMenuItem sortItem = new ToolStripMenuItem(fieldLabel);
            sortItem.Tag = fieldName;

            sortReleaseSprintsByToolStripMenuItem.DropDownItems.Add(sortItem);

            ToolStripMenuItem sortItemAsc = new ToolStripMenuItem(_rm.GetString("sortLinkAsc"));
            sortItemAsc.Tag = fieldName;
            sortItemAsc.Click += new EventHandler(sortitem_Activate);
            sortItem.DropDownItems.Add(sortItemAsc);

            ToolStripMenuItem sortItemDesc = new ToolStripMenuItem(_rm.GetString("sortLinkDesc"));
            sortItemDesc.Tag = fieldName + " DESC";
            sortItemDesc.Click += new EventHandler(sortitem_Activate);
            sortItem.DropDownItems.Add(sortItemDesc);
        }

        /// <summary>
        /// For each group, the ascending item is expected at index 0 and the descending item at
        /// index 1, as FillSortMenuDetails adds them.
        /// </summary>
        protected void CheckSortMenuButtonItem()
        {
            string sortOrder = _currentUser.Settings.ReleasesSortString;
            foreach(ToolStripMenuItem sortItem in sortReleaseSprintsByToolStripMenuItem.DropDownItems)
            {
                ToolStripMenuItem sortAsc = (ToolStripMenuItem)sortItem.DropDownItems[0];
                ToolStripMenuItem sortDesc = (ToolStripMenuItem)sortItem.DropDownItems[1];
                // For example, "StartDate DESC" starts with the StartDate group tag and does not
                // equal the ascending tag "StartDate", but does equal "StartDate DESC". So the
                // group and its descending item are checked.
                if(sortOrder.StartsWith((sortItem.Tag as string)))
                {
                    if(sortOrder.Equals(sortAsc.Tag as string))
                    {
                        sortItem.Checked = true;
                        sortAsc.Checked = true;
                        sortDesc.Checked = false;
                        continue;
                    }
                    if(sortOrder.Equals(sortDesc.Tag as string))
                    {
                        sortItem.Checked = true;
                        sortAsc.Checked = false;
                        sortDesc.Checked = true;
                        continue;
                    }
                }

                // Any group that is not an exact match, including a prefix match with an unknown
                // suffix, has all three of its items unchecked.
                sortItem.Checked = false;
                sortAsc.Checked = false;
                sortDesc.Checked = false;
            }
        }

        private void CheckShownDatesMenuItem()
        {
            // These lines only set checks and never clear them; CheckOnClick keeps the items in
            // step after that.
            if((_currentUser.Settings.DateOnReleaseTree & UserSettings.DatesShownOnTreeFlags.DueDate) != 0) showDueDateToolStripMenuItem.Checked = true;
            if((_currentUser.Settings.DateOnReleaseTree & UserSettings.DatesShownOnTreeFlags.StartDate) != 0) showStartDateToolStripMenuItem.Checked = true;
            // Labels can only be edited when no dates are shown, since dates are added to
            // DisplayName.
            releasesTree.LabelEdit = _currentUser.Settings.DateOnReleaseTree == UserSettings.DatesShownOnTreeFlags.None;
        }

        private void ChangeShownDatesOnTree(UserSettings.DatesShownOnTreeFlags shownDates)
        {
            // Toggles one flag. For example, with only StartDate shown, toggling DueDate shows
            // both, and toggling StartDate again leaves only DueDate.
            if((_currentUser.Settings.DateOnReleaseTree & shownDates) == UserSettings.DatesShownOnTreeFlags.None)
                _currentUser.Settings.DateOnReleaseTree |= shownDates;
            else
                _currentUser.Settings.DateOnReleaseTree &= ~shownDates;

            // Recomputes DisplayName in the current DataSet without fetching from the store again,
            // then rebuilds the tree to show the new text.
            _releases.AddNameWithDate(_releasesData, _currentUser.Settings.DateOnReleaseTree);

            releasesTree.LabelEdit = _currentUser.Settings.DateOnReleaseTree == UserSettings.DatesShownOnTreeFlags.None;
            RefreshTree();
        }

        #endregion filter/sort stuff

        private void AddRelease()
        {
            // The selected release becomes the parent of the new one; 0 places it under the root.
            int releaseId = _currentUser.Settings.UserView.SelectedReleaseId;
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesAdd))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            ReleaseType currentType = null;
            // Passes the parent's release type to the form. It stays null for the root or when the
            // row is missing.
            if (releaseId > 0)
            {
                DataRow parentRow = _releasesData.Tables[0].Rows.Find(releaseId);
                if(parentRow != null)
                {
                    currentType = _releaseTypes.Find(rt => rt.ReleaseTypeId == (int)parentRow["ReleaseTypeId"]);
                }
            }

            using(AddEditReleaseForm form = new AddEditReleaseForm(null, releaseId, currentType, _releaseTypes, _releasesData, _projectsData))
            {
                if(form.ShowDialog() == DialogResult.OK)
                {
                    // The new id is stored before the reload so that RefreshTree selects and shows
                    // the new release.
                    _currentUser.Settings.UserView.SelectedReleaseId = form.ReleaseId;
                    LoadReleases(true);
                    OnSelectedReleaseChanged();
                }
            }
        }

        private void EditRelease()
        {
            // Works on the stored selection; there is nothing to edit when it is the root.
            Release release = GetSelectedRelease();
            if ( release == null ) return;

            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesEdit))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }
            ReleaseType currentType = null;
            // As in AddRelease, the type passed is the parent's type; it is null for a top-level
            // release.
            DataRow pdr = _releasesData.Tables[0].Rows.Find(release.ParentReleaseId);
            if(pdr != null)
            {
                currentType = _releaseTypes.Find(rt => rt.ReleaseTypeId == (int)pdr["ReleaseTypeId"]);
            }

            // Loads the release's projects before the form opens.
            release.GetReleaseProjects();

            using(AddEditReleaseForm form = new AddEditReleaseForm(release, release.ParentReleaseId, currentType, _releaseTypes, _releasesData, _projectsData))
            {
                if(form.ShowDialog() == DialogResult.OK)
                {
                    // The selection is unchanged, so only ReleasesDataChanged is raised, through
                    // LoadReleases.
                    LoadReleases(true);
                }
            }
        }

        private bool RenameSelectedRelease(string name)
        {
            // A false result makes AfterLabelEdit cancel the edit, so the node keeps its old text.
            if(string.IsNullOrEmpty(name) || !_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesEdit)) return false;

            Release release = GetSelectedRelease();
            if(release == null) return false;

            release.Name = name;
            // Saved at once; the caller then reloads the data without rebuilding the tree.
            _releases.UpdateRelease(release);

            return true;
        }

        private void DeleteRelease()
        {
            int releaseId = _currentUser.Settings.UserView.SelectedReleaseId;
            // The root (id 0) cannot be deleted.
            if ( releaseId == 0 ) return;

            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesDelete))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }

            DataRow dr = _releasesData.Tables[0].Rows.Find(releaseId);
            if(dr == null) return;

            // Releases with children are refused with a message, which matches the delete button's
            // enabled rule.
            if((bool)dr["HasChildren"])
            {
                MessageBox.Show(_rm.GetString("main_Error_InvalidActionDeleteRelease"), _rm.GetString("main_Error_InvalidAction"));
                return;
            }

            // The confirmation names the node's text when a node is selected, otherwise the row's
            // DisplayName.
            DialogResult result = MessageBox.Show(string.Format(_rm.GetString("main_Message_ConfirmDeleteRelease"),
                releasesTree.SelectedNode != null ? releasesTree.SelectedNode.Text : Convert.ToString(dr["DisplayName"])),
                _rm.GetString("main_Message_ConfirmDelete"), MessageBoxButtons.YesNo);
            if(result == DialogResult.No)
                return;

            // Returns, for each lock type, the ids of items that blocked the delete.
            Dictionary<LockTypes, List<string>> problemItems = _releases.Delete(releaseId, _currentUser,
                                                                                ApplicationCheck.LockSessionId,
                                                                                _gs.LockTimeout);

            int problemCount = 0;
            foreach(List<string> itemList in problemItems.Values)
            {
                problemCount += itemList.Count;
            }

            // A total of zero is treated as success.
            if(problemCount == 0)
            {
                // The parent id is read from the row before LoadReleases disposes the old DataSet,
                // and that parent becomes the new selection.
                _currentUser.Settings.UserView.SelectedReleaseId = (int)dr["ParentReleaseId"];
                LoadReleases(true);
                OnSelectedReleaseChanged();
            }
            else
            {
                // The capacity is a rough guess of 25 characters per item, so 4 blocked items
                // reserve 100.
                StringBuilder bld = new StringBuilder(problemCount * 25);
                foreach(LockTypes lt in problemItems.Keys)
                {
                    // Each line reads " - " followed by the item type's display name and the item
                    // id.
                    string lockType = _gs.GetItemReplacementString(lt.ToItemType(), false);
                    foreach(string id in problemItems[lt])
                    {
                        bld.Append(" - ");
                        bld.Append(lockType);
                        bld.Append(' ');
                        bld.AppendLine(id);
                    }
                }
                MessageBox.Show(string.Format(_rm.GetString("releases_DeleteLockMessage"), bld.ToString()),
                    _rm.GetString("releases_DeleteLockCaption"));

                // On failure nothing is reloaded, but listeners are still notified so they can
                // refresh.
                OnSelectedReleaseChanged();
            }
        }

        private void CopyRelease()
        {
            Release release = GetSelectedRelease();
            if ( release == null ) return;

            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesAdd))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }

            // Only the copy is changed and saved; the original keeps its name.
            release = release.Copy();
            // The localized "copyName" format is applied to the original name.
            release.Name = string.Format(_rm.GetString("copyName"), release.Name);
            _releases.AddRelease(release);

            // The selection stays on the original release after the reload.
            LoadReleases(true);
        }

        private void ManageReleaseTypes()
        {
            if (!_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.AdministrationGeneralManageReleaseTypes))
            {
                MessageBox.Show(_rm.GetString("main_Error_PermissionDeniedMessage"), _rm.GetString("main_Error_PermissionDenied"));
                return;
            }

            ManagementConsole.ManageReleaseTypes();

            // Does a full refresh, because release types and their icons may have changed.
            RefreshData( true );
        }

        private void FindRelease()
        {
            // An empty search clears the saved search state so the next search starts over.
            if(tbSearch.Text.Length == 0)
            {
                _previousTreeSearch= TreeViewSearcher.PreviousSearch.Empty;
                return;
            }

            // The previous search is passed in so that repeating a search can move on from the
            // last match.
            TreeNode tn = TreeViewSearcher.FindNextByText(releasesTree, tbSearch.Text, _previousTreeSearch);
            _previousTreeSearch.SearchValue = tbSearch.Text;
            if(tn != null)
            {
                // The matched release id is remembered for the next call. Selecting a new node
                // raises AfterSelect, which stores and announces the selection.
                _previousTreeSearch.MatchTag = (int)tn.Tag;
                if(tn != releasesTree.SelectedNode)
                {
                    releasesTree.SelectedNode = tn;
                }
            }
            else
                _previousTreeSearch.MatchTag = null;
        }

        #endregion

        #endregion Services


        #region Event handlers

        private void tsbAdd_Click (object sender, EventArgs e)
        {
            AddRelease();
        }

        private void tsbEdit_Click(object sender, EventArgs e)
        {
            EditRelease();
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            DeleteRelease();
        }

        private void tsbCopy_Click(object sender, EventArgs e)
        {
            CopyRelease();
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            RefreshData( true );
        }

        private void tsbManageReleaseTypes_Click(object sender, EventArgs e)
        {
            ManageReleaseTypes();
        }

        private void tsbExpandAll_Click(object sender, EventArgs e)
        {
            releasesTree.ExpandAll();
        }

        private void tsbCollapseAll_Click(object sender, EventArgs e)
        {
            // After collapsing everything, the first top-level node is expanded again so the level
            // below it stays visible.
            releasesTree.CollapseAll();

            if(releasesTree.Nodes.Count > 0)
            {
                releasesTree.Nodes[0].Expand();
            }
        }

        private void releasesTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Ignores selection changes caused by a rebuild and nodes without a release id.
            if(_treeRefreshing || releasesTree.SelectedNode == null || releasesTree.SelectedNode.Tag == null)
                return;

            int releaseId = (int)releasesTree.SelectedNode.Tag;

            // The root (0) is accepted without a lookup. A positive id missing from the data is
            // ignored and the stored selection is left unchanged.
            if(releaseId > 0)
            {
                DataRow dr = _releasesData.Tables[0].Rows.Find(releaseId);

                if(dr == null)
                    return;
            }

            // The choice is stored in the user's settings before listeners are told about it.
            _currentUser.Settings.UserView.SelectedReleaseId = releaseId;
            OnSelectedReleaseChanged();
        }

        private void releasesTree_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Each user-driven collapse stores the full list of collapsed nodes, which RefreshTree
            // restores through SetTreeState.
            if(!_treeRefreshing)
                _currentUser.Settings.UserView.ReleasesTreeCollapsedReleases = releasesTree.GetCollapsedNodes();
        }

        private void releasesTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if(!_treeRefreshing)
            {
                // Expanding also updates the stored list, so that a node expanded again drops out
                // of it.
                _currentUser.Settings.UserView.ReleasesTreeCollapsedReleases = releasesTree.GetCollapsedNodes();
            }
        }

        private void releasesTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // WinForms passes a null Label when the text was not changed, so that case, and any
            // node without a tag, is cancelled.
            e.CancelEdit = e.Node == null
                            || e.Node.Tag == null
                            || string.IsNullOrEmpty(e.Label);
            if(!e.CancelEdit)
            {
                // The rename is saved first; only on success is the data reloaded without a
                // rebuild, so the edited node text stays as typed.
                e.CancelEdit = !RenameSelectedRelease(e.Label);
                if(!e.CancelEdit)
                    LoadReleases(false);
            }
        }

        private void releasesTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Edits are blocked on the root node (tag 0) and for users without edit permission.
            e.CancelEdit = (e.Node != null
                            && e.Node.Tag != null
                            && (int)e.Node.Tag == 0)
                            || !_currentUser.Permissions.HasFeatureAccess(SecuredFeatures.ReleasesEdit);
        }

        private void releasesTree_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                // A right-click selects the node under the pointer so the context menu acts on it;
                // this clears the selection when nothing is there.
                releasesTree.SelectedNode = releasesTree.GetNodeAt(e.X, e.Y);
            }
        }

        /// <summary>
        /// Restores the colours of the highlighted drop node and forgets it.
        /// </summary>
        private void ResetDropTarget()
        {
            if(_dropTarget == null)
                return;

            _dropTarget.ForeColor = SystemColors.WindowText;
            _dropTarget.BackColor = SystemColors.Window;
            _dropTarget = null;
        }

        private void releasesTree_DragDrop(object sender, DragEventArgs ea)
        {
            // The highlight is removed before the drop target is found again at the drop point.
            ResetDropTarget();
            TreeNode tn = releasesTree.GetNodeAt(releasesTree.PointToClient(new Point(ea.X, ea.Y)));
            if(tn == null) return;
            // This id is the release the items are dropped onto, taken from the target node's Tag.
            int oldReleaseId = (int)tn.Tag;

            string[] formats = ea.Data.GetFormats(false);

            // Only data in the format of an item-type-to-ids dictionary is handled; any other
            // dropped data is ignored.
            bool isOnTimeItemGroup = Array.IndexOf<string>(formats, typeof(Dictionary<ItemTypes, int[]>).FullName) >= 0;

            if(isOnTimeItemGroup)
            {
                Fields fields = new Fields();
                Dictionary<ItemTypes, int[]> _draggedItemDictionary =
                    (Dictionary<ItemTypes, int[]>)ea.Data.GetData(typeof(Dictionary<ItemTypes, int[]>));

                foreach(ItemTypes itemType in _draggedItemDictionary.Keys)
                {
                    // Each item type is checked for access to its ReleaseId field. Types that fail
                    // show a message and are skipped, while other types go on.
                    Field releaseField = fields.GetByTableFieldName("ReleaseId", itemType.ToFieldRecordType());
                    if(releaseField == null || !_currentUser.Permissions.HasFieldAccess(releaseField.FieldId))
                    {
                        MessageBox.Show(_rm.GetString("releasesTree_NoFieldAccess_Error"), _rm.GetString("releasesTree_NoFieldAccess_Error_Header"));
                        continue;
                    }

                    // Any effect other than Copy is treated as a move.
                    bool move = ea.Effect != DragDropEffects.Copy;
                    // With several items, lock failures are collected into one message; a single
                    // failed item aborts the drop.
                    bool multipleItems = _draggedItemDictionary[itemType].Length > 1;

                    LockTypes lockType = itemType.ToLockType();
                    LockManager lockManager;
                    List<string> problemItemsDescription;
                    // Only moves take locks, so copies have no lock manager or failure list.
                    if(move)
                    {
                        lockManager = new LockManager();
                        problemItemsDescription = new List<string>(_draggedItemDictionary[itemType].Length);
                    }
                    else
                    {
                        lockManager = null;
                        problemItemsDescription = null;
                    }
                    OnTimeItems itemGateway = OnTimeItems.GetOnTimeItems(itemType);

                    ProjectWorkflowSettings projectPWSettings =
                        new ProjectWorkflowSettingsHandler().GetByProjectAndItemType(oldReleaseId,
                                                                                     itemType);
                    //Do this to make sure the we don't get lazy load error AFTER we unlock items later
                    if(projectPWSettings != null && projectPWSettings.WorkflowId > 0)
                        new Workflows().GetEntireWorkflow(projectPWSettings.WorkflowId);

                    foreach(int itemId in _draggedItemDictionary[itemType])
                    {
                        OnTimeItem item = itemGateway.GetByItemId(itemId);
                        // Items that no longer exist are skipped.
                        if(item == null)
                            continue;
                        
                        int lockId;
                        string errorMsg;
                        if(move)
                        {
                            lockId = lockManager.AcquireLock(itemId, lockType, _currentUser.UserId,
                                                            UserTypes.Standard, ApplicationCheck.LockSessionId,
                                                            _gs.LockTimeout,
                                                            multipleItems, out errorMsg);
                            // A lock id of 0 means the lock was not acquired.
                            if(lockId == 0)
                            {
                                if(multipleItems)
                                    problemItemsDescription.Add(itemType == ItemTypes.Incident ? ((Incident)item).IncidentNumber : itemId.ToString());
                                else
                                {
                                    // For a single item, the failure is reported and the whole
                                    // drop ends, so any item types not yet reached are not
                                    // processed.
                                    string msg = !string.IsNullOrEmpty(errorMsg) ? string.Format(_rm.GetString("lockManager_LockFailed_Message_UserName"), errorMsg) : _rm.GetString("lockManager_LockFailed_Message");
                                    MessageBox.Show(msg, _rm.GetString("lockManager_LockFailed_Header"));
                                    return;
                                }
                                continue;
                            }
                        }
                        else
                        {
                            // Copies take no lock, so the finally block has nothing to release.
                            lockId = 0;
                        }
                        try
                        {
                            // The target release is set on the loaded item and then either saved
                            // as a move or duplicated as a copy.
                            item.ReleaseId = oldReleaseId;
                            if(move)
                                itemGateway.UpdateItem(item);
                            else
                                item.Duplicate(_currentUser, _gs);
                        }
                        finally
                        {
                            // The lock is released even if the update or duplicate throws.
                            if(lockId > 0) lockManager.ReleaseLock(lockId);
                        }
                    }

                    // Each item type with lock failures gets its own message listing the ids that
                    // were not moved.
                    if(problemItemsDescription != null && problemItemsDescription.Count > 0)
                    {
                        string msgFmt = _rm.GetString("projectTree_MoveItemsLockFailedMessage");
                        // The message text is the format string followed by the ids joined with ",
                        // ", with about 11 characters reserved per id; 3 ids reserve 33 plus the
                        // string's length.
                        StringBuilder bld = new StringBuilder(msgFmt, problemItemsDescription.Count * 11 + msgFmt.Length);

                        bool first = true;
                        foreach(string id in problemItemsDescription)
                        {
                            if(!first) bld.Append(", "); else first = false;
                            bld.Append(id);
                        }

                        MessageBox.Show(bld.ToString(), _rm.GetString("projectTree_MoveItemsLockFailedCaption"));
                    }

                    // Selecting the target node raises AfterSelect, which stores the target as the
                    // selection and notifies listeners.
                    releasesTree.SelectedNode = tn;
                } //Now, loop to next item type
            }
        }

        private void releasesTree_DragOver(object sender, DragEventArgs ea)
        {
            // The node under the pointer is highlighted, unless it is the selected node; moving to
            // another node removes the old highlight first.
            Point pt = releasesTree.PointToClient(new Point(ea.X, ea.Y));
            TreeNode tn = releasesTree.GetNodeAt(pt);
            if(tn != _dropTarget)
            {
                ResetDropTarget();
                if(tn != releasesTree.SelectedNode && tn != null)
                {
                    _dropTarget = tn;
                    _dropTarget.ForeColor = SystemColors.HighlightText;
                    _dropTarget.BackColor = SystemColors.Highlight;
                }
            }
            

            string[] formats = ea.Data.GetFormats(false);
            bool isOnTimeItemGroup = Array.IndexOf<string>(formats, typeof(Dictionary<ItemTypes, int[]>).FullName) >= 0;

            // The effect is None when there is no node under the pointer, when the masked key
            // state is not 1, or when the data is not an item group.
            if(tn == null || (UIUtils.GetDragKeyState(ea) & 19) != 1 || !isOnTimeItemGroup)
            {
                ea.Effect = DragDropEffects.None;
                return;
            }

            if(isOnTimeItemGroup)
            {
                // Copy is chosen when the key state masked with 44 equals 8; otherwise the effect
                // is Move.
                ea.Effect = (UIUtils.GetDragKeyState(ea) & 44) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
            }

            int curReleaseId = _currentUser.Settings.UserView.SelectedReleaseId;
            int newReleaseId = (int)tn.Tag;
            bool denyDrag = true;

            // Drops on the root (tag 0) are refused, as are moves onto the release that is
            // currently stored as selected.
            if(isOnTimeItemGroup)
                denyDrag = newReleaseId == 0 || ((ea.Effect == DragDropEffects.Move) && newReleaseId == curReleaseId);

            if(denyDrag)
            {
                // A refused target also loses its highlight.
                ea.Effect = DragDropEffects.None;
                ResetDropTarget();
            }
        }

        private void tbSearch_KeyPress(object sender, KeyPressEventArgs ea)
        {
            if(ea.KeyChar == '\r')
            {
                // The Enter key is marked handled so the character does not reach the text box,
                // and it runs the search.
                ea.Handled = true;
                FindRelease();
            }
        }

        private void tsbSearch_Click(object sender, EventArgs ea)
        {
            FindRelease();
        }

        #region Filter/Sort stuff

        private void viewOptionsDropDownButton_DropDownOpening(object sender, EventArgs e)
        {
            // The check marks are synced from the settings each time the menu opens.
            showInactiveReleasesMenuItem.Checked  = _currentUser.Settings.InactiveReleasesVisible;
            showSubreleaseItemsMenuItem.Checked = _currentUser.Settings.SubreleaseItemsVisible;
        }

        private void showInactiveReleasesMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked, so the new state is copied into the
            // settings and saved through Users.
            _currentUser.Settings.InactiveReleasesVisible = showInactiveReleasesMenuItem.Checked;
            Users dataUsers = new Users();
            dataUsers.UpdateUserSettings(_currentUser);

            // Showing inactive releases changes which releases are loaded, so the data is reloaded
            // and listeners are told the selection may have changed.
            RefreshData();
            OnSelectedReleaseChanged();
        }

        private void showSubreleaseItemsMenuItem_Click(object sender, EventArgs e)
        {
            // This only affects what listeners show, so it is saved and announced without
            // reloading the tree.
            _currentUser.Settings.SubreleaseItemsVisible = showSubreleaseItemsMenuItem.Checked;
            Users dataUsers = new Users();
            dataUsers.UpdateUserSettings(_currentUser);

            OnSelectedReleaseChanged();
        }

        protected void sortitem_Activate(object sender, EventArgs ea)
        {
            //Click event source returns the item used to sort
            ToolStripMenuItem sortItem = sender as ToolStripMenuItem;

            // The item's Tag is the sort string itself, such as "Name" or "DueDate DESC", for both
            // the designer items and the rebuilt ones. It is stored, and the next load uses it.
            string newSortString = sortItem.Tag as string;
            _currentUser.Settings.ReleasesSortString = newSortString;
            LoadReleases(true);
        }

        private void sortReleaseSprintsByToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The checks are refreshed when the submenu opens, so they match the stored sort
            // string.
            CheckSortMenuButtonItem();
        }

        private void showStartDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Start and due dates are toggled separately, so both can be shown at once.
            ChangeShownDatesOnTree(UserSettings.DatesShownOnTreeFlags.StartDate);
        }

        private void showDueDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeShownDatesOnTree(UserSettings.DatesShownOnTreeFlags.DueDate);
        }

        #endregion filter/sort stuff

        private void miAddRelease_Click(object sender, EventArgs e)
        {
            AddRelease();
        }

        private void miEditRelease_Click(object sender, EventArgs e)
        {
            EditRelease();
        }

        private void miDeleteReleaseMenu_Click(object sender, EventArgs e)
        {
            DeleteRelease();
        }

        private void miCopyReleaseMenu_Click(object sender, EventArgs e)
        {
            CopyRelease();
        }

        private void miRefresh_Click(object sender, EventArgs e)
        {
            RefreshData( true );
        }

        #endregion Event handlers


        #region Component Designer generated code

        private IContainer components;
        private DataTreeView releasesTree;
        private AxoToolStrip tsReleases;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbEdit;
        private ToolStripButton tsbDelete;
        private ToolStripButton tsbCopy;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbExpandAll;
        private ToolStripButton tsbCollapseAll;
        private ImageList nodeImages;
        private ToolStripButton tsbManageReleaseTypes;
        private ToolStripSeparator toolStripSeparator2;
        private GroupBox gbSearch;
        private Panel pnlSearch;
        private AxoToolStrip tsSearch;
        private ToolStripButton tsbSearch;
        private TextBox tbSearch;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton viewOptionsDropDownButton;
        private ToolStripMenuItem showInactiveReleasesMenuItem;
        private ToolStripMenuItem showSubreleaseItemsMenuItem;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem miAddRelease;
        private ToolStripMenuItem miEditRelease;
        private ToolStripMenuItem miDeleteReleaseMenu;
        private ToolStripMenuItem miCopyReleaseMenu;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem sortReleaseSprintsByToolStripMenuItem;
        private ToolStripMenuItem sortSprintsByNameMenu;
        private ToolStripMenuItem sortSprintsByStartDateMenu;
        private ToolStripMenuItem sortSprintsByDueDateMenu;
        private ToolStripMenuItem sortSprintsByNameAscMenu;
        private ToolStripMenuItem sortSprintsByNameDescMenu;
        private ToolStripMenuItem sortSprintsByStartDateAscMenu;
        private ToolStripMenuItem sortSprintsByStartDateDescMenu;
        private ToolStripMenuItem sortSprintsByDueDateAscMenu;
        private ToolStripMenuItem sortSprintsByDueDateDescMenu;
        private ToolStripMenuItem showDatesOnTreeToolStripMenuItem;
        private ToolStripMenuItem showStartDateToolStripMenuItem;
        private ToolStripMenuItem showDueDateToolStripMenuItem;

        /// <summary>
        /// Builds the layout and wires every handler. The tree has drag-drop and label editing on,
        /// and the sort submenus created here are replaced at runtime by FillSortMenu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nodeImages = new System.Windows.Forms.ImageList(this.components);
            this.gbSearch = new System.Windows.Forms.GroupBox();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miAddRelease = new System.Windows.Forms.ToolStripMenuItem();
            this.miEditRelease = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteReleaseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopyReleaseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.releasesTree = new Telrino.WinControls.DataTreeView();
            this.tsReleases = new Telrino.WinControls.AxoToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbManageReleaseTypes = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExpandAll = new System.Windows.Forms.ToolStripButton();
            this.tsbCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.viewOptionsDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.showInactiveReleasesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSubreleaseItemsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortReleaseSprintsByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByNameMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByNameAscMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByNameDescMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByStartDateMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByStartDateAscMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByStartDateDescMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByDueDateMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByDueDateAscMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.sortSprintsByDueDateDescMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showDatesOnTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showStartDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showDueDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSearch = new Telrino.WinControls.AxoToolStrip();
            this.tsbSearch = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.ToolStripSeparator sepManageScm = new System.Windows.Forms.ToolStripSeparator();
            this.gbSearch.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.tsReleases.SuspendLayout();
            this.tsSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // sepManageScm
            // 
            sepManageScm.Name = "sepManageScm";
            sepManageScm.Size = new System.Drawing.Size(282, 6);
            // 
            // nodeImages
            // 
            this.nodeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.nodeImages.ImageSize = new System.Drawing.Size(16, 16);
            this.nodeImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gbSearch
            // 
            this.gbSearch.AutoSize = true;
            this.gbSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbSearch.Controls.Add(this.pnlSearch);
            this.gbSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbSearch.Location = new System.Drawing.Point(0, 0);
            this.gbSearch.Name = "gbSearch";
            this.gbSearch.Size = new System.Drawing.Size(392, 45);
            this.gbSearch.TabIndex = 5;
            this.gbSearch.TabStop = false;
            this.gbSearch.Text = "res_releases_SearchHeader";
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.tsSearch);
            this.pnlSearch.Controls.Add(this.tbSearch);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Location = new System.Drawing.Point(3, 16);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(386, 26);
            this.pnlSearch.TabIndex = 0;
            // 
            // tbSearch
            // 
            this.tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSearch.Location = new System.Drawing.Point(3, 3);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(355, 20);
            this.tbSearch.TabIndex = 1;
            this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddRelease,
            this.miEditRelease,
            this.miDeleteReleaseMenu,
            this.miCopyReleaseMenu,
            sepManageScm,
            this.miRefresh});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(286, 120);
            // 
            // miAddRelease
            // 
            this.miAddRelease.Image = Telrino.OnTime.UserInterface.Properties.Resources.folder_add;
            this.miAddRelease.Name = "miAddRelease";
            this.miAddRelease.Size = new System.Drawing.Size(285, 22);
            this.miAddRelease.Text = "res_main_ContextMenu_Releases_New";
            this.miAddRelease.Click += new System.EventHandler(this.miAddRelease_Click);
            // 
            // miEditRelease
            // 
            this.miEditRelease.Image = Telrino.OnTime.UserInterface.Properties.Resources.folder_edit;
            this.miEditRelease.Name = "miEditRelease";
            this.miEditRelease.Size = new System.Drawing.Size(285, 22);
            this.miEditRelease.Text = "res_main_ContextMenu_Releases_Edit";
            this.miEditRelease.Click += new System.EventHandler(this.miEditRelease_Click);
            // 
            // miDeleteReleaseMenu
            // 
            this.miDeleteReleaseMenu.Image = Telrino.OnTime.UserInterface.Properties.Resources.folder_delete;
            this.miDeleteReleaseMenu.Name = "miDeleteReleaseMenu";
            this.miDeleteReleaseMenu.Size = new System.Drawing.Size(285, 22);
            this.miDeleteReleaseMenu.Text = "res_main_ContextMenu_Releases_Delete";
            this.miDeleteReleaseMenu.Click += new System.EventHandler(this.miDeleteReleaseMenu_Click);
            // 
            // miCopyReleaseMenu
            // 
            this.miCopyReleaseMenu.Image = Telrino.OnTime.UserInterface.Properties.Resources.folder_into;
            this.miCopyReleaseMenu.Name = "miCopyReleaseMenu";
            this.miCopyReleaseMenu.Size = new System.Drawing.Size(285, 22);
            this.miCopyReleaseMenu.Text = "res_main_ContextMenu_Releases_Copy";
            this.miCopyReleaseMenu.Click += new System.EventHandler(this.miCopyReleaseMenu_Click);
            // 
            // miRefresh
            // 
            this.miRefresh.Image = Telrino.OnTime.UserInterface.Properties.Resources.folder_refresh;
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(285, 22);
            this.miRefresh.Text = "res_toolTipRefreshReleases";
            this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
            // 
            // releasesTree
            // 
            this.releasesTree.AllowDrop = true;
            this.releasesTree.ContextMenuStrip = this.contextMenu;
            this.releasesTree.DataTableSource = null;
            this.releasesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.releasesTree.HideSelection = false;
            this.releasesTree.HotTracking = true;
            this.releasesTree.ImageIndex = 0;
            this.releasesTree.ImageList = this.nodeImages;
            this.releasesTree.LabelEdit = true;
            this.releasesTree.Location = new System.Drawing.Point(0, 70);
            this.releasesTree.Name = "releasesTree";
            this.releasesTree.SelectedImageIndex = 0;
            this.releasesTree.ShowLines = false;
            this.releasesTree.Size = new System.Drawing.Size(392, 294);
            this.releasesTree.TabIndex = 4;
            this.releasesTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.releasesTree_BeforeLabelEdit);
            this.releasesTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.releasesTree_AfterLabelEdit);
            this.releasesTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.releasesTree_AfterCollapse);
            this.releasesTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.releasesTree_AfterExpand);
            this.releasesTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.releasesTree_AfterSelect);
            this.releasesTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.releasesTree_DragDrop);
            this.releasesTree.DragOver += new System.Windows.Forms.DragEventHandler(this.releasesTree_DragOver);
            this.releasesTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.releasesTree_MouseDown);
            // 
            // tsReleases
            // 
            this.tsReleases.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsReleases.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbEdit,
            this.tsbDelete,
            this.tsbCopy,
            this.tsbRefresh,
            this.toolStripSeparator1,
            this.tsbManageReleaseTypes,
            this.toolStripSeparator3,
            this.tsbExpandAll,
            this.tsbCollapseAll,
            this.toolStripSeparator2,
            this.viewOptionsDropDownButton});
            this.tsReleases.Location = new System.Drawing.Point(0, 45);
            this.tsReleases.Name = "tsReleases";
            this.tsReleases.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tsReleases.Size = new System.Drawing.Size(392, 25);
            this.tsReleases.TabIndex = 3;
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = Telrino.OnTime.UserInterface.Properties.Resources.add2;
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(23, 22);
            this.tsbAdd.Text = "res_releases_Tip_AddRelease";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbEdit
            // 
            this.tsbEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEdit.Image = Telrino.OnTime.UserInterface.Properties.Resources.edit;
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(23, 22);
            this.tsbEdit.Text = "res_releases_Tip_EditRelease";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Image = Telrino.OnTime.UserInterface.Properties.Resources.delete2;
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(23, 22);
            this.tsbDelete.Text = "res_releases_Tip_DeleteRelease";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = Telrino.OnTime.UserInterface.Properties.Resources.copy;
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(23, 22);
            this.tsbCopy.Text = "res_releases_Tip_CopyRelease";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = Telrino.OnTime.UserInterface.Properties.Resources.data_refresh;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "res_releases_Tip_RefreshReleases";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbManageReleaseTypes
            // 
            this.tsbManageReleaseTypes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbManageReleaseTypes.Image = Telrino.OnTime.UserInterface.Properties.Resources.package_preferences;
            this.tsbManageReleaseTypes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbManageReleaseTypes.Name = "tsbManageReleaseTypes";
            this.tsbManageReleaseTypes.Size = new System.Drawing.Size(23, 22);
            this.tsbManageReleaseTypes.ToolTipText = "res_releases_Tip_ManageReleaseTypes";
            this.tsbManageReleaseTypes.Click += new System.EventHandler(this.tsbManageReleaseTypes_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbExpandAll
            // 
            this.tsbExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExpandAll.Image = Telrino.OnTime.UserInterface.Properties.Resources.navigate_down2;
            this.tsbExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExpandAll.Name = "tsbExpandAll";
            this.tsbExpandAll.Size = new System.Drawing.Size(23, 22);
            this.tsbExpandAll.ToolTipText = "res_expandAll";
            this.tsbExpandAll.Click += new System.EventHandler(this.tsbExpandAll_Click);
            // 
            // tsbCollapseAll
            // 
            this.tsbCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCollapseAll.Image = Telrino.OnTime.UserInterface.Properties.Resources.navigate_up2;
            this.tsbCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCollapseAll.Name = "tsbCollapseAll";
            this.tsbCollapseAll.Size = new System.Drawing.Size(23, 22);
            this.tsbCollapseAll.ToolTipText = "res_collapseAll";
            this.tsbCollapseAll.Click += new System.EventHandler(this.tsbCollapseAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // viewOptionsDropDownButton
            // 
            this.viewOptionsDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.viewOptionsDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInactiveReleasesMenuItem,
            this.showSubreleaseItemsMenuItem,
            this.sortReleaseSprintsByToolStripMenuItem,
            this.showDatesOnTreeToolStripMenuItem});
            this.viewOptionsDropDownButton.Image = Telrino.OnTime.UserInterface.Properties.Resources.preferences;
            this.viewOptionsDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewOptionsDropDownButton.Name = "viewOptionsDropDownButton";
            this.viewOptionsDropDownButton.Size = new System.Drawing.Size(29, 22);
            this.viewOptionsDropDownButton.Text = "res_menuItemUserOptions";
            this.viewOptionsDropDownButton.DropDownOpening += new System.EventHandler(this.viewOptionsDropDownButton_DropDownOpening);
            // 
            // showInactiveReleasesMenuItem
            // 
            this.showInactiveReleasesMenuItem.CheckOnClick = true;
            this.showInactiveReleasesMenuItem.Name = "showInactiveReleasesMenuItem";
            this.showInactiveReleasesMenuItem.Size = new System.Drawing.Size(277, 22);
            this.showInactiveReleasesMenuItem.Text = "res_userOptions_ShowInactiveReleases";
            this.showInactiveReleasesMenuItem.Click += new System.EventHandler(this.showInactiveReleasesMenuItem_Click);
            // 
            // showSubreleaseItemsMenuItem
            // 
            this.showSubreleaseItemsMenuItem.CheckOnClick = true;
            this.showSubreleaseItemsMenuItem.Name = "showSubreleaseItemsMenuItem";
            this.showSubreleaseItemsMenuItem.Size = new System.Drawing.Size(277, 22);
            this.showSubreleaseItemsMenuItem.Text = "res_userOptions_ShowSubreleaseItems";
            this.showSubreleaseItemsMenuItem.Click += new System.EventHandler(this.showSubreleaseItemsMenuItem_Click);
            // 
            // sortReleaseSprintsByToolStripMenuItem
            // 
            this.sortReleaseSprintsByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortSprintsByNameMenu,
            this.sortSprintsByStartDateMenu,
            this.sortSprintsByDueDateMenu});
            this.sortReleaseSprintsByToolStripMenuItem.Name = "sortReleaseSprintsByToolStripMenuItem";
            this.sortReleaseSprintsByToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.sortReleaseSprintsByToolStripMenuItem.Text = "res_userOptions_SortReleaseSprintsBy";
            this.sortReleaseSprintsByToolStripMenuItem.DropDownOpening += new System.EventHandler(this.sortReleaseSprintsByToolStripMenuItem_DropDownOpening);
            // 
            // sortSprintsByNameMenu
            // 
            this.sortSprintsByNameMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortSprintsByNameAscMenu,
            this.sortSprintsByNameDescMenu});
            this.sortSprintsByNameMenu.Name = "sortSprintsByNameMenu";
            this.sortSprintsByNameMenu.Size = new System.Drawing.Size(166, 22);
            this.sortSprintsByNameMenu.Text = "res_filterName";
            // 
            // sortSprintsByNameAscMenu
            // 
            this.sortSprintsByNameAscMenu.Name = "sortSprintsByNameAscMenu";
            this.sortSprintsByNameAscMenu.Size = new System.Drawing.Size(161, 22);
            this.sortSprintsByNameAscMenu.Tag = "Name";
            this.sortSprintsByNameAscMenu.Text = "res_sortLinkAsc";
            this.sortSprintsByNameAscMenu.Click += new System.EventHandler(this.sortitem_Activate);
            // 
            // sortSprintsByNameDescMenu
            // 
            this.sortSprintsByNameDescMenu.Name = "sortSprintsByNameDescMenu";
            this.sortSprintsByNameDescMenu.Size = new System.Drawing.Size(161, 22);
            this.sortSprintsByNameDescMenu.Tag = "Name DESC";
            this.sortSprintsByNameDescMenu.Text = "res_sortLinkDesc";
            this.sortSprintsByNameDescMenu.Click += new System.EventHandler(this.sortitem_Activate);
            // 
            // sortSprintsByStartDateMenu
            // 
            this.sortSprintsByStartDateMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortSprintsByStartDateAscMenu,
            this.sortSprintsByStartDateDescMenu});
            this.sortSprintsByStartDateMenu.Name = "sortSprintsByStartDateMenu";
            this.sortSprintsByStartDateMenu.Size = new System.Drawing.Size(166, 22);
            this.sortSprintsByStartDateMenu.Text = "res_filterStartDate";
            // 
            // sortSprintsByStartDateAscMenu
            // 
            this.sortSprintsByStartDateAscMenu.Name = "sortSprintsByStartDateAscMenu";
            this.sortSprintsByStartDateAscMenu.Size = new System.Drawing.Size(161, 22);
            this.sortSprintsByStartDateAscMenu.Tag = "StartDate";
            this.sortSprintsByStartDateAscMenu.Text = "res_sortLinkAsc";
            this.sortSprintsByStartDateAscMenu.Click += new System.EventHandler(this.sortitem_Activate);
            // 
            // sortSprintsByStartDateDescMenu
            // 
            this.sortSprintsByStartDateDescMenu.Name = "sortSprintsByStartDateDescMenu";
            this.sortSprintsByStartDateDescMenu.Size = new System.Drawing.Size(161, 22);
            this.sortSprintsByStartDateDescMenu.Tag = "StartDate DESC";
            this.sortSprintsByStartDateDescMenu.Text = "res_sortLinkDesc";
            this.sortSprintsByStartDateDescMenu.Click += new System.EventHandler(this.sortitem_Activate);
            // 
            // sortSprintsByDueDateMenu
            // 
            this.sortSprintsByDueDateMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortSprintsByDueDateAscMenu,
            this.sortSprintsByDueDateDescMenu});
            this.sortSprintsByDueDateMenu.Name = "sortSprintsByDueDateMenu";
            this.sortSprintsByDueDateMenu.Size = new System.Drawing.Size(166, 22);
            this.sortSprintsByDueDateMenu.Text = "res_filterDueDate";
            // 
            // sortSprintsByDueDateAscMenu
            // 
            this.sortSprintsByDueDateAscMenu.Name = "sortSprintsByDueDateAscMenu";
            this.sortSprintsByDueDateAscMenu.Size = new System.Drawing.Size(161, 22);
            this.sortSprintsByDueDateAscMenu.Tag = "DueDate";
            this.sortSprintsByDueDateAscMenu.Text = "res_sortLinkAsc";
            this.sortSprintsByDueDateAscMenu.Click += new System.EventHandler(this.sortitem_Activate);
            // 
            // sortSprintsByDueDateDescMenu
            // 
            this.sortSprintsByDueDateDescMenu.Name = "sortSprintsByDueDateDescMenu";
            this.sortSprintsByDueDateDescMenu.Size = new System.Drawing.Size(161, 22);
            this.sortSprintsByDueDateDescMenu.Tag = "DueDate DESC";
            this.sortSprintsByDueDateDescMenu.Text = "res_sortLinkDesc";
            this.sortSprintsByDueDateDescMenu.Click += new System.EventHandler(this.sortitem_Activate);
            // 
            // showDatesOnTreeToolStripMenuItem
            // 
            this.showDatesOnTreeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showStartDateToolStripMenuItem,
            this.showDueDateToolStripMenuItem});
            this.showDatesOnTreeToolStripMenuItem.Name = "showDatesOnTreeToolStripMenuItem";
            this.showDatesOnTreeToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.showDatesOnTreeToolStripMenuItem.Text = "res_userOptions_ShowDatesOnTree";
            // 
            // showStartDateToolStripMenuItem
            // 
            this.showStartDateToolStripMenuItem.CheckOnClick = true;
            this.showStartDateToolStripMenuItem.Name = "showStartDateToolStripMenuItem";
            this.showStartDateToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.showStartDateToolStripMenuItem.Text = "res_userOptions_ShowStartDate";
            this.showStartDateToolStripMenuItem.Click += new System.EventHandler(this.showStartDateToolStripMenuItem_Click);
            // 
            // showDueDateToolStripMenuItem
            // 
            this.showDueDateToolStripMenuItem.CheckOnClick = true;
            this.showDueDateToolStripMenuItem.Name = "showDueDateToolStripMenuItem";
            this.showDueDateToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.showDueDateToolStripMenuItem.Text = "res_userOptions_ShowDueDate";
            this.showDueDateToolStripMenuItem.Click += new System.EventHandler(this.showDueDateToolStripMenuItem_Click);
            // 
            // tsSearch
            // 
            this.tsSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tsSearch.Dock = System.Windows.Forms.DockStyle.None;
            this.tsSearch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSearch});
            this.tsSearch.Location = new System.Drawing.Point(361, 1);
            this.tsSearch.Name = "tsSearch";
            this.tsSearch.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsSearch.Size = new System.Drawing.Size(26, 25);
            this.tsSearch.TabIndex = 2;
            // 
            // tsbSearch
            // 
            this.tsbSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSearch.Image = Telrino.OnTime.UserInterface.Properties.Resources.find;
            this.tsbSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSearch.Name = "tsbSearch";
            this.tsbSearch.Size = new System.Drawing.Size(23, 22);
            this.tsbSearch.Text = "res_search";
            this.tsbSearch.Click += new System.EventHandler(this.tsbSearch_Click);
            // 
            // ReleasesTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.releasesTree);
            this.Controls.Add(this.tsReleases);
            this.Controls.Add(this.gbSearch);
            this.Name = "ReleasesTreeControl";
            this.Size = new System.Drawing.Size(392, 364);
            this.gbSearch.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.tsReleases.ResumeLayout(false);
            this.tsReleases.PerformLayout();
            this.tsSearch.ResumeLayout(false);
            this.tsSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
