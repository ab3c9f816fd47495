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
