using System;
using System.Collections;
using System.ComponentModel;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// The chart-type specific properties of a series or data point, by key. The chart type
	/// declares which keys it uses, with their type and validator; values of other keys are
	/// dropped by RemoveExcessiveProperties.
	/// </summary>
	public class CustomProperties : Item
	{
		private Hashtable m_values = new Hashtable();
		private Hashtable m_types = new Hashtable();
		private Hashtable m_validators = new Hashtable();
		private PaletteColorer m_paletteColorer;
		private ColorPaletteHandler m_colorPaletteHandler;

		public object this[string key]
		{
			get { return m_values[key]; }
			set
			{
				ICustomPropertyValueValidator validator = (ICustomPropertyValueValidator)m_validators[key];
				if (validator != null && value != null)
					validator.Validate(value);
				Type type = (Type)m_types[key];
				if (type != null && value != null && !type.IsInstanceOfType(value))
					value = Convert.ChangeType(value, type);
				m_values[key] = value;
				NotifyOnAnyPropertyChange(value);
			}
		}

		public bool ContainsKey(string key)
		{
			return m_values.ContainsKey(key) || m_types.ContainsKey(key);
		}

		public int GetCountOfNotNullProperties()
		{
			int count = 0;
			foreach (object value in m_values.Values)
			{
				if (value != null)
					count++;
			}
			return count;
		}

		/// <summary>
		/// Drops the values of keys that no chart type declared.
		/// </summary>
		public void RemoveExcessiveProperties()
		{
			ArrayList keys = new ArrayList(m_values.Keys);
			foreach (string key in keys)
			{
				if (!m_types.ContainsKey(key))
					m_values.Remove(key);
			}
		}

		/// <summary>
		/// Declares a key; a missing or mistyped value is replaced by a valid default.
		/// </summary>
		public void SetProperty(string key, Type type, ICustomPropertyValueValidator validator)
		{
			m_types[key] = type;
			m_validators[key] = validator;
			object value = m_values[key];
			// A data point keeps only what it sets itself; the rest comes from its series.
			if (value != null && type.IsInstanceOfType(value) || Parent is DataPoint)
				return;
			if (validator != null)
				value = Convert.ChangeType(validator.GetAnyValidValue(), type);
			else if (type.IsValueType)
				value = Activator.CreateInstance(type);
			else
				value = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
			IGraphItem item = value as IGraphItem;
			if (item != null)
				item.AttachParent(this);
			m_values[key] = value;
		}

		[Browsable(false)]
		public PaletteColorer PaletteColorer
		{
			get { return m_paletteColorer; }
			set { m_paletteColorer = value; }
		}

		[Browsable(false)]
		public ColorPaletteHandler ColorPaletteHandler
		{
			get { return m_colorPaletteHandler; }
			set { m_colorPaletteHandler = value; }
		}

		public override object Clone()
		{
			CustomProperties clone = (CustomProperties)base.Clone();
			clone.m_values = new Hashtable();
			foreach (DictionaryEntry entry in m_values)
			{
				ICloneable cloneable = entry.Value as ICloneable;
				object value = cloneable != null ? cloneable.Clone() : entry.Value;
				IGraphItem item = value as IGraphItem;
				if (item != null)
					item.AttachParent(clone);
				clone.m_values[entry.Key] = value;
			}
			clone.m_types = (Hashtable)m_types.Clone();
			clone.m_validators = (Hashtable)m_validators.Clone();
			return clone;
		}
	}
}
