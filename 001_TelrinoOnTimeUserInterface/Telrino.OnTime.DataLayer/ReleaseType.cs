using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A kind of release (one level of the release tree) with the icon its releases show.
	/// </summary>
	public class ReleaseType : IDisposable
	{
		public int ReleaseTypeId { get; private set; }
		public string Name { get; set; }
		public int Level { get; private set; }
		public Image Icon { get; set; }

		internal ReleaseType( DataRow row )
		{
			ReleaseTypeId = ( int )row["ReleaseTypeId"];
			Name = ( string )row["Name"];
			Level = ( int )row["Level"];
			if( row["Icon"] != DBNull.Value )
			{
				Icon = GetImageFromArray( ( byte[] )row["Icon"] );
			}
		}

		/// <summary>
		/// The image that stored icon bytes hold. The bitmap does not keep the bytes' stream.
		/// </summary>
		public static Image GetImageFromArray( byte[] bytes )
		{
			using( MemoryStream stream = new MemoryStream( bytes ) )
			using( Image image = Image.FromStream( stream ) )
			{
				return new Bitmap( image );
			}
		}

		internal static byte[] GetArrayFromImage( Image image )
		{
			if( image == null )
			{
				return null;
			}
			using( MemoryStream stream = new MemoryStream() )
			{
				image.Save( stream, ImageFormat.Png );
				return stream.ToArray();
			}
		}

		public void Dispose()
		{
			if( Icon != null )
			{
				Icon.Dispose();
				Icon = null;
			}
		}
	}
}
