/*
 * Lists the response templates by name, with toolbar buttons to add, edit and delete. Adding and
 * editing open AddEditResponseTemplateForm modally, and that form saves the template itself. On OK
 * the list is rebuilt from the data layer and the touched template is reselected. Deleting asks
 * for confirmation, naming the template. Each form keeps a single ResponseTemplates instance for
 * all of its data calls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.UserInterface.Properties;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Maintains the response templates, the canned replies users insert when they answer: a list
	/// of their names with add, edit and delete. The list is rebuilt from the data layer after
	/// every change.
	/// </summary>
	public sealed class ManageResponseTemplatesForm : BaseForm
	{
		private ToolStrip toolStrip;
		private ToolStripButton addToolStripButton;
		private ToolStripButton editToolStripButton;
		private ToolStripButton deleteToolStripButton;
		private ListView listView;
		private ColumnHeader nameColumnHeader;
		private Panel panel1;
		private Button closeButton;

		/// <summary>
		/// One data-layer object serves every load and delete made by this form.
		/// </summary>
		private readonly ResponseTemplates _responseTemplates = new ResponseTemplates();

		public ManageResponseTemplatesForm()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Skipped in the designer and while _rm is null, so no data is loaded in either case.
			if(DesignMode || _rm == null)
				return;

			RefreshListView(0);
		}

		/// <summary>
		/// Lists the templates by name; the Tag of each item holds its id, and the one whose id is
		/// selectedId is selected (0 selects none).
		/// </summary>
		private void RefreshListView(int selectedId)
		{
			listView.Items.Clear();
			using(DataSet ds = _responseTemplates.GetAllDataSet())
			{
				foreach(DataRow dr in ds.Tables[0].Rows)
				{
					// The cast expects a non-null name.
					ListViewItem lvi = new ListViewItem((string)dr["Name"]);
					lvi.Tag = (int)dr["ResponseTemplateId"];
					// The item is marked selected before it is added, so it joins the list already
					// selected. Id 0 selects nothing unless a template has that id.
					lvi.Selected = (int)lvi.Tag == selectedId;
					listView.Items.Add(lvi);
				}
			}

			if(listView.SelectedIndices.Count > 0)
				listView.EnsureVisible(listView.SelectedIndices[0]);

			RefreshButtons();
		}

		private void RefreshButtons()
		{
			editToolStripButton.Enabled = (listView.SelectedItems.Count == 1);
			deleteToolStripButton.Enabled = (listView.SelectedItems.Count == 1);
		}

		private void AddTemplate()
		{
			using(AddEditResponseTemplateForm form = new AddEditResponseTemplateForm(0))
			{
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshListView(form.ResponseTemplateId);
			}
		}

		private void EditTemplate()
		{
			// Double-click also leads here, so the selection is checked again rather than trusting
			// the button state.
			if(listView.SelectedItems.Count != 1)
				return;

			int id = (int)listView.SelectedItems[0].Tag;
			using(AddEditResponseTemplateForm form = new AddEditResponseTemplateForm(id))
			{
				if(form.ShowDialog(this) == DialogResult.OK)
					RefreshListView(id);
			}
		}

		private void DeleteTemplate()
		{
			if(listView.SelectedItems.Count != 1)
				return;

			// The confirmation text is formatted with the item's text, which is the template's
			// name.
			if(MessageBox.Show(this, string.Format(_rm.GetString("manageResponseTemplates_ConfirmDelete"), listView.SelectedItems[0].Text), _rm.GetString("confirmDelete"),
			   MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			_responseTemplates.Delete((int)listView.SelectedItems[0].Tag);
			RefreshListView(0);
		}

		private void addToolStripButton_Click(object sender, EventArgs e)
		{
			AddTemplate();
		}

		private void editToolStripButton_Click(object sender, EventArgs e)
		{
			EditTemplate();
		}

		private void deleteToolStripButton_Click(object sender, EventArgs e)
		{
			DeleteTemplate();
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			// A double-click edits the clicked template.
			EditTemplate();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The Close button has no Click handler. It only sets DialogResult to Cancel, which ends a
		/// form shown with ShowDialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStrip = new ToolStrip();
			this.addToolStripButton = new ToolStripButton();
			this.editToolStripButton = new ToolStripButton();
			this.deleteToolStripButton = new ToolStripButton();
			this.listView = new ListView();
			this.nameColumnHeader = new ColumnHeader();
			this.panel1 = new Panel();
			this.closeButton = new Button();
			this.toolStrip.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new ToolStripItem[] {
				this.addToolStripButton,
				this.editToolStripButton,
				this.deleteToolStripButton});
			this.toolStrip.Location = new Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = ToolStripRenderMode.Professional;
			this.toolStrip.Size = new Size(400, 25);
			this.toolStrip.TabIndex = 0;
			// 
			// addToolStripButton
			// 
			this.addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.addToolStripButton.Image = Resources.add2;
			this.addToolStripButton.ImageTransparentColor = Color.Magenta;
			this.addToolStripButton.Name = "addToolStripButton";
			this.addToolStripButton.Size = new Size(23, 22);
			this.addToolStripButton.ToolTipText = "res_manageResponseTemplates_Button_Add";
			this.addToolStripButton.Click += new EventHandler(this.addToolStripButton_Click);
			// 
			// editToolStripButton
			// 
			this.editToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.editToolStripButton.Image = Resources.edit;
			this.editToolStripButton.ImageTransparentColor = Color.Magenta;
			this.editToolStripButton.Name = "editToolStripButton";
			this.editToolStripButton.Size = new Size(23, 22);
			this.editToolStripButton.ToolTipText = "res_manageResponseTemplates_Button_Edit";
			this.editToolStripButton.Click += new EventHandler(this.editToolStripButton_Click);
			// 
			// deleteToolStripButton
			// 
			this.deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.deleteToolStripButton.Image = Resources.delete2;
			this.deleteToolStripButton.ImageTransparentColor = Color.Magenta;
			this.deleteToolStripButton.Name = "deleteToolStripButton";
			this.deleteToolStripButton.Size = new Size(23, 22);
			this.deleteToolStripButton.ToolTipText = "res_manageResponseTemplates_Button_Delete";
			this.deleteToolStripButton.Click += new EventHandler(this.deleteToolStripButton_Click);
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new ColumnHeader[] {
				this.nameColumnHeader});
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HideSelection = false;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
			this.listView.DoubleClick += new EventHandler(this.listView_DoubleClick);
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "res_nameColumnName";
			this.nameColumnHeader.Width = 360;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.FlatStyle = FlatStyle.System;
			this.closeButton.Location = new Point(322, 6);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "res_closeButton";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.closeButton);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(400, 32);
			this.panel1.TabIndex = 2;
			// 
			// ManageResponseTemplatesForm
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(400, 320);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(300, 250);
			this.Name = "ManageResponseTemplatesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_manageResponseTemplates_Title";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

	/// <summary>
	/// Adds a response template (id 0) or edits one: its name and its text. The template is saved
	/// on Save; a name is required.
	/// </summary>
	public sealed class AddEditResponseTemplateForm : BaseForm
	{
		private Label nameLabel;
		private Label textLabel;
		private TextBox nameTextBox;
		private TextBox textTextBox;
		private Button saveButton;
		private Button cancelButton;

		private readonly ResponseTemplates _responseTemplates = new ResponseTemplates();
		/// <summary>
		/// Stays 0 while adding until Save stores the new id.
		/// </summary>
		private int _responseTemplateId;

		public AddEditResponseTemplateForm(int responseTemplateId)
		{
			InitializeComponent();
			_responseTemplateId = responseTemplateId;
		}

		/// <summary>
		/// The template edited; once a new template is saved, its id.
		/// </summary>
		public int ResponseTemplateId
		{
			get { return _responseTemplateId; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Id 0 loads nothing, so both boxes start empty. A null result likewise leaves them
			// empty.
			ResponseTemplate template = _responseTemplateId == 0 ? null : _responseTemplates.GetByResponseTemplateId(_responseTemplateId);
			if(template != null)
			{
				nameTextBox.Text = template.Name;
				textTextBox.Text = template.Text;
			}
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			// Saving needs a name that is not blank after trimming. Otherwise a message is shown
			// and the form stays open.
			if(nameTextBox.Text.Trim().Length == 0)
			{
				MessageBox.Show(this, _rm.GetString("addEditResponseTemplate_Error_NameRequired"), _rm.GetString("error_Header"), MessageBoxButtons.OK);
				return;
			}

			// A new object is built from the boxes, and id 0 marks it for adding.
			ResponseTemplate template = new ResponseTemplate();
			template.ResponseTemplateId = _responseTemplateId;
			template.Name = nameTextBox.Text.Trim();
			// The text is kept as typed, with no trimming, so its line breaks and outer spaces are
			// preserved.
			template.Text = textTextBox.Text;
			if(_responseTemplateId == 0)
				_responseTemplateId = _responseTemplates.AddResponseTemplate(template);
			else
				_responseTemplates.UpdateResponseTemplate(template);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The name box stretches sideways and the text box stretches both ways, while the buttons
		/// stay anchored at the bottom right. The multiline text box accepts Return as a new line.
		/// </summary>
		private void InitializeComponent()
		{
			this.nameLabel = new Label();
			this.textLabel = new Label();
			this.nameTextBox = new TextBox();
			this.textTextBox = new TextBox();
			this.saveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.nameLabel.SetBounds(8, 11, 60, 18);
			this.nameLabel.Text = "res_nameColumnName";
			this.nameTextBox.SetBounds(74, 8, 330, 20);
			this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.nameTextBox.Name = "nameTextBox";
			this.textLabel.SetBounds(8, 37, 60, 18);
			this.textLabel.Text = "res_addEditResponseTemplate_Text";
			this.textTextBox.SetBounds(74, 34, 330, 200);
			this.textTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textTextBox.Multiline = true;
			this.textTextBox.AcceptsReturn = true;
			this.textTextBox.ScrollBars = ScrollBars.Vertical;
			this.textTextBox.Name = "textTextBox";
			this.saveButton.SetBounds(248, 242, 75, 23);
			this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.saveButton.Name = "saveButton";
			this.saveButton.Text = "res_saveButton";
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			this.cancelButton.SetBounds(329, 242, 75, 23);
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "res_cancelButton";
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(412, 273);
			this.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.textLabel, this.textTextBox, this.saveButton, this.cancelButton });
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(300, 200);
			this.Name = "AddEditResponseTemplateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "res_addEditResponseTemplate_Title";
			this.ResumeLayout(false);
		}
	}
}
