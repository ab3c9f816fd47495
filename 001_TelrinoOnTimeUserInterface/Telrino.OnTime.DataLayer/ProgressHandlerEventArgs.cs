using System;

namespace Telrino.OnTime.DataLayer
{
	/// <summary>
	/// What a long job running on its own thread is doing now.
	/// </summary>
	public class ProgressHandlerEventArgs : EventArgs
	{
		public ProgressHandlerEventArgs( string message )
		{
			Message = message;
		}

		public string Message { get; private set; }
	}
}
