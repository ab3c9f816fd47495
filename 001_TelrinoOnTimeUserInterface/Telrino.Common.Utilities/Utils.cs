using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Telrino.Common.Utilities
{
	public static class Utils
	{
		private static ResourceManager _resourceManager;
		private static ResourceManager _imagesResourceManager;
		private static string _applicationAssemblyPath;

		/// <summary>
		/// The folder the application runs from, ending with a directory separator.
		/// </summary>
		public static string ApplicationAssemblyPath
		{
			get { return _applicationAssemblyPath ?? AppDomain.CurrentDomain.BaseDirectory; }
			set { _applicationAssemblyPath = value; }
		}

		/// <summary>
		/// The string table of the client.
		/// </summary>
		public static ResourceManager GetResourceManager()
		{
			if( _resourceManager == null )
			{
				_resourceManager = new ResourceManager( "Telrino.OnTime.UserInterface.OnTimeWin", typeof( Utils ).Assembly );
			}
			return _resourceManager;
		}

		/// <summary>
		/// The string of a key, with each item type name replaced by the one the replacements
		/// give for it (a Dictionary&lt;string, string&gt;, or null for none).
		/// </summary>
		public static string GetResourceString( ResourceManager rm, string key, object replacements )
		{
			string text = rm.GetString( key ) ?? key;
			IDictionary<string, string> names = replacements as IDictionary<string, string>;
			if( names != null )
			{
				foreach( KeyValuePair<string, string> name in names )
				{
					if( !string.IsNullOrEmpty( name.Value ) )
					{
						text = text.Replace( name.Key, name.Value );
					}
				}
			}
			return text;
		}

		/// <summary>
		/// The string of an enum value, keyed by its type and name ("MessageType.Html"); the key
		/// itself when the table has none.
		/// </summary>
		public static string GetEnumResourceString( ResourceManager rm, Enum value )
		{
			return FindEnumResourceString( rm, value ) ?? value.GetType().Name + "." + value;
		}

		/// <summary>
		/// As GetEnumResourceString, the key's case aside ("MessageType.HTML" names Html); null
		/// when the table has none.
		/// </summary>
		public static string FindEnumResourceString( ResourceManager rm, Enum value )
		{
			string key = value.GetType().Name + "." + value;
			return rm.GetString( key ) ?? rm.GetResourceSet( CultureInfo.InvariantCulture, true, true ).GetString( key, true );
		}

		/// <summary>
		/// The images of the client that controls name by their Tag (the management console's).
		/// </summary>
		public static ResourceManager GetImagesResourceManager()
		{
			if( _imagesResourceManager == null )
			{
				_imagesResourceManager = new ResourceManager( "Telrino.OnTime.UserInterface.OnTimeImages", typeof( Utils ).Assembly );
			}
			return _imagesResourceManager;
		}

		/// <summary>
		/// Gives the control and each of its child controls the image named by its Tag: a picture
		/// box shows it, any other control has it as its background. A tag with no image leaves
		/// the control as it is.
		/// </summary>
		public static void LocalizeControlsImages( Control control, ResourceManager rm )
		{
			Image image = control.Tag is string ? rm.GetObject( ( string )control.Tag ) as Image : null;
			if( image != null && control is PictureBox )
			{
				( ( PictureBox )control ).Image = image;
			}
			else if( image != null )
			{
				control.BackgroundImage = image;
			}
			foreach( Control child in control.Controls )
			{
				LocalizeControlsImages( child, rm );
			}
		}

		public static void LocalizeControls( Control control, ResourceManager rm, string prefix )
		{
			LocalizeControls( control, rm, prefix, null );
		}

		/// <summary>
		/// Replaces every text and tool tip of a form or control that starts with the prefix by
		/// the string whose key follows the prefix: its controls, tool strip items, list view
		/// columns, and the menus and columns that its fields hold.
		/// </summary>
		public static void LocalizeControls( Control control, ResourceManager rm, string prefix, object replacements )
		{
			HashSet<object> done = new HashSet<object>();
			Localize( control, rm, prefix, replacements, done );
			foreach( FieldInfo field in control.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
			{
				object value = field.GetValue( control );
				if( value is Control || value is ToolStripItem || value is ColumnHeader || value is DataGridViewColumn )
				{
					Localize( value, rm, prefix, replacements, done );
				}
			}
		}

		private static void Localize( object target, ResourceManager rm, string prefix, object replacements, HashSet<object> done )
		{
			if( target == null || !done.Add( target ) )
			{
				return;
			}
			Control control = target as Control;
			ToolStripItem item = target as ToolStripItem;
			if( control != null )
			{
				control.Text = Translate( control.Text, rm, prefix, replacements );
				foreach( Control child in control.Controls )
				{
					Localize( child, rm, prefix, replacements, done );
				}
				ToolStrip strip = control as ToolStrip;
				if( strip != null )
				{
					foreach( ToolStripItem stripItem in strip.Items )
					{
						Localize( stripItem, rm, prefix, replacements, done );
					}
				}
				ListView list = control as ListView;
				if( list != null )
				{
					foreach( ColumnHeader column in list.Columns )
					{
						Localize( column, rm, prefix, replacements, done );
					}
				}
				DataGridView grid = control as DataGridView;
				if( grid != null )
				{
					foreach( DataGridViewColumn column in grid.Columns )
					{
						Localize( column, rm, prefix, replacements, done );
					}
				}
			}
			else if( item != null )
			{
				item.Text = Translate( item.Text, rm, prefix, replacements );
				item.ToolTipText = Translate( item.ToolTipText, rm, prefix, replacements );
				ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
				if( dropDown != null )
				{
					foreach( ToolStripItem child in dropDown.DropDownItems )
					{
						Localize( child, rm, prefix, replacements, done );
					}
				}
			}
			else if( target is ColumnHeader )
			{
				ColumnHeader column = ( ColumnHeader )target;
				column.Text = Translate( column.Text, rm, prefix, replacements );
			}
			else if( target is DataGridViewColumn )
			{
				DataGridViewColumn column = ( DataGridViewColumn )target;
				column.HeaderText = Translate( column.HeaderText, rm, prefix, replacements );
			}
		}

		private static string Translate( string text, ResourceManager rm, string prefix, object replacements )
		{
			if( string.IsNullOrEmpty( text ) || !text.StartsWith( prefix, StringComparison.Ordinal ) )
			{
				return text;
			}
			return GetResourceString( rm, text.Substring( prefix.Length ), replacements );
		}

		/// <summary>
		/// Whether list views can show groups (Windows XP and later, and Mono).
		/// </summary>
		public static bool OSSupportsGrouping
		{
			get { return Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version >= new Version( 5, 1 ); }
		}

		/// <summary>
		/// Removes and disposes every item of a tool strip or menu.
		/// </summary>
		public static void ClearToolStripItemCollection( ToolStripItemCollection items )
		{
			while( items.Count > 0 )
			{
				ToolStripItem item = items[0];
				items.RemoveAt( 0 );
				item.Dispose();
			}
		}

		public static void ClearImageList( ImageList imageList )
		{
			if( imageList != null )
			{
				imageList.Images.Clear();
			}
		}

		/// <summary>
		/// A swatch of a colour coding: the size filled with the colour, framed in the border
		/// colour.
		/// </summary>
		public static Image CreateColorCodingImage( Color color, Color borderColor, Size size )
		{
			Bitmap image = new Bitmap( size.Width, size.Height );
			using( Graphics g = Graphics.FromImage( image ) )
			using( SolidBrush brush = new SolidBrush( color ) )
			using( Pen pen = new Pen( borderColor ) )
			{
				g.FillRectangle( brush, 0, 0, size.Width - 1, size.Height - 1 );
				g.DrawRectangle( pen, 0, 0, size.Width - 1, size.Height - 1 );
			}
			return image;
		}

		/// <summary>
		/// The configuration file of the current user.
		/// </summary>
		public static string GetConfigPath()
		{
			return Path.Combine( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "OnTime" ), "OnTime.config" );
		}

		/// <summary>
		/// The folder the application runs from, ending with a directory separator.
		/// </summary>
		public static string GetWinAppPath()
		{
			string path = ApplicationAssemblyPath;
			return path.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? path : path + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// A font as kept in settings: "name;size in points;style number".
		/// </summary>
		public static string FontToString( Font font )
		{
			return font.Name + ";" + font.SizeInPoints.ToString( CultureInfo.InvariantCulture ) + ";" + ( int )font.Style;
		}

		/// <summary>
		/// The font FontToString wrote; the default font of controls for an empty string.
		/// </summary>
		public static Font StringToFont( string value )
		{
			if( string.IsNullOrEmpty( value ) )
			{
				return Control.DefaultFont;
			}
			string[] parts = value.Split( ';' );
			return new Font( parts[0], float.Parse( parts[1], CultureInfo.InvariantCulture ), ( FontStyle )int.Parse( parts[2], CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// The languages the client can be switched to: with allCultures every culture, else those
		/// it has a translation of (a folder named after the culture beside the application, holding
		/// OnTime.resources.dll), and with includeEnglish the English of its own string table.
		/// </summary>
		public static CultureInfo[] GetInstalledLanguages( bool includeEnglish, bool allCultures )
		{
			if( allCultures )
			{
				return CultureInfo.GetCultures( CultureTypes.AllCultures );
			}
			List<CultureInfo> cultures = new List<CultureInfo>();
			if( includeEnglish )
			{
				cultures.Add( CultureInfo.GetCultureInfo( "en" ) );
			}
			foreach( string directory in Directory.GetDirectories( GetWinAppPath() ) )
			{
				if( File.Exists( Path.Combine( directory, "OnTime.resources.dll" ) ) )
				{
					try
					{
						cultures.Add( CultureInfo.GetCultureInfo( Path.GetFileName( directory ) ) );
					}
					catch( CultureNotFoundException )
					{
					}
				}
			}
			return cultures.ToArray();
		}

		/// <summary>
		/// Gives the rest of the time slice to another thread.
		/// </summary>
		public static void SwitchToThread()
		{
			System.Threading.Thread.Yield();
		}

		/// <summary>
		/// The field of a sort string ("Name" or "Name DESC").
		/// </summary>
		public static string GetSortDisregardingDirection( this string sort )
		{
			return sort.EndsWith( " DESC" ) ? sort.Substring( 0, sort.Length - 5 ) : sort.EndsWith( " ASC" ) ? sort.Substring( 0, sort.Length - 4 ) : sort;
		}

		public static bool IsSortAscending( this string sort )
		{
			return !sort.EndsWith( " DESC" );
		}

		/// <summary>
		/// The configuration file an earlier version left, the newest one: earlier versions kept it
		/// in a folder named after their version beside the current file. Null when there is none.
		/// </summary>
		public static string FindOldConfig( out Version version )
		{
			version = null;
			string found = null;
			string folder = Path.GetDirectoryName( GetConfigPath() );
			if( Directory.Exists( folder ) )
			{
				foreach( string directory in Directory.GetDirectories( folder ) )
				{
					Version folderVersion;
					string file = Path.Combine( directory, Path.GetFileName( GetConfigPath() ) );
					if( Version.TryParse( Path.GetFileName( directory ), out folderVersion ) && File.Exists( file ) && ( version == null || folderVersion > version ) )
					{
						version = folderVersion;
						found = file;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// The culture of the machine, used when the user chose none.
		/// </summary>
		public static CultureInfo GetDefaultCultureInfo()
		{
			return CultureInfo.CreateSpecificCulture( CultureInfo.InstalledUICulture.Name );
		}

		public static string GetAssemblyVersion( Assembly assembly )
		{
			return assembly.GetName().Version.ToString();
		}
	}
}
