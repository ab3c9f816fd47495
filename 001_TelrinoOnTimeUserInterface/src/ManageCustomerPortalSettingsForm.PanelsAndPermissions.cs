/*
 * Runs the closing, saving and panel navigation of a settings dialog, and keeps each permission
 * control enabled or disabled according to the check boxes above it. Selecting a tree node maps
 * the node's Tag string to one group box, and ShowPanel makes that box the only visible GroupBox
 * inside mainGroupBox. settings_Changed sets _isDirty, which OnClosing reads to ask before
 * discarding edits on any close whose DialogResult is not OK. The CheckedChanged handlers cascade:
 * a parent handler sets Enabled on its children and then calls the children's handlers directly,
 * because changing Enabled does not raise CheckedChanged.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Telrino.OnTime.DataLayer;
using Telrino.Common.Utilities;
using Telrino.OnTimeWinControls;
using Telrino.Common.ExceptionManagement;
using Telrino.Common.Data;

namespace Telrino.OnTime.UserInterface
{
    public sealed partial class ManageCustomerPortalSettingsForm : Form
    {
        /// <summary>
        /// Every close passes through here, whether it comes from cancelButton_Click, from
        /// saveButton_Click or from the window itself. The discard prompt appears only when edits
        /// exist and the result is not OK. saveButton_Click sets OK only after a successful save,
        /// so a saved form closes without asking even though _isDirty is still true.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Example: the user ticks a box, so settings_Changed sets _isDirty, then presses
            // Cancel; DialogResult is Cancel, so the prompt shows. After a successful save,
            // DialogResult is OK and the whole check is skipped.
            if (_isDirty && DialogResult != DialogResult.OK)
            {
                // Both prompt texts come from the resource manager _rm by key. Yes falls through
                // and lets the close proceed; only No stops it.
                if (MessageBox.Show(_rm.GetString("cancel_ConfirmMessage"), _rm.GetString("cancel_ConfirmHeader"),
                                    MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    // Setting Cancel aborts the close, and the form keeps its unsaved state.
                    // Returning early also skips base.OnClosing, so the Closing event is not
                    // raised for a close that will not happen.
                    e.Cancel = true;
                    return;
                }
            }
            base.OnClosing(e);
        }

        private void cancelButton_Click(object sender, EventArgs ea)
        {
            // DialogResult is set before Close so that OnClosing sees a non-OK result and asks for
            // confirmation when there are edits.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void saveButton_Click(object sender, EventArgs ea)
        {
            // If SaveSettings returns false, the method returns before DialogResult changes. The
            // form stays open with its edits, and a later close still prompts.
            if (!SaveSettings())
                return;

            // OK must be assigned before Close. Otherwise OnClosing would treat the close as a
            // discard and show the prompt after a save that succeeded.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// This is a shared change handler for the settings controls. It only raises the dirty
        /// flag; the flag's one reader in this code is OnClosing.
        /// </summary>
        private void settings_Changed(object sender, EventArgs ea)
        {
            _isDirty = true;
        }

        /// <summary>
        /// Maps the selected node's Tag string to the group box it names, using an exact,
        /// case-sensitive switch. A Tag that matches no case leaves the currently shown panel as it
        /// is.
        /// </summary>
        private void customerPortalSettingsTreeView_AfterSelect(object sender, TreeViewEventArgs ea)
        {
            // Tag.ToString() is called without a null check, so every node that can be selected
            // must carry a Tag; a node without one throws here.
            string pnlName = ea.Node.Tag.ToString();
            switch (pnlName)
            {
                // Each case below hands one group box to ShowPanel, which hides all the other
                // group boxes in mainGroupBox.
                case "RSS":
                    ShowPanel(rssSettingsGroupBox);
                    break;
                case "Projects_Comments":
                    ShowPanel(commentSettingsGroupBox);
                    break;
                case "Anonymous":
                    ShowPanel(anonymousGeneralGroupBox);
                    break;
                case "Defects_Grid":
                    ShowPanel(defectGridSettingsGroup);
                    break;
                case "Features_Grid":
                    ShowPanel(featureGridSettingsGroup);
                    break;
                case "Tasks_Grid":
                    ShowPanel(taskGridSettingsGroup);
                    break;
                case "Incidents_Grid":
                    ShowPanel(incidentGridSettingsGroup);
                    break;
                case "Defects_Search":
                    ShowPanel(defectSearchFieldsGroupBox);
                    break;
                case "Features_Search":
                    ShowPanel(featureSearchFieldsGroupBox);
                    break;
                case "Tasks_Search":
                    ShowPanel(taskSearchFieldsGroupBox);
                    break;
                case "Incidents_Search":
                    ShowPanel(incidentSearchFieldsGroupBox);
                    break;
                case "Anonymous_Defects":
                    ShowPanel(anonymousDefectsUserGroup);
                    break;
                case "Anonymous_Features":
                    ShowPanel(anonymousFeaturesUserGroup);
                    break;
                case "Anonymous_Tasks":
                    ShowPanel(anonymousTasksUserGroup);
                    break;
                case "Anonymous_Incidents":
                    ShowPanel(anonymousIncidentsUserGroup);
                    break;
                case "Anonymous_WikiPages":
                    ShowPanel(anonymousWikiPagesGroupBox);
                    break;
                case "General":
                    ShowPanel(generalSettingsGroup);
                    break;
                case "NewUser_Defects":
                    ShowPanel(newUserDefectsGroup);
                    break;
                case "NewUser_Features":
                    ShowPanel(newUserFeaturesGroup);
                    break;
                case "NewUser_Tasks":
                    ShowPanel(newUserTasksGroup);
                    break;
                case "NewUser_Incidents":
                    ShowPanel(newUserIncidentsGroup);
                    break;
                case "NewUser_WikiPages":
                    ShowPanel(newUserWikiPagesGroupBox);
                    break;
                case "NewUser":
                    ShowPanel(newUserGeneralGroupBox);
                    break;
                // Appearance has no panel of its own. Selecting it re-selects its first child
                // node, which raises AfterSelect again for that child, and the child's Tag then
                // picks the panel.
                case "Appearance":
                    customerPortalSettingsTreeView.SelectedNode = ea.Node.FirstNode;
                    break;
                // Notifications works the same way as Appearance: it moves the selection to its
                // first child so that the child's panel is shown.
                case "Notifications":
                    customerPortalSettingsTreeView.SelectedNode = ea.Node.FirstNode;
                    break;
                case "Email_Password":
                    ShowPanel(passwordEmailGroupBox);
                    break;
                case "Email_Approval":
                    ShowPanel(approvalEmailGroupBox);
                    break;
                case "Email_Notifications":
                    ShowPanel(emailSettingsGroup);
                    break;
                case "Appearance_Text":
                    ShowPanel(appearanceSettingsTextGroup);
                    break;
                case "Appearance_Images":
                    ShowPanel(appearanceImagesGroupBox);
                    break;
                case "ExternalAuth":
                    ShowPanel(externalAuthGroup);
                    break;
                case "ExternalAuthCookie":
                    ShowPanel(externalAuthCookieGroup);
                    break;
                case "EmbedHeaders":
                    ShowPanel(embedHeadersGroupBox);
                    break;
                case "OtherCookies":
                    ShowPanel(otherCookiesGroupBox);
                    break;
            }
        }

        /// <summary>
        /// Walks only the direct children of mainGroupBox and acts only on those that are
        /// GroupBoxes; other controls are left alone. The matching box is shown and every other
        /// GroupBox is hidden. If gb is not a direct child of mainGroupBox, all the group boxes end
        /// up hidden and no panel is shown.
        /// </summary>
        private void ShowPanel(GroupBox gb)
        {
            foreach (Control c in mainGroupBox.Controls)
            {
                // The `as` cast yields null for controls that are not GroupBoxes, and the null
                // check then skips them.
                var gb2 = c as GroupBox;
                if (gb2 != null)
                {
                    if (gb2 == gb)
                    {
                        gb.Visible = true;
                        // WinForms docks controls in reverse z-order. Bringing the box to the
                        // front makes it dock last, so DockStyle.Fill gives it the space left over
                        // by any other docked controls.
                        gb.BringToFront();
                        // Dock is set each time a box is shown, so a panel with a different Dock
                        // setting still fills the area once it is selected.
                        gb.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        gb2.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Selects a node by its Tag string, searching the top-level nodes and their immediate
        /// children only; grandchildren are never examined. Matching is exact and case-sensitive,
        /// and the first match in tree order wins. Setting SelectedNode raises AfterSelect, which
        /// shows the panel. When nothing matches, the selection stays as it was.
        /// </summary>
        private void SelectPanel(string name)
        {
            foreach (TreeNode tn in customerPortalSettingsTreeView.Nodes)
            {
                // Unlike AfterSelect, this search checks for a null Tag, so untagged nodes are
                // simply skipped.
                if (tn.Tag != null && tn.Tag.ToString() == name)
                {
                    customerPortalSettingsTreeView.SelectedNode = tn;
                    return;
                }

                // The child search runs only after the parent itself fails to match, so a parent
                // and a child with the same Tag resolve to the parent.
                foreach (TreeNode child in tn.Nodes)
                {
                    if (child.Tag != null && child.Tag.ToString() == name)
                    {
                        customerPortalSettingsTreeView.SelectedNode = child;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The new-user wiki view box is the master switch for the wiki controls. It enables or
        /// disables the project combo, the add and edit boxes and the view-comments box. It then
        /// reruns the dependent handlers, because their results read the Enabled state that this
        /// handler has just changed.
        /// </summary>
        private void allowNewUserViewWikiPagesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            newUserWikiPageProjectComboBox.Enabled = allowNewUserViewWikiPagesCheckBox.Checked;
            allowNewUserAddWikiPagesCheckBox.Enabled = allowNewUserViewWikiPagesCheckBox.Checked;
            allowNewUserEditWikiPagesCheckBox.Enabled = allowNewUserViewWikiPagesCheckBox.Checked;
            // The add handler evaluates the same add-or-edit expression as the edit handler, so
            // this single call updates the attachments box and the add/edit combo for both add and
            // edit.
            allowNewUserAddWikiPagesCheckBox_CheckedChanged(sender, EventArgs.Empty);
            allowNewUserViewWikiCommentsCheckBox.Enabled = allowNewUserViewWikiPagesCheckBox.Checked;
            // This is called after view comments gets its Enabled state. Example: when view pages
            // is unchecked, the add-comments box is disabled even if view comments is still
            // checked.
            allowNewUserViewWikiCommentsCheckBox_CheckedChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        /// The attachments box is enabled when at least one of add and edit is both checked and
        /// enabled. Example: add is checked but disabled because view pages is off, and edit is
        /// unchecked; the result is false.
        /// </summary>
        private void allowNewUserAddWikiPagesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowNewUserAddWikiAttachmentsCheckBox.Enabled = (allowNewUserAddWikiPagesCheckBox.Checked && allowNewUserAddWikiPagesCheckBox.Enabled) ||
                (allowNewUserEditWikiPagesCheckBox.Checked && allowNewUserEditWikiPagesCheckBox.Enabled);
            // The add/edit project combo copies the Enabled state just computed for the
            // attachments box instead of evaluating the expression again.
            newUserWikiPageAddEditProjectComboBox.Enabled = allowNewUserAddWikiAttachmentsCheckBox.Enabled;
        }

        /// <summary>
        /// This handler computes the same result as the add handler, so toggling either box leaves
        /// the attachments box and the combo in the same state.
        /// </summary>
        private void allowNewUserEditWikiPagesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowNewUserAddWikiAttachmentsCheckBox.Enabled = (allowNewUserAddWikiPagesCheckBox.Checked && allowNewUserAddWikiPagesCheckBox.Enabled) ||
                (allowNewUserEditWikiPagesCheckBox.Checked && allowNewUserEditWikiPagesCheckBox.Enabled);
            newUserWikiPageAddEditProjectComboBox.Enabled = allowNewUserAddWikiAttachmentsCheckBox.Enabled;
        }

        private void allowNewUserFeatureEditCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        private void allowNewUserFeatureAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // For new users, the defect, feature, task and incident add/edit combos follow the Add
            // box alone. The Edit boxes do not enter into it, unlike the anonymous sections, where
            // add or edit-public enables the combo.
            newUserFeatureAddEditProjectCombo.Enabled = allowNewUserFeatureAddCheckBox.Checked;
        }

        private void allowNewUserFeatureEditOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        /// <summary>
        /// The feature view-public box gates the public filter combo, the project combo and the
        /// public attachment and edit boxes. Each one takes the Checked value directly.
        /// </summary>
        private void allowNewUserFeatureViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            newUserFeatureViewFilterCombo.Enabled = allowNewUserFeatureViewPublicCheckBox.Checked;
            newUserFeatureViewProjectCombo.Enabled = allowNewUserFeatureViewPublicCheckBox.Checked;
            allowNewUserFeatureAddAttachmentPublic.Enabled = allowNewUserFeatureViewPublicCheckBox.Checked;
            allowNewUserFeatureEditPublicCheckBox.Enabled = allowNewUserFeatureViewPublicCheckBox.Checked;
            allowNewUserFeatureViewPublicAttachmentCheckBox.Enabled = allowNewUserFeatureViewPublicCheckBox.Checked;
        }

        /// <summary>
        /// The feature view-own box gates the own-item attachment and edit boxes and the
        /// include-company box. Turning it off disables them but keeps their Checked values.
        /// </summary>
        private void allowNewUserFeatureViewOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowNewUserFeatureAddAttachmentOwn.Enabled = allowNewUserFeatureViewOwnCheckBox.Checked;
            allowNewUserFeatureEditOwnCheckBox.Enabled = allowNewUserFeatureViewOwnCheckBox.Checked;
            allowNewUserFeatureViewOwnAttachmentCheckBox.Enabled = allowNewUserFeatureViewOwnCheckBox.Checked;
            newUserFeaturesIncludeCompanyFeaturesCheckBox.Enabled = allowNewUserFeatureViewOwnCheckBox.Checked;
        }

        private void allowNewUserTaskEditCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        private void allowNewUserTaskAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The task add/edit combo can be used only while adding tasks is allowed.
            newUserTaskAddEditProjectCombo.Enabled = allowNewUserTaskAddCheckBox.Checked;
        }

        private void allowNewUserTaskEditOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        /// <summary>
        /// The task view-public box enables the task filter combo, the project combo and the public
        /// attachment and edit boxes as a group.
        /// </summary>
        private void allowNewUserTaskViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            newUserTaskViewFilterCombo.Enabled = allowNewUserTaskViewPublicCheckBox.Checked;
            newUserTaskViewProjectCombo.Enabled = allowNewUserTaskViewPublicCheckBox.Checked;
            allowNewUserTaskAddAttachmentPublic.Enabled = allowNewUserTaskViewPublicCheckBox.Checked;
            allowNewUserTaskEditPublicCheckBox.Enabled = allowNewUserTaskViewPublicCheckBox.Checked;
            allowNewUserTaskViewPublicAttachmentCheckBox.Enabled = allowNewUserTaskViewPublicCheckBox.Checked;
        }

        /// <summary>
        /// The task view-own box enables the own-task attachment and edit boxes and the
        /// include-company box.
        /// </summary>
        private void allowNewUserTaskViewOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowNewUserTaskAddAttachmentOwn.Enabled = allowNewUserTaskViewOwnCheckBox.Checked;
            allowNewUserTaskEditOwnCheckBox.Enabled = allowNewUserTaskViewOwnCheckBox.Checked;
            allowNewUserTaskViewOwnAttachmentCheckBox.Enabled = allowNewUserTaskViewOwnCheckBox.Checked;
            newUserTasksIncludeCompanyTasksCheckBox.Enabled = allowNewUserTaskViewOwnCheckBox.Checked;
        }

        /// <summary>
        /// The defect view-public box gates five controls. Only Enabled changes here; their Checked
        /// values are saved as the user left them.
        /// </summary>
        private void allowNewUserDefectViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            newUserDefectViewFilterCombo.Enabled = allowNewUserDefectViewPublicCheckBox.Checked;
            newUserDefectViewProjectCombo.Enabled = allowNewUserDefectViewPublicCheckBox.Checked;
            allowNewUserDefectAddAttachmentPublic.Enabled = allowNewUserDefectViewPublicCheckBox.Checked;
            allowNewUserDefectEditPublicCheckBox.Enabled = allowNewUserDefectViewPublicCheckBox.Checked;
            allowNewUserDefectViewPublicAttachmentCheckBox.Enabled = allowNewUserDefectViewPublicCheckBox.Checked;
        }

        /// <summary>
        /// The defect view-own box gates the own-defect attachment, edit and include-company
        /// controls.
        /// </summary>
        private void allowNewUserDefectViewOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowNewUserDefectAddAttachmentOwn.Enabled = allowNewUserDefectViewOwnCheckBox.Checked;
            allowNewUserDefectEditOwnCheckBox.Enabled = allowNewUserDefectViewOwnCheckBox.Checked;
            allowNewUserDefectViewOwnAttachmentCheckBox.Enabled = allowNewUserDefectViewOwnCheckBox.Checked;
            newUserDefectsIncludeCompanyDefectsCheckBox.Enabled = allowNewUserDefectViewOwnCheckBox.Checked;
        }

        private void allowNewUserDefectAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // Only the add permission decides whether the defect add/edit combo can be used.
            newUserDefectAddEditProjectCombo.Enabled = allowNewUserDefectAddCheckBox.Checked;
        }

        private void allowNewUserDefectEditPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        private void allowNewUserDefectEditOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        /// <summary>
        /// The incident view-public box gates the incident filter combo, the project combo and the
        /// public attachment and edit boxes.
        /// </summary>
        private void allowNewUserIncidentViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            newUserIncidentViewFilterCombo.Enabled = allowNewUserIncidentViewPublicCheckBox.Checked;
            newUserIncidentViewProjectCombo.Enabled = allowNewUserIncidentViewPublicCheckBox.Checked;
            allowNewUserIncidentAddAttachmentPublic.Enabled = allowNewUserIncidentViewPublicCheckBox.Checked;
            allowNewUserIncidentEditPublicCheckBox.Enabled = allowNewUserIncidentViewPublicCheckBox.Checked;
            allowNewUserIncidentViewPublicAttachmentCheckBox.Enabled = allowNewUserIncidentViewPublicCheckBox.Checked;
        }

        private void allowNewUserIncidentAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The incident add/edit combo follows the Add box alone.
            newUserIncidentAddEditProjectCombo.Enabled = allowNewUserIncidentAddCheckBox.Checked;
        }

        private void allowNewUserIncidentEditPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        private void allowNewUserIncidentEditOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
        }

        /// <summary>
        /// The incident view-own box gates the own-incident attachment and edit boxes and the
        /// include-company box.
        /// </summary>
        private void allowNewUserIncidentViewOwnCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowNewUserIncidentAddAttachmentOwn.Enabled = allowNewUserIncidentViewOwnCheckBox.Checked;
            allowNewUserIncidentEditOwnCheckBox.Enabled = allowNewUserIncidentViewOwnCheckBox.Checked;
            allowNewUserIncidentViewOwnAttachmentCheckBox.Enabled = allowNewUserIncidentViewOwnCheckBox.Checked;
            newUserIncidentsIncludeCompanyIncidentsCheckBox.Enabled = allowNewUserIncidentViewOwnCheckBox.Checked;
        }

        private void allowNewUserViewWikiCommentsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Adding comments needs both view comments and view wiki pages checked. The pages box
            // is read directly, so this gives the right result when it is called from the
            // wiki-pages handler.
            allowNewUserAddWikiCommentsCheckBox.Enabled = allowNewUserViewWikiCommentsCheckBox.Checked && allowNewUserViewWikiPagesCheckBox.Checked;
        }

        private void allowAnonymousViewWikiCommentsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This is the anonymous counterpart of the new-user rule: add comments is enabled only
            // when both view comments and view wiki pages are checked.
            allowAnonymousAddWikiCommentsCheckBox.Enabled = allowAnonymousViewWikiCommentsCheckBox.Checked && allowAnonymousViewWikiPagesCheckBox.Checked;
        }

        /// <summary>
        /// The anonymous wiki view box is the master switch, mirroring the new-user version. It
        /// sets Enabled on its children and then reruns the add and view-comments handlers so that
        /// the second-level controls follow the new state.
        /// </summary>
        private void allowAnonymousViewWikiPagesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousWikiPageProjectComboBox.Enabled = allowAnonymousViewWikiPagesCheckBox.Checked;
            allowAnonymousAddWikiPagesCheckBox.Enabled = allowAnonymousViewWikiPagesCheckBox.Checked;
            allowAnonymousEditWikiPagesCheckBox.Enabled = allowAnonymousViewWikiPagesCheckBox.Checked;
            allowAnonymousAddWikiPagesCheckBox_CheckedChanged(sender, EventArgs.Empty);
            allowAnonymousViewWikiCommentsCheckBox.Enabled = allowAnonymousViewWikiPagesCheckBox.Checked;
            allowAnonymousViewWikiCommentsCheckBox_CheckedChanged(sender, EventArgs.Empty);
        }

        private void allowAnonymousAddWikiPagesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The anonymous attachments box is enabled when add or edit is checked and that box is
            // itself enabled. Both the add and edit handlers compute this same value.
            allowAnonymousAddWikiAttachmentsCheckBox.Enabled = (allowAnonymousAddWikiPagesCheckBox.Checked && allowAnonymousAddWikiPagesCheckBox.Enabled) ||
                (allowAnonymousEditWikiPagesCheckBox.Checked && allowAnonymousEditWikiPagesCheckBox.Enabled);
            // The anonymous add/edit project combo copies the attachments box's Enabled state.
            anonymousWikiPageAddEditProjectComboBox.Enabled = allowAnonymousAddWikiAttachmentsCheckBox.Enabled;
        }

        private void allowAnonymousEditWikiPagesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // This gives the same result as the add handler, so the two boxes can change in either
            // order.
            allowAnonymousAddWikiAttachmentsCheckBox.Enabled = (allowAnonymousAddWikiPagesCheckBox.Checked && allowAnonymousAddWikiPagesCheckBox.Enabled) ||
                (allowAnonymousEditWikiPagesCheckBox.Checked && allowAnonymousEditWikiPagesCheckBox.Enabled);
            anonymousWikiPageAddEditProjectComboBox.Enabled = allowAnonymousAddWikiAttachmentsCheckBox.Enabled;
        }

        /// <summary>
        /// The anonymous defect access box is the master switch for the defect controls. Add and
        /// view-public depend on access alone. The public-only controls need both access and
        /// view-public. The add/edit combo needs access plus add or edit-public.
        /// </summary>
        private void allowAnonymousAccessDefectsCheckBox_CheckedChanged(object sender, EventArgs ea)
        {

            allowAnonymousDefectAddCheckBox.Enabled = allowAnonymousAccessDefectsCheckBox.Checked;
            allowAnonymousDefectViewPublicCheckBox.Enabled = allowAnonymousAccessDefectsCheckBox.Checked;
            // This reads view-public's Checked value before the forced check below. Controls that
            // are still wrong after this point are corrected by the view-public handler when that
            // check changes its value.
            allowAnonymousDefectEditPublicCheckBox.Enabled = allowAnonymousAccessDefectsCheckBox.Checked && allowAnonymousDefectViewPublicCheckBox.Checked;
            allowAnonymousDefectAddAttachmentPublic.Enabled = allowAnonymousAccessDefectsCheckBox.Checked && allowAnonymousDefectViewPublicCheckBox.Checked;
            allowAnonymousDefectViewPublicAttachmentCheckBox.Enabled = allowAnonymousAccessDefectsCheckBox.Checked && allowAnonymousDefectViewPublicCheckBox.Checked;
            anonymousDefectViewProjectCombo.Enabled = allowAnonymousAccessDefectsCheckBox.Checked && allowAnonymousDefectViewPublicCheckBox.Checked;
            // The add/edit combo uses Checked only, so a checked edit-public box counts here even
            // while it is disabled.
            anonymousDefectAddEditProjectCombo.Enabled = allowAnonymousAccessDefectsCheckBox.Checked && (allowAnonymousDefectAddCheckBox.Checked || allowAnonymousDefectEditPublicCheckBox.Checked);
            anonymousDefectViewFilterCombo.Enabled = allowAnonymousAccessDefectsCheckBox.Checked && allowAnonymousDefectViewPublicCheckBox.Checked;

            // When access is on and add is off, view-public is forced on so that anonymous defect
            // access grants at least viewing. Example: access is turned on with add and view
            // unchecked; view becomes checked, its CheckedChanged runs, and the public combos,
            // attachment boxes and edit box become enabled. Turning access off forces nothing.
            if (allowAnonymousAccessDefectsCheckBox.Checked && !allowAnonymousDefectAddCheckBox.Checked)
            {
                allowAnonymousDefectViewPublicCheckBox.Checked = allowAnonymousAccessDefectsCheckBox.Checked;
            }
        }

        /// <summary>
        /// Sets the five public-dependent controls from view-public alone; the access box is not
        /// read here.
        /// </summary>
        private void allowAnonymousDefectViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousDefectViewProjectCombo.Enabled = allowAnonymousDefectViewPublicCheckBox.Checked;
            anonymousDefectViewFilterCombo.Enabled = allowAnonymousDefectViewPublicCheckBox.Checked;
            allowAnonymousDefectAddAttachmentPublic.Enabled = allowAnonymousDefectViewPublicCheckBox.Checked;
            allowAnonymousDefectViewPublicAttachmentCheckBox.Enabled = allowAnonymousDefectViewPublicCheckBox.Checked;
            allowAnonymousDefectEditPublicCheckBox.Enabled = allowAnonymousDefectViewPublicCheckBox.Checked;
        }

        private void allowAnonymousDefectAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The add/edit combo is enabled when either add or edit-public is checked. The add and
            // edit-public handlers compute the same expression, so it does not matter which box
            // changed.
            anonymousDefectAddEditProjectCombo.Enabled = allowAnonymousDefectAddCheckBox.Checked || allowAnonymousDefectEditPublicCheckBox.Checked;
        }

        private void allowAnonymousDefectEditPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousDefectAddEditProjectCombo.Enabled = allowAnonymousDefectAddCheckBox.Checked || allowAnonymousDefectEditPublicCheckBox.Checked;
        }

        /// <summary>
        /// The anonymous feature switch follows the same rules as the defect one: add and
        /// view-public follow access, the public-only controls need access and view-public, and the
        /// add/edit combo needs access plus add or edit-public.
        /// </summary>
        private void allowAnonymousAccessFeaturesCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowAnonymousFeatureAddCheckBox.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked;
            allowAnonymousFeatureViewPublicCheckBox.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked;
            allowAnonymousFeatureEditPublicCheckBox.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked && allowAnonymousFeatureViewPublicCheckBox.Checked;
            allowAnonymousFeatureAddAttachmentPublic.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked && allowAnonymousFeatureViewPublicCheckBox.Checked;
            allowAnonymousFeatureViewPublicAttachmentCheckBox.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked && allowAnonymousFeatureViewPublicCheckBox.Checked;
            anonymousFeatureViewProjectCombo.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked && allowAnonymousFeatureViewPublicCheckBox.Checked;
            anonymousFeatureAddEditProjectCombo.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked && (allowAnonymousFeatureAddCheckBox.Checked || allowAnonymousFeatureEditPublicCheckBox.Checked);
            anonymousFeatureViewFilterCombo.Enabled = allowAnonymousAccessFeaturesCheckBox.Checked && allowAnonymousFeatureViewPublicCheckBox.Checked;

            // With access on and add off, view-public is forced on. Its own handler then enables
            // the public feature controls.
            if (allowAnonymousAccessFeaturesCheckBox.Checked && !allowAnonymousFeatureAddCheckBox.Checked)
            {
                allowAnonymousFeatureViewPublicCheckBox.Checked = allowAnonymousAccessFeaturesCheckBox.Checked;
            }
        }

        /// <summary>
        /// The public feature controls depend only on this box's Checked value.
        /// </summary>
        private void allowAnonymousFeatureViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousFeatureViewProjectCombo.Enabled = allowAnonymousFeatureViewPublicCheckBox.Checked;
            anonymousFeatureViewFilterCombo.Enabled = allowAnonymousFeatureViewPublicCheckBox.Checked;
            allowAnonymousFeatureAddAttachmentPublic.Enabled = allowAnonymousFeatureViewPublicCheckBox.Checked;
            allowAnonymousFeatureViewPublicAttachmentCheckBox.Enabled = allowAnonymousFeatureViewPublicCheckBox.Checked;
            allowAnonymousFeatureEditPublicCheckBox.Enabled = allowAnonymousFeatureViewPublicCheckBox.Checked;
        }

        private void allowAnonymousFeatureAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The feature add/edit combo is enabled when either add or edit-public is checked,
            // using the same rule as the edit-public handler.
            anonymousFeatureAddEditProjectCombo.Enabled = allowAnonymousFeatureAddCheckBox.Checked || allowAnonymousFeatureEditPublicCheckBox.Checked;
        }

        private void allowAnonymousFeatureEditPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousFeatureAddEditProjectCombo.Enabled = allowAnonymousFeatureAddCheckBox.Checked || allowAnonymousFeatureEditPublicCheckBox.Checked;
        }

        /// <summary>
        /// The anonymous task switch applies the same rules as the defect and feature switches,
        /// using the task controls.
        /// </summary>
        private void allowAnonymousAccessTasksCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowAnonymousTaskAddCheckBox.Enabled = allowAnonymousAccessTasksCheckBox.Checked;
            allowAnonymousTaskViewPublicCheckBox.Enabled = allowAnonymousAccessTasksCheckBox.Checked;
            allowAnonymousTaskEditPublicCheckBox.Enabled = allowAnonymousAccessTasksCheckBox.Checked && allowAnonymousTaskViewPublicCheckBox.Checked;
            allowAnonymousTaskAddAttachmentPublic.Enabled = allowAnonymousAccessTasksCheckBox.Checked && allowAnonymousTaskViewPublicCheckBox.Checked;
            allowAnonymousTaskViewPublicAttachmentCheckBox.Enabled = allowAnonymousAccessTasksCheckBox.Checked && allowAnonymousTaskViewPublicCheckBox.Checked;
            anonymousTaskViewProjectCombo.Enabled = allowAnonymousAccessTasksCheckBox.Checked && allowAnonymousTaskViewPublicCheckBox.Checked;
            anonymousTaskAddEditProjectCombo.Enabled = allowAnonymousAccessTasksCheckBox.Checked && (allowAnonymousTaskAddCheckBox.Checked || allowAnonymousTaskEditPublicCheckBox.Checked);
            anonymousTaskViewFilterCombo.Enabled = allowAnonymousAccessTasksCheckBox.Checked && allowAnonymousTaskViewPublicCheckBox.Checked;

            // Forcing view-public on here raises its handler only if the value actually changes.
            // If view-public was already checked, the public controls keep the Enabled values set
            // above.
            if (allowAnonymousAccessTasksCheckBox.Checked && !allowAnonymousTaskAddCheckBox.Checked)
            {
                allowAnonymousTaskViewPublicCheckBox.Checked = allowAnonymousAccessTasksCheckBox.Checked;
            }
        }

        /// <summary>
        /// The public task controls follow view-public alone.
        /// </summary>
        private void allowAnonymousTaskViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousTaskViewProjectCombo.Enabled = allowAnonymousTaskViewPublicCheckBox.Checked;
            anonymousTaskViewFilterCombo.Enabled = allowAnonymousTaskViewPublicCheckBox.Checked;
            allowAnonymousTaskAddAttachmentPublic.Enabled = allowAnonymousTaskViewPublicCheckBox.Checked;
            allowAnonymousTaskViewPublicAttachmentCheckBox.Enabled = allowAnonymousTaskViewPublicCheckBox.Checked;
            allowAnonymousTaskEditPublicCheckBox.Enabled = allowAnonymousTaskViewPublicCheckBox.Checked;
        }

        private void allowAnonymousTaskAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The task add/edit combo is enabled when either add or edit-public is checked.
            anonymousTaskAddEditProjectCombo.Enabled = allowAnonymousTaskAddCheckBox.Checked || allowAnonymousTaskEditPublicCheckBox.Checked;
        }

        private void allowAnonymousTaskEditPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousTaskAddEditProjectCombo.Enabled = allowAnonymousTaskAddCheckBox.Checked || allowAnonymousTaskEditPublicCheckBox.Checked;
        }

        /// <summary>
        /// The anonymous incident switch follows the same rules as the other three anonymous
        /// switches, using the incident controls.
        /// </summary>
        private void allowAnonymousAccessIncidentsCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            allowAnonymousIncidentAddCheckBox.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked;
            allowAnonymousIncidentViewPublicCheckBox.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked;
            allowAnonymousIncidentEditPublicCheckBox.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked && allowAnonymousIncidentViewPublicCheckBox.Checked;
            allowAnonymousIncidentAddAttachmentPublic.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked && allowAnonymousIncidentViewPublicCheckBox.Checked;
            allowAnonymousIncidentViewPublicAttachmentCheckBox.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked && allowAnonymousIncidentViewPublicCheckBox.Checked;
            anonymousIncidentViewProjectCombo.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked && allowAnonymousIncidentViewPublicCheckBox.Checked;
            anonymousIncidentAddEditProjectCombo.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked && (allowAnonymousIncidentAddCheckBox.Checked || allowAnonymousIncidentEditPublicCheckBox.Checked);
            anonymousIncidentViewFilterCombo.Enabled = allowAnonymousAccessIncidentsCheckBox.Checked && allowAnonymousIncidentViewPublicCheckBox.Checked;
            // When access is on and add is off, view-public is forced on, which runs its
            // CheckedChanged handler if the value changes.
            if (allowAnonymousAccessIncidentsCheckBox.Checked && !allowAnonymousIncidentAddCheckBox.Checked)
            {
                allowAnonymousIncidentViewPublicCheckBox.Checked = allowAnonymousAccessIncidentsCheckBox.Checked;
            }
        }

        private void allowAnonymousIncidentEditPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The incident add/edit combo is enabled when either add or edit-public is checked.
            // The add handler below applies the same rule.
            anonymousIncidentAddEditProjectCombo.Enabled = allowAnonymousIncidentAddCheckBox.Checked || allowAnonymousIncidentEditPublicCheckBox.Checked;
        }

        private void allowAnonymousIncidentAddCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // This is the same rule as the edit-public handler, so either box changing leaves the
            // combo in a consistent state.
            anonymousIncidentAddEditProjectCombo.Enabled = allowAnonymousIncidentAddCheckBox.Checked || allowAnonymousIncidentEditPublicCheckBox.Checked;
        }
    }
}
