using System;
using System.IO;
using System.Xml.Serialization;

namespace Telrino.OnTime.Settings
{
	/// <summary>
	/// The settings of this installation, kept in the XML configuration file.
	/// </summary>
	[Serializable]
	public class AppSettings
	{
		public string ConString { get; set; }

		/// <summary>
		/// Whether the data layer keeps what it reads between reads (Cache.EnableCache).
		/// </summary>
		public bool EnableDataCache { get; set; } = true;

		/// <summary>
		/// The sign-in name last used, offered again by the sign-in dialog.
		/// </summary>
		public string LoginName { get; set; }

		/// <summary>
		/// Whether the user last signed in signs in at the next start without the dialog; the
		/// password is kept only as the salted hash the database stores.
		/// </summary>
		public bool RememberMe { get; set; }
		public string RememberedPassword { get; set; }

		/// <summary>
		/// The address Help > Check for updates asks for update information (empty: none).
		/// </summary>
		public string UpdateServerUrl { get; set; } = string.Empty;

		public void SetRememberMe( bool rememberMe, string passwordHash )
		{
			RememberMe = rememberMe;
			RememberedPassword = rememberMe ? passwordHash : null;
		}

		public static AppSettings Deserialize( string fileName )
		{
			if( !File.Exists( fileName ) )
			{
				return new AppSettings();
			}
			using( FileStream stream = File.OpenRead( fileName ) )
			{
				return ( AppSettings )new XmlSerializer( typeof( AppSettings ) ).Deserialize( stream );
			}
		}

		public void Serialize( string fileName )
		{
			string directory = Path.GetDirectoryName( fileName );
			if( !string.IsNullOrEmpty( directory ) )
			{
				Directory.CreateDirectory( directory );
			}
			using( FileStream stream = File.Create( fileName ) )
			{
				new XmlSerializer( typeof( AppSettings ) ).Serialize( stream, this );
			}
		}
	}
}
