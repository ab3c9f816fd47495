using System;

namespace Telrino.OnTime.DataLayer.Exceptions
{
	/// <summary>
	/// An item could not be changed because another session holds its lock.
	/// </summary>
	public class LockAcquisitionFailedException : Exception
	{
		public LockAcquisitionFailedException( string message ) : base( message )
		{
		}
	}
}
