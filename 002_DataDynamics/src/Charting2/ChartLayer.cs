/*
 * Represents one depth layer of a 3D chart: an X and Y axis, a Z depth, a lazily built series
 * collection, a renderer and an optional overlay. Draw sets the drawing plane from the layer depth
 * and the two axis vectors, then lets the renderer paint the layer and the overlay set up its
 * lighting. DrawLabel and FormatLabel use the Data, PointIndex, Labeler and LabelLocation fields
 * to turn one point's values into text. FormatLabel rewrites a mask of named placeholders into
 * numbered String.Format slots. LayerComparer orders layers by ZDepth.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;

using System.Drawing;
using DataDynamics.SharpGraph.Graphics;
using Charting2;

namespace Charting2
{
	internal class ChartLayer
		: PointLabelBase
	{
		/// <summary>
		/// Constructor 
		/// </summary>
        public ChartLayer(ChartAxis axisX, ChartAxis axisY, float z)
		{
			m_axisX			= axisX;
			m_axisY			= axisY;
			this.m_depth	= z;
        }

		/// <summary>
		/// Draw records the depth and scale it was called with here, but only once it gets past the
		/// renderer and visibility check.
		/// </summary>
		internal float DrawZDepth;
		internal float DrawScaleFactor;
		/// <summary>
		/// Data, PointIndex, Labeler and LabelLocation together describe the pending point label
		/// for DrawLabel; Labeler must be set whenever Data is.
		/// </summary>
		internal System.Drawing.PointF LabelLocation;
		internal Chart3dView Chart = null;
		public Axes.SeriesRenderer Renderer = null;
		public Layout.AnnotationHolder Overlay = null;
		internal Series2 Data = null;
		internal PointLabel Labeler = null;
		internal int PointIndex = -1;

		private bool   m_bSaveAsImage	= true;
		/// <summary>
		/// Visibility is stored in m_bSaveAsImage; when false, Draw returns without rendering.
		/// </summary>
		public  bool   Visible			{get{return m_bSaveAsImage;}set{this.m_bSaveAsImage=value;}}
		public  bool   ShowInLegend	= true;

		private ChartAxis m_axisX			= null;
		public  ChartAxis AxisX			{get {return m_axisX;}}

		private ChartAxis m_axisY			= null;
		public  ChartAxis AxisY			{get{return m_axisY;}}

		private float m_depth		= 0;
		public  float ZDepth			{get{return this.m_depth;}set{this.m_depth=value;}}

		private SeriesCollection2 m_seriesCollection = null;
		/// <summary>
		/// Get the series collection associate with this layer
		/// </summary>
		public SeriesCollection2 DataSets{
			get{
				// Created on first access and bound to this layer, so the getter never returns
				// null.
				if(this.m_seriesCollection==null)
					this.m_seriesCollection = new SeriesCollection2(this);
				return this.m_seriesCollection;
			}
		}

		/// <summary>
		/// Draw this layer
		/// </summary>
		public void Draw(DataDynamics.SharpGraph.Graphics.Device device,float zDepth, float zScaleFactor){
			// beginDraw runs before the early return, so the finally block keeps endDraw paired
			// with it even when nothing is rendered.
			try{
				beginDraw(device);

				if(this.Renderer==null || !this.Visible)
					return ;

				this.DrawZDepth = zDepth;
				this.DrawScaleFactor = zScaleFactor;

				//Prepare for drawing
				device.SetPlane(new Point3d(0,0,this.ZDepth*zScaleFactor),
					this.m_axisX.AxisVector,
					this.m_axisY.AxisVector);

				// Color information is forced on only while the renderer draws, and the caller's
				// setting is put back afterwards.
				bool bPreserveColor = device.PreserveColorInfo;	
				device.PreserveColorInfo = true;

				this.Renderer.Draw(device,this);

				device.PreserveColorInfo = bPreserveColor;

				if(this.Overlay!=null){
					// Directional light is switched off while the overlay places its light source,
					// then restored to the saved ratio.
					float dDirectionalLightRatio = device.DirectionalLightRatio;
					device.DirectionalLightRatio = 0;
					this.Overlay.setupDirectionalLightSource(device,
						this.AxisX,this.AxisY);
					device.DirectionalLightRatio = dDirectionalLightRatio;
				}
			}finally{
				endDraw(device);
			}
		}

		/// <summary>
		/// Returns true only when the label text came out non-empty and was drawn; the light ratio
		/// is restored in both cases.
		/// </summary>
		internal bool DrawLabel(DataDynamics.SharpGraph.Graphics.Device device){
			bool retVal = false;
			if(this.Data!=null){
				float dDirectionalLightRatio = device.DirectionalLightRatio;
				device.DirectionalLightRatio = 0;

				string formattedValue = FormatLabel(this.Data,this.PointIndex,this.Labeler.Text);
				if(formattedValue!=null && formattedValue.Length>0)
				{					
					device.PushState();
					device.DirectionalLightRatio = 0;
					// Resets the output region to the origin at full size. The plane maps label y
					// 0 to device y equal to the output height, with y running opposite to device
					// y, so LabelLocation is read in that frame.
					device.OutputRegion = 
						new System.Drawing.Rectangle(0,0,
						device.OutputRegion.Width,
						device.OutputRegion.Height);
					device.SetPlane
						(
							new Point3d(0,device.OutputRegion.Height,0),
							new Point3d(1,0,0),
							new Point3d(0,-1,0)
							);
					
					this.Labeler.Draw(device,this.LabelLocation,formattedValue,0);

					device.PopState();
					retVal = true ;
				}
				device.DirectionalLightRatio = dDirectionalLightRatio;
			}
			return retVal;
		}

		/// <summary>
		/// Writes the value and its name at the same position, so a name's index in the name list
		/// is also its argument index for String.Format.
		/// </summary>
		private void senderContainer(object[] arry,Charting.ChartUtilities.StringList ops,int pos,string name,object value)
		{
			arry[pos]	= value;
			ops[pos]	= name;
		}

		/// <summary>
		/// Returns an empty string when the mask is empty, no renderer is set, the point is at or
		/// past MinimumPointCount, or there are fewer sources than the renderer's Value index.
		/// </summary>
		public string FormatLabel(Series2 sv, int pointNo,string formatMask)
		{
			if(formatMask==null||formatMask.Length==0)
				return string.Empty;
			//check the boundary
			if(this.Renderer	==	null
				|| pointNo >=	sv.MinimumPointCount
				||	sv.DataSources.Count	<	this.Renderer.SeriesIndex(Axes.AxisPosition.Value)){
				return string.Empty;
			}

			Charting.ChartUtilities.StringList iper =	new	Charting.ChartUtilities.StringList();
			int i	=	sv.DataSources.Count;

			// Slots 0 to i-1 hold Value0 to Value(i-1). The next nine cover at most Index, Name,
			// Value, XValue, YValue, PTotal, PPct, Total and Pct, and any DataBind entries follow.
			object[] args					= new object[i+9 + (sv.RawDataSources==null?0:sv.RawDataSources.Length)]; 
			Charting.ChartUtilities.StringList userReq		= new Charting.ChartUtilities.StringList();
			// Captures the word after an opening brace when it is followed by a colon, bar or
			// closing brace, so "{Value:N2}" yields "Value". userReq keeps each distinct name
			// once.
			Regex regex						= new Regex(@"\{(\w+)[:|\}]");
			MatchCollection m				= regex.Matches(formatMask);
			int cnt							= m.Count;
			string	lookup					= null;
			while((--cnt)>=0){
				lookup	= m[cnt].Groups[1].Value;
				if(userReq.IndexOf(lookup)<0)
					userReq.Add(lookup);
			}

			// Named values are stored after the per-source slots, so their positions depend on
			// which optional entries are added.
			int j	=	i	;
			object tmpV	= 0.0;
			int iseriesV = Renderer.SeriesIndex(Axes.AxisPosition.Y);
			senderContainer(args,iper,j++,"Index",(double)pointNo);
			if(sv.CurveFitter!=null)
				senderContainer(args,iper,j++,"Name",sv.CurveFitter.GetPointName(pointNo));

			// Sources flagged as dates hold OLE automation dates and are turned back into DateTime
			// before formatting.
			if(sv.DataSources[iseriesV].m_isDate)
				senderContainer(args,iper,j++,"Value",DateTime.FromOADate(sv.DataSources[iseriesV][pointNo]));
			else
				senderContainer(args,iper,j++,"Value",sv.DataSources[iseriesV][pointNo]);
			// XValue falls back to the point index when the renderer has no X series.
			if(this.Renderer.SeriesIndex(Axes.AxisPosition.X)>=0){
				double tmp			=	sv.DataSources[this.Renderer.SeriesIndex(Axes.AxisPosition.X)][pointNo];
				if( sv.DataSources[this.Renderer.SeriesIndex(Axes.AxisPosition.X)].m_isDate )
					tmpV			=	DateTime.FromOADate(tmp);
				else
					tmpV			=	tmp;
			}else tmpV = (double)pointNo;
			senderContainer(args,iper,j++,"XValue",tmpV);

			// YValue comes from the HX series when there is one, otherwise from the Y value
			// series.
			if(this.Renderer.SeriesIndex(Axes.AxisPosition.HX)>=0){
				double tmp			=	sv.DataSources[this.Renderer.SeriesIndex(Axes.AxisPosition.HX)][pointNo];
				if( sv.DataSources[this.Renderer.SeriesIndex(Axes.AxisPosition.HX)].m_isDate )
					tmpV			=	DateTime.FromOADate(tmp);
				else
					tmpV			=	tmp;
			}
			else
			{
				double tmp			=	sv.DataSources[iseriesV][pointNo];
				if( sv.DataSources[iseriesV].m_isDate )
					tmpV			=	DateTime.FromOADate(tmp);
				else
					tmpV			=	tmp;
			}
			senderContainer(args,iper,j++,"YValue",tmpV);

			//PTotal & PPct for purpose of custom hole ratio control
			if(userReq.IndexOf("PTotal")>=0 || userReq.IndexOf("PPct")>=0){
				tmpV = 0.0;
				foreach(Series2 s2 in this.DataSets)
					if(pointNo < s2.DataSources[iseriesV].PointCount)
						tmpV = (double)tmpV + s2.DataSources[iseriesV][pointNo];
				senderContainer(args,iper,j++,"PTotal",tmpV);
				senderContainer(args,iper,j++,"PPct",((double)tmpV == 0)?double.PositiveInfinity :sv.DataSources[iseriesV][pointNo] *100 / (double)tmpV);
			}

			//Total and Pct for purpose of HLC
			if(userReq.IndexOf("Total")>=0 || userReq.IndexOf("Pct")>=0){
				// Total aggregates this series' Y source with sum_except_na; Pct divides the
				// point's value by it, again giving infinity for a zero total.
				tmpV = sv.DataSources[iseriesV].Aggregate(Charting.MarkerShape.sum_except_na);
				senderContainer(args,iper,j++,"Total",tmpV);
				senderContainer(args,iper,j++,"Pct",((double)tmpV == 0)?double.PositiveInfinity : sv.DataSources[iseriesV][pointNo] *100 / (double)tmpV);
			}

			//global parameter value binding
			if(sv.RawDataSources!=null){
				// Each raw source adds a DataBind entry named by its position, such as DataBind0,
				// read at the same point index.
				for(int idx=0;idx<sv.RawDataSources.Length;idx++){
					double tV	= sv.RawDataSources[idx][pointNo];
					
					if(sv.RawDataSources[idx].m_isDate)
						tmpV		= DateTime.FromOADate(tV);
					else
						tmpV	= tV;
					senderContainer(args,iper,j++,"DataBind"+idx,tmpV);
				}	//	end for
			}	//	end if
			
			for(int idxSrc	=	0;idxSrc	<	i;idxSrc++)
				if(sv.DataSources[idxSrc].m_isDate)
					senderContainer(args,iper,idxSrc,"Value"+idxSrc,DateTime.FromOADate(sv.DataSources[idxSrc][pointNo]));
				else
					senderContainer(args,iper,idxSrc,"Value"+idxSrc,sv.DataSources[idxSrc][pointNo]);

			// Now do the conversion from "{property:fmt}}" to "{number:fmt}}"
			string sRetVal					= formatMask;
			// Matches are replaced from last to first so the earlier match positions stay valid. A
			// known name keeps the brace and terminator, so "{Value:N2}" with Value in slot 5
			// becomes "{5:N2}". An unknown one, such as "{Foo}", becomes "?#Foo{0}" and so shows
			// argument 0.
			cnt = m.Count;
			while((--cnt)>=0){
				lookup	= m[cnt].Groups[1].Value;
				int idxLckup= iper.IndexOf(lookup);
				if(idxLckup >=0){
					sRetVal	= sRetVal.Substring(0,m[cnt].Index+1)+ // copy upto {
						idxLckup.ToString(CultureInfo.InvariantCulture) +
						sRetVal.Substring(m[cnt].Length+m[cnt].Index -1);
				}else{
					sRetVal	= sRetVal.Substring(0,m[cnt].Index)+
						"?#" + lookup +
						"{0"+
						sRetVal.Substring(m[cnt].Length+m[cnt].Index -1);
				}
				
			}

			return String.Format(Charting.ChartUtilities.OleDateFormatter.Default,sRetVal,args);			

		}	//	end function  

		/// <summary>
		/// Sorts layers by ZDepth, ascending when built with true and descending otherwise; a null
		/// or non-layer x sorts before y.
		/// </summary>
		internal class	LayerComparer
			:	IComparer{
			int m_order	=	1;
			public LayerComparer(bool accending){
				m_order	=	accending?1:-1;}
				public int Compare(object x, object y){
				ChartLayer	x0	=	x	as	ChartLayer;
				ChartLayer	y0	=	y	as	ChartLayer;
				if(x0==null)
					return	-1;
				if(y0==null)
					return	1;
				return m_order*Math.Sign(x0.ZDepth-y0.ZDepth);}
		}	//	end class	LayerComparer
	}	//	end class ChartLayer
}
