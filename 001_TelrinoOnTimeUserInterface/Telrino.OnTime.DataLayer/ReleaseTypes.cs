/*
 * Reads the release types ordered by Level, and updates a type's name and icon, storing the icon
 * as the byte array that ReleaseType.GetArrayFromImage produces. It also loads the icons embedded
 * in the assembly so users can choose among them.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using MySqlConnector;
using Telrino.Common.Data;

namespace Telrino.OnTime.DataLayer
{
	public class ReleaseTypes
	{
		private static readonly string[] _builtinIconNames = { "release1.png", "release2.png", "release3.png" };

		public DataSet GetAllDataSet()
		{
			// Level sets the order of the list.
			return SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReleaseTypeId, Name, Icon, Level FROM ReleaseTypes ORDER BY Level" );
		}

		public List<ReleaseType> GetAllReleaseTypes()
		{
			List<ReleaseType> releaseTypes = new List<ReleaseType>();
			using( DataSet ds = GetAllDataSet() )
			{
				foreach( DataRow row in ds.Tables[0].Rows )
				{
					releaseTypes.Add( new ReleaseType( row ) );
				}
			}
			return releaseTypes;
		}

		public ReleaseType GetByReleaseTypeId( int releaseTypeId )
		{
			using( DataSet ds = SqlHelper.ExecuteDataset( DataTools.GetConnectionString(), CommandType.Text, "SELECT ReleaseTypeId, Name, Icon, Level FROM ReleaseTypes WHERE ReleaseTypeId = @id", new MySqlParameter( "@id", releaseTypeId ) ) )
			{
				// An unknown id gives null.
				return ds.Tables[0].Rows.Count == 0 ? null : new ReleaseType( ds.Tables[0].Rows[0] );
			}
		}

		public void UpdateReleaseType( ReleaseType releaseType )
		{
			// Only the name and icon are written; Level is left unchanged.
			SqlHelper.ExecuteNonQuery( DataTools.GetConnectionString(), CommandType.Text, "UPDATE ReleaseTypes SET Name = @name, Icon = @icon WHERE ReleaseTypeId = @id",
				new MySqlParameter( "@name", releaseType.Name ),
				new MySqlParameter( "@icon", ReleaseType.GetArrayFromImage( releaseType.Icon ) ),
				new MySqlParameter( "@id", releaseType.ReleaseTypeId ) );
		}

		/// <summary>
		/// The icons that ship with the application for release types to choose from.
		/// </summary>
		public static List<Image> GetBuiltinReleaseIcons()
		{
			List<Image> icons = new List<Image>();
			foreach( string name in _builtinIconNames )
			{
				// The resource name is the fixed prefix followed by the file name, and it must
				// match the name of an embedded resource exactly.
				using( Stream stream = typeof( ReleaseTypes ).Assembly.GetManifestResourceStream( "Telrino.OnTime.DataLayer.ReleaseIcons." + name ) )
				using( Image image = Image.FromStream( stream ) )
				{
					// Image.FromStream needs its stream for as long as the image lives. The Bitmap
					// copy does not depend on the stream, so the stream and the first image can be
					// disposed while the copy is returned.
					icons.Add( new Bitmap( image ) );
				}
			}
			return icons;
		}
	}
}
