/*
 * Carries a percent value for progress events; the parameterless constructor leaves Percent at
 * zero.
 */
using System;
namespace Compression
{
	internal class ProgressEventArgs : EventArgs
	{
		private long percent;
		public long Percent
		{
			get
			{
				return this.percent;
			}
		}
		public ProgressEventArgs()
		{
		}
		public ProgressEventArgs(long percent)
		{
			this.percent = percent;
		}
	}
}
