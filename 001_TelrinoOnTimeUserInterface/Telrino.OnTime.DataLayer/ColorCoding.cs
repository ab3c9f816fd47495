using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telrino.OnTime.DataLayer.Items;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What the colour of an item row follows.
	/// </summary>
	public enum ColorCodingType
	{
		Disabled = 0,
		Status = 1,
		Priority = 2
	}

	/// <summary>
	/// The colour of the rows whose column (Status: StatusTypeId, Priority: PriorityTypeId) holds
	/// the value, from the list type's Color column.
	/// </summary>
	public class ColorCoding
	{
		public ColorCodingType ColorCodingType { get; set; }
		public int Value { get; set; }
		public Color Color { get; set; }

		public static ColorCoding[] GetColorCodings( User user, ItemTypes itemType )
		{
			System.Collections.Generic.List<ColorCoding> codings = new System.Collections.Generic.List<ColorCoding>();
			AddCodings( codings, ColorCodingType.Status, new StatusTypes().GetAllDataSet(), "StatusTypeId" );
			AddCodings( codings, ColorCodingType.Priority, new PriorityTypes().GetAllDataSet(), "PriorityTypeId" );
			return codings.ToArray();
		}

		private static void AddCodings( System.Collections.Generic.List<ColorCoding> codings, ColorCodingType type, System.Data.DataSet ds, string idColumn )
		{
			if( !ds.Tables[0].Columns.Contains( "DefaultColor" ) ) return;
			foreach( System.Data.DataRow row in ds.Tables[0].Rows )
			{
				if( row["DefaultColor"] != DBNull.Value && Convert.ToInt32( row["DefaultColor"] ) != 0 )
				{
					codings.Add( new ColorCoding { ColorCodingType = type, Value = ( int )row[idColumn], Color = Color.FromArgb( Convert.ToInt32( row["DefaultColor"] ) ) } );
				}
			}
		}

		/// <summary>
		/// The colour of the row under the coding type, or Color.Empty.
		/// </summary>
		public static Color GetColor( ColorCoding[] codings, ColorCodingType type, System.Data.DataRow row )
		{
			if( type == ColorCodingType.Disabled ) return Color.Empty;
			string column = type == ColorCodingType.Status ? "StatusTypeId" : "PriorityTypeId";
			if( !row.Table.Columns.Contains( column ) || row[column] == DBNull.Value ) return Color.Empty;
			foreach( ColorCoding coding in codings )
			{
				if( coding.ColorCodingType == type && coding.Value == Convert.ToInt32( row[column] ) ) return coding.Color;
			}
			return Color.Empty;
		}
	}

	/// <summary>
	/// The tag of an entry of the colour coding menu: which setting it changes and to what.
	/// </summary>
	public class ColorCodingHelper
	{
		public enum ColorCodingSettingType
		{
			BoldMyItems = 0,
			Foreground = 1,
			Background = 2
		}

		public ColorCodingHelper( ColorCodingSettingType settingType, ColorCodingType colorCodingType )
		{
			SettingType = settingType;
			ColorCodingType = colorCodingType;
		}

		public ColorCodingSettingType SettingType { get; private set; }
		public ColorCodingType ColorCodingType { get; private set; }

		/// <summary>
		/// Fills the menu: bold my items, then the foreground and background colour codings, each
		/// with its choices (off, status, priority), the view's choices checked.
		/// </summary>
		public static void PopulateColorCodingMenu( ResourceManager rm, ItemTypes itemType, ViewData view, ToolStripItemCollection items, EventHandler<ToolStripItemClickedEventArgs> handler )
		{
			items.Clear();
			ToolStripMenuItem bold = new ToolStripMenuItem( rm.GetString( "colorCoding_BoldMyItems" ) ) { Tag = new ColorCodingHelper( ColorCodingSettingType.BoldMyItems, ColorCodingType.Disabled ), Checked = view.BoldMyItems };
			items.Add( bold );
			AddSetting( rm, items, ColorCodingSettingType.Foreground, "colorCoding_Foreground", view.ColorCodingForeground, handler );
			AddSetting( rm, items, ColorCodingSettingType.Background, "colorCoding_Background", view.ColorCodingBackground, handler );
		}

		private static void AddSetting( ResourceManager rm, ToolStripItemCollection items, ColorCodingSettingType settingType, string key, ColorCodingType current, EventHandler<ToolStripItemClickedEventArgs> handler )
		{
			ToolStripMenuItem setting = new ToolStripMenuItem( rm.GetString( key ) ) { Tag = new ColorCodingHelper( settingType, ColorCodingType.Disabled ), Checked = current != ColorCodingType.Disabled };
			foreach( ColorCodingType type in new[] { ColorCodingType.Status, ColorCodingType.Priority } )
			{
				setting.DropDownItems.Add( new ToolStripMenuItem( rm.GetString( "colorCoding_" + type ) ) { Tag = new ColorCodingHelper( settingType, type ), Checked = current == type } );
			}
			setting.DropDownItemClicked += ( sender, ea ) => handler( sender, ea );
			items.Add( setting );
		}
	}
}
