using System;
using System.Collections;
using System.Windows.Forms;

using DataDynamics.SharpGraph.Graphics;

namespace Charting2
{
	internal class LayerCollection
		: CollectionBase
	{
		/// <summary>
		/// Owning chart, handed to each layer as it is inserted.
		/// </summary>
		private Chart3dView m_parent;
		public LayerCollection(Chart3dView parent)
		{
			m_parent = parent;
		}
		public int AddLayer(ChartLayer newLayer)
		{
			return base.List.Add(newLayer);
		}

		public void RemoveLayer(ChartLayer layer)
		{
			 base.List.Remove(layer) ;
		}

		public ChartLayer GetLayer(int index)
		{
			return (ChartLayer)base.List[index];
		}

		public void Sort()
		{
			DistributeUnsetZDepths();
			InnerList.Sort(new ChartLayer.LayerComparer(true));
		}

		public int IndexOfLayer(ChartLayer layer)
		{
			return base.List.IndexOf(layer);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			// Every inserted layer gets its Chart back-reference set here.
			ChartLayer newLayer = value as ChartLayer;
			if(newLayer!=null)
				newLayer.Chart = m_parent;
		}

		/// <summary>
		/// Calc the z offset for each layer which "Depth" is not set
		/// </summary>
		public void DistributeUnsetZDepths(){
			ArrayList undefZ    = new ArrayList();
			//	Go Thru all the layers -- find the layers have no specified dpeth
			foreach(ChartLayer l in this){
				if(float.IsNaN(l.ZDepth))
					undefZ.Add(l);
            }
            if(undefZ.Count == 0)
                return;


            // Unset depths are spaced evenly between 0 and 1 in collection order. Three unset
            // layers get 0.25, 0.5 and 0.75. Layers with a depth are left alone.
            float	step	= 1f/(undefZ.Count+1);		    
            
            //caculate the Z for each untitle layer
            for(int idx = 0;idx < undefZ.Count;idx++){
				ChartLayer l		= (ChartLayer)undefZ[idx];
				l.ZDepth		= step*(idx+1);
            }
		}	//	end function DistributeUnsetZDepths
	}
}
