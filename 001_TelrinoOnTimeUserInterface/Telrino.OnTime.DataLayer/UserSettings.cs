using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Telrino.OnTime.DataLayer.Items;
using Telrino.OnTime.Settings;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A user's own options, kept as XML in the user's row of table Users (column SettingsXml).
	/// </summary>
	[Serializable]
	public class UserSettings
	{
		public bool InactiveProjectsVisible { get; set; }
		public bool SubprojectItemsVisible { get; set; }

		/// <summary>
		/// Whether the trees beside the projects tree show only what belongs to the selected project.
		/// </summary>
		public bool FilterByProjectSelection { get; set; }
		public bool InactiveReleasesVisible { get; set; }
		public bool SubreleaseItemsVisible { get; set; }
		public bool PrintHtmlDetails { get; set; }
		public bool ExportHtmlDetails { get; set; }
		public bool SaveSearchSettingsOnExit { get; set; } = true;
		public bool ShowHistoryInDescendingOrder { get; set; }
		public bool ShowCommentsInDescendingOrder { get; set; }
		public DoubleClickAction DoubleClickAction { get; set; }

		/// <summary>
		/// The e-mail signature (HTML) and the culture name the client runs in ("" for the default).
		/// </summary>
		public string EmailSignature { get; set; } = string.Empty;
		public string CultureInfo { get; set; } = string.Empty;

		public AppearanceSettings AppearanceSettings { get; set; } = new AppearanceSettings();

		/// <summary>
		/// What the user has selected in the main window.
		/// </summary>
		public UserViewSettings UserView { get; set; } = new UserViewSettings();
		public WindowSettings WindowSettings { get; set; } = new WindowSettings();

		/// <summary>
		/// The bulk-edit fields the user turned off, per item kind; every other field is offered.
		/// </summary>
		public List<HiddenMultiEditField> HiddenMultiEditFields { get; set; } = new List<HiddenMultiEditField>();

		public HiddenMultiEditField GetHiddenMultiEditField( ItemTypes itemType, string name )
		{
			return HiddenMultiEditFields.Find( f => f.ItemType == ( int )itemType && f.Name == name );
		}

		public void SetHiddenMultiEditField( ItemTypes itemType, string name )
		{
			if( GetHiddenMultiEditField( itemType, name ) == null )
			{
				HiddenMultiEditFields.Add( new HiddenMultiEditField { ItemType = ( int )itemType, Name = name } );
			}
		}

		public void RemoveHiddenMultiEditField( ItemTypes itemType, string name )
		{
			HiddenMultiEditFields.RemoveAll( f => f.ItemType == ( int )itemType && f.Name == name );
		}

		public string Serialize()
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer( typeof( UserSettings ) ).Serialize( writer, this );
			return writer.ToString();
		}

		/// <summary>
		/// The settings the XML holds; the defaults when none are stored yet.
		/// </summary>
		public static UserSettings Deserialize( string xml )
		{
			if( string.IsNullOrEmpty( xml ) )
			{
				return new UserSettings();
			}
			using( StringReader reader = new StringReader( xml ) )
			{
				return ( UserSettings )new XmlSerializer( typeof( UserSettings ) ).Deserialize( reader );
			}
		}

		public class UserViewSettings
		{
			/// <summary>
			/// The project selected in the projects tree (-1: none).
			/// </summary>
			public int SelectedProjectId { get; set; } = -1;

			/// <summary>
			/// Whether the project was selected among the favourites rather than in the tree.
			/// </summary>
			public bool SelectedProjectIsFavorite { get; set; }
		}
	}

	/// <summary>
	/// The fonts of the project tree and the item lists, as Utils.FontToString writes them
	/// ("" for the default font).
	/// </summary>
	[Serializable]
	public class AppearanceSettings
	{
		public string ProjectTreeFont { get; set; } = string.Empty;
		public string DefectListFont { get; set; } = string.Empty;
		public string FeatureListFont { get; set; } = string.Empty;
		public string TaskListFont { get; set; } = string.Empty;
		public string IncidentListFont { get; set; } = string.Empty;
	}

	/// <summary>
	/// A bulk-edit field (MultiEditField.Name, or a custom field's column) of an item kind that
	/// the user turned off.
	/// </summary>
	[Serializable]
	public class HiddenMultiEditField
	{
		public int ItemType { get; set; }
		public string Name { get; set; }
	}
}
