/*
 * CustomerContacts serializes the flags and Settings to XML through XmlRecords, while the
 * XmlIgnore members are filled from table columns. A flag missing from the stored XML keeps its
 * default of false. A contact with no stored XML therefore starts with every right off.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A contact of a customer and what the contact may see and do in the customer portal.
	/// The fixed contacts -101 (anonymous users) and -201 (defaults for new users) hold the portal's rights.
	/// </summary>
	[Serializable]
	public class CustomerContact
	{
		/// <summary>
		/// The id is serialized in the XML too, but GetByCustomerContactId overwrites it with the
		/// requested id after reading.
		/// </summary>
		public int CustomerContactId { get; set; }
		// The customer, names and e-mail are kept in columns of their own, not in the XML.
		[XmlIgnore] public int CustomerId { get; set; }
		/// <summary>
		/// These start as empty strings, not null, so a contact without a row still has text
		/// values.
		/// </summary>
		[XmlIgnore] public string FirstName { get; set; } = string.Empty;
		[XmlIgnore] public string LastName { get; set; } = string.Empty;
		[XmlIgnore] public string Email { get; set; } = string.Empty;
		/// <summary>
		/// For each kind (Defect, Feature, Incident, Task) there are Add, Edit, View and attachment
		/// Add/View flags, mostly split into Own and Public variants. The wiki flags sit beside
		/// them. All are plain bools that default to false.
		/// </summary>
		public bool AllowAddPublicWikiPages { get; set; }
		public bool AllowAddWikiAttachments { get; set; }
		public bool AllowAddWikiComments { get; set; }
		public bool AllowDefectAdd { get; set; }
		public bool AllowDefectAddAttachmentOwn { get; set; }
		public bool AllowDefectAddAttachmentPublic { get; set; }
		public bool AllowDefectEditOwn { get; set; }
		public bool AllowDefectEditPublic { get; set; }
		public bool AllowDefectViewAttachmentOwn { get; set; }
		public bool AllowDefectViewAttachmentPublic { get; set; }
		public bool AllowDefectViewOwn { get; set; }
		public bool AllowDefectViewPublic { get; set; }
		public bool AllowEditPublicWikiPages { get; set; }
		public bool AllowFeatureAdd { get; set; }
		public bool AllowFeatureAddAttachmentOwn { get; set; }
		public bool AllowFeatureAddAttachmentPublic { get; set; }
		public bool AllowFeatureEditOwn { get; set; }
		public bool AllowFeatureEditPublic { get; set; }
		public bool AllowFeatureViewAttachmentOwn { get; set; }
		public bool AllowFeatureViewAttachmentPublic { get; set; }
		public bool AllowFeatureViewOwn { get; set; }
		public bool AllowFeatureViewPublic { get; set; }
		public bool AllowIncidentAdd { get; set; }
		public bool AllowIncidentAddAttachmentOwn { get; set; }
		public bool AllowIncidentAddAttachmentPublic { get; set; }
		public bool AllowIncidentEditOwn { get; set; }
		public bool AllowIncidentEditPublic { get; set; }
		public bool AllowIncidentViewAttachmentOwn { get; set; }
		public bool AllowIncidentViewAttachmentPublic { get; set; }
		public bool AllowIncidentViewOwn { get; set; }
		public bool AllowIncidentViewPublic { get; set; }
		public bool AllowTaskAdd { get; set; }
		public bool AllowTaskAddAttachmentOwn { get; set; }
		public bool AllowTaskAddAttachmentPublic { get; set; }
		public bool AllowTaskEditOwn { get; set; }
		public bool AllowTaskEditPublic { get; set; }
		public bool AllowTaskViewAttachmentOwn { get; set; }
		public bool AllowTaskViewAttachmentPublic { get; set; }
		public bool AllowTaskViewOwn { get; set; }
		public bool AllowTaskViewPublic { get; set; }
		public bool AllowViewPublicWikiPages { get; set; }
		public bool AllowViewWikiComments { get; set; }
		/// <summary>
		/// There is one Include flag per kind; like the other flags, each defaults to false.
		/// </summary>
		public bool IncludeCompanyDefects { get; set; }
		public bool IncludeCompanyFeatures { get; set; }
		public bool IncludeCompanyIncidents { get; set; }
		public bool IncludeCompanyTasks { get; set; }
		/// <summary>
		/// Settings is created with the object, so it is never null on a new contact.
		/// Deserialization replaces it when the XML holds settings.
		/// </summary>
		public CustomerContactSettings Settings { get; set; } = new CustomerContactSettings();
	}

	/// <summary>
	/// The portal page layout of a contact.
	/// </summary>
	[Serializable]
	public class CustomerContactSettings
	{
		/// <summary>
		/// These defaults stay in force when the stored XML lacks the values.
		/// </summary>
		public int PageSize = 25;
		public int WikiPageHeight = 400;
	}
}
