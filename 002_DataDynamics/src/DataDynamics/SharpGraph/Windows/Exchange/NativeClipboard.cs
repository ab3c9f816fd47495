/*
 * Declares the user32 clipboard functions as static P/Invoke members; the private constructor
 * means the class holds only these declarations and is never instantiated.
 */
using System;
using System.Runtime.InteropServices;

namespace DataDynamics.SharpGraph.Windows.Exchange
{
	internal class NativeClipboard
	{
		//Declare the windows functions needed
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		public static extern bool OpenClipboard(System.IntPtr h); 
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		public static extern bool EmptyClipboard();
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		public static extern bool SetClipboardData(int type, System.IntPtr h);
		[DllImport("user32.dll", CharSet=CharSet.Auto)]
		public static extern bool CloseClipboard();
        private NativeClipboard()
        {
        }
    }
}
