/*
 * Initialized with a SharpGraph control, a designer host and extra arguments; it holds a
 * read-write active Item.
 */
using System.ComponentModel.Design;
namespace DataDynamics.SharpGraph.Windows
{
	public interface ISGDesigner
	{
		void Init(SharpGraph control, IDesignerHost designerHost, params object[] extraParameters);
		Item ActiveItem
		{
			get;set;
		}
	}
}
