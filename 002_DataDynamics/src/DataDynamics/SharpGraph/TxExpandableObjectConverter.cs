/*
 * Wraps every property descriptor of an expandable object in a ComponentPropertyDescriptor tied to
 * the owning Windows.SharpGraph. The owner is found from the context instance, or through the
 * IGraphItem parent chain.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design.Serialization;

using DataDynamics.SharpGraph.Styling;
using DataDynamics.SharpGraph.Windows;

namespace DataDynamics.SharpGraph
{
    [Browsable(false)]
    public class TxExpandableObjectConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// If context.Instance is not a SharpGraph, it is treated as an IGraphItem and its Parent
		/// chain is walked to the root. The root must be a SharpGraphPropertyHolder, whose chart is
		/// used; otherwise a cast throws InvalidCastException.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
            // поиск владельца свойства
            Windows.SharpGraph sg = context.Instance as Windows.SharpGraph;
            // если SharpGraph не найден (properties component objects, например Backdrop)
            if (sg == null) {
                IGraphItem gi = (IGraphItem)context.Instance;
                while (gi.Parent != null) gi = gi.Parent;
                sg = ((Windows.SharpGraphPropertyHolder)gi).chart;
            }
            PropertyDescriptorCollection col = base.GetProperties(context, value, attributes);

            // Each base descriptor is wrapped with the same chart, keeping the base collection's
            // order.
            ArrayList propertyDescriptorsList = new ArrayList(col.Count);
            foreach (PropertyDescriptor desc in col)
                propertyDescriptorsList.Add(new ComponentPropertyDescriptor(desc, sg));
            return new PropertyDescriptorCollection(
                (PropertyDescriptor[])propertyDescriptorsList.ToArray(typeof(PropertyDescriptor)));
		}
	}
}
