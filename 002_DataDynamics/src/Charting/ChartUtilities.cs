/*
 * Small helpers used by chart drawing. IsBetween tests a half-open range. TaggedValue pairs a
 * number with a flag. StringList is a string list that never throws on reads. OleDateFormatter
 * turns numbers into date text when a format string starts with "!". DrawScope pairs a device's
 * RegisteredDrawStart with the matching end call, so a using block brackets everything drawn for
 * one mouse handler.
 */
using System;
using System.Globalization;

using DataDynamics.SharpGraph.Graphics;
using DataDynamics.SharpGraph.Graphics.Shapes;

namespace Charting
{
	/// <summary>
	/// ”: класс-хелпер, предоставл€ющий внутренние методы.
	/// </summary>
	internal sealed class ChartUtilities
	{
		/// <summary>
		/// ѕроверка полуотрезка [min, max) на попадание в него значени€ value.
		/// </summary>
		/// <param name="value">ѕровер€емое значение.</param>
		/// <param name="min">Ќижн€€ границы полуотрезка.</param>
		/// <param name="max">¬ерхн€€ границы полуотрезка.</param>
		/// <returns>True в случае, если value принадлежит полуотрезку, в
		/// противном случае false.</returns>
		public static bool IsBetween(double value, double min, double max)
		{
			// The bounds are ordered with Min and Max first, so IsBetween(5, 10, 0) checks [0, 10)
			// and is true, while IsBetween(10, 0, 10) is false because the upper bound is
			// excluded.
			return Math.Min(min, max) <= value && value < Math.Max(min, max);
		}


		/// <summary>
		/// Pairs a double amount with an isDerived flag; as a struct it is copied on assignment, so
		/// changing a copy leaves the original alone.
		/// </summary>
		public struct TaggedValue
		{
			public bool	isDerived;
			public double	amount;

			public TaggedValue(bool isDerived, double val)
			{
				this.isDerived = isDerived;
				amount = val;
			}
		}


		/// <summary>
		/// ”: провайдер формата дл€ значений координатных ос. ѕозвол€ет создавать по
		/// числовым значени€м осей символические представлени€ дл€ даннохо значени€.
		/// </summary>
		public sealed class StringList : System.Collections.CollectionBase
		{
			public StringList()
			{
			}

			public StringList(string[] initialValues)
			{
				SetValues(initialValues);
			}

			public int Add(string value)
			{
				return List.Add(value);
			}

			public void AddRange(string[] values)
			{
				foreach(string s in values)
					Add(s);
			}

			/// <summary>
			/// Clears the list before loading, and replaces null entries with String.Empty; Add and
			/// the indexer setter store whatever value they are given.
			/// </summary>
			public void SetValues(string[] initialValues)
			{
				Clear();
				foreach(string	s in initialValues)
					List.Add(s == null ? String.Empty : s);
			}

			public string this[int index]
			{
				get
				{
					// An out-of-range index, negative included, reads as String.Empty instead of
					// throwing.
					if(index < 0 || index >= List.Count)
						return String.Empty;

					return (string)List[index];
				}
				set
				{
					// The setter grows the list with empty strings until the index exists; setting
					// index 3 on a one-item list appends items at 1, 2 and 3, then overwrites
					// index 3. A negative index skips the loop and fails on the assignment.
					while(List.Count <= index)
						List.Add("");

					List[index] = value;
				}
			}

			public int IndexOf(string val)
			{
				return List.IndexOf(val);
			}
		}


		/// <summary>
		/// ”: хелпер дл€ изобразительных элементов. ѕреобразует
		/// числовые значени€ координатных ос в строковые.
		/// </summary>
		public class OleDateFormatter : IFormatProvider, ICustomFormatter
		{
			/// <summary>
			/// Shared instance that callers can pass as the provider without allocating a
			/// formatter.
			/// </summary>
			public static OleDateFormatter	Default = new OleDateFormatter();
	
			#region IFormatProvider and ICustomFormatter implementation
			public object GetFormat(Type service)
			{
				// Returning itself only for ICustomFormatter makes String.Format route every
				// placeholder through Format below.
				if (service == typeof(ICustomFormatter))
					return this;
				return null;
			}
        
