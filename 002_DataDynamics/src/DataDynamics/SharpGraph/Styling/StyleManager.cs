using System;
using System.Collections;

namespace DataDynamics.SharpGraph.Styling
{
	/// <summary>
	/// Named styles of a type (backdrops, fonts) that the property grid offers by name.
	/// </summary>
	internal static class StyleManager
	{
		private static Hashtable m_styles = new Hashtable();

		/// <summary>
		/// A copy of the style stored under the name for the type.
		/// </summary>
		public static object GetValue(Type type, string name)
		{
			object style = m_styles[type.FullName + "/" + name];
			if (style == null)
				throw new ArgumentException("There is no " + type.Name + " style named '" + name + "'.", "name");
			ICloneable cloneable = style as ICloneable;
			return cloneable != null ? cloneable.Clone() : style;
		}

		/// <summary>
		/// The name of the stored style equal to the value, else the name of its type.
		/// </summary>
		public static string GetName(object value)
		{
			if (value == null)
				return string.Empty;
			string prefix = value.GetType().FullName + "/";
			foreach (DictionaryEntry entry in m_styles)
			{
				string key = (string)entry.Key;
				if (key.StartsWith(prefix) && value.Equals(entry.Value))
					return key.Substring(prefix.Length);
			}
			return "(" + value.GetType().Name + ")";
		}
	}
}
