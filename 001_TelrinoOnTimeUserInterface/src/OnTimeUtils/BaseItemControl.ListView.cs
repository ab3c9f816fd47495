using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer;

namespace Telrino.OnTime.UserInterface.OnTimeUtils
{
	public abstract partial class BaseItemControl
	{
		/// <summary>
		/// Adds one row of the items dataset to the list, on the UI thread (FillItemsListView
		/// invokes it): a cell per column as PrepareItemGridColumns made them (the paperclip column
		/// first on Vista), the row's group, its colour codings, bold when it is assigned to the
		/// current user. A row queued by a fill that was replaced is dropped.
		/// </summary>
		private void AddItemToListView( DataRow dr, Field groupField, bool isSelected, ColorCoding[] colorCodings, bool boldMyItems, ColorCodingType foreColorType, ColorCodingType backColorType )
		{
			if( _listViewThread == null || dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached ) return;

			int offset = _vista ? 1 : 0;
			string[] cells = new string[_itemsListView.Columns.Count];
			System.Collections.Generic.List<ColumnSetting> shown = GetShownColumnSettings();
			for( int i = offset; i < cells.Length; i++ )
			{
				ColumnSetting cs = shown[_itemsListView.Columns[i].DisplayIndex - offset];
				object value = dr.Table.Columns.Contains( cs.DataFieldName ) ? dr[cs.DataFieldName] : DBNull.Value;
				if( value == DBNull.Value || ( value is DateTime && (DateTime)value <= OnTimeConstants.MinValidDate ) ) cells[i] = string.Empty;
				else if( !string.IsNullOrEmpty( cs.FormatString ) ) cells[i] = string.Format( cs.FormatString, value );
				else cells[i] = value.ToString();
			}
			if( _vista ) cells[0] = string.Empty;

			ListViewItem item = new ListViewItem( cells ) { Tag = (int)dr[_idFieldName] };
			if( groupField != null )
			{
				ListViewGroup group;
				if( _listViewGroupsDict.TryGetValue( NormalizeGroupKey( dr[groupField.TableFieldName], groupField ), out group ) ) item.Group = group;
			}
			Color foreColor = ColorCoding.GetColor( colorCodings, foreColorType, dr );
			Color backColor = ColorCoding.GetColor( colorCodings, backColorType, dr );
			if( !foreColor.IsEmpty ) item.ForeColor = foreColor;
			if( !backColor.IsEmpty ) item.BackColor = backColor;
			if( boldMyItems && dr.Table.Columns.Contains( "AssignedToId" ) && dr["AssignedToId"] != DBNull.Value && (int)dr["AssignedToId"] == _currentUser.UserId )
			{
				item.Font = new Font( _itemsListView.Font, FontStyle.Bold );
			}
			// A task's check box shows whether it is completed.
			if( _itemsListView.CheckBoxes && dr.Table.Columns.Contains( "IsCompleted" ) ) item.Checked = dr["IsCompleted"] as bool? == true;
			if( isSelected )
			{
				item.Selected = true;
				item.Focused = true;
			}
			if( !Disposing && Created && _listViewThread != null ) _itemsListView.Items.Add( item );
		}

		/// <summary>
		/// The settings of the list's columns in their display order: the visible ones that
		/// PrepareItemGridColumns made columns of (the vote columns only while voting is on).
		/// </summary>
		private System.Collections.Generic.List<ColumnSetting> GetShownColumnSettings()
		{
			return _gridSettings.ColumnSettings.FindAll( cs => cs.IsVisible && ( _gs.UseVoting || ( cs.DataFieldName != "VoteAverage" && cs.DataFieldName != "VoteCount" ) ) );
		}
	}
}
