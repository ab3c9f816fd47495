/*
 * Shows every field of a record type as a check box, ticked when the current template already
 * holds it, and on OK rewrites the template's field list from the ticks. OnLoad reads Template,
 * ItemType and ExcludeFieldsSql, so they must be set before the form is shown. Saving deletes all
 * of the template's details and adds one per ticked field. Unticking therefore removes a field,
 * and ticking nothing leaves the template empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;
using Telrino.OnTime.DataLayer.Items;
using Telrino.WinControls;

namespace Telrino.OnTimeWinControls
{
	/// <summary>
	/// The field layout of a record type (e.g. projects): which of its fields the template shows.
	/// Fields matching ExcludeFieldsSql (a DataTable filter) are not offered; with no template one
	/// is added, named after the record type, when the layout is saved.
	/// </summary>
	public class FieldTemplateLayoutForm : BaseForm
	{
		private readonly Label fieldsLabel = new Label { Location = new Point( 12, 12 ), AutoSize = true, Text = "res_fieldTemplateLayout_Fields" };
		private readonly CheckedListBox fieldsListBox = new CheckedListBox { Location = new Point( 12, 32 ), Size = new Size( 276, 214 ), CheckOnClick = true, DisplayMember = "FieldLabel" };
		private readonly Button okButton = new Button { Location = new Point( 132, 256 ), Text = "res_okButton" };
		private readonly Button cancelButton = new Button { Location = new Point( 213, 256 ), Text = "res_cancelButton", DialogResult = DialogResult.Cancel };

		public FieldTemplateLayoutForm()
		{
			Text = "res_fieldTemplateLayout_Title";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size( 300, 291 );
			AcceptButton = okButton;
			CancelButton = cancelButton;
			okButton.Click += okButton_Click;
			Controls.AddRange( new Control[] { fieldsLabel, fieldsListBox, okButton, cancelButton } );
		}

		public FieldTemplate Template { get; set; }
		public FieldRecordTypes ItemType { get; set; }
		public string ExcludeFieldsSql { get; set; }

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Ids of fields already in the template; they decide which boxes start ticked.
			List<int> shown = new List<int>();
			if( Template != null )
			{
				foreach( FieldTemplateDetail detail in Template.CopyDetails() )
				{
					shown.Add( detail.FieldId );
				}
			}
			using( DataSet fields = new Fields().GetByRecordType( ItemType ) )
			{
				// Wraps the exclusion as a DataTable filter, so FieldId = 5 becomes NOT (FieldId =
				// 5); an empty filter selects every row.
				string filter = string.IsNullOrEmpty( ExcludeFieldsSql ) ? string.Empty : "NOT (" + ExcludeFieldsSql + ")";
				foreach( DataRow row in fields.Tables[0].Select( filter ) )
				{
					fieldsListBox.Items.Add( new FieldItem( ( int )row["FieldId"], ( string )row["FieldLabel"] ), shown.Contains( ( int )row["FieldId"] ) );
				}
			}
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			FieldTemplates templates = new FieldTemplates();
			if( Template == null )
			{
				// The record type is turned into an item type through its number, so both enums
				// must use the same value for it. The FieldTemplateId used below is the one
				// AddFieldTemplate leaves on the new template.
				Template = new FieldTemplate { ItemType = ( ItemTypes )( int )ItemType, Name = ItemType.ToString() };
				templates.AddFieldTemplate( Template );
			}
			FieldTemplateDetails details = new FieldTemplateDetails();
			// Clears the old field list first, so the saved details match the ticks exactly,
			// without duplicates.
			details.DeleteByFieldTemplateId( Template.FieldTemplateId );
			foreach( FieldItem field in fieldsListBox.CheckedItems )
			{
				details.AddFieldTemplateDetail( new FieldTemplateDetail { FieldTemplateId = Template.FieldTemplateId, FieldId = field.FieldId } );
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Pairs a field id with its label; the list shows the label through DisplayMember and
		/// ToString.
		/// </summary>
		private class FieldItem
		{
			public FieldItem( int fieldId, string fieldLabel )
			{
				FieldId = fieldId;
				FieldLabel = fieldLabel;
			}

			public int FieldId { get; private set; }
			public string FieldLabel { get; private set; }

			public override string ToString()
			{
				return FieldLabel;
			}
		}
	}
}
