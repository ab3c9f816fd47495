using System;

namespace Charting2 {
	/// <summary>
	///	The exception class which occurs if object state change is improper or impossible.
	/// </summary>
	internal class ChartException : Exception
	{
		/// <summary>
		///	Instances are initialized.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public ChartException(String message) : base(message)
		{
		}
	}
}
