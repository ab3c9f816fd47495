/*
 * Signature for handlers of import update events, with ImportUpdateEventArgs.
 */
namespace Telrino.OnTime.DataLayer
{
	public delegate void ImportUpdateEventHandler( object sender, ImportUpdateEventArgs e );
}
