/*
 * Callback for custom drawing that receives the sender and CustomDrawEventArgs.
 */
using System.Drawing.Design;
using System.Runtime.CompilerServices;
namespace DataDynamics.SharpGraph.Windows
{
	public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
}
