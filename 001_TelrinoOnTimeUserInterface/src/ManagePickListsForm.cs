/*
 * A dialog for editing hierarchical pick lists and their values, reading and writing through the
 * PickLists and PickListValues data classes. Load swaps the resource-key texts for localized ones
 * and builds the left tree from every pick list. Selecting a list loads its values into the right
 * tree, including rows from other lists, which are grayed and locked. Each change is saved, then
 * the affected tree is rebuilt from fresh data and the node is reselected by the id in its Tag.
 * RefreshButtons recomputes which buttons are enabled after every rebuild or selection.
 */
namespace Telrino.OnTime.UserInterface
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;

	using Telrino.OnTime.DataLayer;
	using Telrino.OnTimeWinControls;
	using Telrino.Common.Utilities;

	public class ManagePickListsForm : Form
	{
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		private Button closeButton;
		private Container components = null;
		private Button editPickListButton;
		private Button deletePickListButton;
		private Button addPickListButton;
		private Button editPickListValueButton;
		private Button moveUpPickListValueButton;
		private Button deletePickListValueButton;
		private Button moveDownPickListValueButton;
		private Button addPickListValueButton;
		private TreeView pickListsTreeView;
		private Button addChildPickListButton;
		private TreeView pickListValuesTreeView;
		/// <summary>
		/// Used both to localize control texts and to fetch the dialog strings passed to InputBox
		/// and MessageBox.
		/// </summary>
		private System.Resources.ResourceManager _rm; 
		/// <summary>
		/// Holds every pick list row, replaced and disposed on each RefreshPickLists;
		/// GetParentValueId reads parent links from it.
		/// </summary>
		private System.Data.DataSet _pickLists = null;
		/// <summary>
		/// Null until a list is first selected; it is reloaded only while a list is selected, so it
		/// can outlive the tree it was built for.
		/// </summary>
		private System.Data.DataSet _pickListValues = null;

		public ManagePickListsForm()
		{
			InitializeComponent();
			_rm = Utils.GetResourceManager();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( this.components != null )
					this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.groupBox2 = new GroupBox();
			this.pickListsTreeView = new TreeView();
			this.editPickListButton = new Button();
			this.deletePickListButton = new Button();
			this.addPickListButton = new Button();
			this.addChildPickListButton = new Button();
			this.closeButton = new Button();
			this.groupBox1 = new GroupBox();
			this.editPickListValueButton = new Button();
			this.moveUpPickListValueButton = new Button();
			this.deletePickListValueButton = new Button();
			this.moveDownPickListValueButton = new Button();
			this.addPickListValueButton = new Button();
			this.pickListValuesTreeView = new TreeView();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.pickListsTreeView);
			this.groupBox2.Controls.Add(this.editPickListButton);
			this.groupBox2.Controls.Add(this.deletePickListButton);
			this.groupBox2.Controls.Add(this.addPickListButton);
			this.groupBox2.Controls.Add(this.addChildPickListButton);
			this.groupBox2.FlatStyle = FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(4, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(304, 200);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = @"res_managePickLists_PickLists_Group";
			// 
			// pickListsTreeView
			// 
			this.pickListsTreeView.FullRowSelect = true;
			this.pickListsTreeView.HideSelection = false;
			this.pickListsTreeView.ImageIndex = -1;
			this.pickListsTreeView.Location = new System.Drawing.Point(4, 16);
			this.pickListsTreeView.Name = "pickListsTreeView";
			this.pickListsTreeView.SelectedImageIndex = -1;
			this.pickListsTreeView.ShowPlusMinus = false;
			this.pickListsTreeView.ShowRootLines = false;
			this.pickListsTreeView.Size = new System.Drawing.Size(168, 176);
			this.pickListsTreeView.TabIndex = 3;
			this.pickListsTreeView.DoubleClick += new EventHandler(pickListsTreeView_DoubleClick);
			this.pickListsTreeView.AfterSelect += new TreeViewEventHandler(pickListsTreeView_AfterSelect);
			this.pickListsTreeView.BeforeCollapse += new TreeViewCancelEventHandler(pickListsTreeView_BeforeCollapse);
			// 
			// editPickListButton
			// 
			this.editPickListButton.FlatStyle = FlatStyle.System;
			this.editPickListButton.Location = new System.Drawing.Point(180, 76);
			this.editPickListButton.Name = "editPickListButton";
			this.editPickListButton.Size = new System.Drawing.Size(116, 24);
			this.editPickListButton.TabIndex = 1;
			this.editPickListButton.Text = @"res_managePickLists_EditPickList";
			this.editPickListButton.Click += new EventHandler(editPickListButton_Click);
			// 
			// deletePickListButton
			// 
			this.deletePickListButton.FlatStyle = FlatStyle.System;
			this.deletePickListButton.Location = new System.Drawing.Point(180, 104);
			this.deletePickListButton.Name = "deletePickListButton";
			this.deletePickListButton.Size = new System.Drawing.Size(116, 24);
			this.deletePickListButton.TabIndex = 1;
			this.deletePickListButton.Text = @"res_managePickLists_DeletePickList";
			this.deletePickListButton.Click += new EventHandler(deletePickListButton_Click);
			// 
			// addPickListButton
			// 
			this.addPickListButton.FlatStyle = FlatStyle.System;
			this.addPickListButton.Location = new System.Drawing.Point(180, 20);
			this.addPickListButton.Name = "addPickListButton";
			this.addPickListButton.Size = new System.Drawing.Size(116, 23);
			this.addPickListButton.TabIndex = 1;
			this.addPickListButton.Text = @"res_managePickLists_AddPickList";
			this.addPickListButton.Click += new EventHandler(addPickListButton_Click);
			// 
			// addChildPickListButton
			// 
			this.addChildPickListButton.FlatStyle = FlatStyle.System;
			this.addChildPickListButton.Location = new System.Drawing.Point(180, 48);
			this.addChildPickListButton.Name = "addChildPickListButton";
			this.addChildPickListButton.Size = new System.Drawing.Size(116, 23);
			this.addChildPickListButton.TabIndex = 1;
			this.addChildPickListButton.Text = @"res_managePickLists_AddChildPickList";
			this.addChildPickListButton.Click += new EventHandler(addChildPickListButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.FlatStyle = FlatStyle.System;
			this.closeButton.Location = new System.Drawing.Point(520, 208);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 1;
			this.closeButton.Text = @"res_managePickLists_Close";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.editPickListValueButton);
			this.groupBox1.Controls.Add(this.moveUpPickListValueButton);
			this.groupBox1.Controls.Add(this.deletePickListValueButton);
			this.groupBox1.Controls.Add(this.moveDownPickListValueButton);
			this.groupBox1.Controls.Add(this.addPickListValueButton);
			this.groupBox1.Controls.Add(this.pickListValuesTreeView);
			this.groupBox1.FlatStyle = FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(312, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(284, 200);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = @"res_managePickLists_PickListValues_Group";
			// 
			// editPickListValueButton
			// 
			this.editPickListValueButton.FlatStyle = FlatStyle.System;
			this.editPickListValueButton.Location = new System.Drawing.Point(180, 48);
			this.editPickListValueButton.Name = "editPickListValueButton";
			this.editPickListValueButton.Size = new System.Drawing.Size(96, 24);
			this.editPickListValueButton.TabIndex = 1;
			this.editPickListValueButton.Text = @"res_managePickLists_EditPickListValue";
			this.editPickListValueButton.Click += new EventHandler(editPickListValueButton_Click);
			// 
			// moveUpPickListValueButton
			// 
			this.moveUpPickListValueButton.FlatStyle = FlatStyle.System;
			this.moveUpPickListValueButton.Location = new System.Drawing.Point(180, 140);
			this.moveUpPickListValueButton.Name = "moveUpPickListValueButton";
			this.moveUpPickListValueButton.Size = new System.Drawing.Size(96, 24);
			this.moveUpPickListValueButton.TabIndex = 1;
			this.moveUpPickListValueButton.Text = @"res_managePickLists_PickListValueMoveUp";
			this.moveUpPickListValueButton.Click += new EventHandler(moveUpPickListValueButton_Click);
			// 
			// deletePickListValueButton
			// 
			this.deletePickListValueButton.FlatStyle = FlatStyle.System;
			this.deletePickListValueButton.Location = new System.Drawing.Point(180, 76);
			this.deletePickListValueButton.Name = "deletePickListValueButton";
			this.deletePickListValueButton.Size = new System.Drawing.Size(96, 24);
			this.deletePickListValueButton.TabIndex = 1;
			this.deletePickListValueButton.Text = @"res_managePickLists_DeletePickListValue";
			this.deletePickListValueButton.Click += new EventHandler(deletePickListValueButton_Click);
			// 
			// moveDownPickListValueButton
			// 
			this.moveDownPickListValueButton.FlatStyle = FlatStyle.System;
			this.moveDownPickListValueButton.Location = new System.Drawing.Point(180, 168);
			this.moveDownPickListValueButton.Name = "moveDownPickListValueButton";
			this.moveDownPickListValueButton.Size = new System.Drawing.Size(96, 24);
			this.moveDownPickListValueButton.TabIndex = 1;
			this.moveDownPickListValueButton.Text = @"res_managePickLists_PickListValueMoveDown";
			this.moveDownPickListValueButton.Click += new EventHandler(moveDownPickListValueButton_Click);
			// 
			// addPickListValueButton
			// 
			this.addPickListValueButton.FlatStyle = FlatStyle.System;
			this.addPickListValueButton.Location = new System.Drawing.Point(180, 20);
			this.addPickListValueButton.Name = "addPickListValueButton";
			this.addPickListValueButton.Size = new System.Drawing.Size(96, 23);
			this.addPickListValueButton.TabIndex = 1;
			this.addPickListValueButton.Text = @"res_managePickLists_AddPickListValue";
			this.addPickListValueButton.Click += new EventHandler(addPickListValueButton_Click);
			// 
			// pickListValuesTreeView
			// 
			this.pickListValuesTreeView.FullRowSelect = true;
			this.pickListValuesTreeView.HideSelection = false;
			this.pickListValuesTreeView.ImageIndex = -1;
			this.pickListValuesTreeView.Location = new System.Drawing.Point(4, 16);
			this.pickListValuesTreeView.Name = "pickListValuesTreeView";
			this.pickListValuesTreeView.SelectedImageIndex = -1;
			this.pickListValuesTreeView.ShowPlusMinus = false;
			this.pickListValuesTreeView.ShowRootLines = false;
			this.pickListValuesTreeView.Size = new System.Drawing.Size(168, 176);
			this.pickListValuesTreeView.TabIndex = 3;
			this.pickListValuesTreeView.DoubleClick += new EventHandler(pickListValuesTreeView_DoubleClick);
			this.pickListValuesTreeView.AfterSelect += new TreeViewEventHandler(pickListValuesTreeView_AfterSelect);
			this.pickListValuesTreeView.BeforeCollapse += new TreeViewCancelEventHandler(pickListValuesTreeView_BeforeCollapse);
			// 
			// ManagePickListsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(598, 234);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManagePickListsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = @"res_managePickLists_Form_Title";
			this.Load += new EventHandler(ManagePickListsForm_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void ManagePickListsForm_Load(object sender, System.EventArgs e)
		{
			// Localize runs before the tree is built; RefreshPickLists also sets the initial
			// button states.
			Localize();
			RefreshPickLists();
		}

		private void Localize()
		{
			// Only control texts beginning with the res_ prefix set in InitializeComponent are
			// meant to be replaced.
			Utils.LocalizeControls(this, _rm, @"res_");
		}

		private void RefreshPickLists()
		{
			// The previous dataset is disposed before a new one replaces it.
			if (_pickLists != null)
				_pickLists.Dispose();
			PickLists pickListsTable = new PickLists();
			_pickLists = pickListsTable.GetAllDataSet();
			this.pickListsTreeView.Nodes.Clear();
			// Mono keeps the selected node of a cleared tree.
			this.pickListsTreeView.SelectedNode = null;
			// Parent id 0 marks root lists, so the build starts there; rows whose parent chain
			// never reaches 0 are not shown.
			RefreshPickListTreeView(pickListsTreeView.Nodes, 0);
			// Collapsing is cancelled in BeforeCollapse, so the tree stays fully expanded.
			pickListsTreeView.ExpandAll();
			// The selection was just reset to none, so the list buttons end up disabled until a
			// node is selected.
			RefreshButtons();
		}

		private void RefreshPickListTreeView(TreeNodeCollection nodes, int parentId)
		{
			// Recursion goes one level per hierarchy depth, with siblings sorted by Name; for
			// example rows A(id 1, parent 0) and B(id 2, parent 1) give root A with child B.
			foreach (DataRow r in _pickLists.Tables[0].Select(@"ParentPickListId = " + parentId.ToString(), "Name", DataViewRowState.CurrentRows))
			{
				TreeNode node = new TreeNode(r["Name"].ToString());
				// The PickListId is kept as a boxed int in Tag; every handler casts it back to
				// find the record.
				node.Tag = (int)r["PickListId"];
				nodes.Add(node);
				RefreshPickListTreeView(node.Nodes, (int)r["PickListId"]);
			}
		}

		private void RefreshPickListValues()
		{
			this.pickListValuesTreeView.Nodes.Clear();
			this.pickListValuesTreeView.SelectedNode = null;
			// With no list selected the values tree stays empty and _pickListValues is left as it
			// was.
			if (pickListsTreeView.SelectedNode != null)
			{
				if (_pickListValues != null)
					_pickListValues.Dispose();
				PickListValues pickListValuesTable = new PickListValues();
				// The returned rows can belong to lists other than the selected one; those are
				// grayed below.
				_pickListValues = pickListValuesTable.GetByPickListIdWithParents((int)this.pickListsTreeView.SelectedNode.Tag);
				RefreshPickListValuesTreeView(pickListValuesTreeView.Nodes, 0);
				pickListValuesTreeView.ExpandAll();
			}
			RefreshButtons();
		}

		private void RefreshPickListValuesTreeView(TreeNodeCollection nodes, int parentId)
		{
			// Root values have ParentPickListValueId 0; siblings are ordered by DisplayOrder,
			// which the move buttons swap.
			foreach (DataRow r in _pickListValues.Tables[0].Select(@"ParentPickListValueId = " + parentId.ToString(), "DisplayOrder", DataViewRowState.CurrentRows))
			{
				TreeNode node = new TreeNode(r["Value"].ToString());
				node.Tag = (int)r["PickListValueId"];
				// Values from another pick list are grayed, and IsEditable keeps them read-only.
				if ((int)r["PickListId"] != (int)pickListsTreeView.SelectedNode.Tag)
					node.ForeColor = System.Drawing.Color.Gray;
				nodes.Add(node);
				RefreshPickListValuesTreeView(node.Nodes, (int)r["PickListValueId"]);
			}
		}

		/// <summary>
		/// Searches depth-first and selects the first node whose Tag equals val; returns false and
		/// leaves the selection alone if none matches. Setting SelectedNode raises AfterSelect, so
		/// selecting a list here also reloads its values.
		/// </summary>
		private bool SelectNodeByValue(TreeView tree, TreeNodeCollection nodes, int val)
		{
			foreach (TreeNode n in nodes)
			{
				if (n.Tag != null && (int)n.Tag == val)
				{
					tree.SelectedNode = n;
					return true;
				}
				if (SelectNodeByValue(tree, n.Nodes, val))
					return true;
			}
			return false;
		}

		private void RefreshButtons()
		{
			addChildPickListButton.Enabled = (pickListsTreeView.SelectedNode != null);
			editPickListButton.Enabled = (pickListsTreeView.SelectedNode != null);
			deletePickListButton.Enabled = (pickListsTreeView.SelectedNode != null);
			// GetParentValueId returns -1 when no valid parent for a new value exists.
			addPickListValueButton.Enabled = (GetParentValueId() > -1);
			editPickListValueButton.Enabled = IsEditable();
			deletePickListValueButton.Enabled = editPickListValueButton.Enabled;
			// Moves are only among siblings under the same tree node, so the first child cannot
			// move up and the last cannot move down.
			moveUpPickListValueButton.Enabled = editPickListValueButton.Enabled && pickListValuesTreeView.SelectedNode != null && pickListValuesTreeView.SelectedNode.PrevNode != null;
			moveDownPickListValueButton.Enabled = editPickListValueButton.Enabled && pickListValuesTreeView.SelectedNode != null && pickListValuesTreeView.SelectedNode.NextNode != null;
		}

		private void pickListsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			RefreshPickListValues();
		}

		private void pickListsTreeView_DoubleClick(object sender, EventArgs e)
		{
			EditPickList();
		}

		private void pickListsTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			// Cancelling every collapse keeps the recursively built tree fully open.
			e.Cancel = true;
		}

		private void pickListValuesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			RefreshButtons();
		}

		private void pickListValuesTreeView_DoubleClick(object sender, EventArgs e)
		{
			EditPickListValues();
		}

		private void pickListValuesTreeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = true;
		}

		/// <summary>
		/// Swaps DisplayOrder with the previous sibling and saves both records; for example orders
		/// 5 (selected) and 3 become 3 and 5, so after the rebuild the selected value sorts first.
		/// </summary>
		private void moveUpPickListValueButton_Click(object sender, System.EventArgs e)
		{
			if (pickListValuesTreeView.SelectedNode != null && pickListValuesTreeView.SelectedNode.PrevNode != null)
			{
				// The id is saved first because RefreshPickListValues clears the tree and its
				// selection.
				int id = (int)pickListValuesTreeView.SelectedNode.Tag;
				PickListValues pickListValuesTable = new PickListValues();
				PickListValue pickListValue1 = pickListValuesTable.GetByPickListValueId((int)pickListValuesTreeView.SelectedNode.Tag);
				PickListValue pickListValue2 = pickListValuesTable.GetByPickListValueId((int)pickListValuesTreeView.SelectedNode.PrevNode.Tag);
				int tmpOrder = pickListValue1.DisplayOrder;
				pickListValue1.DisplayOrder = pickListValue2.DisplayOrder;
				pickListValue2.DisplayOrder = tmpOrder;
				pickListValuesTable.UpdatePickListValue(pickListValue1);
				pickListValuesTable.UpdatePickListValue(pickListValue2);
				RefreshPickListValues();
				SelectNodeByValue(pickListValuesTreeView, pickListValuesTreeView.Nodes, id);
			}
		}

		/// <summary>
		/// Mirror of moving up: swaps DisplayOrder with the next sibling, saves both, rebuilds and
		/// reselects by the saved id.
		/// </summary>
		private void moveDownPickListValueButton_Click(object sender, System.EventArgs e)
		{
			if (pickListValuesTreeView.SelectedNode != null && pickListValuesTreeView.SelectedNode.NextNode != null)
			{
				int id = (int)pickListValuesTreeView.SelectedNode.Tag;
				PickListValues pickListValuesTable = new PickListValues();
				PickListValue pickListValue1 = pickListValuesTable.GetByPickListValueId((int)pickListValuesTreeView.SelectedNode.Tag);
				PickListValue pickListValue2 = pickListValuesTable.GetByPickListValueId((int)pickListValuesTreeView.SelectedNode.NextNode.Tag);
				int tmpOrder = pickListValue2.DisplayOrder;
				pickListValue2.DisplayOrder = pickListValue1.DisplayOrder;
				pickListValue1.DisplayOrder = tmpOrder;
				pickListValuesTable.UpdatePickListValue(pickListValue2);
				pickListValuesTable.UpdatePickListValue(pickListValue1);
				RefreshPickListValues();
				SelectNodeByValue(pickListValuesTreeView, pickListValuesTreeView.Nodes, id);
			}
		}

		private void addPickListButton_Click(object sender, System.EventArgs e)
		{
			// Parent id 0 creates a root list.
			AddPickList(0);
		}

		private void addChildPickListButton_Click(object sender, System.EventArgs e)
		{
			if (pickListsTreeView.SelectedNode != null)
				AddPickList((int)pickListsTreeView.SelectedNode.Tag);
		}

		/// <summary>
		/// InputBox writes the typed name straight into the new record; on OK the id returned by
		/// AddPickList is stored so the rebuilt tree can select the new node, which then loads its
		/// values.
		/// </summary>
		private void AddPickList(int parentId)
		{
			PickList newPickList = new PickList();
			if (UIUtils.InputBox(_rm.GetString("managePickLists_AddList"), 
				_rm.GetString("managePickLists_AddListName"), 
				_rm.GetString("managePickLists_AddListMessage"), 
				"", 
				out newPickList.Name) == DialogResult.OK)
			{
				PickLists pickListsTable = new PickLists();
				newPickList.ParentPickListId = parentId;
				newPickList.PickListId = pickListsTable.AddPickList(newPickList);
				
				RefreshPickLists();
				SelectNodeByValue(pickListsTreeView, pickListsTreeView.Nodes, newPickList.PickListId);
			}
		}

		private void editPickListButton_Click(object sender, System.EventArgs e)
		{
			EditPickList();
		}

		private void EditPickList()
		{
			if (this.pickListsTreeView.SelectedNode == null)
				return;
			PickLists pickListsTable = new PickLists();
			// The record is read again from the data layer, and InputBox is prefilled with its
			// current name and writes the edit back into the same field.
			PickList pickList = pickListsTable.GetByPickListId((int)this.pickListsTreeView.SelectedNode.Tag);
			if (UIUtils.InputBox(_rm.GetString("managePickLists_EditList"), 
				_rm.GetString("managePickLists_EditList"), 
				_rm.GetString("managePickLists_AddListMessage"), 
				pickList.Name, 
				out pickList.Name) == DialogResult.OK)
			{
				pickListsTable.UpdatePickList(pickList);

				RefreshPickLists();
				SelectNodeByValue(pickListsTreeView, pickListsTreeView.Nodes, pickList.PickListId);
			}
		}

		private void deletePickListButton_Click(object sender, System.EventArgs e)
		{
			// The button is enabled only while a list is selected, so SelectedNode is set when
			// this runs.
			if (MessageBox.Show(string.Format(_rm.GetString("managePickLists_DeleteList_Message"), pickListsTreeView.SelectedNode.Text),
				_rm.GetString("managePickLists_DeleteList_Header"),
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				PickLists pickListsTable = new PickLists();
				pickListsTable.Delete((int)this.pickListsTreeView.SelectedNode.Tag);

				RefreshPickLists();
				// After the rebuild nothing is selected, so the first root list is selected if any
				// remain, which loads its values.
				if (pickListsTreeView.Nodes.Count > 0)
					pickListsTreeView.SelectedNode = pickListsTreeView.Nodes[0];
			}
		}

		private void addPickListValueButton_Click(object sender, System.EventArgs e)
		{
			AddPickListValue(GetParentValueId());
		}

		private void AddPickListValue(int parentId)
		{
			PickListValue newPickListValue = new PickListValue();
			if (UIUtils.InputBox(_rm.GetString("managePickLists_AddValue"), 
				_rm.GetString("managePickLists_AddValue"), 
				_rm.GetString("managePickLists_EnterValue"), 
				"", 
				out newPickListValue.Value) == DialogResult.OK)
			{
				// A list is selected whenever the add-value button is enabled, since
				// GetParentValueId returns -1 otherwise.
				newPickListValue.PickListId = (int)pickListsTreeView.SelectedNode.Tag;
				PickListValues pickListValuesTable = new PickListValues();
				newPickListValue.DisplayOrder = pickListValuesTable.GetNextDisplayOrder(newPickListValue.PickListId);
				newPickListValue.ParentPickListValueId = parentId;
				
				PickListValues pickListValueTable = new PickListValues();
				newPickListValue.PickListValueId = pickListValueTable.AddPickListValue(newPickListValue);

				RefreshPickListValues();
				SelectNodeByValue(pickListValuesTreeView, pickListValuesTreeView.Nodes, newPickListValue.PickListValueId);
			}
		}

		/// <summary>
		/// Returns the parent value id for a new value: -1 if none is allowed, 0 for a root value.
		/// If the selected value belongs to the selected list, its parent is returned and the new
		/// value becomes a sibling. If it belongs to the parent list, its own id is returned and
		/// the new value becomes its child. For example, with child list City under Country,
		/// selecting the Country value France (id 7) returns 7. With no value selected, only a root
		/// list gets 0.
		/// </summary>
		private int GetParentValueId()
		{
			int parentValue = -1;
			if (this.pickListsTreeView.SelectedNode != null)
			{
				DataRow[] drs = _pickLists.Tables[0].Select(@"PickListId=" + pickListsTreeView.SelectedNode.Tag.ToString());
				if (drs != null && drs.Length > 0)
				{
					if (this.pickListValuesTreeView.SelectedNode != null && _pickListValues != null)
					{
						DataRow[] drvs = _pickListValues.Tables[0].Select(@"PickListValueId=" + pickListValuesTreeView.SelectedNode.Tag.ToString());
						if (drvs != null && drvs.Length > 0)
						{
							if ((int)drvs[0]["PickListId"] == (int)drs[0]["PickListId"])
								parentValue = (int)drvs[0]["ParentPickListValueId"];
							else if ((int)drvs[0]["PickListId"] == (int)drs[0]["ParentPickListId"])
								parentValue = (int)drvs[0]["PickListValueId"];
						}
					}
					else if ((int)drs[0]["ParentPickListId"] == 0)
						parentValue = 0;
				}
			}
			return parentValue;
		}

		/// <summary>
		/// True only when the selected value row belongs to the selected list; grayed values from
		/// other lists give false.
		/// </summary>
		private bool IsEditable()
		{
			bool isEditable = false;
			if (this.pickListValuesTreeView.SelectedNode != null && _pickListValues != null && this.pickListsTreeView.SelectedNode != null)
			{
				DataRow[] drvs = _pickListValues.Tables[0].Select(@"PickListValueId=" + pickListValuesTreeView.SelectedNode.Tag.ToString());
				if (drvs != null && drvs.Length > 0)
					isEditable = (int)drvs[0]["PickListId"] == (int)this.pickListsTreeView.SelectedNode.Tag;
			}
			return isEditable;
		}

		private void editPickListValueButton_Click(object sender, System.EventArgs e)
		{
			EditPickListValues();
		}

		private void EditPickListValues()
		{
			// Double-click bypasses the button, so its enabled state gates editing here too.
			if (editPickListValueButton.Enabled)
			{
				PickListValues pickListValuesTable = new PickListValues();
				PickListValue pickListValue = pickListValuesTable.GetByPickListValueId((int)pickListValuesTreeView.SelectedNode.Tag);
				if (UIUtils.InputBox(_rm.GetString("managePickLists_EditValue"), 
					_rm.GetString("managePickLists_EditValue"), 
					_rm.GetString("managePickLists_EnterValue"), 
					pickListValue.Value, 
					out pickListValue.Value) == DialogResult.OK)
				{
					pickListValuesTable.UpdatePickListValue(pickListValue);

					RefreshPickListValues();
					SelectNodeByValue(pickListValuesTreeView, pickListValuesTreeView.Nodes, pickListValue.PickListValueId);
				}
			}
		}

		private void deletePickListValueButton_Click(object sender, System.EventArgs e)
		{
			// The button follows IsEditable, so a value of the selected list is selected here;
			// after deleting, the tree is rebuilt with nothing selected.
			if (MessageBox.Show(string.Format(_rm.GetString("managePickLists_DeleteValue_Message"), pickListValuesTreeView.SelectedNode.Text),
				_rm.GetString("managePickLists_DeleteValue_Header"),
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				PickListValues pickListValueTable = new PickListValues();
				pickListValueTable.Delete((int)this.pickListValuesTreeView.SelectedNode.Tag);

				RefreshPickListValues();
			}
		}
	}
}
