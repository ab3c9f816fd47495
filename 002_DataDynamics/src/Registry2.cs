/*
 * Holds one static Hashtable that starts null, since nothing here creates it.
 */
using System.Collections;
internal class Registry2
{
	internal static Hashtable table;
}
