using System;
using System.Runtime.InteropServices;

namespace Telrino.OnTime.UserInterface
{
	/// <summary>
	/// The Windows calls by which a second start hands its item to the running program. Where
	/// user32 is missing (Mono off Windows) they do nothing: no message is registered (0) and
	/// none is posted (false).
	/// </summary>
	internal static class NativeMethods
	{
		[DllImport( "user32", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Unicode )]
		private static extern uint RegisterWindowMessageW( string message );

		[DllImport( "user32", EntryPoint = "PostMessage", CharSet = CharSet.Unicode )]
		private static extern bool PostMessageW( IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam );

		public static uint RegisterWindowMessage( string message )
		{
			try
			{
				return RegisterWindowMessageW( message );
			}
			catch( DllNotFoundException )
			{
				return 0;
			}
			catch( EntryPointNotFoundException )
			{
				return 0;
			}
		}

		public static bool PostMessage( IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam )
		{
			try
			{
				return PostMessageW( hWnd, msg, wParam, lParam );
			}
			catch( DllNotFoundException )
			{
				return false;
			}
			catch( EntryPointNotFoundException )
			{
				return false;
			}
		}
	}
}
