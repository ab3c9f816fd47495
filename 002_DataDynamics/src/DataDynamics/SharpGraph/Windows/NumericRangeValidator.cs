/*
 * NumericRangeValidator checks that a value, converted to double with the invariant culture, lies
 * between a minimum and a maximum, with the bounds either included or excluded. Exclusion is
 * stored as an epsilon that is added to the lower bound and taken from the upper one; a zero
 * epsilon means the bounds are included. GetAnyValidValue tries a few candidates until one passes
 * Validate, and the nested Converter rebuilds the validator as a constructor call for designer
 * code.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Collections;

namespace DataDynamics.SharpGraph.Windows
{
	[TypeConverter(typeof(NumericRangeValidator.Converter))]
	public sealed class NumericRangeValidator : ICustomPropertyValueValidator
	{
		#region Private members

		private double _epsilon;
		/// <summary>
		/// These defaults stand for an open end; the one-bound constructor leaves _max at
		/// double.MaxValue, and the Converter checks for that value to pick the shorter
		/// constructor.
		/// </summary>
		private double _min = double.MinValue;
		private double _max = double.MaxValue;

		private void Init(bool isInclusive)
		{
			if (isInclusive)
				_epsilon = 0.0;
			else
				_epsilon = double.Epsilon;
		}

		#endregion Private members

		#region Construction

		public NumericRangeValidator(double min, bool isInclusive)
		{
			_min = min;
			Init(isInclusive);
		}

		public NumericRangeValidator(double min, double max, bool isInclusive)
		{
			_min = min;
			_max = max;
			Init(isInclusive);
		}

		#endregion Construction

		#region Base validator stuff

		private void ThrowException(string message, double bound)
		{
			throw new ArgumentException(message + (_epsilon == 0 ? "or equal " : "") + "then " + bound);
		}

		/// <summary>
		/// Tries 0 first. For an inclusive range it then returns a set bound; for an exclusive
		/// range it tries one above the minimum, then one below the maximum, and lastly the
		/// midpoint. For example, with min 5 and max 10 inclusive, 0 fails and 5 is returned; with
		/// the same range exclusive, 0 fails and 6 passes.
		/// </summary>
		private object _GetAnyValidValue()
		{
			double value;

			try
			{
				this.Validate(0);
				return 0;
			}
			catch (ArgumentException) {}

			if (_epsilon == 0)
			{
				if (_min != double.MinValue)
					return _min;
				if (_max != double.MaxValue)
					return _max;
				return 0;
			}

			if (_min != double.MinValue)
			{
				value = _min + 1;
				try
				{
					this.Validate(value);
					return value;
				}
				catch (ArgumentException) {}
			}

			if (_max != double.MaxValue)
			{
				value = _max - 1;
				try
				{
					this.Validate(value);
					return value;
				}
				catch (ArgumentException) {}
			}

			return (_min + _max) / 2;
		}

		#endregion

		#region Public

		public void Validate(object value)
		{
			double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
			if (d < _min + _epsilon)
				this.ThrowException("Value should be more ", _min);
			if (d > _max - _epsilon)
				this.ThrowException("Value should be less ", _max);
		}

		public object GetAnyValidValue()
		{
			return this._GetAnyValidValue();
		}

		#endregion Public

		#region NumericRangeValidator.Converter

		public class Converter : TypeConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor)) return true;
				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
    			NumericRangeValidator marker = value as NumericRangeValidator;

                if (destinationType == typeof(InstanceDescriptor) && marker != null)
                {
					ConstructorInfo ci;

					// An unset maximum selects the two-argument constructor, and isInclusive is
					// restored as epsilon equal to zero.
					if (marker._max == double.MaxValue)
					{
						ci = marker.GetType().GetConstructor(new Type[] {typeof(double), typeof(bool)});
						ICollection parameters = new object[] {marker._min, marker._epsilon == 0.0};
						return new InstanceDescriptor(ci, parameters);
					}

					ci = marker.GetType().GetConstructor(new Type[] {typeof(double), typeof(double), typeof(bool)});
					ICollection p = new object[] {marker._min, marker._max, marker._epsilon == 0.0};
					return new InstanceDescriptor(ci, p);
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion NumericRangeValidator.Converter
	}
}
