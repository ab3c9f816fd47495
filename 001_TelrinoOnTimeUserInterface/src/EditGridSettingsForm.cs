/*
 * Column choices are edited on the same ColumnSetting objects the caller passes in. The Settings
 * setter wraps each column in a ColumnItem and lists it, checked when visible. Up and down move
 * the selected row while keeping its check. OK writes visibility and a 1-based DisplayOrder back
 * in list order, then refills ColumnSettings in that order. Settings must be set before the dialog
 * is shown, since OK reads _settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.WinControls;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// Chooses the columns of a grid or an export and their order: each column is checked to be
	/// written, and moved up or down. OK puts the choice into Settings.
	/// </summary>
	public sealed class EditGridSettingsForm : BaseForm
	{
		private GroupBox columnsGroupBox;
		private CheckedListBox columnsCheckedListBox;
		private Button upButton;
		private Button downButton;
		private Button okButton;
		private Button cancelButton;
		private GridSettings _settings;

		public EditGridSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The titles of the dialog and of its list, as text or as a "res_" key of the string table.
		/// </summary>
		public string FormTitle
		{
			get { return Text; }
			set { Text = value; }
		}

		public string GroupTitle
		{
			get { return columnsGroupBox.Text; }
			set { columnsGroupBox.Text = value; }
		}

		public GridSettings Settings
		{
			get { return _settings; }
			set
			{
				_settings = value;
				columnsCheckedListBox.Items.Clear();
				foreach(ColumnSetting column in value.ColumnSettings)
					columnsCheckedListBox.Items.Add(new ColumnItem(column, column.HeaderNameIsResource ? _rm.GetString(column.HeaderName) ?? column.HeaderName : column.HeaderName), column.IsVisible);
			}
		}

		/// <summary>
		/// The list displays ToString while keeping the ColumnSetting it came from.
		/// </summary>
		private sealed class ColumnItem
		{
			public readonly ColumnSetting Column;
			private readonly string _text;

			public ColumnItem(ColumnSetting column, string text)
			{
				Column = column;
				_text = text;
			}

			public override string ToString()
			{
				return _text;
			}
		}

		private void Move(int step)
		{
			int index = columnsCheckedListBox.SelectedIndex;
			// Moves off either end are ignored. With 5 rows, Up at row 0 would give -1 and Down at
			// row 4 would give 5; both return.
			if(index < 0 || index + step < 0 || index + step >= columnsCheckedListBox.Items.Count)
				return;
			object item = columnsCheckedListBox.Items[index];
			// The check is read before RemoveAt, because removing the row loses it; it is restored
			// at the new index.
			bool isChecked = columnsCheckedListBox.GetItemChecked(index);
			columnsCheckedListBox.Items.RemoveAt(index);
			columnsCheckedListBox.Items.Insert(index + step, item);
			columnsCheckedListBox.SetItemChecked(index + step, isChecked);
			// Keeping the moved row selected lets repeated clicks carry it further.
			columnsCheckedListBox.SelectedIndex = index + step;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			List<ColumnSetting> columns = new List<ColumnSetting>();
			for(int i = 0; i < columnsCheckedListBox.Items.Count; i++)
			{
				ColumnSetting column = ((ColumnItem)columnsCheckedListBox.Items[i]).Column;
				column.IsVisible = columnsCheckedListBox.GetItemChecked(i);
				// Order is 1-based, so the third row gets 3.
				column.DisplayOrder = i + 1;
				columns.Add(column);
			}
			// Clear then AddRange leaves the list in the on-screen order. Cancel skips all of
			// this, so the objects are unchanged.
			_settings.ColumnSettings.Clear();
			_settings.ColumnSettings.AddRange(columns);
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			columnsGroupBox = new GroupBox();
			columnsCheckedListBox = new CheckedListBox();
			upButton = new Button();
			downButton = new Button();
			okButton = new Button();
			cancelButton = new Button();
			columnsGroupBox.SuspendLayout();
			SuspendLayout();
			columnsGroupBox.Controls.Add(columnsCheckedListBox);
			columnsGroupBox.Controls.Add(upButton);
			columnsGroupBox.Controls.Add(downButton);
			columnsGroupBox.Location = new Point(12, 12);
			columnsGroupBox.Size = new Size(330, 300);
			columnsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			columnsCheckedListBox.Name = "columnsCheckedListBox";
			columnsCheckedListBox.CheckOnClick = true;
			columnsCheckedListBox.Location = new Point(10, 20);
			columnsCheckedListBox.Size = new Size(220, 270);
			columnsCheckedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			upButton.Name = "upButton";
			upButton.Text = "res_moveup";
			upButton.Location = new Point(240, 20);
			upButton.Size = new Size(80, 23);
			upButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			upButton.Click += delegate { Move(-1); };
			downButton.Name = "downButton";
			downButton.Text = "res_movedown";
			downButton.Location = new Point(240, 49);
			downButton.Size = new Size(80, 23);
			downButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			downButton.Click += delegate { Move(1); };
			okButton.Name = "okButton";
			okButton.Text = "res_ok_Button";
			okButton.Location = new Point(186, 322);
			okButton.Size = new Size(75, 23);
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Click += okButton_Click;
			cancelButton.Name = "cancelButton";
			cancelButton.Text = "res_cancel_Button";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(267, 322);
			cancelButton.Size = new Size(75, 23);
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ClientSize = new Size(354, 357);
			Controls.Add(columnsGroupBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			columnsGroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
