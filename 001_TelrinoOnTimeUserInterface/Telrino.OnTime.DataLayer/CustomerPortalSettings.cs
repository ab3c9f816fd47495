/*
 * CustomerPortalSettingsHandler serializes the whole settings object to XML. IntegrationSettings
 * and its AuthCookie are created with their parent, so a new settings object can be navigated
 * without null checks. Deserialization replaces these objects with the stored ones. Any value
 * missing from the stored XML keeps its C# default: false, 0 or null.
 */
using System;
using System.Collections.Generic;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The settings of the web customer portal, kept as XML in table CustomerPortalSettings.
	/// </summary>
	[Serializable]
	public class CustomerPortalSettings
	{
		public bool AllowDefectAddNotification { get; set; }
		public bool AllowFeatureAddNotification { get; set; }
		public bool AllowIncidentAddNotification { get; set; }
		public bool AllowPasteAttachments { get; set; }
		public bool AllowSelfRegistration { get; set; }
		public bool AllowTaskAddNotification { get; set; }
		public bool AllowVoting { get; set; }
		public bool AllowWikiComments { get; set; }
		public string CustomerPortalBaseUrl { get; set; }
		public string CustomerPortalTitle { get; set; }
		public string DefectGridSettings { get; set; }
		public int DefectRSSFeedItemCount { get; set; }
		/// <summary>
		/// Getter-only lists still round-trip, because XmlSerializer fills a read-only collection
		/// property by adding to the list it finds there. They start empty, never null.
		/// </summary>
		public List<int> DefectSearchFields { get; } = new List<int>();
		public string FeatureGridSettings { get; set; }
		public int FeatureRSSFeedItemCount { get; set; }
		public List<int> FeatureSearchFields { get; } = new List<int>();
		public string FooterText { get; set; }
		public string ForgotPasswordEmailMessage { get; set; }
		public string ForgotPasswordEmailSubject { get; set; }
		public string ForgotPasswordText { get; set; }
		public string FromEmailAddress { get; set; }
		public string IncidentGridSettings { get; set; }
		public int IncidentRSSFeedItemCount { get; set; }
		public List<int> IncidentSearchFields { get; } = new List<int>();
		public string InvalidPasswordText { get; set; }
		/// <summary>
		/// XmlSerializer writes a byte array as base64 text inside the XML.
		/// </summary>
		public byte[] LeftHeaderImage { get; set; }
		public string RegistrationApprovalEmailMessage { get; set; }
		public string RegistrationApprovalEmailSubject { get; set; }
		public string RegistrationNotificationEmailAddress { get; set; }
		public string RegistrationPageText { get; set; }
		public bool RequireRegistrationApproval { get; set; }
		public byte[] RightHeaderImage { get; set; }
		public bool SendApprovalEmail { get; set; }
		public bool SendRegistrationNotification { get; set; }
		public bool ShowHeader { get; set; }
		public string TaskGridSettings { get; set; }
		public int TaskRSSFeedItemCount { get; set; }
		public List<int> TaskSearchFields { get; } = new List<int>();
		/// <summary>
		/// Created here so that a new settings object always has integration settings.
		/// </summary>
		public CustomerPortalIntegrationSettings IntegrationSettings { get; set; } = new CustomerPortalIntegrationSettings();
	}

	/// <summary>
	/// How the portal signs in through another site (external authentication) and is embedded in it.
	/// </summary>
	[Serializable]
	public class CustomerPortalIntegrationSettings
	{
		public string CompanyNameKey { get; set; }
		public string EmailAddressKey { get; set; }
		public string EmailAddressLoginFormName { get; set; }
		public bool EmbedCustomerPortal { get; set; }
		public string EmbedDefectHeader { get; set; }
		public string EmbedFeatureHeader { get; set; }
		public string EmbedIncidentHeader { get; set; }
		public string EmbedTaskHeader { get; set; }
		public string EmbedWikiHeader { get; set; }
		public bool EnableExternalAuthentication { get; set; }
		/// <summary>
		/// This list is getter-only like the search field lists and is filled by adding during
		/// deserialization. It starts empty.
		/// </summary>
		public List<string> ExternalCookies { get; } = new List<string>();
		public string ExternalDefaultUrl { get; set; }
		public string ExternalForgotPasswordUrl { get; set; }
		public string ExternalLoginUrl { get; set; }
		public string ExternalLogoutUrl { get; set; }
		public string ExternalRegistrationUrl { get; set; }
		public string FirstNameKey { get; set; }
		public string LastNameKey { get; set; }
		public string PasswordLoginFormName { get; set; }
		public bool ReuseCustomerNames { get; set; }
		public Guid SecurityToken { get; set; }
		/// <summary>
		/// Created with its parent, so it is never null on a new integration settings object.
		/// </summary>
		public CustomerPortalAuthCookie AuthCookie { get; set; } = new CustomerPortalAuthCookie();
	}

	/// <summary>
	/// The cookie the other site signs a user in with.
	/// </summary>
	[Serializable]
	public class CustomerPortalAuthCookie
	{
		public string Domain { get; set; }
		public string Name { get; set; }
		public string Path { get; set; }
	}
}
