/*
 * Licensing support for the chart components. DebugLogger appends messages to a file only in
 * builds that define DEBUGLICENSING. At design time, SharpGraphLicenseProvider.GetLicense compares
 * the default value of the subkey named by m_simpleTypeId under the Licenses key in
 * HKEY_CLASSES_ROOT with strKValue. On a match it saves that key into the license context, and at
 * run time it accepts only a saved key equal to strKValue. ValidateAppSettingsKey separately
 * checks a four-part comma-separated key against a signature from a reflected CK method.
 */
namespace DataDynamics.SharpGraph.Windows.InternalC
{
	#region Using Directives

	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Security.Cryptography;
	using System.ComponentModel;
	using Microsoft.Win32;
	using System.Resources;

	#endregion

	#region class DebugLogger

	///<summary>
	/// Logs to a file when the DEBUGLICENSING conditional is defined.
	///</summary>
	internal class DebugLogger
	{
		#region Data Members

		private string strFilename;

		#endregion

		#region Constructors

		public DebugLogger(string fileName)
		{
			strFilename = fileName;
		}

		#endregion

		#region Debug Calls

		/// <summary>
		/// Calls to this method are compiled in only when DEBUGLICENSING is defined. Each call
		/// opens the file in append mode, writes the string length-prefixed through BinaryWriter,
		/// and closes the file. Any I/O error is swallowed.
		/// </summary>
		[Conditional("DEBUGLICENSING")]
		public void WriteMessage(string message)
		{
			try
			{
				FileStream f = new FileStream(strFilename, FileMode.Append, FileAccess.Write);
				BinaryWriter wr = new BinaryWriter(f);
				wr.Write(message);
				wr.Close();
				f.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Does nothing even when DEBUGLICENSING is defined.
		/// </summary>
		[Conditional("DEBUGLICENSING")]
		public void Flush(string message)
		{
		}

		#endregion
	}

	#endregion

	#region class SharpGraphLicenseProvider

	///<summary>
	///License provider.
	///</summary>
	public class SharpGraphLicenseProvider : System.ComponentModel.LicenseProvider
	{
		#region class RuntimeRegLicense

		///<summary>
		///Derived License class.
		///</summary>
		public class RuntimeRegLicense : System.ComponentModel.License
		{
			#region Constructors

			public RuntimeRegLicense()
			{ 
				objOwner = null;
				strKey = null;
			}

			public RuntimeRegLicense(SharpGraphLicenseProvider obj, string strLicenseKey)
			{ 
				this.objOwner = obj;
				this.strKey = strLicenseKey;
			}

			#endregion

			#region Public Properties

			public override string LicenseKey
			{
				get{return strKey;}
			}

			#endregion

			#region overridden members

			/// <summary>
			/// Dispose clears both the owner and the key, so LicenseKey returns null afterwards.
			/// </summary>
			public override void Dispose()
			{
				objOwner = null;
				strKey = null;
			}

			#endregion

			#region Data Members

			private SharpGraphLicenseProvider objOwner;
			private string strKey;

			#endregion
		}

		#endregion

		#region class DesignTimeLicense

		public class DesignTimeLicense : System.ComponentModel.License
		{
			#region Constructors

			public DesignTimeLicense(SharpGraphLicenseProvider owner, string strLicenseKey)
			{ 
				m_owner = owner;
				m_licenseKey = strLicenseKey;
			}

			#endregion

			#region Public Properties

			public override string LicenseKey
			{
				get{return m_licenseKey;}
			}

			#endregion

			#region overridden members

			public override void Dispose()
			{
				m_owner = null;
				m_licenseKey = null;
			}

			#endregion

			#region Data Members

			private SharpGraphLicenseProvider m_owner;
			private string m_licenseKey;

			#endregion
		}

		#endregion

		#region Data Members

		private const string strKValue = "LICENSE_KEY_PLACEHOLDER";
		private readonly Guid m_simpleTypeId;
		private static Assembly asm = null;
		/// <summary>
		/// ValidateAppSettingsKey calls CK on this shared object through reflection, inside a lock
		/// on the provider type.
		/// </summary>
		private static object kObj = null;
		private static readonly byte[] iv = {0, 0, 0, 0, 0, 0, 0, 0};

		#endregion

		#region properties

		public static string KValue
		{
			get{return strKValue;}
		}
		
		#endregion

		#region overridden members

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			// The Licenses key is read only by the design-time branch.
			RegistryKey rkCB = Registry.ClassesRoot.OpenSubKey("Licenses");

			if (context.UsageMode==LicenseUsageMode.Designtime)
			{
				RegistryKey k1 = rkCB.OpenSubKey(m_simpleTypeId.ToString());
				// A missing subkey or a mismatched value still yields a DesignTimeLicense, but
				// with an empty key rather than null or an exception. allowExceptions is not
				// consulted.
				if (k1==null)
				{
					return new DesignTimeLicense(this, "");
				}
				else
				{
					string key = (string)k1.GetValue(null);
					if (strKValue != key)
					{
						return new DesignTimeLicense(this, "");
					}
				}
				// Saving the key here is what lets the run-time branch find it through
				// GetSavedLicenseKey.
				context.SetSavedLicenseKey(type, strKValue);
				return new DesignTimeLicense(this, strKValue);
			}
			else if (context.UsageMode==LicenseUsageMode.Runtime)
			{
				string key = context.GetSavedLicenseKey(type, null);
				if (strKValue == key)
				{
					return new RuntimeRegLicense(this, strKValue);
				}
				else
				{
					return null;
				}
			}
			// Usage modes other than design time and run time get no license.
			return null;
		}

		#endregion

		#region helper methods
		
		public static bool ValidateAppSettingsKey(string key)
		{
			bool val = true;

			try
			{
				string[] strKeyParts = key.Split(
					new char[] {','});

				// Exactly four comma-separated parts are required; anything else returns false.
				if (strKeyParts.Length!=4)
				{
					return false;
				}
				else
				{
					val = false;
					object rVal = null;

					if (val==false)
					{
						string[] p =
							key.Split(new char[]{','});	
  
						lock(typeof(SharpGraphLicenseProvider))
						{
							// CK receives the first three parts plus KValue, and its result is
							// treated as a signature string.
							rVal = kObj.GetType().GetMethod("CK").Invoke(
								kObj, BindingFlags.InvokeMethod|
								BindingFlags.Public|BindingFlags.Instance, 
								System.Type.DefaultBinder,
								new object[] {p[0], p[1], p[2], SharpGraphLicenseProvider.KValue},
								null );
						}
			
						string sig=rVal as string;
						char[] ca=sig.ToCharArray();
						char[] ca2 = p[3].ToCharArray();

						// The same seven positions are overwritten with 'x' in both arrays, so
						// those characters are left out of the comparison. The comparison then
						// covers the first 20 characters.
						ca[19]='x';
						ca[18]='x';
						ca[12]='x';
						ca[5]='x';
						ca[4]='x';
						ca[0]='x';
						ca[11]='x';

						ca2[19]='x';
						ca2[18]='x';
						ca2[12]='x';
						ca2[5]='x';
						ca2[4]='x';
						ca2[0]='x';
						ca2[11]='x';

						val=true;

						// The loop does not stop early; one mismatch anywhere leaves val false.
						for(int i=0;i<20;i++) 
						{
							if(ca[i]!=ca2[i])
							{
								val=false;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any exception, such as a null signature or a string shorter than 20 characters,
				// makes validation return false.
				val = false;
			}
			return val;
		}

		#endregion
	}

	#endregion
}
