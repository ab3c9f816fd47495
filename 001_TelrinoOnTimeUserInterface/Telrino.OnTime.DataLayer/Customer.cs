using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// A customer, its web site, and the projects and filters its contacts work with in the customer portal.
	/// </summary>
	[Serializable]
	public class Customer
	{
		public int CustomerId { get; set; }
		// The name and web site are kept in columns of their own, not in the XML.
		[XmlIgnore] public string CompanyName { get; set; } = string.Empty;
		[XmlIgnore] public string CompanyURL { get; set; } = string.Empty;
		public int DefectAddEditProjectId { get; set; }
		public int DefectViewFilterId { get; set; }
		public int DefectViewProjectId { get; set; }
		public int FeatureAddEditProjectId { get; set; }
		public int FeatureViewFilterId { get; set; }
		public int FeatureViewProjectId { get; set; }
		public int IncidentAddEditProjectId { get; set; }
		public int IncidentViewFilterId { get; set; }
		public int IncidentViewProjectId { get; set; }
		public int TaskAddEditProjectId { get; set; }
		public int TaskViewFilterId { get; set; }
		public int TaskViewProjectId { get; set; }
		public int WikiPageAddEditProjectId { get; set; }
		public int WikiPageViewProjectId { get; set; }
	}
}