			/// <summary>
			/// A null format prints arg with the current culture. Without a leading "!", arg
			/// formats itself. With one or two leading "!" marks, they are stripped and arg is read
			/// as an OLE Automation date number, so "{0:!yyyy}" and "{0:!!yyyy}" both format with
			/// "yyyy".
			/// </summary>
			public string Format(string format, object arg, IFormatProvider provider)
			{
				if (format == null)
					return String.Format(CultureInfo.CurrentCulture, "{0}", arg);

				if (!format.StartsWith("!") && arg is IFormattable)
					return ((IFormattable)arg).ToString(format, provider);

				if (!format.StartsWith("!") && arg != null)
					return arg.ToString();

				format = format.Substring(1);
				if (format.StartsWith("!"))
					format = format.Substring(1);
        
				// DateTime.FromOADate throws ArgumentException for numbers outside its supported
				// date range.
				DateTime dt = DateTime.FromOADate(toDouble(arg));

				return dt.ToString(format, provider);
			}
			#endregion

     		/// <summary>
     		/// Unboxing needs the exact boxed type, so the code tries int, long, float and then
     		/// double in turn; any other boxed type, such as decimal, makes the last cast throw
     		/// InvalidCastException out of Format.
     		/// </summary>
     		private double toDouble(object arg)
			{
				try
				{
					return ((int)arg);
				}
				catch (InvalidCastException)
				{
					try
					{
						return ((long)arg);
					}
					catch (InvalidCastException)
					{
						try
						{
							return (float)arg;
						}
						catch(InvalidCastException)
						{
							return (double)arg;
						}
					}
				}
			}
		}


		/// <summary>
		/// Ўаблон дл€ выполнени€ работ перед отрисовкой объекта и по окончани€ отрисовки.
		/// </summary>
		/// <example>using(new DrawScope(shape, device))
		///		{//  ак€-то код.}</example>
		public sealed class DrawScope : IDisposable
		{
			/// <summary>
			/// The draw start is registered only when both the handler and the device are non-null;
			/// Dispose tests the same condition, so a start is never left without its end call.
			/// </summary>
			public DrawScope(IMouseHandler handler, Device device)
			{
				mouseHandler = handler;
				targetDevice = device;
				if(mouseHandler != null && targetDevice != null)
					device.RegisteredDrawStart();
			}

			public DrawScope(IMouseHandler handler, Device device, int itemCount) : this(handler, device)
			{
				drawnItemCount = itemCount;
				hasItemCount = true;
			}


			/// <summary>
			/// A null element gives a null handler, so the scope then registers nothing.
			/// </summary>
			public DrawScope(ChartElementBase drawnObject, Device device) : this(drawnObject != null ? drawnObject.MouseHandler : null, device)
			{
			}

			public DrawScope(ChartElementBase drawnObject, Device device, DrawParams drawParams) : this(drawnObject, device)
			{
				drawParameters = drawParams;
			}

			public DrawScope(ChartElementBase drawnObject, Device device, int itemCount) : this(drawnObject, device)
			{
				drawnItemCount = itemCount;
				hasItemCount = true;
			}


			/// <summary>
			/// The end call is chosen in a fixed order: draw parameters first, then an item count,
			/// then the plain handler overload. No constructor sets both parameters and an item
			/// count.
			/// </summary>
			public void Dispose()
			{
				if(mouseHandler != null && targetDevice != null)
				{
					if(drawParameters != null)
						targetDevice.RegisteredDrawEnd(mouseHandler, drawParameters);
					else if(hasItemCount)
						targetDevice.RegisteredDrawItemsEnd(mouseHandler, drawnItemCount);
					else
						targetDevice.RegisteredDrawEnd(mouseHandler);
				}
			}


			private IMouseHandler	 mouseHandler = null;
			private Device	targetDevice = null;
			private DrawParams	drawParameters = null;
			private int	drawnItemCount = 0;
			private bool	hasItemCount = false;
		}
	}
}
