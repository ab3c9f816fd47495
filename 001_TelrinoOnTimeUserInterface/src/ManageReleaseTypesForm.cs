/*
 * Lets the user rename release types, give them a 16x16 icon, and keep an ordered list of status
 * types for the selected release type. OnLoad builds the built-in icon menu and fills the top list
 * from ReleaseTypes. Selecting a release type reloads its statuses and refreshes both toolbars.
 * Each list item's Tag holds its database id, and a status row tagged 0 is an unsaved placeholder.
 * Edits are written to the data layer at once, and most of them then reload the affected list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Telrino.Common.Utilities;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface {
	public sealed partial class ManageReleaseTypesForm : BaseForm {
		public ManageReleaseTypesForm() {
			InitializeComponent();
			LocalizeControl(this);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			CreateIconMenu();
			RefreshReleaseTypes();
		}

		/// <summary>
		/// The image list is cleared with the items because image indices are handed out only to
		/// rows that have an icon. For example, rows A (icon), B (none) and C (icon) get indices 0,
		/// none and 1.
		/// </summary>
		private void RefreshReleaseTypes() {
			releaseTypesListView.Items.Clear();
			Utils.ClearImageList(imageList);

			using (DataSet ds = new ReleaseTypes().GetAllDataSet()) {
				if (ds != null && ds.Tables.Count > 0) {
					int imageIndex = 0;

					foreach (DataRow row in ds.Tables[0].Rows) {
						ListViewItem item = new ListViewItem(row["Name"].ToString());
						item.Tag = (int)row["ReleaseTypeId"];
						if (row["Icon"] != DBNull.Value) {
							imageList.Images.Add(ReleaseType.GetImageFromArray((byte[])row["Icon"]));
							item.ImageIndex = imageIndex++;
						}
						releaseTypesListView.Items.Add(item);
					}
				}
			}

			// Reloading leaves nothing selected, so the edit and icon buttons are re-evaluated
			// here.
			RefreshReleaseTypesToolBar();
		}

		/// <summary>
		/// Keeps the selected status id so the same row can be reselected after reloading. With
		/// nothing selected the id stays 0, which no reloaded row carries, so nothing is
		/// reselected.
		/// </summary>
		private void RefreshReleaseStatusTypes() {
			int selectedId = 0;
			if(releaseStatusTypesListView.SelectedItems.Count > 0) {
				selectedId = (int)releaseStatusTypesListView.SelectedItems[0].Tag;
			}
			releaseStatusTypesListView.Items.Clear();

			// Without a selected release type the status list is left empty.
			if(releaseTypesListView.SelectedItems.Count > 0) {
				int releaseTypeId = (int)releaseTypesListView.SelectedItems[0].Tag;

				using(DataSet ds = new ReleaseStatusTypes().GetByReleaseTypeId(releaseTypeId)) {
					foreach(DataRow row in ds.Tables[0].Rows) {
						ListViewItem item = new ListViewItem((string)row["Name"]);
						item.Tag = (int)row["ReleaseStatusTypeId"];
						releaseStatusTypesListView.Items.Add(item);
					}
				}
				SelectRowById(selectedId);
			}
			RefreshReleaseStatusTypesToolBar();
		}

		private void RefreshReleaseTypesToolBar() {
			editToolStripButton.Enabled = setImageToolStripDropDownButton.Enabled = releaseTypesListView.SelectedItems.Count == 1;
		}

		private void RefreshReleaseStatusTypesToolBar() {
			addButton.Enabled = releaseTypesListView.SelectedItems.Count == 1;

			// A placeholder row (Tag 0) cannot be edited, deleted or moved. Moving also needs at
			// least two rows.
			bool isValidSelectedItem = releaseStatusTypesListView.SelectedItems.Count > 0 && (int)releaseStatusTypesListView.SelectedItems[0].Tag != 0;
			bool hasValidItems = releaseStatusTypesListView.Items.Count > 1;
			this.editStatusButton.Enabled = this.deleteButton.Enabled = isValidSelectedItem;
			
			if(isValidSelectedItem && hasValidItems) {
				// With three rows and index 2 selected, Up is enabled and Down is disabled.
				upButton.Enabled = this.releaseStatusTypesListView.SelectedItems[0].Index != 0;
				downButton.Enabled = this.releaseStatusTypesListView.SelectedItems[0].Index != this.releaseStatusTypesListView.Items.Count - 1;
			} else {
				upButton.Enabled = downButton.Enabled = false;
			}
		}

		private void CreateIconMenu() {
			// Each built-in icon becomes an untitled menu item whose Image is the icon itself. The
			// shared click handler reads that image back from the sender.
			foreach (Image image in ReleaseTypes.GetBuiltinReleaseIcons()) {
				builtInIconsToolStripMenuItem.DropDownItems.Add(string.Empty, image, setImageToolStripButton_Click);
			}
		}

		private void UpdateReleaseTypeIcon(Bitmap image) {
			// A null image is ignored, which covers a failed Bitmap cast in the callers. Otherwise
			// a release type must be selected, because its Tag is read directly.
			if (image == null) return;

			ReleaseTypes rts = new ReleaseTypes();
			ReleaseType rt = rts.GetByReleaseTypeId((int)releaseTypesListView.SelectedItems[0].Tag);
			if (rt != null) {
				rt.Icon = image;
				rts.UpdateReleaseType(rt);
			}

			// The reload rebuilds the image list, so the new icon appears.
			RefreshReleaseTypes();
		}

		private void releaseTypesListView_SelectedIndexChanged(object sender, EventArgs e) {
			RefreshReleaseTypesToolBar();
			RefreshReleaseStatusTypes();
		}

		private void releaseStatusTypesListView_SelectedIndexChanged(object sender, EventArgs e) {
			RefreshReleaseStatusTypesToolBar();
		}

		private void addButton_Click(object sender, EventArgs e) {
			AddReleaseStatusType();
		}

		private void editStatusButton_Click(object sender, EventArgs e) {
			EditReleaseStatusType();
		}

		private void deleteButton_Click(object sender, EventArgs e) {
			DeleteReleaseStatusType();
		}
		private void upButton_Click(object sender, EventArgs e) {
			MoveUpReleaseStatusType();
		}

		private void downButton_Click(object sender, EventArgs e) {
			MoveDownReleaseStatusType();
		}

		private void AddReleaseStatusType() {
			// Tag 0 marks the row as not yet stored. The label edit that follows decides whether
			// it is inserted or thrown away.
			ListViewItem item = new ListViewItem();
			item.Tag = 0;
			item.Text = string.Empty;
			releaseStatusTypesListView.Items.Add(item);

			releaseStatusTypesListView.Items[releaseStatusTypesListView.Items.Count - 1].BeginEdit();
		}

		private void EditReleaseStatusType() {
			if(releaseStatusTypesListView.SelectedItems.Count > 0) {
				releaseStatusTypesListView.SelectedItems[0].BeginEdit();
			}
		}

		private void DeleteReleaseStatusType() {
			// Relies on a selected row, which the delete button's enabled state guarantees.
			string message = string.Format(_rm.GetString("releaseStatusTypes_DeleteConfirm"), releaseStatusTypesListView.SelectedItems[0].Text);
			if(DialogResult.Yes != MessageBox.Show(this, message, _rm.GetString("confirmDelete"), MessageBoxButtons.YesNo)) {
				return;
			}

			int selectedId = (int)releaseStatusTypesListView.SelectedItems[0].Tag;
			new ReleaseStatusTypes().Delete(selectedId);
			RefreshReleaseStatusTypes();
		}

		private void MoveUpReleaseStatusType() {
			int selectedId = (int)releaseStatusTypesListView.SelectedItems[0].Tag;
			// The reload already tries to reselect the previous selection. The explicit
			// SelectRowById call afterwards selects the moved row by its id at its new position.
			new ReleaseStatusTypes().MoveUp(selectedId);
			RefreshReleaseStatusTypes();
			SelectRowById(selectedId);
		}

		private void MoveDownReleaseStatusType() {
			int selectedId = (int)releaseStatusTypesListView.SelectedItems[0].Tag;
			new ReleaseStatusTypes().MoveDown(selectedId);
			RefreshReleaseStatusTypes();
			SelectRowById(selectedId);
		}

		private void SelectRowById(int id) {
			// Only the first row whose Tag matches is selected.
			foreach (ListViewItem item in releaseStatusTypesListView.Items) {
				if((int)item.Tag == id) {
					item.Selected = true;
					break;
				}
			}
		}

		private void releaseStatusTypesListView_AfterLabelEdit(object sender, LabelEditEventArgs e) {
			// The label is null when the edit is cancelled or the text is unchanged, and an empty
			// name is rejected too. Both cases cancel the edit.
			if(e.Item >= 0 && !String.IsNullOrEmpty(e.Label)) {
				ListViewItem item = releaseStatusTypesListView.Items[e.Item];
				if (item != null) {
					ReleaseStatusTypes releaseStatusTypes = new ReleaseStatusTypes();
					ReleaseStatusType releaseStatusType = null;
					// A placeholder is inserted under the selected release type. The list is then
					// reloaded so the row gets its real id from the store.
					if((int)item.Tag == 0) {
						releaseStatusType = new ReleaseStatusType();
						releaseStatusType.Name = e.Label;
						releaseStatusType.ReleaseTypeId = (int)releaseTypesListView.SelectedItems[0].Tag;
						releaseStatusTypes.AddReleaseStatusType(releaseStatusType);
						RefreshReleaseStatusTypes();
					} else {
						// An existing row is updated in place; the list already shows the edited
						// text.
						releaseStatusType = releaseStatusTypes.GetByReleaseStatusTypeId((int)item.Tag);
						releaseStatusType.Name = e.Label;
						releaseStatusTypes.UpdateReleaseStatusType(releaseStatusType);
					}
				}
			} else {
				e.CancelEdit = true;
				// Cancelling a placeholder removes it, so no unsaved row is left behind.
				if((int)releaseStatusTypesListView.Items[e.Item].Tag == 0) {
					releaseStatusTypesListView.Items.RemoveAt(e.Item);
				}
			}
		}

		private void releaseTypesListView_AfterLabelEdit(object sender, LabelEditEventArgs e) {
			// A null label means the edit was cancelled or the text did not change, so there is
			// nothing to save.
			if (e.Label == null) {
				return;
			}
			
			if (String.IsNullOrEmpty(e.Label)) {
				MessageBox.Show(_rm.GetString("manageReleaseTypes_Error_NameRequired"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				e.CancelEdit = true;
				return;
			}

			ReleaseTypes releaseTypes = new ReleaseTypes();
			ReleaseType releaseType = releaseTypes.GetByReleaseTypeId((int)releaseTypesListView.SelectedItems[0].Tag);

			// If the release type is no longer in the store, the list is reloaded and the edit is
			// cancelled rather than saved.
			if(releaseType == null) {
				RefreshReleaseTypes();
				e.CancelEdit = true;
				return;
			}

			releaseType.Name = e.Label;
			releaseTypes.UpdateReleaseType(releaseType);
		}

		private void editToolStripButton_Click(object sender, EventArgs e) {
			if (releaseTypesListView.SelectedItems.Count > 0) {
				releaseTypesListView.SelectedItems[0].BeginEdit();
			}
		}

		private void setImageToolStripButton_Click(object sender, EventArgs e) {
			if (releaseTypesListView.SelectedItems.Count != 1) return;

			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item == null) return;

			UpdateReleaseTypeIcon(item.Image as Bitmap);
		}

		private void selectIconToolStripMenuItem_Click(object sender, EventArgs e) {
			openFileDialog.Title = _rm.GetString("selectIcon_FileTitle");
			openFileDialog.Filter = _rm.GetString("selectIcon_FileFilter");

			if (openFileDialog.ShowDialog() != DialogResult.OK) return;

			Bitmap image = null;
			// An unreadable file or a non-image file throws here, so the user gets an error
			// instead.
			try {
				image = Image.FromFile(openFileDialog.FileName) as Bitmap;
			} catch {
				MessageBox.Show(_rm.GetString("selectIcon_Error_InvalidIcon"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}

			// Only JPEG, GIF or PNG files up to 16x16 are accepted, which matches the 16x16 image
			// list. A 16x16 PNG passes, while a 32x32 PNG or any BMP is rejected.
			bool isValidFormat = image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) || image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif) || image.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png);
			if (image.Height > 16 || image.Width > 16 || !isValidFormat) {
				MessageBox.Show(_rm.GetString("manageReleaseTypes_DesiredFileType"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}

			UpdateReleaseTypeIcon(image);
		}
	}
}
