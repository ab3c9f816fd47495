namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// The activation key of the product and the licence it grants. Product activation accepts
	/// no key, so none is ever stored and every caller gets the built-in key, an evaluation
	/// licence.
	/// </summary>
	public class ActivationKey
	{
		public enum LicenseType
		{
			Evaluation,
			Viewer,
			Free,
			AS6DemoVersion,
			InternalUseOnly,
			Pro,
			SearchOnly,
			SecondaryConsultant,
			Desktop
		}

		private readonly LicenseType _licenseType;

		private ActivationKey( LicenseType licenseType )
		{
			_licenseType = licenseType;
		}

		public LicenseType ActivationKeyLicenseType
		{
			get { return _licenseType; }
		}

		/// <summary>
		/// Whether the licence includes the customer portal, and for how many portal users; the
		/// built-in key includes none.
		/// </summary>
		public bool HasCustomerPortal
		{
			get { return false; }
		}

		public int CustomerPortalUsers
		{
			get { return 0; }
		}

		/// <summary>
		/// Whether this is the built-in key, the Evaluation licence every caller gets.
		/// </summary>
		public bool IsBuiltInKey()
		{
			return _licenseType == LicenseType.Evaluation;
		}

		/// <summary>
		/// Switches the built-in trial key to another edition's trial; the built-in key is the one
		/// Evaluation key of every edition, so it stays as it is.
		/// </summary>
		public void SwitchBuiltInTrialKey()
		{
		}

		/// <summary>
		/// The stored key; with none stored, the built-in key.
		/// </summary>
		public static ActivationKey Deserialize()
		{
			return new ActivationKey( LicenseType.Evaluation );
		}
		/// <summary>
		/// The stored key read for the given key and machine names; with none stored, the built-in key.
		/// </summary>
		public static ActivationKey Deserialize( object keyName, object machineName )
		{
			return Deserialize();
		}
	}
}
