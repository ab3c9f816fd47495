/*
 * Event handlers for a Windows Forms settings dialog, sharing the form's fields `_isDirty`,
 * `_settings`, `_dsProjects` and `_rm`. Check-box handlers turn the Enabled state of dependent
 * controls on or off, and do not mark the form dirty. Header image buttons load a chosen file into
 * a picture box preview and keep its raw bytes in `_leftHeaderImage` or `_rightHeaderImage`. Move
 * buttons reorder the four grid-settings list views. The cookie buttons keep the cookie list view
 * and `_settings.IntegrationSettings.ExternalCookies` in step, and the wiki project combos refill
 * their add/edit combos through `FilterProjectsTable`.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telrino.OnTimeWinControls;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
    public sealed partial class ManageCustomerPortalSettingsForm : Form
    {
        /// <summary>
        /// The public anonymous view check box gates the project and filter combos and the
        /// attachment and edit options. Changing only the Enabled state leaves their checked values
        /// as they were.
        /// </summary>
        private void allowAnonymousIncidentViewPublicCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            anonymousIncidentViewProjectCombo.Enabled = allowAnonymousIncidentViewPublicCheckBox.Checked;
            anonymousIncidentViewFilterCombo.Enabled = allowAnonymousIncidentViewPublicCheckBox.Checked;
            allowAnonymousIncidentAddAttachmentPublic.Enabled = allowAnonymousIncidentViewPublicCheckBox.Checked;
            allowAnonymousIncidentViewPublicAttachmentCheckBox.Enabled = allowAnonymousIncidentViewPublicCheckBox.Checked;
            allowAnonymousIncidentEditPublicCheckBox.Enabled = allowAnonymousIncidentViewPublicCheckBox.Checked;
        }

        /// <summary>
        /// Setting Enabled on the notification check box does not raise its CheckedChanged event.
        /// The notification handler is therefore called directly, so the email text box follows the
        /// new state. Without that call, unchecking self-registration could leave the email box
        /// enabled.
        /// </summary>
        private void allowSelfRegistrationCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            requireApprovalCheckBox.Enabled = allowSelfRegistrationCheckBox.Checked;
            sendRegistrationNotificationCheckBox.Enabled = allowSelfRegistrationCheckBox.Checked;
            sendRegistrationNotificationCheckBox_CheckedChanged(sender, EventArgs.Empty);
        }

        private void sendRegistrationNotificationCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            // The email box needs both conditions, so it stays disabled when the notification box
            // is checked but disabled by the self-registration handler.
            registrationNotificationEmailTextBox.Enabled = sendRegistrationNotificationCheckBox.Checked && sendRegistrationNotificationCheckBox.Enabled;
        }

        /// <summary>
        /// Each RSS feed check box enables only its own item-count control. The task, defect and
        /// incident handlers below follow the same rule.
        /// </summary>
        private void enableFeatureRSSFeed_CheckedChanged(object sender, EventArgs ea)
        {
            featureRSSFeedCount.Enabled = enableFeatureRSSFeed.Checked;
        }

        private void enableTaskRSSFeed_CheckedChanged(object sender, EventArgs e)
        {
            taskRSSFeedCount.Enabled = enableTaskRSSFeed.Checked;
        }

        private void enableDefectRSSFeed_CheckedChanged(object sender, EventArgs ea)
        {
            defectRSSFeedCount.Enabled = enableDefectRSSFeed.Checked;
        }

        private void enableIncidentRSSFeed_CheckedChanged(object sender, EventArgs ea)
        {
            incidentRSSFeedCount.Enabled = enableIncidentRSSFeed.Checked;
        }

        /// <summary>
        /// All four header buttons follow this check box. The images and bytes already loaded are
        /// kept when it is unchecked.
        /// </summary>
        private void showHeaderCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            leftHeaderBrowseButton.Enabled = showHeaderCheckBox.Checked;
            rightHeaderBrowseButton.Enabled = showHeaderCheckBox.Checked;
            clearLeftHeaderButton.Enabled = showHeaderCheckBox.Checked;
            clearRightHeaderButton.Enabled = showHeaderCheckBox.Checked;
        }

        /// <summary>
        /// The flag selects which byte field `GetFile` fills: true for the left header, false for
        /// the right one.
        /// </summary>
        private void leftHeaderBrowseButton_Click(object sender, EventArgs ea)
        {
            GetFile(leftHeaderPictureBox, true);
        }

        private void rightHeaderBrowseButton_Click(object sender, EventArgs ea)
        {
            GetFile(rightHeaderPictureBox, false);
        }

        /// <summary>
        /// Shows the open-file dialog and returns with nothing changed if the user cancels. One
        /// stream is used twice: first to decode the image for the preview, then, after rewinding,
        /// to copy the file's raw bytes into the chosen header field.
        /// </summary>
        private void GetFile(PictureBox pictureBox, bool isLeft)
        {
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                string file = openFileDialog.FileName;
                // The stream is opened read-only and is disposed when the using block ends, after
                // both the decode and the byte copy.
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    using (Image img = Image.FromStream(fs))
                    {
                        // The decoded image is copied into a new Bitmap. The preview can then
                        // outlive both `img`, which is disposed at the end of the inner using
                        // block, and the file stream.
                        pictureBox.Image = new Bitmap(img);
                    }
                    // Decoding moved the stream position forward, so it must go back to the start
                    // before the bytes are read. Otherwise the array would not be filled from the
                    // beginning of the file.
                    fs.Position = 0;
                    if (isLeft)
                    {
                        // The array is sized to the whole file length, so the stored bytes are the
                        // file as it is on disk, not the re-encoded bitmap.
                        _leftHeaderImage = new byte[fs.Length];
                        fs.Read(_leftHeaderImage, 0, (int)fs.Length);
                    }
                    else
                    {
                        _rightHeaderImage = new byte[fs.Length];
                        fs.Read(_rightHeaderImage, 0, (int)fs.Length);
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure the matching byte field and the preview are both cleared, so
                // neither keeps a half-loaded image. The exception message is then shown to the
                // user.
                if (isLeft)
                {
                    _leftHeaderImage = null;
                }
                else
                {
                    _rightHeaderImage = null;
                }
                pictureBox.Image = null;
                MessageBox.Show(e.Message);
            }
            // Reached after both success and failure, since either path has changed the stored
            // bytes. A cancelled dialog returns earlier and leaves the form clean.
            _isDirty = true;
        }

        /// <summary>
        /// Clearing drops both the stored bytes and the preview, so the two stay consistent. The
        /// right-hand handler below does the same for its side.
        /// </summary>
        private void clearLeftHeaderButton_Click(object sender, EventArgs ea)
        {
            _leftHeaderImage = null;
            leftHeaderPictureBox.Image = null;
            _isDirty = true;
        }

        private void clearRightHeaderButton_Click(object sender, EventArgs ea)
        {
            _rightHeaderImage = null;
            rightHeaderPictureBox.Image = null;
            _isDirty = true;
        }

        /// <summary>
        /// Only the first selected item moves. For example, an item at index 2 is removed and
        /// reinserted at 1. An item already at 0 keeps index 0 and is reinserted at the top.
        /// </summary>
        private void defectGridSettingsMoveUpButton_Click(object sender, EventArgs ea)
        {
            if (defectGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = defectGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index--;
            if (index < 0)
            {
                index = 0;
            }

            // The target index is taken from the position before removal. Removing first and then
            // inserting places the item one slot higher.
            defectGridSettingsListView.Items.Remove(item);
            defectGridSettingsListView.Items.Insert(index, item);
            // The moved item is selected again and scrolled into view, so repeated clicks keep
            // moving the same item.
            defectGridSettingsListView.Items[index].Selected = true;
            defectGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// The clamp uses the count before removal. With 5 items and the item at 4, the index
        /// becomes 5 and is clamped to 4. After removal 4 items remain, so inserting at 4 appends
        /// it, back at the end. An item at 1 goes to index 2, which after removal sits just past
        /// its old neighbour.
        /// </summary>
        private void defectGridSettingsMoveDownButton_Click(object sender, EventArgs ea)
        {
            if (defectGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = defectGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index++;
            if (index >= defectGridSettingsListView.Items.Count)
            {
                index = defectGridSettingsListView.Items.Count - 1;
            }

            defectGridSettingsListView.Items.Remove(item);
            defectGridSettingsListView.Items.Insert(index, item); defectGridSettingsListView.Items[index].Selected = true;
            defectGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// Same move-up logic as the defect grid, applied to the feature grid list view.
        /// </summary>
        private void featureGridSettingsMoveUpButton_Click(object sender, EventArgs ea)
        {
            if (featureGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = featureGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index--;
            if (index < 0)
            {
                index = 0;
            }

            featureGridSettingsListView.Items.Remove(item);
            featureGridSettingsListView.Items.Insert(index, item);
            featureGridSettingsListView.Items[index].Selected = true;
            featureGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// Same move-down logic and clamp as the defect grid, applied to the feature grid.
        /// </summary>
        private void featureGridSettingsMoveDownButton_Click(object sender, EventArgs ea)
        {
            if (featureGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = featureGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index++;
            if (index >= featureGridSettingsListView.Items.Count)
            {
                index = featureGridSettingsListView.Items.Count - 1;
            }

            featureGridSettingsListView.Items.Remove(item);
            featureGridSettingsListView.Items.Insert(index, item); featureGridSettingsListView.Items[index].Selected = true;
            featureGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// Same move-up logic, applied to the task grid list view.
        /// </summary>
        private void taskGridSettingsMoveUpButton_Click(object sender, EventArgs e)
        {
            if (taskGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = taskGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index--;
            if (index < 0)
            {
                index = 0;
            }

            taskGridSettingsListView.Items.Remove(item);
            taskGridSettingsListView.Items.Insert(index, item);
            taskGridSettingsListView.Items[index].Selected = true;
            taskGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// Same move-down logic, applied to the task grid.
        /// </summary>
        private void taskGridSettingsMoveDownButton_Click(object sender, EventArgs e)
        {
            if (taskGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = taskGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index++;
            if (index >= taskGridSettingsListView.Items.Count)
            {
                index = taskGridSettingsListView.Items.Count - 1;
            }

            taskGridSettingsListView.Items.Remove(item);
            taskGridSettingsListView.Items.Insert(index, item); taskGridSettingsListView.Items[index].Selected = true;
            taskGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// Same move-up logic, applied to the incident grid list view.
        /// </summary>
        private void incidentGridSettingsMoveUpButton_Click(object sender, EventArgs ea)
        {
            if (incidentGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = incidentGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index--;
            if (index < 0)
            {
                index = 0;
            }

            incidentGridSettingsListView.Items.Remove(item);
            incidentGridSettingsListView.Items.Insert(index, item);
            incidentGridSettingsListView.Items[index].Selected = true;
            incidentGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// Same move-down logic, applied to the incident grid.
        /// </summary>
        private void incidentGridSettingsMoveDownButton_Click(object sender, EventArgs ea)
        {
            if (incidentGridSettingsListView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = incidentGridSettingsListView.SelectedItems[0];
            int index = item.Index;
            index++;
            if (index >= incidentGridSettingsListView.Items.Count)
            {
                index = incidentGridSettingsListView.Items.Count - 1;
            }

            incidentGridSettingsListView.Items.Remove(item);
            incidentGridSettingsListView.Items.Insert(index, item); incidentGridSettingsListView.Items[index].Selected = true;
            incidentGridSettingsListView.Items[index].EnsureVisible();
            _isDirty = true;
        }

        /// <summary>
        /// The approval email subject and body are editable only while sending the approval email
        /// is checked.
        /// </summary>
        private void sendApprovalEmailCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            approvalEmailBody.Enabled = sendApprovalEmailCheckBox.Checked;
            approvalSubject.Enabled = sendApprovalEmailCheckBox.Checked;
        }

        /// <summary>
        /// Every external-authentication field follows this check box: URLs, form field names,
        /// cookie settings and keys, the embed options and company reuse. The embed URL is set here
        /// from this check box alone, and is set again by the embed check box handler.
        /// </summary>
        private void enableExternalAuthCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            externalLoginUrlTextbox.Enabled = enableExternalAuthCheckBox.Checked;
            externalLogoutUrlTextbox.Enabled = enableExternalAuthCheckBox.Checked;
            externalForgotPasswordTextBox.Enabled = enableExternalAuthCheckBox.Checked;
            externalRegistrationUrlTextBox.Enabled = enableExternalAuthCheckBox.Checked;
            externalAuthEmailAddressFormField.Enabled = enableExternalAuthCheckBox.Checked;
            externalAuthPasswordFormField.Enabled = enableExternalAuthCheckBox.Checked;
            cookieSecurityGuid.Enabled = enableExternalAuthCheckBox.Checked;
            cookieDomainTextBox.Enabled = enableExternalAuthCheckBox.Checked;
            cookieNameTextBox.Enabled = enableExternalAuthCheckBox.Checked;
            cookiePathTextBox.Enabled = enableExternalAuthCheckBox.Checked;
            emailAddressCookieKey.Enabled = enableExternalAuthCheckBox.Checked;
            companyNameCookieKey.Enabled = enableExternalAuthCheckBox.Checked;
            firstNameCookieKey.Enabled = enableExternalAuthCheckBox.Checked;
            lastNameCookieKey.Enabled = enableExternalAuthCheckBox.Checked;
            embedCustomerPortalCheckBox.Enabled = enableExternalAuthCheckBox.Checked;
            embedCustomerPortalDefaultUrl.Enabled = enableExternalAuthCheckBox.Checked;
            reuseCompanyCheckBox.Enabled = enableExternalAuthCheckBox.Checked;
        }

        /// <summary>
        /// Reads the selected project id and gets the matching subset of the projects table along
        /// with that project's parent id. It refills the add/edit combo from that subset and
        /// selects the same id there. Whether the id is 0 is passed to `FillProjectCombos` as a
        /// flag.
        /// </summary>
        private void newUserWikiPageProjectComboBox_SelectedIndexChanged(object sender, EventArgs ea)
        {
            int projectId = newUserWikiPageProjectComboBox.GetSelectedItemValue();

            int parentId;
            DataTable table = FilterProjectsTable(projectId, out parentId);
            FillProjectCombos(newUserWikiPageAddEditProjectComboBox, table, projectId == 0, parentId);
            newUserWikiPageAddEditProjectComboBox.SelectItemByValue(projectId);
        }

        /// <summary>
        /// Same steps as the new-user wiki combo, applied to the anonymous wiki page combos.
        /// </summary>
        private void anonymousWikiPageProjectComboBox_SelectedIndexChanged(object sender, EventArgs ea)
        {
            int projectId = anonymousWikiPageProjectComboBox.GetSelectedItemValue();

            int parentId;
            DataTable table = FilterProjectsTable(projectId, out parentId);
            FillProjectCombos(anonymousWikiPageAddEditProjectComboBox, table, projectId == 0, parentId);
            anonymousWikiPageAddEditProjectComboBox.SelectItemByValue(projectId);
        }

        private void allowCommentsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each click replaces the cookie security text with a freshly generated GUID and marks the
        /// form dirty.
        /// </summary>
        private void generateNewExternalAuthSecurityGuid_Click(object sender, EventArgs ea)
        {
            cookieSecurityGuid.Text = Guid.NewGuid().ToString();
            _isDirty = true;
        }

        private void embedCustomerPortalCheckBox_CheckedChanged(object sender, EventArgs ea)
        {
            embedCustomerPortalDefaultUrl.Enabled = embedCustomerPortalCheckBox.Checked;
        }

        /// <summary>
        /// Delete is enabled only when exactly one cookie is selected, which matches the guard in
        /// the delete handler.
        /// </summary>
        private void otherCookieListView_SelectedIndexChanged(object sender, EventArgs ea)
        {
            deleteOtherCookieToolStripButton.Enabled = otherCookieListView.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Prompts for a cookie name in a single-input dialog. The same resource string serves as
        /// both the title and the header. The value is copied out before the dialog is disposed,
        /// and a cancel returns without changes.
        /// </summary>
        private void addOtherCookieToolStripButton_Click(object sender, EventArgs ea)
        {
            string input;
            using (SingleInputForm form = new SingleInputForm())
            {
                form.Title = _rm.GetString("manageCPSettingsForm_AddOtherCookieHeader");
                form.InputLabel = _rm.GetString("manageCPSettingsForm_AddOtherCookieLabel");
                form.HeaderLabel = _rm.GetString("manageCPSettingsForm_AddOtherCookieHeader");

                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                input = form.ReturnValue;
            }

            // Empty or null input, and a name already in the settings collection, are ignored.
            // This keeps duplicates out of both the settings and the list view.
            if (string.IsNullOrEmpty(input) || _settings.IntegrationSettings.ExternalCookies.Contains(input))
            {
                return;
            }
            // The settings collection is updated first and the list view second, so the two hold
            // the same names.
            _settings.IntegrationSettings.ExternalCookies.Add(input);
            AddCookieToListView(input);
            _isDirty = true;
        }

        private void deleteOtherCookieToolStripButton_Click(object sender, EventArgs ea)
        {
            if (otherCookieListView.SelectedItems.Count != 1)
            {
                return;
            }
            // The cookie name is read from Tag, which `AddCookieToListView` sets to the name.
            string cookieName = otherCookieListView.SelectedItems[0].Tag.ToString();
            if (MessageBox.Show(_rm.GetString("manageCPSettingsForm_DeleteOtherCookieMessage"),
                                _rm.GetString("manageCPSettingsForm_DeleteOtherCookieHeader"), MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            // After the user confirms, the item is removed from both the list view and the
            // settings collection, keeping them in step.
            otherCookieListView.Items.Remove(otherCookieListView.SelectedItems[0]);
            _settings.IntegrationSettings.ExternalCookies.Remove(cookieName);
            _isDirty = true;
        }

        /// <summary>
        /// Builds a list item whose text and Tag are both the cookie name. The delete handler
        /// relies on the Tag.
        /// </summary>
        private void AddCookieToListView(string cookieName)
        {
            ListViewItem item = new ListViewItem(cookieName);
            item.Tag = cookieName;
            otherCookieListView.Items.Add(item);
        }

        /// <summary>
        /// A project id of 0 returns the full projects table itself with parent id 0. Otherwise it
        /// returns a new table with the same schema, holding the rows whose Path contains the id
        /// between pipe characters. It also reports the ParentId of the row whose ProjectId equals
        /// the id, or 0 if no row matches.
        /// </summary>
        private DataTable FilterProjectsTable(int projectId, out int parentProjectId)
        {
            parentProjectId = 0;
            if (projectId == 0)
            {
                return _dsProjects.Tables[0];
            }

            // `Clone` copies only the columns, so rows must be imported one by one.
            DataTable tempDataTable = _dsProjects.Tables[0].Clone();
            // For id 7 the search text is "|7|". A path such as "|3|7|12|" matches, while "|17|"
            // does not, because of the surrounding pipes.
            string pathValue = string.Format("|{0}|", (projectId));
            foreach (DataRow row in _dsProjects.Tables[0].Rows)
            {
                string path = row["Path"].ToString();
                if (path.IndexOf(pathValue) >= 0)
                {
                    tempDataTable.ImportRow(row);
                }

                // The casts require the ProjectId and ParentId columns to hold int values. If more
                // than one row matched, the last match would win.
                if ((int)row["ProjectId"] == projectId)
                {
                    parentProjectId = (int)row["ParentId"];
                }
            }

            return tempDataTable;
        }
    }
}
